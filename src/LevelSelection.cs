using UnityEngine;

/*
 * Level selection menu manager
 */
public partial class LevelSelection : MonoBehaviour {

	// Map textures
	public Texture2D BackgroundMJ;
	/// <summary>
	/// Chosen in OnGUI depending on the current world.
	/// </summary>
	public Texture2D BackgroundUF;
	
	// Texture for available buttons
	public Texture2D ButAvailable;
	
	// Texture for non available buttons
	public Texture2D ButNotAvailable;
		
	// Texture for left arrow
	public Texture2D LeftArrow;
	
	// Texture for right arrow
	public Texture2D RightArrow;
	
	// Texture for the title background
	public Texture2D TitleBackground;
	
	// Position of the title
	public Rect TitlePosition;
	
	// Color of the title
	public Color TitleColor;
	
	// Buttons style	
	public GUISkin Skin;
	
	// Position of the screen where it is drawn name of world
	public Rect WorldNamePosition;
	
	// Left arrow position
	public Rect LeftArrowPosition;
	// Right arrow position
	public Rect RightArrowPosition;
	
	// Height for the world buttons
	public float WorldButtonsHeight;
	
	// Map texture
	private Texture2D mMapTexture;
	
	// Position of the screen where the map will be drawn
	private Rect mMapPosition;

	// For the zoom
	private Vector2 mLastMousePos;
	
	// Screen relation with correction values
	private Vector2 mScreenRelation;
	
	// Manager that controls the music and the levels
	private GameManager mManager;
	
	// Our button style
	private GUIStyle mLevelButtonsStyle;
	
	// For adapting the landscape and portrait screens
	private float xRelation;
	/// <summary>
	/// Left at zero until the first UpdateScreen call fills them in.
	/// </summary>
	private float yRelation;
	
	/*
	 * Init with defaults values
	 */
	[ContextMenu("Default values")]
	public void Defaults(){
		// Reset is Unity's editor callback that restores default values; it is exposed here
		// through the inspector context menu.
		Reset ();
	}
	
	/*
	 * Editor defaults: a title bar at the top centre of the 480x320 screen holding the world
	 * name, with the world arrows at its sides
	 */
	public void Reset(){
		TitlePosition = new Rect (160, 0, 160, 40);
		TitleColor = Color.white;
		WorldNamePosition = new Rect (160, 0, 160, 40);
		LeftArrowPosition = new Rect (120, 0, 40, 40);
		RightArrowPosition = new Rect (320, 0, 40, 40);
		WorldButtonsHeight = 40;
	}
	
	/*
	 * Start function, it is called when the object is instantiated
	 */
	public void Start(){
		// Getting the manager and caching it
		GameObject go = GameObject.FindWithTag ("GameManager");
		// Cached once; OnGUI uses it every frame and fails if the tagged object is missing.
		mManager = (GameManager)go.GetComponent (typeof(GameManager));
		
		// We get the custom style for the button to render ourselves
		mLevelButtonsStyle = Skin.GetStyle ("LevelButtons");
		// Run at start so that the relations are already set before the first OnGUI.
		UpdateScreen ();
	}
	
	/// <summary>
	/// Nothing is laid out until OnGUI has assigned mMapTexture, so the first frame draws with the
	/// default map rect.
	/// </summary>
	public void Update(){
		// If there is no background texture we do nothing
		if (!mMapTexture) {
			// Skipped until a world map has been drawn at least once.
			return;
		}
		// Refreshes the relations used by the arrow effects and the return button.
		UpdateScreen ();

		// Moving the map
		// THE CAMERA OF THIS MENU MUST BE 0, 0, Screen.width, Screen.Height
		float toCorrect = 0.0f;
		// The map always fills the whole screen starting at the corner.
		mMapPosition.y = toCorrect;
		mMapPosition.x = toCorrect;
		mMapPosition.width = Screen.width;
		mMapPosition.height = Screen.height;
		// Button positions on the map are given in 480x320 units and scaled by this; e.g. x 148 on
		// a 960-wide screen draws at 296.
		mScreenRelation.x = Screen.width / 480f;
		mScreenRelation.y = Screen.height / 320f;

	}
	
