using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the host starts it, on PlayerPrefs of its own.
public abstract class GameTest : System.IDisposable
{
	protected GameTest()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "runner-test-prefs.txt");
		File.Delete(prefs);
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		GlobalVariables.IsRunAgain = false;
		GlobalVariables.IsShowStartGUI = true;
		GlobalVariables.IsReLoadScene = false;
		GlobalVariables.SensitivityValue = 1;
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;
		UnityEngine.Random.seed = 7;
		Engine.Errors.Clear();
	}

	// No script threw meanwhile.
	public void Dispose()
	{
		Assert.Empty(Engine.Errors);
	}

	protected static GameManager Manager { get { return Camera.main.GetComponent<GameManager>(); } }
	protected static GameGUIManager Gui { get { return Manager.GUIManager; } }
	protected static GameObject Runner { get { return Manager.Player; } }
	protected static CharacterControl Control { get { return Runner.GetComponent<CharacterControl>(); } }

	protected static void Store(string key, int value) { PlayerPrefsX.SetIntArray(key, new int[] { value }); }
	protected static int Stored(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefsX.GetIntArray(key)[0] : 0; }

	// Runs the typed commands, one a line, failing on a command that did nothing.
	protected static void Play(string commands)
	{
		foreach (string line in commands.Split('\n'))
		{
			string message = Program.Command(line);
			Assert.False(message.StartsWith("no ") || message.Contains("not on the screen") || message.StartsWith("nothing"), line + ": " + message);
		}
	}

	// Runs frames until the runner is past z.
	protected static void RunTo(float z)
	{
		while (Runner.transform.position.z < z)
			Play("wait 0.1");
	}

	protected static T[] InScene<T>() where T : Component
	{
		System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
		foreach (GameObject go in Engine.SceneObjects)
			if (go.active && go.GetComponent<T>() != null)
				found.Add(go.GetComponent<T>());
		return found.ToArray();
	}

	// Starts the game and a run, until the runner is on the road.
	protected static void StartRun()
	{
		Program.Start();
		Play("click Button_PlayGame\nwait 3.5");
	}
}
