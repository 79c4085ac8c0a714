// Stand-ins for the game engine's Application, Input, Debug and the HideInInspector attribute.
// LoadLevel rebuilds the scene through the scene builder the host registers (static fields survive
// it, as in the engine); Quit asks the host to end; OpenURL prints the address.
using System.Globalization;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese,
		English,
		Unknown
	}

	public static class Application
	{
		public static int loadedLevel;

		public static SystemLanguage systemLanguage
		{
			get
			{
				string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				return language == "zh" ? SystemLanguage.Chinese : (language == "en" ? SystemLanguage.English : SystemLanguage.Unknown);
			}
		}

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Engine.Load();
		}

		public static void Quit() { Engine.QuitRequested = true; }

		public static void OpenURL(string url) { System.Console.WriteLine("open " + url); }
	}

	public static class Input
	{
		// Set by the host's tilt command.
		public static Vector3 acceleration;
	}

	// Writes to standard error, beside the host's screen on standard output.
	public static class Debug
	{
		public static void Log(object message) { System.Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.Error.WriteLine("warning: " + message); }
	}

	public class HideInInspector : System.Attribute
	{
	}
}
