using UnityEngine;

/// <summary>
/// Small math helpers shared by the game scripts.
/// </summary>
public class MathUtils
{
	/// <summary>
	/// Signed angle in degrees about the up axis that turns 'from' onto 'to'; positive turns
	/// right (clockwise seen from above), e.g. forward to right gives 90.
	/// </summary>
	public static float AngleBetweenVectors(Vector3 from, Vector3 to)
	{
		float angle = Vector3.Angle(from, to);
		// Unity is left-handed: a right turn has a cross product pointing up.
		if(Vector3.Cross(from, to).y < 0)
			angle = -angle;
		return angle;
	}
}
