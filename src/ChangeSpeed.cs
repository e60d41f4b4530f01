/*
 * Changes the golf ball's velocity while it passes through this trigger. Entry applies one change
 * at once, and FixedUpdate adds more every UpdatesBetweenChanges fixed steps while the ball stays
 * inside and moving. The per-shot cap SpeedChangesPerShot resets on entry and whenever the ball
 * rests. Subclasses override CalculateSpeedIncrement to pick the change.
 */
using UnityEngine;

/// <summary>
/// De base class for special slopes and cherry tokens
/// </summary>
public class ChangeSpeed : MonoBehaviour
{
	public float SpeedIncrement;
	public int SpeedChangesPerShot = 5;
	public int UpdatesBetweenChanges = 10;

	protected GameManager	mManager;
	protected GameObject	mBall;
	bool mEnter = false;
	int mChangesInThisShot = 0;
	int mUpdateTime = 0;

	public void Start()
	{
		mBall = GameObject.FindWithTag("BolaGolf");
		if (!mBall)
		{
			Debug.LogWarning("Ball not found");
		}

		GameObject manager = GameObject.FindWithTag("GameManager");

		if (manager)
		{
			mManager = manager.GetComponent(typeof(GameManager)) as GameManager;
		}
	}
	protected void OnTriggerEnter(Collider other)
	{
		if (mBall &&  other == mBall.collider)
		{
			Debug.Log("Dentro");
			mEnter = true;
			mChangesInThisShot = 0;
			UpdateSpeed();
		}
	}
	void OnTriggerStay()
	{
		if(mBall.rigidbody.isKinematic)
		{
			// A resting ball starts a new shot, so shooting from inside the zone gets the full
			// budget again.
			mChangesInThisShot = 0;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (mBall && other == mBall.collider)
		{
			Debug.Log("Fuera");
			mEnter = false;
		}
	}
	void FixedUpdate()
	{
		if(!mManager)
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			if (manager)
			{
				mManager = manager.GetComponent(typeof(GameManager)) as GameManager;
			}
		}


		if (mBall && mEnter && !mBall.rigidbody.isKinematic)
		{
			if( ++mUpdateTime % UpdatesBetweenChanges == 0 )
			{
				UpdateSpeed();
				// The counter cycles 1..UpdatesBetweenChanges: with 10, changes fire on steps 10,
				// 20, 30.
				mUpdateTime = mUpdateTime == UpdatesBetweenChanges ? 0 : mUpdateTime;
			}
		}
	}

	void UpdateSpeed()
	{
		if (mChangesInThisShot < SpeedChangesPerShot && !mBall.rigidbody.isKinematic)
		{
			mBall.rigidbody.velocity += CalculateSpeedIncrement();
			mChangesInThisShot++;
		}
	}
	protected virtual Vector3 CalculateSpeedIncrement()
	{
		// With SpeedIncrement -0.25, a velocity of (8,0,0) gets (-2,0,0) added, leaving (6,0,0).
		return mBall.rigidbody.velocity * SpeedIncrement;
	}
}
