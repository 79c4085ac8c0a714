using UnityEngine;

/// <summary>
/// Follows the runner from behind and above, smoothly.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 6;
	public float height = 3;
	public float damping = 5;

	//while jumping the camera keeps the height the runner jumped from
	[HideInInspector]
	public bool isJump;
	[HideInInspector]
	public float jumpBeforeY;
	//turns the view in a corner; 0 not turned
	[HideInInspector]
	public float rotateRight;

	void LateUpdate()
	{
		if (target == null)
			return;

		Vector3 focus = target.position;
		if (isJump)
			focus.y = jumpBeforeY;

		Vector3 heading = Quaternion.Euler(0, rotateRight * 10, 0) * (target.rotation * Vector3.forward);
		Vector3 wanted = focus - heading * distance + Vector3.up * height;

		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.rotation = Quaternion.LookRotation(focus - transform.position);
	}
}
