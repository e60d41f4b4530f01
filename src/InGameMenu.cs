/*
 * Draws the in-game HUD: shots over par outside time attack, the rounded power percentage, a pause
 * toggle, the ball rectangle while not simulating or paused, and a time-attack countdown. Pausing
 * saves Time.timeScale, sets it to zero and shows buttons to restart, return to the main menu or
 * open options. While options are shown nothing here is drawn until OnCloseOptions is called.
 * Styles are built in OnEnable and the manager is found in Start, and OnGUI relies on both.
 */
using UnityEngine;


public class InGameMenu : MonoBehaviour 
{
	//Icons for GUIs
	public Texture2D PauseButton;
	public Texture2D ContinueButton;
	public Texture2D PowerImage;
	public Texture2D ParImage;
	public Texture2D PauseBackground;
	public Texture2D GenericButtonImage;
	public Texture2D GenericButtonPressedImage;
	public Texture2D RectTexture;

	public Texture2D ChronoImage;
	public Texture2D ChronoBackground;
	

	//In game GUI
	public Rect RectForTime;
	public Vector2 ChronoPosition;

	public GUISkin Skin;
	public Font NormalFont;
	public Font ButtonsFont;

	public Color ShotsColor;
	public Color PowerColor;

	private GUIStyle mShotsStyle;
	private GUIStyle mPowerStyle;
	private GUIStyle mButtonStyle;
	private GUIStyle mRectStyle;

	private GameManager mGameManager;
	private float mPower;
	private bool mInPause;
	private bool mShowOptionsScreen;
	
	private float mTimeScale;

	/// <summary>
	/// Adds a Default data entry to the component's inspector context menu that reruns Reset.
	/// </summary>
	[ContextMenu("Default data")]
	public void Defaults()
	{	
		Reset();
	}

	public void Reset()
	{
		// Loads the chronometer textures from fixed project asset paths.
		ChronoImage = Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Cronometro.png", typeof(Texture2D)) as Texture2D;
		ChronoBackground = Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Fondo_Cronometro.png", typeof(Texture2D)) as Texture2D;
	}
	// Use this for initialization
	public void Start () 
	{
		//Init values
		mPower = 0.0f;
		
		//Gets the game manager
		GameObject manager	=GameObject.FindWithTag("GameManager");
		mGameManager =(GameManager) manager.GetComponent(typeof(GameManager));
	}
	
	/// <summary>
	/// Styles are rebuilt on every enable, so font and color fields are read at that point.
	/// </summary>
	public void OnEnable()
	{
		//New styles
		mShotsStyle = new GUIStyle();
		mPowerStyle = new GUIStyle();
		mRectStyle = new GUIStyle();
		
		//Set font
		mShotsStyle.font = NormalFont;
		mPowerStyle.font = NormalFont;
		
		//Set font color
		mShotsStyle.normal.textColor = ShotsColor;
		mPowerStyle.normal.textColor = PowerColor;

		mButtonStyle = Skin.GetStyle("GenericButtons");
        		//Sets the normal font
		if(ButtonsFont != null)
		{
			mButtonStyle.font = ButtonsFont;
		}
	}
		
