// Stand-in for Unity's scene loading (UnityEngine.SceneManagement) and for the player loop that Unity runs:
// the start registers a builder for each build index and calls Step once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static bool loading;
		static int pending = -1;

		public static float frameTime = 0.05f;

		public static int loadedIndex = -1;

		public static void LoadScene(int sceneBuildIndex)
		{
			pending = sceneBuildIndex;
		}

		public static void Register(int sceneBuildIndex, Action build)
		{
			builders[sceneBuildIndex] = build;
		}

		// Takes a new object out of every scene: it is never woken or updated, only cloned.
		public static void Prefab(GameObject go)
		{
			roots.Remove(go);
			go.prefab = true;
		}

		// Loads the scene asked for, if any: the builder makes its objects and sets their fields, then
		// its active objects are woken.
		public static bool LoadPending()
		{
			if (pending < 0)
			{
				return false;
			}
			int index = pending;
			pending = -1;
			roots.RemoveAll(g => !g.kept);
			loading = true;
			builders[index]();
			loading = false;
			loadedIndex = index;
			foreach (GameObject g in roots.ToList())
			{
				WakeIfLive(g);
			}
			return true;
		}

		// One frame: every Start not yet run, then Update, then the destroys, then a pending load.
		public static bool Step()
		{
			Time.deltaTime = frameTime;
			List<MonoBehaviour> starting;
			while ((starting = Running().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in starting.Where(b => b.enabled && b.gameObject.activeInHierarchy))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Running().ToList())
			{
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					Call(b, "Update");
				}
			}
			foreach (Object o in toDestroy)
			{
				if (o is Component c)
				{
					c.gameObject.components.Remove(c);
				}
				else if (o is GameObject g && g.transform.parent != null)
				{
					g.transform.parent.children.Remove(g.transform);
				}
				else
				{
					roots.Remove((GameObject)o);
				}
			}
			toDestroy.Clear();
			return LoadPending();
		}

		// The active objects of the loaded scene and the kept ones, each root's depth first, in the order made.
		public static IEnumerable<GameObject> ActiveObjects()
		{
			return roots.ToList().SelectMany(Active);
		}

		static IEnumerable<GameObject> Active(GameObject g)
		{
			return g.activeSelf
				? new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Active(t.gameObject)))
				: Enumerable.Empty<GameObject>();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
		}

		// Awake runs when an object first becomes active in a loaded scene, at once.
		internal static void WakeIfLive(GameObject g)
		{
			if (!loading && !g.Root.prefab && g.activeInHierarchy)
			{
				Wake(g);
			}
		}

		static void Wake(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (Transform child in g.transform.children.ToList().Where(t => t.gameObject.activeSelf))
			{
				Wake(child.gameObject);
			}
		}

		// The scripts declare these private: they are found by name.
		static void Call(MonoBehaviour b, string method)
		{
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
