using UnityEngine;

/// <summary>
/// Script associated to the rotary cabins in Argo
/// This script allow us to trigger an event by entering the trigger and sending the ball to a Script called GolfBall
/// which has to be in the system so that it doesn't show errors.
/// </summary>
public class BigWheelCabin : MonoBehaviour
{
	// Used to hold refs to objects, so we can avoid search them
	GameObject mBall; // This is the small golf ball next to the player
	GameObject mMainBall; // Object that represents the big golf ball in the fair
	bool mBallIsCaptured; // Bool that makes sure you're manipulating the golf ball
	Vector3 mOffsetFromCabin; // Relative position between cabin and ball
	public void Start()
	{
		mBall = GameObject.FindWithTag("BolaGolf"); // Search for the main golf ball
	}

	public void Update()
	{
		// While captured, the ball is pinned to the cabin each frame at the offset taken on entry.
		if(mMainBall != null && mBallIsCaptured)
		{
			mBall.transform.position = transform.position + mOffsetFromCabin;
			if(Input.GetMouseButtonDown(0))
			{
				// if the user presses while the ball is captured
				OnDropBall();
			}
		}
	}
	
	public void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("BolaGolf")) // We check if the ball that collides with the trigger is the golf ball
		{
			// A kinematic (resting) ball is not captured.
			if(!mBall.rigidbody.isKinematic) // As long as the ball is moving
			{
				mBallIsCaptured = true; // Make us able to manipulate the ball
				// The tagged collider is a child; its parent holds the GolfBall component.
				mMainBall = col.transform.parent.gameObject; // Grab the parent of the collider object, that is the Golf Ball object
				GolfBall ball = mMainBall.GetComponent(typeof(GolfBall)) as GolfBall;
				ball.SetControledBall(true); // Lock the ball in the cabin
				// and allow us to drop it when we press on
				mOffsetFromCabin = mBall.transform.position - transform.position;
			}
			
		}
	}
	// A level restart lets go of the ball, as the other carrying obstacles do; else Update pins it to the cabin again.
	public void OnRestartLevel()
	{
		OnDropBall();
	}
	public void OnDropBall() // Releases the captured ball from the cabin
	{
	if(mMainBall)
	{
			Debug.Log("Dropping");
			GolfBall ball = mMainBall.GetComponent(typeof(GolfBall)) as GolfBall;
			ball.SetControledBall(false); // Release the ball
			mBallIsCaptured = false; // We don't manipulate the ball anymore
			mMainBall = null; // Well, set this to null
	}
	}
}
