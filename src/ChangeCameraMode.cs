using UnityEngine;

/// <summary>
/// Class in charge of change the way the camera is working
/// </summary>
public class ChangeCameraMode : MonoBehaviour 
{
	public enum Type
	{
		In,
		Out
	}
	
	/// <summary>
	/// We use this to decide what sort of camera mode we are using
	/// In means to change the camera mode to Follow the Ball (the ball of the play and it counline)
	/// Out message the camera to stop following the ball
	/// </summary>
	public Type TriggerType;

	/// <summary>
	/// if something enters the trigger, so
	/// we decide the camera mode we're are going to use based on the type of trigger used
	/// </summary>
	/// <param name="other">Collider of the object that collided with the trigger volume.</param>
	void OnTriggerEnter(Collider other) 
	{
		// We get our instruction refs from the main camera
		// that means the main camera must have the 'CameraControls' component
		CameraControls cameraController = Camera.main.GetComponent(typeof(CameraControls)) as CameraControls;

		//based on the type of trigger, so we select the camera mode
		if(TriggerType == Type.In)
			cameraController.SetModeKeepOn();
		else
			cameraController.SetModeFollow();
		
	}
}
