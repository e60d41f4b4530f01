/*
 * Plays a randomly chosen clip from Sounds on this object's audio source, then waits a random time
 * between MinTimeBetweenSounds and MaxTimeBetweenSounds after it ends before playing the next one.
 * Update runs a two-state loop and keeps retrying the GameManager lookup, whose FXVolume is
 * applied at each play.
 */
using UnityEngine;

public class AmbientSound : MonoBehaviour {
	enum SoundState
	{
		WaitingForPlay,
		Playing,
		Size
	};

	public AudioClip[] Sounds;
	public float MinTimeBetweenSounds;
	public float MaxTimeBetweenSounds;

	private GameManager mManager;
	/// <summary>
	/// Begins at WaitingForPlay, the enum's zero value; with mTimeToNextPlay zeroed in Start, the
	/// first clip plays on the first Update.
	/// </summary>
	private SoundState mState;
	private float mTimeToNextPlay;

	// Use this for initialization
	void Start () {
		Debug.Log("AmbientSound Start");
		mTimeToNextPlay = 0.0f;

		if (!mManager)
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			if (manager) 
			{
				mManager = (GameManager)manager.GetComponent(typeof(GameManager));
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The lookup is retried because Start may run before an object tagged GameManager exists,
		// and the volume read below needs it.
		if (!mManager)
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			if (manager) 
			{
				mManager = (GameManager)manager.GetComponent(typeof(GameManager));
			}
		}
		
		switch (mState)
		{
		case SoundState.WaitingForPlay: {
			mTimeToNextPlay -= Time.deltaTime;
			
			if (mTimeToNextPlay <= 0.0f) 
			{
				mState = SoundState.Playing;
				// The integer overload of Range excludes its maximum, so with four clips index is
				// 0 to 3.
				int index = UnityEngine.Random.Range(0, Sounds.Length);
				audio.clip = Sounds[index];
				audio.volume = mManager.FXVolume;
				audio.Play();
			}
			
			break;
		}
		case SoundState.Playing: {
			
			if (!audio.isPlaying)
			{
				// The wait is measured from the end of the clip, not from its start.
				mTimeToNextPlay = UnityEngine.Random.Range(MinTimeBetweenSounds, MaxTimeBetweenSounds);
				mState = SoundState.WaitingForPlay;
			}
			
			break;
		}
			
		}
	}
}
