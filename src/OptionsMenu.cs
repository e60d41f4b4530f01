using UnityEngine;

/*
 * Options menu
 */
public class OptionsMenu : MonoBehaviour {
	
	// Background texture for the options menu
	public Texture2D Background;
	
	// Texture for spain flag
	public Texture2D SpainFlag;
	
	// Texture for English flag
	public Texture2D EnglishFlag;
	
	// Instructions prefab
	public Object InstructionsPrefab;
	
	// Language selection prefab
	public Object LanguageSelectionPrefab;
	
	// Credits prefab
	public Object CreditsPrefab;
	/// <summary>
	/// Authored in 480x320 units and scaled at draw time.
	/// </summary>
	public Rect PositionForSliderFX;
	public Rect PositionForSliderMusic;
	public Rect PositionForToggleCamera;
	public Rect PositionForToggleTips;
	public Rect PositionForSliderSensibility;
	public Rect PositionForButtonLanguage;
	public Rect PositionForButtonInstructions;
	public Rect PositionForButtonCredits;
	
	// Buttons style	
	public GUISkin Skin;
	
	// Font to use for buttons
	public Font FontToUse;
	
	// Font color
	public Color FontColor;
	
	// Style used for buttons
	private GUIStyle mButtonsStyle;
	
	// Style for chapter buttons
	private GUIStyle mLevelButtonsStyle;
	
	// Style for toggle buttons
	private GUIStyle mToggleStyle;
	
	// Style for sliders
	private GUIStyle mSliderStyle;
	
	// Style for thumbs
	private GUIStyle mThumbStyle;
	
	// Style for Labels
	private GUIStyle mLabelStyle;
	
	// Who manages the levels, audio, score and time of the game
	private GameManager mManager;

	// Audio volume for music
	private float mMusicVolume;
	
	// Audio volume for FX
	private float mFXVolume;
	
	// Get the last value of the camera toggle
	private bool mCameraToggle;
	
	// Get the last value of the tips toggle
	private bool mTipsToggle;
	
	// Sens value
	private float mSensibility;
	
	// If we are shows a menu into this menu
	private bool mShowingOtherMenu;
	
	// For screen and stored values relations
	private float xRelation = 1, yRelation = 1;
	
	// Works as a cache for our music
	private Object [] mMusicObjects;
	
	/// <summary>
	/// Empty constructor; MonoBehaviour setup belongs in Start, not here.
	/// </summary>
	public OptionsMenu(){
	}
	
	/* Called when the object is instantiated */
	public void Start(){
		// Only computed at start, so this screen does not follow later resizes.
		xRelation = Screen.width / 480f;
		yRelation = Screen.height / 320f;
		
		// Requires the tagged GameManager; every setting is read from it and written back to it.
		GameObject go = GameObject.FindWithTag("GameManager");
		mManager = go.GetComponent(typeof(GameManager)) as GameManager;
		
		// Copied so that left alignment does not change the main menu's shared style.
		mButtonsStyle = new GUIStyle(Skin.GetStyle("MainMenuButtons"));
		mButtonsStyle.alignment = TextAnchor.MiddleLeft;
		
		if(FontToUse != null){
			mButtonsStyle.font = FontToUse;
		}
		
		if(FontColor.a > 0){
			mButtonsStyle.normal.textColor = FontColor;
			mButtonsStyle.active.textColor = FontColor;
		}
		
		// Copied so that the upper-left alignment stays local to this menu.
		mLevelButtonsStyle = new GUIStyle(Skin.GetStyle("LevelButtons"));
		mLevelButtonsStyle.alignment = TextAnchor.UpperLeft;
		
		mToggleStyle = Skin.GetStyle("OptionsToggles");
		
		mSliderStyle = Skin.GetStyle("OptionsSlider");
		mThumbStyle = Skin.GetStyle("OptionsThumb");
		
		mLabelStyle = Skin.GetStyle("OptionsLabel");
		
		// Getting the volume for music sounds
		mMusicObjects = FindObjectsOfTypeAll(typeof(Music));
		// Local copies let OnGUI find out whether the music slider moved during this frame.
		mMusicVolume = mManager.MusicVolume;
		
		// Getting the volume for FX sounds
		mFXVolume = mManager.FXVolume;
		
		// Getting toggle buttons values
		mCameraToggle = mManager.AutomaticCameraOrientation;
		mTipsToggle = mManager.ShowTips;
		
		// Getting sensibility
		mSensibility = mManager.Sensibility;
		
		// We are not showing any menu into this one
		mShowingOtherMenu = false;
	}
	
