using UnityEngine;

/// <summary>
/// Standby State
/// </summary>
/// <remarks>
/// Everything has to stop moving as this state begins.
/// This component is responsible for drawing the dots route.
/// </remarks>
public class Standby : PlayerState
{
	public GameObject 	MarkDir; 			// Mark direction (conosole thing to show player his shoot direction)
	public int			MarkDirSize = 10;	// Amount of points in the console thing
	public float 		AngleDeviation;		// Setting for 'Double arm' or 'Arm and spine'
	public float		MaxForce = 3000f;	// Max force the player can give to the golf ball (Should be a parameter in GolfBall)
	public int			PixelsForDeadZone = 20; // Number of pixels that are too close to the center of the ball for the power calculations
	public int			MaxPixelsForMaxPower = 80; // Number of pixels that give the player maximum power possible
	public int			MinPixelsForMaxPower = 40;	// Number of pixels that should be too close to the ball indicator for calculating the maximum power
	public Texture2D 	DebugTex;
	public AnimationClip Shot;				// Animation used by characters to hit the ball
	public float		TimeToEndPreparation; // Time to stop the preparation animation
	public Shader		ShaderForTransparency;
	public LayerMask    LayerForWalls = 1 << 9; // Layers that might colision with the dots path
	public int 			MaxRaysForCollisions = 2; // How many times the dots path will be reflected
	public float		DistanceBetweenDirectionMarks = 2f; // The distance between two consecutive dots
	
