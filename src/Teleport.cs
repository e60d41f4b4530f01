/*
 * Moves the ball to DestinationTransform when it comes within RadiusToTeleport, stopping its
 * motion and marking it controlled. The next Update sees mTeleporting and releases control, so the
 * hold lasts one frame. If no destination is set, Reset finds one by name from the parent object's
 * name.
 */
using UnityEngine;

public class Teleport : MonoBehaviour 
{
	public Transform DestinationTransform;
	public float RadiusToTeleport = 5.0f;
	/// <summary>
	/// The default mask is layer 11 alone, so the downward raycast in Start only hits that layer.
	/// </summary>
	public LayerMask LayerToSearchFloor = 1<<11;
	public AudioClip SoundToPlay;

	enum Destination
	{
		Start,
		Red,
		Green,
		Hole
	};
	Destination mDest;
	Vector3 mDestinationPositionOnFloor;
	Transform mBall;
	bool mTeleporting = false;
	bool mPlayingFX = false;
	GameManager mManager;

	// Use this for initialization
	void Start () 
	{
		if (DestinationTransform == null)
			Reset();

		mBall = GameObject.FindGameObjectWithTag("BolaGolf").transform;
		
		// Get floor
		RaycastHit hit;
		if (DestinationTransform && Physics.Raycast(DestinationTransform.position, -Vector3.up, out hit, float.PositiveInfinity, LayerToSearchFloor))
		{
			mDestinationPositionOnFloor = hit.point;
		}

		GameObject aux = GameObject.FindWithTag("GameManager");
		if (aux)
		{
			mManager = aux.GetComponent(typeof(GameManager)) as GameManager;
		}
	}

	void Reset()
	{
		string objName = transform.parent.name;
		string[] pieces = objName.Split('_');
		Debug.Log(objName);
		string num = pieces[2];
		// Text after the first space is cut off, so a piece like "3 (1)" becomes "3".
		int index = num.IndexOf(" ");
		if (index >= 0)
			num = num.Substring(0, index);
		Debug.Log(num);
		GameObject destination = GameObject.Find("G_Destination_" + num);
		if (destination)
		{
			DestinationTransform = destination.transform;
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

		if (mTeleporting)
		{
			mPlayingFX = false;
			mTeleporting = false;
			// The GolfBall script sits on the ball's parent object, not on the tagged ball itself.
			GolfBall ball = mBall.parent.GetComponent(typeof(GolfBall)) as GolfBall;
			ball.SetControledBall(false);
		}

		if (!mBall)
		{
			mBall = GameObject.FindGameObjectWithTag("BolaGolf").transform;
		}

		Vector3 distance = mBall.position - transform.position;
		if (DestinationTransform && distance.sqrMagnitude <= RadiusToTeleport*RadiusToTeleport)
		{
			// Velocities are cleared so the ball arrives at rest at the destination.
			mBall.rigidbody.velocity = Vector3.zero;
			mBall.rigidbody.angularVelocity = Vector3.zero;
			mBall.position = DestinationTransform.position;
			mBall.rotation = DestinationTransform.rotation;

			GolfBall ball = mBall.parent.GetComponent(typeof(GolfBall)) as GolfBall;
			ball.SetControledBall(true);

			mTeleporting = true;
			if (SoundToPlay)
				audio.PlayOneShot(SoundToPlay, mManager.FXVolume);
		}
	}
}
