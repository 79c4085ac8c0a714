using UnityEngine;

public class RoadLoaerTrigger : MonoBehaviour
{
    RoadManager m_RoadManager;

	// Use this for initialization
	void Start ()
    {
        m_RoadManager = GameObject.Find("RoadManager").GetComponent<RoadManager>();
	}
	/// <summary>
	/// Only the runner entering this trigger advances the road.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<CharacterControl>() == null) { return; }
        m_RoadManager.SetNextRoad();
	}
}