	private GameObject 	Ball;				// Ball GameObject
	private bool		mSelected;			// Ball selected
	private Vector2		mHitCenter;			// Ball position
	private Rigidbody	mHitObject;			// Rigidbody of the ball
	private bool		mCanHitBall = false; // True if the ball can be hit
	private float		mPower;				// Power of the ball
	private Vector3		mShotDirection = new Vector3(0f,0f,0f); // Direction for the shoot
	private GameObject 	mCharPos;
	GameObject[] 		mMarkDirElements;	// Pool with the dots the state is going to use
	private InGameMenu	mGUI;				// Reference to the GUI Manager
	private float		mNormalizedAnimTime;// Animation timer
	private bool		mShouldPositionMarkDir = false; // Should the dots positioned in the update
	private int			mVisibleMarks=0;	// Number of the dots visible
	Shader				mNormalShader;		// Shader used by the player in normal mode
	private int			mPixelsForMaxRecalculated = 80;	// It will recalculate how far can the player pull the direction indicator
	Renderer			mRefRenderer;		// We need this for transparencies
	/// <summary>
	/// Common default values for all of the characters
	/// </summary>
	/// <remarks>
	/// This is not good, but it's easy to change for every character. Some designers might want to do the
	/// change in the Inspector instead, this is the original way we did it. ;-D
	/// </remarks>
	void CommonDefaults()
	{
		MarkDirSize = 10;
		AngleDeviation = 45f;
		MaxForce = 5800;
		PixelsForDeadZone = 20;
		MaxPixelsForMaxPower = 80;
		MinPixelsForMaxPower = 40;
	}
	/// <summary>
	/// Default Values for ZOMBIE, it consists of a ContextMenu in the inspector
	/// </summary>
	/// <remarks>
	/// Change the name if the component you want to modify has a different name. This is only used by designers
	/// to change these values while in the Editor...
	/// </remarks>
	/// ContextMenu - This is so useful for designers, we don't need to think so much
	[ContextMenu("Default values for Zombie")]  
	void ZombieDefaults()
	{
		CommonDefaults ();
	}
	/// <summary>
	/// Default Values for SPRUNCH, it consists of a ContextMenu in the inspector
	/// </summary>
	/// <remarks>
	/// Change the name if the component you want to modify has a different name.This is only used by designers
	/// to change these values while in the Editor...
	/// </remarks>
	[ContextMenu("Default values for Sprunch")]  
	void SprunchDefaults()
	{
		CommonDefaults();

	}
	/// <summary>
	/// Takes the references and builds the hidden dots once; StateManager.Awake sends Start again.
	/// </summary>
	void Start()
	{
		base.Start();
		if (mMarkDirElements != null)
		{
			return;
		}
		Ball = GameObject.FindWithTag("BolaGolf");
		mGUI = GameObject.FindWithTag("Menus").GetComponent(typeof(InGameMenu)) as InGameMenu;
		mMarkDirElements = new GameObject[MarkDirSize];
		for (int i = 0; i < MarkDirSize; ++i)
		{
			mMarkDirElements[i] = Instantiate(MarkDir) as GameObject;
			mMarkDirElements[i].renderer.enabled = false;
		}
		// The first renderer that is not the shadow tells the shader to go back to after a shot.
		foreach (Component c in GetComponentsInChildren(typeof(Renderer)))
		{
			if (c.name != "Shadow")
			{
				mRefRenderer = c as Renderer;
				break;
			}
		}
		mNormalShader = mRefRenderer.material.shader;
	}
	/// <summary>
	/// The ball and the Player will be back to the 'Standby' mode.
	/// </summary>
	/// <remarks>
	/// Called by the StateManager when the State change to Standby.
	/// </remarks> 
	public override void OnEnable()
	{
		base.OnEnable();
		if (mAnim)
		{
			mAnim.wrapMode = WrapMode.Once;
		}
	}
	/// <summary>
	/// This function is called when the ball should be hit (By the player)
	/// </summary>
	/// <remarks>
	/// Check if the ball is selected, if it is, then... the player's arm must be pulled aiming to where he wants to send the ball,
	/// so in this function, we have to check if the mouse is inside the Ball Rect (RectForBall)
	/// All calculations are done in screen coordinates(pixels in the screen), remember. :-D
	/// This function is executed when the player clicks on the ball.
	/// </remarks>
	public void OnMouseDown()
	{
		if (!mSelected)
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			GameManager gm = manager.GetComponent(typeof(GameManager)) as GameManager;

			Rect ballRect = gm.GetBallRect(); // Get the Rect in which the ball shouls is located to make it capable to be collected blablabla
			if (ballRect.Contains(Input.mousePosition))
			{
				//If the mouse was over the ball rect then
				
				//Initialize some default values
				mHitCenter = Input.mousePosition;
				mHitObject = Ball.rigidbody;
				mSelected = true;
				mShouldPositionMarkDir = true;
				SetShader(ShaderForTransparency, 0.3f);
				// The pull needed for full power shrinks when the ball sits low on screen, so the
				// player can still reach it: with ballRect.y 60 it becomes 50, and at or below ballRect.y 50
				// it stays at MinPixelsForMaxPower.
				if (ballRect.y < MaxPixelsForMaxPower)
				{
					//Setting up 
					if(ballRect.y < MinPixelsForMaxPower + 10)
					{
						mPixelsForMaxRecalculated = MinPixelsForMaxPower;
					}
					else
					{
						mPixelsForMaxRecalculated = (int)ballRect.y - 10;
					}
				}
				else
				{
					mPixelsForMaxRecalculated = MaxPixelsForMaxPower;
				}
				if (Shot != null)
				{
					if (!mAnim.IsPlaying(Shot.name))
					{
						AnimationState state = mAnim[Shot.name];
						state.normalizedTime = 0.0f;
						state.speed = +1.0f;
						mAnim.Play(Shot.name);
						// Loop keeps the wind-up cycling while the player keeps aiming.
						mAnim.wrapMode = WrapMode.Loop;
					}
				}
			}
		}
	}
	/// <summary>
	/// This function is called when the player release the ball after click on it.
	/// </summary>
	/// <remarks>
	/// We need only to check if the ball was selected and the power should be greater than 0, because when you release the ball, it's 
	/// going to fire it somewhere ¿no?... so we store some values in the Shooting state to be used as initial force to the ball, remember
	/// that we need the direction vector:
	/// Direction = Ball_position + (mouse_position - Ball_position);
	/// As you can see, everything is done in screen coordinates, ok?... so, considering this info we might say that:
	/// 
	/// Force = Direction * Module(Power)
	/// </remarks>
	public void OnMouseUp()
	{
		//Hide the dots...
		for( int i=0; i<MarkDirSize; ++i)
		{
			if (mMarkDirElements[i])
			{
				mMarkDirElements[i].renderer.enabled = false;
			}
		}

		if(mSelected && mPower > 0)
		{
			// The shot is opposite the drag vector, so pulling away from the ball sends it the
			// other way; mPower is already 0..1 here.
			Vector3 shot = -mShotDirection * mPower * MaxForce;
			
			Shooting shootingState = (Shooting)GetComponent(typeof(Shooting));  // Get the shooting state
			// SetData must come before ChangeState so the Shooting state has its data when it is
			// enabled.
			shootingState.SetData(mHitObject, shot);							// Set the following variables so the ball can be hit
			StateManager sm = (StateManager)GetComponent(typeof(StateManager)); // Get state manager component... now we can change state
			sm.ChangeState(StateManager.EPlayerStates.Shooting);				// Change state to 'Shooting' mode
			mShouldPositionMarkDir = false;										// Reset variable, make sure we don't position the dots in the next update
			mSelected = false;													// We are no longer in the process of selecting the ball
			mCanHitBall = false;

			MakeObjectsTransparent mo = FindCamera().GetComponent(typeof(MakeObjectsTransparent)) as MakeObjectsTransparent;
			mo.enabled = false;													//We need to disable the component that makes transparency
			SetShader(mNormalShader, 1.0f);										// Set the shader normal to 1 (Remember that the shader changes when the ball is selected)
		}
		else
		{
			CancelShooting();
		}
		// Reset on both paths so a stale power never leaks into the next press.
		mPower = 0.0f;
	}
	public void LateUpdate()
	{
		if(!mManager)
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			mManager = manager.GetComponent(typeof(GameManager)) as GameManager;
			if(!mManager)
				Debug.LogError("Manager not found");

		}


		if(mManager.GetInputPause())
			return;

		if(!mCanHitBall)
		{
			// Input stays locked until there is no ball reference or the simulation has stopped;
			// the frame that unlocks it is consumed without reading input.
			mCanHitBall = !mHitObject || !mManager.IsSimulation();
			return;
		}

		if(Input.GetMouseButtonDown(0))
		{
			OnMouseDown();
		}

		if(Shot != null && mAnim.IsPlaying(Shot.name))
		{
			//This part decides if the player release the ball before finishing the animation
			//When time is bellow zero, The animation can be stopped
			AnimationState state = mAnim[Shot.name];

			// A negative normalized time means the reversed wind-up from CancelShooting has run
			// past its start, so the idle animation takes over.
			if(state.normalizedTime < 0.0f)
			{
				//Set the animation to be played from start to finish
				state.time = 0.0f;
				mAnim.Play(AnimationToPlay.name);
				mAnim.wrapMode = WrapMode.Once;
			}
		}

		if(mSelected)
		{
			if(Input.GetMouseButton(0))
			{
				TargetingForShoot();
				
				// Shader is reapplied while dragging in case something else restored it during the
				// drag.
				if(mRefRenderer.material.shader != ShaderForTransparency)
					SetShader(ShaderForTransparency, 0.3f);
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			OnMouseUp();
		}
	}
	/// <summary>
	/// Locate the direction Mark GameObjects
	/// </summary>
	/// <remarks>
	/// This must be done in update to prevent jittering:S
	/// </remarks>
	private void FixedUpdate()
	{
		if(mShouldPositionMarkDir)
		{
			//Setup
			Vector3 direction = -mShotDirection;									  // Direction to positioning the dots
			Vector3 shootPosition = Ball.transform.position + direction * 2.0f;		  // Point to start the path
			Vector3 spherePosition = Ball.transform.position;						  // Point from which the dots are going to be calculated
			// Dots are split evenly between the ray segments, rounded up: 10 dots and 2 rays give
			// 5 per segment, 11 dots give 6, and the length check below skips the overflow.
			int elementsForCollision = mMarkDirElements.Length / MaxRaysForCollisions; // How many dots should be reflected
			elementsForCollision = mMarkDirElements.Length % MaxRaysForCollisions == 0 ? 
				elementsForCollision : elementsForCollision + 1;					 // Recalculate number of dots
			
			// Each ray only looks as far as its share of dots plus one spacing, with 10 dots, 2
			// rays and spacing 2 that is 12 units, so far walls do not bend the path.
			float maxRayLength = DistanceBetweenDirectionMarks * mMarkDirElements.Length /
				MaxRaysForCollisions + DistanceBetweenDirectionMarks;				// Max ray distance - They use this to prevent collisions with another colliders
			bool firstCollision = false;											// Check if any collision was encountered
			for(int i=0; i < MaxRaysForCollisions; ++i)
			{
				RaycastHit hit;
				if(Physics.Raycast(spherePosition, direction, out hit, maxRayLength, LayerForWalls))
				{
					//If the spherecast were colliding then
					firstCollision = true;
					Vector3 reflection = Vector3.Reflect(direction, hit.normal);	// Get the new direction considering the normal of the hit point
					bool halfWay = false;											// Check the point where the first half part of the path ends, we dont want to
																					// position a dot right at the edge of the wall
					for(int j=0; j < elementsForCollision; ++j)
					{
						int currentElement = i * elementsForCollision + j;
						if(currentElement < mMarkDirElements.Length)				// Check not to choke the program with index out of bounds
						{
							Vector3 markPositionStart = shootPosition;				// Point where the dot should start...
							Vector3 markPositionEnd = markPositionStart + direction * DistanceBetweenDirectionMarks; // Where it should end
							if(!halfWay)											// Check if we could find the point of the path
							{
								Vector3 hitDistance = hit.point - markPositionStart;
								float distanceToHit = hitDistance.sqrMagnitude;
								float distanceToMarkpositionEnd = (markPositionEnd - markPositionStart).sqrMagnitude;
								// Squared lengths are compared, so no square root is needed; the
								// dot that would cross the wall is placed, and the next one starts
								// half a spacing past the hit point along the reflected direction.
								if(distanceToMarkpositionEnd >= distanceToHit)		// If the next dot is passed the path point
								{													// We are already in the second part of the path
									halfWay = true;
									direction = reflection;							// We need the new direction
									markPositionEnd = hit.point + direction * DistanceBetweenDirectionMarks * 0.5f;
								}
								
							}
							mMarkDirElements[currentElement].transform.position = shootPosition;
							shootPosition = markPositionEnd;	
						}
					}
				}
				else
				{
					for(int j=0; j < elementsForCollision; ++j)					// Dots for every ray
					{
						int currentElement = i * elementsForCollision + j;
						if(currentElement < mMarkDirElements.Length)			// Index of out of bounds
						{
							mMarkDirElements[currentElement].transform.position = shootPosition;
							shootPosition += direction * DistanceBetweenDirectionMarks;
						}
					}
				}
				// The next ray starts where the last dot of this segment ended, using the possibly
				// reflected direction.
				spherePosition = shootPosition;
			}
		}
	}
	/// <summary>
	/// Function to determine the number of dots visible and enable/disable them
	/// </summary>
	void DrawBallWay(float forceModule)
	{
		if (forceModule <= 0.0f)
		{
			for (int i = 0; i < MarkDirSize; ++i)
			{
				mMarkDirElements[i].renderer.enabled = false;
			}
			return;
		}
		forceModule = forceModule > MaxForce ? MaxForce : forceModule;
		// Visible dots scale with force: half of MaxForce with 10 dots shows 5.
		mVisibleMarks = Mathf.RoundToInt(forceModule / MaxForce * MarkDirSize);
		for (int i = 0; i < MarkDirSize; ++i)
		{
			if (i < mVisibleMarks)
			{
				mMarkDirElements[i].renderer.enabled = true;
			}
			else
			{
				mMarkDirElements[i].renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Locate the Panda
	/// </summary>
	/// <remarks>
	/// Put the Panda behind the ball, if you take a look at the Panda's transform component of the
	/// game object, you'll see that Panda may only rotate around Y and Z when a double arm
	/// transform is used. With an arm and spine transform Panda can rotate only around Z. So we 
	/// are constrained by these combinations.
	/// In this function, we pass the mouseVector which is a vector from the ball center to the 
	/// mouse position, and then from that vector we need to calculate a proper offset vector to pass
	/// the ShotDir vector
	/// 
	/// the ShotDir function
	/// </remarks>
	void SetOkPositionPlayer(Vector3 mouseVector, Vector3 shootDir)
	{
		
		// 57.29578 converts radians to degrees; the angle is the turn from the character's current
		// offset to the shot line.
		float angle = 57.29578f * (Mathf.Atan2(mouseVector.z, mouseVector.x) - Mathf.Atan2(shootDir.z, shootDir.x));
		// ^^ This rotates Panda to be on the line where the ShotDir vector lies. see MarkDir object 
		
		Vector3 _2DBallPos = Ball.transform.position;
		// The pivot is kept at the character's own height so the rotation only happens around Y.
		_2DBallPos.y = transform.position.y;
		Vector3 perpToMouseVector = Vector3.Cross(mouseVector, Vector3.up);
		
		// ^^ perpToMouseVector is a perpendicular vector from the mouseVector. Now we need to get MarkerDir object on the 
		// opposite site of where the mouse lies. For this reason we add 180 degrees. Otherwise Panda will shoot only towards
		// the direction of where the mouse is positioned. Not the best way to play the game IMHO
		transform.RotateAround(_2DBallPos, Vector3.up, angle + AngleDeviation);
		transform.LookAt(_2DBallPos + perpToMouseVector);
		
	}
	Vector3 GetShotDir()
	{
		// First, get the camera
		Camera camera = FindCamera();
		// This is the center of the golf bal (on screen)
		Vector3 sphereCenter = mHitCenter;
		// Get a vector from the center of the golf ball to the mouse position
		Vector3 to = new Vector3(Input.mousePosition.x - sphereCenter.x, 0, sphereCenter.y - Input.mousePosition.y);
		// Get its length
		float len = to.magnitude;
		// Power in percent: with dead zone 20 and a full pull of 80 pixels, a 60 pixel drag gives
		// 50, and 100 or more pixels clamp to 100.
		mPower = ((len - PixelsForDeadZone) * 100.0f/ (mPixelsForMaxRecalculated));

		// Values under 0.9 count as no shot, so tiny drags do not fire.
		mPower = mPower < 0.9f ? 0.0f : mPower > 100 ? 100 : mPower;
		mGUI.SetPower(mPower);
		// From here on mPower is 0..1, while the GUI got the percentage.
		mPower = mPower / 100f;

		Matrix4x4 mtx = camera.cameraToWorldMatrix;
		// The screen drag is turned into world space through the camera, then flattened onto the
		// ground plane and normalized.
		mShotDirection = mtx.MultiplyVector(to);
		mShotDirection.y = 0.0f;
		mShotDirection.Normalize();
		//The result is going to be used by the GolfBall hit function as magnitude
		return mShotDirection * (MaxForce  *  mPower);

	}
	/// <summary>
	/// Setup the player, calculate a vector from the ball to the mouse position before releasing the ball
	/// </summary>
	/// <remarks>
	/// 1) OnMouseDown, inside TheBall function. Set mShotDirection = 0.
	/// 2) Calculate a vector from the ball to the current mouse position
	/// 3) Set Player position using this vector
	/// 4) Trigger shooting by releasing the hit button.
	/// </remarks>

	void TargetingForShoot()
	{
		if(mSelected)
		{
			Vector3 mouseDif = transform.position - mHitObject.position;
			Vector3 shotDir = GetShotDir();	

			mouseDif.y = 0;
			// With no power the dots are hidden and the character is not moved.
			if(mPower <= 0)
			{
				DrawBallWay(0.0f);
				return;
			}
			Debug.DrawRay(mHitObject.transform.position, mouseDif, Color.blue);
			Debug.DrawRay(mHitObject.transform.position, shotDir, Color.red);
			mouseDif.Normalize();
			shotDir.Normalize();
			SetOkPositionPlayer(mouseDif, shotDir);

			DrawBallWay(mPower * MaxForce);

		}

	}
	/// <summary>
	/// This function find which is the camera
	/// </summary>
	/// <returns>Camera that are associated to the player character</returns>
	Camera FindCamera()
	{
		if(camera)
			return camera;
		
		return Camera.main;
	}
	/// <summary>
	/// This function should cancel all the stuffs that happen when you are ready to hit the ball
	/// </summary>
	/// <remarks>
	/// For components outside this state, we need a general cancel shooting function to activate it if needed
	/// </remarks>
	public void CancelShooting()
	{
		if(mSelected)
		{
			if(Shot != null)
			{
				//Reverse sense
				
				AnimationState state = mAnim[Shot.name];
				// Reversing starts no later than the end of the preparation phase, so the wind-up
				// plays back from there; a zero or negative TimeToEndPreparation skips this limit.
				if(state.time > TimeToEndPreparation && TimeToEndPreparation > 0.0f)
				{
					state.time = TimeToEndPreparation;
				}
				if(state.time > state.length)
				{
					state.time = state.length;
				}
				state.speed = -1.0f;
				mAnim.Play(Shot.name);
				mAnim.wrapMode = WrapMode.Loop;
			}
		}
		mSelected = false;
		mCanHitBall = false;
		mShouldPositionMarkDir = false;
		mPower = 0.0f;
		mGUI.SetPower(0.0f);
		mHitObject = null;
		for (int i = 0; i < MarkDirSize; ++i)
		{
			if(mMarkDirElements[i])
			{
				mMarkDirElements[i].renderer.enabled = false;
			}
		}
		SetShader(mNormalShader, 1.0f);
		mGUI.SetPower(0.0f);
	}
	void SetShader(Shader shad, float alpha)
	{
		// Materials are dropped from MakeObjectsTransparent before their shader is swapped so the
		// two do not fight over them.
		MakeObjectsTransparent mo = Camera.main.GetComponent(typeof(MakeObjectsTransparent)) as MakeObjectsTransparent;
		
		Component[] renderers = GetComponentsInChildren(typeof(Renderer));
		
		foreach(Component c in renderers)
		{
			Renderer r = c as Renderer;
			// Renderers named "Shadow" keep their shader.
			if(r.name != "Shadow")
			{
				foreach(Material m in r.materials)
				{
					if(mo)
					{
						mo.RemoveMaterialReference(m);
					}
					m.shader = shad;
					// A negative alpha changes only the shader.
					if(alpha >= 0)
						m.SetFloat("_Alpha", alpha);
				}
			}
		}
	}
}
