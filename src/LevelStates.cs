/*
 * Runs one golf level as a state machine. Unity calls Start once; after that, Update runs the
 * current state's Do method each frame and OnGUI draws that state's interface. ChangeState runs
 * the old state's exit handler before the new state's enter handler, so input pause, level timing
 * and in-game menu visibility are switched on and off in matched pairs. The usual flow is Init,
 * Intro, Tutorial, Update, then BallInHole or Loose, Blackboard and End. Public callbacks let
 * other components move the machine to Blackboard or Loose. Results go to the GameManager found or
 * created in Start, and all GUI layout is authored at 480x320 and rescaled every frame by
 * UpdateScreen.
 */
using System;
using UnityEngine;

public partial class LevelStates : MonoBehaviour {
	#region Public Data Types
	/// <summary>
	/// None is the value before the first ChangeState, so that call runs no exit handler. Size has
	/// no case in ChangeState, Update or OnGUI, so entering it would stop all per-frame state work.
	/// </summary>
	public enum ELevelState {
		None = 0,
		Init,
		Intro,

		Update,

		Tutorial,
		FallOutside,
		BallInHole,
		Loose,
		Blackboard,
		End,

		Size
	};
	/// <summary>
	/// TopDown makes Blackboard_OnEnter overwrite both blackboard positions so the board slides
	/// down from one screen height above. User leaves the inspector values of
	/// BlackboardInitialPosition and BlackboardFinalPosition untouched.
	/// </summary>
	public enum BlackboardTransitions {
		TopDown,
		User

	};
	#endregion // End of Public Data Types
	#region Public Constants
	/// <summary>
	/// Reference layout size: every GUI rect and offset is authored in this space and multiplied by
	/// Screen.width / ResolutionX and Screen.height / ResolutionY before drawing.
	/// </summary>
	public const float ResolutionX = 480.0f;
	public const float ResolutionY = 320.0f;
	#endregion // End of Public Constants
	#region Public Member Variables
	public bool HideGUIAtEnd;
	/// <summary>
	/// Passed to the manager in DoInit. In HoleIndividual mode, a shot count above it scores zero
	/// and earns no time bonus.
	/// </summary>
	public int MaximunShotsForLosing;
	public LayerMask LayerForFloor;
	/// <summary>
	/// Height added above the floor raycast hit when Tutorial_OnEnter places the ball at StartPos.
	/// </summary>
	public float DistanceFromFloor;
	public Texture2D BlackboardCampaign;
	public Texture2D BlackboardHoleIndividual;
	public Texture2D BlackboardTimeAttack;
	public Texture2D BadgeImage;
    public GameManager.World World;
	public BlackboardTransitions BlackboardMovement;
	public Vector2 BlackboardInitialPosition;
	public Vector2 BlackboardFinalPosition;
	/// <summary>
	/// Given in reference units; UpdateScreen keeps the scaled copy in mBadgeOffset for
	/// DrawBlackboard.
	/// </summary>
	public Vector2 BadgeOffset;

	protected Vector2 mBadgeOffset;
    public int LevelNumber;		
    public float TimeForFadeIn;			//!<Duracion del fade
    public float TimeForFadeOut;		//!<Duracion del fade
    /// <summary>
    /// Seconds the blackboard slide takes; DoBlackboard divides elapsed time by this value and
    /// moves to End once the time is exceeded.
    /// </summary>
    public float TimeForBlackboard;	
    public Font FontForBlackboard;
    public Font FontForParMessage;	
    public AudioClip LevelSoundNormal;
    public AudioClip LevelSoundHole1;
    public AudioClip LevelSoundTimeAttack;
    public AudioClip BallInHoleSound;
    public AudioClip BlackboardSound;
    /// <summary>
    /// Instantiated by Start only when no object tagged GameManager exists.
    /// </summary>
    public GameObject ManagerPrefab;
	public Transform StartPos;
	public GUISkin Skin;

	public Color LabelColorWhenPar;
	public Color LabelColorWhenUnderPar;
	public Color LabelColorWhenOverPar;
	/// <summary>
	/// These rects are authored in reference units. UpdateScreen writes scaled copies into the
	/// matching m-prefixed fields each frame, and the drawing code reads only those copies.
	/// </summary>
	public Rect ParMessageRectForCampaign;
	public Rect ParMessageRect;
	public Rect Hole1_ShotsScoreMessageRect;
	public Rect Hole1_BonusMessageRect;
	public Rect Hole1_ScoreMessageRect;

	protected Rect mParMessageRectForCampaign;
	protected Rect mParMessageRect;
	protected Rect mHole1_ShotsScoreMessageRect;
	protected Rect mHole1_BonusMessageRect;
	protected Rect mHole1_ScoreMessageRect;

	public GUIStyle IntroSkipButtonStyle;
	public GUIStyle IntroLevelNameLabelStyle;

	/// <summary>
	/// Seconds DoEnd takes to count the displayed shot score up from zero.
	/// </summary>
	public float TimeForScoreAdd;
	#endregion // End of Public Member Variables
	#region Private Member Variables
	private float xRelation; //!<Screen portion -> <= 1.0f.
	private float yRelation; //!<Screen portion -> <= 1.0f.
    private bool  mFirstFrame;
    /// <summary>
    /// Set by the intro skip button and by DoIntro when the intro ends, and left true afterwards,
    /// so a restarted level passes through Intro on its first frame.
    /// </summary>
    private bool  mUserSkippedIntro;
    private Rect  mLevelNameLabelSize;
	/// <summary>
	/// mTutorialIsBeingShowed marks a tutorial started in Tutorial_OnEnter. mAlreadyShowedTutorial
	/// is set on leaving Tutorial and stops later passes from drawing or waiting on the tutorial.
	/// </summary>
	private bool mTutorialIsBeingShowed;
	private bool mAlreadyShowedTutorial;
	/// <summary>
	/// Gates all of OnGUI; it stays false until a state handler sets it.
	/// </summary>
	private bool mShowGUI;
	private GameManager mManager;		   //!<Reference to the GameManager.
	private LanguageManager mTexts;		   //!<Reference to the LanguageManager.
	private TutorialManager mTutorialManager; //!<Reference to the TutorialManager.
	private float mTimeInBlackboardState; //!<
	private ELevelState mELevelState;
	private Vector2[] mBlackboardDistances;
	/// <summary>
	/// Filled in Blackboard_OnEnter for Campaign mode. mLevelPar holds each hole's par plus the
	/// total. mLevelShots holds each hole's shots, then the total, then the total minus par.
	/// </summary>
	private int[] mLevelPar;
	private int[] mLevelShots;
	private float[] mLevelTimes;
	private Vector2 mBlackboardPos;
	private Vector2 mBlackboardApperanceVelocity;
	private string[] mPossiblePar;
	private string mParMessage;
	private Animation mAnimation;	//!<To access the camera animation.
	private Camera mGameCamera;
	private bool mIntroDone;
	private bool mFadeDone;
	/// <summary>
	/// Set when the hole ends so OnGUI draws the floating par message; Blackboard_OnEnter clears it
	/// because the end screens draw their own.
	/// </summary>
	private bool mShowPar;
	/// <summary>
	/// HoleIndividual results from CommonThingsOnWinAndLoose. mBonusForTime is -1 when the shot
	/// limit was exceeded, and the blackboard shows that as a dash.
	/// </summary>
	private int mScoreForShots;
	private int mBonusForTime;
	private int mScore;

	GUIStyle mBlackboardButtonsStyle;
	GUIStyle mBlackboardLabelsStyle;
	GUIStyle mLabelForPar;
	GUIStyle mLabelForUnderPar;
	GUIStyle mLabelForOverPar;
	GUIStyle mParMessageStyle;
	GUIStyle mUnderParMessageStyle;
	GUIStyle mOverParMessageStyle;

	/// <summary>
	/// mActualScoreShowed is the counting-up value drawn while mScoreState is Adding. DoEnd
	/// switches to Finished when the count time passes or on a click.
	/// </summary>
	float mActualScoreShowed;
	float mActualTimeForAddingPoints;
	enum ScoreState {
		Adding,
		Finished,
	}
	ScoreState mScoreState;

