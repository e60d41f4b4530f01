using UnityEngine;

/// <summary>
/// This script is for the door trigger that sends a message on enter
/// </summary>
public class PuertaArgos : SendMessageOnTrigger 
{
	void Reset()
	{
		// Only the enter message is sent; the empty strings stand for no stay or exit message.
		OnEnterMessage = "OnEnterTrigger";
		OnStayMessage = "";
		OnExitMessage = "";
	}

}
