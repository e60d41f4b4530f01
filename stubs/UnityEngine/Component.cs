// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool awake, started;

		public GameObject gameObject { get { return mGameObject; } internal set { mGameObject = value; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Camera camera { get { return mGameObject.camera; } }
		public Animation animation { get { return mGameObject.animation; } }
		public Light light { get { return mGameObject.light; } }
		public ParticleEmitter particleEmitter { get { return mGameObject.particleEmitter; } }
		public GUIText guiText { get { return mGameObject.guiText; } }

		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return mGameObject.GetComponentsInChildren(type); }
		/// <summary>
		/// Any string is simply compared with the object's tag here, so a tag that is not defined
		/// just gives false, unlike Unity, which reports an error for a tag missing from its tag
		/// list.
		/// </summary>
		public bool CompareTag(string t) { return mGameObject.tag == t; }

		public void SendMessage(string method) { mGameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { mGameObject.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions options) { mGameObject.SendMessage(method, value, options); }
		public void SendMessageUpwards(string method, object value) { SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= t.gameObject.Deliver(method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				if (awake && gameObject.activeInScene)
					GameObject.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public Material material = new Material((Shader)null);
		public string text = "";
	}
}
