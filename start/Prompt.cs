// The start: loads build index 0 as the Unity player would, then reads the prompt's lines (a button's name,
// `wait SECONDS` or `quit`), runs a frame after each and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PromptButton : MonoBehaviour
{
	public Func<PromptButton, string> label;
	public Action<PromptButton> onClick;

	// A hidden button, or one whose Image is disabled, can't be pressed.
	public bool Pressable => gameObject.activeInHierarchy && (GetComponent<Image>() == null || GetComponent<Image>().enabled);
}

// Marks a panel that, while shown, covers the rest of its scene: only the buttons on it can be pressed.
public class PromptPanel : MonoBehaviour { }

public static class Prompt
{
	static readonly string[] sceneNames = { "Logo", "Menu", "Map", "Fight", "Inventory", "Shop", "Info", "Tasks" };

	public static void Main()
	{
		Console.Write(Launch());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.Write(Do(line));
		}
	}

	public static string Launch()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		SceneManager.LoadPending();
		return Screen();
	}

	public static string Do(string line)
	{
		line = line.Trim();
		if (line.StartsWith("wait "))
		{
			if (!float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				Console.WriteLine("Can't read the line: " + line);
				return Screen();
			}
			int frames = (int)Math.Round(seconds / SceneManager.frameTime);
			for (int i = 0; i < frames; i++)
			{
				SceneManager.Step();
			}
		}
		else
		{
			PromptButton button = Buttons().FirstOrDefault(b => b.label(b) == line);
			if (button == null)
			{
				Console.WriteLine("No button to press: " + line);
			}
			else
			{
				button.onClick(button);
			}
		}
		// A scene loaded at the end of a frame is shown once its Start and Update have run.
		if (SceneManager.Step())
		{
			SceneManager.Step();
		}
		return Screen();
	}

	// Where panels are shown, the one made last lies on top, as Unity draws later siblings over earlier ones.
	static IEnumerable<PromptButton> Buttons()
	{
		List<GameObject> shown = SceneManager.ActiveObjects().ToList();
		GameObject panel = shown.LastOrDefault(g => g.GetComponent<PromptPanel>() != null);
		return shown.Where(g => panel == null || On(g.transform, panel.transform))
			.Select(g => g.GetComponent<PromptButton>()).Where(b => b != null && b.Pressable);
	}

	static bool On(Transform t, Transform panel) => t != null && (t == panel || On(t.parent, panel));

	// The scene, every shown Text, every shown Image with a sprite, and the buttons that can be pressed.
	public static string Screen()
	{
		var screen = new StringBuilder("== " + SceneManager.loadedIndex + " " + sceneNames[SceneManager.loadedIndex] + " ==\n");
		foreach (GameObject g in SceneManager.ActiveObjects())
		{
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			if (text != null && text.enabled && text.text != "")
			{
				screen.Append(g.name + ": " + text.text + "\n");
			}
			if (image != null && image.enabled && image.sprite != null)
			{
				screen.Append(g.name + ": [" + image.sprite.name + "]\n");
			}
		}
		return screen.Append("Buttons: " + string.Join(", ", Buttons().Select(b => b.label(b))) + "\n").ToString();
	}
}
