// Stand-in for the game engine's Resources and TextAsset: text assets read from the Resources folder
// beside the program, by their path without the extension.
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static Object Load(string path, System.Type systemTypeInstance)
		{
			string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				TextAsset asset = new TextAsset();
				asset.name = Path.GetFileName(path);
				asset.text = File.ReadAllText(file);
				return asset;
			}
			return null;
		}
	}
}
