// Test helpers: a fresh game start as the start builds it, with its own preferences file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// A first start on a new preferences file; Again starts the game anew on the same file.
	public static Game Start(bool debug = false)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
		return Again(debug);
	}

	public static Game Again(bool debug = false)
	{
		return new Game(debug);
	}

	public static void Run(this Game game, params string[] commands)
	{
		foreach (string c in commands) game.Do(c);
	}

	// No script threw along the way.
	public static void NoErrors()
	{
		Assert.Empty(Engine.Errors);
	}

	// The text that `show` prints for the active Text or TextMesh whose path ends with name.
	public static string Text(this Game game, string name)
	{
		return game.Do("show").Where(l => l.Split(": ")[0].EndsWith(name)).Select(l => l.Substring(l.IndexOf(": ") + 2)).FirstOrDefault();
	}
}