	/// <summary>
	/// Set by OnReachMaxTime; makes the Time Attack blackboard offer Exit instead of the next-level
	/// button.
	/// </summary>
	private bool mTimeAttackLose;

	protected Vector2 TransformResolution;
	#endregion // End of Private Member Variables
	#region Member Functions
	#region MemberFunctionsMJ
	[ContextMenu ("Default values MJ")]
	void MakeDefaultValuesMJ(){
		// Run from the inspector context menu. Fills the audio clips, blackboard textures, skin
		// and both intro styles from fixed project asset paths through Resources.LoadAssetAtPath,
		// which only loads in the editor.
		this.LevelSoundNormal 
			=(AudioClip)Resources.LoadAssetAtPath 
			("Assets/Common/Music/Mutant_Jungle_Std.mp3",typeof(AudioClip));
		this.LevelSoundHole1
			=(AudioClip)Resources.LoadAssetAtPath 
			("Assets/Common/Music/Mutant_Jungle_Std.mp3",typeof(AudioClip));

		this.BlackboardCampaign
			=(Texture2D)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/Texturas/Tarjeta Golpes - Campaign.png",typeof(Texture2D));
		this.BlackboardHoleIndividual
			=(Texture2D)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/Texturas/Tarjeta Golpes - Individual.png",typeof(Texture2D));

		this.Skin
			=(GUISkin)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/GeneralSkin.guiskin",typeof(GUISkin));
	
		// Intro GUI

		this.IntroSkipButtonStyle.normal.background
			=(Texture2D)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/Texturas/Boton_papel.png",typeof(Texture2D));
		this.IntroSkipButtonStyle.active.background
			=(Texture2D)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/Texturas/Boton_papel_pulsado.png",typeof(Texture2D));
		this.IntroSkipButtonStyle.font
			=(Font)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/Fonts/Tiza.ttf",typeof(Font));
		// Both intro styles get the same text colour for normal and active states, so pressing the
		// skip button changes only its background.
		this.IntroSkipButtonStyle.padding.left = 15;
		this.IntroSkipButtonStyle.padding.top = -2;
		this.IntroSkipButtonStyle.normal.textColor = new Color(0,20.0f/255.0f,120.0f/255.0f);
		this.IntroSkipButtonStyle.active.textColor = new Color(0,20.0f/255.0f,120.0f/255.0f);

		this.IntroLevelNameLabelStyle.normal.background 
			=(Texture2D)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/Texturas/Boton_papel.png",typeof(Texture2D));
		this.IntroLevelNameLabelStyle.alignment = TextAnchor.MiddleCenter;
		this.IntroLevelNameLabelStyle.font
			=
			(Font)Resources.LoadAssetAtPath 
			("Assets/Common/GUI/Fonts/Tiza.ttf",typeof(Font));
		this.IntroLevelNameLabelStyle.padding.left = 50;
		this.IntroLevelNameLabelStyle.normal.textColor = new Color(0,20.0f/255.0f,120.0f/255.0f);
		this.IntroLevelNameLabelStyle.active.textColor = new Color(0,20.0f/255.0f,120.0f/255.0f);
	}
	/**
     @brief On every frame perform these actions:
	 @param:	else
    */
	public void OnGUI() {
		// Nothing is drawn until a state handler or RestartLevel sets mShowGUI.
		if (!this.mShowGUI) {
			return;
		}

		// The par message is drawn first so later state GUI lands on top of it. States without a
		// case below, such as Update, draw nothing else.
		if (this.mShowPar) {
			this.ParMessage();
		}

		switch (this.mELevelState) {
		case ELevelState.Intro:			IntroGui();				break;
		case ELevelState.Tutorial:		TutorialGui();			break;
		case ELevelState.FallOutside:	FallOutsideGui();		break;
		case ELevelState.Blackboard:	BlackboardGui();		break;
		case ELevelState.End:			EndGui();				break;
		}
	}
	/**
     @brief On the first frame perform these actions:
	 @param: Get Tutorial, Language and Achievement Managers, as well as manage possible errors.
			 Get the camera animation, as well as the audio.
	 @param: Bring the blackboard anchor point to its initial point.
    */
	public void Start () {
        // Resolves the GameManager; when no object carries that tag, one is created from
        // ManagerPrefab with TestUse set, so the scene can start with no manager present.
        Debug.Log("Starting level NOW");
		GameObject gameManager = GameObject.FindWithTag ("GameManager");

        if (gameManager == null) 
        {
            Debug.Log("Instantiating GameManager due to it could not be found");					//Debug only

            gameManager = Instantiate(ManagerPrefab, Vector3.zero, Quaternion.identity) as GameObject;	
            this.mManager = gameManager.GetComponent(typeof(GameManager)) as GameManager;				//!<Copy the reference.
            this.mManager.TestUse = true;
        } else {
			this.mManager = gameManager.GetComponent(typeof(GameManager)) as GameManager;				//!<Copy the reference.
        }

			Debug.Log ("Level Start");

        if (gameManager) 
        {
			// TutorialManager, LanguageManager and AchievementsManager are read from the same
			// GameObject as the GameManager. The achievements manager is told the level has begun
			// before any state runs.
			this.mTutorialManager = gameManager.GetComponent(typeof(TutorialManager)) as TutorialManager;				//!<Copy the reference.
			Debug.Log ("Tutorial manager found");
			this.mTexts = gameManager.GetComponent(typeof(LanguageManager)) as LanguageManager;							//!<Copy the reference.
			Debug.Log ("Language manager found");
			AchievementsManager achievementsManager = gameManager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;

			achievementsManager.OnBeginLevel(this.LevelNumber, this.World);
		}
        else 
        {
			Debug.LogError("Could not find tutorial manager GameObject");
		}

        // A missing StartPos falls back to the object named G_StartPos.
        if (!StartPos) 
        {
            StartPos = GameObject.Find("G_StartPos").transform;
        }

        // A player is created only when no object is tagged Player. A downward ray from StartPos
        // against LayerForFloor picks the floor point; if it misses, StartPos itself is used. Only
        // the yaw of StartPos is kept.
        GameObject protaFD = GameObject.FindWithTag("Player");
        if (protaFD == null) 
        {
            Vector3 playerPos = StartPos.transform.position;
            RaycastHit hitInfo = new RaycastHit();
            if (Physics.Raycast(StartPos.transform.position, new Vector3(0f, -1f, 0f), out hitInfo, Mathf.Infinity, this.LayerForFloor)) 
            {
                Debug.Log("Instancing player on " + hitInfo.point);
                playerPos = hitInfo.point;
            }
            this.mManager.CreatePlayer(playerPos, Quaternion.Euler(0f, StartPos.transform.eulerAngles.y, 0f));
        }    	
		
		// Text keys that ParMessage picks by shots over par. The first and last are formatted with
		// one number; the six between are indexed by shotsOverPar + 4.
		this.mPossiblePar = new string[8]{"UNDER_PAR_1ARG","ALBATROSS","EAGLE","BIRDIE","PAR","BOGEY","DBOGEY","OVER_PAR_1ARG"};

		this.mAnimation = null;
		this.mGameCamera = Camera.main;

        // When an intro camera exists, the first Animation under Level with a state named Intro
        // becomes mAnimation, with that clip. States met before Intro get Loop wrap mode, and
        // animations without Intro get all their states looped. The chosen animation's states then
        // get layers 1, 2, 3 in order, and the search stops.
        GameObject cameraIntro = GameObject.Find("CameraIntro");
        if (cameraIntro) 
        {
			Debug.Log ("CameraIntro found");
            GameObject level = GameObject.Find("Level");
            Component[] animations = level.GetComponentsInChildren(typeof(Animation));
            foreach (Animation animation in animations) 
            {
                bool introFound = false;
                foreach (AnimationState animationState in animation) 
                {
                    if (animationState.name.Equals("Intro")) 
                    {
                        introFound = true;
                        mAnimation = animation;
                        mAnimation.clip = animationState.clip;
                        break;
                    }
                    animationState.wrapMode = WrapMode.Loop;
                }

                if (introFound) 
                {
                    int j = 1;
                    foreach (AnimationState animationState in animation) 
                    {
                        animationState.layer = j++;
                    }
                    break;
                }
            }
		}

		this.mIntroDone = false;
		// The first Update starts the state machine.
		this.mFirstFrame = true;
		// One score-card column per campaign hole plus the total.
		this.mBlackboardDistances = new Vector2[6];

		// The par, under-par and over-par label styles are copies of one base style that differ
		// only in text colour, so changing one colour leaves the others alone.
		mBlackboardButtonsStyle = Skin.GetStyle ("BlackboardButtons");

		mBlackboardLabelsStyle = Skin.GetStyle ("BlackboardDataHole1");
		mLabelForPar = new GUIStyle (mBlackboardLabelsStyle);
		mLabelForPar.normal.textColor = LabelColorWhenPar;
		mLabelForUnderPar = new GUIStyle (mBlackboardLabelsStyle);
		mLabelForUnderPar.normal.textColor = LabelColorWhenUnderPar;
		mLabelForOverPar = new GUIStyle (mBlackboardLabelsStyle);
		mLabelForOverPar.normal.textColor = LabelColorWhenOverPar;

		// mParMessageStyle is the skin's own style object and gets its colour set in place. The
		// two copies are made after that and then recoloured.
		mParMessageStyle = Skin.GetStyle ("ParMessage");
		mParMessageStyle.normal.textColor = LabelColorWhenPar;
		mUnderParMessageStyle = new GUIStyle (mParMessageStyle);
		mUnderParMessageStyle.normal.textColor = LabelColorWhenUnderPar;
		mOverParMessageStyle = new GUIStyle (mParMessageStyle);
		mOverParMessageStyle.normal.textColor = LabelColorWhenOverPar;

		this.mActualScoreShowed = 0f;

		// Scales the layout once here so the rects are valid before the first OnGUI.
		UpdateScreen ();
	}
	/**
     @brief On every frame perform these actions:
	 @param: Update State until the level ends.
    */
	public void Update() {
		// Layout is rescaled before the state work each frame, so a resolution change shows up
		// within one frame.
		UpdateScreen ();

		// mFirstFrame is set by Start, so the first Update goes to Init.
		if (mFirstFrame) {
			mFirstFrame = false;
			ChangeState(ELevelState.Init);
		}

		// On the first frame, Init is entered and DoInit moves to Intro within this same switch.
		// As a result Intro_OnEnter runs on frame one and DoIntro from frame two.
		switch (this.mELevelState) {
		case ELevelState.Init:			DoInit();			break;
		case ELevelState.Intro:			DoIntro();			break;

		case ELevelState.Update:		DoUpdate();			break;

		case ELevelState.Tutorial:		DoTutorial();		break;
		case ELevelState.FallOutside:	DoFallOutside();	break;
		case ELevelState.BallInHole:	DoBallInHole();		break;
		case ELevelState.Loose:			DoLoose();			break;
		case ELevelState.Blackboard:	DoBlackboard();		break;
		case ELevelState.End:			DoEnd();			break;
		}
	}
	/**
     @brief On restar level, perform these actions:
	 @param:	Enable the IN GAME MENU.
    */
	public void RestartLevel() {
		// Re-entering Init first runs the current state's exit handler; DoInit then reapplies the
		// level settings and moves on to Intro. After a first pass, mIntroDone, mUserSkippedIntro
		// and mAlreadyShowedTutorial are true, so the intro and tutorial are passed through.
		// Tutorial_OnEnter still resets the ball and shots before play resumes in Update.
		ChangeState(ELevelState.Init);
		this.mShowPar = false;
		this.mShowGUI = true;

		// The menu object is looked up here by name, while the other handlers look it up by the
		// Menus tag.
		GameObject cosas = GameObject.Find ("Menus");
		Behaviour menu = (Behaviour)cosas.GetComponent (typeof(InGameMenu));
		menu.enabled = true;

		Debug.Log ("Restart Level llamado");
	}
	/**
     @brief Change between States.
	 @param: Call Exit of the state it was before.
	 @param: Call Entry of the state it is on.
    */
	public void ChangeState(ELevelState newState) {
		// mELevelState is assigned before both switches, so exit and enter handlers, and any
		// ChangeState they call, already see the new state. Re-entering the current state runs its
		// exit handler and then its enter handler.
		ELevelState oldState = mELevelState;

		// Change the states.
		mELevelState = newState;

		// Call the exit code.
		switch(oldState) {
		case ELevelState.Init:		Init_OnExit();		break;
		case ELevelState.Intro:		Intro_OnExit();		break;

		case ELevelState.Update:	Update_OnExit();	break;

		case ELevelState.Tutorial:		Tutorial_OnExit();		break;
		case ELevelState.FallOutside:	FallOutside_OnExit();	break;
		case ELevelState.BallInHole:	BallInHole_OnExit();	break;
		case ELevelState.Loose:			Loose_OnExit();			break;
		case ELevelState.Blackboard:	Blackboard_OnExit();	break;
		case ELevelState.End:			End_OnExit();			break;
		}

		// Call the enter code.
		switch(mELevelState) {
		case ELevelState.Init:		Init_OnEnter();		break;
		case ELevelState.Intro:		Intro_OnEnter();		break;

		case ELevelState.Update:	Update_OnEnter();	break;

		case ELevelState.Tutorial:		Tutorial_OnEnter();		break;
		case ELevelState.FallOutside:	FallOutside_OnEnter();	break;
		case ELevelState.BallInHole:	BallInHole_OnEnter();	break;
		case ELevelState.Loose:			Loose_OnEnter();		break;
		case ELevelState.Blackboard:	Blackboard_OnEnter();	break;
		case ELevelState.End:			End_OnEnter();			break;
		}
	}
	#endregion
	#region UPDATE
	#region Do
	/**
     @brief Do nothing but switch to Intro State until the screen of level is ready to play.
    */
	void DoInit() {
		// Pushes this level's settings into the manager after Init_OnEnter's OnInitLevel call. The
		// manager's level index is zero-based, so LevelNumber 1 becomes index 0, matching the
		// other LevelNumber - 1 calls.
		this.mManager.SetInGame (true);
		this.mManager.SetShotsForLosing (this.MaximunShotsForLosing);
		if (mManager.GetWorld () != this.World) {
			this.mManager.SetWorld (this.World);
		}
		this.mManager.SetLevel (this.LevelNumber - 1);
		ChangeState (ELevelState.Intro);
	}
	/**
     @brief Play Intro animation while it lives.
    */
	void DoIntro() {
		// The intro counts as over when there is no intro animation, the Intro state has stopped
		// playing, or the skip flag is set.
		bool introOver = 
			!this.mAnimation || !this.mAnimation.IsPlaying ("Intro") || mUserSkippedIntro;

		if (mAnimation != null) {
			AnimationState aniState = this.mAnimation["Intro"];
			// mFadeDone lets each fade fire once. A fade in fires while the clip time is under
			// TimeForFadeIn, a fade out fires in the last TimeForFadeOut seconds, and the flag
			// re-arms only while the time sits between those windows. Example: with a 10 s clip,
			// TimeForFadeIn 1 and TimeForFadeOut 2, the fade in fires once in the first second,
			// the flag re-arms between 1 and 8 s, and the fade out fires after 8 s.
			if (!mFadeDone) {
				if(aniState.time < this.TimeForFadeIn) {
					Debug.Log ("Fade in");
					CameraFade cameraFade = FindCamera().GetComponent(typeof(CameraFade)) as CameraFade;
					if(cameraFade) {
						cameraFade.FadeIn(this.TimeForFadeIn);
						mFadeDone = true;
					}
				}
				if(aniState.time > (aniState.length - this.TimeForFadeOut)) {
					Debug.Log ("Fade out");
					CameraFade cameraFade = FindCamera().GetComponent(typeof(CameraFade)) as CameraFade;
					if(cameraFade) {
						cameraFade.FadeOut(this.TimeForFadeOut);
						mFadeDone = true;
					}
				}
			} else {
				if (aniState.time > this.TimeForFadeIn && aniState.time < aniState.length - this.TimeForFadeOut) {
					mFadeDone = false;
				}
			}
		}

		// Leaving the intro also forces mUserSkippedIntro true, which ends any later pass through
		// Intro on its first frame.
		if (introOver) {
			ChangeState(ELevelState.Tutorial);
			mFadeDone = false;
			mUserSkippedIntro = true;
		}
	}

