using UnityEngine;
using Xunit;

public class LevelScriptTests : GameTest
{
	static GameObject Ball { get { return GameObject.FindWithTag("BolaGolf"); } }
	static GolfBall Golf { get { return (GolfBall)GameObject.FindWithTag("Main Ball").GetComponent(typeof(GolfBall)); } }
	static AchievementsManager Achievements { get { return (AchievementsManager)Manager.GetComponent(typeof(AchievementsManager)); } }

	// A hole through the main menu and the world map (its buttons: the ten holes, then the arrows), or next after a hole.
	static void Hole(int scene)
	{
		if (GameObject.FindWithTag("GameManager") == null)
		{
			StartToMainMenu();
			Click("PLAY");
			Click("SINGLE HOLE");
			if (scene > 12)
				MapButton(11);
			MapButton((scene - 3) % 10);
		}
		else
			Manager.LoadLevel(scene, (scene - 3) % 10);
		Frames(230);
		Assert.Equal(scene, Application.loadedLevel);
	}

	static void MapButton(int i)
	{
		Frames(2);
		GUIRecord b = StandIn.Drawn.FindAll(r => r.Kind == "Button")[i];
		Program.Click(b.Rect.x + b.Rect.width / 2, b.Rect.y + b.Rect.height / 2);
	}

	// Runs frames until the ball has rolled to z (or a while has passed); its speed then.
	static float SpeedAt(float z)
	{
		for (int i = 0; i < 900 && Ball.transform.position.z < z; ++i)
			Frames(1);
		return Ball.rigidbody.velocity.magnitude;
	}

	static void Until(System.Func<bool> done)
	{
		for (int i = 0; i < 900 && !done(); ++i)
			Frames(1);
		Assert.True(done());
	}

	// Job 27: the speed zones change the ball's speed as it enters; honey and ghost are noted by the achievements.
	[Theory]
	[InlineData(5, 4, true)]
	[InlineData(5, 10, false)]
	[InlineData(9, 4, false)]
	[InlineData(10, 13, false)]
	[InlineData(18, 12, false)]
	[InlineData(19, 5.5f, true)]
	[InlineData(19, 10.5f, true)]
	public void SpeedZonesChangeTheBallsSpeed(int scene, float zone, bool faster)
	{
		Hole(scene);
		Shoot(80);
		float before = SpeedAt(zone - 0.7f), after = SpeedAt(zone - 0.3f);
		Assert.True(faster ? after > before : after < 0.85f * before, before + " -> " + after);
		Assert.Equal(scene != 9, Achievements.TestAchievement13());
		Assert.Equal(scene != 18, Achievements.TestAchievement18());
	}

	// Job 28: the mushroom bounces the ball back, swells and is noted; the vine sways.
	[Fact]
	public void MushroomBouncesTheBall()
	{
		Hole(4);
		Shoot(80);
		Until(() => Ball.rigidbody.velocity.z < 0);
		Frames(3);
		Assert.True(GameObject.Find("Mushroom").transform.localScale.x > 1);
		Frames(300);
		Assert.True(Ball.transform.position.z < 5);
		Assert.False(Achievements.TestAchievement9());
		// Half a second apart at half a swing a second, the vine is once near its full reach from x 0.
		float reach = 0;
		for (int i = 0; i < 4; ++i, Frames(30))
			reach = Mathf.Max(reach, Mathf.Abs(GameObject.Find("Vine").transform.position.x));
		Assert.InRange(reach, 0.35f, 0.5f);
	}

	// Job 29: the mole, up when the ball comes, blocks it and is noted.
	[Fact]
	public void MoleBlocksTheBall()
	{
		Hole(6);
		Animation mole = GameObject.Find("TOPO01").animation;
		Until(() => !mole.IsPlaying("Jump"));
		Until(() => mole.IsPlaying("Jump"));
		Frames(15);
		Assert.True(Achievements.TestAchievement10());
		Shoot(80);
		Frames(200);
		Assert.True(Ball.transform.position.z < 3.1f);
		Assert.False(Achievements.TestAchievement10());
	}

	// Job 30: the flower catches the ball, spins it and throws it; its time is saved with the hole's record.
	[Fact]
	public void FlowerSpinsAndThrowsTheBall()
	{
		Hole(7);
		Shoot(80);
		Until(() => Golf.IsBeingControledBall());
		Until(() => !Golf.IsBeingControledBall());
		Assert.NotEqual(0, GameObject.Find("Scatellia").transform.eulerAngles.y);
		Frames(500);
		Assert.True(Ball.transform.position.z > 10);
		Shoot(50);
		Frames(600);
		Assert.True(PlayerPrefs.GetFloat("FlowerTime") > 1);
	}

	// Job 31: the plant eats the ball and spits it out at its exit.
	[Fact]
	public void PlantSpitsTheBallAtItsExit()
	{
		Hole(8);
		Shoot(40);
		Until(() => Golf.IsBeingControledBall());
		Until(() => !Golf.IsBeingControledBall());
		Assert.Equal(17, Ball.transform.position.z, 1);
		Frames(300);
		Assert.True(Ball.transform.position.z > 17);
	}

