/*
 * Reports the ball reaching the hole: when the collider of the object tagged BolaGolf enters this
 * trigger, LevelStates on LevelScripts changes to BallInHole.
 */
using UnityEngine;

public class BallInHole : MonoBehaviour
{
	private GameObject mBall;

	public void Start()
	{
		mBall = GameObject.FindWithTag("BolaGolf");
		if (!mBall)
		{
			Debug.LogWarning("Ball not found");
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (mBall && other == mBall.collider)
		{
			var levelManager = GameObject.FindWithTag("LevelScripts");
			var levelState = (LevelStates)levelManager.GetComponent(typeof(LevelStates));
			levelState.ChangeState(LevelStates.ELevelState.BallInHole);
		}
	}
}