	/**
     @brief Name of the hole and a button to skip the intro.
    */
	void IntroGui() {
		// The level name comes from the manager's level list at the current index, so it depends
		// on DoInit having set the level. The skip button only raises a flag, which DoIntro acts
		// on in the next Update. The button height stays 32 pixels at every resolution.
		this.mLevelNameLabelSize = new Rect (0, 20f * yRelation, 240f * xRelation, 40f * yRelation);
		GUI.Label (this.mLevelNameLabelSize, this.mManager.GetLevelsForActualWorld () [this.mManager.GetLevel ()].Name, IntroLevelNameLabelStyle);

		Rect skipRect = new Rect (Screen.width - 110f * xRelation, Screen.height - 42f * yRelation, 100f * xRelation, 32f);
		if (GUI.Button (skipRect, mTexts.GetText ("SKIP"), IntroSkipButtonStyle)) {
			mUserSkippedIntro = true;
		}
	}

    void TutorialGui() {
		// Draws the current tutorial step only while a tutorial is active and not yet shown. The
		// skip button's result is only logged here; DoTutorial ends the tutorial when the manager
		// reports it finished.
		if (mTutorialIsBeingShowed && !mAlreadyShowedTutorial) {
			this.mTutorialManager.DrawCurrentTutorialStep();
			if (this.mTutorialManager.DrawSkipButton()) {
				Debug.Log ("mManaGer");
			}
		}
	}

