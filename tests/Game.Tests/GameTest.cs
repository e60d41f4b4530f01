using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine with the start program's scenes registered, and drives the game as a player would.
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		StandIn.Reset();
		Kongregate.isConnected = false;
		Kongregate.isGuest = true;
		Kongregate.SubmittedStats.Clear();
		Scenes.Register();
	}

	public virtual void Dispose() { StandIn.Reset(); }

	protected static GameManager Manager { get { return (GameManager)GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManager)); } }
	protected static LevelStates Level { get { return (LevelStates)GameObject.Find("LevelScripts").GetComponent(typeof(LevelStates)); } }
	protected static void Frames(int n) { StandIn.Frames(n); }
	protected static void Click(string text) { Assert.True(Program.ClickText(text), "no control " + text + " on the screen"); }
	protected static bool Shows(string text) { return StandIn.Drawn.Exists(r => r.Text != null && r.Text.Trim() == text); }

	// From the start to the main menu: the splash images time out.
	protected static void StartToMainMenu()
	{
		StandIn.LoadScene(0);
		Frames(260);
	}

	// Main menu, PLAY, a mode, then (individual) a hole of the world map, or (campaign, time attack) the first campaign.
	protected static void PlayHole(string mode, float x = 148, float y = 140)
	{
		StartToMainMenu();
		Click("PLAY");
		Click(mode);
		Program.Click(x, y);
		Frames(230);
	}

	// Presses on the ball (the frame InGameMenu draws around it) and drags back by the given pixels.
	protected static void Shoot(float pull)
	{
		GUIRecord frame = StandIn.Drawn.Find(r => r.Kind == "Box");
		float x = frame.Rect.x + frame.Rect.width / 2, y = Screen.height - (frame.Rect.y + frame.Rect.height / 2);
		Program.Drag(x, y, x, y - pull, 0);
	}
}
