/*
 * Base player state component. When it is enabled, it cross-fades the character's animation to its
 * clip. While that animation plays, it keeps the audio source's volume at its own volume times the
 * game manager's effects volume. Disabling it stops any playing sound. Subclasses call its Start
 * and Update from their own.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour {
	
	public AnimationClip AnimationToPlay;
	public AudioClip SoundToPlay;
    public bool SoundLoop;
	
	public float SoundVolume = 0.8f;
	
	private GameObject[] VisibleParts;
	private float[] VisibleTime;
	private GameObject[] InvisibleParts;
	private float[] InvisibleTime;
	protected Animation mAnim;
	protected GameManager mManager;
	
	public void Start() {
		if(!mAnim) {
			mAnim 			= GetComponentInChildren(typeof(Animation)) as Animation;
		}
		
		if(!mManager) {
			var go  			= GameObject.FindWithTag("GameManager");
			mManager 			= go.GetComponent(typeof(GameManager)) as GameManager;
		}
	}
	
	/// <summary>
	/// Unity calls OnEnable before Start, so the animation and manager are looked up here too;
	/// whichever runs first fills them in.
	/// </summary>
	public virtual void OnEnable() {
		if(!mAnim) {
			mAnim 			= GetComponentInChildren(typeof(Animation)) as Animation;
		}
		
		if(!mManager) {
			var go  			= GameObject.FindWithTag("GameManager");
			mManager 			= go.GetComponent(typeof(GameManager)) as GameManager;
		}
		
		if(mAnim) {
			mAnim.wrapMode 		= WrapMode.Default;
			mAnim.CrossFade(AnimationToPlay.name, 0.2f);
		}
    }
	
    public void OnDisable() {
		//if the audio is playing, we stop it because the new state has some audio and we don't want
		//two songs at the same time
		if(audio && audio.isPlaying) audio.Stop();
    }
	
	public void Update() {
		if(!mAnim.isPlaying) return;
		
		// With SoundVolume 0.8 and an FXVolume of 0.5, the source plays at 0.4.
		var volume = SoundVolume*mManager.FXVolume;
		
		// Some Ops with volume
        if(audio.volume != volume) {
            audio.volume = volume;
        }
	}
	
	public void Sound() {
		//Is the sound empty?
        if(SoundToPlay == null)
		{
			return;
		}
		
        // Stopping first makes the clip restart from its beginning if it was already playing.
        audio.Stop();
        if(SoundLoop)
        {
            audio.clip = SoundToPlay;
            audio.loop = true;
            audio.Play();
        }
        else
        {
            audio.clip = SoundToPlay;
            audio.loop = false;
            audio.Play();
        }
		
        if(!mManager) {
            Debug.LogWarning("mManager is null? " + name);
        }
		audio.volume = SoundVolume*mManager.FXVolume;
	}
}