	void FallOutsideGui() {
		// The out-of-bounds message is hidden again in FallOutside_OnExit.
		this.mTutorialManager.DrawOutOfBoundRandomMessage ();
	}

	void DoTutorial() {
		// Leaves for Update at once when no tutorial was started, one was already shown, or the
		// manager reports it finished. Otherwise each left click advances a step. When
		// NextTutorialStep returns false, the tutorial is marked disabled, and Tutorial_OnEnter
		// checks that flag before starting it again.
		int tutorialId = this.mManager.GetLevelsForActualWorld () [this.mManager.GetLevel ()].InitTutorialId;

		if (mAlreadyShowedTutorial || mTutorialIsBeingShowed == false || mTutorialManager.HasFinished()) {
			ChangeState(ELevelState.Update);
			mTutorialIsBeingShowed = false;
		}

		// If is not the first frame of tutorial!
		if (mTutorialIsBeingShowed && Input.GetMouseButtonDown (0)) {
			bool lastStepOfTutorialShown = !this.mTutorialManager.NextTutorialStep ();
			if (lastStepOfTutorialShown) {
				ChangeState(ELevelState.Update);
				this.mTutorialManager.SetTutorialEnabledStatus(tutorialId,false);
			}
		}
	}

	void DoFallOutside() {
		// Waits for a click; FallOutside_OnExit then resumes input and timing and shows the menu.
		if (Input.GetMouseButtonDown(0)) {
			ChangeState(ELevelState.Update);
		}
	}
	/**
     @brief The player will not control the ball at Editor...
    */
	void DoUpdate() {
		// In the editor only, the keys b, n and l jump straight to Blackboard, BallInHole and
		// Loose.
		if (Application.isEditor) {
			if (Input.GetKeyDown("b")) {
				ChangeState(ELevelState.Blackboard);
			} else if (Input.GetKeyDown("n")) {
				ChangeState(ELevelState.BallInHole);
			} else if (Input.GetKeyDown("l")) {
				ChangeState(ELevelState.Loose);
			}
		}
	}
	/**
     @brief Do nothing. :(
    */
	void DoBallInHole() {
	}
	/**
     @brief Do nothing. :(
    */
	void DoLoose() {
	}
	/**
     @brief Move blackboard until it goes to its final destination
    */
	void DoBlackboard() {
		// Mathf.Lerp clamps its factor to 0..1, so the board stops exactly at
		// BlackboardFinalPosition. Example: with TopDown on a 320-pixel-high screen and
		// TimeForBlackboard 1, y moves from -320 to about -160 after half a second and reaches 0
		// at one second, after which End is entered.
		mTimeInBlackboardState += Time.smoothDeltaTime;
		mBlackboardPos.x = 
			Mathf.Lerp (BlackboardInitialPosition.x, 
			            BlackboardFinalPosition.x, 
			            mTimeInBlackboardState / TimeForBlackboard);
		mBlackboardPos.y = 
			Mathf.Lerp (BlackboardInitialPosition.y, 
			            BlackboardFinalPosition.y, 
			            mTimeInBlackboardState / TimeForBlackboard);

		if (mTimeInBlackboardState > TimeForBlackboard) {
			Debug.Log ("Going to end");
			ChangeState(ELevelState.End);
		}
	}

	/**
     @brief Calculate scores and show tables.
    */
	void DoEnd() {
		// Counts the shown shot score up linearly; with TimeForScoreAdd 2 and mScoreForShots 4000,
		// one second in shows 2000. A click jumps to Finished, and the final values are then drawn
		// from mScoreForShots rather than from the counter.
		if (this.mScoreState == ScoreState.Adding) {
			if (Input.GetMouseButtonDown (0)) {
				this.mScoreState = ScoreState.Finished;
			}

			this.mActualTimeForAddingPoints += Time.deltaTime;
			this.mActualScoreShowed = Mathf.Lerp(0,this.mScoreForShots,this.mActualTimeForAddingPoints / this.TimeForScoreAdd);
			if (this.mActualTimeForAddingPoints >= this.TimeForScoreAdd) {
				this.mScoreState = ScoreState.Finished;
			}
		}

	}
	#endregion // Do
	#endregion // Update
	#region Entry States
	void Init_OnEnter() {
		// Runs before DoInit sets the world and level on the manager.
		this.mManager.OnInitLevel (this.LevelNumber, this.World);
	}
	/**
     @brief Enable the camera and the components for animations of the camera.
	 @param: Play the sounds.
    */
	void Intro_OnEnter() {
		// The intro camera is swapped in only on the first pass. Enabling it, disabling the
		// current main camera and tagging it MainCamera makes Camera.main resolve to it until
		// Tutorial_OnEnter swaps back.
		Debug.Log ("Intro_OnEnter");
		this.mShowGUI = true;			//To show GUI.

        if (this.mAnimation && !this.mIntroDone) 
        {
            GameObject cameraIntro = GameObject.Find("CameraIntro");
            if (cameraIntro) 
            {
                Camera camera = cameraIntro.GetComponent(typeof(Camera)) as Camera;
                camera.enabled = true;
                Camera.main.enabled = false;
                cameraIntro.tag = "MainCamera";
            }
			Debug.Log ("Animation.Play");
            this.mAnimation.Play();
        }

		// Level time is not measured during the intro; Tutorial_OnExit turns measuring on.
		this.mManager.SetTimeMeassure (false);

		// Picks the level music by game mode through the Music component on this object.
		Music music = GetComponent (typeof(Music)) as Music;
		switch (mManager.GetGameMode ()) {
		case GameManager.TypeOfGame.HoleIndividual:
			music.PlayMusic (this.LevelSoundHole1);
			break;
		case GameManager.TypeOfGame.Campaign:
			music.PlayMusic (this.LevelSoundNormal);
			break;
		case GameManager.TypeOfGame.TimeAttack:
			music.PlayMusic (this.LevelSoundTimeAttack);
			break;
		}
	}