	// OnGui function, here it is were it is done all the draw
	public void OnGUI(){
		// Dibujamos el mapa en la posición que nos ha quedado
		if (mManager.GetWorld () == GameManager.World.MutantJungle) {
			// Worlds other than these two draw no map and no level buttons.
			DrawMutantJungle ();
		} else if (mManager.GetWorld () == GameManager.World.UnFair) {
			DrawUnFair ();
		}
		// Drawn after the map so that it sits on top of it.
		if (TitleBackground)
			GUI.DrawTexture (TitlePosition, TitleBackground);

		// Drawing an effect to the left arrow
		DrawScaleEffectTexture (LeftArrow, LeftArrowPosition.x + LeftArrowPosition.width / 2, LeftArrowPosition.y + LeftArrowPosition.height / 2);
		// We get the current position of the X and Y
		Rect leftArrowPosition = new Rect (LeftArrowPosition.x, LeftArrowPosition.y, LeftArrowPosition.width, LeftArrowPosition.height);	
		// Invisible button laid over the pulsing arrow image; it uses the unscaled inspector rect.
		if(GUI.Button(leftArrowPosition, "", mLevelButtonsStyle)){
			mManager.SetPriorWorld ();
		}
		// Drawing an effect to the right arrow
		DrawScaleEffectTexture (RightArrow, RightArrowPosition.x + RightArrowPosition.width / 2, RightArrowPosition.y + RightArrowPosition.height / 2);
		// This variable is reused for the right arrow and for the world name label.
		leftArrowPosition = new Rect (RightArrowPosition.x, RightArrowPosition.y, RightArrowPosition.width, RightArrowPosition.height);	
		if(GUI.Button(leftArrowPosition, "", mLevelButtonsStyle)){
			mManager.SetNextWorld();
		}
		
		// Cooking the special button for the name of the scene
		GUIStyle levelNameButtonStyle = new GUIStyle(mLevelButtonsStyle);
		// A fresh copy is made every frame, so the shared level style keeps its own color.
		levelNameButtonStyle.normal.textColor = TitleColor;
		levelNameButtonStyle.alignment = TextAnchor.MiddleCenter;
		leftArrowPosition = new Rect(WorldNamePosition.x, WorldNamePosition.y, WorldNamePosition.width, WorldNamePosition.height);	
		// Shows the enum name itself, not translated text.
		GUI.Label (leftArrowPosition, mManager.GetWorld ().ToString(), levelNameButtonStyle);

		// Clears any matrix left behind by earlier drawing before the return button is drawn.
		GUI.matrix = Matrix4x4.identity;
		// Same 40x40 bottom-left return button as the other menus.
		Rect returnMenuLevelPosition = new Rect (0, Screen.height - 40f * yRelation, 40f * xRelation, 40f * yRelation);
		if (GUI.Button (returnMenuLevelPosition, "", mLevelButtonsStyle)) {
			mManager.GoToGameModeSelection ();
		}
	}
	
	/*
	 * Method which draw buttons using its absolute position into the screen
	 */
	public void DrawButtonAbsolutePos(int xPos, int yPos, int xSize, int ySize, string str, GameManager.LevelData level, bool available){
		// Converts 480x320 reference coordinates into screen pixels.
		DrawButton(xPos * mScreenRelation.x, yPos * mScreenRelation.y, xSize * mScreenRelation.x, ySize * mScreenRelation.y, str, level, available);
	}
	
	/*
	 * Method which draw buttons using an position argument
	 */
	public void DrawButtonAbsolutePos(Rect pos, string str, GameManager.LevelData level, bool available){
		// Rect version of the method above with the same scaling.
		DrawButton(pos.x * mScreenRelation.x, pos.y * mScreenRelation.y, pos.width * mScreenRelation.x, pos.height * mScreenRelation.y, str, level, available);
	}
	
