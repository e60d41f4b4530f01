using UnityEngine;

/// <summary>
/// This script is for the ghost that slows the ball down
/// </summary>
public class GhostySlowDown : ChangeSpeed
{	
	// Use this for initialization
	void Start () 
	{
		// Overrides inspector values at every start: each change removes 60% of the velocity, up
		// to 6 times.
		SpeedIncrement = -0.6f;
		SpeedChangesPerShot = 6;
		base.Start();
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		base.OnTriggerEnter(other);

		// The achievement only counts for a moving physics body.
		if(other.rigidbody && !other.rigidbody.isKinematic)
		{
			//Achievement!!!!!
			AchievementsManager achievementManager = mManager.GetComponent(typeof(AchievementsManager)) as AchievementsManager;

			achievementManager.GhostCollision();
		}
	}
}
