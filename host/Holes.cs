// The start program's level scripts: each hole's own obstacles, zones and achievement triggers, placed on the straight
// line from the start (0, 1, 0) to the cup (0, 0, 20) so that a straight shot meets them. Only what each script looks
// up is built (names, tags, layers, colliders, clips); values the code leaves to the inspector are set as a designer would.
using UnityEngine;

public static class Holes
{
	public static void Place(int scene, Transform level)
	{
		switch (scene)
		{
		case 4:
			GameObject mushroom = Solid("Mushroom", level, new Vector3(0, 0.5f, 10), new Vector3(2, 1, 1));
			mushroom.collider.material = new PhysicMaterial("Mushroom") { bounciness = 1 };
			Scenes.Add<AudioSource>(mushroom);
			Scenes.Add<Mushroom>(mushroom);
			EffectsOnCollision fx = Scenes.Add<EffectsOnCollision>(mushroom);
			fx.FX = EffectsOnCollision.BounceEffect.Scale;
			fx.Duration = 0.5f;
			fx.Range = 0.3f;
			fx.Speed = 20;
			SimpleHarmonicMotion sway = Scenes.Add<SimpleHarmonicMotion>(Scenes.Obj("Vine", level, new Vector3(0, 3, 6)));
			sway.MainMovementAmplitude = 1;
			sway.MainMovementFrecuency = 0.5f;
			sway.MainMovementDirectorVector = new Vector3(1, 0, 0);
			break;
		case 5:
			Scenes.Add<Turbo>(Zone("Turbo", level, 5)).SpeedIncrement = 0.25f;
			Scenes.Add<Charco>(Zone("Charco", level, 11));
			break;
		case 6:
			// The mole's Reset reads its timing from its name.
			GameObject mole = Solid("TOPO01", level, new Vector3(0, 0.5f, 4), new Vector3(2, 1, 1));
			Animation jump = Scenes.Add<Animation>(mole);
			AnimationClip clip = new AnimationClip("Jump", 2);
			jump.AddClip(clip, clip.name);
			Scenes.Add<Topo>(mole).JumpAnim = clip;
			break;
		case 7:
			GameObject flower = Scenes.Obj("Scatellia", level, new Vector3(0, 0.5f, 6));
			Scenes.Add<AudioSource>(flower);
			Scatellia s = Scenes.Add<Scatellia>(flower);
			s.ScatelliaScale = 1;
			s.DistanceToTurn = 1.5f;
			s.TurnSpeed = 360;
			s.MinTimeTurning = 1;
			s.MaxTimeTurning = 2;
			s.TimeAfterTurn = 1;
			s.ForceAtExit = 20000;
			s.MinClampValue = 1;
			s.MaxCalmpValue = 100;
			break;
		case 8:
			// Kissi's Reset finds its exit by name, which only answers once the scene is loaded: its Start does it then.
			// The exit lies past the plant's eating distance (10 from its centre), or the spat ball is eaten again.
			GameObject plant = Scenes.Obj("Kissi", Scenes.Obj("G_Kissi_0", level, new Vector3(0, 0, 8)).transform, new Vector3(0, 0, 8));
			Animation eat = Scenes.Add<Animation>(plant);
			eat.AddClip(new AnimationClip("Eat", 1), "Eat");
			Scenes.Add<AudioSource>(plant);
			plant.AddComponent(typeof(Kissi));
			Scenes.Obj("G_Salida_01", level, new Vector3(0, 1, 17));
			break;
		case 9:
			Scenes.Add<Miel>(Zone("Miel", level, 5));
			break;
		case 10:
			Scenes.Add<FollowIn>(Zone("FollowIn", level, 2.5f));
			Scenes.Add<FollowOut>(Zone("FollowOut", level, 9));
			Scenes.Add<SlowDown>(Zone("SlowDown", level, 14));
			GameObject ambience = Scenes.Obj("Ambience", level, new Vector3(0, 2, 10));
			Scenes.Add<AudioSource>(ambience);
			AmbientSound ambient = Scenes.Add<AmbientSound>(ambience);
			ambient.Sounds = new AudioClip[] { new AudioClip("Birds", 2), new AudioClip("Frogs", 2) };
			ambient.MinTimeBetweenSounds = 1;
			ambient.MaxTimeBetweenSounds = 3;
			break;
		case 11:
			// Teleport's Reset finds G_Destination_<third part of its parent's name> when its Start runs.
			GameObject portal = Scenes.Obj("Teleport", Scenes.Obj("G_Teleport_1", level, new Vector3(0, 0, 8)).transform, new Vector3(0, 0.5f, 8));
			Scenes.Add<AudioSource>(portal);
			Scenes.Add<Teleport>(portal);
			Scenes.Obj("G_Destination_1", level, new Vector3(0, 1, 16));
			break;
		case 12:
			Scenes.Add<AchievementForMJ10>(Zone("G_Isle", level, 3));
			GameObject ground = Solid("Terreno", level, new Vector3(0, -0.05f, 11), new Vector3(12, 0.1f, 4));
			Scenes.Add<ResetBallWhenOutOfFloor>(ground);
			break;
		case 13:
			// A cabin of the big wheel, swaying along the fairway, and the drop zone at the far end of its way.
			GameObject cabin = Scenes.Obj("Cabin", level, new Vector3(0, 0.5f, 7));
			Scenes.Collider<BoxCollider>(cabin, Vector3.one, true);
			Scenes.Add<Rigidbody>(cabin).isKinematic = true;
			Scenes.Add<BigWheelCabin>(cabin);
			SimpleHarmonicMotion wheel = Scenes.Add<SimpleHarmonicMotion>(cabin);
			wheel.MainMovementAmplitude = 5;
			wheel.MainMovementFrecuency = 0.25f;
			wheel.MainMovementDirectorVector = Vector3.forward;
			GameObject drop = Scenes.Obj("DropDown", level, new Vector3(0, 0.5f, 9.8f));
			Scenes.Collider<BoxCollider>(drop, new Vector3(2, 2, 0.6f), true);
			Scenes.Add<DropDown>(drop);
			break;
		case 14:
			// Near the start, where only a full shot is faster than the statue's MinSpeedToBreak.
			GameObject statue = Scenes.Obj("Goliath", Scenes.Obj("G_Goliath", level, new Vector3(0, 0, 2)).transform, new Vector3(0, 1, 2));
			Scenes.Collider<BoxCollider>(statue, new Vector3(3, 2, 2), true);
			Scenes.Collider<CapsuleCollider>(statue, Vector3.zero, false);
			Scenes.Add<MeshRenderer>(statue);
			Scenes.Add<AudioSource>(statue);
			GameObject broken = new GameObject("GoliathBroken");
			Animation breaking = Scenes.Add<Animation>(broken);
			breaking.AddClip(new AnimationClip("Break", 1), "Break");
			Scenes.Add<MeshRenderer>(Scenes.Obj("Piece", broken.transform, Vector3.zero));
			Scenes.Add<Goliath>(statue).BreakGoliathPrefab = StandIn.MakePrefab(broken);
			break;
		case 15:
			GameObject lamp = Scenes.Obj("Light", level, new Vector3(0, 4, 8));
			Scenes.Add<Light>(lamp).enabled = false;
			Material bulb = Scenes.Add<MeshRenderer>(lamp).sharedMaterials[0];
			ToggleLight toggle = Scenes.Add<ToggleLight>(Zone("LightSwitch", level, 5));
			toggle.LightToChange = lamp.light;
			toggle.MaterialsToChangeShader = new Material[] { bulb };
			GameObject river = Scenes.Obj("River", level, new Vector3(0, -0.01f, 10));
			Scenes.Add<MeshRenderer>(river);
			UVAnimationByMaterial scroll = Scenes.Add<UVAnimationByMaterial>(river);
			scroll.Movement = new Vector2(0.5f, 0);
			// Empty lists, as the inspector leaves them: the renderer's own materials, the children's meshes.
			scroll.MaterialsToUse = new Material[0];
			break;
		case 16:
			UVAnimationByVertices flow = Scenes.Add<UVAnimationByVertices>(Quad("Flow", level, new Vector3(0, 0.01f, 6)));
			flow.AnimationDirection = new Vector2(0, 0.5f);
			GameObject merged = Scenes.Obj("Fence", level, new Vector3(0, 1, 10));
			Quad("Board1", merged.transform, new Vector3(-1, 1, 10));
			Quad("Board2", merged.transform, new Vector3(1, 1, 10));
			Scenes.Add<MeshMerger>(merged).meshFilters = new MeshFilter[0];
			GameObject mill = Scenes.Obj("Windmill", level, new Vector3(0, 3, 14));
			Scenes.Add<Animation>(Scenes.Obj("Blades", mill.transform, new Vector3(0, 3, 14))).AddClip(new AnimationClip("Spin", 2) { wrapMode = WrapMode.Loop }, "Spin");
			Scenes.Add<ChangeAnimationSpeed>(mill).Speed = 2;
			break;
		case 17:
			// Each trigger's Reset takes its hole index from the fourth part of its name.
			for (int i = 1; i <= 5; ++i)
				Scenes.Add<AchievementForUF5>(Zone("G_Agujero_UF5_" + i, level, 2 * i, 0.5f));
			break;
		case 18:
			// The door's OnEnterTrigger goes up to G_PuertaArgos: no script of the game receives it.
			GameObject door = Scenes.Obj("G_PuertaArgos", level, new Vector3(0, 1, 5));
			Scenes.Add<PuertaArgos>(Zone("DoorTrigger", door.transform, 5));
			Scenes.Add<GhostySlowDown>(Zone("Ghost", level, 13));
			// Beside the start: only a camera turned towards it sees it.
			GameObject jojo = Scenes.Obj("Jojo", level, new Vector3(-6, 1, 0));
			Scenes.Add<MeshRenderer>(jojo);
			Scenes.Add<AchievementForJojo>(jojo);
			break;
		case 19:
			Scenes.Add<AchievementForUF7>(Zone("G_Pato_UF7_1", level, 2, 0.5f));
			Scenes.Add<AchievementForUF7>(Zone("G_Pato_UF7_2", level, 3, 0.5f));
			Scenes.Add<SpeedUp>(Zone("SpeedUp", level, 6, 1));
			Scenes.Add<SpeedUpUF7>(Zone("SpeedUpUF7", level, 11, 1));
			break;
		}
	}

	// A trigger across the fairway on the ball's path, centred at z.
	static GameObject Zone(string name, Transform parent, float z, float depth = 2)
	{
		GameObject go = Scenes.Obj(name, parent, new Vector3(0, 0.5f, z));
		Scenes.Collider<BoxCollider>(go, new Vector3(4, 1, depth), true);
		return go;
	}

	static GameObject Solid(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject go = Scenes.Obj(name, parent, position);
		Scenes.Collider<BoxCollider>(go, size, false);
		return go;
	}

	// A one-square mesh with its renderer.
	static GameObject Quad(string name, Transform parent, Vector3 position)
	{
		GameObject go = Scenes.Obj(name, parent, position);
		MeshFilter filter = Scenes.Add<MeshFilter>(go);
		filter.sharedMesh = new Mesh
		{
			vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) },
			uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
			triangles = new int[] { 0, 2, 1, 2, 3, 1 }
		};
		Scenes.Add<MeshRenderer>(go);
		return go;
	}
}
