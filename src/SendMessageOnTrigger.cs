using UnityEngine;

/// <summary>
/// Sends a message upwards to the parent of the gameobject. With this we could use a generic script (for a bounding box)
/// and place it in different parts of the level and handle those messages in a script located maybe in the level itself.
/// This script could also be used to handle a trigger with a door, so when an entity collides with the trigger, the door
/// is opened (take care that the parent of the trigger is capable of handling the messages.
/// </summary>
public class SendMessageOnTrigger : MonoBehaviour {
	
	/// <summary>
	/// Clearing a message name to null or empty turns off that event.
	/// </summary>
	public string OnEnterMessage = "OnEnterTrigger";
	public string OnStayMessage = "OnStayTrigger";
	public string OnExitMessage = "OnExitTrigger";
	
	protected void OnTriggerEnter(Collider other) {
	    if(OnEnterMessage != null && string.Empty != OnEnterMessage) {
		    // SendMessageUpwards calls the method on this object and every ancestor, so the
		    // receiver can sit on a parent such as the level.
		    SendMessageUpwards(OnEnterMessage, other);
	    }
	}
	
	protected void OnTriggerStay(Collider other) {
	    if(OnStayMessage != null && string.Empty != OnStayMessage) {
		    SendMessageUpwards(OnStayMessage, other);
	    }
	}
	
	protected void OnTriggerExit(Collider other) {
	    if(OnExitMessage != null && string.Empty != OnExitMessage) {
		    SendMessageUpwards(OnExitMessage, other);
	    }
	}
}
