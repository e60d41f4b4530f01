/*
 * Shows a scrolling credits screen with its own music and a back button. Start turns the credit
 * keys into display strings and swaps the music clip. Each frame, Update switches between a Manual
 * state, where a held mouse button or touch drags the list, and an Auto state, where the list
 * keeps scrolling with inertia, friction and speed limits. OnGUI lays the entries out inside a
 * scroll view. The movement methods share mScrollOffset, CurrentScrollVelocity and a small ring
 * buffer of pointer heights. CloseScreen restores the previous skin and music before leaving.
 */
using UnityEngine;

public class Credits : MonoBehaviour 
{
	/// <summary>
	/// Size of the ring buffer of recent pointer heights; the inertia given on release is taken
	/// from two of these samples.
	/// </summary>
	private const int MOVEMENT_QUEUE_LENGTH = 4;

	enum EViewScreenMovingState{
		Auto = 0,
		Manual = 1
	}

	public GUISkin Skin;

	public float VerticalPosForFirst;
	public float InBlockSeparation;
	public float BetweenBlocksSeparation;

	public AudioClip MusicForCredits;
	public Texture2D Background;	
	public Texture2D    ValraVanLogo;
	public Texture2D    ZalveMexLogo;
	
	public float    FrictionFactor;
	public float	CurrentScrollVelocity;
	public float	MinConstantScrollVelocity;
	public float	MaxScrollVelocity;
	public float	ScrollSpeedMultiplier;
	public Rect		ViewWindow;
	public Rect		ContentSurface;

	/// <summary>
	/// Frames between forced samples of an unchanged pointer height; it must be above zero, since
	/// Update uses it as a modulus.
	/// </summary>
	public int FramesBetweenCapture;

	/// <summary>
	/// Entries starting with LOGO_ or SEPARATION_BLOCK are layout markers; all others are text keys
	/// that Start translates.
	/// </summary>
	public string[] CreditsTextData;
	
	Vector3 	mLastTouch;
	EViewScreenMovingState mViewScrMovingState;
	
	float 	mPerFrameFricionVelocityReductionTemp;
	float   mCurrentScrollVelocityAbs;
	/// <summary>
	/// Pointer heights are written at mMovementQueueIdx, which names the next slot to write and
	/// wraps to 0.
	/// </summary>
	float[] mMovementQueue;
	int  	mMovementQueueIdx;
	
	Vector2         mScrollOffset;
	GameManager 	mManager;
	GUIStyle 		mLevelButtonsStyle;
	GUIStyle		mCreditsStyle;
	GUIStyle		mTitleCreditsStyle;	
	GUIStyle		mNoScrollbarStyle;

	string[]		mCreditsData;

	/// <summary>
	/// Skin in use before OnGUI switched to Skin; CloseScreen puts it back.
	/// </summary>
	GUISkin			mLastSkin;
	/// <summary>
	/// Cycles from 0 to FramesBetweenCapture - 1; on frame 0 an unchanged pointer height is still
	/// queued.
	/// </summary>
	int				mFramesSkipped;

	AudioClip		mLastMusic;

	/// <summary>
	/// Fills 15 entries: two logo markers, a title, five members, a separator, a second title and
	/// five thanked keys. The number of writes must match the array size of 15, or the i++ writes
	/// run past its end.
	/// </summary>
	[ContextMenu("Default credits data")]
	void MakeDefaultValues()
	{
		int i = 0;
		CreditsTextData = new string[15];
		CreditsTextData[i++] = "LOGO_VALRAVAN";
		CreditsTextData[i++] = "LOGO_ZALVEMEX";
		CreditsTextData[i++] = "TEAM";

			CreditsTextData[i++] = "MEMBER_01";
			CreditsTextData[i++] = "MEMBER_02";
			CreditsTextData[i++] = "MEMBER_03";
			CreditsTextData[i++] = "MEMBER_04";
			CreditsTextData[i++] = "MEMBER_05";

		CreditsTextData[i++] = "SEPARATION_BLOCK";

		CreditsTextData[i++] = "THANKS";
			
			CreditsTextData[i++] = "THANKED_01";
			CreditsTextData[i++] = "THANKED_02";
			CreditsTextData[i++] = "THANKED_03";
			CreditsTextData[i++] = "THANKED_04";
			CreditsTextData[i++] = "THANKED_05";

	


		// Gives a 480x320 view over a 450x1700 surface.
		ViewWindow.width = 480;
		ViewWindow.height = 320;
		
		ContentSurface.width = 450;
		ContentSurface.height = 1700;
	}

