using UnityEngine;

/// <summary>
/// Added by Road to a barrier whose guide the player hasn't seen: shows the guide while the runner
/// comes near, hides it once passed and remembers it was seen.
/// </summary>
public class NewPlayerGuide : MonoBehaviour
{
	public BarrierNames BarrierNamesKey;
	public BarrierDirectTypes BarrierDirectType;
	public float ShowDistance = 20;

	GameManager m_GameManager;
	GameObject m_Guide;
	bool m_IsShown = false;

	void Start()
	{
		m_GameManager = Camera.main.GetComponent<GameManager>();
		if (BarrierDirectType == BarrierDirectTypes.Jump)
			m_Guide = m_GameManager.GUIManager.GuiderJumpGUIObject;
		else if (BarrierDirectType == BarrierDirectTypes.Glide)
			m_Guide = m_GameManager.GUIManager.GuiderGlideGUIObject;
		else
			m_Guide = m_GameManager.GUIManager.GuiderWaveGUIObject;
	}

	void Update()
	{
		GameObject player = m_GameManager.Player;
		if (player == null)
			return;

		Vector3 offset = transform.position - player.transform.position;
		//how far the barrier is ahead of the runner
		float ahead = Vector3.Dot(offset, player.transform.rotation * Vector3.forward);
		if (!m_IsShown)
		{
			if (ahead > 0 && offset.magnitude < ShowDistance)
			{
				m_Guide.SetActiveRecursively(true);
				m_IsShown = true;
			}
		}
		else if (ahead < 0 || !player.GetComponent<CharacterControl>().IsAlive())
		{
			m_Guide.SetActiveRecursively(false);
			//Road.GetPlayerPrefsValue then adds no more guides for this kind
			PlayerPrefsX.SetIntArray(BarrierNamesKey.ToString(), new int[]{1});
			Destroy(this);
		}
	}
}