	/*
	 * Method for generalizing the draw of buttons in the screen
	 */
	public void DrawButton( float xPos, float yPos, float xSize, float ySize, string str, GameManager.LevelData level, bool available){
		// Available buttons are centred on the point; unavailable ones with no texture fall back
		// to a top-left label.
		if (available) {
			Rect r;
			if(ButAvailable) {
				DrawScaleEffectTexture (ButAvailable, xPos, yPos);
				// When a texture is present, the hit area height becomes twice the texture height;
				// e.g. a 32-pixel texture gives a 64-pixel-tall button.
				ySize = ButAvailable.height * 2;
			}else{
				r = new Rect (xPos, yPos, xSize, ySize);
				GUI.Label (r, str);
			}
			r = new Rect(xPos - xSize/2, yPos - ySize/2, xSize, ySize);	
			if(GUI.Button (r, "", mLevelButtonsStyle)){
				// Loads the scene number and level index of the level data passed in.
				mManager.LoadLevel(level.SceneNumber, level.LevelNumberInWorld);
			}
		} else if(ButNotAvailable){
			// Drawn at the texture's own pixel size, so it does not scale with the screen.
			Rect r =  new Rect(xPos - ButNotAvailable.width /2, yPos - ButNotAvailable.height /2, ButNotAvailable.width, ButNotAvailable.height);	
			GUI.DrawTexture(r, ButNotAvailable);
		}else{
			Rect r = new Rect (xPos, yPos, xSize, ySize);
			GUI.Label (r, str);
		}
	}
	
///////////////////////// Private methods

	/*
	 * Method that draws Mutant Jungle
	 */
	private void DrawMutantJungle(){
		// Capturing background
		mMapTexture = BackgroundMJ;
		
		// Drawing it
		GUI.DrawTexture(mMapPosition, mMapTexture);	
		
		// Getting data for generating button positions
		GameManager.LevelData[] data = mManager.GetLevelsForActualWorld();
		
		// Ten fixed spots on a 480x320 map; the loop below reads data[0..9], so the current world
		// must supply at least ten levels.
		Rect [] paidLevelsGap = new Rect[10];
		paidLevelsGap [0].x = 148f;
		paidLevelsGap [0].y = 140f;
		paidLevelsGap [0].width = 30f;
		paidLevelsGap [0].height = 30f;
		paidLevelsGap [1].x = 148f;
		paidLevelsGap [1].y = 200f;
		paidLevelsGap [1].width = 30f;
		paidLevelsGap [1].height = 30f;
		paidLevelsGap [2].x = 240f;
		paidLevelsGap [2].y = 162f;
		paidLevelsGap [2].width = 30f;
		paidLevelsGap [2].height = 30f;
		paidLevelsGap [3].x = 240f;
		paidLevelsGap [3].y = 225f;
		paidLevelsGap [3].width = 30f;
		paidLevelsGap [3].height = 30f;
		paidLevelsGap [4].x = 316f;
		paidLevelsGap [4].y = 215f;
		paidLevelsGap [4].width = 30f;
		paidLevelsGap [4].height = 30f;
		paidLevelsGap [5].x = 355f;
		paidLevelsGap [5].y = 125f;
		paidLevelsGap [5].width = 30f;
		paidLevelsGap [5].height = 30f;
		paidLevelsGap [6].x = 440f;
		paidLevelsGap [6].y = 125f;
		paidLevelsGap [6].width = 30f;
		paidLevelsGap [6].height = 30f;
		paidLevelsGap [7].x = 434f;
		paidLevelsGap [7].y = 255f;
		paidLevelsGap [7].width = 30f;
		paidLevelsGap [7].height = 30f;
		paidLevelsGap [8].x = 48f;
		paidLevelsGap [8].y = 135f;
		paidLevelsGap [8].width = 30f;
		paidLevelsGap [8].height = 30f;
		paidLevelsGap [9].x = 396f;
		paidLevelsGap [9].y = 20f;
		paidLevelsGap [9].width = 30f;
		paidLevelsGap [9].height = 30f;

		// Drawing the buttons
		for(int i = 0; i < paidLevelsGap.Length; i++) {
			// Every level is passed as available, so none uses the locked texture here.
			DrawButtonAbsolutePos(paidLevelsGap[i], "Level" + i,data[i], true);
		}


	}
	
