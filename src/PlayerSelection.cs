/*
 * Draws a character-select screen with Unity's immediate-mode GUI: a full-screen background, one
 * tilted button per character and a back button to the main menu. Positions are authored against a
 * 480x320 layout and scaled per axis to the real screen. Start caches the GameManager, the styles,
 * the per-character textures and the current selection. Update drives a pulsing alpha that OnGUI
 * uses to draw the selected character's texture over its button, and a click on a character button
 * informs GameManager and moves the local highlight.
 */
using UnityEngine;

public partial class PlayerSelection : MonoBehaviour {
	
	//Textures
	public Texture2D Background; //Background texture should scale to browser width and height!
	/// <summary>
	/// Layout rect in 480x320 units; the angle is in degrees around the z axis, pivoting on the
	/// rect's top-left corner.
	/// </summary>
	public Rect PositionForZombie;
	public float AngleForZombie;
	public Rect PositionForSprunch;
	public float AngleForSprunch;
	public Texture2D ZombieTexture;
	public Texture2D SprunchTexture;
	
	//GUI
	public GUISkin Skin; //the skin to use
	public Font FontToUse; //the font for the buttons
	public Color FontColor; //the font color for the buttons
	
	//Other stuff
	public float FlickTime; //the time factor
	
	//Hidden stuff
	private float xRelation;
	private float yRelation;
	
	private GUIStyle mButtonsStyle;
	private GUIStyle mLevelButtonsStyle;

	private GameManager mManager;
	
	private GameManager.PlayerCharacter mSelected;
	/// <summary>
	/// Indexed by PlayerCharacter value; characters other than Zombie and Sprunch keep a null
	/// entry.
	/// </summary>
	private Texture2D[] mCharTextures;
	private float mAlphaCharacter;
	
	private string[] mButtonsString;
	
	[ContextMenu("Default values")]
	public void Defaults () {			
		Reset();
	}
	
	// Editor defaults: one slightly tilted button per character, side by side on the 480x320
	// screen, above the return button
	public void Reset () {
		PositionForZombie = new Rect(40, 50, 180, 220);
		AngleForZombie = -5;
		PositionForSprunch = new Rect(260, 50, 180, 220);
		AngleForSprunch = 5;
		FlickTime = 2;
	}
	
	public void Start () {
		xRelation = Screen.width/480f;
		yRelation = Screen.height/320f;
		
		GameObject obj = GameObject.FindWithTag("GameManager");
		mManager  = obj.GetComponent(typeof(GameManager)) as GameManager;
		
		mButtonsStyle = Skin.GetStyle("CampaignButtons");
		
		if( FontToUse != null )
			mButtonsStyle.font = FontToUse;
		if( FontColor.a > 0 ) {
			mButtonsStyle.normal.textColor = FontColor;
			mButtonsStyle.active.textColor = FontColor;
		}
		
		mCharTextures = new Texture2D[(int)GameManager.PlayerCharacter.Size];
		for (int i = 0; i < (int)GameManager.PlayerCharacter.Size; i++) {
			GameManager.PlayerCharacter character = (GameManager.PlayerCharacter)i;
			if( character == GameManager.PlayerCharacter.Zombie )
				mCharTextures[i] = ZombieTexture;
			else if( character == GameManager.PlayerCharacter.Sprunch )
				mCharTextures[i] = SprunchTexture;
		}
		
		// Copied, so changing its alignment leaves the skin's own "LevelButtons" style untouched.
		mLevelButtonsStyle = new GUIStyle(Skin.GetStyle("LevelButtons"));
		mLevelButtonsStyle.alignment = TextAnchor.UpperLeft;
		
		mSelected = mManager.GetSelectedPlayer();
	}
	
	public void OnGUI () {
		
		if( Background != null ) {
			Rect pos = new Rect(0,0,Screen.width,Screen.height);
			GUI.DrawTexture( pos, Background );
		}
		
		DrawPlayerButton(PositionForZombie, AngleForZombie, GameManager.PlayerCharacter.Zombie);
		DrawPlayerButton(PositionForSprunch, AngleForSprunch, GameManager.PlayerCharacter.Sprunch);
		
		// A clicked character button returns before restoring the matrix, so the rotation is
		// cleared here before the back button.
		GUI.matrix = Matrix4x4.identity;
		
		// At 960x640 both relations are 2, so the back button is 80x80 in the bottom-left corner.
		Rect butPos = new Rect(0,Screen.height-40*yRelation,40*xRelation,40*yRelation);
		if( GUI.Button(butPos, "", mLevelButtonsStyle) ) {
			mManager.GoToMainMenu();	
		}
	}
	
	private bool DrawPlayerButton (Rect pos, float angle, GameManager.PlayerCharacter character)
	{
		Rect buttonPos = GetScreenIndepRect(pos);
		// The origin moves into the matrix translation and the button is drawn at local (0,0), so
		// the rotation pivots on its corner.
		Vector3 originalPos = new Vector3(buttonPos.x, buttonPos.y, 0);
		buttonPos.y = 0;
		buttonPos.x = 0;
		Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		Vector3 scaleFactor = new Vector3(1,1,1);
		
		GUI.matrix = Matrix4x4.TRS( originalPos, rotation, scaleFactor );
		
		if( GUI.Button( buttonPos, "", mLevelButtonsStyle ) ) {
			mManager.SelectPlayer( character );
			mSelected = character;
			return true;
		}
		
		GUI.matrix = Matrix4x4.identity;
		
		if (mSelected == character) {
			buttonPos = pos;
			// The texture's pixel size is treated as 480x320 units and then scaled like the
			// button.
			buttonPos.width = mCharTextures[(int)character].width;
			buttonPos.height = mCharTextures[(int)character].height;
			
			Color c = new Color(1,1,1,mAlphaCharacter);
			GUI.color = c;
			GUI.DrawTexture(GetScreenIndepRect(buttonPos), mCharTextures[(int)character]);
		}
		
		GUI.color = Color.white;
		
		return false;
	}
	
	private void Update ()
	{
		// Example with FlickTime 2: the pulse repeats about every 1.57 s; sin 0.5 gives alpha 0.8,
		// and any sin above 0.7 clamps to 1.
		mAlphaCharacter = Mathf.Clamp(Mathf.Abs(Mathf.Sin(Time.time * FlickTime))+0.3f, 0.3f, 1);
	}
	
	private Rect GetScreenIndepRect (Rect norm)
	{
		// Recomputed on every call so rects follow screen size changes after Start.
		xRelation = Screen.width / 480f;
		yRelation = Screen.height / 320f;
		
		Rect screenIndepRect = new Rect(norm.x * xRelation, norm.y * yRelation, 
										norm.width * xRelation, norm.height * yRelation);
		return screenIndepRect;
	}
}
