/*
 * Ends the player's corner steering by calling CornerEnd when a CharacterControl enters this
 * trigger.
 */
using UnityEngine;

public class ColliderCornerEnd : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		CharacterControl cc = other.gameObject.GetComponent<CharacterControl>();
		if (cc != null )
		{
			cc.CornerEnd();
		}
	}
}
