using UnityEngine;

/// <summary>
/// Script associated to a trigger which is going to unlock an achievement
/// The maze cannot be completed by walking but only driving the golf ball
/// </summary>
public class AchievementForMJ10 : MonoBehaviour
{
	protected AchievementsManager mAchievementsManager; // Reference to the GameManager script
	void Start()
	{
		GameObject manager = GameObject.FindWithTag("GameManager"); // Search for the GameManager
		if (manager)
		{
			mAchievementsManager = manager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		}
	}
	/// <summary>
	/// Any collider entering counts, not only the ball.
	/// </summary>
	void OnTriggerEnter(Collider other) // Called when something trigger the trigger
	{
		if (!mAchievementsManager) // We need to search for the GameManager again
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			if (manager)
			{
				mAchievementsManager = manager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
			}
		}
		// This call needs the manager found; without one it throws.
		mAchievementsManager.ShotFromIsleInMJ10(); // Unlock!
	}
}
