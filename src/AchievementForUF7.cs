using UnityEngine;

/// <summary>
/// Script associated to a trigger which is going to unlock an achievement
/// </summary>
public class AchievementForUF7 : MonoBehaviour
{
	protected AchievementsManager mAchievementsManager; // Reference to the GameManager script
	public int DuckIndex = -1; // Index that indicate which rubber duck this package is
	void Reset()
	{
		string[] strings = gameObject.name.Split(new char[] { '_' });
		// Same naming rule as the hole triggers but with no wrap: "a_b_c_3" gives 2.
		DuckIndex = int.Parse(strings[3]) - 1;
	}
	void Start()
	{
		GameObject manager = GameObject.FindWithTag("GameManager"); // Search for the GameManager
		if (manager)
		{
			mAchievementsManager = manager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		}
		if(DuckIndex == -1)
		{
			Reset();
		}
	}
	void OnTriggerEnter(Collider col) // Called when something touch the trigger
	{
		if (!mAchievementsManager) // We need to search for the GameManager again
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			if (manager)
			{
				mAchievementsManager = manager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
			}
		}
		mAchievementsManager.SetDuckHit(DuckIndex); // Unlock!
	}
}
