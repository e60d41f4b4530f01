using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LevelScriptTests : GameTest
{
	readonly ITestOutputHelper o;
	public LevelScriptTests(ITestOutputHelper o) { this.o = o; }

	[Theory]
	[InlineData(20)]
	[InlineData(40)]
	[InlineData(80)]
	[InlineData(120)]
	public void Explore(float pull)
	{
		PlayHole("SINGLE HOLE");
		o.WriteLine("scene " + Application.loadedLevel);
		Shoot(pull);
		GameObject b = GameObject.FindWithTag("BolaGolf");
		for (int i = 0; i < 40; i++)
		{
			o.WriteLine(i * 10 + " " + b.transform.position + " v=" + b.rigidbody.velocity.magnitude + " k=" + b.rigidbody.isKinematic);
			Frames(10);
		}
		o.WriteLine("shots " + Manager.GetShots());
	}
}
