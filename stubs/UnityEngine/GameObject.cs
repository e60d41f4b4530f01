// Stand-in for the Unity engine: GameObject, with its components, tags, layers, Find and SendMessage by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live scene object, active or not; prefabs and destroyed objects are not here.
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<GameObject> prefabs = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep, isPrefab, awoken;
		Transform mTransform;

		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag that is not defined in its
		/// tag manager is set.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is accepted here, where Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool detached)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.gameObject = this;
			components.Add(mTransform);
			if (!detached)
				StandIn.Created(this);
		}

		public Transform transform { get { return mTransform; } }
		internal bool activeInScene
		{
			get
			{
				for (Transform t = mTransform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf || t.gameObject.destroyed)
						return false;
				return !isPrefab && awoken;
			}
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value)
					return;
				bool before = activeInScene;
				activeSelf = value;
				if (before != activeInScene)
					StandIn.ActiveChanged(this, !before);
			}
		}

		internal static IEnumerable<GameObject> Everything()
		{
			foreach (GameObject go in all.ToArray())
				yield return go;
			foreach (GameObject go in prefabs.ToArray())
				yield return go;
		}

		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
		public Light light { get { return GetComponent(typeof(Light)) as Light; } }
		public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
		public ParticleEmitter particleEmitter { get { return GetComponent(typeof(ParticleEmitter)) as ParticleEmitter; } }
		public GUIText guiText { get { return GetComponent(typeof(GUIText)) as GUIText; } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeSelf)
				return null;
			Component c = GetComponent(type);
			if (c != null)
				return c;
			foreach (Transform child in transform.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}

		// Inactive ones too, for the engine's own walks of a tree.
		internal Component[] GetComponentsInChildrenAll(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found, true);
			return found.ToArray();
		}

		void Collect(Type type, List<Component> found, bool all = false)
		{
			if (!activeSelf && !all)
				return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					found.Add(c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(type, found, all);
		}

		public Component AddComponent(Type type)
		{
			// As in Unity, an object holds one Renderer: a second is refused.
			if (typeof(Renderer).IsAssignableFrom(type) && renderer != null)
				return null;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (awoken && activeInScene)
				StandIn.Wake(c);
			return c;
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!Deliver(method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal bool Deliver(string method, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Call(c, method, value);
			return received;
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Calls the most-derived method of that name, with the argument or without it when it takes none.
		internal static bool Call(object target, string method, object value)
		{
			string key = target.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == method && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length > m.GetParameters().Length))
							m = mi;
				methods[key] = m;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		public static GameObject Find(string name)
		{
			bool rootOnly = name.StartsWith("/");
			string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in all.ToArray())
				if (go.name == path[0] && go.activeInScene && (!rootOnly || go.transform.parent == null))
				{
					Transform t = path.Length > 1 ? go.transform.Find(path[1]) : go.transform;
					if (t != null && t.gameObject.activeInScene)
						return t.gameObject;
				}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in all.ToArray())
				if (go.tag == tag && go.activeInScene)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}
}
