// The start: plays the engine's part. It builds the scene, runs the frame loop, and turns typed
// commands into the device's input (clicks, slider drags, swipes, tilt) and the physics engine's
// contacts (touch, hit), printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			string message = Command(line);
			if (message.Length > 0)
				Console.WriteLine(message);
			Console.WriteLine(Screen());
		}
	}

	// Loads the scene and runs its first frames (the scripts' Start, the road laid).
	public static void Start()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.SceneBuilder = SceneBuilder.Build;
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
	}

	static GameManager Manager { get { return Camera.main.GetComponent<GameManager>(); } }

	// Runs one typed command; returns what it has to say beside the screen.
	public static string Command(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0] == "show")
			return "";
		string argument = words.Length > 1 ? words[1] : "";
		GameManager manager = Manager;
		string message;
		switch (words[0])
		{
			case "click":
				message = Click(argument);
				break;
			case "slide":
				message = Slide(argument, words.Length > 2 ? words[2] : "");
				break;
			case "swipe":
				message = Swipe(argument);
				break;
			case "tilt":
				Input.acceleration = new Vector3(0, float.Parse(argument, CultureInfo.InvariantCulture), 0);
				message = "";
				break;
			case "wait":
				int frames = (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) / Engine.FrameTime);
				for (int i = 0; i < frames && !Engine.QuitRequested; i++)
					Engine.Frame();
				message = "";
				break;
			case "touch":
			case "hit":
				message = Contact(words[0] == "touch", argument);
				break;
			default:
				message = "commands: click NAME, slide NAME VALUE, swipe up|down|left|right, tilt Y, wait SECONDS, touch NAME, hit NAME, show, quit";
				break;
		}
		Engine.FlushDestroys();
		// A scene load (a button's GameInit or RestartGame) is followed by its first frames.
		if (manager == null)
		{
			Engine.Frame();
			Engine.Frame();
		}
		return message;
	}

	// The GUI manager's field of that name, if it holds a widget on the screen.
	static T Widget<T>(string name, out string message) where T : Component
	{
		FieldInfo field = typeof(GameGUIManager).GetField(name);
		T widget = field == null ? null : field.GetValue(Manager.GUIManager) as T;
		message = widget == null ? "no " + typeof(T).Name + " called " + name : "";
		if (widget != null && !widget.gameObject.active)
		{
			message = name + " is not on the screen";
			return null;
		}
		return widget;
	}

	// NGUI's click: the OnClick message, where the button's collider (if any) is enabled.
	static string Click(string name)
	{
		string message;
		NGUIButtonAction button = Widget<NGUIButtonAction>(name, out message);
		if (button == null)
			return message;
		Collider collider = button.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
			return name + " is disabled";
		button.gameObject.SendMessage("OnClick");
		return "";
	}

	static string Slide(string name, string value)
	{
		string message;
		UISlider slider = Widget<UISlider>(name, out message);
		if (slider != null)
			slider.sliderValue = float.Parse(value, CultureInfo.InvariantCulture);
		return message;
	}

	static string Swipe(string direction)
	{
		FingerGestures.SwipeDirection swipe;
		if (!Enum.TryParse(direction.ToUpperInvariant(), out swipe) || swipe == FingerGestures.SwipeDirection.NONE)
			return "swipe up, down, left or right";
		FingerGestures.Swipe(swipe);
		return "";
	}

	// The runner's collider meets the collider of the nearest active object whose name starts with
	// the name: a trigger's OnTriggerEnter (touch), or the runner's OnControllerColliderHit (hit).
	static string Contact(bool touch, string name)
	{
		GameObject runner = Manager.Player;
		CharacterController controller = runner == null ? null : runner.GetComponent<CharacterController>();
		if (controller == null)
			return "no runner on the road";
		Collider nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (GameObject go in Engine.SceneObjects)
		{
			Collider collider = go.GetComponent<Collider>();
			if (go.active && collider != null && go.name.StartsWith(name, StringComparison.Ordinal) && !IsPartOf(go.transform, runner.transform))
			{
				float distance = Distance(collider, runner.transform.position);
				if (distance < nearestDistance)
				{
					nearest = collider;
					nearestDistance = distance;
				}
			}
		}
		if (nearest == null)
			return "nothing called " + name + " here";
		if (touch)
			nearest.gameObject.SendMessage("OnTriggerEnter", controller);
		else
		{
			ControllerColliderHit hit = new ControllerColliderHit();
			hit.collider = nearest;
			runner.SendMessage("OnControllerColliderHit", hit);
		}
		return (touch ? "touched " : "hit ") + nearest.name + " at " + nearest.transform.position;
	}

	// From a point to a collider: to its box, where it is a box collider.
	static float Distance(Collider collider, Vector3 point)
	{
		Transform transform = collider.transform;
		BoxCollider box = collider as BoxCollider;
		if (box == null)
			return Vector3.Distance(transform.position, point);
		Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position) - box.center;
		Vector3 outside = new Vector3(Outside(local.x, box.size.x), Outside(local.y, box.size.y), Outside(local.z, box.size.z));
		return outside.magnitude;
	}

	static float Outside(float value, float size)
	{
		return Math.Max(Math.Abs(value) - size / 2, 0);
	}

	static bool IsPartOf(Transform transform, Transform root)
	{
		for (Transform t = transform; t != null; t = t.parent)
			if (t == root)
				return true;
		return false;
	}

	// The screen: the active GUI panels, the texts of the visible labels, the runner's state.
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("panels:");
		foreach (FieldInfo field in typeof(GameGUIManager).GetFields())
		{
			GameObject panel = field.GetValue(Manager.GUIManager) as GameObject;
			if (panel != null && panel.active)
				screen.Append(" " + field.Name);
		}
		screen.Append("\nlabels:");
		foreach (GameObject go in Engine.SceneObjects)
		{
			UILabel label = go.GetComponent<UILabel>();
			if (go.active && label != null && IsShown(go.transform))
				screen.Append(" " + go.name + "=" + label.text);
		}
		GameObject runner = Manager.Player;
		if (runner != null)
		{
			CharacterControl control = runner.GetComponent<CharacterControl>();
			screen.AppendFormat(CultureInfo.InvariantCulture, "\nrunner: {0} at {1}, coins {2}, meters {3:F0}, score {4:F0}",
			                    control.IsAlive() ? "alive" : "dead", runner.transform.position, control.CurrentCoins, control.CurrentMeters, control.CurrentScores);
		}
		return screen.ToString();
	}

	// Not scaled to nothing (the store hides what is bought that way).
	static bool IsShown(Transform transform)
	{
		for (Transform t = transform; t != null; t = t.parent)
			if (t.localScale.x == 0)
				return false;
		return true;
	}
}
