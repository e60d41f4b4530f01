using UnityEngine;

/// <summary>
/// This script is for zones that slow the ball down
/// </summary>
public class SlowDown : ChangeSpeed 
{
	void Start ()
	{
		// -1 removes all the velocity on the first change, so the ball stops.
		SpeedIncrement = -1;
		base.Start();
	}
	void Reset()
	{
		SpeedIncrement = -1;
	}
}
