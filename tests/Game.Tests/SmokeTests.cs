using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void AShotIsCountedAndTheBallRolls()
	{
		PlayHole("SINGLE HOLE");
		Shoot(80);
		Frames(600);
		Assert.Equal(1, Manager.GetShots());
		Assert.True(GameObject.FindWithTag("BolaGolf").transform.position.z > 5);
	}
}
