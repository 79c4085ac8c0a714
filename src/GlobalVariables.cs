/// <summary>
/// Settings keys and flags that outlive a scene reload.
/// </summary>
public static class GlobalVariables
{
	//PlayerPrefs keys
	public static string Sensitivity = "Sensitivity";
	public static string BGAudioVolume = "BGAudioVolume";
	public static string EffectAudioVolume = "EffectAudioVolume";
	public static string PlayerSelectedID = "PlayerSelectedID";

	//tilt sensitivity, 1 until the player sets it
	public static float SensitivityValue = 1;

	//run again at once after the reload
	public static bool IsRunAgain = false;
	//true: start menu, false: character picker
	public static bool IsShowStartGUI = true;
	//the scene was reloaded by a button, not launched
	public static bool IsReLoadScene = false;
}
