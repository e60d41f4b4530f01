using System;
using UnityEngine;

public class Player : MonoBehaviour {
	
	public Shader TransparentShader;
	public Standby StandbyScript;
	
	public LayerMask LayerForShadow = ~0;
	public int FramesForZombieOkWhenGoingNearBall = 2;
	
	public float Height;
	public float FeetOffset;
	
	private bool mVisible;
	private bool mGoNearBall;
	private int mFramesPassedToNearerBall;
	
	private Transform mPhysicalBall;
	private Transform mCharPosition;
	private Transform mShadowPlane;
	private Transform mPelvis;
	
	private void Start() {
		mPhysicalBall  = GameObject.FindWithTag("BolaGolf").transform;
		mCharPosition  = GameObject.Find("LogicBall/CharacterPosition").transform;
		mPelvis 	   = transform.Find("Root/CT Pelvis");
		mShadowPlane   = transform.Find("Shadow");
		
		// The two Find paths cover two different character rigs; failing both, the root transform
		// is used as the raycast origin.
		if(!mPelvis) {
			//player form zombie
			mPelvis = transform.Find("Root/Bip001");
			
			if(!mPelvis) {
				mPelvis = transform;
			}
		}
		
		//register every shader in the player as transparent shader
		var mop = (MakeObjectsTransparent) Camera.main.GetComponent(typeof(MakeObjectsTransparent));
		// Each renderer's current shader is registered with its transparent replacement on the
		// main camera.
		foreach(Renderer r in gameObject.GetComponentsInChildren(typeof(Renderer))) {
			mop.RegisterShader(r.material.shader, TransparentShader);
		}
	}
	
	private void Update() {
		if(mGoNearBall) {
			//everytime Update is called, this value increases, it's for decorative mode
			//to prevent magical levitation in the Zombie form, because we use controller
			//when the player is in that form.
			mFramesPassedToNearerBall++;
			// The player is snapped to the ball's character position every frame until the wait
			// ends, facing the ball on the horizontal plane only.
			transform.position        = mCharPosition.position + Vector3.up*FeetOffset;
			var position              = mPhysicalBall.position;
			position.y                = transform.position.y;
			transform.LookAt(position);
			
			//we need to wait FramesForZombieOkWhenGoingNearBall frames before enabling the MakeObjectsTransparent
			//script, because if its executed before, the Zombie controller is still out of the ground and the
			//ms script go up its character position and there will be a jump in the Zombie.
			//The main handicap is that we could not be fencing the FrameSinceStart field because in a modern computer
			//the waiting frame will be reached quickly but in an old computer the waiting frame could be reached 
			//before the clence of the first frames. So we have implemented this variable that counts the frames but
			//begins in 0 the first time we execute the reposition and it number will not be reset until the play or repeat button is
			//pressed, when this function is called.
			if(mFramesPassedToNearerBall == FramesForZombieOkWhenGoingNearBall) {
				var mop = (MakeObjectsTransparent) Camera.main.GetComponent(typeof(MakeObjectsTransparent));
				mop.enabled = true;
				mGoNearBall = false;
				mFramesPassedToNearerBall = 0;
				Visible = true;
			}
		}
	}
	
	private void LateUpdate() {
		//RayCasts in the Update give unstable raycast so we use the LateUpdate
		if(mVisible) {
			var castOnFloor = false;
			var hit        = new RaycastHit();
			
			if(
			    Physics.Raycast(mPelvis.position, Vector3.down, out hit, Mathf.Infinity, LayerForShadow)
			) {
				//if the material of the hit object is water, fail the cast because the shadow with reflections
				//is awesome and we don't want to break it
				var material   = hit.collider.material;
				// A hit on the "agua" physic material (its instance is named "agua (Instance)") hides the shadow.
				if(material.name.ToLower().IndexOf("agua") != 0) {
					castOnFloor    = true;
				}
			}
			
			if(castOnFloor) {
				mShadowPlane.renderer.enabled 	= true;
				// Lifted 0.3 units above the hit point so the plane sits above the floor.
				mShadowPlane.transform.position = hit.point + Vector3.up*0.3f;
			}
			else {
				mShadowPlane.renderer.enabled = false;
				// With no floor hit the shadow is hidden and parked at the origin.
				mShadowPlane.transform.position = Vector3.zero;
			}
		}
	}
	
	/// <summary>
	/// Restarts the player state to Standby
	/// </summary>
	public void Restart() {
		Debug.Log("Restarting");
		
		var sm = (StateManager) GetComponent(typeof(StateManager));
		sm.ChangeState(StateManager.EPlayerStates.Standby);
		// Hides the player until Update has finished placing it near the ball.
		RepositionNearBall();
	}
	
	/// <summary>
	/// Gets or sets a value indicating whether the player shadow and player is visible.
	/// </summary>
	public bool Visible {
		get {
			return mVisible;
		}
		set {
			mVisible = value;
			// Visibility is passed on to any character-specific script; no receiver is required.
			mShadowPlane.renderer.enabled = mVisible;
			SendMessage("CharacterSpecificSetVisible", mVisible, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Repositions the player near the ball.
	/// </summary>
	public void RepositionNearBall() {
		Debug.Log("Repositioning the player near the ball");
		
		//this means, that it's irrelevant the result of this function if the script is disabled
		//because the reposition will be done in the next enable!
		if(enabled) {
			mGoNearBall 					= true;
			mFramesPassedToNearerBall       = 0;
			Visible     					= false;
		}
	}
	
	/// <summary>
	/// Set the Player to Losing state, in other terms, makes it dance
	/// </summary>
	public void Loser() {
		var sm = (StateManager) GetComponent(typeof(StateManager));
		sm.ChangeState(StateManager.EPlayerStates.Losing);
	}
}
