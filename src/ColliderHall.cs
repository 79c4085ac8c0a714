using UnityEngine;

public class ColliderHall : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		CharacterControl cc = other.gameObject.GetComponent<CharacterControl>();
		if (cc != null)
		{
			//a big pole: deadly without a rocket or a shield
			cc.HitHall();
		}
	}
}
