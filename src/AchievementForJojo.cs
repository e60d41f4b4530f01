using UnityEngine;

/// <summary>
/// Script associated to the Jojo object which is going to unlock an achievement once the ball cross it
/// </summary>
public class AchievementForJojo : MonoBehaviour
{
	protected AchievementsManager mAchievementsManager; // Reference to the GameManager script
	protected Transform mCamera; // Reference to the main camera
	protected Color mOriginalColor; // Original color of Jojo's material
	protected float mTimeFlicking = 0.0f;
	protected float mTimeWatchingJojo = 0.0f;

	protected bool mJojoUnlocked = false;
	protected bool mColorChanged = false;
	
	public float TimeToFlick = 1f; // Time to perform a flick on the object when the player is looking at it
	public float TimeToMakeAchievement = 3.0f; // Time the player should wait to watch Jojo's object to make the Achievement
	
	protected float mAlpha = 1f; // Alpha value of the color
	protected bool mBecomingTransparent = true; // Jojo should flick making its color brighter and alpha reducing or otherwise

	void Start()
	{
		GameObject manager = GameObject.FindWithTag("GameManager"); // Search for the GameManager
		if (manager)
		{
			mAchievementsManager = manager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		}
		mCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		mOriginalColor = renderer.material.GetColor("_Color");
	}
	void Update()
	{
		if (!mAchievementsManager) // We need to search for the GameManager again
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			if (manager)
			{
				mAchievementsManager = manager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
			}
		}
		Vector3 directionBetweenCameraAndJojo = transform.position - mCamera.position; // This is the direction where the camera is pointing
		Debug.DrawRay(mCamera.position, directionBetweenCameraAndJojo, Color.red);
		// This is the cosine of the angle: above 0.95 means the object is within about 18 degrees
		// of the camera's view direction.
		float angle = Vector3.Dot(Vector3.Normalize(directionBetweenCameraAndJojo), mCamera.forward); // Dot product between the distance diretcion and the camera direction
		                                                                                              // This gives us the angle between both vectors
		if (angle > .95f) // If the angle is above this value then it means that the player is pointing at the object
		{
			// Watching time adds up over every look and is never reset, so short glances also
			// count toward the achievement.
			mTimeWatchingJojo += Time.deltaTime; // This time can be used to count even if you look away from Jojo
			// One full fade out or in takes TimeToFlick seconds of watching.
			mTimeFlicking += Time.deltaTime / TimeToFlick;
			if(mBecomingTransparent) // Every time the player is looking at Jojo, the time flicking is gonna flick or otherwise. 
			                         // By default Jojo is flicking all the time even if the player is not looking at it.
			{
				mAlpha = Mathf.Lerp(1.0f, 0.0f, mTimeFlicking); // Calculate alpha
				// Lerp clamps its factor, so alpha reaches exactly 0 or 1 and these equality
				// checks do fire.
				if (mAlpha == 0)
				{
					mBecomingTransparent = false; // If alpha is cero, then we need to become gradually brighter
					mTimeFlicking = 0.0f;
				}
			}
			else
			{
				mAlpha = Mathf.Lerp(0.0f, 1.0f, mTimeFlicking); // Calculate alpha
				if (mAlpha == 1)
				{
					mBecomingTransparent = true;
					mTimeFlicking = 0.0f;
				}
			}

			renderer.material.SetColor("_Color", new Color(mOriginalColor.r, mOriginalColor.g, mOriginalColor.b, mAlpha)); // Set Color
			mColorChanged = true;
			// The achievement is reported only once per object.
			if(!mJojoUnlocked && mTimeWatchingJojo >= TimeToMakeAchievement) // Check if the time being pointing it allow us to unlock the achievement
			{
				mAchievementsManager.JojoHasBeenWatched(); // Unlock!
				mJojoUnlocked = true;
			}
			
		}
		else if(mColorChanged) // If the player is not watching the object, the color needs to be back to normal
		{
			renderer.material.SetColor("_Color", mOriginalColor);
			mColorChanged = false;
		}
	}
}
