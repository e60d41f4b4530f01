using UnityEngine;

public class CampaignSelection : MonoBehaviour
{
	// Position configuration receive from Unity interface
	public Texture2D Background;
	public Rect PositionForFirstButton;
	public Vector2 CampaignNameOffset;
	public float VerticalSeparationBetweenButtons;
	public GUISkin Skin;
	public Font FontToUse;
	public Color FontColor;
	
	//escalado
	float xRelation;
	float yRelation;
	
	// Own skin and element styles
	private GUIStyle mStyle;
	private GUIStyle mLevelButtonsStyle;
	
	// Manager instance
	private GameManager mManager;

	public void Start()
	{	
		//inicilizamos la relación de escalado	
		xRelation= Screen.width/480.0f;
		yRelation= Screen.height/320.0f;
		
		GameObject go = GameObject.FindWithTag("GameManager");
		mManager = go.GetComponent(typeof(GameManager)) as GameManager;
		
		// This class style is the same for all the buttons
		mStyle = Skin.GetStyle("CampaignButtons");
		// Font configuration
		if (FontToUse != null)
		{
			mStyle.font = FontToUse;
		}
		// Font color configuration
		if (FontColor.a > 0)
		{
			mStyle.normal.textColor = FontColor;
			mStyle.active.textColor = FontColor;
		}
		
		// Copied so the alignment change does not alter the shared skin style, unlike mStyle,
		// which edits the skin's own style.
		mLevelButtonsStyle = new GUIStyle(Skin.GetStyle("LevelButtons"));
		mLevelButtonsStyle.alignment = TextAnchor.UpperLeft;
	}
	
	public void OnGUI()
	{
		// Background ting
		if (Background != null)
		{
			Rect backgroundPos = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(backgroundPos, Background);
		}

		// Buttons
		// Get the campaigns to draw their menu entry
		GameManager.Campaign[] campaigns = mManager.Campaigns;
		for (int i=0; i<campaigns.Length; ++i)
		{
			// Calculation of the position of the button depending on its order
			Rect position = PositionForFirstButton;
			position.y += i * VerticalSeparationBetweenButtons;
			// Instance and draw the entry
			if (DrawCampaignButton(position, campaigns[i]))
			{
				// Selected the campaign for playing it
				mManager.SetCampaignToPlay(campaigns[i]);
			}
		}
		
		// boton para volver
		// reseteamos los valores para no tener que reescalar por pantallas
		GUI.matrix = Matrix4x4.identity;
		
		Rect posboton= new Rect(0, Screen.height-40*yRelation, 40*xRelation, 40*yRelation);
		if (GUI.Button(posboton, "", mLevelButtonsStyle))
		{
			mManager.GoToGameModeSelection();
		}
	}
	
	// Builds an entry of the game menu with the campaign info
	// It uses the config vars as a start
	private bool DrawCampaignButton(Rect pos, GameManager.Campaign c)
	{
		// We need to scale the Rect by the screen resolution
		Vector3 position = new Vector3(pos.x*xRelation, pos.y*yRelation, 0);
		// Only the position moves into the matrix; width and height stay unscaled.
		pos.y = 0;
		pos.x = 0;
	    // Config matrix
		
		
			Quaternion rotation = Quaternion.AngleAxis(0, Vector3.forward);
			Vector3 scale = new Vector3(1f,1f,1f);
			GUI.matrix = Matrix4x4.TRS(position, rotation,scale);
		
		if (GUI.Button(pos, "      " + c.Name, mStyle))
		{
			return true;
		}

		return false;
	}
}
