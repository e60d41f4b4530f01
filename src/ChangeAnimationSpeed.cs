/*
 * Sets each animation state of the Animation found on this object or its children to play at
 * Speed, once at start.
 */
using UnityEngine;

public class ChangeAnimationSpeed : MonoBehaviour {
	
	public float Speed;

	// Use this for initialization
	public void Start () {
		Animation anim = GetComponentInChildren(typeof(Animation)) as Animation;
		foreach(AnimationState state in anim) {
			state.speed = Speed;
		}
	}
}
