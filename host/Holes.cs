// The start program's level scripts: each hole's own obstacles, zones and achievement triggers, placed on the straight
// line from the start (0, 1, 0) to the cup (0, 0, 20) so that a straight shot meets them.
using UnityEngine;

public static class Holes
{
	public static void Place(int scene, Transform level)
	{
	}
}
