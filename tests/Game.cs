using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the start in a folder of its own, played line by line as the prompt plays it.
public sealed class Game : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	public string Screen;

	public Game(string save = null, int seed = 1)
	{
		if (save != null)
		{
			File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), save);
		}
		Directory.SetCurrentDirectory(folder);
		Console.SetOut(log);
		Restart(seed);
	}

	// The first value of every static of the engine, the scripts and the start.
	static readonly List<(FieldInfo, object)> statics = new[] { typeof(GameObject), typeof(PlayerAtributes), typeof(Prompt) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

	// A new run of the program in the same folder: every static of the engine, the scripts and the start
	// starts afresh, as it does in a new process.
	public string Restart(int seed = 1, params string[] edits)
	{
		if (edits.Length > 0)
		{
			var save = Saved;
			foreach (string edit in edits)
			{
				save[edit.Split('=')[0]] = edit.Split('=')[1];
			}
			File.WriteAllLines(Path.Combine(folder, "PlayerPrefs.txt"), save.Select(p => p.Key + "=" + p.Value));
		}
		foreach (var (field, value) in statics)
		{
			field.SetValue(null, value is ICollection ? Activator.CreateInstance(value.GetType()) : value);
		}
		UnityEngine.Random.InitState(seed);
		return Screen = Prompt.Launch();
	}

	public string Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Screen = Prompt.Do(line);
		}
		return Screen;
	}

	// Presses a button until the screen shows what is asked, at most `times` times.
	public string Until(string line, string shown, int times = 200)
	{
		for (int i = 0; i < times && !Screen.Contains(shown); i++)
		{
			Do(line);
		}
		Assert.Contains(shown, Screen);
		return Screen;
	}

	public string Log => log.ToString();

	public Dictionary<string, string> Saved =>
		File.ReadAllLines(Path.Combine(folder, "PlayerPrefs.txt")).ToDictionary(l => l.Split('=')[0], l => l.Split('=')[1]);

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.SetCurrentDirectory(Path.GetTempPath());
		Directory.Delete(folder, true);
	}
}
