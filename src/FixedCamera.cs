using UnityEngine;

/// <summary>
/// Holds the camera at the target's position plus a world offset, looking at the target.
/// LevelStates turns it on for the end of the hole.
/// </summary>
public class FixedCamera : MonoBehaviour
{
	private Transform mTarget;
	private Vector3 mOffset;
	
	public void SetTarget(Transform target)
	{
		mTarget = target;
	}
	
	public void SetOffset(Vector3 offset)
	{
		mOffset = offset;
	}
	
	void LateUpdate()
	{
		if(!mTarget)
			return;
		transform.position = mTarget.position + mOffset;
		transform.LookAt(mTarget.position);
	}
}
