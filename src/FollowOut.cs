using UnityEngine;

/// <summary>
/// Camera mode trigger of type Out
/// </summary>
public class FollowOut : ChangeCameraMode 
{

	void Reset()
	{
		// Sets the Out type when the component is added in the editor.
		TriggerType = ChangeCameraMode.Type.Out;
	}
	
	void Start()
	{

	}	
}
