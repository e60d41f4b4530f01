/*
 * Shows restart and next-level buttons in the lower quarter of the screen; restart goes through
 * the LevelStates component on the object named LevelScripts.
 */
using UnityEngine;

public class EndMenu : MonoBehaviour {
	
	public int NextLevel;
	
	public void OnGUI()
	{
		float buttonWidth = 100.0f;
		float buttonHeight = 50.0f;
		
		Rect pos	=	new Rect(50, (Screen.height/4)*3, buttonWidth, buttonHeight);
		
		if(GUI.Button(pos,"Restart Level"))
		{
			RestartLevel();
		}
		pos	=	new Rect((Screen.width/4)*3, (Screen.height/4)*3, buttonWidth, buttonHeight);
		
		if(GUI.Button(pos,"Next level"))
		{
			// Only indices 1 to 9 load that scene; 0, 10 or any other value loads scene 0.
			if(NextLevel >0 && NextLevel < 10)
			{
				Application.LoadLevel(NextLevel);

			}else
			{
				Application.LoadLevel(0);
			}
		}
	}
	
	public void RestartLevel()
	{
		//gets the script manager
		GameObject managerObj = GameObject.Find("LevelScripts");
		LevelStates manager = managerObj.GetComponent(typeof(LevelStates)) as LevelStates;
		
		//change the state to restart level
		manager.RestartLevel();

 	}
}