	//escalado
	float xRelation;
	float yRelation;
	
	void Start()
	{
		UpdateScreen();
		mMovementQueue = new float[MOVEMENT_QUEUE_LENGTH];

		//"import" the gamemanager
		GameObject go = GameObject.FindWithTag("GameManager");
		mManager = go.GetComponent(typeof(GameManager)) as GameManager;

		
		mLevelButtonsStyle = Skin.GetStyle("LevelButtons");
		mCreditsStyle = Skin.GetStyle("CreditsBlock");
		mTitleCreditsStyle = Skin.GetStyle("CreditsTitle");
		mNoScrollbarStyle = Skin.GetStyle("NoScrollbar");
		
		mCreditsData = new string[CreditsTextData.Length];
		
		for(int i = 0; i < mCreditsData.Length; i++)
		{
			// IndexOf(...) == 0 is a prefix test, so only keys that start with a marker are left
			// untranslated.
			if(CreditsTextData[i].IndexOf("LOGO_") == 0 || CreditsTextData[i].IndexOf("SEPARATION_BLOCK") == 0)
			{
				mCreditsData[i] = CreditsTextData[i];
			}
			else
			{
				// Text is resolved once here, so a language change while the screen is open is not
				// reflected.
				mCreditsData[i] = mManager.Texts().GetText(CreditsTextData[i]);
			}
		}

		// Music plays on the object named Music, or on LevelScripts when there is none. The
		// current clip is saved first so CloseScreen can restore it.
		GameObject music = GameObject.Find("Music");
		if(music == null) music = GameObject.Find("LevelScripts");
		mLastMusic = music.audio.clip;
		music.audio.clip = MusicForCredits;
		music.audio.Play();
	}
	
	void Update () 
	{
		// Refreshed each frame so the back button follows resolution changes; on 960x640 both
		// factors are 2.
		xRelation= Screen.width/480.0f;
		yRelation= Screen.height/320.0f;

		// Advances the capture counter before input is read, so AddCurrentInputPositionToQueue
		// sees this frame's value.
		mFramesSkipped = (mFramesSkipped + 1) % FramesBetweenCapture;
		UpdateInput();
		UpdateScreenMovement();
	}
	
