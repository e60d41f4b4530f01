using UnityEngine;

public class Shooting : PlayerState {
	
    public float TimeForShooting;
	
	private Vector3 mHitForce;
	private bool mIsHit;
	private bool mPhysicHit;
	private InGameMenu mGUI;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Shooting Start");
		base.Start();
		var go 				= GameObject.FindWithTag("Menus");
		mGUI 				= go.GetComponent(typeof(InGameMenu)) as InGameMenu;
	}
	
	// Update is called once per frame
	void Update () {
		//inherited Update
		base.Update();
		
		//lets test if we can hit the ball
		var time       = mAnim[AnimationToPlay.name].time;
		
        // Passing TimeForShooting into the swing clip marks the hit once and resets the power bar.
        if(time > TimeForShooting && !mIsHit) {
			mIsHit     = true;
			//restart the GUI
			mGUI.SetPower(0);
        }
		
		// Goes back to Standby when the swing clip ends.
		if(!mAnim.IsPlaying(AnimationToPlay.name)) {
			var sm = (StateManager) GetComponent(typeof(StateManager));
			sm.ChangeState(StateManager.EPlayerStates.Standby);
		}
	}
	
	void FixedUpdate() {
		// The impulse is applied in the next physics step, and mPhysicHit makes it happen only
		// once per shot.
		if(mIsHit && !mPhysicHit) {
			//if done within the Update, the impulse was given and cleaned after the frames, for that we
			//move the impulse to the next physics step.
			var go 				= GameObject.FindWithTag("Main Ball");
			var gb 				= go.GetComponent(typeof(GolfBall)) as GolfBall;
			gb.BeginSimulation(mHitForce);
			mPhysicHit = true;
		}
	}
	
	/// <summary>
	/// Arms a new shot and counts it; the hit flags are cleared so the next swing applies the force
	/// again.
	/// </summary>
	public void SetData(Rigidbody ball, Vector3 hitForce) {
		mIsHit     = false;
		mPhysicHit = false;
		mHitForce =hitForce;
		mManager.AddShot();
	}
}
