using UnityEngine;

public partial class Instructions : MonoBehaviour
{
	/// <summary>
	/// This is a ring of the last four touch y positions, used to derive the release velocity.
	/// </summary>
	private const int MOVEMENT_QUEUE_LENGTH = 4; 
	
	//GUI
	public Texture2D Background;
	public Rect ScrollPosition;
	public Rect ScrollViewRect;
	public Rect PositionForGameModeTitle;
	public Rect PositionForCampaignSub;
	public Rect PositionForText1;
	public Rect PositionForIndividualSub;
	public Rect PositionForText2;
	public Rect PositionForTimeAttackSub;
	public Rect PositionForText4;
	public Rect PositionForControlTitle;
	public Rect PositionForText3;

	public GUISkin Skin;

	private float xRelation;
	private float yRelation;

	private GUIStyle mButtonsStyle;
	private GUIStyle mStyleForTitles;
	private GUIStyle mStyleForSubtitles;
	private GUIStyle mStyleForText;
	private GUIStyle mStyleForBar;

	//Manager
	private GameManager mManager;
	

	private LanguageManager mTexts;

	private Vector2 mScrollOffset;

	//These values must be assigned via text
	private string mGameModeTitle = "GAME_MODES_TITLE";
	private string mCampaignGameModeSub = "CAMPAIGN";
	private string mInstructionsText1 = "INSTRUCTIONS_TEXT_1";
	private string mIndividualGameModeSub = "INDIVIDUAL";
	private string mInstructionsText2 = "INSTRUCTIONS_TEXT_2";
	private string mTimeAttackGameModeSub = "TIME_ATTACK";
	private string mInstructionsText4 = "INSTRUCTIONS_TEXT_4";
	private string mControlTitle = "CONTROLS_TITLE";
	private string mInstructionsText3 = "INSTRUCTIONS_TEXT_3";
	//Scroll properties

	public float FrictionFactor;
	
	public float CurrentScrollVelocity;
	public float MinConstantScrollVelocity;
	public float MaxScrollVelocity;
	public float ScrollSpeedMultiplier;
	
	public int FramesBetweenCapture;
	
	private enum InstructionsState {Auto = 0, Manual}
	
	private InstructionsState mViewScrMovingState;
	private float mPerFrameFricionVelocityReductionTemp;
	private float mCurrentScrollVelocityAbs;
	
	private float[] mMovementQueue;
	private int mMovementQueueIdx;
	private int mFramesSkipped;
	
	// Use this for initialization
	private void Start()
	{
		// UpdateScreen runs before the styles and the queue below are created.
		UpdateScreen();
		//Section for save resolution divergences between the gui and the unity screen
		xRelation = Screen.width/480f;
		yRelation = Screen.height/320f;
		
		//Gets the components
		GameObject manager = GameObject.FindWithTag("GameManager");
		mManager = manager.GetComponent(typeof(GameManager)) as GameManager;
		
		mTexts = mManager.Texts();
		
		//Sets the skin
		mButtonsStyle = Skin.GetStyle("LevelButtons");
		
		mStyleForTitles = Skin.GetStyle("InstructionsTitle");
		mStyleForSubtitles = Skin.GetStyle("InstructionsSubtitle");
		mStyleForText = Skin.GetStyle("InstructionsText");	
		
		mStyleForBar = Skin.GetStyle("InstructionsBar");
		
		// GetStyle returns the skin's instance, so this alignment change affects every user of
		// that style.
		mStyleForSubtitles.alignment = TextAnchor.UpperLeft;
		
		// Starts as zeros, so the first press compares against 0.
		mMovementQueue = new float[MOVEMENT_QUEUE_LENGTH];
	}

	// Update is called once per frame
	private void Update()
	{
		//Section for save resolution divergences between the gui and the unity screen
		xRelation = Screen.width/480f;
		yRelation = Screen.height/320f;
		
		// Cycles from 0 to FramesBetweenCapture-1, with 3 giving 1, 2, 0, 1. Integer modulo throws
		// if FramesBetweenCapture is 0, so it must be at least 1.
		mFramesSkipped = (mFramesSkipped + 1) %  FramesBetweenCapture;	
		
		// Input is handled before movement, so a release starts inertia in the same frame.
		UpdateInput();
		
		UpdateScreenMovement();
	}
	
