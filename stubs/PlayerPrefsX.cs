// Stand-in for the PlayerPrefsX plug-in: int and float arrays kept in PlayerPrefs as '|'-separated
// text.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	static string[] Parts(string key)
	{
		string text = PlayerPrefs.GetString(key);
		return text.Length == 0 ? new string[0] : text.Split('|');
	}

	public static int[] GetIntArray(string key)
	{
		string[] parts = Parts(key);
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
		return values;
	}

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join("|", values));
	}

	public static float[] GetFloatArray(string key)
	{
		string[] parts = Parts(key);
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		return values;
	}

	public static void SetFloatArray(string key, float[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
			parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join("|", parts));
	}
}
