// The host program: plays the game from typed input, one command a line.
//   press KEY      one frame with that key down (A, D, P, S, LeftArrow, RightArrow, Escape)
//   click NAME     touches the active, enabled button of that name in the next frame
//   drag left|right  in the character list, moves the cards one place, then one frame
//   wait SECONDS   frames of 1/60 s
// After each command it prints what changed on the screen: visible labels, visible sprites and
// active popups, and the address the game opened. Options: --data DIR (PlayerPrefs and the
// database; or QUEUE_DATA), --seed N (or QUEUE_SEED); with QUEUE_DEBUG set, errors print whole.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Host
{
	public const float FrameTime = 1f / 60f;
	Dictionary<string, string> shown = new Dictionary<string, string>();
	int errorsShown;

	public Host(string dataPath, int seed)
	{
		Engine.Reset(dataPath, seed);
		Scenes.Register();
		Engine.Start(0);
	}

	public bool Quit { get { return Engine.quit; } }

	public void Wait(float seconds)
	{
		for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime) && !Engine.quit; i++) Engine.Step(FrameTime);
	}

	public void Press(KeyCode key) { Engine.Step(FrameTime, key); }

	/// <summary>A touch on the button in the next frame: only an active, enabled one answers.</summary>
	public bool Click(string name)
	{
		foreach (GameObject go in Engine.Objects)
		{
			UIButton button = go.GetComponent<UIButton>();
			if (go.name == name && button != null && button.Answers)
			{
				Engine.Step(FrameTime, () => button.Click());
				return true;
			}
		}
		return false;
	}

	/// <summary>A drag of the character list by one card: -1 left, 1 right, while a card comes to the middle.</summary>
	public bool Drag(int direction)
	{
		var cards = new List<Transform>();
		foreach (GameObject go in Engine.Objects) if (go.GetComponent<Character>() != null) cards.Add(go.transform);
		if (!cards.Exists(card => Math.Abs(card.position.x + direction * Scenes.CardSpacing) < 0.1f)) return false;
		foreach (Transform card in cards) card.position += new Vector3(direction * Scenes.CardSpacing, 0, 0);
		Engine.Step(FrameTime);
		return true;
	}

	public string Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		KeyCode key;
		float seconds;
		switch (words[0].ToLowerInvariant())
		{
			case "press" when Enum.TryParse(argument, true, out key): Press(key); break;
			case "click": if (!Click(argument)) return "no active button " + argument + "\n"; break;
			case "drag" when argument == "left" || argument == "right": if (!Drag(argument == "left" ? -1 : 1)) return "no card that way\n"; break;
			case "wait" when float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds): Wait(seconds); break;
			case "": return string.Empty;
			default: return "commands: press KEY (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + "), click NAME, drag left|right, wait SECONDS\n";
		}
		return Changes();
	}

	/// <summary>The screen as text: visible labels and sprites, active popups.</summary>
	public static Dictionary<string, string> Screen()
	{
		var screen = new Dictionary<string, string>();
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			UIWidget widget = go.GetComponent<UIWidget>();
			if (widget != null && (!widget.enabled || widget.alpha <= 0f)) continue;
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (label != null && label.enabled && label.text != string.Empty) screen[go.name] = label.text.Replace("\n", " / ");
			else if (sprite != null && sprite.enabled && sprite.spriteName != string.Empty) screen[go.name] = "[" + sprite.spriteName + "]";
			else if (go.name.EndsWith("Popup")) screen[go.name] = "(popup)";
		}
		return screen;
	}

	public string Changes()
	{
		var now = Screen();
		var text = new System.Text.StringBuilder();
		foreach (var pair in now)
		{
			string old;
			if (!shown.TryGetValue(pair.Key, out old) || old != pair.Value) text.AppendLine(pair.Key + ": " + pair.Value);
		}
		foreach (var pair in shown) if (!now.ContainsKey(pair.Key)) text.AppendLine(pair.Key + ": (hidden)");
		for (; errorsShown < Engine.errors.Count; errorsShown++) text.AppendLine("error: " + (Environment.GetEnvironmentVariable("QUEUE_DEBUG") != null ? Engine.errors[errorsShown] : Engine.errors[errorsShown].Split('\n')[0]));
		if (Application.openedURL != null) text.AppendLine("opened " + Application.openedURL);
		Application.openedURL = null;
		if (Engine.quit) text.AppendLine("(the game has quit)");
		shown = now;
		return text.ToString();
	}

	public static void Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("QUEUE_DATA") ?? Path.Combine(Environment.CurrentDirectory, "gamedata");
		string seed = Environment.GetEnvironmentVariable("QUEUE_SEED") ?? "1";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--seed") seed = args[i + 1];
		}
		var host = new Host(data, int.Parse(seed));
		host.Wait(FrameTime);
		Console.Write(host.Changes());
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line.Trim());
			Console.Write(host.Run(line));
		}
		PlayerPrefs.Save();
	}
}