    void Update_OnEnter() {

    }
	/**
     @brief Disable player form input: Set position and rotation from camera.
    */
	void Tutorial_OnEnter() {
		/////////////////////////////////////////////////////////////Fade de camara intro endesactiva para que solo se active el fade de la camara buena..
		GameObject cameraIntro = GameObject.Find("CameraIntro");
		// Starts a one-second fade in, then restores the game camera cached in Start and retires
		// the intro camera by retagging and disabling it.
		if (cameraIntro) {
			CameraFade cameraFade = FindCamera ().GetComponent (typeof(CameraFade)) as CameraFade;
			if (cameraFade) {
				cameraFade.FadeIn (1.0f);
			}
			this.mGameCamera.enabled = true;
			cameraIntro.tag = "IntroCamera";
			Camera camera = cameraIntro.GetComponent (typeof(Camera)) as Camera;
			camera.enabled = false;
		}
		/////////////////////////////////////////////////////////////////////////////

		GameObject protaFD = GameObject.FindWithTag("Player");
		// The player is hidden and put in Standby. The ball is then moved to the floor below
		// StartPos, raised by DistanceFromFloor, with StartPos's rotation.
		Player player = (Player)protaFD.GetComponent (typeof(Player));
		player.Visible = false;
		StateManager protaFDState = (StateManager)protaFD.GetComponent (typeof(StateManager));
		protaFDState.ChangeState (StateManager.EPlayerStates.Standby);

        if (this.StartPos) 
        {
            RaycastHit hitInfo = new RaycastHit();
            if (Physics.Raycast(this.StartPos.transform.position, new Vector3(0f, -1f, 0f), out hitInfo, Mathf.Infinity, this.LayerForFloor)) 
            {
                Debug.Log("Restarting at " + hitInfo.point);
                RestartLevel restart = (RestartLevel)this.gameObject.GetComponent(typeof(RestartLevel));
                restart.RestartAtPosition(hitInfo.point + new Vector3(0f, this.DistanceFromFloor, 0f), this.StartPos.transform.eulerAngles, true);
            }
        } 
        else 
        {
            Debug.LogError ("Start pos not found");
        }


		////Hasta aqui son acciones del anterior intro.
		Behaviour cameraControls = FindCamera().GetComponent(typeof(CameraControls)) as Behaviour;
		cameraControls.enabled = true;
		Behaviour makeObjectsTransparent = FindCamera().GetComponent(typeof(MakeObjectsTransparent)) as Behaviour;
		makeObjectsTransparent.enabled = true;
		Behaviour cFixed = FindCamera().GetComponent(typeof(FixedCamera)) as Behaviour;
		cFixed.enabled = false;

		// Shots are zeroed, and input and time stay paused until Tutorial_OnExit resumes both and
		// shows the menu again.
		this.mManager.SetShots (0);
		this.mManager.SetTimeMeassure (false);

		GameObject cosas = GameObject.FindWithTag ("Menus");
		InGameMenu menu = cosas.GetComponent (typeof(InGameMenu)) as InGameMenu;
		menu.enabled = false;

		this.mIntroDone = true;
		if (this.mAnimation && this.mAnimation.isPlaying) {
			this.mAnimation.Stop("Intro");
		}
		
		this.mManager.SetInputPause (true);

		//Show TUTORIAL if it is needed.
		int tutorialId = this.mManager.GetLevelsForActualWorld()[this.mManager.GetLevel()].InitTutorialId;

		if (tutorialId < 0 || !this.mTutorialManager.IsTutorialEnabled(tutorialId)) {
			this.mTutorialIsBeingShowed = false;
		} else {
			this.mTutorialManager.SetTutorialEnabledStatus(tutorialId,true);
			this.mTutorialManager.SetTutorialWithId(tutorialId);
			this.mTutorialManager.StartTutorial();
			this.mTutorialIsBeingShowed = true;
		}
	}

	/// <summary>
	/// Freezes input and level time and hides the menu while the out-of-bounds message shows;
	/// FallOutside_OnExit reverses all three.
	/// </summary>
	void FallOutside_OnEnter() {
		this.mManager.SetInputPause (true);
		this.mManager.SetTimeMeassure (false);

		//Hide options menu!!
		GameObject menusObject = GameObject.FindWithTag ("Menus");
		InGameMenu menu = menusObject.GetComponent (typeof(InGameMenu)) as InGameMenu;
		menu.enabled = false;
	}

	void BallInHole_OnEnter() {
		// Time Attack always counts as a win. Other modes win only at or under par, so par 3 with
		// 4 shots sends the player to Losing. The player state reached is then used as HoleEnd to
		// move the player to the end position.
		int shots = this.mManager.GetShots();
		int par = this.mManager.GetParForLevel(this.LevelNumber -1);

		GameObject protaFD = GameObject.FindWithTag("Player");
		if (protaFD) {
			StateManager protaState = (StateManager)protaFD.GetComponent(typeof(StateManager));
			if (mManager.GetGameMode () == GameManager.TypeOfGame.TimeAttack) {
				protaState.ChangeState(StateManager.EPlayerStates.Winning);
			} else {
				if(shots <= par) {
					protaState.ChangeState(StateManager.EPlayerStates.Winning);
				} else {
					protaState.ChangeState(StateManager.EPlayerStates.Losing);
				}
			}
			HoleEnd state = (protaState.GetState() as HoleEnd);
			state.MovePlayerToEndPosition();
		}

		// The hole sound plays through the manager's audio source at the effects volume.
		if (this.BallInHoleSound) 
        {
            this.mManager.audio.PlayOneShot(this.BallInHoleSound, this.mManager.FXVolume);
        }

		// Scoring, camera changes and the manager's end-of-level call happen in
		// CommonThingsOnWinAndLoose, after the player state change.
		CommonThingsOnWinAndLoose (protaFD);
	}

	void Loose_OnEnter() {
		// Always sends the player to Losing, then runs the same end-of-hole work as a win.
		GameObject protaFD = GameObject.FindWithTag("Player");
		if (protaFD) {
			StateManager protaState = (StateManager)protaFD.GetComponent(typeof(StateManager));
			protaState.ChangeState(StateManager.EPlayerStates.Losing);
			HoleEnd state = (protaState.GetState() as HoleEnd);
			state.MovePlayerToEndPosition();
		} else {
			Debug.LogWarning("Prota not FOUND");
		}

		CommonThingsOnWinAndLoose (protaFD);
	}
	/**
     @brief Get the texture to show depending on the current game mode.
	 @param: Set timeAttack if needed.
	 @param: Update values if needed.
    */
	void Blackboard_OnEnter() {
		// Clears the floating par message because the end screens draw it themselves.
		this.mShowPar = false;
		this.mShowGUI = true;

		Texture2D currentTexture = null;

		switch (mManager.GetGameMode ()) {
		case GameManager.TypeOfGame.Campaign:
			// Campaign totals example: for pars 3, 4, 5 and shots 4, 4, 6, mLevelPar becomes {3,
			// 4, 5, 12} and mLevelShots becomes {4, 4, 6, 14, 2}, the last entry being shots over
			// par.
			int totalPar = 0;
			int totalShots = 0;

			int nGameLevelsCampaign = this.mManager.GetLevelsForActualCampaign();

			this.mLevelPar = new int[nGameLevelsCampaign + 1];
			this.mLevelShots = new int[nGameLevelsCampaign + 2];
			for (int i = 0; i < nGameLevelsCampaign; i++) {
				int levelNumber = this.mManager.GetWorldLevelInActualCampaign (i);

				this.mLevelPar [i] = this.mManager.GetParForLevel (levelNumber);
				totalPar += this.mLevelPar[i];

				this.mLevelShots [i] = this.mManager.GetShotsForLevel (levelNumber);
				totalShots += this.mLevelShots[i];
			}
			this.mLevelPar [nGameLevelsCampaign] = totalPar;
			this.mLevelShots [nGameLevelsCampaign] = totalShots;
			this.mLevelShots [nGameLevelsCampaign + 1] = totalShots - totalPar;

			currentTexture = this.BlackboardCampaign;
			break;
		case GameManager.TypeOfGame.HoleIndividual:
			currentTexture = this.BlackboardHoleIndividual;
			break;
		case GameManager.TypeOfGame.TimeAttack:
			currentTexture = this.BlackboardTimeAttack;
			break;
		}

		// TopDown overwrites the public positions so the board starts one screen height above and
		// slides to the top-left corner; User keeps whatever was set in the inspector.
		this.mTimeInBlackboardState = 0.0f;
		switch (this.BlackboardMovement) {
		case BlackboardTransitions.TopDown:
			this.BlackboardInitialPosition.x = 0;
			this.BlackboardInitialPosition.y = -Screen.height;
			this.BlackboardFinalPosition.x = 0;
			this.BlackboardFinalPosition.y = 0;
			break;
		}
		this.mBlackboardPos = this.BlackboardInitialPosition;

		if (this.BlackboardSound) 
        {
			mManager.audio.PlayOneShot(this.BlackboardSound, this.mManager.FXVolume);
		}
	}