	public void OnGUI()
	{
		// While options are open the whole HUD is skipped, including the pause button.
		if(!mShowOptionsScreen)
		{
			if(mInPause)
			{
					//Background
					Rect backgroundRect = new Rect(0, 0, Screen.width, Screen.height);
					GUI.DrawTexture(backgroundRect, PauseBackground);
			}
			
			//Show Shots and par
			if(mGameManager.GetGameMode() != GameManager.TypeOfGame.TimeAttack)
			{
				//Show par
				Rect parRect = new Rect(0, 0, ParImage.width, ParImage.height);
				GUI.DrawTexture(parRect, ParImage);
			
				//Show shots
				Rect posShotsRect = new Rect(20, 0, 110, 100);
				// Shown as shots over par, e.g. 3/4.
				GUI.Label(posShotsRect, mGameManager.GetShotsForActualLevel().ToString()+"/"+ mGameManager.GetParForActualLevel().ToString(), mShotsStyle);
			}
			
			//Show power 
			Rect powerRect = new Rect(0, Screen.height - PowerImage.height, PowerImage.width, PowerImage.height);
			GUI.DrawTexture(powerRect, PowerImage);
			
			//Draw power numbers
			Rect posPowerRect = new Rect(0, Screen.height - 35, 120, 50);
			GUI.Label(posPowerRect, mPower.ToString() + " %", mPowerStyle);
			
			//Button
			Rect posButton = new Rect(Screen.width - ContinueButton.width/1.5f, 0, ContinueButton.width/1.5f, ContinueButton.height/1.5f);
			GUI.DrawTexture(posButton, mInPause? ContinueButton : PauseButton);

			// The clickable area is a separate rectangle sized from ContinueButton, and
			// mShotsStyle has no background texture, so only the icon drawn above is visible.
			Rect posButtonHitbox = new Rect(Screen.width - ContinueButton.width, 0, ContinueButton.width*2, ContinueButton.height*2);
			if(GUI.Button(posButtonHitbox, "", mShotsStyle))
			{
				mInPause = !mInPause;
				mGameManager.SetPause(mInPause);
				if(mInPause)
				{
					// Saving the current scale lets unpause, restart and return restore it, e.g.
					// 0.5 comes back as 0.5 rather than 1.
					mTimeScale = Time.timeScale;
					Time.timeScale = 0;
					mGameManager.SetPause(true);
				}
				else
				{
					Time.timeScale	= mTimeScale;
				}
			}
			
			if(mInPause)
			{
				// Restart is offered only in modes other than Campaign and TimeAttack.
				if(mGameManager.GetGameMode() != GameManager.TypeOfGame.Campaign &&
					mGameManager.GetGameMode() != GameManager.TypeOfGame.TimeAttack)
				{
					Rect posReset = new Rect(Screen.width/2 - 90, 70, 200, 30);
					if(GUI.Button(posReset, mGameManager.Texts().GetText("RESTART_LEVEL"), mButtonStyle))
					{					
							//gets the script manager
							GameObject managerObj = GameObject.FindWithTag("LevelScripts");
							LevelStates manager = managerObj.GetComponent(typeof(LevelStates)) as LevelStates;
											
							//change the state to restart level
							manager.RestartLevel();
							
							// Restarting also leaves the pause, so time runs again at the saved
							// scale.
							Time.timeScale = mTimeScale;
							mInPause = false;
							mGameManager.SetPause(false,true);
					}
				}
				
				Rect posExit = new Rect(Screen.width/2 - 90, 130, 200, 30);
				if(GUI.Button(posExit, mGameManager.Texts().GetText("RETURN_MAIN_MENU"), mButtonStyle))
				{
						mGameManager.GoToMainMenu();
						Time.timeScale = mTimeScale;
						mGameManager.SetPause(false);
				}

				Rect posOptions = new Rect(Screen.width/2 - 90, 190, 200, 30);
				if(GUI.Button(posOptions, mGameManager.Texts().GetText("OPTIONS"), mButtonStyle))
				{
						// Set before creating the screen so the next OnGUI skips the HUD.
						mShowOptionsScreen = true;
						mGameManager.CreateOptionsScreen(transform);
				}
			}
			
			
			//Draw ball rect to user
			mRectStyle.normal.background = RectTexture;
			// Set every frame, so a new RectTexture shows at once.
			if(!mGameManager.IsSimulation() && !mInPause)
				GUI.Box(mGameManager.GetBallRectForDraw(), "",  mRectStyle);
			
			
			//Draw countdown
			if(mGameManager.IsTimeAttack())
			{	
					//Draw GUI background
					Rect posChronoBackgRect = new Rect(0, 0, Screen.width, 40);
					GUI.DrawTexture(posChronoBackgRect, ChronoBackground);
					
					//Draw Icon
					Rect posChronoRect = new Rect(ChronoPosition.x, ChronoPosition.y, ChronoImage.width, ChronoImage.height);
					GUI.DrawTexture(posChronoRect, ChronoImage);
					
					//Draw Text
					float timeForDraw = mGameManager.GetMaxTimeForActualLevelWithBonus() - mGameManager.GetLevelTime();
					timeForDraw = timeForDraw < 0? 0 : timeForDraw;
					GUI.Label(RectForTime, timeForDraw.ToString("0.00"), mPowerStyle);
			}
		}
	}
	
	public void OnCloseOptions()
	{
		mShowOptionsScreen = false;
	}
	
	public void SetPower(float power)
	{
		// Rounded to a whole number so the label reads e.g. 48 % for 47.6.
		mPower = Mathf.RoundToInt(power);
	}
}
