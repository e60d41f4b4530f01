/*
 * Keeps the game's state alive across scene loads: the per-world level table, the four campaigns,
 * the chosen mode, world, level and character, shot and time counters, pause flags and player
 * options. Menus are prefabs that ChangeMenuState builds and destroys by GameObject name. Level
 * scenes load through the LevelLoading state, which Update turns into an Application.LoadLevel
 * call after a few frames of loading screen. A campaign or time-attack run starts in
 * SetCampaignToPlay, moves on with LoadNextLevel, and ends by scoring through SetScoreForCampaign
 * or SetScoreForTimeAttack and reloading the menu scene, where OnLevelWasLoaded shows the campaign
 * score view. Records and options go to PlayerPrefs under keys built from level and campaign
 * names, and Start reads them back, so WorldInfo and Campaigns must already be filled on the
 * component.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Lives for the whole session because Awake marks it DontDestroyOnLoad. AchievementsManager,
/// LanguageManager and TutorialManager are fetched from this same GameObject with GetComponent, so
/// they must be attached alongside it.
/// </summary>
public class GameManager : MonoBehaviour {
	
#region ENUMS
	
	/// <summary>
	/// Drives ChangeMenuState: most values map to one menu prefab that is built on entry and found
	/// by name and destroyed on exit. LevelLoading and InGame change only what Update does, and
	/// Size is a count, not a state.
	/// </summary>
	public enum MenuState
	{
		None = 0,
		Main,
		Options,
		Credits,
		Developers,		
		PlayerSelection,
		LanguageSelection,
		GameModeSelection,
		WorldSelection,	
		CampaignSelection,
		LevelSelection,
		LevelLoading,
		InGame,	
		ScoreView,
		CampaignScoreView,
		Size
	};
	
	/// <summary>
	/// Size equals the number of real worlds, 2, and sizes WorldInfo. Unselected and All sit above
	/// Size, so the checks mWorld &gt;= World.Size treat them as no world chosen; mWorld starts as
	/// Unselected.
	/// </summary>
	public enum World
	{
		MutantJungle = 0,
		UnFair,
		Size,
		Unselected,
		All
	};
	
	/// <summary>
	/// The explicit values 0 to 3 equal the indexes DefaultCampaigns gives each campaign in
	/// Campaigns, and NONE is the ID a new Campaign starts with.
	/// </summary>
	public enum CampaignsEnum
	{
		MJ_EASY = 0,
		MJ_HARD = 1,
		UF_EASY = 2,
		UF_HARD = 3,
		NONE = 4
	};
	
	/// <summary>
	/// HoleIndividual plays one level. Campaign and TimeAttack both play a campaign's level list,
	/// but LoadNextLevel scores them differently, only TimeAttack gets the time limit in Update,
	/// and OnEndShot applies the shot limit everywhere except TimeAttack.
	/// </summary>
	public enum TypeOfGame
	{ 
		HoleIndividual = 0, 
		Campaign,
		TimeAttack,
		Size
	};
	
	/// <summary>
	/// Chooses which prefab CreatePlayer instantiates; the value is stored in PlayerPrefs as its
	/// integer under LastCharacter.
	/// </summary>
	public enum PlayerCharacter
	{
		Zombie = 0,
		Sprunch,
		Size
	};
#endregion	

	
#region CLASS DEFINITIONS
	
	/// <summary>
	/// Static data for one level (name, par, time limit, scene index), plus per-run fields that
	/// SetCampaignToPlay resets and best records saved to PlayerPrefs under keys built from Name,
	/// so renaming a level leaves its saved record behind.
	/// </summary>
	[System.Serializable]
	public class LevelData
	{
		public LevelData(){}
		
		public string Name;
		public int Par;
		public float TimeAttack_Time;
	 
		// For campaign
		public bool PlayedForThisTime = false;
	
		// For force changes...
		public int ScoreDoneThisTime = -1;
		/// <summary>
		/// Shots and time recorded for this level in the current campaign run; SetCampaignToPlay
		/// sets them to 0 for the campaign's levels, and LoadNextLevel reads them back through
		/// GetShotsForLevel and GetTimeForLevel to score the run.
		/// </summary>
		public int ShotsDoneForThisTime = -1;
		public float TimeDoneForThisTime = -1.0f;
		
		/// <summary>
		/// Index of the level inside its world's LevelsInfo array, and the build index of its
		/// scene; DefaultLevelInfo gives scenes 3 to 12 to MutantJungle and 13 to 22 to UnFair.
		/// </summary>
		public int LevelNumberInWorld;
		public int SceneNumber;
		/// <summary>
		/// Cleared to false for the campaign's levels each time a campaign starts.
		/// </summary>
		public bool UnlockedThisCampaign = false;
		
		/// <summary>
		/// Higher is better: SetScoreForLevel replaces it only when a new score is strictly
		/// greater. -1, also the load default, means no record, so any non-negative first score
		/// becomes one.
		/// </summary>
		public int BestScore = -1;
		public float BestTime = -1.0f;
		
		
		/// <summary>
		/// Saved and loaded as 1 or 0 under a key built from the level name; -1 for InitTutorialId
		/// is also what DefaultTutorials assigns.
		/// </summary>
		public bool TutorialShowed = false;
		public int InitTutorialId = -1;
		
		/// <summary>
		/// Its decimal text is the Kongregate stat name that SetScoreForLevel submits this level's
		/// score under.
		/// </summary>
		public int OpenFeintLeaderBoardId = -1;
		
	};
	
	/// <summary>
	/// One campaign: a world, the five world-level indexes played in order, best totals and
	/// per-level bests for normal and time-attack runs, and the stat names its results are
	/// submitted under.
	/// </summary>
	[System.Serializable]
	public class Campaign
	{
		public Campaign(){}
		public string Name;
		public World WorldFrom;
		public CampaignsEnum ID = CampaignsEnum.NONE;
		
		// This campaign levels
		public int[] Levels = new int[5];
		
		/// <summary>
		/// BestPar is total shots minus total par, so lower is better; 200 is the no-record value
		/// set by DefaultCampaigns and used as the load default. BestTime breaks ties on equal par.
		/// </summary>
		public int BestPar;
		public float BestTime;
		/// <summary>
		/// Per-level shots minus par and times from the run that set BestPar. They have five
		/// entries, matching Levels, and are indexed by position in the campaign, not by world
		/// level.
		/// </summary>
		public int[] BestLevelPar = new int[5];
		public float[] BestLevelTime = new float[5];
		
		/// <summary>
		/// Total time of the fastest time-attack run; 0 or below means none yet, which
		/// SetScoreForTimeAttack treats as beaten by any time.
		/// </summary>
		public float TimeAttack_BestTime;
		public float[] TimeAttack_BestLevelTime = new float[5];
		
		/// <summary>
		/// Turned into strings and used as Kongregate stat names for the campaign's par ranking and
		/// its time-attack ranking.
		/// </summary>
		public int OFLeaderBoardId = -1;
		public int OFTimeAttackLeaderBoard = -1;
	
		/// <summary>
		/// Names of the counter and best-par stats that the two campaign scoring methods submit at
		/// the end of a run.
		/// </summary>
		public string FinishedCampaignStatName = "";
		public string BestParStatName = "";
		public string FinishTimeAttackStatName = "";
	};
	
	/// <summary>
	/// Groups a world's id, display name and its ten LevelData entries; WorldInfo is indexed by the
	/// World value cast to int.
	/// </summary>
	[System.Serializable]
	public class WorldData
	{
		public string Name;
		public World WorldID;
		public LevelData[] LevelsInfo;
	};
#endregion
	
#region MEMBERS
	/// <summary>
	/// Filled in the inspector or by DefaultCampaigns. Saved per-level campaign keys use the array
	/// index, so reordering entries moves saved records between campaigns.
	/// </summary>
	public Campaign[] Campaigns;
	
	/// <summary>
	/// Indexed by (int)World and sized by World.Size, one entry per real world.
	/// </summary>
	public WorldData[] WorldInfo = new WorldData[(int)World.Size];
    public int IndexForMainMenuScene = 2;// This is because 0 is the intro, 1 the splash and then the Main Menu...
	
	// A ball in the scene (also a player)
	public GameObject		Ball;			
	/// <summary>
	/// Found by the tags BolaGolf and Player when a level scene loads and these are null.
	/// References from an earlier scene compare equal to null once Unity has destroyed their
	/// objects, so each level finds its own.
	/// </summary>
	public GameObject		Prota;	
	
	// Menus..	
	public Object MainMenu;
	/// <summary>
	/// Menu prefabs instantiated by ChangeMenuState; each instance is renamed so the matching
	/// teardown case can find it with GameObject.Find.
	/// </summary>
	public Object PlayerSelection;
	public Object LanguageSelection;
	public Object LevelSelection;
	public Object WorldSelection;
	public Object CampaignSelection;
	public Object ScoreViewObject;
	public Object GameModeSelection;
	public Object OptionsScreen;
	public Object CreditsScreen;
	public Object DevelopersMenu;
	
	// Music
	public AudioClip MenuMusic;
	
	// Players
	public Object ZombiePrefab;
	/// <summary>
	/// Player prefabs picked by mCharacter in CreatePlayer; each must carry a Player component.
	/// </summary>
	public Object SprunchPrefab;
	
	public GUISkin Skin;
	public bool TestUse = false;

	/// <summary>
	/// Drawn over the full screen by OnGUI for as long as the state is LevelLoading.
	/// </summary>
	public Texture2D LoadingScreen;
	
	/// <summary>
	/// Starts as None, so the first ChangeMenuState call has no menu to tear down.
	/// </summary>
	private MenuState mMenuState;
	private World mWorld = World.Unselected;
	private TypeOfGame mType;
		
	/// <summary>
	/// Start replaces this Sprunch default with the saved LastCharacter value, whose own default 0
	/// is Zombie.
	/// </summary>
	private PlayerCharacter mCharacter = PlayerCharacter.Sprunch;
	
	/// <summary>
	/// Campaign being played, or null outside a campaign; mActualLevelInCampaign is the position
	/// within its Levels array, 0 to 4.
	/// </summary>
	private Campaign mCampaign;
	private int		mActualLevelInCampaign = 0;
	
	/// <summary>
	/// mShots counts strokes in the current level and OnInitLevel resets it. mLevel is the world
	/// level index, with -1 meaning none. mShotsForLosing is the shot limit; 0 or less means
	/// OnEndShot applies no limit.
	/// </summary>
	private int	mShots;
	private int	mLevel = 0;
	private int mShotsForLosing;	
	
	/// <summary>
	/// Zeroed the first time the menus load in a session.
	/// </summary>
	private int[]	mLevelShots = new int[20];
	
	/// <summary>
	/// Ball position in screen pixels, origin bottom-left, set by UpdateBallRect.
	/// </summary>
	private Vector2	mCenter;
	
	/// <summary>
	/// mPause stops the level timer in Update; SetPause copies it into mInputPause, but mInputPause
	/// can also be set on its own.
	/// </summary>
	private bool	mPause;		
	private bool	mInputPause;		
	
	/// <summary>
	/// True while a shot is in flight, from OnBeginShot until SetSimulationState(false); the
	/// time-attack timeout waits for it to be false.
	/// </summary>
	private bool	mSimulation;
	
	/// <summary>
	/// mLevelTime grows only while in game, unpaused and with mTimeIsPassing set.
	/// </summary>
	private bool	mTimeIsPassing;
	private float	mLevelTime;
	/// <summary>
	/// Size in pixels of the screen box centred on the ball.
	/// </summary>
	public float BallRectWidth = 50;
	public float BallRectHeight = 50;
	
	
	/// <summary>
	/// Makes LoadMenus zero mLevelShots only once per session.
	/// </summary>
	private bool	mFirstTimeLoadMenus = true;
	/// <summary>
	/// Starts true. It is cleared at the start of every level and every scoring call, and set true
	/// only when a record is broken.
	/// </summary>
	private bool	mIsHighScore = true;

	/// <summary>
	/// Seconds added to a level's time-attack limit; SetCampaignToPlay resets it to 0 for each new
	/// run.
	/// </summary>
	private float	mTimeAttackTimeBonus = 0.0f;

	/// <summary>
	/// Set by GoToHighScores so GoToWorldSelection opens the score view instead of a selection
	/// menu; building the main menu clears it.
	/// </summary>
	private bool	mWatchHighScore = false;

	/// <summary>
	/// Set when a run ends, so loading the menu scene shows the campaign score view instead of the
	/// main menu; GoToMainMenu clears it.
	/// </summary>
	private bool mShowCampaignScore = false;

    // OpenFeint
    private Rect	mOpenFeintButtonPosition;
	private GUIStyle mOpenFeintButtonStyle;

	// Level loading
	private int mLevelToLoad;
	/// <summary>
	/// Frames to stay in LevelLoading before the scene loads, giving OnGUI time to draw
	/// LoadingScreen.
	/// </summary>
	public int TicksForShowLoadScreen = 10;
	private int mTicksWhileShowingLoadScreen = 0;

	// Dynamic text
	private LanguageManager mTexts;
	private TutorialManager mTutorials;

	// Options variables
	private float mFXVolume;
	/// <summary>
	/// Loaded in LoadManagerDataFromSavegame with defaults 0.5 for both volumes, 1.0 for
	/// sensitivity and true for both flags, and written by SaveOptionsData.
	/// </summary>
	private float mMusicVolume;
	private bool mAutomaticCameraOrientation;
	private bool mShowTips;
	private float mSensibility;

	/// <summary>
	/// True when the last scoring call (level, campaign or time attack) broke a record; OnInitLevel
	/// clears it.
	/// </summary>
	public bool IsHighScore
	{
		get
		{
			return mIsHighScore;
		}
	}

#endregion

#region PUBLICITY

	// This function is to rebuild all the main structures of the game! similar than start
	[ContextMenu("Default values")]
	void MakeDefaultValues()
	{
		// Level Info
		DefaultLevelInfo();
		
		// Campaigns
		DefaultCampaigns();
		
		// Par info
		DefaultPar();

		// Time info
		DefaultTime();
		
		// DefaultLevelInfo also runs DefaultPar, DefaultTime and DefaultTutorials, so the level
		// table gets the same values either way.
		DefaultTutorials();

		// Skin		
		Skin = Resources.LoadAssetAtPath("Assets/Common/GUI/GeneralSkin.guiskin", typeof(GUISkin)) as GUISkin;
		
		// Resources.LoadAssetAtPath reads project asset paths, so this reset fills these
		// references only when run from the component's context menu in the editor.
		GameModeSelection = Resources.LoadAssetAtPath("Assets/Common/Prefab/Menus/GameModeSelection.prefab", typeof(Object));
		OptionsScreen = Resources.LoadAssetAtPath("Assets/Common/Prefab/Menus/OptionsMenu.prefab", typeof(Object));
		CreditsScreen = Resources.LoadAssetAtPath("Assets/Common/Prefab/Menus/CreditsScreen.prefab", typeof(Object));
		DevelopersMenu = Resources.LoadAssetAtPath("Assets/Common/Prefab/Menus/DevelopersMenu.prefab", typeof(Object));
	}
	
	/// <summary>
	/// Rebuilds the four campaigns; each one's array index equals its CampaignsEnum ID, and each
	/// Levels entry is an index into its world's LevelsInfo, played in the listed order.
	/// </summary>
	[ContextMenu("Set default campaings")]
	void DefaultCampaigns()
	{
		// Assign campaigns
		this.Campaigns = new Campaign[4];
		this.Campaigns[0] = new Campaign();
		this.Campaigns[1] = new Campaign();
		this.Campaigns[2] = new Campaign();
		this.Campaigns[3] = new Campaign();
		
		// Campaign 1					
		this.Campaigns[0].Name = "Mutant Jungle Beginner";
		this.Campaigns[0].WorldFrom = World.MutantJungle;		
		this.Campaigns[0].Levels = new int[5];
		// Example: this campaign plays MutantJungle levels 0, 1, 6, 8 and 5, which load scenes 3,
		// 4, 9, 11 and 8.
		this.Campaigns[0].Levels[0] = 0;this.Campaigns[0].Levels[1] = 1; this.Campaigns[0].Levels[2] = 6; this.Campaigns[0].Levels[3] = 8; this.Campaigns[0].Levels[4] = 5;
		this.Campaigns[0].OFLeaderBoardId = 570464;// Par
		this.Campaigns[0].OFTimeAttackLeaderBoard = 570424;// TIME ATTACK!!
		this.Campaigns[0].FinishedCampaignStatName = "TimesFinishMJBeginner";	
		this.Campaigns[0].FinishTimeAttackStatName = "TimesFinishMJBeginnerTimeAttack";	
		this.Campaigns[0].BestParStatName = "BestParForMJBeginner";
		this.Campaigns[0].ID = CampaignsEnum.MJ_EASY;
		
		// Campaign 2
		this.Campaigns[1].Name = "Mutant Jungle Advanced";
		this.Campaigns[1].WorldFrom = World.MutantJungle;		
		this.Campaigns[1].Levels = new int[5]; 
		this.Campaigns[1].Levels[0] = 3;this.Campaigns[1].Levels[1] = 2; this.Campaigns[1].Levels[2] = 7; this.Campaigns[1].Levels[3] = 4; this.Campaigns[1].Levels[4] = 9;
		this.Campaigns[1].OFLeaderBoardId = 577974;
		this.Campaigns[1].OFTimeAttackLeaderBoard = 570434;		
		this.Campaigns[1].FinishedCampaignStatName = "TimesFinishMJAdvanced";
		this.Campaigns[1].FinishTimeAttackStatName = "TimesFinishMJAdvancedTimeAttack";
		this.Campaigns[1].BestParStatName = "BestParForMJAdvanced";
		this.Campaigns[1].ID = CampaignsEnum.MJ_HARD;
		
		// Campaign 3
		this.Campaigns[2].Name = "UnFair Beginner";
		this.Campaigns[2].WorldFrom = World.UnFair;		
		this.Campaigns[2].Levels = new int[5]; 
		// UnFair scenes start at 13, so these levels load scenes 14, 21, 16, 18 and 20.
		this.Campaigns[2].Levels[0] = 1; this.Campaigns[2].Levels[1] = 8; this.Campaigns[2].Levels[2] = 3; this.Campaigns[2].Levels[3] = 5; this.Campaigns[2].Levels[4] = 7;
		this.Campaigns[2].OFLeaderBoardId = 566974;
		this.Campaigns[2].OFTimeAttackLeaderBoard = 570444;
		this.Campaigns[2].FinishedCampaignStatName = "TimesFinishUFBeginner";	
		this.Campaigns[2].FinishTimeAttackStatName = "TimesFinishUFBeginnerTimeAttack";	
		this.Campaigns[2].BestParStatName = "BestParForUFBeginner";
		this.Campaigns[2].ID = CampaignsEnum.UF_EASY;

		// Campaign 4
		this.Campaigns[3].Name = "UnFair Advanced";
		this.Campaigns[3].WorldFrom = World.UnFair;		
		this.Campaigns[3].Levels = new int[5]; 
		this.Campaigns[3].Levels[0] = 0; this.Campaigns[3].Levels[1] = 2; this.Campaigns[3].Levels[2] = 6; this.Campaigns[3].Levels[3] = 4; this.Campaigns[3].Levels[4] = 9;
		this.Campaigns[3].OFLeaderBoardId = 566984;		
		this.Campaigns[3].OFTimeAttackLeaderBoard = 570454;		
		this.Campaigns[3].FinishedCampaignStatName = "TimesFinishUFAdvanced";	
		this.Campaigns[3].FinishTimeAttackStatName = "TimesFinishUFAdvancedTimeAttack";			
		this.Campaigns[3].BestParStatName = "BestParForUFAdvanced";
		this.Campaigns[3].ID = CampaignsEnum.UF_HARD;
					
		// BestPar 200 and times of 0 are the no-record values that scoring and loading also use.
		for(int i=0; i<this.Campaigns.Length; ++i)
		{
			this.Campaigns[i].BestPar = 200;
			this.Campaigns[i].BestTime = 0.0f;
			
			this.Campaigns[i].TimeAttack_BestTime = 0.0f;
		}
	}
	
	/// <summary>
	/// Rebuilds WorldInfo with ten levels per world, giving each level its index and a scene number
	/// counted from the world's first scene, then names and leaderboard ids, then par, time and
	/// tutorial defaults. Level names are also parts of PlayerPrefs keys, so changing one here
	/// drops that level's saved record.
	/// </summary>
	[ContextMenu("Set default level info")]
	void DefaultLevelInfo()
	{
		WorldInfo = new WorldData[(int)World.Size];
		for(int i=0; i<WorldInfo.Length; ++i)
		{
			WorldInfo[i] = new WorldData();
			WorldInfo[i].WorldID = (World)i;
			WorldInfo[i].Name = ((World)i).ToString();
			WorldInfo[i].LevelsInfo = new LevelData[10];			
		}

		// This first number must change for scene numbers
		int firstSceneNumber = 3;

		// Hardcoded values...
		// MutantJungle
		for(int i=0; i<WorldInfo[0].LevelsInfo.Length; ++i)
		{			
			// Scene number for level i is firstSceneNumber + i: level 0 loads scene 3 and level 9
			// loads scene 12.
			WorldInfo[0].LevelsInfo[i] = new LevelData();						
			WorldInfo[0].LevelsInfo[i].SceneNumber = firstSceneNumber + i;	
			WorldInfo[0].LevelsInfo[i].LevelNumberInWorld = i;
		}
		
		// MutantJungle levels
		int j = 0;
		// j advances after each Name assignment, so each line fills the next level in turn.
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494353;	WorldInfo[0].LevelsInfo[j++].Name = "Gnom'o'rama";			      
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494363;	WorldInfo[0].LevelsInfo[j++].Name = "Bumpin' in the Jungle"; 
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494373;	WorldInfo[0].LevelsInfo[j++].Name = "Nested!"; 	   
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494383;	WorldInfo[0].LevelsInfo[j++].Name = "Mole Madness"; 	   
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494393;	WorldInfo[0].LevelsInfo[j++].Name = "Gardenia's Palace"; 	   
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494403;	WorldInfo[0].LevelsInfo[j++].Name = "Hungry Angry Frogs"; 	   
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494413;	WorldInfo[0].LevelsInfo[j++].Name = "Hexahoney"; 				   			           
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494423;	WorldInfo[0].LevelsInfo[j++].Name = "Little Jungle of Horrors"; 
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494443;	WorldInfo[0].LevelsInfo[j++].Name = "Leaves of the Minotaur"; 	
		WorldInfo[0].LevelsInfo[j].OpenFeintLeaderBoardId = 494453;	WorldInfo[0].LevelsInfo[j++].Name = "Mutant River"; 	   		  
		  		  		
		// UnFair
		firstSceneNumber = 13;
		// firstSceneNumber is now 13, so UnFair level i loads scene 13 + i, right after the ten
		// MutantJungle scenes.
		for(int i=0; i<WorldInfo[1].LevelsInfo.Length; ++i)
		{
			WorldInfo[1].LevelsInfo[i] = new LevelData();
			WorldInfo[1].LevelsInfo[i].SceneNumber = firstSceneNumber + i;	
			WorldInfo[1].LevelsInfo[i].LevelNumberInWorld = i;			
		}
				
		// UnFair levels
		j = 0;
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567264; WorldInfo[1].LevelsInfo[j++].Name = "Phantom Wheel";	
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567174; WorldInfo[1].LevelsInfo[j++].Name = "Classic Greek";								
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567274; WorldInfo[1].LevelsInfo[j++].Name = "Dwarf's Mine";					
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567284; WorldInfo[1].LevelsInfo[j++].Name = "Go Wheel! Go!";						
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567294; WorldInfo[1].LevelsInfo[j++].Name = "Little Dragon Mountain";					
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567304; WorldInfo[1].LevelsInfo[j++].Name = "Castle of Darkness";							
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567314; WorldInfo[1].LevelsInfo[j++].Name = "Ladies and Gentlemen...";			
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567324; WorldInfo[1].LevelsInfo[j++].Name = "Bouncy Castle";						
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567334; WorldInfo[1].LevelsInfo[j++].Name = "Magic Hut";								
		WorldInfo[1].LevelsInfo[j].OpenFeintLeaderBoardId = 567354; WorldInfo[1].LevelsInfo[j++].Name = "Witch Cave";						
				
		DefaultPar();
		DefaultTime();
		DefaultTutorials();
	}
	
	/// <summary>
	/// Par per level, indexed by world then level. A campaign's par total is the sum over its five
	/// levels, e.g. 23 for Mutant Jungle Beginner (3 + 5 + 5 + 5 + 5).
	/// </summary>
	[ContextMenu("Set default par")]
	void DefaultPar()
	{
		// An empty WorldInfo is rebuilt first; DefaultLevelInfo calls this method again after
		// filling the table.
		if(WorldInfo.Length < 1)
			DefaultLevelInfo();
		
		// MutantJungle		
		WorldInfo[0].LevelsInfo[0].Par = 3; WorldInfo[0].LevelsInfo[1].Par = 5; WorldInfo[0].LevelsInfo[2].Par = 4;
		WorldInfo[0].LevelsInfo[3].Par = 3;	WorldInfo[0].LevelsInfo[4].Par = 5;	WorldInfo[0].LevelsInfo[5].Par = 5;
		WorldInfo[0].LevelsInfo[6].Par = 5;	WorldInfo[0].LevelsInfo[7].Par = 5;	WorldInfo[0].LevelsInfo[8].Par = 5;
		WorldInfo[0].LevelsInfo[9].Par = 7;							
		
		// UnFair		
		WorldInfo[1].LevelsInfo[0].Par = 3; WorldInfo[1].LevelsInfo[1].Par = 4; WorldInfo[1].LevelsInfo[2].Par = 3;
		WorldInfo[1].LevelsInfo[3].Par = 3;	WorldInfo[1].LevelsInfo[4].Par = 5;	WorldInfo[1].LevelsInfo[5].Par = 5;
		WorldInfo[1].LevelsInfo[6].Par = 5;	WorldInfo[1].LevelsInfo[7].Par = 3;	WorldInfo[1].LevelsInfo[8].Par = 6;
		WorldInfo[1].LevelsInfo[9].Par = 4;		
	}
	
	/// <summary>
	/// Time-attack limits in seconds per level; Update ends the level once mLevelTime reaches the
	/// limit plus mTimeAttackTimeBonus.
	/// </summary>
	[ContextMenu("Set default time")]
	void DefaultTime()
	{
		if(WorldInfo.Length < 1)
			DefaultLevelInfo();
		
		// MutantJungle
		WorldInfo[0].LevelsInfo[0].TimeAttack_Time = 20.0f; WorldInfo[0].LevelsInfo[1].TimeAttack_Time = 35.0f; WorldInfo[0].LevelsInfo[2].TimeAttack_Time = 35.0f;
		WorldInfo[0].LevelsInfo[3].TimeAttack_Time = 20.0f;	WorldInfo[0].LevelsInfo[4].TimeAttack_Time = 42.0f;	WorldInfo[0].LevelsInfo[5].TimeAttack_Time = 40.0f;
		WorldInfo[0].LevelsInfo[6].TimeAttack_Time = 21.0f;	WorldInfo[0].LevelsInfo[7].TimeAttack_Time = 50.0f;	WorldInfo[0].LevelsInfo[8].TimeAttack_Time = 55.0f;
		WorldInfo[0].LevelsInfo[9].TimeAttack_Time = 45.0f;	
		
		// UnFair
		WorldInfo[1].LevelsInfo[0].TimeAttack_Time = 20.0f; WorldInfo[1].LevelsInfo[1].TimeAttack_Time = 35.0f; WorldInfo[1].LevelsInfo[2].TimeAttack_Time = 25.0f;
		WorldInfo[1].LevelsInfo[3].TimeAttack_Time = 28.0f;	WorldInfo[1].LevelsInfo[4].TimeAttack_Time = 40.0f;	WorldInfo[1].LevelsInfo[5].TimeAttack_Time = 30.0f;
		WorldInfo[1].LevelsInfo[6].TimeAttack_Time = 35.0f;	WorldInfo[1].LevelsInfo[7].TimeAttack_Time = 30.0f;	WorldInfo[1].LevelsInfo[8].TimeAttack_Time = 30.0f;
		WorldInfo[1].LevelsInfo[9].TimeAttack_Time = 32.0f;		
	}
	
	/// <summary>
	/// -1 is the same value a new LevelData starts with for InitTutorialId.
	/// </summary>
	[ContextMenu("Set default tutorials")]
	void DefaultTutorials()
	{
		WorldInfo[0].LevelsInfo[0].InitTutorialId = -1;
		
		WorldInfo[0].LevelsInfo[3].InitTutorialId = -1;
	}

	/// <summary>
	/// Returns the live array, so callers that write into its entries change the stored table; it
	/// indexes WorldInfo by mWorld, so a world must be chosen first.
	/// </summary>
	public LevelData[] GetLevelsForActualWorld()
	{
		if(mWorld >= World.Size)
			Debug.LogError("Not world selected");

		return WorldInfo[(int)mWorld].LevelsInfo;
	}
	
	/// <summary>
	/// Marks the level played in the current run as well as selecting it.
	/// </summary>
	public void SetLevel(int level)
	{
		if(level < 0 || level >= this.GetLevelsForActualWorld().Length)
			Debug.LogError("Error when setting level " + level);
		
		this.GetLevelsForActualWorld()[level].PlayedForThisTime = true;
		
		mLevel = level;
	}
	
	public int GetLevel()
	{
		return mLevel;
	}
	
	/// <summary>
	/// Stores the score as this run's result and, if it beats BestScore, records it, saves
	/// everything and sets IsHighScore. Example: with BestScore 1200, a score of 1500 is saved and
	/// 1200 is not. The score goes to Kongregate whether or not it is a record.
	/// </summary>
	public void SetScoreForLevel(int worldLevel, int score)
	{
		mIsHighScore = false;
		
		LevelData ld = this.GetLevelsForActualWorld()[worldLevel];
		ld.ScoreDoneThisTime = score;
		
		if(ld.BestScore < score)
		{
            // High score!
			ld.BestScore = score;
			SaveManagerDataToSavegame();
			mIsHighScore = true;

            Debug.Log("High score!");			
		}
		
		// If we are connected to kongregate
		if(Kongregate.isConnected && !Kongregate.isGuest)
		{
			Debug.Log("High score sent to Kongregate to LeaderBoard with Id " + ld.OpenFeintLeaderBoardId + " from user: " + Kongregate.username );
			Kongregate.SubmitStat(ld.OpenFeintLeaderBoardId.ToString(), score);
		}
	}
	
	public void UnlockLevel(int worldLevel)
	{		
		LevelData ld = this.GetLevelsForActualWorld()[worldLevel];
	}
	
	/// <summary>
	/// Scores a finished campaign run. levelShots and levelTimes are indexed by position in the
	/// campaign, and each level's par comes from GetParForLevel after mapping that position to a
	/// world level. A lower total over par, or an equal one with less time, replaces the campaign's
	/// bests.
	/// </summary>
	public void SetScoreForCampaign(int[] levelShots, float[] levelTimes)
	{
		mIsHighScore = false;
		
		Debug.Log("Setting score for campaign");
		// This func get a list of scores (shots for campaign) and times for manage.
		// Take care we must divide campaigns			
		
		int parTotal = 0;
		int totalScore = 0;
		float totalTime = 0.0f;
		
		// One entry per campaign level, each shots minus that level's par; zero or less means the
		// level was finished at or under par. Example: shots 4, 5, 5, 6, 5 on Mutant Jungle
		// Beginner give 1, 0, 0, 1, 0.
		int[] levelPars = new int[mCampaign.BestLevelPar.Length];
		
		for(int i=0; i<levelShots.Length; ++i)
		{							
			parTotal += this.GetParForLevel(this.GetWorldLevelInActualCampaign(i));			
			totalScore += levelShots[i];
			totalTime += levelTimes[i];
		
			levelPars[i] = levelShots[i] - this.GetParForLevel(this.GetWorldLevelInActualCampaign(i));
			
			// Unlock next level if we WIN
			if(levelPars[i] <= 0)
				this.UnlockLevel(this.GetWorldLevelInActualCampaign(i));
		}
		
		// Turns the raw shot total into strokes over par: 25 shots against a par total of 23 gives
		// 2. The debug line adds parTotal back to print the raw sum.
		totalScore -= parTotal;		
		Debug.Log("ParSum: " + parTotal + " Sum: " + (totalScore + parTotal) + " Par: " + totalScore);
		
		
		// We must to check if the campaign can change
		if(totalScore < mCampaign.BestPar || 
			(totalScore == mCampaign.BestPar && totalTime < mCampaign.BestTime))
		{
			// Set score info
			mIsHighScore = true;
			
            // BestPar starts at 200, so the first finished run always counts as a record.
            Debug.Log("High score!");						
            mCampaign.BestPar = totalScore;
            mCampaign.BestTime = totalTime;

            Debug.Log("Campaign data: ");
            Debug.Log("Name: " + mCampaign.Name + " Par: " + mCampaign.BestPar + " Time: " + mCampaign.BestTime);
            Debug.Log("Levels: " + levelShots);
            Debug.Log("Times: " + levelTimes);
			
			// Copies the per-level results of the record run; the bound is BestLevelPar's length,
			// five, matching the campaign's level count.
			for(int i=0; i<mCampaign.BestLevelPar.Length; ++i)
			{
				mCampaign.BestLevelPar[i] = levelPars[i];
				mCampaign.BestLevelTime[i] = levelTimes[i];
			}		
		}
		
		// Set achievment for closing this campaign
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		// Receives the per-level results whether or not a record was set.
		am.OnFinishCampaign(mCampaign, levelPars);

		string str = string.Format("Par: {0} Time: {1}", totalScore, totalTime.ToString("0.00"));
		Debug.Log("Sending score: " + str);
		
		// Send total data from campaign
		if(Kongregate.isConnected && !Kongregate.isGuest)
		{	
			// Packs par and time into one integer where fewer strokes dominate: 50 minus strokes
			// over par fills the ten-thousands and above, and ten thousand divided by the total
			// seconds fills the rest. Example: 2 over par in 100 seconds gives 48 * 10000 + 100 =
			// 480100.
			int score = (50-totalScore) * 10000 + (int) ((1/totalTime)*10000);
			Debug.Log("High score (" + score + ") [" + str + "] sent to Kongregate LeaderBoard with id " + mCampaign.OFLeaderBoardId);
			Kongregate.SubmitStat(mCampaign.OFLeaderBoardId.ToString(), score);				
			Kongregate.SubmitStat(mCampaign.FinishedCampaignStatName, 1);
			// The best-par stat is sent as 50 minus strokes over par, so a higher value is better,
			// as with the packed score.
			Kongregate.SubmitStat(mCampaign.BestParStatName, 50 - totalScore);
		}
		
		// Save data
		SaveManagerDataToSavegame();		
	}
	
	/// <summary>
	/// Scores a finished time-attack run from per-level times: their sum replaces
	/// TimeAttack_BestTime when none is stored (0 or below) or the sum is smaller. Example: times
	/// 18, 30, 20, 40 and 44 sum to 152, which beats a stored 160.
	/// </summary>
	public void SetScoreForTimeAttack(float[] levelTimes)
	{		
		mIsHighScore = false;
		Debug.Log("Setting score for time attack");
		// This func get a list of scores (shots for campaign) and times for manage.
		// Take care we must divide campaigns			
		
		float totalTime = 0.0f;
		for(int i=0; i<levelTimes.Length; ++i)			
			totalTime += levelTimes[i];
				
		// We must to check if the campaign can change
		if(mCampaign.TimeAttack_BestTime <= 0.0f || totalTime < mCampaign.TimeAttack_BestTime)
		{
			// Set score info
			mIsHighScore = true;
			
            Debug.Log("High score!");						
            mCampaign.TimeAttack_BestTime = totalTime;

            Debug.Log("Campaign data: ");
            Debug.Log("Name: " + mCampaign.Name + " Time: " + mCampaign.BestTime);
            Debug.Log("Times: " + levelTimes);
			
			// Loops to BestLevelPar's length, the same five entries as TimeAttack_BestLevelTime
			// and levelTimes.
			for(int i=0; i<mCampaign.BestLevelPar.Length; ++i)			
				mCampaign.TimeAttack_BestLevelTime[i] = levelTimes[i];			
		}
		
		// Set achievment for closing this campaign
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		am.OnFinishTimeAttack(mCampaign);
		
		// Send total data from campaign
		if(Kongregate.isConnected && !Kongregate.isGuest)
		{	
			// Sent as whole milliseconds, e.g. 152.3 seconds becomes 152300, so a lower value is a
			// faster run.
			int score = (int) (totalTime * 1000);
			Debug.Log("TimeAttack High score [" + score + "] sent to Kongregate LeaderBoard with id " + mCampaign.OFLeaderBoardId);
			Kongregate.SubmitStat(mCampaign.OFTimeAttackLeaderBoard.ToString(), score);				
			Kongregate.SubmitStat(mCampaign.FinishTimeAttackStatName, 1);
		}
		
		// Save data
		SaveManagerDataToSavegame();		
	}
	
	/// <summary>
	/// Copies, in array order, the campaigns whose WorldFrom is the current world; for UnFair with
	/// the default campaigns the result holds Campaigns[2] and Campaigns[3].
	/// </summary>
	public Campaign[] GetCampaignsForActualWorld()
	{
		if(mWorld >= World.Size)
			Debug.LogError("Not world selected");

		Campaign[] cs;

		System.Collections.ArrayList arrWorld = new System.Collections.ArrayList();
		for(int i=0; i<Campaigns.Length; ++i)
		{
			if(Campaigns[i].WorldFrom == mWorld)
				arrWorld.Add(Campaigns[i]);
		}
		
		cs = new Campaign[arrWorld.Count];
		for(int i=0; i<arrWorld.Count; ++i)
			cs[i] = arrWorld[i] as Campaign;

		return cs;
	}
	
	/// <summary>
	/// Starts a run: clears the time bonus, switches mWorld to the campaign's world, resets the
	/// per-run fields of its levels and queues the first level through LoadLevel. The reset goes
	/// through world level indexes, e.g. Levels[2] = 6 resets LevelsInfo[6].
	/// </summary>
	public void SetCampaignToPlay(Campaign c)
	{
		mTimeAttackTimeBonus = 0.0f;
		mCampaign = c; // This is the campaign object

		SetWorld(mCampaign.WorldFrom);
		
		// Set data for levels to 0		
		LevelData[] lds = this.GetLevelsForActualWorld(); // Get the world levels (without campaign 'conversions')
						
		for(int i=0; i<mCampaign.Levels.Length; ++i)
		{
			// Reset to initial values for this time
			lds[mCampaign.Levels[i]].TimeDoneForThisTime = 0.0f;
			lds[mCampaign.Levels[i]].ShotsDoneForThisTime = 0;			
			lds[mCampaign.Levels[i]].PlayedForThisTime = false;
			lds[mCampaign.Levels[i]].UnlockedThisCampaign = false;
		}

		// Load first level
		mActualLevelInCampaign = 0;
		this.LoadLevel(lds[mCampaign.Levels[0]].SceneNumber, lds[mCampaign.Levels[0]].LevelNumberInWorld);
	}	
	
	public Campaign GetActualCampaign()
	{
		return mCampaign;
	}	
	
	/// <summary>
	/// Without a campaign this returns 5, the campaign length, so callers still get a level count.
	/// </summary>
	public int GetLevelsForActualCampaign()
	{
		if(mCampaign != null)
			return mCampaign.Levels.Length;
		
		Debug.Log("TODO: Make Hole-1 WORKS");
		return 5;
	}
	
	/// <summary>
	/// Maps a campaign position to a world level index, e.g. position 2 of Mutant Jungle Advanced
	/// gives 7; without a campaign the position comes back unchanged.
	/// </summary>
	public int GetWorldLevelInActualCampaign(int campaignLevel)
	{		
		if(mCampaign != null)
			return mCampaign.Levels[campaignLevel];
		
		Debug.Log("TODO: Make Hole-1 WORKS");
		return campaignLevel;
	}
	
	/// <summary>
	/// Takes a world level index, not a campaign position.
	/// </summary>
	public bool IsLevelCampaignPlayedYet(int worldLevel)
	{		
		return GetLevelsForActualWorld()[worldLevel].PlayedForThisTime;		
	}
	
	public void SetGameMode(TypeOfGame t)
	{
		mType = t;
		Debug.Log("Setting game mode: " + mType);
	}
	
	public TypeOfGame GetGameMode()
	{
		return mType;
	}
	
	public void SetWorld(World world)
	{
        mWorld = world;
	}

	/// <summary>
	/// Steps back with wrap-around: MutantJungle goes to UnFair, any other world to the value below
	/// it.
	/// </summary>
	public void SetPriorWorld()
	{
		mWorld = (mWorld == World.MutantJungle) ? (World.UnFair) : (mWorld - 1);
	}
	
	/// <summary>
	/// Steps forward modulo World.Size: UnFair (1) becomes (1 + 1) % 2 = 0, MutantJungle, and
	/// Unselected (3) also gives (3 + 1) % 2 = 0.
	/// </summary>
	public void SetNextWorld()
	{		
		int world = (int)mWorld;
		mWorld = (World)((world + 1) % (int)World.Size);
	}
	
	public World GetWorld()
	{
		return mWorld;
	}
	
	/// <summary>
	/// Saved at once so the choice survives restarts; LoadManagerDataFromSavegame reads it back.
	/// </summary>
	public void SelectPlayer(PlayerCharacter character)
	{
		mCharacter = character;
		PlayerPrefs.SetInt("LastCharacter", (int)mCharacter);

	}
	
	public PlayerCharacter GetSelectedPlayer()
	{
		return mCharacter;
	}
	
	/// <summary>
	/// If the menu scene is already loaded the state changes directly. Otherwise loading it leads
	/// to OnLevelWasLoaded, which builds the main menu through LoadMenus because mShowCampaignScore
	/// has just been cleared.
	/// </summary>
	public void GoToMainMenu()
	{
		mShowCampaignScore = false;
		if(Application.loadedLevel == IndexForMainMenuScene)
			this.ChangeMenuState(MenuState.Main);
		else
			Application.LoadLevel(IndexForMainMenuScene);
	}	
	
	public void GoToLanguageSelection()
	{
		this.ChangeMenuState(MenuState.LanguageSelection);
	}
	
	public void GoToPlayerSelection()
	{
		this.ChangeMenuState(MenuState.PlayerSelection);
	}
	
	public void GoToGameModeSelection()
	{
		this.ChangeMenuState(MenuState.GameModeSelection);
	}
	
	/// <summary>
	/// Always resets the world to MutantJungle, then routes by mode: individual holes go to level
	/// selection and both campaign modes to campaign selection, unless GoToHighScores set the flag,
	/// in which case the score view opens.
	/// </summary>
	public void GoToWorldSelection()
	{
		SetWorld(World.MutantJungle);
		
		if(mWatchHighScore)
			this.ChangeMenuState(MenuState.ScoreView); // Me voy a mirar puntuaciones
		else
		{
			switch(mType)
			{
			case TypeOfGame.HoleIndividual:
				GoToLevelSelection();
				break;
			case TypeOfGame.Campaign:				
				GoToCampaignSelection();
				break;
			case TypeOfGame.TimeAttack:
				GoToCampaignSelection();
				break;
			default:
				break;
			}
		}
	}
	
	public void GoToLevelSelection()
	{
		this.ChangeMenuState(MenuState.LevelSelection);
	}
	
	public void GoToCampaignSelection()
	{	
		this.ChangeMenuState(MenuState.CampaignSelection);
	}
	
	/// <summary>
	/// The flag set here sends the next GoToWorldSelection call to the score view; building the
	/// main menu clears it.
	/// </summary>
	public void GoToHighScores()
	{
		mWatchHighScore = true;
		GoToGameModeSelection();
	}
	
	public void GoToCreditsScreen()
	{
		this.ChangeMenuState(MenuState.Credits);	
	}
	
	public void GoToDevelopersMenu()
	{
		this.ChangeMenuState(MenuState.Developers);
	}
	
	public void RateApp()
	{
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		am.ApplicationHasBeenRated();
		
		// Final version
		Application.OpenURL("itms://itunes.apple.com/app/a-mad-journey-minigolf/idYOUR_APP_ID?mt=8");
	}
	
#endregion	

#region FOR GOES TO MENU
	
	/// <summary>
	/// Unity calls this after each scene load, and since this object survives loads it runs for
	/// every scene. In the menu scene it builds the main menu, or the campaign score view when a
	/// run has just ended; in other scenes it finds the ball and player by tag when the stored
	/// references are null.
	/// </summary>
	public void OnLevelWasLoaded()
	{
		Debug.Log("Level loaded");
        
		if(Application.loadedLevel == IndexForMainMenuScene)
		{			
			if(!mShowCampaignScore)
            {
                Debug.Log("Loading menus");
 				LoadMenus();
            }
            else
            {
                Debug.Log("Campaign score");
                this.ChangeMenuState(MenuState.CampaignScoreView);
            }
		}
		else
		{
			if(Ball == null)
				Ball = GameObject.FindWithTag("BolaGolf");
				
			if(Prota == null)
				Prota = GameObject.FindWithTag("Player");
		}
	}
	
	/// <summary>
	/// Draws the loading texture on each GUI pass while the state is LevelLoading, which Update
	/// keeps for TicksForShowLoadScreen frames before loading.
	/// </summary>
	public void OnGUI()
	{
		if(mMenuState == MenuState.LevelLoading)
		{			
			Rect screen = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(screen, LoadingScreen);
		}
	}
	
	// Called when level entrances...
	public void OnInitLevel(int level, World world)
	{
		// Resets the level counters; the timer stays stopped until SetTimeMeassure(true).
		mLevelTime = 0.0f;
		mShots = 0;
		mTimeIsPassing = false;
		mIsHighScore = false;
		
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		am.OnBeginLevel(level, world);
	}
	
	/// <summary>
	/// Marks the ball as simulating, which holds off the time-attack timeout in Update until the
	/// shot ends.
	/// </summary>
	public void OnBeginShot()
	{
		// Simulation starting...
		SetSimulationState(true);			
		
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		am.OnBeginShot();
	}
	
	/// <summary>
	/// Returns true when the shot limit is reached outside time attack: with mShotsForLosing 6 and
	/// 6 shots taken, mShots becomes 7 and LevelStates on the LevelScripts object is told. A limit
	/// of 0 or less turns the check off.
	/// </summary>
	public bool OnEndShot()
	{
		int shots = GetShots();
		int maxShots = GetShotsForLosing();
		
		// Check for level ends... 
		if(maxShots > 0 && shots >= maxShots && mType != TypeOfGame.TimeAttack)
		{			
			mShots++;

			// Check shots...
			GameObject ls = GameObject.Find("LevelScripts");
			LevelStates script = ls.GetComponent(typeof(LevelStates)) as LevelStates;
			script.OnReachMaxShots();

			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Passes the final shot count and level time to AchievementsManager.
	/// </summary>
	public void OnEndLevel()
	{
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		am.OnEndLevel(mShots, mLevelTime);
	}
	
	public void OnOFHighScore(bool success)
	{
		Debug.Log("OF has upload the data [" + success.ToString() + "]");
	}
	
	/// <summary>
	/// Runs its body once per install, guarded by the ScoresUploadedToNewLeaderboards flag in
	/// PlayerPrefs. It logs the bests of the first two campaigns that have a record (BestPar not
	/// 200) and forwards the user id to AchievementsManager.
	/// </summary>
	public void OnOFUserLoggedIn(string userID)
	{
		bool done = PlayerPrefs.GetInt("ScoresUploadedToNewLeaderboards") == 1;
		if(!done)
		{
			Debug.Log("OF User... Sending scores");
			
			for(int i=0; i<2; ++i)
			{
				if(Campaigns[i].BestPar != 200)
				{	
					int par = Campaigns[i].BestPar;
					float time = Campaigns[i].BestTime;
					string str = string.Format("Par: {0} Time: {1}", par, time.ToString("0.00"));
					Debug.Log("Sending score: " + str);
				}
			}
			
			AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
			am.OnOFUserLoggedIn(userID);
			
			PlayerPrefs.SetInt("ScoresUploadedToNewLeaderboards", 1);
		}
	}
	
    /// <summary>
    /// Only records the scene index and world level and enters LevelLoading; Update performs the
    /// actual Application.LoadLevel a few frames later.
    /// </summary>
    public void LoadLevel(int SceneNumber, int level)
    {   	
		mLevelToLoad = SceneNumber;
		mLevel = level;		
		Debug.Log("Loading level " + mLevel);
			
		ChangeMenuState(MenuState.LevelLoading);		
	}
	
	/// <summary>
	/// Advances a campaign or time-attack run. After the last level it gathers each position's
	/// shots and times, scores them and reloads the menu scene with mShowCampaignScore set;
	/// otherwise it queues the next level's scene. Returns false for individual holes, leaving the
	/// caller to handle them.
	/// </summary>
	public bool LoadNextLevel()
	{			
		if(mType == TypeOfGame.Campaign || mType == TypeOfGame.TimeAttack)
		{				
			// Load next level...
			++mActualLevelInCampaign;
			
			// Check if campaign ends...
			if(mActualLevelInCampaign == mCampaign.Levels.Length)
			{				
				// Set score if needed
				if(mType == TypeOfGame.Campaign)
				{
					int[] levelShots = new int[mCampaign.Levels.Length];				
					float[] levelTimes = new float[mCampaign.Levels.Length];
					
					for(int i=0; i<levelShots.Length; ++i)
					{
						levelShots[i] = this.GetShotsForLevel(this.GetWorldLevelInActualCampaign(i));
						levelTimes[i] = this.GetTimeForLevel(this.GetWorldLevelInActualCampaign(i));
					}
					
					
					// Check if the campaign ends to save the data!
					SetScoreForCampaign(levelShots, levelTimes);
				}
				else if(mType == TypeOfGame.TimeAttack)
				{
					float[] levelTimes = new float[mCampaign.Levels.Length];					
					for(int i=0; i<levelTimes.Length; ++i)					
						levelTimes[i] = this.GetTimeForLevel(this.GetWorldLevelInActualCampaign(i));
					
					SetScoreForTimeAttack(levelTimes);
				}
				
				// Resetting the position lets the next run start from its first level, and the
				// flag makes OnLevelWasLoaded show the campaign score.
				mActualLevelInCampaign = 0;
                mShowCampaignScore = true;
				Application.LoadLevel(IndexForMainMenuScene);
				
				return true;
			}		
			
			// Actualize scene number...
			LevelData[] lds = WorldInfo[(int)mWorld].LevelsInfo;
			mLevelToLoad = lds[mCampaign.Levels[mActualLevelInCampaign]].SceneNumber;
			// We must set here the level...
			mLevel = lds[mCampaign.Levels[mActualLevelInCampaign]].LevelNumberInWorld;
			
			// Now, we must set again the load level...
			ChangeMenuState(MenuState.LevelLoading);
				
			return true;
		}
		
		return false;			
	}
	
	
#endregion

#region SINGLETON_DEFINITION
	
	/// <summary>
	/// DontDestroyOnLoad keeps this object, and the components on it, alive across every
	/// Application.LoadLevel call.
	/// </summary>
	public void Awake()
	{		
		DontDestroyOnLoad(this);
		Debug.Log("Awaking manager");		
		
		Application.targetFrameRate = 60;
    }
	
	public void Start()
	{
		// Texts and tutorials live on this same object; the saved data is read once, before any menu.
		mTexts = this.GetComponent(typeof(LanguageManager)) as LanguageManager;
		mTutorials = this.GetComponent(typeof(TutorialManager)) as TutorialManager;
		
		// Writes saved values into the entries of Campaigns and WorldInfo, so both must already be
		// filled.
		LoadManagerDataFromSavegame();
	}
	
#endregion
	
	/// <summary>
	/// Only two states do work each frame: LevelLoading waits and then loads the queued scene, and
	/// InGame advances the level timer and enforces the time-attack limit.
	/// </summary>
	public void Update()
	{
		switch(mMenuState)
		{
			case MenuState.LevelLoading:
				// Waits a number of frames so OnGUI can draw the loading texture before the
				// blocking LoadLevel; the count starts again for the next load.
				if(++mTicksWhileShowingLoadScreen >= TicksForShowLoadScreen &&					
					Application.CanStreamedLevelBeLoaded(mLevelToLoad))
				{
					mTicksWhileShowingLoadScreen = 0;
					Application.LoadLevel(mLevelToLoad);
				}
			break;
			// The timeout fires on every frame its condition holds, e.g. for a 20-second level
			// with a 5-second bonus, from 25 seconds on whenever the ball is at rest.
			case MenuState.InGame:
				if(!mPause)
				{
					if(mTimeIsPassing == true)
					{
						mLevelTime += Time.deltaTime;
						
						// Cuando acabe el nivel en timeAtack
						if(mType == TypeOfGame.TimeAttack && mLevelTime >= GetMaxTimeForActualLevelWithBonus() && mSimulation == false)
						{
							GameObject ls = GameObject.Find("LevelScripts");
							LevelStates script = ls.GetComponent(typeof(LevelStates)) as LevelStates;
							script.OnReachMaxTime();
						}
					}
				}
			break;	
		}
			
	}
	
	public void SetTimeMeassure(bool measureTime)
	{
		mTimeIsPassing = measureTime;
	}
	
	public bool ShouldTimeMeassure()
	{
		return mTimeIsPassing;
	}
	
	/// <summary>
	/// Needs a Ball and a main camera; it stores the ball's screen position and, if the camera has
	/// CameraControls, hands it the ball box.
	/// </summary>
	public void UpdateBallRect()
	{
		Vector3 screenBallPos = Camera.main.WorldToScreenPoint(Ball.transform.position);
		
		mCenter.x = screenBallPos.x;
		mCenter.y = screenBallPos.y;
		
		// Accedemos al script de la cámara para colocar un marco en la bola
		CameraControls c = Camera.main.GetComponent(typeof(CameraControls)) as CameraControls;
		if (c != null)
		{
			c.SetBallRect(GetBallRect());
		}
	}
	
	/// <summary>
	/// Box in screen coordinates (origin bottom-left) centred on the ball: a centre of (200, 150)
	/// with the default 50 by 50 size gives x 175, y 125.
	/// </summary>
	public Rect GetBallRect()
	{	
		// Actualize the ball rect
		float w = BallRectWidth / 2;
		float h = BallRectHeight / 2;	
		
		Rect r = new Rect(mCenter.x - w, mCenter.y - h, BallRectWidth, BallRectHeight);	
		
		return r;
	}
	
	/// <summary>
	/// Same box flipped to GUI coordinates, whose origin is top-left: with centre y 150, half
	/// height 25 and a 480-pixel screen, y becomes 480 - 175 = 305, the box's top edge.
	/// </summary>
	public Rect GetBallRectForDraw()
	{
		float w = BallRectWidth / 2;
		float h = BallRectHeight / 2;	
		
		Rect r = new Rect(mCenter.x - w, mCenter.y + h, BallRectWidth, BallRectHeight);		
		r.y = Screen.height - r.y;
		
		return r;
	}
	
	/// <summary>
	/// UpdateMenu has an empty body, so this only counts the stroke.
	/// </summary>
	public void AddShot()
	{
		mShots++;

		UpdateMenu();
		
	}
	
	public void SetShots(int shots)
	{
		mShots = shots;
		UpdateMenu();
	}
	
	public void UpdateMenu()
	{
	}
	
	public int GetShots()
	{
		return mShots;
	}
	
	public void SetShotsForLosing(int shots)
	{
		mShotsForLosing = shots;
	}
	
	public int GetShotsForLosing()
	{
		return mShotsForLosing;
	}
	
	public bool IsTimeAttack()
	{
		return mType == TypeOfGame.TimeAttack;
	}
	
	public float GetLevelTime()
	{
		return mLevelTime;
	}

    public void SetSimulationState(bool simulating)
    {
        mSimulation = simulating;
    }

	public bool IsSimulation()
	{
		return mSimulation;
	}

	/// <summary>
	/// Tears down the current menu by finding its GameObject by name, then stores the new state and
	/// builds its menu, naming the instance so a later call can find it. Asking for the current
	/// state does nothing, which keeps a menu from being built twice. The names given on creation
	/// must match the names searched on teardown.
	/// </summary>
	public void ChangeMenuState(MenuState state)
	{
		if(state == mMenuState)
			return;
		
		// Destroy actual state		
		switch(mMenuState)
		{
		case MenuState.Main:			
			GameObject mm = GameObject.Find("MainMenu");
			if(mm)
			{
				// Destroy takes effect later in the frame, so the object is deactivated first to
				// hide it at once.
				mm.active = false;
				Destroy(mm);
			}
			break;
		case MenuState.LanguageSelection:			
			GameObject lsm = GameObject.Find("LanguageSelection");
			if(lsm)
			{
				lsm.active = false;
				Destroy(lsm);
			}
		break;
		case MenuState.PlayerSelection:			
			GameObject ps = GameObject.Find("PlayerSelection");
			if(ps)
			{
				ps.active = false;
				Destroy(ps);
			}
			break;
		case MenuState.GameModeSelection:			
			GameObject gms = GameObject.Find("GameModeSelection");
			if(gms)
			{
				gms.active = false;
				Destroy(gms);
			}
			break;
		case MenuState.Credits:
			GameObject cr = GameObject.Find("Credits");
			if(cr)
			{
				cr.active = false;
				Destroy(cr);
			}
			break;
		case MenuState.Developers:
			GameObject dm = GameObject.Find("Developers");
			if(dm)
			{
				dm.active = false;
				Destroy(dm);
			}
			break;
		case MenuState.WorldSelection:			
			GameObject ms = GameObject.Find("WorldSelection");
			if(ms)
			{
				ms.active = false;
				Destroy(ms);
			}
			break;
		case MenuState.LevelSelection:			
			GameObject los = GameObject.Find("LevelSelection");
			if(los)
			{
				los.active = false;
				Destroy(los);
			}
			break;
		case MenuState.CampaignSelection:			
			GameObject cs = GameObject.Find("CampaignSelection");
			if(cs)
			{
				cs.active = false;
				Destroy(cs);
			}
			break;
		case MenuState.ScoreView:			
			GameObject sv = GameObject.Find("ScoreView");
			if(sv)
			{
				sv.active = false;
				Destroy(sv);
			}
			break;
        // Searches for the same name as ScoreView because both states instantiate ScoreViewObject
        // under that name.
        case MenuState.CampaignScoreView:
            GameObject svc = GameObject.Find("ScoreView");
            if (svc)
            {
                svc.active = false;
                Destroy(svc);
            }
            break;
		// No menu object belongs to LevelLoading; OnGUI draws the loading screen.
		case MenuState.LevelLoading:
			break;
		}
		
		mMenuState = state;
		
		switch(state)
		{
		case MenuState.Main:
			if(this.MainMenu)
			{				
				// Music restarts only if the Music object exists and is silent, so returning to
				// the main menu leaves a playing track alone.
				GameObject music = GameObject.Find("Music");
				
				Object mainMenu = Instantiate(this.MainMenu, Vector3.zero, Quaternion.identity);	
				mainMenu.name = "MainMenu";	
				
				if (music && !music.audio.isPlaying)
					music.SendMessage("PlayMusic", MenuMusic);
				
				mWatchHighScore = false;
			}
			break;
		
		case MenuState.LanguageSelection:
			Object language = Instantiate(this.LanguageSelection);
			language.name = "LanguageSelection";
			break;
		
		case MenuState.PlayerSelection:
			Object players = Instantiate(this.PlayerSelection);
			players.name = "PlayerSelection";
			break;
		
		case MenuState.GameModeSelection:
			Object gameModes = Instantiate(this.GameModeSelection, Vector3.zero, Quaternion.identity);	
			gameModes.name = "GameModeSelection";
			break;
		
		case MenuState.Credits:
			Object credits = Instantiate(CreditsScreen, Vector3.zero, Quaternion.identity);	
			credits.name = "Credits";
			break;
		
		case MenuState.Developers:
			Object developers = Instantiate(this.DevelopersMenu, Vector3.zero, Quaternion.identity);	
			developers.name = "Developers";
			break;
		
		case MenuState.WorldSelection:
			Object worlds = Instantiate(this.WorldSelection, Vector3.zero, Quaternion.identity);	
			worlds.name = "WorldSelection";
			break;
		
		case MenuState.LevelSelection:
			Object levels = Instantiate(this.LevelSelection, Vector3.zero, Quaternion.identity);	
			levels.name = "LevelSelection";
			break;
		
		case MenuState.CampaignSelection:
			Object campaigns = Instantiate(this.CampaignSelection, Vector3.zero, Quaternion.identity);	
			campaigns.name = "CampaignSelection";
			break;
		
		case MenuState.ScoreView:
			Object scores = Instantiate(ScoreViewObject, Vector3.zero, Quaternion.identity);	
			scores.name = "ScoreView";
			break;

        // Cast to GameObject so its ScoreView component can be put into campaign-finish mode.
        case MenuState.CampaignScoreView:
            GameObject cScores = (GameObject)Instantiate(ScoreViewObject, Vector3.zero, Quaternion.identity);
            cScores.name = "ScoreView";

            ScoreView sv = cScores.GetComponent(typeof(ScoreView)) as ScoreView;
            sv.SetScoreMode(ScoreView.ScoreMode.CampaignFinish);
			break;
			
		case MenuState.LevelLoading:	
			Debug.Log("Loading scene: " + mLevelToLoad + " which is Level number " + (mLevel + 1) + " from " + mWorld);
			break;
		case MenuState.InGame:
			Debug.Log("MenuState inGame");
			break;
		}
	}
	
	/// <summary>
	/// Out-of-range indexes are ignored here, while the matching getters log a warning and return
	/// 0; both work on the current world's table.
	/// </summary>
	public void SetParForLevel(int worldLevel, int par)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
			return;
		
		WorldInfo[(int)mWorld].LevelsInfo[worldLevel].Par = par;
	}
	
	public int GetParForLevel(int worldLevel)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
		{
			Debug.LogWarning("Trying to get par for level out of bounds (" + worldLevel + ")");
			return 0;
		}
		
		return WorldInfo[(int)mWorld].LevelsInfo[worldLevel].Par;
	}
	
	/// <summary>
	/// A level index of -1 means no level, giving a par of 0.
	/// </summary>
	public int GetParForActualLevel()
	{
		if(mLevel == -1)
			return 0;
		else
			return GetParForLevel(mLevel);
	}

	public void SetMaxTimeForLevel(int worldLevel, float maxTime)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
			return;
		
		WorldInfo[(int)mWorld].LevelsInfo[worldLevel].TimeAttack_Time = maxTime;
	}
	
	public float GetMaxTimeForLevel(int worldLevel)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
		{
			Debug.LogWarning("Trying to get par for level out of bounds (" + worldLevel + ")");
			return 0;
		}
		
		return WorldInfo[(int)mWorld].LevelsInfo[worldLevel].TimeAttack_Time;
	}
	
	public float GetMaxTimeForActualLevel()
	{
		if(mLevel == -1)
			return 0.0f;
		else
			return GetMaxTimeForLevel(mLevel);
	}

	/// <summary>
	/// The limit Update compares with mLevelTime, e.g. 35 seconds plus a 5-second bonus gives 40.
	/// </summary>
	public float GetMaxTimeForActualLevelWithBonus()
	{
		return GetMaxTimeForActualLevel() + mTimeAttackTimeBonus;
	}

	public void SetTimeAttackBonus(float timeBonus)
	{
		mTimeAttackTimeBonus = timeBonus;
	}
	
	public float GetTimeAttackBonus()
	{
		return mTimeAttackTimeBonus;
	}

	/// <summary>
	/// Stores the per-run value in LevelData, which LoadNextLevel reads at the end of a campaign.
	/// </summary>
	public void SetShotsForLevel(int worldLevel, int shots)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
			return;
		
		WorldInfo[(int)mWorld].LevelsInfo[worldLevel].ShotsDoneForThisTime = shots;
	}
	
	public int GetShotsForLevel(int worldLevel)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
		{
			Debug.LogWarning("Trying to get par for level out of bounds (" + worldLevel + ")");
			return 0;
		}
		
		return WorldInfo[(int)mWorld].LevelsInfo[worldLevel].ShotsDoneForThisTime;
	}
	
	/// <summary>
	/// Counter for the level being played, unlike GetShotsForLevel, which reads the stored per-run
	/// value.
	/// </summary>
	public int GetShotsForActualLevel()
	{		
		return mShots;
	}
	
	public void SetTimeForLevel(int worldLevel, float t)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
			return;
		
		WorldInfo[(int)mWorld].LevelsInfo[worldLevel].TimeDoneForThisTime = t;
	}
	
	public float GetTimeForLevel(int worldLevel)
	{
		if(worldLevel < 0 || worldLevel >= WorldInfo[(int)mWorld].LevelsInfo.Length)
		{
			Debug.LogWarning("Trying to get par for level out of bounds (" + worldLevel + ")");
			return 0;
		}
		
		return WorldInfo[(int)mWorld].LevelsInfo[worldLevel].TimeDoneForThisTime;
	}
	
	public float GetTimeForActualLevel()
	{
		return mLevelTime;
	}
	
	/// <summary>
	/// Only entering the game is handled; false leaves the state unchanged.
	/// </summary>
	public void SetInGame(bool inGame)
	{
		if(inGame)
		{
			ChangeMenuState(MenuState.InGame);
		}
	}
	
	public void SetPause(bool pauseMode)
	{
		SetPause(pauseMode, false);		
	}
	
	/// <summary>
	/// With restartLevel false, OnPause with the new flag goes to every GameObject
	/// FindObjectsOfTypeAll returns, skipping those without a handler; a restart changes only the
	/// flags. mInputPause is set to match mPause either way.
	/// </summary>
	public void SetPause(bool pauseMode, bool restartLevel)
	{
		mPause = pauseMode;		
	
		if(!restartLevel)
		{
			foreach (Object obj in FindObjectsOfTypeAll(typeof(GameObject)))
			{						
				GameObject o = obj as GameObject;
				o.SendMessage("OnPause", pauseMode, SendMessageOptions.DontRequireReceiver);
			}
		}
		// ???? I have to reset input if we are not in the game...
		mInputPause = mPause;
	}
	
	public void SetInputPause(bool pauseMode)
	{
		mInputPause = pauseMode;
	}
	
	public bool GetInputPause()
	{
		return mInputPause;
	}
	
	public bool GetPause()
	{
		return mPause;
	}
	
	/// <summary>
	/// Builds the main menu and, only the first time per session, zeroes mLevelShots.
	/// </summary>
	private void LoadMenus()
	{		
		// Cargamos el menú inticial
		ChangeMenuState(MenuState.Main);
		
		if(mFirstTimeLoadMenus)
		{
			for(int i=0; i<mLevelShots.Length; ++i)
				mLevelShots[i] = 0;
			
			mFirstTimeLoadMenus = false;
		}
	}
	
	/// <summary>
	/// Writes every level's best score, best time and tutorial flag, then every campaign's totals
	/// and per-level bests, then the options, to PlayerPrefs. Level keys append the level Name and
	/// campaign total keys the campaign Name, but per-level campaign keys use the array index, e.g.
	/// Campaign1LevelsPar3 for campaign 1, level 3.
	/// </summary>
	public void SaveManagerDataToSavegame()
	{				
		Debug.Log("Saving data");		
		for(int i=0; i<(int)World.Size; ++i)
		{
			for(int j=0; j<WorldInfo[i].LevelsInfo.Length; ++j)
			{
				PlayerPrefs.SetInt("MarkForLevel" + WorldInfo[i].LevelsInfo[j].Name, WorldInfo[i].LevelsInfo[j].BestScore);
				PlayerPrefs.SetFloat("TimeForLevel" + WorldInfo[i].LevelsInfo[j].Name, WorldInfo[i].LevelsInfo[j].BestTime);
				
				PlayerPrefs.SetInt("TutorialShowed" + WorldInfo[i].LevelsInfo[j].Name, WorldInfo[i].LevelsInfo[j].TutorialShowed ? 1 : 0);
			}
		}
		
		// Guardar campañas!!
		Debug.Log("Saving campaign data");
		for(int i=0; i<this.Campaigns.Length; ++i)
		{
			PlayerPrefs.SetInt("CampaignPar" + Campaigns[i].Name, Campaigns[i].BestPar);
			PlayerPrefs.SetFloat("CampaignTime" + Campaigns[i].Name, Campaigns[i].BestTime);
			
			PlayerPrefs.SetFloat("TimeAttack_CampaignTime" + Campaigns[i].Name, Campaigns[i].TimeAttack_BestTime);
			
			
			Debug.Log("Campaign: " + i + " Par: " + Campaigns[i].BestPar + " Time: " + Campaigns[i].BestTime);
			for(int j=0; j<Campaigns[i].BestLevelPar.Length; ++j)
			{
				PlayerPrefs.SetInt("Campaign" + i + "LevelsPar" + j, Campaigns[i].BestLevelPar[j]);
				PlayerPrefs.SetFloat("Campaign" + i + "LevelsTime" + j, Campaigns[i].BestLevelTime[j]);
				
				PlayerPrefs.SetFloat("TimeAttack_Campaign" + i + "LevelsTime" + j, Campaigns[i].TimeAttack_BestLevelTime[j]);
				
				Debug.Log("Level: " + j + " Par: " + Campaigns[i].BestLevelPar[j] 
						  + " Time: " + Campaigns[i].BestLevelTime[j] 
						  + " TimeAttack_Time: " + Campaigns[i].TimeAttack_BestLevelTime[j]);
			}
		}

		SaveOptionsData();
		
		// Logro ficticio...
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		am.OnSaveData();
	}

	public void SaveOptionsData()
	{
		Debug.Log("Saving Options Data");
		
		Debug.Log("Music: " + mMusicVolume);
		Debug.Log("FXVolume: " + mFXVolume);
		Debug.Log("Sensibility: " + mSensibility);
		Debug.Log("ACO: " + mAutomaticCameraOrientation);
		Debug.Log("Show tips: " + mShowTips);
		
		PlayerPrefs.SetFloat("MusicVolume", mMusicVolume);
		PlayerPrefs.SetFloat("FXVolume", mFXVolume);
		PlayerPrefs.SetFloat("Sensibility", mSensibility);
		PlayerPrefs.SetInt("ACO", mAutomaticCameraOrientation ? 1 : 0);
		PlayerPrefs.SetInt("ShowTips", mShowTips ? 1 : 0);
	}

	/// <summary>
	/// Mirror of SaveManagerDataToSavegame, with defaults for missing keys: -1 for level records,
	/// 200 for campaign par totals and per-level pars, 0 for campaign times, 0.5 for both volumes,
	/// 1.0 for sensitivity, and on for camera orientation and tips.
	/// </summary>
	public void LoadManagerDataFromSavegame()
	{
		Debug.Log("Loading savegame data!");		
		for(int i=0; i<(int)World.Size; ++i)
		{
			for(int j=0; j<WorldInfo[i].LevelsInfo.Length; ++j)
			{				
				WorldInfo[i].LevelsInfo[j].BestScore = PlayerPrefs.GetInt("MarkForLevel" + WorldInfo[i].LevelsInfo[j].Name, -1);
				WorldInfo[i].LevelsInfo[j].BestTime = PlayerPrefs.GetFloat("TimeForLevel" + WorldInfo[i].LevelsInfo[j].Name, -1.0f);
				WorldInfo[i].LevelsInfo[j].TutorialShowed = PlayerPrefs.GetInt("TutorialShowed" + WorldInfo[i].LevelsInfo[j].Name, 0) ==  1;		
			}
		}

		// Load Campaign info...
		for(int i=0; i<Campaigns.Length; ++i)
		{
			Campaigns[i].BestPar = PlayerPrefs.GetInt("CampaignPar" + Campaigns[i].Name, 200);
			Campaigns[i].BestTime = PlayerPrefs.GetFloat("CampaignTime" + Campaigns[i].Name, 0);
			Campaigns[i].TimeAttack_BestTime = PlayerPrefs.GetFloat("TimeAttack_CampaignTime" + Campaigns[i].Name, 0);
			
			for(int j=0; j<Campaigns[i].BestLevelPar.Length; ++j)
			{
				Campaigns[i].BestLevelPar[j] = PlayerPrefs.GetInt("Campaign" + i + "LevelsPar" + j, 200);
				Campaigns[i].BestLevelTime[j] = PlayerPrefs.GetFloat("Campaign" + i + "LevelsTime" + j, 0);
				
				Campaigns[i].TimeAttack_BestLevelTime[j] = PlayerPrefs.GetFloat("TimeAttack_Campaign" + i + "LevelsTime" + j, 0);
			}
		}
		
		// Load options
		mMusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
		mFXVolume = PlayerPrefs.GetFloat("FXVolume", 0.5f);
		mSensibility = PlayerPrefs.GetFloat("Sensibility", 1.0f);
		mAutomaticCameraOrientation = PlayerPrefs.GetInt("ACO", 1) == 1;
		mShowTips = PlayerPrefs.GetInt("ShowTips", 1) == 1;

		// Load player from prefs
		mCharacter = (PlayerCharacter)PlayerPrefs.GetInt("LastCharacter", 0);		

		// Logro ficticio...
		AchievementsManager am = this.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		am.OnLoadData();
	}
	
	/// <summary>
	/// Instantiates the selected character's prefab at pos and rot, then moves it up by its Player
	/// component's FeetOffset.
	/// </summary>
	public void CreatePlayer(Vector3 pos, Quaternion rot)
	{
		GameObject go = null;
		
		switch(mCharacter)
		{
		case PlayerCharacter.Zombie:
			go = Instantiate(ZombiePrefab, pos, rot) as GameObject;
			break;
		case PlayerCharacter.Sprunch:
			go = Instantiate(SprunchPrefab, pos, rot) as GameObject;
			break;
		}

		Player player = go.GetComponent(typeof(Player)) as Player;

		go.transform.position +=Vector3.up * player.FeetOffset;
	}
	
	public void CreateOpenFeintButton()
	{
	}
	
	/// <summary>
	/// Calls GUI.Button, so it works only inside OnGUI and returns true on the frame the button is
	/// clicked. On an 800 by 600 screen the button sits at (300, 290), 100 by 20, ending at the
	/// horizontal centre.
	/// </summary>
	public bool ShowConfirmationScreen(string str)
	{
		Rect pr = new Rect(Screen.width/2f-100, Screen.height/2f-10, 100, 20);
		if(GUI.Button(pr, str))
		{			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Restores the level table and campaigns to defaults in memory only; PlayerPrefs keeps the old
	/// values until the next save.
	/// </summary>
	public void ResetData()
	{
		// Default values
		this.DefaultLevelInfo();
		this.DefaultCampaigns();
	}
	
	public void UnlockLevels()
	{
	}
	
	/// <summary>
	/// Parents the options panel under the given transform; ChangeMenuState does not track it.
	/// </summary>
	public void CreateOptionsScreen(Transform father)
	{
		GameObject options = Instantiate(OptionsScreen) as GameObject;		
		options.name = "Options";	
	
		options.transform.parent = father;
	}
	
	/// <summary>
	/// Range offered for the sensitivity option; the Sensibility setter stores any value as given.
	/// </summary>
	public float GetMinSensibility()
	{
		return 0.5f;
	}
	
	public float GetMaxSensibility()
	{
		return 1.5f;
	}

	/// <summary>
	/// These option properties change values in memory only; SaveOptionsData or a full save writes
	/// them to PlayerPrefs.
	/// </summary>
	public float Sensibility
	{
		set
		{
			mSensibility = value;
		}
		get
		{
			return mSensibility;
		}
	}

	public float MusicVolume
	{
		set
		{
			mMusicVolume = value;
		}
		get
		{
			return mMusicVolume;
		}
	}

	public float FXVolume
	{
		set
		{
			mFXVolume = value;
		}
		get
		{
			return mFXVolume;
		}
	}

	public bool AutomaticCameraOrientation
	{
		set
		{
			mAutomaticCameraOrientation = value;
		}
		get
		{
			return mAutomaticCameraOrientation;
		}
	}

	public bool ShowTips
	{
		set
		{
			mShowTips = value;
		}
		get
		{
			return mShowTips;
		}
	}
	public LanguageManager Texts()
	{
		return mTexts;
	}

	public TutorialManager Tutorials()
	{
		return mTutorials;
	}
}
