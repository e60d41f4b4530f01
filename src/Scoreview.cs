/*
 * Draws score screens with Unity's immediate-mode GUI, laid out in a 480x320 reference space that
 * xRelation and yRelation scale to the real screen. Start finds the GameManager by tag, prepares
 * styles and, in CampaignFinish mode, finds the played campaign's index, so SetScoreMode must run
 * before Start. Each frame Update reads the drag and, for campaign and time-attack high scores,
 * starts, advances or reverses a vertical slide between neighbouring campaigns. OnGUI picks a
 * layout from score mode and game mode: a per-hole list, one still or two sliding campaign panels,
 * or the finished campaign's results, plus a return button.
 */
using UnityEngine;

public partial class ScoreView : MonoBehaviour
{
	#region Public C# GUI
	/// <summary>
	/// OnGUI picks one of these full-screen backgrounds by game mode; DrawBackground skips a null
	/// one and stretches the rest to the screen size.
	/// </summary>
	public Texture2D BackgroundHole1;
	public Texture2D BackgroundCampaign;
	public Texture2D BackgroundTimeAttack;
	/// <summary>
	/// HighScore shows stored bests and allows browsing worlds and campaigns; CampaignFinish shows
	/// the results of the campaign just played, and its return button goes to the main menu instead
	/// of mode selection. Size equals the number of modes before it.
	/// </summary>
	public enum ScoreMode
	{
		HighScore=0,
		CampaignFinish,
		
		Size
	}
	
	/// <summary>
	/// Optional world title images; when the current world's one is null, DrawTitle writes the
	/// world name from the manager instead.
	/// </summary>
	public Texture2D MutantJungleTitle;
	public Texture2D UnFairTitle;
	
	public Texture2D LeftArrow;
	public Texture2D RightArrow;
	
	/// <summary>
	/// The slide arrows are drawn at PositionForUpArrow and PositionForDownArrow, whose x and y are
	/// reference units scaled by xRelation and yRelation; their width and height are replaced by
	/// the texture size.
	/// </summary>
	public Texture2D UpArrow;
	public Texture2D DownArrow;
	public Rect PositionForUpArrow;
	public Rect PositionForDownArrow;
	
	/// <summary>
	/// The results view draws Unlocked beside each level row, its x set to
	/// HorizontalPositionForLock reference units times xRelation.
	/// </summary>
	public Texture2D Locked;
	public Texture2D Unlocked;
	public Texture2D AlreadyUnlocked;
	public float HorizontalPositionForLock = 210f;
	
	/// <summary>
	/// The trophy is drawn at PositionForTrophy in unscaled screen pixels, at its texture size,
	/// when the played totals match the campaign's stored bests.
	/// </summary>
	public Texture2D Trophy;
	public Vector2 PositionForTrophy;
	
	/// <summary>
	/// PositionForName holds reference units and its x and y are scaled per row; PositionForWorld
	/// and PositionForCampaignName are used as screen pixels, with only the slide offset and the
	/// scaled data offsets added to them.
	/// </summary>
	public Rect PositionForWorld;
	public Rect PositionForName;
	public Rect PositionForCampaignName;
	
	/// <summary>
	/// Arrow rects take x and y as screen pixels plus the slide offset; width and height come from
	/// the arrow texture times the scale factors.
	/// </summary>
	public Rect LeftArrowPosition;
	public Rect RightArrowPosition;
	
	/// <summary>
	/// ScoreOffset is added before scaling, so it is in reference units; CampaignDataOffset and
	/// CampaignLevelsDataOffset are multiplied by the scale factors where used.
	/// </summary>
	public Vector2 ScoreOffset;
	public Vector2 CampaignDataOffset;
	public Vector2 CampaignLevelsDataOffset;
	
	/// <summary>
	/// Row spacing in reference units: row i sits i times this value below the first.
	/// </summary>
	public float VerticalSeparationBetweenDataHole1;
	public float VerticalSeparationBetweenDataCampaign;
	
	public GUISkin Skin;
	public GUIStyle StyleForWorldName;
	public Font FontToUse;
	/// <summary>
	/// FontColor and CampaignNameColor are applied only when their alpha is above zero, so a fully
	/// transparent colour keeps the skin's text colours.
	/// </summary>
	public Color FontColor;
	public Font FontForCampaignName;
	public Color CampaignNameColor;
	
	/// <summary>
	/// Seconds one slide takes: each frame adds Time.deltaTime divided by this to mTransitionRange,
	/// e.g. 2 seconds at 60 frames per second adds about 0.0083 per frame and finishes after about
	/// 120 frames.
	/// </summary>
	public float TransitionTime = 2f;
	private ScoreMode mScoreMode;
	
