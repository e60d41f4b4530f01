// Stand-in for the Unity engine: Object, with Destroy, DestroyImmediate, Instantiate (a deep copy that remaps references inside the copied tree) and Unity's null rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName = "";
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Uses the short type name, as in "Ball (GameObject)"; Unity prints the full one, "Ball
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		internal static bool IsNull(Object o) { return o is null || o.destroyed; }

		// Destroyed at the end of the frame, as Unity does.
		public static void Destroy(Object o) { if (!IsNull(o)) StandIn.destroyQueue.Add(o); }
		public static void DestroyImmediate(Object o) { if (!IsNull(o)) StandIn.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (go != null)
				go.transform.Root().gameObject.keep = true;
		}

		/// <summary>
		/// Returns only game objects and their components, from the scene and the prefabs; Unity
		/// also returns loaded assets such as textures and clips.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.Everything())
			{
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, (Quaternion?)rotation); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only a game object or a component can be copied: a null original throws
			// NullReferenceException here where Unity throws ArgumentException, and an asset such
			// as a material throws InvalidCastException where Unity clones it.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			StandIn.Enter(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, true);
			map[source] = go;
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			go.transform.SetLocal(source.transform, parent);
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Unity copies the serialized fields: public or [SerializeField] ones of game scripts, enabled, the whole state of engine components.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((engine || t == typeof(Behaviour) || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
						f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			Object o = v as Object;
			if (!(o is null))
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; ++i)
					a.SetValue(Copy(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && t.IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					l.Add(Copy(e, map));
				return l;
			}
			// A class without [Serializable] is shared with the copy here; Unity does not
			// serialize such a field, so its copy keeps the value its initializer gives.
			if (t.IsValueType || (!t.IsSerializable && t.Assembly != typeof(Object).Assembly) || v is Delegate)
				return v;
			object c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(c, Copy(f.GetValue(v), map));
			return c;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute { public readonly string menuItem; public ContextMenu(string name) { menuItem = name; } }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum KeyCode { None, A, Q, R, Plus, Minus, KeypadPlus, KeypadMinus, LeftShift, RightShift }

	public struct LayerMask
	{
		public int value;
		internal static Dictionary<string, int> names = new Dictionary<string, int>();
		public static int NameToLayer(string name) { int l; return names.TryGetValue(name, out l) ? l : -1; }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