	/* Called to draw the interface */
	public void OnGUI(){
		// Getting alignment
		TextAnchor alignment = mLabelStyle.alignment;
		
		// We enable GUI calls or not
		GUI.enabled = !mShowingOtherMenu;
		
		// Drawing background texture
		if(Background != null){
			Rect mapPosition = new Rect(0, 0, Screen.width, Screen.height);	
			GUI.DrawTexture(mapPosition, Background);
		}
		
		
		
		// Drawing FX Volume Slider
		float previousMusicVolume = mMusicVolume;
	
		Rect r = PositionForSliderFX;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		mFXVolume = GUI.HorizontalSlider(r, mFXVolume, 0.0f, 1.0f, mSliderStyle, mThumbStyle);
		
		// Drawing Music Volume Slider
		r = PositionForSliderMusic;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		mMusicVolume = GUI.HorizontalSlider(r, mMusicVolume, 0.0f, 1.0f, mSliderStyle, mThumbStyle);
		
		// Drawing sensibility Slider
		r = PositionForSliderSensibility;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		// The range comes from the manager, so limits can change without editing this menu.
		mSensibility = GUI.HorizontalSlider(r, mSensibility, mManager.GetMinSensibility(), mManager.GetMaxSensibility(), mSliderStyle, mThumbStyle);
		
		// Drawing Automatic Camera Orientation Toggle button
		r = PositionForToggleCamera;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		mCameraToggle = GUI.Toggle(r, mCameraToggle, "", mToggleStyle);
		
		// Drawing Tips Toggle Button
		r = PositionForToggleTips;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		mTipsToggle = GUI.Toggle(r, mTipsToggle, "", mToggleStyle);
		
		// Drawing Sliders Titles
		r = PositionForSliderSensibility;
		// Labels sit in an 80-unit box left of their control; e.g. a slider at x 200 gets its
		// label from x 120 to 200.
		r.x -= 80;
		r.width = 80;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		GUI.Label(r, mManager.Texts().GetText("SENSIBILITY"), mLabelStyle);
		// Drawing Toggles Titles
		r = PositionForToggleCamera;
		r.x -= 80;
		r.width = 80;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		GUI.Label(r, mManager.Texts().GetText("AUTOMATIC_ORIENTATION"), mLabelStyle);
		r = PositionForToggleTips;
		r.x -= 80;
		r.width = 80;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		GUI.Label(r, mManager.Texts().GetText("TIPS"), mLabelStyle);
		
		// Drawing Language Button
		LanguageManager.Languages loadedLanguage = mManager.Texts().GetLoadedLanguage();
		
		// Shows the flag of the language to switch to, not the one currently loaded.
		Texture2D buttonImage = (loadedLanguage == LanguageManager.Languages.Spanish) ? EnglishFlag : SpainFlag;
		r = PositionForButtonLanguage;
		// Uses the texture's pixel size before scaling, so the flag scales with the screen like
		// the other controls.
		r.width = buttonImage.width;
		r.height = buttonImage.height;
		Rect textLabelPosition = r;
		textLabelPosition.x -= 15;
		// Lifts the label above the flag: the flag height minus 10 reference units.
		textLabelPosition.y -= r.height - 10;
		textLabelPosition.width += 15;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
		// Changes the shared style; it is restored below, and before the early return on closing.
		mLabelStyle.alignment = TextAnchor.MiddleCenter;
		
		textLabelPosition.x *= xRelation;
		textLabelPosition.y *= yRelation;
		textLabelPosition.width *= xRelation;
		textLabelPosition.height *= yRelation;
		GUI.matrix = Matrix4x4.identity;
		// Modifico la posición donde se pinta la etiqueta Lengua
		GUI.Label (textLabelPosition, mManager.Texts().GetText("LANGUAGE"), mLabelStyle);

		if(GUI.Button(r, buttonImage, mLevelButtonsStyle)) 
		{
			// Switches at once; labels pick up the new texts on the next redraw.
			mManager.Texts().LoadNextLanguage();
		}

		
		
		// Drawing Instructions Button
		GUI.matrix = Matrix4x4.identity;




		r = PositionForButtonInstructions;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;
			
		if(GUI.Button(r, mManager.Texts().GetText("INSTRUCTIONS"), mButtonsStyle))
		{
			// Opens a child menu and locks this one until it calls OnCloseMenu.
			ShowMenu(InstructionsPrefab);
		}
		// Drawing Credits Button
		GUI.matrix = Matrix4x4.identity;
		r = PositionForButtonCredits;
		r.x *= xRelation;
		r.y *= yRelation;
		r.width *= xRelation;
		r.height *= yRelation;

		if(GUI.Button(r, mManager.Texts().GetText("CREDITS"), mButtonsStyle))
		{
			ShowMenu(CreditsPrefab);
		}

		GUI.matrix = Matrix4x4.identity;
		Rect returnMenuLevelPosition = new Rect (0, Screen.height - 40f * yRelation, 40f * xRelation, 40f * yRelation);
		// Leaving saves settings, tells the main menu to show itself again, and removes this
		// screen.
		if (GUI.Button (returnMenuLevelPosition, "", mLevelButtonsStyle)) {
			// Modificando los valores en el control del juegeo: mManager
			mManager.SaveOptionsData();
			// DontRequireReceiver lets this screen close under a parent with no OnCloseOptions.
			transform.parent.SendMessage("OnCloseOptions", null, SendMessageOptions.DontRequireReceiver);
			transform.parent = null;
			Destroy(gameObject);
			mLabelStyle.alignment = alignment;
			return;
		}

		
		// We change the label back to original value
		mLabelStyle.alignment = alignment;
		
		
		// Saving changes
		// Modificando el valor de los componentes del objeto Music, por eso se hace un FindObjectsOfTypeAll para coger todos
		// los objetos de tipo Música, pero serán modificadas las variables internas del componente Music
		// perteneciente a todos los GameObject con el componente Music
		if(mMusicVolume != previousMusicVolume){
			// Every Music component gets the new volume so that all players stay in step.
			foreach(Object obj in mMusicObjects){
				Music music = (Music) obj;
				//if music object is not destroyed
				if(music){
					music.ChangeVolume(mMusicVolume);
				}
			}
			// Stored so that music started later plays at this volume.
			mManager.MusicVolume = mMusicVolume;
		}
		
		// Written to the manager every frame; saving to storage happens only when the screen is
		// closed.
		mManager.FXVolume = mFXVolume;
		mManager.AutomaticCameraOrientation = mCameraToggle;
		mManager.ShowTips = mTipsToggle;
		mManager.Sensibility = mSensibility;
	}
	
	/*
	 * Method to show instructions menu
	 */
	void ShowMenu(Object prefab){
		// The prefab must be a GameObject; its root is parented here so it can find this menu and
		// call OnCloseMenu.
		GameObject newMenu = Instantiate(prefab) as GameObject;
		newMenu.transform.parent = transform;
		mShowingOtherMenu = true;
	}
	
	// This method is send by instructions menu to indicate that we have to activate again this menu
	public void OnCloseMenu(){
		mShowingOtherMenu = false;
	}
}