	public Vector2 ChangeWorldButtonsSize;
	public float WorldButtonsHeight;
	
	public Texture2D RateButton;
	public Rect PositionForRateButton;
	public float AngleForRateButton;
	
	/// <summary>
	/// Screen size divided by the 480x320 reference, e.g. a 960x640 screen gives 2 and 2;
	/// recomputed every Update so size changes are followed.
	/// </summary>
	private float xRelation;
	private float yRelation;
	#endregion
	
	#region Private C# GUI
	/// <summary>
	/// Button style from the skin's LevelButtons entry, used for the return, slide-arrow and
	/// world-arrow buttons; Start may set its font and text colour.
	/// </summary>
	private GUIStyle mStyleForButtons;
	
	
	
	/// <summary>
	/// mStyleForName, mStyleForData and mStyleForCampaignName are built with the GUIStyle copy
	/// constructor, so changing their alignment or font leaves the skin's entries unchanged;
	/// mStyleForData's alignment is set again before each use because every label call shares it.
	/// </summary>
	private GUIStyle mStyleForName;
	private GUIStyle mStyleForData;
	private GUIStyle mStyleForCampaignName;
	private GUIStyle mStyleCampaignLevelPar;
	private GUIStyle mStyleCampaignLevelUnderPar;
	private GUIStyle mStyleCampaignLevelOverPar;
	
	private GUIStyle mRateButtonStyle;
	
	/// <summary>
	/// Slide state shared by Update and OnGUI: mDoingTransition marks a slide in progress and
	/// mTransitionRange holds its progress from 0 to 1.
	/// </summary>
	private bool mDoingTransition = false;
	private float mTransitionRange = 0f;
	
	/// <summary>
	/// mLastTouch is where the current press started and mTouchOffset the current position minus
	/// it, in screen pixels with y growing upward.
	/// </summary>
	private Vector3 mLastTouch;
	private Vector3 mTouchOffset;
	private bool mTouching = false;
	
	/// <summary>
	/// mCampaignDataSpeed holds only the slide direction: 1 brings in the previous campaign from
	/// above, -1 the next one from below. mWatchingCampaign indexes the current world's campaign
	/// array.
	/// </summary>
	private float mCampaignDataSpeed = 0;
	private int mWatchingCampaign = 0;
	#endregion
	
	#region Manager and Stuff
	private GameManager mManager;
		
	/// <summary>
	/// Must be called before Start for CampaignFinish mode, since only Start looks up the campaign
	/// to show.
	/// </summary>
	public void SetScoreMode(ScoreMode m) { mScoreMode = m; }
	#endregion
	
	public void Start()
	{
	
		xRelation = Screen.width / 480f; 
		yRelation = Screen.height / 320f;
		
		// The manager is found by tag once here and reused by every later call.
		GameObject g = GameObject.FindWithTag("GameManager");
		
		mManager = (GameManager) (g.GetComponent(typeof(GameManager)));
		
		mStyleForButtons = Skin.GetStyle("LevelButtons");
		
		if (FontToUse != null)
			mStyleForButtons.font = FontToUse;
		
		if (FontColor.a > 0f)
		{	
			mStyleForButtons.normal.textColor = FontColor;
			mStyleForButtons.active.textColor = FontColor;
			
		}
		
		//EL estilo de data con la alineacion a la izquierda
		mStyleForName = new GUIStyle(Skin.GetStyle("BlackboardData"));
		mStyleForName.alignment = TextAnchor.UpperLeft;
		
		//EL estilo de data con la alineacion a la derecha
		mStyleForData = new GUIStyle(Skin.GetStyle("BlackboardData"));
		mStyleForData.alignment = TextAnchor.UpperRight;
		
		//EL estilo para los Campaign Names
		mStyleForCampaignName = new GUIStyle(mStyleForData);
		mStyleForCampaignName.alignment = TextAnchor.UpperCenter;
		
		mRateButtonStyle = Skin.GetStyle("RateButtonStyle");
		
		// The campaign name style is a copy of the data style, so this font and the colour below
		// change only campaign titles.
		if (FontForCampaignName != null)
			mStyleForCampaignName.font = FontForCampaignName;
		
		if (CampaignNameColor.a > 0f)
		{	
			mStyleForCampaignName.normal.textColor = CampaignNameColor;			
		}
		
		#region Watching Campaignfinish (if we are in there)
		
			// Linear search by Name for the campaign the manager reports as current, e.g.
			// campaigns A, B, C with current B stops at index 1. With no match the loop ends with
			// mWatchingCampaign equal to Campaigns.Length and an error is logged.
			if (mScoreMode == ScoreMode.CampaignFinish)
			{
				GameManager.Campaign[] Campaigns = mManager.GetCampaignsForActualWorld();
				GameManager.Campaign c = mManager.GetActualCampaign();
				
				mWatchingCampaign = 0;
				while (mWatchingCampaign < Campaigns.Length)
				{
					Debug.Log("Comparing Campaign (c) \"" + c.Name + "\" with Campaign \"" + Campaigns[mWatchingCampaign].Name + "\"");
					if (c.Name == Campaigns[mWatchingCampaign].Name)
						break;
					
					mWatchingCampaign++;
				}
				
				if (mWatchingCampaign == Campaigns.Length)
					Debug.LogError("Campaign NOT FOUND: " + c.Name);
			}
		#endregion
		
	}
	
