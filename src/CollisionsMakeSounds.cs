/*
 * Plays Audio when the golf ball's layer collides with this object, after sending CollisionIn up
 * the hierarchy. Subclasses can override ExecuteCollisionAction to change what a hit does.
 */
using UnityEngine;

public class CollisionsMakeSounds : MonoBehaviour {
	public AudioClip Audio;
	protected GameManager mManager;

	// Use this for initialization
	public void Start () {
		if (!mManager)
		{
			GameObject gameManager = GameObject.FindWithTag("GameManager");
			if (gameManager)
			{
				mManager = gameManager.GetComponent(typeof(GameManager)) as GameManager;
			} 
		}
	}

	private void OnCollisionEnter(Collision collisionInfo)
	{
		if (!mManager)
		{
			GameObject gameManager = GameObject.FindWithTag("GameManager");
			mManager = gameManager.GetComponent(typeof(GameManager)) as GameManager;
			
		}
		
		if (!Audio)
		{
			Debug.LogWarning ("Error. There is no audio attached");
			return;
		}
		
		// Collisions with anything outside the "Bola Golf" layer are ignored.
		if (collisionInfo.gameObject.layer != LayerMask.NameToLayer("Bola Golf"))
		{
			return;
		}
		
		ExecuteCollisionAction();
	}
	
	protected virtual void ExecuteCollisionAction()
	{
		SendMessageUpwards("CollisionIn", null, SendMessageOptions.DontRequireReceiver);
		
		if (!audio)
		{
			Debug.LogWarning("Error. There is no audio source attached for this object "+ name);
			return;
		}
		
		// A hit that arrives while a sound is playing gets no new sound.
		if (audio.isPlaying)
		{
			return;
		}
		
		// The volume is the source volume scaled by the GameManager's FXVolume.
		audio.PlayOneShot(Audio, audio.volume * mManager.FXVolume);
	}

	void OnRestartLevel()
	{
		audio.Stop();
	}

}
