using UnityEngine;

/// <summary>
/// This script is for zones that push the ball forward
/// </summary>
public class SpeedUp : ChangeSpeed
{
	public void Reset()
	{
		SpeedIncrement = 1.0f;
		SpeedChangesPerShot = 1;
		UpdatesBetweenChanges = 1;

	}
	
	protected override Vector3 CalculateSpeedIncrement()
	{
		// Adds a fixed push along the zone's forward axis, independent of the current speed.
		return transform.forward * SpeedIncrement;
	}
}