	public void Update()
	{
		// Scale factors are refreshed before any drawing of this frame.
		UpdateScreen();
		
		if(Input.GetMouseButtonDown(0))
		{
			// The press start is stored so the drag below is measured from it;
			// UpdateCampaignScreen also moves it when a slide starts.
			mLastTouch = Input.mousePosition;
		}
		
		if(Input.GetMouseButton(0))
		{
			mTouchOffset = Input.mousePosition - mLastTouch;
			mTouching = true;
		}
		else
		{
			mTouching = false;
			mTouchOffset = Vector2.zero;
		}
		
		// Only high-score campaign and time-attack screens react to drags; the per-hole list and
		// the results view do not.
		if (mScoreMode == ScoreMode.HighScore)
		{
			switch(mManager.GetGameMode())
			{
				case GameManager.TypeOfGame.HoleIndividual: 
				
				break;
			
				case GameManager.TypeOfGame.Campaign:
				{
					UpdateCampaignScreen();
				}
				break;
			
				case GameManager.TypeOfGame.TimeAttack:
				{
					UpdateCampaignScreen();
				}
				break;
			}
		}
		
	}
	
	/// <summary>
	/// Turns vertical drags into slides. At rest, a drag of more than 20 pixels downward (offset y
	/// below -20) starts a slide to the previous campaign and more than 20 upward one to the next,
	/// if it exists; mLastTouch is reset so the drag is measured afresh. During a slide, progress
	/// grows by deltaTime over TransitionTime, and a drag of more than 10 pixels against the
	/// direction flips it and mirrors progress, e.g. 0.3 becomes 0.7.
	/// </summary>
	private void UpdateCampaignScreen()
	{
		if (!mDoingTransition)
		{
			//Transiciones
			if (mTouchOffset.y < -20f && CanTransitionUp())
			{
				Debug.Log("TransitionTime Up");
				mTransitionRange = 0f;
				mCampaignDataSpeed = 1f;
				mDoingTransition = true;
				mLastTouch = Input.mousePosition;
			}else if (mTouchOffset.y > 20f && CanTransitionDown())
			{
				Debug.Log("TransitionTime Down");
					mTransitionRange = 0f;
					mCampaignDataSpeed = -1f;
					mDoingTransition = true;
					mLastTouch = Input.mousePosition;
			}
		}else{
			//Transiciones, no se puede hacer más
			mTransitionRange += Time.deltaTime/TransitionTime;
			
			if (mCampaignDataSpeed == 1f && mTouchOffset.y > 10f)
			{
				mTransitionRange = 1f - mTransitionRange;
				mCampaignDataSpeed = -1f;
			}else if (mCampaignDataSpeed == -1f && mTouchOffset.y < -10f)
			{
				mTransitionRange = 1f - mTransitionRange;
				mCampaignDataSpeed = 1f;
			}
		}
	}
	
	
	/// <summary>
	/// In HighScore, HoleIndividual gets the per-hole list while Campaign and TimeAttack get a
	/// campaign panel on their own background; in CampaignFinish only Campaign and TimeAttack draw
	/// results. The return button is drawn in every case.
	/// </summary>
	public void OnGUI()
	{
		if (mScoreMode == ScoreMode.HighScore)
		{
		switch(mManager.GetGameMode())
		{
			case GameManager.TypeOfGame.HoleIndividual: 
				ScoreForHole1(BackgroundHole1);
			break;
			
			case GameManager.TypeOfGame.Campaign:
			{
				ScoreForCampaign(BackgroundCampaign);
			}
			break;
			
			case GameManager.TypeOfGame.TimeAttack:
			{
				ScoreForCampaign(BackgroundTimeAttack);
			}
			break;
		}
		}
		else if (mScoreMode == ScoreMode.CampaignFinish)
		{
			switch(mManager.GetGameMode())
			{
				case GameManager.TypeOfGame.Campaign:
				{
					ScoreForCampaignFinish(BackgroundCampaign);
				}
				break;
			
				case GameManager.TypeOfGame.TimeAttack:
				{
					ScoreForCampaignFinish(BackgroundTimeAttack);
				}
				break;
			}
		}
		
		DrawRateButton();
		
		// The identity matrix makes the return button a fixed 40x40 pixel square at the
		// bottom-left corner; high scores go back to game mode selection, the results view to the
		// main menu.
		GUI.matrix = Matrix4x4.identity;
		Rect PositionForReturn = new Rect(0f, Screen.height-40, 40, 40);
		if(GUI.Button(PositionForReturn, "", mStyleForButtons))
		{
			if (mScoreMode == ScoreMode.HighScore)
			{
				mManager.GoToGameModeSelection();
			}else{
				mManager.GoToMainMenu();
			}
		}
		
	}

