// Stand-in for the Unity engine's PlayerPrefs and Resources. PlayerPrefs live in a file under
// Application.persistentDataPath, read at first use and written by Save; Resources answer from
// what the host registers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Keys sit in one table that is read from the file once and written back only by Save, unlike
	/// Unity, which also saves on quit.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split('\t');
						string value = Uri.UnescapeDataString(parts[2]);
						values[Uri.UnescapeDataString(parts[1])] = parts[0] == "i" ? (object)int.Parse(value) : value;
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values)
			{
				lines.Add((pair.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value.ToString()));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Resources
	{
		static List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		/// <summary>The host registers an asset under the path the scripts load it by.</summary>
		public static void Register(string path, Object asset) { assets.Add(new KeyValuePair<string, Object>(path, asset)); }

		public static T Load<T>(string path) where T : Object
		{
			foreach (var pair in assets) if (pair.Key == path && pair.Value is T) return (T)pair.Value;
			return null;
		}

		public static T[] LoadAll<T>(string folder) where T : Object
		{
			var found = new List<T>();
			foreach (var pair in assets)
				if (pair.Key.StartsWith(folder + "/") && pair.Key.IndexOf('/', folder.Length + 1) < 0 && pair.Value is T) found.Add((T)pair.Value);
			return found.ToArray();
		}
	}
}
