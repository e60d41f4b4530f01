using UnityEngine;

/*
 * Class to control the music among different levels
 */
public class Music : MonoBehaviour {
	/*
	 * Plays music even among different levels
	 */
	public void PlayMusic(AudioClip source){

		// The manager is looked up lazily on first play, so this works even if it is called before
		// any Start.
		if(!mManager){
			Debug.Log ("Getting mManager");
			GameObject go = GameObject.FindWithTag("GameManager");
			mManager = go.GetComponent(typeof(GameManager)) as GameManager;
		}
		// New clips always start at the saved music volume, so volume changes persist across
		// levels.
		Debug.Log ("PlayMusic with volume: " + mManager.MusicVolume);
		audio.clip = source;
		audio.volume = mManager.MusicVolume;
		audio.Play ();

	}

	/*
	 * Method to change the volume of the music
	 */
	public void ChangeVolume(float newVol){
		// Changes only this source; the stored setting is updated by the caller.
		audio.volume = newVol;
	}

	/// <summary>
	/// Filled on first PlayMusic; ChangeVolume does not need it.
	/// </summary>
	private GameManager mManager;
}
