using UnityEngine;

/// <summary>
/// A nurse on the road: the runner who touches it attacks it and knocks it out.
/// </summary>
public class ColliderNurse : MonoBehaviour
{
	[HideInInspector]
	public Road CurrentRoad;

	void OnTriggerEnter(Collider other)
	{
		CharacterControl cc = other.gameObject.GetComponent<CharacterControl>();
		if (cc != null)
		{
			cc.AttackNurse();
			//Road.DestroyAllProp takes it back to the pool
			gameObject.SetActiveRecursively(false);
		}
	}
}