	void End_OnEnter () 
	{
		// Column offsets for the campaign score card, in reference units and scaled when drawn;
		// the last two columns also sit a few units lower.
		for (int i = 0; i < this.mBlackboardDistances.Length;i++) {
			this.mBlackboardDistances[i].y = 0.0f;
			this.mBlackboardDistances[i].x = 0.0f;
		}

		this.mBlackboardDistances[0].x = 0f;
		this.mBlackboardDistances[1].x = 35f;
		this.mBlackboardDistances[2].x = 70f;
		this.mBlackboardDistances[3].x = 110f;
		this.mBlackboardDistances[4].x = 146f;
		this.mBlackboardDistances[5].x = 205f;
		this.mBlackboardDistances[4].y = 5f;
		this.mBlackboardDistances[5].y = 7f;

		// Restarts the score count-up that DoEnd advances.
		this.mActualTimeForAddingPoints = 0.0f;
		this.mActualScoreShowed = 0.0f;
		this.mScoreState = ScoreState.Adding;
	}
	#endregion

	#region Exit States
	void Init_OnExit() {

	}

	void Intro_OnExit() 
	{
		// Stops the intro clip if the state is left while it still plays, as on a skip.
		if (this.mAnimation && this.mAnimation.isPlaying) {
			this.mAnimation.Stop("Intro");
		}
	}

	void Update_OnExit() {

	}

	void Tutorial_OnExit() {
		// Level time starts counting here, so time spent in the intro and tutorial is not
		// measured. Setting mAlreadyShowedTutorial keeps a restart from showing the tutorial
		// again.
		this.mManager.SetInputPause (false);
		this.mManager.SetTimeMeassure (true);

		//Show options menu again.
		GameObject menusObject = GameObject.FindWithTag ("Menus");
		InGameMenu menu = menusObject.GetComponent (typeof(InGameMenu)) as InGameMenu;
		menu.enabled = true;
		this.mAlreadyShowedTutorial = true;
	}

	void FallOutside_OnExit() {
		// Reverses FallOutside_OnEnter and hides the out-of-bounds message shown by
		// FallOutsideGui.
		this.mManager.SetInputPause (false);
		this.mManager.SetTimeMeassure (true);
		this.mTutorialManager.HideOutOfBoundRandomMessage ();

		//Show options menu again.
		GameObject menusObject = GameObject.FindWithTag ("Menus");
		InGameMenu menu = menusObject.GetComponent (typeof(InGameMenu)) as InGameMenu;
		menu.enabled = true;
	}

	void BallInHole_OnExit() {
	}

	void Loose_OnExit() {
	}

	void Blackboard_OnExit() {

	}

	void End_OnExit() {
	}

