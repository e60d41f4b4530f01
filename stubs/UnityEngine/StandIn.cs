// Stand-in for the Unity engine: the player loop (scenes, lifecycle, frames), and the one stand-in-only class, StandIn,
// that the host and the tests use to register scenes, step frames, feed input, read the drawn GUI and clear everything.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class StandIn
	{
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static List<Object> destroyQueue = new List<Object>();
		static List<GameObject> pending = new List<GameObject>();
		static bool loading;
		static int levelToLoad = -1;

		// Scenes: the builder of a scene makes its objects; they wake (Awake, OnEnable) when it returns.
		public static void RegisterScene(int index, Action builder) { scenes[index] = builder; }
		internal static bool HasScene(int index) { return scenes.ContainsKey(index); }
		internal static void LoadAt(int index) { levelToLoad = index; }

		// Loads a scene now, as the player does at start.
		public static void LoadScene(int index) { levelToLoad = index; EndOfFrame(); }

		// Runs code that builds objects (a scene, a prefab) with their wake-up held until it ends.
		static void Build(Action build)
		{
			bool was = loading;
			loading = true;
			try { build(); }
			finally { loading = was; }
			if (!was)
			{
				GameObject[] woken = pending.ToArray();
				pending.Clear();
				foreach (GameObject go in woken)
					WakeTree(go);
			}
		}

		// Takes a built object out of the scene: an asset that Instantiate copies.
		public static GameObject MakePrefab(GameObject root)
		{
			foreach (Component t in root.GetComponentsInChildrenAll(typeof(Transform)))
			{
				GameObject.all.Remove(t.gameObject);
				pending.Remove(t.gameObject);
				t.gameObject.isPrefab = true;
			}
			GameObject.prefabs.Add(root);
			return root;
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetLayerName(int layer, string name) { LayerMask.names[name] = layer; }
		public static void SetPrefsFile(string path) { PlayerPrefs.Open(path); }

		// Input for the next frame: mouse in screen pixels (y up), buttons 0-2, key names ("r", "leftshift", "plus"...).
		public static void MoveMouse(float x, float y) { Input.mouse = new Vector3(x, y, 0); }
		public static void SetMouseButton(int button, bool down)
		{
			if (Input.held[button] == down)
				return;
			Input.held[button] = down;
			(down ? Input.down : Input.up)[button] = true;
		}
		public static void PressKey(string name) { Input.keysDown.Add(name.ToLowerInvariant()); }

		public static List<GUIRecord> Drawn { get { return new List<GUIRecord>(GUI.drawn); } }

		public static void Frames(int n)
		{
			for (int i = 0; i < n; ++i)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = Time.smoothDeltaTime = Time.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					GameObject.Call(b, "Start", null);
				}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.deltaTime = Time.smoothDeltaTime;
			Send("Update");
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInScene)
					foreach (Component c in go.components.ToArray())
					{
						if (c is Animation)
							((Animation)c).Advance(Time.deltaTime);
						else if (c is AudioSource)
							((AudioSource)c).Advance(Time.deltaTime);
					}
			Send("LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once a frame here; Unity calls it at least twice a frame, for layout and
			// repaint, and again for each input event.
			Send("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}

		// Newest objects first, the order Unity is seen to call scripts of the same execution order in.
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			GameObject[] objects = GameObject.all.ToArray();
			Array.Reverse(objects);
			foreach (GameObject go in objects)
				if (go.activeInScene)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && c.awake && ((MonoBehaviour)c).enabled)
							list.Add((MonoBehaviour)c);
			return list;
		}

		// Each OnGUI starts from a fresh GUI state (matrix, colour, enabled), as in Unity.
		static void Send(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.destroyed && b.enabled && b.gameObject.activeInScene && b.started)
				{
					if (method == "OnGUI")
						GUI.ResetState();
					GameObject.Call(b, method, null);
				}
		}

		internal static void Created(GameObject go)
		{
			GameObject.all.Add(go);
			if (loading)
				pending.Add(go);
			else
				go.awoken = true;
		}

		// An instantiated tree enters the scene and wakes.
		internal static void Enter(GameObject root)
		{
			foreach (Component t in root.GetComponentsInChildrenAll(typeof(Transform)))
			{
				GameObject.all.Add(t.gameObject);
				if (loading)
					pending.Add(t.gameObject);
			}
			if (!loading)
				WakeTree(root);
		}

		static void WakeTree(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			foreach (Component t in root.GetComponentsInChildrenAll(typeof(Transform)))
			{
				t.gameObject.awoken = true;
				tree.Add(t.gameObject);
			}
			foreach (GameObject go in tree)
				if (go.activeInScene)
					foreach (Component c in go.components.ToArray())
						Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (c.awake || loading)
				return;
			c.awake = true;
			// As in Unity, an Animation with playAutomatically plays its default clip when it wakes.
			if (c is Animation && ((Animation)c).playAutomatically)
				((Animation)c).Play();
			if (!(c is MonoBehaviour))
				return;
			GameObject.Call(c, "Awake", null);
			if (((Behaviour)c).enabled && c.gameObject.activeInScene)
				GameObject.Call(c, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component t in go.GetComponentsInChildrenAll(typeof(Transform)))
			{
				if (t.gameObject != go && !t.gameObject.activeSelf)
					continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed)
						continue;
					if (!c.awake)
					{
						if (nowActive)
							Wake(c);
					}
					else if (((Behaviour)c).enabled)
						GameObject.Call(c, nowActive ? "OnEnable" : "OnDisable", null);
				}
			}
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue)
					DestroyNow(o);
			}
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				foreach (GameObject go in GameObject.all.ToArray())
					if (go.transform.parent == null && !go.keep)
						DestroyNow(go);
				Application.loadedLevel = level;
				Build(scenes[level]);
				foreach (GameObject go in GameObject.all.ToArray())
					if (go.activeInScene)
						go.Deliver("OnLevelWasLoaded", level);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					DestroyNow(comp.gameObject);
					return;
				}
				if (comp is MonoBehaviour && comp.awake && ((Behaviour)comp).enabled && comp.gameObject.activeInScene)
					GameObject.Call(comp, "OnDisable", null);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			GameObject go = (GameObject)o;
			bool active = go.activeInScene;
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components)
				if (c is MonoBehaviour && c.awake && active && ((Behaviour)c).enabled)
					GameObject.Call(c, "OnDisable", null);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			GameObject.all.Remove(go);
			GameObject.prefabs.Remove(go);
		}

		// Clears everything between tests: objects, prefabs, scenes, time, input, GUI, physics, prefs.
		public static void Reset()
		{
			GameObject.all.Clear();
			GameObject.prefabs.Clear();
			pending.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			loading = false;
			levelToLoad = -1;
			Time.time = Time.fixedTime = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			Screen.width = 480;
			Screen.height = 320;
			LayerMask.names.Clear();
			Input.Clear();
			GUI.BeginFrame();
			Physics.Clear();
			Random.Seed(0);
			PlayerPrefs.Open(null);
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate = -1;
		/// <summary>
		/// An index with no registered scene throws KeyNotFoundException at the end of the frame,
		/// after the scene's objects are gone; Unity logs an error and keeps the current scene.
		/// </summary>
		public static void LoadLevel(int index) { StandIn.LoadAt(index); }
		public static bool CanStreamedLevelBeLoaded(int index) { return StandIn.HasScene(index); }
		/// <summary>
		/// Only logs the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame advances game time by exactly 1/60 s times timeScale, so 60 frames make one
		/// second; Unity uses the real time the frame took.
		/// </summary>
		internal const float frameTime = 1f / 60f;
		public static float time, deltaTime, fixedTime, smoothDeltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 480, height = 320;
	}

	public static class Input
	{
		internal static Vector3 mouse, lastMouse, delta;
		internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		internal static HashSet<string> keysDown = new HashSet<string>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		/// <summary>
		/// True only in the frame the key was pressed, since keysDown empties each frame; Unity's
		/// GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }

		// Unity's mouse axes: the movement in the frame times the default sensitivity 0.1.
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X")
				return delta.x * 0.1f;
			if (axis == "Mouse Y")
				return delta.y * 0.1f;
			// Any other axis reads 0; Unity reads the axis set up in its input manager and throws
			// for one not defined there.
			return 0;
		}

		internal static void BeginFrame()
		{
			delta = mouse - lastMouse;
			lastMouse = mouse;
		}

		internal static void EndFrame()
		{
			down = new bool[3];
			up = new bool[3];
			keysDown.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			held = new bool[3];
			mouse = lastMouse = delta = Vector3.zero;
		}
	}
}
