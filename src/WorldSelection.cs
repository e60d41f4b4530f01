/*
 * Draws a full-screen world selection menu: a background texture and one button per world, laid
 * out on a 480 by 320 reference screen and scaled to the real one. Clicking a button records that
 * world and passes it to the game manager. Start must run before OnGUI, since it sets the scale
 * factors and the button style.
 */
using System;
using UnityEngine;

public class WorldSelection : MonoBehaviour {
	
	public Texture2D Background;
	public Rect PositionForFirstButton;
	public float VerticalSeparationBetweenButtons;
	public GUISkin Skin;
	public Font FontToUse;
	public Color FontColor;

	private float xRelation;
	private float yRelation;
	private GUIStyle mStyle;
	private GameManager mManager;
	private GameManager.World mSelectedWorld;

	// Use this for initialization
	public void Start () {
		// On a 960 by 640 screen both factors are 2, so a button placed at (10, 50) is drawn at
		// (20, 100).
		xRelation 	= Screen.width/480f;
		yRelation 	= Screen.height/320f;
		var go 		= GameObject.FindWithTag("GameManager");
		mManager 	= go.GetComponent(typeof(GameManager)) as GameManager;
		
		mStyle = Skin.GetStyle("GenericButtons");
		if(FontToUse != null) mStyle.font = FontToUse;
		// A zero alpha leaves the skin's own text colours untouched.
		if(FontColor.a > 0) {
			mStyle.normal.textColor = FontColor;
			mStyle.active.textColor = FontColor;
		}
	}
	
	public void OnGUI () {
		if(Background != null)	{
			var pos = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(pos, Background);
		}
		
		GameManager.World w;
		Rect buttonPos;
		// One button per World value below Size, stacked VerticalSeparationBetweenButtons apart
		// from the first button.
		for(int count = 0; count < ((int)GameManager.World.Size); count++) {
			buttonPos = PositionForFirstButton;
			buttonPos.y += count*VerticalSeparationBetweenButtons;
			w         = (GameManager.World)(count);
			if(DrawWorldButton(buttonPos, w.ToString())) {
				mSelectedWorld = w;
				mManager.SetWorld(mSelectedWorld);
			}
		}		
	}
	
	private bool DrawWorldButton(Rect pos, string world) {
		Vector3 translation = new Vector3(pos.x*xRelation, pos.y*yRelation, 0);
		pos.y               = 0;
		pos.x               = 0;
		Quaternion quatern  = Quaternion.AngleAxis(0, Vector3.forward);
		Vector3 size        = new Vector3(1, 1, 1);
		
		// Only the position is scaled; with a unit scale, the button keeps its unscaled width and
		// height.
		GUI.matrix          = Matrix4x4.TRS(translation, quatern, size);
		
		if(GUI.Button(pos, world, mStyle)) return true;
		return false;
	}
}