	/**
     @brief Draw background for end states. (Draw Table).
    */
	void BlackboardGui() {
        // During the slide only the board texture for the game mode is drawn; the score content
        // appears once End is reached.
        switch (mManager.GetGameMode()) 
        {
            case GameManager.TypeOfGame.HoleIndividual:
            DrawBlackboard(mBlackboardPos, BlackboardHoleIndividual);
            break;
            case GameManager.TypeOfGame.Campaign:
            DrawBlackboard(mBlackboardPos, BlackboardCampaign);
            break;
            case GameManager.TypeOfGame.TimeAttack:
            DrawBlackboard(mBlackboardPos, BlackboardTimeAttack);
            break;
		}
	}
	/**
     @brief Draw blackboard indicated.
    */
	void EndGui() {
        // Each mode's message method draws the board itself, so End needs no separate background
        // pass.
        switch (mManager.GetGameMode()) 
        {
            case GameManager.TypeOfGame.HoleIndividual:
            BlackboardMessageHoleIndividual(mBlackboardLabelsStyle);
            break;
            case GameManager.TypeOfGame.Campaign:
            BlackboardMessageCampaign(mBlackboardLabelsStyle);
            break;
            case GameManager.TypeOfGame.TimeAttack:
            BlackboardMessageTimeAttack(mBlackboardLabelsStyle);
            break;
        }
	}
	/**
     @brief Draw the score achieved in campaign in the indicated blackboard
    */
	void BlackboardMessageCampaign(GUIStyle style) {
		// Columns start at reference offset (140, 125) from the board and step by
		// mBlackboardDistances. Each column draws par on the upper row and shots 34 units below
		// it. The loop runs over mLevelPar, so its last column holds the totals.
		Vector2 basePos = new Vector2(this.mBlackboardPos.x + 140.0f * xRelation,this.mBlackboardPos.y + 125.0f * yRelation);

		GUIStyle styleToUse = mParMessageStyle;
		GUIStyle defaultStyle = new GUIStyle(style);
		defaultStyle.normal.textColor = new Color(237f/255f,242f/255f,235f/255f, 0.8f);

		float x = 0.0f;
		float y = 0.0f;

		int nGameLevelsCampaign = this.mManager.GetLevelsForActualCampaign();
		int nLevelsPassed = 0;

		DrawBlackboard(this.mBlackboardPos, this.BlackboardCampaign);

		for(int i = 0; i < mLevelPar.Length;i++) {
			if(i < nGameLevelsCampaign) {
				int levelNumber = this.mManager.GetWorldLevelInActualCampaign (i);
				if(this.mManager.IsLevelCampaignPlayedYet(levelNumber)) {
					nLevelsPassed++;
				}
			}

			// No shots, or shots equal to par, use the par colour. Otherwise more shots than par
			// use the over-par colour, and fewer use the under-par colour.
			if (mLevelShots[i] <= 0 || mLevelPar[i] == mLevelShots[i]) {
				styleToUse = mParMessageStyle;
			} else {
				styleToUse = (mLevelShots[i] >= mLevelPar[i] ? mOverParMessageStyle : mUnderParMessageStyle);
			}
			styleToUse.alignment = TextAnchor.MiddleCenter;

			x = basePos.x + mBlackboardDistances[i].x * xRelation;
			y = basePos.y + mBlackboardDistances[i].y * yRelation;

			Rect parPos = new Rect(x,y,30.0f * xRelation,30.0f * yRelation);
			// A par of zero is left blank and zero shots are shown as a dash.
			GUI.Label (parPos, mLevelPar[i] == 0 ? "" : mLevelPar[i].ToString(),defaultStyle);
			
			Rect shotsPos = new Rect(x,y + 34.0f * yRelation,30.0f * xRelation,30.0f * yRelation);
			GUI.Label (shotsPos,mLevelShots[i] == 0 ? "-" : mLevelShots[i].ToString(),styleToUse);
		}

		// The total over par is shown only once every campaign level reports played, 64 units
		// below the totals column. mLevelPar.Length is the index of that last mLevelShots entry.
		// Zero uses the par colour, positive the over-par colour and negative the under-par
		// colour.
		if (nLevelsPassed == nGameLevelsCampaign) {
			int shotsOverPar = mLevelShots [mLevelShots.Length - 1];
			styleToUse = shotsOverPar >= 0 ? (shotsOverPar <= 0 ? mParMessageStyle : mOverParMessageStyle) : mUnderParMessageStyle;
			Rect shotsPos = new Rect (x, y + 64.0f * yRelation, 30.0f * xRelation, 30.0f * yRelation);
			GUI.Label (shotsPos, mLevelShots [mLevelPar.Length].ToString (), styleToUse);
		}

		//Get next level button
		Rect getNextLevelRect = new Rect (mBlackboardPos.x + 425f * xRelation,
		                                  mBlackboardPos.y + 160f * yRelation,
		                                  85f * xRelation,32f);
		// Next-level button at reference offset (425, 160) from the board; its height stays 32
		// pixels at every resolution.
		if (GUI.Button(getNextLevelRect,">>    \r",mBlackboardButtonsStyle)) {
			this.mManager.LoadNextLevel();
		}

		// The par message uses the campaign rect and is not offset by the board position.
		ParMessage (this.mParMessageRectForCampaign);
	}
	/**
     @brief Draw the score achieved in regular campaign mode in the indicated blackboard
     */
	void BlackboardMessageHoleIndividual(GUIStyle style) {
		// The rects below are shifted only horizontally by the board position, matching the
		// TopDown slide, which ends at y 0.
		DrawBlackboard(this.mBlackboardPos, this.BlackboardHoleIndividual);

		//Par message
		Rect rectForPar = this.mParMessageRect;

		rectForPar.x += this.mBlackboardPos.x;
		ParMessage (rectForPar);
		
        //Score message data
		Rect rectForShotsScore = this.mHole1_ShotsScoreMessageRect;
		rectForShotsScore.x += this.mBlackboardPos.x;
		Rect rectForBonus = this.mHole1_BonusMessageRect;
		rectForBonus.x += this.mBlackboardPos.x;
		Rect rectForScore = this.mHole1_ScoreMessageRect;
		rectForScore.x += this.mBlackboardPos.x;
		style.alignment = TextAnchor.MiddleRight;
		
		// While counting, only the running shot score is shown. After Finished, the shot score,
		// time bonus, total and the Menu and Restart buttons appear.
		if (this.mScoreState == ScoreState.Adding) {
			string scoreForShots = ((int)mActualScoreShowed).ToString();
			GUI.Label (rectForShotsScore,scoreForShots,style);
		} else {
			string scoreForShots = mScoreForShots.ToString();
			string bonus = (mBonusForTime >= 0 ?  mBonusForTime.ToString() : "-");
			string score = mScore.ToString();


			GUI.Label (rectForShotsScore,scoreForShots,style);
			GUI.Label (rectForBonus,bonus,style);
			GUI.Label (rectForScore,score,style);

			// These locals shadow the fields with the same ratios recomputed from the screen size.
			float xRelation = Screen.width / LevelStates.ResolutionX;
			float yRelation = Screen.height / LevelStates.ResolutionY;

			style.alignment = TextAnchor.MiddleCenter;
			//Exit!
			Rect exitRect = new Rect (this.mBlackboardPos.x - 20f * xRelation,
			                          this.mBlackboardPos.y + 90f * yRelation,
			                          110f * xRelation,32f);
			if (GUI.Button(exitRect,mTexts.GetText("MENU"),mBlackboardButtonsStyle)) {
				this.mManager.GoToMainMenu();
			}
			
			//RESTART
			Rect restartRect = new Rect (this.mBlackboardPos.x - 20f * xRelation,
			                             this.mBlackboardPos.y + 180f * yRelation,
			                             110f * xRelation,32f);
			if (GUI.Button(restartRect,mTexts.GetText("RESTART"),mBlackboardButtonsStyle)) {
				this.RestartLevel();
			}
		}
	}
	/**
     @brief Draw the score achieved in time attack mode in the indicated blackboard
    */
	void BlackboardMessageTimeAttack(GUIStyle style) {
		// Reuses the Hole1 bonus and score rects, lifted by 20 and 15 reference units, for the
		// elapsed time and the bonus tier.
		DrawBlackboard(this.mBlackboardPos, this.BlackboardTimeAttack);

		Rect rectForTime = mHole1_BonusMessageRect;
		rectForTime.x += mBlackboardPos.x;
		rectForTime.y -= 20f * yRelation;
		Rect rectForScore = mHole1_ScoreMessageRect;
		rectForScore.x += mBlackboardPos.x;
		rectForScore.y -= 15f * yRelation;
		
		// Allowed time is the level maximum plus the carried bonus. Example: with 60 s allowed and
		// 20 s used, 40 s are left, which is 66.7 percent and tier 3.
		float totalTime = this.mManager.GetMaxTimeForActualLevel() + mManager.GetTimeAttackBonus();

		float time = this.mManager.GetLevelTime();
		float leftTime = totalTime - time;

		float score = this.TimeAttackBonus (totalTime, leftTime);
		
		GUI.Label (rectForTime, time.ToString ("0.00"), style);
		GUI.Label (rectForScore, score.ToString ("0.00"), style);
		
		if(mTimeAttackLose) {
			Rect quitRect = new Rect(this.mBlackboardPos.x,mBlackboardPos.y + 160f * yRelation,85f * xRelation,32f);
			if (GUI.Button (quitRect,mManager.Texts().GetText("EXIT"),mBlackboardButtonsStyle)) {
				this.mManager.GoToMainMenu();
			}
		} else {
			Rect getNextLevelRect = new Rect (mBlackboardPos.x + 425f * xRelation,mBlackboardPos.y + 160f * yRelation,85f * xRelation,32f);
			if (GUI.Button(getNextLevelRect,">>    \r",mBlackboardButtonsStyle)) {
				// The tier is handed to SetTimeAttackBonus before loading; GetTimeAttackBonus is
				// added to the maximum time in this file's time formulas.
				this.mManager.SetTimeAttackBonus(score);
				this.mManager.LoadNextLevel();
			}
		}
	}
	/**
     @brief Message that informs if the score was over-par, under-par or just par.
    */
	void ParMessage() {
		// Chooses the par rect for the game mode; Time Attack has no par message.
		switch (mManager.GetGameMode ()) {
		case GameManager.TypeOfGame.HoleIndividual:				ParMessage(this.mParMessageRect);				break;
		case GameManager.TypeOfGame.Campaign:					ParMessage(this.mParMessageRectForCampaign);	break;
		}
	}

