// Stand-in for the Unity engine: Animation and AnimationState keep time, speed and wrap modes; nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;

		public void AddClip(AnimationClip clip, string name)
		{
			states.Add(new AnimationState { name = name, clip = clip, wrapMode = clip.wrapMode });
			if (this.clip == null)
				this.clip = clip;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name)
						return s;
				return null;
			}
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play()
		{
			if (clip == null)
				return false;
			foreach (AnimationState s in states)
				if (s.clip == clip)
					return Play(s.name);
			return false;
		}

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
				return false;
			// Play stops every other state whatever its layer, while Unity's default play mode
			// stops only the states on the same layer.
			foreach (AnimationState s in states)
				if (s != state)
					s.enabled = false;
			state.enabled = true;
			return true;
		}

		/// <summary>
		/// fadeLength is ignored here: the named state takes over at once and the others stop,
		/// while Unity blends between them over fadeLength seconds.
		/// </summary>
		public bool CrossFade(string name, float fadeLength) { return Play(name); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }

		// Once and Default stop past the end (or the start when speed is negative); Loop goes on.
		internal void Advance(float dt)
		{
			if (!enabled)
				return;
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
					continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				// As in Unity, a looping state's time runs on past the length (or below 0).
				if (mode != WrapMode.Loop && (s.time > s.length || s.time < 0))
				{
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool mPlaying;
		float mPlayed;

		public bool isPlaying { get { return mPlaying; } }
		public void Play() { mPlaying = clip != null; mPlayed = 0; }
		public void Stop() { mPlaying = false; }
		public void Pause() { mPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		/// <summary>
		/// This overload has an empty body, so no one-shot clip is ever played, while Unity plays
		/// the clip once at the source's volume times volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		internal void Advance(float dt)
		{
			mPlayed += dt;
			if (mPlaying && !loop && mPlayed >= clip.length)
				mPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.all.ToArray())
					if (go.tag == "MainCamera" && go.activeInScene)
					{
						Camera c = go.GetComponent(typeof(Camera)) as Camera;
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		// Camera space looks down -z, as in Unity.
		public Matrix4x4 cameraToWorldMatrix { get { return transform.localToWorldMatrix * Matrix4x4.Scale(new Vector3(1, 1, -1)); } }

		// A perspective projection: x and y in pixels from the bottom left, z the depth along the view.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = 1 / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			float z = Mathf.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
			return new Vector3((v.x * f / aspect / z + 1) * 0.5f * Screen.width, (v.y * f / z + 1) * 0.5f * Screen.height, v.z);
		}
	}
}
