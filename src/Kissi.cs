/*
 * Catches the golf ball when it comes near a plant, draws it to a point above the plant, carries
 * it to the PlantEnd exit and shoots it out. Update runs one handler per state, going Standby,
 * Eating, MovingBall, Shooting and back to Standby. While the ball is caught,
 * SetControledBall(true) is set, and Standby ignores a ball that is already controlled or
 * kinematic. The launch force grows with the speed the ball had when it was caught. If PlantEnd is
 * unset, it is found by name from the parent object's name.
 */
using UnityEngine;

public class Kissi : MonoBehaviour 
{
	public Transform PlantEnd;

	public float DistanceForEat = 10.0f;
	public float DistanceForEatAnimation = 8.0f;
	public float SpeedForEat = 10.0f;
	public AudioClip SoundForEat;

	public float HeightForShot = 45;
	public float ShotForce = 1500;
	public AudioClip SoundForThrowBall;

	public float YDistanceForCenter = 8.0f;
	public float TimeForMoving = 2.0f;

	// Variables for next shot
	public float MinForceToShoot = 1300;
	public float MaxForceToShoot = 1800;
	public float BallVelocityForMin = 5;
	public float BallVelocityForMax = 30;


	enum KissiStates
	{
		Standby,
		Eating,
		MovingBall,
		Shooting,
		Size
	};

	KissiStates mState;
	Transform mBall;
	GolfBall mGolfBallScript;
	float mMovingTime;
	Vector3 mCenter;
	Vector3 mBeginTranslation;
	float mSpeedWhenEaten; // Used for the altitude of the shoot
	Animation mAnim;
	GameManager mManager;

	// Aux debug help
	void OnDrawGizmos()
	{
		if (PlantEnd)
		{
			// A zero mCenter means Start has not run yet in the editor, so the center is computed
			// here for the gizmo.
			if (mCenter == Vector3.zero)
			{
				this.mCenter = transform.position + new Vector3(0, YDistanceForCenter, 0);
			}
			Debug.DrawLine(mCenter, PlantEnd.position, Color.red);
			Debug.DrawRay(PlantEnd.position, PlantEnd.forward*3.0f, Color.blue);
		}
	}


	/// <summary>
	/// Init some vars for the kissi
	/// </summary>
	void Reset()
	{
		Debug.Log("Restarting Kissi: " + transform.name);
		this.mCenter = transform.position + new Vector3(0, YDistanceForCenter, 0);

		string name = "G_Salida_";
		string[] pieces = transform.parent.name.Split('_');
		// The third underscore-separated piece of the parent's name must parse as an integer; a
		// piece "4" picks the name ending in "05", and values outside 0 to 8 add no suffix.
		int num = int.Parse(pieces[2]);
		if (num == 0)
			name += "01";
		if (num == 1)
			name += "04";
		if (num == 2)
			name += "02";
		if (num == 3)
			name += "01";
		if (num == 4)
			name += "05";
		if (num == 5)
			name += "04";
		if (num == 6)
			name += "03";
		if (num == 7)
			name += "05";
		if (num == 8)
			name += "02";
		Debug.Log("Plant name: " + name);
		PlantEnd = GameObject.Find(name).transform;
	}

	public void OnRestartLevel()
	{
		Debug.Log("Restart level Kissi");
		mState = KissiStates.Standby;
		mGolfBallScript.SetControledBall(false);
	}