	void ParMessage(Rect pos) {
		// Compares the manager's live shot count with this level's par.
		int actualShots = this.mManager.GetShots ();
		int par = this.mManager.GetParForLevel (this.LevelNumber - 1);
		int shotsOverPar = actualShots - par;

		// Beyond the named range the count is shown as a number: 5 under par formats the first key
		// with 5, and 4 over formats the last key with 4.
		if (shotsOverPar < -3) {
			this.mParMessage = string.Format (mTexts.GetText (mPossiblePar [0]), -shotsOverPar);
		} else if (shotsOverPar > 2) {
			this.mParMessage = string.Format (mTexts.GetText (mPossiblePar [7]), shotsOverPar);
		} else {
			// Index mapping: shotsOverPar runs -3..2 here, so shotsOverPar + 4 picks entries 1..6 of
			// mPossiblePar (-3 gives ALBATROSS, 0 gives PAR, 2 gives DBOGEY). Widening the range
			// without resizing the array will index past its bounds.
			this.mParMessage = mTexts.GetText (mPossiblePar [shotsOverPar + 4]);
		}
		
		// Colour follows the sign of shotsOverPar. Alignment is set on the shared style object, so
		// later draws with that style are centred too.
		GUIStyle style = mParMessageStyle;
		if (shotsOverPar < 0) {
			style = mUnderParMessageStyle;
		} else if (shotsOverPar > 0) {
			style = mOverParMessageStyle;
		} 

		style.alignment = TextAnchor.MiddleCenter;
		GUI.Label (pos, mParMessage, style);
	}
	/**
     @brief Draw blackboard with any score message. And Badge if it is the HighScore.
    */
	void DrawBlackboard(Vector2 pos, Texture2D tex) {
		// The texture is stretched to the full screen size and offset by pos so it can slide.
		Rect background = new Rect (pos.x, 
		                            pos.y, 
		                            Screen.width,
		                            Screen.height); 
		GUI.DrawTexture (background, 
		                 tex);
		
		// The high-score badge is drawn at its native pixel size, at the scaled badge offset from
		// the board.
		if (mManager.IsHighScore) {
			
			//GUI with SKIN for: "HighScore!" mSkin
			if (!this.BadgeImage) {
				Debug.LogError ("Badge Image is not set");
			}
			Rect badge = new Rect (pos.x + this.mBadgeOffset.x, 
			                       pos.y + this.mBadgeOffset.y, 
			                       BadgeImage.width, BadgeImage.height);
			
			GUI.DrawTexture (badge, BadgeImage);
		}
	}
	#endregion // End of Member Functions
	#region CallBacks to GUITexture Scripts
	/**
     @brief At the end of the game some components need to be changed to make an intuitive movement of the camera for the player.
    */
	void RepositionForEndHole(GameObject prota) {
		// Swaps to a fixed camera following the player at offset (0, 20 - FeetOffset, 30) and
		// turns off free control and transparency; Tutorial_OnEnter reverses this.
		Camera camera = FindCamera();

		Behaviour cameraControls = (camera.GetComponent(typeof(CameraControls)) as Behaviour);
		cameraControls.enabled = false;
		Behaviour makeObjectsTransparent = (camera.GetComponent(typeof(MakeObjectsTransparent)) as Behaviour);
		makeObjectsTransparent.enabled = false;

		Player player = prota.GetComponent(typeof(Player)) as Player;

		FixedCamera cFixed = (camera.GetComponent(typeof(FixedCamera)) as FixedCamera);
		cFixed.SetTarget(prota.transform);
		cFixed.SetOffset(new Vector3(0,
		                             20 - player.FeetOffset,
		                             30));
		cFixed.enabled = true;

		// The ball is looked up by absolute hierarchy path and made kinematic so physics no longer
		// moves it.
		GameObject ball = GameObject.Find ("/Bola Principal/BolaGolf");
		if (ball) {
			ball.rigidbody.isKinematic = true;
		}
	}
	/**
     @brief Call OnEndLevel() of the GAMEMANAGER and continue after it.
    */
	void CommonThingsOnWinAndLoose(GameObject prota) {
		// Stops the timer and shows the par message, then logs the results, repositions the camera
		// and records results by game mode. The manager's OnEndLevel is called last, after the
		// results are stored.
		this.mManager.SetTimeMeassure (false);
        this.mShowPar = true;		//Se muestra el par.
		this.mShowGUI = true;

		int par = this.mManager.GetParForActualLevel ();
		int shots = this.mManager.GetShots ();
		float timeSpent = this.mManager.GetLevelTime ();
		// Left time uses the same formula as the Time Attack blackboard.
		float leftTime = this.mManager.GetMaxTimeForActualLevel () + mManager.GetTimeAttackBonus() - this.mManager.GetLevelTime ();
		Debug.Log ("Info for level: " + LevelNumber + "... Par " + par + ". Shots " + shots +
		         ". Time " + timeSpent + ". Left time: " + leftTime);
		
		this.RepositionForEndHole (prota);

		switch (mManager.GetGameMode ()) {
		case GameManager.TypeOfGame.HoleIndividual:
			// Score efectivo!
			#region Score code!
			if (shots <= MaximunShotsForLosing) {
				// Example: par 3 and 4 shots in 30 s give a shot score of 5000 - 1000 = 4000 and a
				// time bonus of (30 / 60) * 8000 = 4000, for 8000 in total. Nine shots would give
				// -1000, clamped to 0, and any time over 60 s earns no bonus.
				float timeForBonus = (timeSpent <= 60.0f) ? ((60.0f - timeSpent) / 60.0f) * 8000.0f : 0.0f;
				
				this.mScoreForShots = 5000 - (shots - par) * 1000;
				this.mScoreForShots = (mScoreForShots >= 0 ? mScoreForShots : 0);		//Weird.. but it is possible.
				Debug.Log ("Score for shots: (" + shots + " - " + par + ") = " + this.mScoreForShots);
				this.mBonusForTime = (int)timeForBonus;
				this.mScore = mScoreForShots + mBonusForTime;
			} else {
				this.mScoreForShots = 0;
				this.mBonusForTime = -1;
				this.mScore = 0;
			}
			
			// Stored at index LevelNumber - 1, including a score of 0 when the shot limit was
			// exceeded.
			this.mManager.SetScoreForLevel (this.LevelNumber - 1, mScore);
			#endregion
			break;
		case GameManager.TypeOfGame.Campaign:
			Debug.Log ("Setting shots for level: " + LevelNumber + ": "+ shots);
			Debug.Log ("Setting time for level: " + LevelNumber + ": "+ timeSpent);
			// Campaign mode keeps raw shots and time per level rather than a score.
			this.mManager.SetShotsForLevel (this.LevelNumber - 1, shots);
			this.mManager.SetTimeForLevel (this.LevelNumber - 1, timeSpent);
			break;
		case GameManager.TypeOfGame.TimeAttack:
			Debug.Log ("Setting time for level: " + LevelNumber + ": "+ timeSpent);
			this.mManager.SetTimeForLevel (this.LevelNumber - 1, timeSpent);
			break;
		}
		// HideGUIAtEnd hides the in-game menu for the end screens.
		if(HideGUIAtEnd) {
			GameObject menus = GameObject.FindWithTag("Menus");
			InGameMenu inGameMenu = (InGameMenu)menus.GetComponent(typeof(InGameMenu));
			inGameMenu.enabled = false;
		}

		// Aki iria y seria lo ultimo, antes de poner level acabado.
		this.mManager.OnEndLevel();
	}
	/**
     @brief Find the MAIN CAMERA.
    */
	public Camera FindCamera() {
        // A Camera on this same object takes precedence over Camera.main.
        if (this.camera) 
        {
            return this.camera;
        }

        return Camera.main;
	}
	/**
     @brief Change to the apperance state to show blackboard with points and/or badge.
    */
	public void OnPlayerFinalizesEndAnimation() {
		// Called when the player's end animation finishes; starts the blackboard slide.
		ChangeState (ELevelState.Blackboard);
	}
	/**
     @brief Change state to LOOSE.
    */
	public void OnReachMaxShots() {
		// Enters Loose from any state.
		ChangeState(LevelStates.ELevelState.Loose);
	}
	/**
     @brief On time reaches the MAX: Change to the Loose state only if it is in UPDATE state.
    */
	public void OnReachMaxTime() {		
        // Ignored outside Update, so a time-out during the intro, tutorial or end sequence changes
        // nothing.
        if (mELevelState == ELevelState.Update) 
        {
			mTimeAttackLose = true;
            ChangeState(ELevelState.Loose);
        }
	}

	/**
     @brief Scale the layout from the 480x320 reference to the current screen.
    */
	void UpdateScreen() {
		// Example: on a 960x640 screen both ratios are 2, so a reference rect (10, 20, 100, 30)
		// becomes (20, 40, 200, 60).
		this.xRelation = Screen.width / ResolutionX;
		this.yRelation = Screen.height / ResolutionY;

		this.mParMessageRectForCampaign = ScaleRect (this.ParMessageRectForCampaign);
		this.mParMessageRect = ScaleRect (this.ParMessageRect);
		this.mHole1_ShotsScoreMessageRect = ScaleRect (this.Hole1_ShotsScoreMessageRect);
		this.mHole1_BonusMessageRect = ScaleRect (this.Hole1_BonusMessageRect);
		this.mHole1_ScoreMessageRect = ScaleRect (this.Hole1_ScoreMessageRect);
		this.mBadgeOffset = new Vector2 (this.BadgeOffset.x * xRelation, this.BadgeOffset.y * yRelation);
	}

	Rect ScaleRect(Rect r) {
		return new Rect (r.x * xRelation, r.y * yRelation, r.width * xRelation, r.height * yRelation);
	}

	public float TimeAttackBonus(float totalTime,float leftTime) {
		// Returns 3, 2, 1 or 0 by the share of time left, using strict thresholds, so exactly 60
		// percent gives 2 and exactly 20 percent gives 0. Negative time left gives 0. A total of
		// zero gives 3 for positive time left and 0 otherwise, because the division yields
		// infinity or NaN.
		float percentage = (leftTime / totalTime) * 100f;

		if (percentage > 60f) {
			return 3.0f;
		}

		if (percentage > 40f) {
			return 2.0f;
		}

		if (percentage > 20f) {
			return 1.0f;
		}
		
		return 0.0f;
	}
	#endregion // End of functions that are communicating other scripts
	#endregion
} // End of class
