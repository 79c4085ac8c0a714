// Stand-in for the game engine's PlayerPrefs: kept in a text file, one "key<TAB>value" a line, so
// that coins and purchases last between runs of the program. The file is PlayerPrefs.txt in the
// working folder, or the path in the environment variable PLAYERPREFS_PATH.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string FilePath
		{
			get
			{
				string path = System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty(path) ? "PlayerPrefs.txt" : path;
			}
		}

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return values;
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> values = Read();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
