/*
 * Passes a player's trigger hit to HitBarrier. Type 1 is ignored while gliding, types 1 and 2 send
 * 1 (standing death) and any other type sends 0 (running death).
 */
using UnityEngine;

public class ColliderBarrier : MonoBehaviour 
{
	public int BarrierType;	//障碍物种类；1可跳 2不可跳 3死亡

	void Start () 
	{
	}

	void OnTriggerEnter(Collider other)
	{
		CharacterControl cc = other.gameObject.GetComponent<CharacterControl>();
		if (cc != null )
		{
			int type = 0;
			if (BarrierType == 1)	//1是可跳
			{
				if (cc.IsGlide())
				{
					return;
				}
				type = 1;
			}
			else if (BarrierType == 2)
			{
				type = 1;
			}
			cc.HitBarrier(type);
		}
	}
}
