using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PlayTests : GameTest
{
	readonly ITestOutputHelper o;
	public PlayTests(ITestOutputHelper o) { this.o = o; }

	[Theory]
	[InlineData(80)][InlineData(85)][InlineData(88)][InlineData(90)][InlineData(92)][InlineData(95)][InlineData(100)]
	public void Explore(int pull)
	{
		PlayHole("SINGLE HOLE");
		Shoot(pull);
		for (int i = 0; i < 20; i++)
		{
			Frames(30);
			Vector3 p = GameObject.FindWithTag("BolaGolf").transform.position;
			o.WriteLine(pull + " t" + i + " " + p + " shots " + Manager.GetShots() + " " + string.Join("|", StandIn.Drawn.ConvertAll(r => r.Kind + ":" + r.Text)));
		}
		Assert.True(false);
	}
}
