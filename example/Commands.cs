/*
 * Turns one text line from the host's input loop into a single action and runs it. Execute splits
 * the line into words, and Parse picks the command by its first word and reads all of its
 * arguments before anything runs, so only a fully parsed command acts. The actions set the
 * engine's input state, platform or random seed, advance the clock, suspend the app or press a
 * button by name. Show prints the active scene's panels, texts, energy and ball position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side: one typed command a line turned into input, button presses and frames.
/// </summary>
public static class Commands
{
	public static void Execute(string line)
	{
		// A null separator array splits on any whitespace and drops the empty entries, so "  touch
		// 0.5 0.2 " gives exactly three words.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # do nothing, and they do not print
		// the unknown-command message.
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		Action act;
		try
		{
			// Parse reads every argument before it returns an action. A missing word, a bad number
			// or an unknown enum name therefore throws here and is reported like an unknown
			// command, with nothing run.
			act = Parse(w);
		}
		catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			act = null;
		}
		if (act == null)
			Console.WriteLine("Unknown command: " + line.Trim());
		else
			act();
	}

	static float F(string s)
	{
		// Invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static T Enum<T>(string s)
	{
		// The parse ignores case, so "leftarrow" and "LeftArrow" give the same KeyCode.
		return (T)System.Enum.Parse(typeof(T), s, true);
	}

	static Action Parse(string[] w)
	{
		switch (w[0])
		{
		case "run":
			float seconds = F(w[1]);
			return () => Engine.Run(seconds);
		case "axis":
			// Any axis name but these two makes the whole command unknown, though the value is
			// still parsed first.
			string axis = w[1] == "Horizontal" || w[1] == "Vertical" ? w[1] : null;
			float value = F(w[2]);
			return axis == null ? null : (Action)(() => Input.SetAxis(axis, value));
		case "key":
			KeyCode down = Enum<KeyCode>(w[1]);
			return () => Input.SetKey(down, true);
		case "release":
			KeyCode up = Enum<KeyCode>(w[1]);
			return () => Input.SetKey(up, false);
		case "touch":
			Vector2 at = new Vector2(F(w[1]), F(w[2]));
			return () => Input.SetTouch(at);
		case "untouch":
			return () => Input.SetTouch();
		case "tilt":
			float x = F(w[1]);
			return () => Input.acceleration = new Vector3(x, 0, 0);
		case "platform":
			RuntimePlatform platform = Enum<RuntimePlatform>(w[1]);
			return () => Application.platform = platform;
		case "click":
			string name = w[1];
			return () => Click(name);
		case "suspend":
			return () => Engine.ApplicationPause(true);
		case "seed":
			int seed = int.Parse(w[1], CultureInfo.InvariantCulture);
			return () => UnityEngine.Random.InitState(seed);
		case "show":
			return Show;
		}
		return null;
	}

	/// <summary>Presses the active, interactable button of that name, as a tap on it would.</summary>
	static void Click(string name)
	{
		Button button = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy)
			.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
		if (button == null)
			Console.WriteLine("No active button: " + name);
		else
			button.onClick.Invoke();
	}

	static string N(float v)
	{
		return v.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static void Show()
	{
		// Only objects active in the hierarchy are listed, so hidden panels and texts print
		// nothing.
		List<GameObject> live = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		Console.WriteLine("Scene: " + Engine.SceneName);
		// This matches names ending in Panel but skips objects named exactly "Panel", such as the
		// state holders in the mission rows.
		foreach (GameObject go in live.Where(o => o.name.EndsWith("Panel") && o.name != "Panel"))
			Console.WriteLine("Panel: " + go.name);
		foreach (GameObject go in live)
		{
			Text t = go.GetComponent<Text>();
			if (t != null)
				Console.WriteLine("Text " + go.name + ": " + (t.text ?? "").Replace("\n", " ").Replace("  ", " "));
		}
		foreach (GameObject go in live.Where(o => o.name == "EnergyBar"))
			Console.WriteLine("Energy: " + N(go.GetComponent<RawImage>().rectTransform.sizeDelta.y));
		foreach (GameObject go in live.Where(o => o.name == "Player"))
		{
			Vector3 p = go.transform.position;
			Console.WriteLine("Ball: (" + N(p.x) + ", " + N(p.y) + ", " + N(p.z) + ")");
		}
	}
}
