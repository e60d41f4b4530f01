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

	// Job 15: a drag back from the ball shoots it: the shot is counted, the ball rolls, stops, and the player follows.
	[Fact]
	public void AShotIsCountedTheBallRollsAndThePlayerFollows()
	{
		PlayHole("SINGLE HOLE");
		Shoot(80);
		Frames(30);
		Assert.True(Manager.IsSimulation());
		Assert.InRange(Ball.transform.position.z, 1f, 14f);
		Frames(600);
		Assert.False(Manager.IsSimulation());
		Assert.True(Ball.rigidbody.isKinematic);
		Assert.InRange(Ball.transform.position.z, 14f, 19f);
		Assert.Equal(1, Manager.GetShots());
		Assert.True(Shows("1/3"));
		Near(CharacterPosition, Player.transform.position);
	}

	// Job 16: a right-drag orbits the camera by the saved sensitivity; shift and -/+ zoom it.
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

	// Job 18: the tenth shot without sinking loses the hole: lose pose, score card with no score; MENU leaves.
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
		Frames(300);
		Assert.True(Shows("8 over par"));
		Assert.Equal(0, PlayerPrefs.GetInt("MarkForLevelGnom'o'rama"));
		Click("MENU");
		Frames(5);
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	// Job 19: a shot into the water: the ball goes back to where it last stopped, a tip shows, a click goes on.
	[Fact]
	public void TheBallInTheWaterGoesBackWithATip()
	{
		PlayHole("SINGLE HOLE");
		GUIRecord frame = StandIn.Drawn.Find(r => r.Kind == "Box");
		float x = frame.Rect.x + frame.Rect.width / 2, y = Screen.height - (frame.Rect.y + frame.Rect.height / 2);
		Program.Drag(x, y, x - 60, y, 0);
		Frames(400);
		Near(new Vector3(0, 0.6f, 0), Ball.transform.position);
		Assert.Contains(StandIn.Drawn, r => r.Text.Contains("goes back to where it last stopped"));
		Assert.False(Shows("1/3"));
		Program.Click(240, 100);
		Assert.DoesNotContain(StandIn.Drawn, r => r.Text.Contains("goes back to where it last stopped"));
		Assert.True(Shows("1/3"));
		Assert.True(Manager.ShouldTimeMeassure());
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

	// Sinks the five holes of the campaign chosen, going on with ">>"; gives the holes' total time.
	static float PlayCampaign()
	{
		float time = 0;
		for (int hole = 0; hole < 5; ++hole)
		{
			Sink();
			time += Manager.GetLevelTime();
			Click(">>");
			Frames(230);
		}
		return time;
	}

	// Job 22: a campaign plays its 5 holes in a row; the result (best par and time) is saved and its score view shown.
	[Fact]
	public void ACampaignPlaysFiveHolesAndSavesItsResult()
	{
		PlayHole("CAMPAIGN", 148, 200);
		float time = PlayCampaign();
		Assert.Equal(5 - 21, PlayerPrefs.GetInt("CampaignParUnFair Beginner"));
		Assert.Equal(time, PlayerPrefs.GetFloat("CampaignTimeUnFair Beginner"), 3);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Shows("UnFair Beginner") && Shows("Best par: -16"));
	}

	// Job 23: time attack: the five holes in time save the best total time; running out of time loses with EXIT.
	[Fact]
	public void TimeAttackSavesTheBestTimeAndLosesWhenTimeRunsOut()
	{
		PlayHole("TIME ATTACK", 148, 200);
		float time = PlayCampaign();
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
}
