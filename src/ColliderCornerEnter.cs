using UnityEngine;

public class ColliderCornerEnter : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		CharacterControl cc = other.gameObject.GetComponent<CharacterControl>();
		if (cc != null)
		{
			//the runner starts following the corner's points
			cc.CornerEnter();
		}
	}
}