	// Use this for initialization
	void Start () 
	{
		mBall = GameObject.FindWithTag("BolaGolf").transform;
		mGolfBallScript = GameObject.FindWithTag("Main Ball").GetComponent(typeof(GolfBall)) as GolfBall;
		mAnim = GetComponentInChildren(typeof(Animation)) as Animation;
		this.mCenter = transform.position + new Vector3(0, YDistanceForCenter, 0);
		GameObject aux = GameObject.FindWithTag("GameManager");
		if (aux)
		{
			mManager = aux.GetComponent(typeof(GameManager)) as GameManager;
		}
		
		if (!PlantEnd)
		{
			string name = "G_Salida_";
			string[] pieces = transform.parent.name.Split('_');
			int num = int.Parse(pieces[2]);
			if (num == 0)
				name += "01";
			if (num == 1)
				name += "04";
			if (num == 2)
				name += "02";
			if (num == 3)
				name += "01";
			if (num == 4)
				name += "05";
			if (num == 5)
				name += "04";
			if (num == 6)
				name += "03";
			if (num == 7)
				name += "05";
			if (num == 8)
				name += "02";
			Debug.Log("Plant name: " + name);
			PlantEnd = GameObject.Find(name).transform;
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

		Vector3 center = mCenter;
		center.y = mBall.position.y;
		// Vector from the plant center to the ball in all three axes; the handlers compare its
		// squared length with squared distances.
		Vector3 diff = mBall.position - mCenter;

		switch (mState)
		{
		case KissiStates.Standby:
			Standby(diff);
			break;
		case KissiStates.Eating:
			Eat(diff);
			break;
		case KissiStates.MovingBall:
			MovingBall();
			break;
		case KissiStates.Shooting:
			Shoot();
			break;
		}
	}

	void ChangeState(KissiStates newState)
	{
		mState = newState;
	}

	void Standby(Vector3 distance)
	{
		if (!mGolfBallScript.IsBeingControledBall() && !mBall.rigidbody.isKinematic && distance.sqrMagnitude < DistanceForEat*DistanceForEat)
		{
			// Stored for GetKissiForce, which turns this speed into the launch force.
			mSpeedWhenEaten = mBall.rigidbody.velocity.magnitude;
			Debug.Log("Magnitude when eaten: " + mSpeedWhenEaten);
			mGolfBallScript.SetControledBall(true);
			mState = KissiStates.Eating;
		}
	}
	void Eat(Vector3 distance)
	{
		Vector3 ballPos = mBall.position;
		ballPos.y = transform.position.y;
		// The eat animation and sound restart only after the previous play has finished.
		if (distance.sqrMagnitude < DistanceForEatAnimation*DistanceForEatAnimation && !mAnim.isPlaying)
		{
			mAnim.Play();
			if (SoundForEat)
				audio.PlayOneShot(SoundForEat, mManager.FXVolume);
		}
		// The ball counts as reached once it is within 1 unit of the center.
		if (distance.sqrMagnitude < 1.0f)
		{
			mBeginTranslation = mBall.position;
			mMovingTime = 0;
			mState = KissiStates.MovingBall;
			mGolfBallScript.SetVisible(false);
		}
		else
		{
			distance.Normalize();
			// The vector points from the center to the ball, so subtracting moves the ball toward
			// the center at SpeedForEat units per second.
			mBall.transform.position -= distance*SpeedForEat*Time.smoothDeltaTime;
		}
	}

	void MovingBall()
	{
		// Progress runs from 0 to 1; with TimeForMoving 2 the ball reaches PlantEnd after 2
		// seconds.
		mMovingTime += Time.deltaTime/TimeForMoving;
		mBall.transform.position = Vector3.Lerp(mBeginTranslation, PlantEnd.position, mMovingTime);
		if (mMovingTime >= 1.0f)
		{
			mGolfBallScript.SetVisible(true);
			mState = KissiStates.Shooting;
		}
	}

	void Shoot()
	{
		// Control is released before the force is applied so the ball moves freely again; this
		// state lasts one frame.
		mGolfBallScript.SetControledBall(false);
		mBall.rigidbody.AddForce(GetKissiForce());
		if (SoundForThrowBall)
			audio.PlayOneShot(SoundForThrowBall, mManager.FXVolume);
		mState = KissiStates.Standby;
	}

	Vector3 GetKissiForce()
	{
		// The direction is PlantEnd's forward with its height replaced; a forward of (0,0,1) gives
		// (0,45,100), about (0,0.41,0.91) after normalising.
		Vector3 newForce = PlantEnd.forward*100;
		newForce.y = HeightForShot;
		newForce.Normalize();

		// The caught speed is mapped into the force range; with the defaults a speed of 17.5 gives
		// percent 0.5 and force 1550, and any speed of 30 or more gives 1800.
		float speed = Mathf.Clamp(mSpeedWhenEaten, BallVelocityForMin, BallVelocityForMax);
		float percent = (speed - BallVelocityForMin) / (BallVelocityForMax - BallVelocityForMin);
		float force = Mathf.Lerp(MinForceToShoot, MaxForceToShoot, percent);

		newForce = newForce*force;

		return newForce;
	}
}