	// Job 32: the camera keeps on the ball between the follow zones; the ambience plays at the effects volume.
	[Fact]
	public void CameraZonesAndAmbience()
	{
		Hole(10);
		AudioSource ambience = GameObject.Find("Ambience").audio;
		Assert.Contains(ambience.clip.name, "Birds Frogs");
		Assert.Equal(Manager.FXVolume, ambience.volume);
		Shoot(120);
		SpeedAt(5);
		Assert.Equal(20, (Camera.main.transform.position - Ball.transform.position).magnitude, 1);
		SpeedAt(10.5f);
		Assert.Equal(10, (Camera.main.transform.position - Ball.transform.position).magnitude, 1);
	}

	// Job 33: the ball jumps to its destination.
	[Fact]
	public void TeleportMovesTheBall()
	{
		Hole(11);
		Shoot(40);
		Frames(200);
		Assert.Equal(16, Ball.transform.position.z, 1);
		Assert.Equal(1, Manager.GetShots());
	}

	// Job 34: the off-course ground sends a weak ball back with a tip; a full shot from the isle crosses it, sinks and is noted.
	[Fact]
	public void IsleShotAndOffCourseGround()
	{
		Hole(12);
		Assert.False(Achievements.TestAchievement15());
		Shoot(60);
		Frames(300);
		Assert.True(Ball.transform.position.z < 0.5f);
		Assert.True(StandIn.Drawn.Exists(r => r.Text.Contains("where it last stopped")));
		Program.Click(240, 100);
		Shoot(120);
		Frames(600);
		Assert.True(Achievements.TestAchievement15());
		Assert.True(Shows("RESTART"));
	}

	// Job 35: the cabin carries the ball until its way reaches the drop zone, or a click; a restart frees the ball too;
	// a resting ball stays where it is.
	[Theory]
	[InlineData(null)]
	[InlineData("click")]
	[InlineData("r")]
	public void CabinCarriesTheBallUntilDropped(string input)
	{
		Hole(13);
		Shoot(80);
		Until(() => Golf.IsBeingControledBall());
		float caught = Ball.transform.position.z;
		Frames(30);
		Assert.NotEqual(caught, Ball.transform.position.z);
		if (input == null)
			Until(() => !Golf.IsBeingControledBall());
		else if (input == "click")
			Program.Click(100, 250);
		else
		{
			Program.Run("key r");
			Frames(60);
			Assert.True(Ball.transform.position.z < 0.5f);
		}
		Assert.False(Golf.IsBeingControledBall());
		// The cabin passes over the resting ball and leaves it there.
		Frames(300);
		Vector3 rest = Ball.transform.position;
		Frames(300);
		Assert.Equal(rest, Ball.transform.position);
	}

	// Job 36: a fast ball breaks the statue and passes, slowed, and the broken copy fades away; a slow one is stopped.
	[Theory]
	[InlineData(120, true)]
	[InlineData(60, false)]
	public void FastBallBreaksTheStatue(float pull, bool breaks)
	{
		Hole(14);
		Shoot(pull);
		Frames(60);
		Assert.Equal(breaks, Ball.transform.position.z > 3);
		Assert.NotEqual(breaks, GameObject.Find("Goliath").renderer.enabled);
		Assert.Equal(breaks, GameObject.Find("GoliathBroken(Clone)") != null);
		Frames(200);
		Assert.Null(GameObject.Find("GoliathBroken(Clone)"));
	}

	// Job 36: seven breaks earn the achievement while at most nine shots are taken.
	[Fact]
	public void SevenBreaksCountWithinNineShots()
	{
		Hole(14);
		for (int i = 0; i < 9; ++i)
		{
			Shoot(26);
			Frames(300);
		}
		for (int i = 0; i < 7; ++i)
			Achievements.AddGoliathBreak();
		Assert.True(Achievements.TestAchievement8());
		Shoot(26);
		Frames(5);
		Assert.False(Achievements.TestAchievement8());
	}

