using UnityEngine;

/// <summary>
/// Add this script to any terrain or plane that you have in your level. The cube, spheres or whatever that hits must have a collider.
/// </summary>
public class ResetBallWhenOutOfFloor : MonoBehaviour
{
	private GameObject mMainBall;
	private GameObject mBall;
	private float mTimeColliding;
	
	/// <summary>
	/// Seconds the ball must stay in contact before it is sent back.
	/// </summary>
	public float TimeForReset=1f;
	
	// Use this for initialization
	void Start ()
	{
		//This script needs that the terrain can have a collider
		if(collider==null)
		{
			Debug.LogError("Object "+this.name+" has Terrain script added and has not collider");
			this.enabled=false;
			return;
		}
		
		mMainBall=GameObject.FindWithTag("Main Ball");
		if(mMainBall==null)
		{
			Debug.LogError("Main Ball has not been found");
			this.enabled=false;
			return;
		}
		mBall=GameObject.FindWithTag("BolaGolf");
		if(mBall==null)
		{
			Debug.LogError("BolaGolf has not been found");
			this.enabled=false;
			return;
		}
	}
	
	void OnCollisionEnter()
	{
		Debug.Log("Colliding with Terreno");
		// Contact time restarts at every new touch, so brief bounces never reset the ball.
		mTimeColliding=0;
	}
	
	void OnCollisionStay()
	{
		Debug.Log("Force?");
		mTimeColliding+=Time.deltaTime;
		// Once over the limit, the reset call repeats every physics step while contact lasts.
		if(mTimeColliding>=TimeForReset)
		{
			GolfBall scriptGolf=(GolfBall)(mMainBall.GetComponent(typeof(GolfBall)));
			scriptGolf.OnFallingOutsideCircuit();
		}
	}
	

	void OnCollisionExit()
	{
		
	}
}
