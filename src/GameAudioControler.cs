using UnityEngine;
using System.Collections;

/// <summary>
/// The game's sounds: background music and the runner's effects.
/// </summary>
public class GameAudioControler : MonoBehaviour
{
	public AudioSource BackGroundMusic;
	public AudioSource GlideAudio;
	public AudioSource JumpAudio;
	public AudioSource HitGoldAudio;
	public AudioSource HitPropAudio;
	public AudioSource DeadAudio;
	public AudioSource AttackAudio;
	public AudioSource PublicAudio;

	public AudioClip[] BackGroundAudioClip;	//0 menu, 1 run
	public AudioClip[] DeathAudioClip;	//one a character, CharacterTypes order

	//when the last glide sound ends
	float m_GlideEndTime = 0;

	void Start()
	{
		//the volumes set in Settings, as GameGUIManager stores them
		if (PlayerPrefs.HasKey(GlobalVariables.BGAudioVolume))
		{
			BackGroundMusic.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.BGAudioVolume)[0];
		}
		if (PlayerPrefs.HasKey(GlobalVariables.EffectAudioVolume))
		{
			float volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			AudioSource[] effects = new AudioSource[]{GlideAudio, JumpAudio, HitGoldAudio, HitPropAudio, DeadAudio, AttackAudio, PublicAudio};
			for (int i = 0; i < effects.Length; i++)
			{
				effects[i].volume = volume;
			}
		}
	}

	public void PlayJumpSound()
	{
		JumpAudio.Play();
	}

	//the glide sound for that many seconds
	public void PlayGlideSound(float seconds)
	{
		m_GlideEndTime = Time.time + seconds;
		GlideAudio.Play();
		StartCoroutine(StopGlideSound(seconds));
	}

	IEnumerator StopGlideSound(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		//a later glide keeps playing
		if (Time.time >= m_GlideEndTime)
			GlideAudio.Stop();
	}

	public void PlayDeathSound(CharacterTypes type)
	{
		DeadAudio.clip = DeathAudioClip[(int)type];
		DeadAudio.Play();
	}

	public void PlayHitPropSound()
	{
		HitPropAudio.Play();
	}

	public void PlayAttackSound()
	{
		AttackAudio.Play();
	}

	public void PlayHitGoldSound()
	{
		HitGoldAudio.Play();
	}
}
