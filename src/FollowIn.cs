using UnityEngine;

/// <summary>
/// Camera mode trigger of type In
/// </summary>
public class FollowIn : ChangeCameraMode 
{
	void Reset()
	{
		// Sets the In type when the component is added in the editor.
		TriggerType = ChangeCameraMode.Type.In;
	}
	void Start()
	{

	}	
}