	/// <summary>
	/// Per-hole list: row i's name rect is PositionForName moved down i rows and the score rect is
	/// further moved by ScoreOffset, both in reference units, and only their x and y are then
	/// scaled, e.g. y 60, separation 20 and i 2 give 100, or 200 pixels at yRelation 2.
	/// </summary>
	private void ScoreForHole1(Texture2D tex)
	{
		DrawBackground(tex);
		
		DrawTitle();
		
		DrawWorldArrows(Vector2.zero);
		
		GameManager.LevelData[] Levels = mManager.GetLevelsForActualWorld();
		
		for (int i=0 ; i< Levels.Length; i ++)
		{
			
			Rect ThisData = PositionForName;
			ThisData.y += i * VerticalSeparationBetweenDataHole1;
			
			Rect ThisScoreData = ThisData;
			ThisScoreData.x += ScoreOffset.x;
			ThisScoreData.y += ScoreOffset.y;
			
			string Name = Levels[i].Name;
			int Score = Levels[i].BestScore;
			
			// A negative best score is shown as a centred dash; any other value is right-aligned.
			if (Score < 0) 
			{		
				mStyleForData.alignment = TextAnchor.UpperCenter;		
			}
			else
			{
				mStyleForData.alignment = TextAnchor.UpperRight;
			}
			
			
			ThisData.x *= xRelation;
			ThisData.y *= yRelation;
			ThisScoreData.x *= xRelation;
			ThisScoreData.y *= yRelation;
			
			GUI.Label(ThisData, Name, mStyleForName);
			GUI.Label(ThisScoreData, "" + ((Score < 0)?"-":Score.ToString()), mStyleForData);
		}	
		
	}
	
	private void ScoreForCampaign(Texture2D tex)
	{
		// mStyleForData is shared and its alignment is changed by other draws, so it is set before
		// drawing.
		mStyleForData.alignment = TextAnchor.UpperLeft;
		
		if (!mDoingTransition)
		{
			DrawCampaignSingle(tex);
		}else{
			DrawCampaignTransition(tex);
		}
	}
	
	/// <summary>
	/// Results view: the current campaign at rest, with the played values rather than stored bests.
	/// </summary>
	private void ScoreForCampaignFinish(Texture2D tex)
	{
		mStyleForData.alignment = TextAnchor.UpperLeft;
		
		DrawCampaignData(tex, mWatchingCampaign, Vector2.zero, false);
	}
	
	/// <summary>
	/// These guards keep the watched index within the campaign array when a drag starts a slide.
	/// </summary>
	private bool CanTransitionUp()
	{
		return (mWatchingCampaign > 0);
	}
	private bool CanTransitionDown()
	{
		return (mWatchingCampaign < mManager.GetCampaignsForActualWorld().Length - 1);
	}
	
	private void DrawCampaignSingle(Texture2D tex)
	{
		DrawCampaignData(tex, mWatchingCampaign, Vector2.zero, true);
		DrawUpDownArrows();
	}
	
