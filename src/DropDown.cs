using UnityEngine;

/// <summary>
/// Trigger that tells the object entering it to drop the ball
/// </summary>
public class DropDown : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		// Whatever enters is asked to drop; objects without OnDropBall are ignored.
		col.gameObject.SendMessage("OnDropBall", null, SendMessageOptions.DontRequireReceiver);
	}
	

}