	private void OnGUI()
	{
		GUI.skin = Skin;
		
		//Draw background
		if(Background != null)
		{
			Rect backgroundRect = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(backgroundRect, Background);
		}
		
		//BeginScroll
		mScrollOffset 	= GUI.BeginScrollView (ScrollPosition, mScrollOffset, ScrollViewRect, mStyleForBar, mStyleForBar);
		
		//Draw title
		GUI.Label(PositionForControlTitle, mTexts.GetText(mControlTitle), mStyleForTitles);
		
		//Draw instructions of control
		GUI.Label(PositionForText1, mTexts.GetText(mInstructionsText1), mStyleForText);
		
		//Draw title
		GUI.Label(PositionForGameModeTitle, mTexts.GetText(mGameModeTitle), mStyleForTitles);

		//Draw campaign sub
		GUI.Label(PositionForCampaignSub, mTexts.GetText(mCampaignGameModeSub), mStyleForSubtitles);
		
		//Draw instructions of control
		GUI.Label(PositionForText2, mTexts.GetText(mInstructionsText2), mStyleForText);
		
		//Draw Individual sub
		GUI.Label(PositionForIndividualSub, mTexts.GetText(mIndividualGameModeSub), mStyleForSubtitles);

		//Draw instructions of control
		GUI.Label(PositionForText3, mTexts.GetText(mInstructionsText3), mStyleForText);
		
		
		
		//Draw timeattack sub
		GUI.Label(PositionForTimeAttackSub, mTexts.GetText(mTimeAttackGameModeSub), mStyleForSubtitles);
		
		//Draw instructions of control
		GUI.Label(PositionForText4, mTexts.GetText(mInstructionsText4), mStyleForText);
		
		//EndScroll
		GUI.EndScrollView();
		
		//Back to main GUI
		GUI.matrix = Matrix4x4.identity;
		Rect posBack = new Rect(0, Screen.height - 40.0f*yRelation, 40.0f* xRelation, 40.0f*yRelation);
		
		if(GUI.Button(posBack, "", mButtonsStyle))
		{
			OptionsMenu opMenu = transform.parent.GetComponent(typeof(OptionsMenu)) as OptionsMenu;
			opMenu.OnCloseMenu();
			// Destroy takes effect at frame end, so detaching first removes it from the parent
			// right away.
			transform.parent = null;
			Object.Destroy(gameObject);
		}
	}
	
	
	// Adds the current vertial position of touch to queue, in order to implement a smooth movement
	private void AddCurrentInputPositionToQueue(float positionValue)
	{
		// idx is the slot written last, wrapping from 0 to 3.
		int idx = (mMovementQueueIdx != 0) ? mMovementQueueIdx-1 : MOVEMENT_QUEUE_LENGTH-1;
		// A repeated value is stored only on capture frames. A still finger thus fills the ring
		// with equal values, and the release velocity drops to 0.
		if (mMovementQueue[idx] == positionValue && mFramesSkipped != 0)
			return;
		
		// After this the index stays within 0 to 3 and points at the oldest entry, the next one to
		// overwrite.
		mMovementQueue[mMovementQueueIdx++] = positionValue;
		
		if (mMovementQueueIdx >= MOVEMENT_QUEUE_LENGTH)
			mMovementQueueIdx = 0;
	}
	
