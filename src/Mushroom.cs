using UnityEngine;

/// <summary>
/// Class that controls the behaviour of the Mushroom
/// </summary>
public class Mushroom : CollisionsMakeSounds 
{
	/// <summary>
	/// Make the action when collides.
	/// </summary>
	protected override void ExecuteCollisionAction()
	{
		// Keeps the base collision behaviour before recording the achievement.
		base.ExecuteCollisionAction();
		(mManager.GetComponent(typeof(AchievementsManager)) as AchievementsManager).MushroomCollision();

	}
}
