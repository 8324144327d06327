// Stand-in for the Unity engine (UnityEngine): Unity can't be had here and is not rebuilt. It holds only the
// members that the game's scripts call, behaving as the scripts expect; scene loading and the frame step that
// the start drives are in SceneManagement.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			GameObject copy = Clone(original, parent);
			SceneManager.WakeIfLive(copy);
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			// The copy keeps the source's name; Unity's Instantiate appends "(Clone)" to it.
			var copy = new GameObject(source.name, parent) { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType());
				// Field values are copied, down to (not including) Component's own links and life-cycle flags.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
						System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						// Values are copied as they are, so a field that points inside the source
						// still points there. Unity's Instantiate redirects such references to the
						// matching parts of the copy.
						f.SetValue(clone, f.GetValue(c));
					}
				}
				copy.Attach(clone);
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			SceneManager.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.Root.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		// A new object joins the loaded scene; SceneManager.Prefab takes it out.
		public GameObject(string name) : this(name, null) { }

		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (parent == null)
			{
				SceneManager.roots.Add(this);
			}
			else
			{
				transform.SetParent(parent);
			}
		}

		internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			SceneManager.WakeIfLive(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			SceneManager.WakeIfLive(this);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Itself, then its children depth first; active objects only.
		public T GetComponentInChildren<T>() where T : Component
		{
			return activeInHierarchy ? Find<T>(this) : null;
		}

		static T Find<T>(GameObject g) where T : Component
		{
			T found = g.GetComponent<T>();
			for (int i = 0; found == null && i < g.transform.childCount; i++)
			{
				if (g.transform.GetChild(i).gameObject.activeSelf)
				{
					found = Find<T>(g.transform.GetChild(i).gameObject);
				}
			}
			return found;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return SceneManager.ActiveObjects().FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject => owner;

		public Transform transform => owner.transform;

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return owner.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent => parentTransform;

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform p)
		{
			if (parentTransform == null)
			{
				SceneManager.roots.Remove(gameObject);
			}
			else
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = p;
			p.children.Add(this);
		}

		public Vector3 position
		{
			// World position here is the sum of local positions up the chain. Unity also applies
			// each parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + translation;
		}
	}

	public class RectTransform : Transform { }

	public class ScriptableObject : Object { }

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName;
		public string menuName;
	}

	// Art is a blank placeholder: a sprite is its name.
	public class Sprite : Object { }

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up => new Vector2(0, 1);

		public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color white => new Color(1, 1, 1);

		public static Color black => new Color(0, 0, 0);
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// max exclusive; min when max <= min.
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

		/// <summary>
		/// This never returns max, since NextDouble stays below 1; Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Kept as "key=value" lines in PlayerPrefs.txt, in the folder the program starts from.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath => Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
						{
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;

		public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";

		public static void SetInt(string key, int value) => Values[key] = value.ToString();

		public static void SetString(string key, string value) => Values[key] = value;

		/// <summary>
		/// Changes reach the file only through Save; Unity also writes PlayerPrefs to disk when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; }

		// Answered by the active platform; false when none is.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active == null)
			{
				callback(false);
			}
			else
			{
				Active.ReportScore(score, board, callback);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
