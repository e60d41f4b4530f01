/*
 * Starts a looping "StandBy" animation on the first Animation found on this object or its
 * children, if any.
 */
using UnityEngine;

public class SelectableCharacter : MonoBehaviour {

	public GameManager.PlayerCharacter Character;
	
	// Use this for initialization
	void Start ()
	{
		Animation anim = (Animation) GetComponentInChildren(typeof(Animation));
		
		if (anim)
		{
			anim.Play("StandBy");
			anim.wrapMode = WrapMode.Loop;
			
		}
	}
}
