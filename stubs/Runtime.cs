// Stand-in for Unity's engine: time, screen, input, levels, the log and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	// the host's screen: a portrait phone of 640 x 960 pixels
	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	// set by the host: a tap lasts one frame
	public static class Input
	{
		public static bool anyKeyDown { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		// no scene files ship: the level's objects go at the end of the frame, and nothing new is loaded
		public static void LoadLevel(string name)
		{
			Debug.Print("level", "load " + name);
			loadedLevelName = name;
			Host.levelToLoad = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Print("log", message); }
		public static void LogWarning(object message) { Print("warning", message); }
		public static void LogError(object message) { Print("error", message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		// what would leave the process in the real engine is printed as one line
		internal static void Print(string kind, object message)
		{
			Console.WriteLine("[" + kind + "] " + message);
		}
	}

	// kept in a plain text file, one key and value a line; KICKUPS_PLAYERPREFS names the file
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string loadedPath;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("KICKUPS_PLAYERPREFS") ?? "PlayerPrefs.txt"; }
		}

		static Dictionary<string, int> Values()
		{
			if (loadedPath != FilePath)
			{
				loadedPath = FilePath;
				values.Clear();
				if (File.Exists(loadedPath))
				{
					foreach (string line in File.ReadAllLines(loadedPath))
					{
						string[] pair = line.Split(' ');
						if (pair.Length == 2) values[pair[0]] = int.Parse(pair[1]);
					}
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
			{
				lines.Add(pair.Key + " " + pair.Value);
			}
			File.WriteAllLines(loadedPath, lines);
		}
	}
}
