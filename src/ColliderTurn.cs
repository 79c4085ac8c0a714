using UnityEngine;

/// <summary>
/// A junction's triggers: on the approach a swipe picks the turn, at the turn point it is taken.
/// </summary>
public class ColliderTurn : MonoBehaviour
{
	public bool IsTurnPoint = false;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<CharacterControl>() == null)
			return;
		PlayerVarManager vars = Camera.main.GetComponent<GameManager>().PlayerVarManager;
		if (IsTurnPoint)
			vars.TurnVar.IsEnterTurn = true;
		else
			vars.TurnVar.IsEnterReadyTurn = true;
	}
}