	void OnGUI()
	{	
		// The old skin is recorded only when switching, so later frames don't overwrite mLastSkin
		// with Skin itself.
		if(GUI.skin != Skin)
		{
			mLastSkin = GUI.skin;
			GUI.skin = Skin;
		}

		if(Background)
		{
			GUI.DrawTexture(Rect.MinMaxRect(0,0, Screen.width, Screen.height), Background);
		}
		else
		{
			Debug.LogWarning("Background image not setted");
		}
		
		// Both scrollbars use the NoScrollbar style, so the view moves only through mScrollOffset,
		// which the movement code sets.
		mScrollOffset = GUI.BeginScrollView(ViewWindow, mScrollOffset, ContentSurface, mNoScrollbarStyle, mNoScrollbarStyle);
		{
			float       verticalPosition = VerticalPosForFirst;
			// Positions are in view coordinates: with a 480 wide window the centre is 240, and
			// text blocks are 120 wide starting at x 180.
			float       centeredXPosition = ViewWindow.width/2.0f;
			float       containerSurfaceWidth = ViewWindow.width/4.0f;

			// Set after a logo or separator so the next text line uses the title style; any text
			// line clears it again.
			bool        nextItemCentered = false;

			for(int i = 0; i < mCreditsData.Length; ++i)
			{		

				// A logo marker with no texture assigned falls through to the label branch and
				// shows the marker text itself.
				if(mCreditsData[i].IndexOf("LOGO_VALRAVAN") == 0 && ValraVanLogo)
				{
					Vector2 textureDimensions = new Vector2(ValraVanLogo.width, ValraVanLogo.height);

					Rect logoRect = new Rect(centeredXPosition - textureDimensions.x/2.0f, verticalPosition, textureDimensions.x, textureDimensions.y);

					GUI.DrawTexture(logoRect, ValraVanLogo);
					
					// Logos advance the cursor by their height plus the block gap; text lines
					// advance only by InBlockSeparation, whatever the 30 unit label height.
					verticalPosition += textureDimensions.y + BetweenBlocksSeparation;
					
					nextItemCentered = true;
				}
				else if(mCreditsData[i].IndexOf("LOGO_ZALVEMEX") == 0 && ZalveMexLogo)
				{
					Vector2 textureDimensions = new Vector2(ZalveMexLogo.width, ZalveMexLogo.height);

					Rect logoRect = new Rect(centeredXPosition - textureDimensions.x/2.0f, verticalPosition, textureDimensions.x, textureDimensions.y);

					GUI.DrawTexture(logoRect, ZalveMexLogo);
					
					verticalPosition += textureDimensions.y + BetweenBlocksSeparation;
					nextItemCentered = true;
				}
				else if(mCreditsData[i].IndexOf("SEPARATION_BLOCK") == 0)
				{
					verticalPosition += BetweenBlocksSeparation;
					nextItemCentered = true;
				}
				else //Draw simple label
				{
					GUIStyle styleForElement = nextItemCentered == false ? mCreditsStyle : mTitleCreditsStyle;
					Rect elementSurface = new Rect(centeredXPosition - containerSurfaceWidth/2.0f, verticalPosition, containerSurfaceWidth, 30);
					GUI.Label(elementSurface, mCreditsData[i], styleForElement);
					verticalPosition += InBlockSeparation;
					nextItemCentered = false;
				}
			}

			// Loops the credits: with a 1700 high surface and a 320 high screen, reaching offset
			// 1380 jumps back to the top.
			if(mScrollOffset.y >= ContentSurface.height - Screen.height)
			{
				mScrollOffset.y = 0;
			}	
		}
		GUI.EndScrollView();
		
		// reseteamos los valores para no tener que reescalar por pantallas
		GUI.matrix = Matrix4x4.identity;
		
		// Drawn in screen pixels after the matrix reset, as a 40x40 reference box at the bottom
		// left scaled to the screen.
		Rect posboton= new Rect(0, Screen.height-40*yRelation, 40*xRelation, 40*yRelation);
		if (GUI.Button(posboton, "", mLevelButtonsStyle))
		{
			CloseScreen();
		}
	}
	
	//Private methods
	void AddCurrentInputPositionToQueue(float positionValue)
	{
		// Slot written last, wrapping from 0 to the final slot.
		int previousIndex = mMovementQueueIdx != 0 ? mMovementQueueIdx - 1 : MOVEMENT_QUEUE_LENGTH - 1;
		
		// An unchanged height is skipped except on capture frames, so a still pointer doesn't
		// flush the queue every frame but still fills it over time.
		if(mMovementQueue[previousIndex] == positionValue && (mFramesSkipped != 0) )
			return;

		mMovementQueue[mMovementQueueIdx++] = positionValue;
		
		if(mMovementQueueIdx >= MOVEMENT_QUEUE_LENGTH)
			mMovementQueueIdx = 0;
	}

	void ApplyInertialForce()
	{
		// Once the queue is full, the next-write slot holds the oldest sample and the slot after
		// it holds the second oldest. Their difference times ScrollSpeedMultiplier is added to the
		// velocity, e.g. samples 100 then 110 with a multiplier of 2 add 20.
		float lastInputValue = mMovementQueueIdx + 1 < MOVEMENT_QUEUE_LENGTH ? mMovementQueue[mMovementQueueIdx + 1] : mMovementQueue[0];
		
		CurrentScrollVelocity +=  (lastInputValue - mMovementQueue[mMovementQueueIdx])* ScrollSpeedMultiplier;
	}
	
	void ChangeViewScreenMovementState(EViewScreenMovingState newState)
	{
		// Acts only when the state changes, so release inertia is applied once and the queue is
		// seeded once per press.
		if(newState == mViewScrMovingState)
			return;
		 
		switch(newState)
		{
		case EViewScreenMovingState.Auto:
			ApplyInertialForce();
			break;
			
		case EViewScreenMovingState.Manual:
			// Seeds the queue with the press position, so the first drag delta is measured from
			// where the touch began.
			AddCurrentInputPositionToQueue(Input.mousePosition.y);
			break;
		}

		mViewScrMovingState = newState;
	}
	
