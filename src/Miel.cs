using UnityEngine;

/// <summary>
/// This script is for honey that slows the ball down
/// </summary>
public class Miel : ChangeSpeed
{
	void Start()
	{
		
		// Zero falls back to halving the speed per change.
		if (SpeedIncrement == 0)
			SpeedIncrement = -0.5f;

		base.Start();
	}
	void OnTriggerEnter(Collider other)
	{
		base.OnTriggerEnter(other);
		//Achievement!!!!!
		
		AchievementsManager achievementManager = mManager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;
		// Any collider entering reports the achievement, not only the ball.
		achievementManager.HoneyCollision();

	}
}
