/*
 * Draws a developer screen with two stacked buttons that reset saved data and unlock levels
 * through the GameManager, plus a back button in the lower-left corner that returns to the main
 * menu. Start caches the screen scale ratios, the manager found by tag and the button styles, and
 * OnGUI uses all of them, so Start has to run before the first OnGUI call.
 */
using UnityEngine;

public class DevelopersMenu : MonoBehaviour
{
	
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
	// Use this for initialization
	public void Start ()
	{
		//Section for save resolution divergences between the gui and the unity screen
		xRelation = Screen.width/480f;
		yRelation = Screen.height/320f;
		
		//Gets the components
		GameObject manager = GameObject.FindWithTag("GameManager");
		mManager = manager.GetComponent(typeof(GameManager)) as GameManager;
		
		//Sets the skin
		mButtonsStyle = Skin.GetStyle("LevelButtons");
		
		//Sets the normal font
		if(FontToUse != null)
		{
			mButtonsStyle.font = FontToUse;
		}
		
		// A zero alpha in FontColor keeps the skin's own text colors.
		if(FontColor.a > 0)
		{
			mButtonsStyle.normal.textColor  = FontColor;
			mButtonsStyle.active.textColor  = FontColor;
		}
		
	
		// A copy, so changing its alignment leaves the skin's LevelButtons style untouched.
		mLevelButtonsStyle = new GUIStyle(Skin.GetStyle("LevelButtons"));
		mLevelButtonsStyle.alignment = TextAnchor.UpperLeft;

	}
	
	public void OnGUI ()
	{
		//Draw background
		if(Background != null)
		{
			Rect backgroundRect = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(backgroundRect, Background);
		}
		
		//Reset data Button
		Rect pos = PositionForButtons;
		
		// Only the position is scaled: the button is drawn at the origin with its unscaled size
		// under a translate-only matrix, so x 100 on a 960-wide screen lands at 200.
		Vector3 scAdjust = new Vector3(pos.x * xRelation, pos.y * yRelation, 0.0f);
		pos.y = 0;	pos.x	=	0;
		
		GUI.matrix= Matrix4x4.TRS(scAdjust, Quaternion.AngleAxis(0f, Vector3.forward), new Vector3(1.0f, 1.0f, 1.0f));		
		
		if(GUI.Button(pos,mManager.Texts().GetText("RESET_DATA"), mButtonsStyle))   
		{
			mManager.ResetData();
		}
		
		//Unlock Levels Button
		pos = PositionForButtons;
		// The offset is added in reference units before scaling.
		pos.y += VerticalSeparationBetweenButtons;
		
		scAdjust = new Vector3(pos.x * xRelation, pos.y * yRelation, 0.0f);
		pos.y = 0;	pos.x	=	0;
		
		GUI.matrix= Matrix4x4.TRS(scAdjust, Quaternion.AngleAxis(0f, Vector3.forward), new Vector3(1.0f, 1.0f, 1.0f));		
		
		if(GUI.Button(pos,mManager.Texts().GetText("UNLOCK_LEVELS"), mButtonsStyle))   
		{
			mManager.UnlockLevels();
		}
		
		// Resets the matrix so the back button uses raw screen pixels.
		GUI.matrix = Matrix4x4.identity;
		//Back to main GUI
		Rect posBack = new Rect(0, Screen.height - 40, 40, 40);
		
		if(GUI.Button(posBack, "", mLevelButtonsStyle))
		{
			mManager.GoToMainMenu();
		}
	}
}
