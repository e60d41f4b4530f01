using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static GameObject Ball { get { return GameObject.FindWithTag("BolaGolf"); } }
	static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
	static PlayerState PlayerPose { get { return ((StateManager)Player.GetComponent(typeof(StateManager))).GetState(); } }
	static Vector3 CharacterPosition { get { return GameObject.Find("LogicBall/CharacterPosition").transform.position; } }

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
	}

	// The centre of the frame InGameMenu draws around the ball, in screen coordinates.
	static Vector2 BallOnScreen()
	{
		GUIRecord frame = StandIn.Drawn.Find(r => r.Kind == "Box");
		return new Vector2(frame.Rect.x + frame.Rect.width / 2, Screen.height - (frame.Rect.y + frame.Rect.height / 2));
	}

	// A full straight pull sinks the ball in the course's cup; the frames let the end pose and the score card run.
	static void Sink()
	{
		Shoot(100);
		Frames(700);
	}

	// Job 14: Init -> Intro with the level name and SKIP -> play; the player at the ball; HUD shots/par.
	[Fact]
	public void TheHoleStartsWithItsIntroThenPlay()
	{
		StartToMainMenu();
		Click("PLAY");
		Click("SINGLE HOLE");
		Program.Click(148, 140);
		Frames(30);
		Assert.True(Shows("Gnom'o'rama"));
		Assert.False(Manager.ShouldTimeMeassure());
		Click("SKIP");
		Frames(5);
		Assert.False(Shows("SKIP"));
		Assert.True(Manager.ShouldTimeMeassure());
		Assert.True(Shows("0/3"));
		Near(CharacterPosition, Player.transform.position);
	}

	// Job 15: a drag back from the ball shows the power and the aim dots; the release shoots: the shot is counted,
	// the ball rolls, stops, and the player follows.
	[Fact]
	public void AShotIsCountedTheBallRollsAndThePlayerFollows()
	{
		PlayHole("SINGLE HOLE");
		Vector2 ball = BallOnScreen();
		StandIn.MoveMouse(ball.x, ball.y);
		Frames(1);
		StandIn.SetMouseButton(0, true);
		Frames(1);
		StandIn.MoveMouse(ball.x, ball.y - 60);
		Frames(2);
		Assert.True(Shows("50 %"));
		Object[] dots = System.Array.FindAll(Object.FindObjectsOfTypeAll(typeof(GameObject)), o => o.name == "MarkDir(Clone)");
		Assert.Equal(10, dots.Length);
		Assert.Equal(5, System.Array.FindAll(dots, d => ((GameObject)d).renderer.enabled).Length);
		StandIn.SetMouseButton(0, false);
		Frames(60);
		Assert.True(Manager.IsSimulation());
		Assert.InRange(Ball.transform.position.z, 0.5f, 6f);
		Frames(600);
		Assert.False(Manager.IsSimulation());
		Assert.True(Ball.rigidbody.isKinematic);
		Assert.InRange(Ball.transform.position.z, 8f, 12f);
		Assert.Equal(1, Manager.GetShots());
		Assert.True(Shows("1/3"));
		Near(CharacterPosition, Player.transform.position);
		// The None state leaves no state active.
		((StateManager)Player.GetComponent(typeof(StateManager))).ChangeState(StateManager.EPlayerStates.None);
		Assert.Null(PlayerPose);
	}

	// Job 16: a right-drag orbits the camera by the saved sensitivity; shift and - zooms in, - alone down to the least distance;
	// after a shot it faces the cup again.
	[Fact]
	public void TheCameraOrbitsBySensitivityAndZooms()
	{
		PlayerPrefs.SetFloat("Sensibility", 0.5f);
		PlayHole("SINGLE HOLE");
		Transform cam = Camera.main.transform, target = GameObject.FindWithTag("Logic Ball").transform;
		float yaw = cam.eulerAngles.y;
		Program.Drag(200, 200, 202, 200, 1);
		Assert.Equal(25f, Mathf.DeltaAngle(yaw, cam.eulerAngles.y), 1);
		Assert.Equal(10f, Vector3.Distance(cam.position, target.position), 2);
		StandIn.PressKey("leftshift");
		StandIn.PressKey("minus");
		Frames(2);
		Assert.Equal(8f, Vector3.Distance(cam.position, target.position), 2);
		StandIn.PressKey("minus");
		Frames(2);
		Assert.Equal(5f, Vector3.Distance(cam.position, target.position), 2);
		Shoot(50);
		Frames(600);
		Vector3 toCup = GameObject.Find("G_Hole").transform.position - Ball.transform.position, look = cam.forward;
		toCup.y = look.y = 0;
		Assert.InRange(Vector3.Angle(toCup, look), 0f, 1f);
		Assert.InRange(Ball.transform.position.x, 1f, 6f);
	}

	// Job 17 with HoleEnd and FixedCamera: the ball in the cup under par: win pose at the end trigger dropped to the floor,
	// the camera fixed over the player, EAGLE, score = shots score + time bonus saved as the record; RESTART plays again.
	[Fact]
	public void TheBallInTheCupWinsScoresAndSavesTheRecord()
	{
		PlayHole("SINGLE HOLE");
		Sink();
		Assert.IsType<Winning>(PlayerPose);
		Near(Vector3.zero, Player.transform.position);
		Near(Player.transform.position + new Vector3(0, 20, 30), Camera.main.transform.position);
		Assert.True(Shows("EAGLE!"));
		int bonus = (int)((60 - Manager.GetLevelTime()) / 60 * 8000), score = PlayerPrefs.GetInt("MarkForLevelGnom'o'rama");
		Assert.Equal(7000 + bonus, score);
		Assert.True(Shows("7000") && Shows(bonus.ToString()) && Shows(score.ToString()));
		Assert.Empty(Kongregate.SubmittedStats);
		Click("RESTART");
		Frames(10);
		Assert.Equal(0, Manager.GetShots());
		Near(new Vector3(0, 0.5f, 0), Ball.transform.position);
		Assert.IsType<Standby>(PlayerPose);
	}

	// Job 18: the tenth shot without sinking loses the hole: lose pose at the end trigger, score card with no score; MENU leaves.
	[Fact]
	public void TooManyShotsLoseTheHole()
	{
		PlayHole("SINGLE HOLE");
		for (int i = 0; i < 10; ++i)
		{
			Shoot(26);
			Frames(300);
		}
		Assert.IsType<Losing>(PlayerPose);
		Near(Vector3.zero, Player.transform.position);
		Frames(300);
		Assert.True(Shows("8 over par"));
		Assert.Equal(0, PlayerPrefs.GetInt("MarkForLevelGnom'o'rama"));
		Click("MENU");
		Frames(5);
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	// Job 19: a shot into the water or out of the course: the ball goes back to where it last stopped, a tip shows, a click goes on.
	[Theory]
	[InlineData(-60)]
	[InlineData(60)]
	public void TheBallInTheWaterOrOutGoesBackWithATip(float pull)
	{
		PlayHole("SINGLE HOLE");
		Vector2 ball = BallOnScreen();
		Program.Drag(ball.x, ball.y, ball.x + pull, ball.y, 0);
		Frames(200);
		// Over the water (the shot to the right) the ball casts no shadow.
		if (pull < 0)
			Assert.False(GameObject.FindWithTag("Main Ball").transform.Find("Shadow").renderer.enabled);
		Frames(200);
		Near(new Vector3(0, 0.6f, 0), Ball.transform.position);
		Assert.Contains(StandIn.Drawn, r => r.Text.Contains("goes back to where it last stopped"));
		Assert.False(Shows("1/3"));
		Program.Click(240, 100);
		Assert.DoesNotContain(StandIn.Drawn, r => r.Text.Contains("goes back to where it last stopped"));
		Assert.True(Shows("1/3"));
		Assert.True(Manager.ShouldTimeMeassure());
		// The reset leaves no speed behind: a short straight shot goes straight.
		Shoot(30);
		Frames(300);
		Near(new Vector3(0, 0.5f, 1.1f), Ball.transform.position, 0.2f);
	}

	// Job 20: the pause button stops time and shows the pause menu; options open over it; continue; main menu.
	[Fact]
	public void ThePauseMenuStopsTimeOpensOptionsAndLeaves()
	{
		PlayHole("SINGLE HOLE");
		Program.Click(470, 10);
		float time = Manager.GetLevelTime();
		Frames(60);
		Assert.Equal(time, Manager.GetLevelTime());
		Assert.True(Manager.GetPause());
		Assert.Equal(0, Time.timeScale);
		Click("OPTIONS");
		Assert.NotNull(GameObject.Find("Options"));
		Assert.False(Shows("MAIN MENU"));
		Program.Click(20, 300);
		Assert.Null(GameObject.Find("Options"));
		Program.Click(470, 10);
		Frames(60);
		Assert.False(Manager.GetPause());
		Assert.True(Manager.GetLevelTime() > time + 0.9f);
		Program.Click(470, 10);
		Click("MAIN MENU");
		Frames(3);
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Equal(1, Time.timeScale);
	}

	// Job 21: R puts the ball back at the start (RestartLevel); the pause menu's RESTART HOLE starts the hole again.
	[Fact]
	public void RAndRestartHolePutTheBallAtTheStart()
	{
		PlayHole("SINGLE HOLE");
		Shoot(80);
		Frames(600);
		StandIn.PressKey("r");
		Frames(5);
		Near(GameObject.Find("G_StartPos").transform.position, Ball.transform.position);
		Near(CharacterPosition, Player.transform.position);
		Shoot(80);
		Frames(600);
		Assert.Equal(2, Manager.GetShots());
		Program.Click(470, 10);
		Click("RESTART HOLE");
		Frames(5);
		Assert.Equal(0, Manager.GetShots());
		Near(new Vector3(0, 0.5f, 0), Ball.transform.position);
		Assert.False(Manager.GetPause());
		Assert.True(Shows("0/3"));
	}

	// Plays the five holes of the campaign chosen with full shots toward the cup, each until its card offers ">>".
	static void PlayCampaign(out int shots, out float time)
	{
		shots = 0;
		time = 0;
		for (int hole = 0; hole < 5; ++hole)
		{
			for (int shot = 0; shot < 10 && !Shows(">>"); ++shot)
				Sink();
			shots += Manager.GetShots();
			time += Manager.GetLevelTime();
			Click(">>");
			Frames(230);
		}
	}

	// Job 22: a campaign plays its 5 holes in a row; the result (best par and time) is saved, sent as a signed-in
	// player's best-par stat, and its score view shown.
	[Fact]
	public void ACampaignPlaysFiveHolesAndSavesItsResult()
	{
		Kongregate.isConnected = true;
		Kongregate.isGuest = false;
		PlayHole("CAMPAIGN", 148, 200);
		Assert.Equal("LevelSoundNormal", Level.audio.clip.name);
		int shots;
		float time;
		PlayCampaign(out shots, out time);
		Assert.Equal(shots - 21, PlayerPrefs.GetInt("CampaignParUnFair Beginner"));
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, int>("BestParForUFBeginner", 50 - (shots - 21)), Kongregate.SubmittedStats);
		Assert.Equal(time, PlayerPrefs.GetFloat("CampaignTimeUnFair Beginner"), 3);
		Assert.True(Shows("UnFair Beginner") && Shows("Best par: " + (shots - 21)));
	}

	// Job 23: time attack: the five holes in time save the best total time; running out of time loses with EXIT.
	[Fact]
	public void TimeAttackSavesTheBestTimeAndLosesWhenTimeRunsOut()
	{
		PlayHole("TIME ATTACK", 148, 200);
		Assert.Equal("LevelSoundTimeAttack", Level.audio.clip.name);
		int shots;
		float time;
		PlayCampaign(out shots, out time);
		Assert.Equal(time, PlayerPrefs.GetFloat("TimeAttack_CampaignTimeUnFair Beginner"), 3);
		Assert.True(Shows("UnFair Beginner"));
		Program.Click(20, 300);
		Click("PLAY");
		Click("TIME ATTACK");
		Program.Click(148, 200);
		Frames(230 + 60 * 35);
		Assert.IsType<Losing>(PlayerPose);
		Frames(300);
		Click("EXIT");
		Frames(3);
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	// Job 24: a player signed in by the start program's setting: the hole score goes to the Kongregate stand-in under the hole's board id.
	[Fact]
	public void ASignedInPlayersHoleScoreIsSubmitted()
	{
		System.Environment.SetEnvironmentVariable("KONGREGATE_USER", "Tester");
		Program.SignIn();
		System.Environment.SetEnvironmentVariable("KONGREGATE_USER", null);
		PlayHole("SINGLE HOLE");
		Sink();
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, int>("494353", PlayerPrefs.GetInt("MarkForLevelGnom'o'rama")), Kongregate.SubmittedStats);
	}

	// Job 25: achievements track the hole's events (a one-shot hole completes the saved Diana progress) and save it.
	[Fact]
	public void AchievementsTrackTheHoleAndSaveTheirProgress()
	{
		for (int i = 1; i < 4; ++i)
			PlayerPrefs.SetInt("DianaAchievement" + i, 1);
		PlayerPrefs.SetFloat("FlowerTime", 12);
		PlayHole("SINGLE HOLE");
		// A slower first run, so that the second beats its record and the record's save takes the new progress along.
		Frames(120);
		Sink();
		AchievementsManager achievements = (AchievementsManager)Manager.GetComponent(typeof(AchievementsManager));
		Assert.True(achievements.TestAchievement7());
		Assert.True(achievements.TestAchievement14());
		Click("RESTART");
		Frames(5);
		Sink();
		Assert.Equal(1, PlayerPrefs.GetInt("DianaAchievement0"));
		Assert.Equal(12f, PlayerPrefs.GetFloat("FlowerTime"));
	}

	// Job 26: menu music, the hole's music for its mode at the saved music volume, state sounds at the saved FX volume.
	[Fact]
	public void MusicAndSoundsPlayAtTheirVolumes()
	{
		PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		PlayerPrefs.SetFloat("FXVolume", 0.25f);
		StartToMainMenu();
		AudioSource music = GameObject.Find("Music").audio;
		Assert.True(music.isPlaying);
		Assert.Equal("MenuMusic", music.clip.name);
		Assert.Equal(0.3f, music.volume);
		Click("PLAY");
		Click("SINGLE HOLE");
		Program.Click(148, 140);
		Frames(230);
		Assert.True(Level.audio.isPlaying);
		Assert.Equal("LevelSoundHole1", Level.audio.clip.name);
		Assert.Equal(0.3f, Level.audio.volume);
		Shoot(80);
		Assert.Equal(0.8f * 0.25f, Player.audio.volume, 4);
		Assert.Equal("SoundToPlay", Player.audio.clip.name);
	}

	// The rules the hole rests on.

	// LevelStates' tutorial (the game's data gives no hole a tutorial id: the test gives the first one): its steps after
	// the intro, a click for the next, play after the last; a finished tutorial is not shown again.
	[Fact]
	public void AHoleWithATutorialShowsItsStepsOnce()
	{
		StartToMainMenu();
		Manager.WorldInfo[0].LevelsInfo[0].InitTutorialId = 0;
		Click("PLAY");
		Click("SINGLE HOLE");
		Program.Click(148, 140);
		Frames(230);
		string[] steps = { "Hold the right mouse", "Press + and -", "Press on the ball" };
		foreach (string step in steps)
		{
			Assert.Contains(StandIn.Drawn, r => r.Text.StartsWith(step));
			Assert.False(Manager.ShouldTimeMeassure());
			Program.Click(240, 100);
		}
		Assert.DoesNotContain(StandIn.Drawn, r => r.Text.StartsWith(steps[2]));
		Assert.True(Manager.ShouldTimeMeassure());
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial_0"));
		Program.Click(470, 10);
		Click("RESTART HOLE");
		Frames(5);
		Assert.DoesNotContain(StandIn.Drawn, r => r.Text.StartsWith(steps[0]));
		Assert.True(Manager.ShouldTimeMeassure());
	}

	[Theory]
	[InlineData(0, 1, 1, 0, 90)]
	[InlineData(0, 1, -1, 0, -90)]
	[InlineData(1, 0, 0, 1, -90)]
	[InlineData(1, 1, 0, -1, 135)]
	public void AngleBetweenVectorsIsSignedAboutUp(float fx, float fz, float tx, float tz, float angle)
	{
		Assert.Equal(angle, MathUtils.AngleBetweenVectors(new Vector3(fx, 0, fz), new Vector3(tx, 0, tz)), 3);
	}

	[Theory]
	[InlineData(61, 3)]
	[InlineData(59, 2)]
	[InlineData(41, 2)]
	[InlineData(39, 1)]
	[InlineData(21, 1)]
	[InlineData(19, 0)]
	[InlineData(-5, 0)]
	public void TimeAttackBonusFollowsTheTimeLeft(float leftOf100, float bonus)
	{
		LevelStates states = (LevelStates)new GameObject().AddComponent(typeof(LevelStates));
		Assert.Equal(bonus, states.TimeAttackBonus(100, leftOf100));
	}

	// LevelStates' par message from shots minus par, on the score card, where its rect follows the screen size.
	[Fact]
	public void TheParMessageFollowsShotsMinusPar()
	{
		PlayHole("SINGLE HOLE");
		Sink();
		StandIn.SetScreen(960, 640);
		Frames(1);
		Assert.Equal(new Rect(280, 80, 400, 80), StandIn.Drawn.Find(r => r.Text == "EAGLE!").Rect);
		string[] messages = { "ALBATROSS!", "EAGLE!", "BIRDIE!", "PAR", "BOGEY", "DOUBLE BOGEY", "3 over par" };
		for (int shots = 0; shots < messages.Length; ++shots)
		{
			Manager.SetShots(shots);
			Frames(1);
			Assert.True(Shows(messages[shots]), messages[shots]);
		}
		Manager.SetParForLevel(0, 5);
		Manager.SetShots(1);
		Frames(1);
		Assert.True(Shows("4 under par!"));
	}

	// RespawnSelection (debug aid): Shift+Q lists the respawn points; a pick and A put the ball there, no restart.
	[Fact]
	public void RespawnSelectionPutsTheBallAtThePickedPoint()
	{
		PlayHole("SINGLE HOLE");
		StandIn.PressKey("leftshift");
		StandIn.PressKey("q");
		Frames(1);
		Click("Respawn 2");
		StandIn.PressKey("a");
		Frames(5);
		Near(new Vector3(0, 1, 16), Ball.transform.position);
		Assert.True(((Behaviour)Ball.GetComponent("DontGoThroughObjects")).enabled);
		Assert.Equal(0, Manager.GetShots());
		Near(CharacterPosition, Player.transform.position);
	}

	// DontGoThroughObjects: a ball too fast for one physics step stays before the wall; switched off, it passes.
	[Fact]
	public void DontGoThroughObjectsStopsAFastBallAtAWall()
	{
		GameObject wall = Scenes.Obj("Wall", null, new Vector3(0, 0, 10.5f));
		Scenes.Collider<BoxCollider>(wall, new Vector3(4, 4, 1), false);
		Rigidbody[] balls = new Rigidbody[2];
		for (int i = 0; i < 2; ++i)
		{
			GameObject ball = Scenes.Obj("Ball", null, Vector3.zero);
			Scenes.Collider<SphereCollider>(ball, new Vector3(0.5f, 0, 0), false);
			balls[i] = (Rigidbody)ball.AddComponent(typeof(Rigidbody));
			balls[i].useGravity = false;
			balls[i].velocity = new Vector3(0, 0, 3000);
			((Behaviour)ball.AddComponent(typeof(DontGoThroughObjects))).enabled = i == 0;
		}
		Frames(10);
		Assert.True(balls[0].position.z < 10, "kept: " + balls[0].position);
		Assert.True(balls[1].position.z > 11, "passed: " + balls[1].position);
	}

	static bool Faded() { return StandIn.Drawn.Exists(r => r.Kind == "Texture" && r.Text == "" && r.Rect.width == Screen.width); }

	// CameraFade as the intro uses it: black fades in at the start of the fly-over and out before its end.
	[Fact]
	public void TheIntroFadesInAndOut()
	{
		StartToMainMenu();
		Click("PLAY");
		Click("SINGLE HOLE");
		Program.Click(148, 140);
		Frames(12);
		Assert.True(Faded());
		Frames(60);
		Assert.False(Faded());
		Frames(90);
		Assert.True(Faded());
	}

	// MakeObjectsTransparent as Player registers its shaders: what stands between the camera and the ball turns transparent.
	[Fact]
	public void WhatHidesTheBallTurnsTransparent()
	{
		PlayHole("SINGLE HOLE");
		GameObject tree = Scenes.Obj("Tree", null, (Camera.main.transform.position + Ball.transform.position) / 2);
		Scenes.Collider<BoxCollider>(tree, Vector3.one, false);
		Renderer leaves = (Renderer)tree.AddComponent(typeof(MeshRenderer));
		Frames(1);
		Assert.Equal(((Player)Player.GetComponent(typeof(Player))).TransparentShader, leaves.material.shader);
		tree.transform.position += new Vector3(5, 0, 0);
		Frames(1);
		Assert.Equal("Diffuse", leaves.material.shader.name);
	}
}