	/// <summary>
	/// Builds both panel offsets by lerping with mTransitionRange. With speed 1 the watched panel
	/// moves from 0 down to Screen.height and the previous campaign comes in from -Screen.height to
	/// 0; e.g. progress 0.25 on a 320-pixel screen puts them at 80 and -240. Speed -1 mirrors this
	/// with the next campaign coming up from below. The neighbour index is clamped to the array.
	/// </summary>
	private void DrawCampaignTransition(Texture2D tex)
	{
		#region Getting Vectors for Transition
		Vector3 OffsetForOriginalData = Vector3.zero;
		Vector3 OffsetForTransitionData = Vector3.zero;
		
		int TransitionCampaign = mWatchingCampaign;
		
		if (mCampaignDataSpeed > 0f)
		{
			OffsetForOriginalData = Vector3.Lerp(Vector3.zero, new Vector3(0f, Screen.height, 0f), mTransitionRange);
			OffsetForTransitionData = Vector3.Lerp(new Vector3(0f, -Screen.height, 0f), Vector3.zero, mTransitionRange);
			
			if (TransitionCampaign -1 >= 0)
				TransitionCampaign --;
		}else if (mCampaignDataSpeed < 0f){
			OffsetForOriginalData = Vector3.Lerp(Vector3.zero, new Vector3(0f, -Screen.height, 0f), mTransitionRange);
			OffsetForTransitionData = Vector3.Lerp(new Vector3(0f, Screen.height, 0f), Vector3.zero, mTransitionRange);
			
			if (TransitionCampaign + 1 < mManager.GetCampaignsForActualWorld().Length)
				TransitionCampaign ++;
		}
		#endregion
		
		// With no neighbour in the slide direction both indices would match, so the watched index
		// is stepped the other way; the two panels then differ and the end campaign is the one
		// sliding in. With a single campaign nothing changes.
		if (mWatchingCampaign == TransitionCampaign)
		{
			if (mCampaignDataSpeed > 0f)
			{
				if (mWatchingCampaign + 1 < mManager.GetCampaignsForActualWorld().Length)
					mWatchingCampaign ++;
			}else{
				if (mWatchingCampaign - 1 >= 0)
					mWatchingCampaign --;
			}
		}
		
		// At full progress the slide ends and the incoming campaign becomes the watched one; this
		// frame still draws both panels at their final offsets.
		if (mTransitionRange >= 1f)
		{
			mDoingTransition = false;
			mTransitionRange = 0f;
			
			mWatchingCampaign = TransitionCampaign;
		}
		
		//Drawing Vectors for Transition
		if (mCampaignDataSpeed > 0f)
		{
			// The second call draws on top where the panels overlap.
			DrawCampaignData(tex, mWatchingCampaign, new Vector2(OffsetForOriginalData.x, OffsetForOriginalData.y), true);
			DrawCampaignData(tex , TransitionCampaign, new Vector2(OffsetForTransitionData.x, OffsetForTransitionData.y), true);
		}else{
			DrawCampaignData(tex, TransitionCampaign, new Vector2(OffsetForTransitionData.x, OffsetForTransitionData.y), true);
			DrawCampaignData(tex , mWatchingCampaign, new Vector2(OffsetForOriginalData.x, OffsetForOriginalData.y), true);
		}
		
	}
	
