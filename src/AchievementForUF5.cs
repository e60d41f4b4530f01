using UnityEngine;

/// <summary>
/// Script associated to a trigger which is going to unlock an achievement
/// </summary>
public class AchievementForUF5 : MonoBehaviour
{
	protected AchievementsManager mAchievementsManager; // Reference to the GameManager script
	public int HoleIndex = -1; // Index that indicates what hole the trigger is the US enter
	/// <summary>
	/// Reset runs when the component is added in the editor and is also called from Start while the
	/// index is unset.
	/// </summary>
	void Reset()
	{
		string[] strings = gameObject.name.Split(new char[] { '_' });
		// The name needs at least four parts split by underscores, with a number in the fourth:
		// "a_b_c_7" gives (7-1)%5 = 1.
		HoleIndex = (int.Parse(strings[3]) - 1) % 5;
	}
	void Start()
	{
		GameObject manager = GameObject.FindWithTag("GameManager"); // Search for the GameManager
		if (manager)
		{
			mAchievementsManager = manager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		}
		if(HoleIndex == -1)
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
		mAchievementsManager.SetHoleHit(HoleIndex); // Unlock!
	}
}
