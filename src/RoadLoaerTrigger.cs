using UnityEngine;

public class RoadLoaerTrigger : MonoBehaviour
{
    RoadManager m_RoadManager;
    public RoadLoaerTrigger()
    {

    }

	// Use this for initialization
	void Start ()
    {
        m_RoadManager = GameObject.Find("RoadManager").GetComponent<RoadManager>();
	}
	/// <summary>
	/// Any collider entering this trigger advances the road; there is no check on what entered.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {
        m_RoadManager.SetNextRoad();
	}
}
