using UnityEngine;

/*
 * Main menu manager
 */
public class MainMenu : MonoBehaviour {

	// Background texture for the main menu
	public Texture2D Background;
	
	// Position for play button
	public Rect PositionForPlayButton;
	
	// Rotation angle for play button
	public float RotationAngleForPlayButton;
	
	// Position for Score button
	public Rect PositionForScoreButton;
	
	// Rotation angle for score button
	public float RotationAngleForScoreButton;
	
	// Position for options button
	public Rect PositionForOptionsButton;
	
	// Rotation angle for options button
	public float RotationAngleForOptsButton;
	
	// Position for character selection button
	public Rect PositionForCharacterButton;
	
	// Rotation angle for character selection button
	public float RotationAngleForCharacterButton;
	
	// Position for rate button
	public Texture2D RateButton;
	/// <summary>
	/// The texture and style for this button are loaded, but no rate button is drawn in this menu.
	/// </summary>
	public Rect PositionForRateButton;
	
	// Rotation angle for rate button
	public float RotationAngleForRateButton;
		
	// Buttons style	
	public GUISkin Skin;
	
	// Font to use for buttons
	public Font FontToUse;
	
	// Font color
	public Color FontColor;
	
	// Y initial position for buttons
	public float YInitialPositionForButtons;
	
	// Vertical offset distance
	public float YOffsetDistance;

	// X and Y relation for buttons positions
	private float xRelation;
	/// <summary>
	/// Both stay zero until the first Update, so the first OnGUI places buttons at the origin with
	/// zero height.
	/// </summary>
	private float yRelation;
	
	// Style used for buttons	
	private GUIStyle mStyle;	
	
	// Who manages the levels , audio, score and time of the game
	private GameManager mManager;
	
	// Managing the language and getting texts
	private LanguageManager mTexts;
	
	// Special style for welcome message
	private GUIStyle mWelcomeMessageStyle;
	
	// Special style for rate button
	private GUIStyle mRateButtonStyle;
	
	// Position for welcome label
	private Rect mWelcomeLabelPosition;
	
	// If we are showing the options Menu
	private bool mShowingOptions;

	/* Called when the object is instantiated */
	public void Start(){		
		// Getting style
		mStyle = Skin.GetStyle("MainMenuButtons");
		// These styles come from the shared skin and are not copied, so changing them affects
		// other users.
		mWelcomeMessageStyle = Skin.GetStyle("WelcomeMessageStyle");
		mRateButtonStyle = Skin.GetStyle ("RateButtonStyle");

		if(FontToUse != null){
			mStyle.font = FontToUse;
		}
		
		// An alpha of zero means the skin's own text color is kept.
		if(FontColor.a > 0){
			mStyle.normal.textColor = FontColor;
			mStyle.active.textColor = FontColor;
		}

		// Getting game manager
		GameObject go = GameObject.FindWithTag("GameManager");
		mManager = go.GetComponent(typeof(GameManager)) as GameManager;
		// Requires the GameManager to have its language manager ready by the time Start runs.
		mTexts = mManager.Texts();
	}
	
	/* Called to draw the interface */
	public void OnGUI(){		
		// Drawing background texture
		if(Background != null){		
			Rect mapPosition = new Rect(0, 0, Screen.width, Screen.height);	
			GUI.DrawTexture(mapPosition, Background);
		}

		// The background still draws while options are open; options draws its own background over
		// it.
		MainMenuNormal();
	}
	
	// Draws the main menu normal
	void MainMenuNormal(){
		// Hidden while the options screen, parented to this object, is showing; OnCloseOptions
		// shows it again.
		if(!mShowingOptions){

			// Read every frame but never used below.
			string gameMode = mTexts.GetText("OF_LOG");
			
			// Modificando la matriz para rotar nuestro botón
			Rect buttonRect = PositionForPlayButton;
			// Position is scaled in the matrix and the rect is moved to the origin so the rotation
			// turns about the button's corner.
			Vector3 positionMatrix = new Vector3(buttonRect.x * xRelation, buttonRect.y * yRelation, 0);
			buttonRect.y = 0;
			buttonRect.x = 0;
			// The width is deliberately not scaled while the height is, so buttons keep their
			// authored width on every screen.
			buttonRect.width *= 1;
			buttonRect.height *= yRelation;

			Vector3 scaleMatrix =  new Vector3(1, 1, 1);	
			Quaternion rotationMatrix = Quaternion.AngleAxis(RotationAngleForPlayButton, Vector3.forward);
			GUI.matrix = Matrix4x4.TRS(positionMatrix, rotationMatrix, scaleMatrix);		
			// Dibujando los botones con la matriz modificada
			if(GUI.Button(buttonRect, mTexts.GetText("PLAY"), mStyle)){
				// No matrix reset happens here, so the next GUI drawing starts with whatever
				// matrix is current.
				mManager.GoToGameModeSelection();
			}
	
	
			buttonRect = PositionForOptionsButton;
			positionMatrix = new Vector3(buttonRect.x * xRelation, buttonRect.y * yRelation, 0);
			buttonRect.y = 0;
			buttonRect.x = 0;
			buttonRect.width *= 1;
			buttonRect.height *= yRelation;

			rotationMatrix = Quaternion.AngleAxis(RotationAngleForOptsButton, Vector3.forward);
			GUI.matrix = Matrix4x4.TRS(positionMatrix, rotationMatrix, scaleMatrix);		
			if(GUI.Button(buttonRect, mTexts.GetText("OPTIONS"), mStyle)){
				// The new screen is parented here so that it can send OnCloseOptions back when it
				// closes.
				mManager.CreateOptionsScreen(transform);
				mShowingOptions = true;
			}
			
			// Same rotate-about-corner setup as the play button.
			buttonRect = PositionForCharacterButton;
			positionMatrix = new Vector3(buttonRect.x * xRelation, buttonRect.y * yRelation, 0);
			buttonRect.y = 0;
			buttonRect.x = 0;
			buttonRect.width *= 1;
			buttonRect.height *= yRelation;
			
			rotationMatrix = Quaternion.AngleAxis(RotationAngleForCharacterButton, Vector3.forward);
			GUI.matrix = Matrix4x4.TRS(positionMatrix, rotationMatrix, scaleMatrix);
			if(GUI.Button(buttonRect, mTexts.GetText("PLAYER"), mStyle)){
				mManager.GoToPlayerSelection ();
			}
			
		}
		
	}

	/// <summary>
	/// Called by OptionsMenu through SendMessage when it closes.
	/// </summary>
	public void OnCloseOptions(){
		mShowingOptions = false;
	}

	/// <summary>
	/// Recomputed every frame so button positions follow screen resizes.
	/// </summary>
	void Update () {
		xRelation = Screen.width / 480f;
		yRelation = Screen.height / 320f;
	}
}
