/*
 * Moves the ball tagged "BolaGolf" to a given position and can send a level restart to every
 * object. RestartAtPosition turns off the ball's DontGoThroughObjects behaviour before the move
 * and sets mReinit. The next LateUpdate turns it back on and stops the GolfBall simulation. It
 * needs Start to have found the ball first.
 */
using UnityEngine;

/// <summary>
/// Manages the reset of the ball to the restart point at the start of the game
/// </summary>
public class RestartLevel : MonoBehaviour
{
	public Transform StartPosition;
	/// <summary>
	/// Set by RestartAtPosition and cleared by LateUpdate, so the late work runs once per restart.
	/// </summary>
	private bool mReinit;
	private GameObject mBall;
	private bool mRestartLevel;
	
	public void Start()
	{
		mReinit = false;
		mBall = GameObject.FindWithTag("BolaGolf");
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.R))
		{
			if(mBall && StartPosition)
				RestartAtPosition(StartPosition.transform.position,StartPosition.transform.localEulerAngles, true);
		}
	}
	
	public void LateUpdate()
	{
		if(mBall)
		{
			if(mReinit)
			{
				MonoBehaviour behaviour=(mBall.GetComponent("DontGoThroughObjects") as MonoBehaviour);
				behaviour.enabled=true;

				mReinit=false;
				
				GameObject mainBall = GameObject.FindWithTag("Main Ball");	
				GolfBall scriptGolf=(GolfBall)(mainBall.GetComponent(typeof(GolfBall)));
				// A level restart passes (false, false, true) and a plain move passes (true, true,
				// false).
				scriptGolf.StopSimulation(!mRestartLevel, !mRestartLevel, mRestartLevel);
				
			}
		}			
	}
	
	public void RestartAtPosition(Vector3 pos,bool restartLevel)
	{
		RestartAtPosition(pos,new Vector3(0,0,0),restartLevel);
	}
	
	public void RestartAtPosition(Vector3 pos,Vector3 rot,bool restartLevel)
	{
		mRestartLevel = restartLevel;
		mReinit=true;
		GameObject logicBall = GameObject.Find("Bola Principal/LogicBall");
		
		if(mRestartLevel)
		{
			RestartLogic();
		}
		
		MonoBehaviour behaviour=(mBall.GetComponent("DontGoThroughObjects") as MonoBehaviour);
		// Stays off until LateUpdate turns it back on.
		behaviour.enabled=false;
		Debug.Log ("Rotating BolaGolf to: " + rot);
		mBall.transform.position = pos;
		// Only the y angle of rot is used, so the logic ball turns about the vertical axis alone.
		logicBall.transform.eulerAngles=new Vector3(0,rot.y,0);
	}
	
	public void RestartLogic()
	{
		foreach(Object obj in Object.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			GameObject go = obj as GameObject;
			// DontRequireReceiver lets objects with no OnRestartLevel handler skip the message
			// without an error.
			go.SendMessage("OnRestartLevel",SendMessageOptions.DontRequireReceiver);
						
		}
	}
	
	public Camera FindCamera()
	{
		if (this.camera)
			return this.camera;
		else
			return Camera.main;
	}
}
