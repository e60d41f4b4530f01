using UnityEngine;

/// <summary>
/// On the physical ball: keeps a fast ball from passing through solid colliders between two
/// physics steps. A Linecast from the position of the last step to the current one finds a
/// collider that was skipped, and the ball is put back just before it.
/// Turned off while the ball is teleported or carried, so those jumps are not undone.
/// </summary>
public class DontGoThroughObjects : MonoBehaviour
{
	// How far before the hit point, along the movement, the ball is put back.
	private const float BackOffset = 0.01f;
	
	private Vector3 mLastPosition;
	private bool mHasLastPosition;
	
	void OnEnable()
	{
		// The first step after enabling only records where the ball is.
		mHasLastPosition = false;
	}
	
	void FixedUpdate()
	{
		Vector3 position = rigidbody.position;
		RaycastHit hit;
		// A hit on the ball's own collider means nothing solid was crossed before it.
		if(mHasLastPosition && Physics.Linecast(mLastPosition, position, out hit, -1) && hit.collider != collider)
		{
			position = hit.point - (position - mLastPosition).normalized * BackOffset;
			rigidbody.position = position;
		}
		mLastPosition = position;
		mHasLastPosition = true;
	}
}
