using UnityEngine;

/// <summary>
/// The runner's effect objects and their blink flags.
/// </summary>
[System.Serializable]
public class PlayerEffect
{
	public GameObject GlideSmook;
	public GameObject PropMagnet;
	public GameObject PropProtect;
	public GameObject EatCoin;
	public Renderer PropRocket;

	public bool RocketBlinkState;
	public bool ProtectBlinkState;
	public bool MagnetBlinkState;
}
