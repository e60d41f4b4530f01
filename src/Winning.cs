using UnityEngine;

/// <summary>
/// This script is for Winning the game
/// </summary>
public class Winning : HoleEnd 
{	

}
