/*
 * Spins a flower that grabs the golf ball within a scaled radius, orbits the ball around itself
 * for a time and then flings it out. Update goes from Idle to Turn when a free, non-kinematic ball
 * is close. At that point it sets the spin rate, duration and direction from the ball's motion and
 * takes control of the ball. At the end of Turn it releases the ball with a push along its last
 * frame's motion, then waits TimeAfterTurn in Stop before it can catch again. mWasWithSound
 * records a playing loop so OnPause can pause and resume it.
 */
using UnityEngine;

public class Scatellia : MonoBehaviour 
{

	public float TurnSpeed;
	public float DistanceToTurn;
	public float MinTimeTurning;
	public float MaxTimeTurning;
	public float TimeAfterTurn;
	public float ForceAtExit;
	public float MinClampValue;
	public float MaxCalmpValue;
	public AudioClip SoundForTurn;

	public float ScatelliaScale;

	enum ScatelliaStates
	{
		Idle,
		Turn,
		Stop,
		Size
	};
	ScatelliaStates mState;
	GameObject mBall;
	GolfBall mGolfBallScript;
	float mRealTurnSpeed;
	float mTurnTimeInSecs;
	float mTurnTimeFrom0To1;
	Vector3 mEulerTurn;
	float mStopTime;
	float mSign;
	float mRealDistanceToTurn;
	Vector3 mLastPos;
	bool mWasWithSound;
	GameManager mManager;
	// Use this for initialization
	void Start () 
	{
		mBall = GameObject.FindWithTag("BolaGolf");
		mGolfBallScript = (GameObject.FindWithTag("Main Ball").GetComponent(typeof(GolfBall)) as GolfBall);
		// The radius grows with the object's scale; DistanceToTurn 5, lossyScale.x 2 and
		// ScatelliaScale 1 give 10.
		mRealDistanceToTurn = DistanceToTurn*transform.lossyScale.x/ScatelliaScale;
		GameObject aux = GameObject.FindWithTag("GameManager");
		if (aux)
		{
			mManager = aux.GetComponent(typeof(GameManager)) as GameManager;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!mManager)
		{
			GameObject aux = GameObject.FindWithTag("GameManager");
			if (aux)
			{
				mManager = aux.GetComponent(typeof(GameManager)) as GameManager;
			}
		}
		Vector3 distance = transform.position - mBall.transform.position;
		float realDist = distance.sqrMagnitude;
		switch (mState)
		{
		case ScatelliaStates.Idle:
			if (!mBall.rigidbody.isKinematic && !mGolfBallScript.IsBeingControledBall() && realDist <= mRealDistanceToTurn*mRealDistanceToTurn)
			{
				float speed = mBall.rigidbody.velocity.sqrMagnitude;
				Debug.Log("Clamping value: " + speed);
				speed = Mathf.Clamp(speed, MinClampValue, MaxCalmpValue + MinClampValue);
				// Squared speed is clamped between MinClampValue and MinClampValue plus
				// MaxCalmpValue, then mapped to 0..1; with 10 and 90, a squared speed of 55 gives
				// 0.5, so the spin rate equals TurnSpeed and the time is halfway between the
				// limits.
				speed = (speed - MinClampValue)/MaxCalmpValue;
				mRealTurnSpeed = TurnSpeed*(0.5f + speed);
				mTurnTimeInSecs = Mathf.Lerp(MinTimeTurning, MaxTimeTurning, speed);
				mTurnTimeFrom0To1 = 0;
				mState = ScatelliaStates.Turn;

				Vector3 ballToScatelliaDir = distance.normalized;
				Vector3 ballVelocityDir = mBall.rigidbody.velocity.normalized;
				Vector3 right = Vector3.Cross(ballToScatelliaDir, Vector3.up);
				float dot = Vector3.Dot(ballVelocityDir, right);
				// The sign of the ball's velocity along the side vector picks which way the flower
				// and the ball turn.
				mSign = (dot > 0.0f)?1:-1;
				mGolfBallScript.SetControledBall(true);

				if (SoundForTurn) {
                    audio.clip = SoundForTurn;
                    audio.loop = true;
                    audio.Play();
					audio.volume = mManager.FXVolume;
					mWasWithSound = true;
				}
            }
			break;
			
		case ScatelliaStates.Turn:
			mTurnTimeFrom0To1 += Time.deltaTime/mTurnTimeInSecs;
			float newSpeed = mRealTurnSpeed*mSign*Time.deltaTime;
			transform.Rotate(0, newSpeed, 0);
			mBall.transform.RotateAround(transform.position, Vector3.up, newSpeed);
			audio.volume = mManager.FXVolume;
			
			if (mTurnTimeFrom0To1 >= 1)
			{
				mStopTime = 0;
				mState = ScatelliaStates.Stop;
				// mLastPos is set at the end of each Turn frame, so this is the ball's movement
				// over the last frame, and the push scales with that length.
				Vector3 dir = mBall.transform.position - mLastPos;

				mGolfBallScript.SetControledBall(false);
				mBall.rigidbody.AddForce(dir*ForceAtExit);

				(mManager.GetComponent(typeof(AchievementsManager)) as AchievementsManager).SetFlowerTimeTurned(mTurnTimeInSecs);
				audio.Stop();
				mWasWithSound = false;
			}
			mLastPos = mBall.transform.position;
			break;
			
		case ScatelliaStates.Stop:
			mStopTime += Time.deltaTime;
			// The wait keeps the flower from catching the ball again as it leaves.
			if (mStopTime > TimeAfterTurn)
			{
				mState = ScatelliaStates.Idle;
			}
			break;
		}
	}

	public void OnRestartLevel()
	{
		Debug.Log("Restart level Scatellia");
		mState = ScatelliaStates.Idle;
		mGolfBallScript.SetControledBall(false);
		mWasWithSound = false;
        audio.Stop();
	}

	public void OnPause(bool pauseOn)
	{
		if (pauseOn)
		{
			if (mWasWithSound)
			{
				audio.Pause();
			}
		}
		else
		{
			if (mWasWithSound)
			{
				audio.Play();
			}
		}
	}
}