	/*
	 * Method that draws Un fair
	 */
	private void DrawUnFair(){
		// Capturing background
		mMapTexture = BackgroundUF;
		
		// Drawing it
		GUI.DrawTexture(mMapPosition, mMapTexture);		
		
		// Getting data for generating button positions
		GameManager.LevelData[] data = mManager.GetLevelsForActualWorld();
		
		// Ten spots for the second world on the same 480x320 grid; it also needs at least ten
		// levels of data.
		Rect [] paidLevelsGap = new Rect[10];
		paidLevelsGap[0].x = 300;
		paidLevelsGap[0].y = 90f;
		paidLevelsGap[0].width = 30f;
		paidLevelsGap[0].height = 30f;
		paidLevelsGap[1].x = 220;
		paidLevelsGap[1].y = 90f;
		paidLevelsGap[1].width = 30f;
		paidLevelsGap[1].height = 30f;
		paidLevelsGap[2].x = 300;
		paidLevelsGap[2].y = 170f;
		paidLevelsGap[2].width = 30f;
		paidLevelsGap[2].height = 30f;
		paidLevelsGap[3].x = 140;
		paidLevelsGap[3].y = 160f;
		paidLevelsGap[3].width = 30f;
		paidLevelsGap[3].height = 30f;
		paidLevelsGap[4].x = 405;
		paidLevelsGap[4].y = 120f;
		paidLevelsGap[4].width = 30f;
		paidLevelsGap[4].height = 30f;
		paidLevelsGap[5].x = 140;
		paidLevelsGap[5].y = 240f;
		paidLevelsGap[5].width = 30f;
		paidLevelsGap[5].height = 30f;
		paidLevelsGap[6].x = 405;
		paidLevelsGap[6].y = 190f;
		paidLevelsGap[6].width = 30f;
		paidLevelsGap[6].height = 30f;
		paidLevelsGap[7].x = 240;
		paidLevelsGap[7].y = 240f;
		paidLevelsGap[7].width = 30f;
		paidLevelsGap[7].height = 30f;
		paidLevelsGap[8].x = 130;
		paidLevelsGap[8].y = 90f;
		paidLevelsGap[8].width = 30f;
		paidLevelsGap[8].height = 30f;
		paidLevelsGap[9].x = 310;
		paidLevelsGap[9].y = 230f;
		paidLevelsGap[9].width = 30f;
		paidLevelsGap[9].height = 30f;

		// Drawing the buttons
		for(int i = 0; i < paidLevelsGap.Length; i++) {
			// Same rule as the other map: data must hold at least ten entries.
			DrawButtonAbsolutePos(paidLevelsGap[i], "Level" + i, data[i], true);
		}
	}
	
	/*
	 * Relations of the current screen to the 480x320 reference
	 */
	private void UpdateScreen(){
		xRelation = Screen.width / 480f;
		yRelation = Screen.height / 320f;
	}
	
	/*
	 * This function draws an effect over the texture image given
	 * It draws a texture image but with a bit scaled size
	 */
	private void DrawScaleEffectTexture(Texture2D image, float xPos, float yPos){
		// Scale factor oscillating over time
		float scaleFactor = 0.8f + (Mathf.Sin(Time.time * 8) * 0.25f);
		// Scale swings between 0.55 and 1.05 about eight radians per second; e.g. at its peak a
		// 40-pixel arrow with xRelation 2 is 84 pixels wide.
		float sizeX = scaleFactor * (image.width * xRelation);
		float sizeY = scaleFactor * (image.height * yRelation);
		// Centred on the given point, so the image grows and shrinks in place.
		Rect r = new Rect(xPos - sizeX/2, yPos - sizeY/2, sizeX, sizeY);	
		GUI.DrawTexture(r, image);
	}
}
