using UnityEngine;

public class GameModeSelection : MonoBehaviour {

	//GUI
	public Texture2D Background;
	public Rect PositionForButtons;
	public float VerticalSeparationBetweenButtons;
	public GUISkin Skin;

	public Font FontToUse;
	public Color FontColor;

	private float xRelation;
	private float yRelation;
	
	private GUIStyle mButtonsStyle;
	private GUIStyle mLevelButtonsStyle;
	
	private GameManager mManager;
	
	/// <summary>
	/// Size is the button count, not a mode. The order must match the buttonsString indices and the
	/// switch below.
	/// </summary>
	private enum GameModeButtons{Campaign = 0, Hole1,TimeAttack,Size};

	private string[] buttonsString = new string[(int)GameModeButtons.Size];


	// Use this for initialization
	public void Start () {
		
		//Section for save resolution divergences between the gui and the unity screen
		xRelation = Screen.width/480f;
		yRelation = Screen.height/320f;
		
		//Gets the components
		GameObject manager = GameObject.FindWithTag("GameManager");
		mManager = manager.GetComponent(typeof(GameManager)) as GameManager;
		
		//Sets the skin
		mButtonsStyle = Skin.GetStyle("CampaignButtons");
		
		//Sets the normal font
		if(FontToUse != null)
		{
			mButtonsStyle.font = FontToUse;
		}
		
		if(FontColor.a > 0)
		{
			mButtonsStyle.normal.textColor  = FontColor;
			mButtonsStyle.active.textColor  = FontColor;
		}
		
		//Sets the values for each button
		buttonsString[(int)GameModeButtons.Campaign] = mManager.Texts().GetText("CAMPAIGN");
		buttonsString[(int)GameModeButtons.Hole1] = mManager.Texts().GetText("INDIVIDUAL");
		buttonsString[(int)GameModeButtons.TimeAttack] = mManager.Texts().GetText("TIME_ATTACK");
	
		mLevelButtonsStyle = new GUIStyle(Skin.GetStyle("LevelButtons"));
		mLevelButtonsStyle.alignment = TextAnchor.UpperLeft;

	}

	// Update is called once per frame
	void Update () 
	{
		//Section for save resolution divergences between the gui and the unity screen
		xRelation = Screen.width/480f;
		// These are recomputed every frame, so the back button's size follows resolution changes.
		yRelation = Screen.height/320f;
	}

	public void OnGUI()
	{
		//Draw background
		if(Background != null)
		{
			Rect backgroundRect = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(backgroundRect, Background);
		}
		
		//Draws each button
		int i;
		for(i = 0; i < (int)GameModeButtons.Size; ++i)
		{
			Rect pos = PositionForButtons;
			// Offsets are in 480x320 units before scaling. With y=100 and separation 40, the third
			// button sits at 180, which is 360 on a 640-high screen.
			pos.y += VerticalSeparationBetweenButtons* i;
			if(DrawGameModeButton(pos, (GameModeButtons)i))
			{
				// The mode is already set inside DrawGameModeButton before this navigation runs.
				mManager.GoToWorldSelection();
			}
		}
		
		// The last button left the matrix translated, so it must be reset before drawing in screen
		// space.
		GUI.matrix = Matrix4x4.identity;
		//Back to main GUI
		Rect posBack = new Rect(0, Screen.height - 40.0f*yRelation, 40.0f* xRelation, 40.0f*yRelation);
		
		if(GUI.Button(posBack, "", mLevelButtonsStyle))
		{
			mManager.ChangeMenuState(GameManager.MenuState.Main);
		}
	}

	/// <summary>
	/// Returns true only on the frame the button is clicked, after the mode has been set.
	/// </summary>
	private bool DrawGameModeButton(Rect pos, GameModeButtons button)
	{

		Vector3 scAdjust = new Vector3(pos.x * xRelation, pos.y * yRelation, 0.0f);
		pos.y = 0;	pos.x	=	0;
		
		GUI.matrix= Matrix4x4.TRS(scAdjust, Quaternion.AngleAxis(0f, Vector3.forward), new Vector3(1.0f, 1.0f, 1.0f));		
		
		if(GUI.Button(pos,buttonsString[(int)button], mButtonsStyle))   
		{
			//Set the game mode
			switch(button) 
			{
				case GameModeButtons.Campaign:
				mManager.SetGameMode(GameManager.TypeOfGame.Campaign);
				break;
				
				case GameModeButtons.Hole1:
				mManager.SetGameMode(GameManager.TypeOfGame.HoleIndividual);
				break;
				
				case GameModeButtons.TimeAttack:
				mManager.SetGameMode(GameManager.TypeOfGame.TimeAttack);
				break;
			}
			return true;
		}
		
		return false;
	}
}
