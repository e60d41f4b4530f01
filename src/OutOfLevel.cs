using UnityEngine;

/// <summary>
/// Actions to perform if the simulation goes outside the map
/// </summary> 
public class OutOfLevel : MonoBehaviour
{
	private GameObject mMainBall;
	private GameObject mPhysicBall;
	
	/// <summary>
	/// Only the physics ball entering the trigger counts; other colliders are ignored.
	/// </summary>
	private void ResetBall(Collider other)
	{
		if(mMainBall && mPhysicBall)
		{
			if(other==mPhysicBall.collider)
			{
				GolfBall scriptGolf=(GolfBall)(mMainBall.GetComponent(typeof(GolfBall)));
				scriptGolf.OnFallingOutsideCircuit();
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Both balls are looked up once, so balls created later are not seen.
		mMainBall=GameObject.FindWithTag("Main Ball");
		mPhysicBall=GameObject.FindWithTag("BolaGolf");
	}
	
	public void OnTriggerEnter(Collider other)
	{
		ResetBall(other);	
	}
}
