using UnityEngine;

/// <summary>
/// A button's action, set by GameGUIManager and called on NGUI's click.
/// </summary>
public class NGUIButtonAction : MonoBehaviour
{
	public System.Action OnActived;

	void OnClick()
	{
		if (OnActived != null)
			OnActived();
	}
}
