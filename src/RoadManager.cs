using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lays the road's segments one after another and recycles the one the runner has left behind.
/// </summary>
public class RoadManager : MonoBehaviour
{
	public Road[] Roads;	//the scene's segments, in order
	public float RoadLength = 40;

	//laid segments, oldest first
	List<Road> m_RoadList = new List<Road>();
	Vector3 m_NextPosition = Vector3.zero;
	Vector3 m_NextDirection = Vector3.forward;

	IEnumerator Start()
	{
		//the pools and the shop data are filled in GameManager's and PropManager's Start
		yield return null;
		for (int i = 0; i < Roads.Length; i++)
		{
			LayRoad(Roads[i]);
		}
	}

	//moves the oldest segment after the last one, with fresh props
	public void SetNextRoad()
	{
		Road road = m_RoadList[0];
		m_RoadList.RemoveAt(0);
		road.DestroyAllProp();
		LayRoad(road);
	}

	void LayRoad(Road road)
	{
		road.transform.position = m_NextPosition;
		road.transform.rotation = Quaternion.LookRotation(m_NextDirection);
		//a junction's next segment starts along its turn
		if (road.TurnRoadPoints.Length >= 2)
		{
			m_NextPosition = road.TurnRoadPoints[1].position;
			m_NextDirection = (road.TurnRoadPoints[1].position - road.TurnRoadPoints[0].position).normalized;
		}
		else
		{
			m_NextPosition += m_NextDirection * RoadLength;
		}
		road.SetProp();
		m_RoadList.Add(road);
	}
}
