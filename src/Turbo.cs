using UnityEngine;

/// <summary>
/// This script is for turbo zones that change the ball speed
/// </summary>
public class Turbo : ChangeSpeed 
{
}