	/// <summary>
	/// Draws one campaign panel shifted by offset in screen pixels: background, title, world arrows
	/// only in HighScore mode, then the data for the game mode. With highscore true each row shows
	/// the stored best for that level; with false it shows the values of the run just played plus
	/// totals, lock icons and a possible trophy.
	/// </summary>
	private void DrawCampaignData(Texture2D background, int campaignIndex, Vector2 offset, bool highscore)
	{
		DrawBackground(background, offset);
		DrawTitle(offset);
		
		if (mScoreMode == ScoreMode.HighScore)
		{
			DrawWorldArrows(offset);
		}
		
		
		if (mManager.GetGameMode() == GameManager.TypeOfGame.Campaign)
		{			
			string Undef = mManager.Texts().GetText("NO_DATA");
			
			GameManager.LevelData[] Levels = mManager.GetLevelsForActualWorld();
			GameManager.Campaign c = mManager.GetCampaignsForActualWorld()[campaignIndex];
			
			Rect Offsetposition = PositionForCampaignName;
			
			Offsetposition.x += offset.x;
			Offsetposition.y += offset.y;
			
			Rect BestParPosition = Offsetposition;
			
			// The header's best-par label sits at the campaign name plus the scaled
			// CampaignDataOffset, and the best time 220 reference units to its right.
			BestParPosition.x += CampaignDataOffset.x * xRelation;
			BestParPosition.y += CampaignDataOffset.y * yRelation;
			
			Rect BestTimePosition = BestParPosition;
			BestTimePosition.x += 220 * xRelation; 
			
			string name = c.Name;
			int par = c.BestPar;
			float time = c.BestTime;
			
			string PAR = par.ToString();
			string TIME = time.ToString("0.00");
			
			// A stored best par of 200 makes both header values show the NO_DATA text.
			if (par == 200)
			{
				PAR = Undef;
				TIME = Undef;
			}
			
			mStyleForCampaignName.alignment = TextAnchor.UpperCenter;
			GUI.Label(Offsetposition, name, mStyleForCampaignName);
			
			mStyleForData.alignment = TextAnchor.UpperLeft;
			GUI.Label(BestParPosition, string.Format(mManager.Texts().GetText("BEST_PAR_1ARG"), PAR), mStyleForData);
			GUI.Label(BestTimePosition, string.Format(mManager.Texts().GetText("BEST_TIME_1ARG"), TIME), mStyleForData);
			
			int TOTAL_PAR = 0;
			float TOTAL_TIME = 0f;
			
			// c.Levels holds indexes into the world's level array, while BestLevelPar and
			// BestLevelTime are read by row position i.
			for (int i = 0 ; i < c.Levels.Length; i ++)
			{
				string NAME = Levels[c.Levels[i]].Name;
				int BEST_PAR = c.BestLevelPar[i];
				float BEST_TIME = c.BestLevelTime[i];
				
				if (!highscore)
				{
					// In the results view par is shots taken minus the level's par, e.g. 5 shots
					// on a par 4 gives 1, and the time is the one from this run.
					BEST_PAR = Levels[c.Levels[i]].ShotsDoneForThisTime - Levels[c.Levels[i]].Par;
					
					BEST_TIME = Levels[c.Levels[i]].TimeDoneForThisTime;
				}
				
				// Totals add the numeric values, including rows later shown as NO_DATA.
				TOTAL_PAR += BEST_PAR;
				TOTAL_TIME += BEST_TIME;
				
				string s_par = BEST_PAR.ToString();
				string s_time = BEST_TIME.ToString("0.00");
				
				if (BEST_PAR == 200)
				{
					s_par = Undef;
					s_time = Undef;
				}
				
				// Row layout: name at CampaignLevelsDataOffset plus i rows, par 180 and time 290
				// reference units to the right, all scaled; e.g. offset y 40, separation 20 and i
				// 3 give 100 reference units. Width stays 50 pixels, with the numbers
				// right-aligned in it.
				Rect ThisDataName = Offsetposition;
				ThisDataName.x += CampaignLevelsDataOffset.x * xRelation;
				ThisDataName.y += (CampaignLevelsDataOffset.y + VerticalSeparationBetweenDataCampaign * i) * yRelation;
				ThisDataName.width = 50;
				
				Rect ThisDataPar = ThisDataName;
				ThisDataPar.x += 180f * xRelation;
				ThisDataPar.y += 0 * yRelation;
				
				Rect ThisDataTime = ThisDataPar;
				ThisDataTime.x += 110f * xRelation;
				ThisDataTime.y += 0 * yRelation;
				
				
				
				mStyleForData.alignment = TextAnchor.UpperLeft;
				GUI.Label(ThisDataName, NAME, mStyleForData);
				
				mStyleForData.alignment = TextAnchor.UpperRight;
				GUI.Label(ThisDataPar, s_par, mStyleForData);
				GUI.Label(ThisDataTime, s_time, mStyleForData);
				
				if(!highscore)
				{
					// The lock icon uses the row's y but an absolute x, sized to the texture in
					// pixels.
					Rect LockerRect = ThisDataName;
					LockerRect.x = HorizontalPositionForLock * xRelation;
					
					Texture2D tempLock = Unlocked;
					LockerRect.width = tempLock.width;
					LockerRect.height = tempLock.height;
				
					GUI.DrawTexture(LockerRect, tempLock);
				}	
			}
			
			
			
			//TOTAL HERE
			if (!highscore)
			{
				// Totals go 2 reference units below where a next row would start, under the par
				// and time columns.
				Rect ThisTotalPar = Offsetposition;
				ThisTotalPar.x += (180 + CampaignLevelsDataOffset.x) * xRelation;
				ThisTotalPar.y += (2 + CampaignLevelsDataOffset.y + VerticalSeparationBetweenDataCampaign * c.Levels.Length) * yRelation;
				ThisTotalPar.width = 50;
				
				Rect ThisTotalTime = ThisTotalPar;
				ThisTotalTime.x += 110 * xRelation;
				
				mStyleForData.alignment = TextAnchor.UpperRight;
				GUI.Label(ThisTotalPar, TOTAL_PAR.ToString(), mStyleForData);
				GUI.Label(ThisTotalTime, TOTAL_TIME.ToString("0.00"), mStyleForData);
			
				// The trophy needs both totals to equal the campaign's stored bests exactly.
				if (TOTAL_PAR == c.BestPar && TOTAL_TIME == c.BestTime)
				{
					Rect PositionTrophy = new Rect(PositionForTrophy.x, PositionForTrophy.y, Trophy.width, Trophy.height);
					GUI.DrawTexture(PositionTrophy, Trophy);
				}
			}
		}else if (mManager.GetGameMode() == GameManager.TypeOfGame.TimeAttack)
		{
			//TIMEATTACK GIVES ONLY THE TIME
			
			#region TIMEATTACK
				string Undef = mManager.Texts().GetText("NO_DATA");
			
				// Time-attack panels repeat the campaign layout but show only times: the header
				// best time, a time column at 290 reference units (the campaign time column's x),
				// and the total time. A time of zero is shown as the NO_DATA text.
				GameManager.LevelData[] Levels = mManager.GetLevelsForActualWorld();
				GameManager.Campaign c = mManager.GetCampaignsForActualWorld()[campaignIndex];
			
				Rect Offsetposition = PositionForCampaignName;
			
				Offsetposition.x += offset.x;
				Offsetposition.y += offset.y;
			
				Rect BestParPosition = Offsetposition;
			
				BestParPosition.x += CampaignDataOffset.x * xRelation;
				BestParPosition.y += CampaignDataOffset.y * yRelation;
			
				Rect BestTimePosition = BestParPosition;
				BestTimePosition.x += 220 * xRelation; 
			
				string name = c.Name;
			
				float time = c.TimeAttack_BestTime;
			
				string TIME = time.ToString("0.00");
			
				if (time == 0)
				{
					TIME = Undef;
				}
			
				mStyleForCampaignName.alignment = TextAnchor.UpperCenter;
				GUI.Label(Offsetposition, name, mStyleForCampaignName);
			
				mStyleForData.alignment = TextAnchor.UpperLeft;
				GUI.Label(BestTimePosition, string.Format(mManager.Texts().GetText("BEST_TIME_1ARG"), TIME), mStyleForData);
			
				int TOTAL_PAR = 0;
				float TOTAL_TIME = 0f;
			
				for (int i = 0 ; i < c.Levels.Length; i ++)
				{
					string NAME = Levels[c.Levels[i]].Name;
				
					float BEST_TIME = c.TimeAttack_BestLevelTime[i];
				
					if (!highscore)
					{
						BEST_TIME = Levels[c.Levels[i]].TimeDoneForThisTime;
					}
				
					TOTAL_TIME += BEST_TIME;
				
					string s_time = BEST_TIME.ToString("0.00");
				
					if (BEST_TIME == 0)
					{
						s_time = Undef;
					}
				
					Rect ThisDataName = Offsetposition;
					ThisDataName.x += CampaignLevelsDataOffset.x * xRelation;
					ThisDataName.y += (CampaignLevelsDataOffset.y + VerticalSeparationBetweenDataCampaign * i) * yRelation;
					ThisDataName.width = 50;
				
					Rect ThisDataTime = ThisDataName;
					ThisDataTime.x += 290f * xRelation;
					ThisDataTime.y += 0 * yRelation;
				
				
					mStyleForData.alignment = TextAnchor.UpperLeft;
					GUI.Label(ThisDataName, NAME, mStyleForData);
				
					mStyleForData.alignment = TextAnchor.UpperRight;
					GUI.Label(ThisDataTime, s_time, mStyleForData);
				
					if(!highscore)
					{
						Rect LockerRect = ThisDataName;
						LockerRect.x = HorizontalPositionForLock * xRelation;
					
						Texture2D tempLock = Unlocked;
						LockerRect.width = tempLock.width;
						LockerRect.height = tempLock.height;
				
						GUI.DrawTexture(LockerRect, tempLock);
					}	
				}
				
				//TOTAL HERE
				if (!highscore)
				{
					Rect ThisTotalTime = Offsetposition;
					ThisTotalTime.x += (290 + CampaignLevelsDataOffset.x) * xRelation;
					ThisTotalTime.y += (2 + CampaignLevelsDataOffset.y + VerticalSeparationBetweenDataCampaign * c.Levels.Length) * yRelation;
					ThisTotalTime.width = 50;
				
					mStyleForData.alignment = TextAnchor.UpperRight;
					GUI.Label(ThisTotalTime, TOTAL_TIME.ToString("0.00"), mStyleForData);
				
					// The trophy is drawn only when the summed time equals the stored time-attack
					// best exactly.
					if (TOTAL_TIME == c.TimeAttack_BestTime)
					{
						Rect PositionTrophy = new Rect(PositionForTrophy.x, PositionForTrophy.y, Trophy.width, Trophy.height);
						GUI.DrawTexture(PositionTrophy, Trophy);
					}
				}
				
			#endregion
		}
			
	}
	
	
	/// <summary>
	/// Draws a texture at its own pixel size centred on the screen; a null texture draws nothing.
	/// </summary>
	private void DrawCenterTexture (Texture2D tex)
	{
		if (tex)
		{
			float width = tex.width;
			float height = tex.height;
			
			Vector2 pos = new Vector2(Screen.width/2f - width/2f, Screen.height / 2f - height / 2f );
			
			Rect tempRect = new Rect(pos.x, pos.y, width, height);
			
			GUI.DrawTexture(tempRect, tex);
		}
	}
	