	// Applies a constant speed based upon last moves
	// Since this inertial start is applied only on TouchPhaseEnd event the deltaPosition is very big
	// due to a more unified movement of touches, so we apply the delta of two positions
	// on the position queue instead of the one who is stock
	private void ApplyInertialForce()
	{
		// mMovementQueueIdx holds the oldest sample and the next slot the second oldest. For
		// [100,110,125,145] with index 0, the added velocity is (110-100)*ScrollSpeedMultiplier.
		float lastInputValue = (mMovementQueueIdx + 1 < MOVEMENT_QUEUE_LENGTH)? 
			mMovementQueue[mMovementQueueIdx+1] : 
				mMovementQueue[0];
		
		CurrentScrollVelocity += 
			(lastInputValue - mMovementQueue[mMovementQueueIdx]) * ScrollSpeedMultiplier;
	}
	
	private void ChangeState(InstructionsState newState)
	{
		// Avoid uneccesary changes
		if (newState == mViewScrMovingState)
			return;
		
		switch(newState)
		{
		case InstructionsState.Auto:
			ApplyInertialForce();
			break;
		case InstructionsState.Manual:
			// Recording the press position makes the first drag delta start from here, not from a
			// stale sample. Zeroing the velocity stops any glide.
			AddCurrentInputPositionToQueue(Input.mousePosition.y);
			CurrentScrollVelocity = 0;
			break;
		}
		
		mViewScrMovingState = newState;
	}
	
	// Clamps current velocity to min and max values
	private void ClampSpeedValues()
	{
		// mCurrentScrollVelocityAbs must be refreshed first. Above the maximum the sign is kept:
		// with Max 500, -800 becomes -500.
		if (mCurrentScrollVelocityAbs < MinConstantScrollVelocity)
			CurrentScrollVelocity = 0;
		
		if (mCurrentScrollVelocityAbs > MaxScrollVelocity)
			CurrentScrollVelocity = MaxScrollVelocity * (CurrentScrollVelocity/mCurrentScrollVelocityAbs);
	}
	
	// Get last vetical position of touch, looking 
	private float GetLastTouchYPosition()
	{
		if (mMovementQueueIdx == 0)
			return mMovementQueue[MOVEMENT_QUEUE_LENGTH-1];
		return mMovementQueue[mMovementQueueIdx-1];
	}
	
	private void MoveViewScreenWithTouch()
	{
		// Screen y grows upward and a larger offset shows lower content, so the content follows
		// the finger.
		mScrollOffset.y += (Input.mousePosition.y - GetLastTouchYPosition());
	}
	
	
	
	// Updates the Instructions state based upon touch inputs
	private void UpdateInput()
	{		
		if (Input.GetMouseButton(0))
		{
			ChangeState(InstructionsState.Manual);
		} 
		else 
		{
			ChangeState(InstructionsState.Auto);
		}
	}
	
	// Updates the current instructions moviment behaviour based upon current
	// Instructions state
	private void UpdateScreenMovement()
	{		
		switch (mViewScrMovingState){	
		
		case InstructionsState.Auto:
			mCurrentScrollVelocityAbs = Mathf.Abs(CurrentScrollVelocity);
			ClampSpeedValues();
			UpdateAutoMovement();
			break;
			
		case InstructionsState.Manual:
			// Move before recording, because the delta needs the previous position.
			MoveViewScreenWithTouch();
			AddCurrentInputPositionToQueue(Input.mousePosition.y);
			break;
		}
	}
	
	private void UpdateAutoMovement()
	{
		// Applies friction force over speed regards the current isntructions speed
		if (mCurrentScrollVelocityAbs > MinConstantScrollVelocity)
		{
			// Each frame removes velocity*dt/FrictionFactor. With factor 0.5, velocity 400 and dt
			// 0.02 that is 16, leaving 384.
			mPerFrameFricionVelocityReductionTemp = (1f/FrictionFactor) * CurrentScrollVelocity * Time.deltaTime;
			CurrentScrollVelocity -= mPerFrameFricionVelocityReductionTemp;
		}
		
		// Displaces the screen
		mScrollOffset.y += CurrentScrollVelocity * Time.deltaTime;
		
	}
	
	// Scale of the 480x320 reference screen to the current one
	private void UpdateScreen()
	{
		xRelation = Screen.width/480f;
		yRelation = Screen.height/320f;
	}
}
