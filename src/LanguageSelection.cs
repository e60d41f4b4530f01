using UnityEngine;

/// <summary>
/// Language selection menu.
/// </summary>
public class LanguageSelection : MonoBehaviour {
	
	// Background texture for the main menu
	public Texture2D Background;
	
	// Position for language selection buttons
	public Rect PositionForButtons;
	
	// Vertical separation between buttons
	public float VerticalSeparationBetweenButtons;
	
	// Buttons style	
	public GUISkin Skin;
	
	// Font to use for buttons
	public Font FontToUse;
	
	// Font color
	public Color FontColor;

	// X and Y relation for buttons positions
	private float xRelation;
	/// <summary>
	/// Positions are authored for a 480x320 reference screen; e.g. on 960x640 both relations are 2,
	/// so a button at x 100 draws at x 200.
	/// </summary>
	private float yRelation;
	
	// Style used for buttons
	private GUIStyle mButtonsStyle;
	private GUIStyle mLevelButtonsStyle;
	
	// Who manages the levels
	private GameManager mManager;
	
	// Buttons string
	private
	string[] mButtonsString;
	
	// Bool values for every language button
	private
	bool[] mBoolValues;
	
	// Selected language
	private
	int mSelectedLanguage;
	
	/* Called when the object is instantiated */
	public void Start(){
		// Getting relation between positions of buttons
		xRelation = Screen.width / 480f;
		// Must run before any OnGUI call, since the return button size is built from these values.
		yRelation = Screen.height / 320f;
		
		// Getting game manager
		GameObject go = GameObject.FindWithTag("GameManager");
		// Requires an object tagged GameManager with a GameManager component in the scene, or the
		// lookup below fails.
		mManager = go.GetComponent(typeof(GameManager)) as GameManager;
		
		// Getting style for buttons
		mButtonsStyle = Skin.GetStyle("CampaignButtons");
		
		// If we have to change the font use it
		if(FontToUse != null){
			// This changes the skin's shared style, so every other user of "CampaignButtons" gets
			// the same font.
			mButtonsStyle.font = FontToUse;
		}
		
		// If alpha of font color is > 0, we have to change the font color
		if(FontColor.a > 0){
			// An alpha of zero means no color override; the skin's colors stay as they are.
			mButtonsStyle.normal.textColor = FontColor;
			mButtonsStyle.active.textColor = FontColor;
		}
		// Must run after the style is set up and the manager is cached, because it reads texts
		// through the manager.
		ReloadLanguages ();
			
		// Copied so that changing the alignment does not affect other menus that use the shared
		// "LevelButtons" style.
		mLevelButtonsStyle = new GUIStyle(Skin.GetStyle("LevelButtons"));
		mLevelButtonsStyle.alignment = TextAnchor.UpperLeft;
		
		// Getting selected language to show which one is selected
		mSelectedLanguage = (int) mManager.Texts ().GetLoadedLanguage ();
	}
	
	/* Called every frame */
	public void Update(){
		// Getting relation between positions of buttons
		xRelation = Screen.width / 480f;
		// Recomputed every frame so a rotation or resize changes the layout without restarting the
		// menu.
		yRelation = Screen.height / 320f;
	}
	
	/* Called to draw the interface */
	public void OnGUI(){
		// Drawing background texture
		if(Background != null){
			Rect mapPosition = new Rect(0, 0, Screen.width, Screen.height);	
			GUI.DrawTexture(mapPosition, Background);
		}

		// Get the actual loaded selection
		int oldSelection = mSelectedLanguage;

		// Drawing a grid of buttons according to the specified parameters
		mSelectedLanguage = GUI.SelectionGrid(PositionForButtons, mSelectedLanguage, mButtonsString, 1);
		
		// Load language if selected
		if (mSelectedLanguage != oldSelection) {
			// The grid index is cast straight to the enum, so the grid order must match the
			// declaration order of Languages.
			mManager.Texts().LoadLanguage((LanguageManager.Languages)mSelectedLanguage);
			// The labels are rebuilt because the button names themselves come from the language
			// that was just loaded.
			ReloadLanguages ();
		}

		// Resets any rotation or translation left by earlier GUI drawing so the return button sits
		// at the bottom-left corner.
		GUI.matrix = Matrix4x4.identity;
		// A 40x40 reference square anchored to the bottom edge; on 960x640 it becomes 80x80 at y
		// 560.
		Rect returnMenuLevelPosition = new Rect (0, Screen.height - 40f * yRelation, 40f * xRelation, 40f * yRelation);
		if (GUI.Button (returnMenuLevelPosition, "", mLevelButtonsStyle)) {
			// Opened by the GameManager, with no options menu above it: back to the main menu.
			if (transform.parent == null) {
				mManager.GoToMainMenu ();
				return;
			}
			// Under the OptionsMenu that created it (ShowMenu), back returns there.
			OptionsMenu menu = transform.parent.GetComponent (typeof(OptionsMenu)) as OptionsMenu;
			menu.OnCloseMenu ();
			// Detached before Destroy, which only takes effect at the end of the frame, so the
			// parent stops treating it as a child at once.
			transform.parent = null;
			Destroy (gameObject);
			
		}
	}

	/*
	 * Method to draw a language button from its position
	 */
	private bool DrawLanguageButton(Rect pos, LanguageManager.Languages lang){
		// Modificando la matriz recuperando valores indentidad
		Vector3 positionMatrix = new Vector3(pos.x * xRelation, pos.y * yRelation, 0);
		// The offset now lives in the matrix, so the rect itself has to start at the origin.
		pos.y = 0;
		pos.x = 0;
		Quaternion rotationMatrix = Quaternion.AngleAxis(0, Vector3.forward);
		Vector3 scaleMatrix =  new Vector3(1, 1, 1);	
		GUI.matrix = Matrix4x4.TRS(positionMatrix, rotationMatrix, scaleMatrix);		
		// Dibujando los botones con la matriz modificada
		if(GUI.Toggle(pos ,mBoolValues[(int) lang] ,mButtonsString[(int) lang], mButtonsStyle)){
			mManager.Texts().LoadLanguage(lang);
			ReloadLanguages();
			return true;
		}
		return false;
	}
	
	/*
	 * Method to refresh the buttons strings
	 */
	private void ReloadLanguages(){
		// One entry per language; the enum values run from zero with no gaps so they can be used as
		// indices.
		int numLanguages = (int)LanguageManager.Languages.Size;
		
		mButtonsString = new string[numLanguages];
		mBoolValues = new bool[numLanguages];
		
		for(int i=0; i < numLanguages; i++){
			LanguageManager.Languages lang = (LanguageManager.Languages) i;
			
			// Cogemos el texto del fichero de lenguaje
			mButtonsString[i] = mManager.Texts().GetText(lang.ToString().ToUpper());
			// Ponemos los booleanos a false para cada idioma
			mBoolValues[i] = false;
		}
		// Ponemos el booleano del idioma activo a true
		mBoolValues[(int)mManager.Texts().GetLoadedLanguage()] = true;
	}
}