	private void DrawBackground (Texture2D tex)
	{	
		DrawBackground(tex, Vector2.zero);
	}
	
	/// <summary>
	/// Stretches the texture over the whole screen, moved by position so backgrounds slide along
	/// with their panel.
	/// </summary>
	private void DrawBackground (Texture2D tex, Vector2 position)
	{
		if (tex)
		{
			Rect tempRect = new Rect(position.x, position.y,Screen.width,Screen.height);	
			GUI.DrawTexture(tempRect, tex);
		}
	}
	
	/// <summary>
	/// The down arrow appears when a previous campaign exists and starts a slide towards it (speed
	/// 1); the up arrow does the same for the next one (speed -1).
	/// </summary>
	private void DrawUpDownArrows()
	{
		Rect position;
		Vector2 diference;
		
		if (mWatchingCampaign - 1 >= 0)
		{
			position = PositionForDownArrow;
			
			position.x *= xRelation;
			position.y *= yRelation;
			
			position.width = DownArrow.width;
			position.height = DownArrow.height;
			
			//Animación
			if ((Time.time*1000)%1000 < 500)
				GUI.DrawTexture(position, DownArrow);
			
			// The texture blinks, drawn in the first 500 ms of each second, but the button is
			// always there: 1.5 times the texture size and centred on it, e.g. a 32x32 arrow gets
			// a 48x48 button moved 8 pixels left and up.
			diference = new Vector2(position.width, position.height);
			position.width *= 1.5f;
			position.height *= 1.5f;
			
			diference.x = position.width - diference.x;
			diference.y = position.height - diference.y;
			
			position.x -= diference.x/2f;
			position.y -= diference.y/2f;
			
			if (GUI.Button(position, "", mStyleForButtons))
			{
				mTransitionRange = 0f;
				mCampaignDataSpeed = 1f;
				mDoingTransition = true;
			}
			
			
		}
		if (mWatchingCampaign + 1 < mManager.GetCampaignsForActualWorld().Length)
		{
			position = PositionForUpArrow;
			
			position.x *= xRelation;
			position.y *= yRelation;
			
			position.width = UpArrow.width;
			position.height = UpArrow.height;
			
			//Animación
			if ((Time.time*1000)%1000 < 500)
				GUI.DrawTexture(position, UpArrow);
			
			diference = new Vector2(position.width, position.height);
			position.width *= 1.5f;
			position.height *= 1.5f;
			
			diference.x = position.width - diference.x;
			diference.y = position.height - diference.y;
			
			position.x -= diference.x/2f;
			position.y -= diference.y/2f;
			
			if (GUI.Button(position, "", mStyleForButtons))
			{
				mTransitionRange = 0f;
				mCampaignDataSpeed = -1f;
				mDoingTransition = true;
			}
			
		}
	}
	
