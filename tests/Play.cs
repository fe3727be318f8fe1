using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start command does: the example's scenes and frame loop, with a fresh data
/// folder, clicking buttons by name.
/// </summary>
public class Play : IDisposable
{
	public readonly string data = Path.Combine(Path.GetTempPath(), "queue-test-" + Guid.NewGuid().ToString("N"));
	public Host host;

	/// <summary>Starts the game; prefs are saved PlayerPrefs to start from, as a previous run left them
	/// (a number is kept as an int unless it starts with ').</summary>
	public Play(int seed = 1, params string[] prefs)
	{
		Directory.CreateDirectory(data);
		var lines = new List<string>();
		for (int i = 0; i + 1 < prefs.Length; i += 2)
		{
			int number;
			bool isInt = int.TryParse(prefs[i + 1], out number);
			lines.Add((isInt ? "i" : "s") + "\t" + Uri.EscapeDataString(prefs[i]) + "\t" + Uri.EscapeDataString(prefs[i + 1].TrimStart('\'')));
		}
		File.WriteAllLines(Path.Combine(data, "playerprefs.txt"), lines);
		Restart(seed);
	}

	/// <summary>Quits and starts the program again on the same data, or on none (a new install).</summary>
	public void Restart(int seed = 1, bool reinstall = false)
	{
		if (host != null) PlayerPrefs.Save();
		if (reinstall) { Directory.Delete(data, true); Directory.CreateDirectory(data); }
		host = new Host(data, seed);
		host.Wait(3f);
	}

	/// <summary>Saved state of a player past the first run and the day's first play.</summary>
	public static string[] Played(params string[] prefs)
	{
		return new[] { "First", "1", "trialLastDate", DateTime.Now.ToShortDateString(), "trialPlayNumber", "1" }.Concat(prefs).ToArray();
	}

	/// <summary>A game started from that saved state, in a run past its intro.</summary>
	public static Play Started(params string[] prefs)
	{
		var play = new Play(1, Played(prefs));
		play.StartRun();
		return play;
	}

	public PlayerController Player { get { return PlayerController.instance; } }
	public Dictionary<string, string> Screen { get { return Host.Screen(); } }
	public List<string> Hits { get { return Find("AnalyticsController").GetComponent<GoogleAnalyticsV3>().hits; } }

	public void Wait(float seconds) { host.Wait(seconds); }
	public void Press(KeyCode key) { host.Press(key); }

	public void Click(string name)
	{
		Assert.True(host.Click(name), "no active button " + name);
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.Objects) if (go.name == name) return go;
		return null;
	}

	/// <summary>Play (which Retry does itself), the intro, and on a first run the tutorial's five
	/// steps and its mask.</summary>
	public void StartRun()
	{
		if (PlayerPrefs.GetInt("isRestart") == 0) Click("Play");
		Wait(1.6f);
		if (TutorialController.isFirst)
		{
			for (int i = 0; i < 5; i++)
			{
				Click(Find("leftButton").GetComponent<UIButton>().isEnabled ? "leftButton" : "rightButton");
				Wait(0.4f);
			}
			Wait(1f);
			Click("Mask");
		}
		Wait(2f);
	}

	/// <summary>Ends the run as a death does and declines the revive, to the game over screen.</summary>
	public void GameOver()
	{
		Player.PlayerDead();
		Wait(0.5f);
		Click("NoThanks");
		Wait(1f);
	}

	/// <summary>Whether something solid stands in the lane at the next queue slot.</summary>
	public bool Blocked(float lane)
	{
		Vector3 next = Player.transform.position + new Vector3(0, 0, Scenes.QueueDistance);
		foreach (GameObject go in Engine.Objects)
		{
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (box == null || box.isTrigger || !go.activeInHierarchy || go == Player.gameObject || go.name == "Bumper") continue;
			Vector3 p = go.transform.position;
			if (Math.Abs(p.z - next.z) < 1f && Math.Abs(p.x - lane) < 0.9f) return true;
		}
		return false;
	}

	/// <summary>Steps into the free lane, as a player would.</summary>
	public void Step()
	{
		Click(Blocked(-1) ? "rightButton" : "leftButton");
		Wait(0.35f);
	}

	/// <summary>The game logged no error, as the engine does for an exception in a script.</summary>
	public void Dispose()
	{
		try { Directory.Delete(data, true); } catch (IOException) { }
		Assert.Empty(Engine.errors);
	}
}
