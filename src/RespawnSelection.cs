using UnityEngine;

/// <summary>
/// Select a respawn from a GUI for testing without restarting position
/// </summary>
public class RespawnSelection : MonoBehaviour
{
	public Transform[] RespawnArray;
	public Transform SelectedRespawn;

	private bool mReinit;
	private bool mShowMenu;

	// Update is called once per frame
	public void Update ()
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			GameObject ball = GameObject.Find("BolaGolf");
			if(ball && SelectedRespawn)
			{
				// Moves the ball through the RestartLevel on this same object, without restarting the level.
				RestartLevel restart = (RestartLevel)(this.GetComponent(typeof(RestartLevel)));
				restart.RestartAtPosition(SelectedRespawn.position, false);
				mReinit = true;
			}
		}
		else if(Input.GetKeyDown(KeyCode.Q) && Input.GetKey(KeyCode.LeftShift))
		{
			mShowMenu = !mShowMenu;
		}
	}
	
	public void LateUpdate()
	{
		GameObject ball = GameObject.Find("BolaGolf");
		if(ball)
		{
			if(mReinit)
			{
				MonoBehaviour behaviour=(MonoBehaviour)(ball.GetComponent("DontGoThroughObjects"));
				behaviour.enabled=true;

				mReinit=false;
			}
		}			
	}

	/// <summary>
	/// GUI Rendering
	/// </summary
	public void OnGUI()
	{
		if(mShowMenu==true)
		{
			//Draw a respawn selection
			int yOffset = 20;
			// Buttons are stacked 30 pixels apart starting at y=20, e.g. the third at y=80.
			for(int i = 0; i < RespawnArray.Length; i++)
			{
				#region RespawnButton
				Rect rectButton = new Rect(200, yOffset, 150, 20);
				if(GUI.Button(rectButton,RespawnArray[i].name))
				{
					SelectedRespawn=RespawnArray[i];
				}
				#endregion
				
				yOffset+=30;
			}
		}	
	}
	
	/// <summary>
	/// Find camera if attached or else return a main camera in the scene
	/// </summary>
	public Camera FindCamera()
	{
		if (this.camera)
			return this.camera;
		else
			return Camera.main;
	}
}
