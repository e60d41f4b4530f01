// The start program's scene data: what Unity keeps in scene and prefab files, set up in code as the editor would have
// left it. Each component gets its own [ContextMenu] defaults and Reset(), then blank placeholder textures, clips with
// a length, fonts, the one skin and the layout values the code reads. No art and no level geometry beyond what the
// scripts look up.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Scene indices of the courses, both ends included, so Register makes 20 course scenes; Course
	/// splits them at 13, giving scenes 3 to 12 to MutantJungle and 13 to 22 to UnFair, ten holes
	/// each.
	/// </summary>
	public const int FirstHole = 3, LastHole = 22;
	/// <summary>
	/// The single GUISkin that Fill puts into every empty GUISkin field, so all components share
	/// one instance; it is made in Register, and a builder that runs Add or Menu before Register
	/// finds it null and leaves those fields empty.
	/// </summary>
	static GUISkin skin;
	/// <summary>
	/// The GameManager prefab, kept in a static so later scene builds reuse it: Intro makes it each
	/// time scene 0 loads, and Course builds it on first use when a course is loaded without the
	/// intro having run.
	/// </summary>
	static GameObject managerObject;

	// One builder a scene, as the player's build settings list them.
	public static void Register()
	{
		// These numbers must agree with the builders: Course puts the ball's physical object on 8
		// and the floor and walls on 9, and the masks it sets are 1 << 9, which is 512.
		StandIn.SetLayerName(8, "Bola Golf");
		StandIn.SetLayerName(9, "Floor");
		skin = new GUISkin();
		// Scene 0 builds the manager and then the same splash that scene 1 builds alone.
		StandIn.RegisterScene(0, Intro);
		StandIn.RegisterScene(1, delegate { Splash(); });
		StandIn.RegisterScene(2, MainMenuScene);
		for (int scene = FirstHole; scene <= LastHole; ++scene)
		{
			// A fresh local for each pass, because an anonymous method captures the for variable
			// itself, which all passes share; without the copy every course builder would run with
			// 23, the value left after the loop.
			int hole = scene;
			StandIn.RegisterScene(scene, delegate { Course(hole); });
		}
	}

	// Small helpers for building objects.
	public static GameObject Obj(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// The position is set after the parent and is the world position, so callers pass world
		// coordinates whatever the parent is; a null parent leaves the object at the root.
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Adds a component as the editor does when a designer drops it on an object: its own Reset
	/// runs first, then Fill gives placeholders only to the public reference fields Reset left
	/// null, so Reset's values are never overwritten.
	/// </summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = (T)go.AddComponent(typeof(T));
		// The lookup asks for a Reset taking no parameters, public or not; when the type has none,
		// only Fill runs.
		MethodInfo reset = typeof(T).GetMethod("Reset", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		// LanguageManager's Reset loads a sheet into unsaved fields: nothing of it reaches the scene data.
		if (reset != null && typeof(T) != typeof(LanguageManager))
			reset.Invoke(c, null);
		Fill(c);
		return c;
	}

	// Runs the component's [ContextMenu] item of that name, as a designer would in the inspector.
	public static void Menu(Component c, string item)
	{
		// Every instance method is searched, private ones too, and the item text must match
		// exactly; the first match is invoked with no arguments, so menu methods must take none.
		foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			foreach (ContextMenu a in m.GetCustomAttributes(typeof(ContextMenu), true))
				if (a.menuItem == item)
				{
					m.Invoke(c, null);
					// Fill runs again because the menu item may leave reference fields null;
					// fields it did set keep its values, since Fill only touches nulls.
					Fill(c);
					return;
				}
		// An unknown item name stops the scene build with this exception instead of leaving the
		// component at its Reset defaults.
		throw new ArgumentException("No context menu " + item + " on " + c.GetType().Name);
	}

	// The references an editor would have set: blank textures, fonts, clips with a length, the skin, styles, shaders.
	static void Fill(Component c)
	{
		// Only public instance fields are filled, and only when the field's type is exactly one
		// listed below: arrays such as SplashScreen.Images, private serialized fields and fields
		// of other derived types stay as they are.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// A field already set, by its initializer, Reset or a menu item, is left alone, which
			// lets Add and Menu call Fill more than once without replacing anything.
			if (f.GetValue(c) != null)
				continue;
			Type t = f.FieldType;
			if (t == typeof(Texture2D) || t == typeof(Texture))
				f.SetValue(c, new Texture2D(32, 32) { name = f.Name });
			else if (t == typeof(Font))
				f.SetValue(c, new Font { name = f.Name });
			else if (t == typeof(AudioClip))
				f.SetValue(c, new AudioClip(f.Name, 2f));
			else if (t == typeof(GUISkin))
				f.SetValue(c, skin);
			else if (t == typeof(GUIStyle))
				f.SetValue(c, new GUIStyle());
			else if (t == typeof(Shader))
				f.SetValue(c, Shader.Find(f.Name));
		}
	}

	/// <summary>
	/// Only boxes use the whole size and spheres read size.x as their radius, as the cup's (0.6, 0,
	/// 0) gives radius 0.6; any other collider, such as the characters' capsule, keeps its default
	/// shape and only gets the trigger flag. Unlike Add, no Reset or Fill runs here.
	/// </summary>
	public static T Collider<T>(GameObject go, Vector3 size, bool trigger) where T : Collider
	{
		T c = (T)go.AddComponent(typeof(T));
		c.isTrigger = trigger;
		if (c is BoxCollider)
			(c as BoxCollider).size = size;
		else if (c is SphereCollider)
			(c as SphereCollider).radius = size.x;
		return c;
	}

	static AnimationClip Clip(Animation anim, string name, float length)
	{
		// The clip is registered under its own name and the same object is returned, so the state
		// scripts given it point at the very clip the Animation holds by that name.
		AnimationClip clip = new AnimationClip(name, length);
		anim.AddClip(clip, name);
		return clip;
	}

	static GameObject Prefab(string name, Action<GameObject> build)
	{
		// Everything the callback makes, children included, is first created in the scene;
		// MakePrefab then takes the whole tree out of the scene and out of the objects waiting to
		// wake, so its components are not woken with the scene.
		GameObject go = new GameObject(name);
		build(go);
		return StandIn.MakePrefab(go);
	}

	// Scene 0: the GameManager object and the splash images.
	static void Intro()
	{
		managerObject = Prefab("GameManager", BuildManager);
		// The copy is made while the scene is still building, so it wakes with the rest of the
		// scene when Intro returns; Instantiate appends "(Clone)", so the name is set back.
		GameObject manager = (GameObject)UnityEngine.Object.Instantiate(managerObject);
		manager.name = "GameManager";
		Splash();
	}

	static void Splash()
	{
		SplashScreen splash = Add<SplashScreen>(new GameObject("SplashScreen"));
		// Fill leaves arrays alone, so the splash images are given here: two 480 by 320 textures,
		// the size of the default screen.
		splash.Images = new Texture2D[] { new Texture2D(480, 320) { name = "Splash1" }, new Texture2D(480, 320) { name = "Splash2" } };
	}

	static void BuildManager(GameObject go)
	{
		// The tag is copied by Instantiate, so the manager instance made in Intro carries it too.
		go.tag = "GameManager";
		Add<AudioSource>(go);
		GameManager gm = Add<GameManager>(go);
		// The menu runs after Add's Reset and Fill, so its values win over Reset's.
		Menu(gm, "Default values");
		Add<LanguageManager>(go);
		Menu(Add<TutorialManager>(go), "Default values (All)");
		Menu(Add<AchievementsManager>(go), "Default achievements");

		// Each screen is its own prefab held by a GameManager field; its rects and offsets fit the
		// 480 by 320 screen, e.g. the play button spans x 60 to 200 and y 90 to 130.
		gm.MainMenu = Prefab("MainMenu", delegate(GameObject m)
		{
			MainMenu mm = Add<MainMenu>(m);
			mm.PositionForPlayButton = new Rect(60, 90, 140, 40);
			mm.RotationAngleForPlayButton = -5;
			mm.PositionForOptionsButton = new Rect(60, 150, 140, 40);
			mm.RotationAngleForOptsButton = 3;
			mm.PositionForCharacterButton = new Rect(60, 210, 140, 40);
			mm.RotationAngleForCharacterButton = -3;
		});
		gm.PlayerSelection = Prefab("PlayerSelection", delegate(GameObject m) { Menu(Add<PlayerSelection>(m), "Default values"); });
		// The language and credits prefabs are built before the options builder, which hands these
		// same objects to OptionsMenu; built after it, om.LanguageSelectionPrefab and
		// om.CreditsPrefab would be left null.
		gm.LanguageSelection = LanguagePrefab();
		gm.LevelSelection = Prefab("LevelSelection", delegate(GameObject m) { Menu(Add<LevelSelection>(m), "Default values"); });
		gm.WorldSelection = Prefab("WorldSelection", delegate(GameObject m)
		{
			WorldSelection ws = Add<WorldSelection>(m);
			ws.PositionForFirstButton = new Rect(140, 80, 200, 40);
			ws.VerticalSeparationBetweenButtons = 60;
		});
		gm.CampaignSelection = Prefab("CampaignSelection", delegate(GameObject m)
		{
			CampaignSelection cs = Add<CampaignSelection>(m);
			cs.PositionForFirstButton = new Rect(140, 60, 200, 40);
			cs.CampaignNameOffset = new Vector2(0, 20);
			cs.VerticalSeparationBetweenButtons = 60;
		});
		gm.ScoreViewObject = Prefab("ScoreView", delegate(GameObject m)
		{
			ScoreView sv = Add<ScoreView>(m);
			sv.PositionForUpArrow = new Rect(440, 60, 30, 30);
			sv.PositionForDownArrow = new Rect(440, 240, 30, 30);
			sv.PositionForTrophy = new Vector2(20, 60);
			sv.PositionForWorld = new Rect(140, 10, 200, 30);
			sv.PositionForName = new Rect(60, 60, 200, 20);
			sv.PositionForCampaignName = new Rect(60, 60, 300, 20);
			sv.LeftArrowPosition = new Rect(100, 10, 30, 30);
			sv.RightArrowPosition = new Rect(350, 10, 30, 30);
			sv.ScoreOffset = new Vector2(200, 0);
			sv.CampaignDataOffset = new Vector2(0, 25);
			sv.CampaignLevelsDataOffset = new Vector2(20, 20);
			sv.VerticalSeparationBetweenDataHole1 = 25;
			sv.VerticalSeparationBetweenDataCampaign = 25;
			sv.ChangeWorldButtonsSize = new Vector2(30, 30);
			sv.WorldButtonsHeight = 10;
			sv.PositionForRateButton = new Rect(380, 280, 90, 30);
		});
		gm.GameModeSelection = Prefab("GameModeSelection", delegate(GameObject m)
		{
			GameModeSelection gms = Add<GameModeSelection>(m);
			gms.PositionForButtons = new Rect(140, 70, 200, 40);
			gms.VerticalSeparationBetweenButtons = 60;
		});
		gm.CreditsScreen = CreditsPrefab();
		gm.OptionsScreen = Prefab("OptionsMenu", delegate(GameObject m)
		{
			OptionsMenu om = Add<OptionsMenu>(m);
			om.PositionForSliderFX = new Rect(200, 40, 200, 20);
			om.PositionForSliderMusic = new Rect(200, 75, 200, 20);
			om.PositionForSliderSensibility = new Rect(200, 110, 200, 20);
			om.PositionForToggleCamera = new Rect(200, 145, 200, 25);
			om.PositionForToggleTips = new Rect(200, 180, 200, 25);
			om.PositionForButtonLanguage = new Rect(200, 215, 60, 40);
			om.PositionForButtonInstructions = new Rect(60, 270, 150, 35);
			om.PositionForButtonCredits = new Rect(270, 270, 150, 35);
			// Instructions is a separate prefab, reached only through OptionsMenu.
			om.InstructionsPrefab = Prefab("Instructions", delegate(GameObject i)
			{
				Instructions ins = Add<Instructions>(i);
				ins.ScrollPosition = new Rect(20, 20, 440, 260);
				// The content is 420 by 900 inside a 440 by 260 view; the last text block starts
				// at y 650 and is 240 high, so it ends at 890, within the 900.
				ins.ScrollViewRect = new Rect(0, 0, 420, 900);
				ins.PositionForControlTitle = new Rect(10, 0, 400, 30);
				ins.PositionForText1 = new Rect(10, 35, 400, 255);
				ins.PositionForGameModeTitle = new Rect(10, 300, 400, 30);
				ins.PositionForCampaignSub = new Rect(10, 340, 400, 25);
				ins.PositionForText2 = new Rect(10, 370, 400, 100);
				ins.PositionForIndividualSub = new Rect(10, 480, 400, 25);
				ins.PositionForText3 = new Rect(10, 510, 400, 100);
				ins.PositionForTimeAttackSub = new Rect(10, 620, 400, 25);
				ins.PositionForText4 = new Rect(10, 650, 400, 240);
				ins.FrictionFactor = 0.9f;
				ins.MinConstantScrollVelocity = 0.5f;
				ins.MaxScrollVelocity = 30;
				ins.ScrollSpeedMultiplier = 1;
				ins.FramesBetweenCapture = 3;
			});
			om.LanguageSelectionPrefab = gm.LanguageSelection;
			om.CreditsPrefab = gm.CreditsScreen;
		});
		gm.DevelopersMenu = Prefab("DevelopersMenu", delegate(GameObject m)
		{
			DevelopersMenu dm = Add<DevelopersMenu>(m);
			dm.PositionForButtons = new Rect(140, 80, 200, 40);
			dm.VerticalSeparationBetweenButtons = 60;
		});
		// Both characters come from one builder; true adds the Zombie script and its two extra
		// meshes and picks the zombie's menu defaults.
		gm.ZombiePrefab = PlayerPrefab("Zombie", true);
		gm.SprunchPrefab = PlayerPrefab("Sprunch", false);
	}

	static GameObject LanguagePrefab()
	{
		return Prefab("LanguageSelection", delegate(GameObject m)
		{
			LanguageSelection ls = Add<LanguageSelection>(m);
			ls.PositionForButtons = new Rect(140, 80, 200, 40);
			ls.VerticalSeparationBetweenButtons = 60;
		});
	}

	static GameObject CreditsPrefab()
	{
		return Prefab("Credits", delegate(GameObject m)
		{
			Credits cr = Add<Credits>(m);
			// The menu runs first, so the layout set after it overrides any it gives;
			// VerticalPosForFirst is 280, the view's height, in a content surface 1200 high.
			Menu(cr, "Default credits data");
			cr.ViewWindow = new Rect(40, 20, 400, 280);
			cr.ContentSurface = new Rect(0, 0, 380, 1200);
			cr.VerticalPosForFirst = 280;
			cr.InBlockSeparation = 25;
			cr.BetweenBlocksSeparation = 60;
			cr.FrictionFactor = 0.9f;
			cr.MinConstantScrollVelocity = 50;
			cr.MaxScrollVelocity = 300;
			cr.ScrollSpeedMultiplier = 1;
			cr.FramesBetweenCapture = 3;
		});
	}

	// A character: its states, clips of a set length, a kinematic body and a trigger collider, a shadow.
	static GameObject PlayerPrefab(string name, bool zombie)
	{
		return Prefab(name, delegate(GameObject p)
		{
			p.tag = "Player";
			Animation anim = Add<Animation>(p);
			// Idle and Shot last one second, Win and Lose two; the same clip objects go to the
			// state scripts below.
			AnimationClip idle = Clip(anim, "Idle", 1f), shot = Clip(anim, "Shot", 1f), win = Clip(anim, "Win", 2f), lose = Clip(anim, "Lose", 2f);
			Add<AudioSource>(p);
			Rigidbody body = Add<Rigidbody>(p);
			// Kinematic, so physics does not move the character; its capsule trigger keeps the
			// default shape, since Collider ignores the size for capsules.
			body.isKinematic = true;
			Collider<CapsuleCollider>(p, Vector3.zero, true);
			// Body and Shadow are separate children because AddComponent refuses a second Renderer
			// on one object.
			Add<MeshRenderer>(Obj("Body", p.transform, Vector3.zero));
			Add<MeshRenderer>(Obj("Shadow", p.transform, Vector3.zero));
			Player player = Add<Player>(p);
			player.Height = 2;
			Standby standby = Add<Standby>(p);
			// The menu runs before the clips and MarkDir are assigned, so it cannot overwrite
			// them.
			Menu(standby, zombie ? "Default values for Zombie" : "Default values for Sprunch");
			standby.AnimationToPlay = idle;
			standby.Shot = shot;
			standby.MarkDir = Prefab("MarkDir", delegate(GameObject d) { Add<MeshRenderer>(d); });
			player.StandbyScript = standby;
			Shooting shooting = Add<Shooting>(p);
			shooting.AnimationToPlay = shot;
			// Half the length of the Shot clip, which is one second.
			shooting.TimeForShooting = 0.5f;
			Add<Winning>(p).AnimationToPlay = win;
			Add<Losing>(p).AnimationToPlay = lose;
			if (zombie)
			{
				Add<Zombie>(p);
				Add<MeshRenderer>(Obj("BrazoA", p.transform, Vector3.zero));
				Add<MeshRenderer>(Obj("ZombieBaja", p.transform, Vector3.zero));
			}
			// Added last, so on this object StateManager is called after the state scripts in each
			// Awake, Start and Update pass, since calls within one object follow the order its
			// components were added.
			Add<StateManager>(p);
		});
	}

	// Scene 2: the main menu scene.
	static void MainMenuScene()
	{
		GameObject music = new GameObject("Music");
		// A looping source on the same object as Music; the scene holds only this and the camera.
		Add<AudioSource>(music).loop = true;
		Add<Music>(music);
		GameObject camera = Obj("Main Camera", null, new Vector3(0, 1, -10));
		camera.tag = "MainCamera";
		Add<Camera>(camera);
	}

	// Scenes 3-22: one course for every hole: start, fairway on layer 9 with walls at its ends, cup, water on its right
	// with out-of-level volumes on its left and past the water, the ball, the cameras and the level scripts.
	static void Course(int scene)
	{
		// Scenes 3 to 12 give MutantJungle, 13 to 22 UnFair.
		GameManager.World world = scene < 13 ? GameManager.World.MutantJungle : GameManager.World.UnFair;
		// A root object at (0, 1, 0), handed to RestartLevel below; G_EndPos sits on the same
		// point.
		Transform start = Obj("G_StartPos", null, new Vector3(0, 1, 0)).transform;

		GameObject level = new GameObject("Level");
		Animation intro = Add<Animation>(level);
		Clip(intro, "Intro", 3f);
		// Centred at (0, -0.5, 15) with size 12 by 1 by 50, the floor's top is y 0 and it covers x
		// -6 to 6 and z -10 to 40.
		GameObject floor = Obj("Floor", level.transform, new Vector3(0, -0.5f, 15));
		floor.layer = 9;
		Collider<BoxCollider>(floor, new Vector3(12, 1, 50), false);
		// One unit deep at z 40.5 and -10.5, the walls cover z 40 to 41 and -11 to -10, closing
		// both floor ends; 14 wide, they reach one unit past each side.
		Wall(level, new Vector3(0, 1, 40.5f), new Vector3(14, 2, 1));
		Wall(level, new Vector3(0, 1, -10.5f), new Vector3(14, 2, 1));
		// The water spans x 6 to 22, starting at the floor's right edge, with its top at y -0.5,
		// half a unit below the floor.
		GameObject water = Obj("Water", level.transform, new Vector3(14, -1, 15));
		Collider<BoxCollider>(water, new Vector3(16, 1, 50), false).sharedMaterial = new PhysicMaterial("agua");
		// The triggers are 14 wide and reach from y -5 to 1: the one at -14 covers x -21 to -7,
		// the one at 29 covers x 22 to 36, starting where the water ends.
		foreach (float x in new float[] { -14, 29 })
		{
			GameObject outside = Obj("OutOfLevel", level.transform, new Vector3(x, -2, 15));
			Collider<BoxCollider>(outside, new Vector3(14, 6, 50), true);
			Add<OutOfLevel>(outside);
		}
		// A 4-unit trigger cube at the start point.
		Collider<BoxCollider>(Obj("G_EndPos", level.transform, new Vector3(0, 1, 0)), new Vector3(4, 4, 4), true);

		// The cup is 20 units down the fairway.
		GameObject hole = Obj("G_Hole", level.transform, new Vector3(0, 0, 20));
		Collider<SphereCollider>(hole, new Vector3(0.6f, 0, 0), true);
		Add<BallInHole>(hole);
		Add<HoleForce>(hole);

		// The ball is a root with three children: BolaGolf holds the physics on layer 8, LogicBall
		// is the camera's Target, and Shadow; GolfBall goes on the root last, after the children
		// exist.
		GameObject ball = Obj("Bola Principal", null, new Vector3(0, 0.5f, 0));
		ball.tag = "Main Ball";
		Add<AudioSource>(ball);
		GameObject physical = Obj("BolaGolf", ball.transform, new Vector3(0, 0.5f, 0));
		physical.tag = "BolaGolf";
		physical.layer = 8;
		Rigidbody body = Add<Rigidbody>(physical);
		body.mass = 10;
		body.isKinematic = true;
		// Radius 0.5 with the centre at y 0.5 puts the ball's bottom on the floor's top at y 0,
		// matching DistanceFromFloor of 0.5 below.
		Collider<SphereCollider>(physical, new Vector3(0.5f, 0, 0), false);
		Add<MeshRenderer>(physical);
		Add<ParticleEmitter>(physical);
		Add<DontGoThroughObjects>(physical);
		GameObject logic = Obj("LogicBall", ball.transform, new Vector3(0, 0.5f, 0));
		logic.tag = "Logic Ball";
		Add<KeepOnBall>(logic);
		// One unit behind the logic ball along z, away from the cup.
		Obj("CharacterPosition", logic.transform, new Vector3(0, 0, -1));
		Add<MeshRenderer>(Obj("Shadow", ball.transform, new Vector3(0, 0.05f, 0)));
		Add<GolfBall>(ball);

		GameObject camera = Obj("Main Camera", null, new Vector3(0, 4, -8));
		camera.tag = "MainCamera";
		// The camera stands 4 up and 8 back, turned toward the ball's starting centre.
		camera.transform.LookAt(new Vector3(0, 0.5f, 0));
		Add<Camera>(camera);
		CameraControls controls = Add<CameraControls>(camera);
		controls.Target = logic.transform;
		controls.PhysicTarget = body;
		// This mask and LevelStates.LayerForFloor are both 1 << 9 = 512, the layer of the floor
		// and walls.
		controls.layerMask = 1 << 9;
		Add<MakeObjectsTransparent>(camera);
		Add<FixedCamera>(camera).enabled = false;
		Add<CameraFade>(camera);
		GameObject cameraIntro = Obj("CameraIntro", null, new Vector3(0, 10, -5));
		cameraIntro.tag = "IntroCamera";
		cameraIntro.transform.LookAt(new Vector3(0, 0, 20));
		// Disabled from the start, so the main camera is the enabled one when the scene wakes; it
		// looks from (0, 10, -5) at the cup's spot.
		Add<Camera>(cameraIntro).enabled = false;
		Add<MakeObjectsTransparent>(cameraIntro);
		// The intro's fades are asked of the camera that is main while it plays.
		Add<CameraFade>(cameraIntro);

		GameObject menus = new GameObject("Menus");
		menus.tag = "Menus";
		// The rect runs from x 380 to 480, flush with the right edge of the 480-wide screen.
		Add<InGameMenu>(menus).RectForTime = new Rect(380, 0, 100, 30);

		GameObject scripts = new GameObject("LevelScripts");
		scripts.tag = "LevelScripts";
		Add<AudioSource>(scripts).loop = true;
		Add<Music>(scripts);
		LevelStates states = Add<LevelStates>(scripts);
		// Only MutantJungle gets the menu's defaults, UnFair keeps Reset's, and in both the values
		// set below replace what they gave.
		if (world == GameManager.World.MutantJungle)
			Menu(states, "Default values MJ");
		states.World = world;
		// LevelNumber counts from 1 within each world: scene 3 gives 1 and 12 gives 10; scene 13
		// gives 1 and 22 gives 10.
		states.LevelNumber = scene - (world == GameManager.World.MutantJungle ? 2 : 12);
		states.LayerForFloor = 1 << 9;
		states.DistanceFromFloor = 0.5f;
		states.MaximunShotsForLosing = 10;
		states.TimeForFadeIn = 0.5f;
		states.TimeForFadeOut = 0.5f;
		states.TimeForBlackboard = 1f;
		states.TimeForScoreAdd = 1f;
		states.LabelColorWhenPar = Color.white;
		states.LabelColorWhenUnderPar = Color.green;
		states.LabelColorWhenOverPar = Color.red;
		states.ParMessageRect = new Rect(140, 40, 200, 40);
		states.ParMessageRectForCampaign = new Rect(140, 40, 200, 40);
		states.Hole1_ShotsScoreMessageRect = new Rect(250, 120, 120, 30);
		states.Hole1_BonusMessageRect = new Rect(250, 160, 120, 30);
		states.Hole1_ScoreMessageRect = new Rect(250, 200, 120, 30);
		states.BadgeOffset = new Vector2(360, 20);
		// Reuses the prefab from Intro, or builds and stores it here when a course is the first
		// scene loaded.
		states.ManagerPrefab = managerObject ?? (managerObject = Prefab("GameManager", BuildManager));
		RestartLevel restart = Add<RestartLevel>(scripts);
		restart.StartPosition = start;
		RespawnSelection respawn = Add<RespawnSelection>(scripts);
		// Two points on the fairway's centre line, at z 8 and 16, between the start at 0 and the
		// cup at 20.
		respawn.RespawnArray = new Transform[] { Obj("Respawn 1", null, new Vector3(0, 1, 8)).transform, Obj("Respawn 2", null, new Vector3(0, 1, 16)).transform };
		// Runs last, with the scene index and the level root, after every object of the course
		// exists.
		Holes.Place(scene, level.transform);
	}

	static void Wall(GameObject level, Vector3 position, Vector3 size)
	{
		GameObject wall = Obj("Wall", level.transform, position);
		// Same layer as the floor, so the 1 << 9 masks take the walls in too.
		wall.layer = 9;
		Collider<BoxCollider>(wall, size, false);
	}
}
