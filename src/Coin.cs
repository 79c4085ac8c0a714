using UnityEngine;

public class Coin : MonoBehaviour 
{
	GameManager m_GameManager;

	public int CoinValue = 1;

	bool m_IsNeedMove = false;

	Vector3 m_PlayerPos;
	Vector3 m_TargetPos;
	float m_Speed = 100.0f;
	// Use this for initialization
	void Start () 
	{
		m_GameManager = Camera.main.GetComponent<GameManager>();
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the player itself collects the coin.
		if (m_GameManager.Player != null && other.gameObject == m_GameManager.Player)
		{
			m_GameManager.Player.GetComponent<CharacterControl>().EatCoin(CoinValue);
			gameObject.SetActiveRecursively(false);
		}
	}

	void OnEnable()
	{
		// Resets the coin onto its parent when it is re-enabled, and stops the magnet's pull of
		// its last use.
		transform.localPosition = Vector3.zero;
		m_IsNeedMove = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (m_GameManager.Player != null && m_GameManager.Player.GetComponent<CharacterControl>().IsAlive())
		{
			if (m_GameManager.Player.GetComponent<CharacterControl>().IsInMagnetTime())
			{
				m_PlayerPos = m_GameManager.Player.transform.position;
				m_PlayerPos.y = transform.parent.position.y;
				//如果磁铁在一个距离内将产生磁力
				if ((m_PlayerPos - transform.parent.position).magnitude < 5.0f)
				{
					m_IsNeedMove = true;
				}
			}

			if (m_IsNeedMove)
			{
				// The parent is moved at 100 units/s, so the coin reaches the runner in a few
				// frames.
				transform.parent.position = Vector3.MoveTowards(transform.parent.position, m_GameManager.Player.transform.position, 
				                                         Time.deltaTime * m_Speed);
			}
		}
	}
}