	private void DrawTitle()
	{
		DrawTitle(Vector2.zero);
	}	
	
	/// <summary>
	/// A texture title is drawn for MutantJungle or UnFair when assigned; any other world, or a
	/// missing texture, writes the name from WorldInfo, indexed by the world enum's integer value.
	/// </summary>
	private void DrawTitle(Vector2 offset)
	{
		Rect position = PositionForWorld;
		
		position.x += offset.x;
		position.y += offset.y;
		
		bool write = true;
		
		switch(mManager.GetWorld())
		{
			case GameManager.World.MutantJungle:
				if (MutantJungleTitle != null)
				{
					GUI.DrawTexture(position, MutantJungleTitle);
					write = false;
				}
			break;
			case GameManager.World.UnFair:
				if (UnFairTitle != null)
				{
					GUI.DrawTexture(position, UnFairTitle);
					write = false;
				}
			break;
		}
		
		if (write)
		{
			string Name = mManager.WorldInfo[(int) mManager.GetWorld()].Name;
			
			GUI.Label(position, Name, StyleForWorldName);
		}
		
	}
	
	
	/// <summary>
	/// World arrow buttons ask the manager for the prior or next world; the hole list and campaign
	/// panels then read data for whatever world the manager reports.
	/// </summary>
	private void DrawWorldArrows (Vector2 offset)
	{
		Rect position = new Rect(LeftArrowPosition.x + offset.x, LeftArrowPosition.y + offset.y, 
			LeftArrow.width * xRelation, LeftArrow.height * yRelation);
		
		if(GUI.Button(position, LeftArrow, mStyleForButtons))
		{
			mManager.SetPriorWorld();
		}
		
		position = new Rect(RightArrowPosition.x + offset.x, RightArrowPosition.y + offset.y, 
			RightArrow.width * xRelation, RightArrow.height * yRelation);
		
		if(GUI.Button(position, RightArrow, mStyleForButtons))
		{
			mManager.SetNextWorld();
		}
	}
	
	private void DrawRateButton()
	{
	}
	
	/// <summary>
	/// Same scale formula as Start.
	/// </summary>
	private void UpdateScreen()
	{
		xRelation = Screen.width / 480f;
		yRelation = Screen.height / 320f;
	}
}
