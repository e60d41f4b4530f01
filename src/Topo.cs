/*
 * Drives a mole that plays its jump animation on a timer and blocks other bodies only during the
 * middle of the jump. The wait is either random between the min and max or a fixed offset followed
 * by a fixed period, and it counts down only while the animation is idle. The collider is a
 * trigger outside the window between AppearanceMoleTime and DisappearanceMoleTime, and a collision
 * reports to the AchievementsManager on the GameManager object.
 */
using UnityEngine;

public class Topo : MonoBehaviour {
	public enum TopoActionType
	{
		RandomTimeJump = 0,
		SyncTimeJump,
	}

	public TopoActionType ActionType;
	public float SyncTimeOffsetForFirstJump;
	public float SyncTimeBetweenJumps = 1.0f;
	public float MinTimeBetweenJumps;
	public float MaxTimeBetweenJumps = 3.0f;
	public float AppearanceMoleTime = 0.8f;
	public float DisappearanceMoleTime = 1.5f;
	public AnimationClip JumpAnim;

	private float mTimeToNextJump;
	private Transform mAnimatedCast;
	protected GameManager mManager;

	// Use this for initialization
	void Reset () {
		// Reset runs in the editor when the component is added or reset, giving presets by object
		// name; any other name keeps the field initializers.
		switch (name)
		{
		case "TOPO01":
			ActionType = TopoActionType.SyncTimeJump;
			SyncTimeOffsetForFirstJump = 0.0f;
			SyncTimeBetweenJumps = 1.0f;
			break;
		case "TOPO02":
			ActionType = TopoActionType.RandomTimeJump;
			MinTimeBetweenJumps = 0.0f;
			MaxTimeBetweenJumps = 3.0f;
			break;
		case "TOPO05":
			ActionType = TopoActionType.RandomTimeJump;
			MinTimeBetweenJumps = 0.0f;
			MaxTimeBetweenJumps = 3.0f;
			break;
		case "TOPO06":
			ActionType = TopoActionType.SyncTimeJump;
			SyncTimeOffsetForFirstJump = 0.8f;
			SyncTimeBetweenJumps = 0.8f;
			break;
		case "TOPO007":
			ActionType = TopoActionType.SyncTimeJump;
			SyncTimeOffsetForFirstJump = 0.6f;
			SyncTimeBetweenJumps = 1.0f;
			break;
		case "TOPO008":
			ActionType = TopoActionType.SyncTimeJump;
			SyncTimeOffsetForFirstJump = 1.2f;
			SyncTimeBetweenJumps = 1.0f;
			break;
		case "TOPO009":
			ActionType = TopoActionType.SyncTimeJump;
			SyncTimeOffsetForFirstJump = 1.6f;
			SyncTimeBetweenJumps = 0.8f;
			break;
		case "TOPO010":
			ActionType = TopoActionType.RandomTimeJump;
			MinTimeBetweenJumps = 0.0f;
			MaxTimeBetweenJumps = 3.0f;
			break;
		case "TOPO011":
			ActionType = TopoActionType.SyncTimeJump;
			SyncTimeOffsetForFirstJump = 0.0f;
			SyncTimeBetweenJumps = 0.8f;
			break;
		default:
			break;
		}
	}
	
	void Start () {
		// For SyncTimeJump the first wait is the offset, so moles sharing a period but with
		// offsets 0.0, 0.6 and 1.2 jump staggered.
		mTimeToNextJump = GenerateTimeForNextJump(true);
		
		if (JumpAnim == null)
		{
			Debug.LogError("Jump animation from CAST \"" + name + "\" is NULL");
		}

		// Starts as a trigger so other bodies pass through until a jump reaches its appearance
		// window.
		collider.isTrigger = true;
		
		if (animation) 
		{
			mAnimatedCast = transform;
		}
		else
		{
			foreach (Transform animTrans in transform)
			{
                // Use the first child element which has an animation component as the GameObject to animate.
                // This will avoid to include child objects which are used as hole geometry (boolean operations)
                if (animTrans.animation)
                {
					mAnimatedCast = animTrans;
					break;
				}
			}
		}

		GameObject manager = GameObject.FindWithTag("GameManager");
		if (manager) 
		{
			mManager = (GameManager)manager.GetComponent(typeof(GameManager));
		}
	}

	void Update () {
		// With no animated transform, animation or clip the mole never jumps; Start has already
		// logged a missing clip.
		if (!mAnimatedCast || !mAnimatedCast.animation || !JumpAnim) { return; }
		
		if (!mAnimatedCast.animation.IsPlaying(JumpAnim.name))
		{
			// The countdown runs only while the clip is idle, so with SyncTimeBetweenJumps 1.0 the
			// next jump starts one second after the previous clip ends.
			mTimeToNextJump -= Time.smoothDeltaTime;
			
			if (mTimeToNextJump <= 0.0f)
			{
				mTimeToNextJump = GenerateTimeForNextJump(false);
				mAnimatedCast.animation.Play(JumpAnim.name);
			}
			else if (!collider.isTrigger)
			{
				collider.isTrigger = true;
			}
		}
		else if (mAnimatedCast.animation[JumpAnim.name].time >= AppearanceMoleTime && mAnimatedCast.animation[JumpAnim.name].time <= DisappearanceMoleTime)
		{
			collider.isTrigger = false;
		}
	}
	
	/// <summary>
	/// firstJump changes the result only for SyncTimeJump.
	/// </summary>
	private float GenerateTimeForNextJump(bool firstJump)
	{
		switch (ActionType) {
		case TopoActionType.RandomTimeJump: {
			return Random.Range(MinTimeBetweenJumps, MaxTimeBetweenJumps);
		}
		case TopoActionType.SyncTimeJump: {
			if (firstJump)
				return SyncTimeOffsetForFirstJump;
			else
				return SyncTimeBetweenJumps;
		}
		default: {
			return -1.0f;
		}
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo) {
		// Start may have run before the GameManager object existed, so the lookup is retried here.
		if (!mManager)
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			if (manager) 
			{
				mManager = (GameManager)manager.GetComponent(typeof(GameManager));
			}
		}

		// The AchievementsManager is fetched from the same GameObject as the GameManager.
		var am = (AchievementsManager)mManager.GetComponent(typeof(AchievementsManager));
		am.MoleCollision();
	}
}
