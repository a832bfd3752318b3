// The start: does the engine's part of loading the main scene and running frames, and reads the
// player's commands, one a line, from standard input. Each command also runs one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game without a screen. The constructor builds the main scene while the engine is in
/// building mode, then loads its roots. Do turns one text command into input, a click, a wait or a
/// dump of the visible texts, then steps one frame unless a quit was requested. Main passes each
/// standard-input line to Do and prints what it returns, stopping when input ends or a quit is
/// requested.
/// </summary>
public class Game
{
	public GameObject controller;

	public Game(bool debug)
	{
		Engine.Reset();
		Engine.Building = true;
		Scene.RegisterPrefabs();
		GameObject[] roots = Scene.BuildMainScene(debug);
		controller = roots[0];
		Engine.Building = false;
		Engine.Load(roots);
	}

	// Runs one command and returns what it prints.
	public List<string> Do(string command)
	{
		List<string> output = new List<string>();
		string[] words = command.Trim().Split(' ');
		// The rest is everything after the first word, so names may contain spaces: "click
		// Canvas/Play Button" gives "Canvas/Play Button".
		string rest = command.Trim().Substring(words[0].Length).Trim();
		CultureInfo c = CultureInfo.InvariantCulture;
		switch (words[0]) {
		case "click":
			GameObject target = GameObject.Find(rest);
			if (target == null) output.Add("not found: " + rest);
			else if (target.GetComponent<Button>() != null) {
				// A button that is not interactable is ignored and prints nothing; objects without
				// a Button go to Engine.Click instead.
				if (target.GetComponent<Button>().interactable) target.GetComponent<Button>().onClick.Invoke();
			} else Engine.Click(target);
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
			break;
		case "axis":
			Input.SetAxis(words[1], float.Parse(words[2], c));
			break;
		case "touch":
			Input.TouchDown(new Vector2(float.Parse(words[1], c), float.Parse(words[2], c)));
			break;
		case "release":
			Input.TouchUp();
			break;
		case "wait":
			// One frame is subtracted because Do's own Step below adds it back, so "wait 2"
			// advances about 2 seconds in all.
			Engine.Run(float.Parse(rest, c) - Engine.FrameTime);
			break;
		case "show":
			// Each text is printed after its full hierarchy path from Path, for example
			// "Canvas/Score: 0".
			foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) output.Add(Path(t.transform) + ": " + t.text);
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>()) output.Add(Path(t.transform) + ": " + t.text);
			break;
		case "":
			break;
		default:
			output.Add("unknown command: " + words[0]);
			break;
		}
		if (!Engine.QuitRequested) Engine.Step();
		return output;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	public static void Main(string[] args)
	{
		Game game = new Game(Array.IndexOf(args, "--debug") >= 0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			foreach (string text in game.Do(line)) Console.WriteLine(text);
		}
		Application.Quit();
	}
}