	void ClampSpeedValues()
	{	
		// Velocity is set to MinConstantScrollVelocity, whatever its sign was.
		if(mCurrentScrollVelocityAbs < MinConstantScrollVelocity)
		{
			CurrentScrollVelocity = MinConstantScrollVelocity;
		}	

		if(mCurrentScrollVelocityAbs > MaxScrollVelocity)
		{
			// Keeps the sign and caps the size: with MaxScrollVelocity 100, a velocity of -150
			// becomes -100.
			CurrentScrollVelocity = MaxScrollVelocity * (CurrentScrollVelocity/mCurrentScrollVelocityAbs);
		}

		// At the top (offset exactly 0) or past the end of the content, speed drops back to the
		// constant minimum.
		if(mScrollOffset.y == 0 || mScrollOffset.y > (ContentSurface.height - ViewWindow.height))
		{
			CurrentScrollVelocity = MinConstantScrollVelocity;
		}
	}
	
	float   GetLastTouchYPosition()
	{
		// Index 0 means the last write went to the final slot.
		if(mMovementQueueIdx == 0)
		{
			return mMovementQueue[MOVEMENT_QUEUE_LENGTH - 1];
		}
				
		return mMovementQueue[mMovementQueueIdx - 1];
	}
	
	void MoveViewScreenWithTouch()
	{
		// Moving the pointer 10 pixels up raises the offset by 10, since Input.mousePosition y
		// grows upward.
		mScrollOffset.y += Input.mousePosition.y - GetLastTouchYPosition();


	}


	void UpdateInput()
	{
		if(Input.GetMouseButton(0))
		{
			ChangeViewScreenMovementState(EViewScreenMovingState.Manual);
		}
		else
		{
			ChangeViewScreenMovementState(EViewScreenMovingState.Auto);
		}
	}
	
	void UpdateScreenMovement()
	{

		switch(mViewScrMovingState)
		{
		case EViewScreenMovingState.Auto:
			mCurrentScrollVelocityAbs = Mathf.Abs(CurrentScrollVelocity);
			ClampSpeedValues();
			UpdateAutoMovement();
			
			break;
		case EViewScreenMovingState.Manual:
			MoveViewScreenWithTouch();
			AddCurrentInputPositionToQueue(Input.mousePosition.y);
			break;
		}

	}
	
	void UpdateAutoMovement()
	{
		float deltaTime = Time.deltaTime;

		// A zero deltaTime, as with time paused, falls back to fixedDeltaTime so the list keeps
		// moving.
		if(deltaTime == 0)
		{
			deltaTime = Time.fixedDeltaTime;
		}

		// Friction applies only above the minimum: with FrictionFactor 2, velocity 100 and
		// deltaTime 0.02, velocity drops by 1 to 99.
		if(mCurrentScrollVelocityAbs > MinConstantScrollVelocity)
		{
			mPerFrameFricionVelocityReductionTemp = (1.0f/FrictionFactor)*CurrentScrollVelocity*deltaTime;
			CurrentScrollVelocity -= mPerFrameFricionVelocityReductionTemp;
		}
		
		// ClampSpeedValues has already run this frame, so the offset moves with the clamped
		// velocity.
		mScrollOffset.y += CurrentScrollVelocity * deltaTime;
	}
	
	void CloseScreen()
	{
		// Restores the skin captured in OnGUI and the clip saved in Start.
		GUI.skin = mLastSkin;
		GameObject music = GameObject.Find("Music");
		if(music == null) music = GameObject.Find("LevelScripts");
		music.audio.clip = mLastMusic;
		music.audio.Play();

		// Opened by the GameManager, with no options menu above it: back to the main menu.
		if(transform.parent == null)
		{
			mManager.GoToMainMenu();
			return;
		}
		// Under an OptionsMenu, which is told the menu has closed.
		OptionsMenu menuOptions = transform.parent.GetComponent(typeof(OptionsMenu)) as OptionsMenu;
		menuOptions.OnCloseMenu();
		
		transform.parent = null;
		Destroy(this.gameObject);
	}
	
	// Scale of the 480x320 reference screen to the current one
	void UpdateScreen()
	{
		xRelation= Screen.width/480.0f;
		yRelation= Screen.height/320.0f;
	}
}
