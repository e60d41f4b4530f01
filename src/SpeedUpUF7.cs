using UnityEngine;

/// <summary>
/// This script inherits from Speedup, it changes the behavior of the speed up, I don't want to go
/// introduce so big of a change to the Speedup script since this behavior is just for this level
/// </summary>
public class SpeedUpUF7 : SpeedUp 
{
	void Reset()
	{
		// One push of 50 units along the zone's forward axis per entry.
		SpeedIncrement = 50;
		UpdatesBetweenChanges = 1;
		SpeedChangesPerShot = 1;
	}
}
