// Stand-in for the Kongregate sign-in and stats service: not connected unless a test connects it; it logs and keeps each submitted stat.
using System.Collections.Generic;
using UnityEngine;

public static class Kongregate
{
	public static bool isConnected;
	public static bool isGuest = true;
	public static string username = "Guest";
	public static List<KeyValuePair<string, int>> SubmittedStats = new List<KeyValuePair<string, int>>();

	public static void SubmitStat(string name, int value)
	{
		Debug.Log("Kongregate stat " + name + " = " + value);
		SubmittedStats.Add(new KeyValuePair<string, int>(name, value));
	}
}