	// Job 37: the switch lights the lamp, textures scroll; meshes merge and the windmill spins faster.
	[Fact]
	public void LightTexturesMeshesAndAnimationSpeed()
	{
		Hole(15);
		Shoot(80);
		Frames(100);
		GameObject lamp = GameObject.Find("Light");
		Assert.True(lamp.light.enabled);
		Assert.Equal("ShaderToActivate", lamp.renderer.sharedMaterials[0].shader.name);
		Assert.True(GameObject.Find("River").renderer.sharedMaterials[0].GetTextureOffset("_MainTex").x > 0);
		Hole(16);
		Assert.True(((MeshFilter)GameObject.Find("Flow").GetComponent(typeof(MeshFilter))).mesh.uv[0].y > 0);
		SkinnedMeshRenderer fence = (SkinnedMeshRenderer)GameObject.Find("Fence").GetComponent(typeof(SkinnedMeshRenderer));
		Assert.Equal(8, fence.sharedMesh.vertices.Length);
		Assert.Equal(2, fence.bones.Length);
		Assert.False(GameObject.Find("Board1").renderer.enabled);
		// A merger with a mesh of its own without normals and uvs, and a piece with them: the skinned renderer replaces
		// the merger's own, and the normals and uvs stay beside their vertices.
		GameObject merger = new GameObject("Merger"), piece = Scenes.Obj("Piece", merger.transform, Vector3.zero);
		Scenes.Add<MeshRenderer>(merger);
		Scenes.Add<MeshFilter>(merger).mesh = new Mesh { vertices = new Vector3[3], triangles = new int[] { 0, 1, 2 } };
		Scenes.Add<MeshRenderer>(piece);
		Scenes.Add<MeshFilter>(piece).mesh = new Mesh { vertices = new Vector3[3], normals = new Vector3[] { Vector3.up, Vector3.up, Vector3.up }, uv = new Vector2[3], triangles = new int[] { 0, 1, 2 } };
		Scenes.Add<MeshMerger>(merger).meshFilters = new MeshFilter[0];
		Frames(1);
		Mesh mesh = ((SkinnedMeshRenderer)merger.renderer).sharedMesh;
		Assert.Equal(Vector3.up, mesh.normals[3]);
		Assert.Equal(6, mesh.uv.Length);
		AnimationState spin = GameObject.Find("Blades").animation["Spin"];
		float time = spin.time;
		Frames(60);
		Assert.Equal(2, spin.time - time, 2);
	}

	class Door : MonoBehaviour
	{
		public Collider Entered;
		void OnEnterTrigger(Collider other) { Entered = other; }
	}

	// Job 38: the five hole triggers, the door trigger's message to its parent, the figure flickering once the camera turns to it, the two ducks.
	[Fact]
	public void HolesDoorFigureAndDucks()
	{
		Hole(17);
		Assert.False(Achievements.TestAchievement17());
		Shoot(80);
		Frames(200);
		Assert.True(Achievements.TestAchievement17());
		Hole(18);
		Door door = (Door)GameObject.Find("G_PuertaArgos").AddComponent(typeof(Door));
		Shoot(80);
		Frames(100);
		Assert.Equal(Ball.collider, door.Entered);
		Hole(18);
		Material jojo = GameObject.Find("Jojo").renderer.material;
		Assert.Equal(1, jojo.GetColor("_Color").a);
		Program.Drag(200, 200, 204, 200, 1);
		Frames(10);
		Assert.NotEqual(1, jojo.GetColor("_Color").a);
		Hole(19);
		Shoot(80);
		Frames(100);
		Assert.True(Achievements.TestAchievement20());
	}

	// Job 39: the chosen Zombie's own parts hide while it walks to the stopped ball and show again.
	[Fact]
	public void ZombiePartsHideAndShowWithThePlayer()
	{
		StartToMainMenu();
		Click("PLAYER");
		Program.Click(130, 160);
		Assert.True(PlayerPrefs.HasKey("LastCharacter"));
		Assert.Equal(0, PlayerPrefs.GetInt("LastCharacter"));
		Hole(3);
		Assert.StartsWith("Zombie", GameObject.FindWithTag("Player").name);
		Renderer arm = GameObject.Find("BrazoA").renderer, legs = GameObject.Find("ZombieBaja").renderer;
		Shoot(80);
		Until(() => !arm.enabled && !legs.enabled);
		Until(() => arm.enabled && legs.enabled);
		Assert.True(Ball.rigidbody.isKinematic);
	}

	// Job 40: EndMenu (placed by no scene) restarts the hole from the start, and loads the next level it is given.
	[Fact]
	public void EndMenuRestartsTheHole()
	{
		Hole(3);
		Shoot(80);
		Frames(400);
		EndMenu menu = Scenes.Add<EndMenu>(new GameObject("EndMenu"));
		Frames(1);
		Click("Restart Level");
		Frames(60);
		Assert.Equal(0, Manager.GetShots());
		Assert.True(Ball.transform.position.z < 0.5f);
		menu.NextLevel = 4;
		Click("Next level");
		Frames(2);
		Assert.Equal(4, Application.loadedLevel);
	}

	// Job 40: ColorChangeGUI (placed by no scene) keeps its text's colour, and turns itself off without a GUIText.
	[Fact]
	public void ColorChangeGuiColoursItsText()
	{
		GameObject label = new GameObject("Label");
		GUIText text = Scenes.Add<GUIText>(label);
		ColorChangeGUI change = Scenes.Add<ColorChangeGUI>(label);
		change.TextColor = Color.red;
		ColorChangeGUI alone = Scenes.Add<ColorChangeGUI>(new GameObject("Alone"));
		Frames(1);
		Assert.Equal(Color.red, text.material.color);
		Assert.False(alone.enabled);
	}
}
