using UnityEngine;

/// <summary>
/// This script is for puddles that slow the ball down
/// </summary>
public class Charco : ChangeSpeed
{
	void Reset()
	{
		SpeedIncrement = -0.25f;
	}
	void Start()
	{
		// A zero set in the inspector falls back to the puddle value.
		if (SpeedIncrement == 0)
		{
			SpeedIncrement = -0.25f;
		}
		base.Start();
	}	
}
