// Stand-in for the Unity engine: assets (textures, fonts, clips, text, materials, shaders, meshes) and renderers. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	// A clip keeps a length; the stand-in plays no sound.
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			// Any name not seen before gets a new shader, so Find never gives null here, unlike
			// Unity, which gives null for a shader it cannot find.
			if (!shaders.TryGetValue(name, out s))
				shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; properties = new Dictionary<string, object>(source.properties); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color c) { properties[property] = c; }
		public Color GetColor(string property) { object v; return properties.TryGetValue(property, out v) ? (Color)v : Color.white; }
		public void SetFloat(string property, float f) { properties[property] = f; }
		public float GetFloat(string property) { object v; return properties.TryGetValue(property, out v) ? (float)v : 0; }
		public void SetTextureOffset(string property, Vector2 offset) { properties[property + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string property) { object v; return properties.TryGetValue(property + "_Offset", out v) ? (Vector2)v : Vector2.zero; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
	}

	public struct BoneWeight
	{
		public float weight0;
		public int boneIndex0;
	}

	public class MeshFilter : Component
	{
		Mesh mMesh;
		public Mesh sharedMesh;
		// As in Unity, the first read makes the filter's own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (mMesh == null)
					mMesh = sharedMesh == null ? new Mesh() : new Mesh { vertices = (Vector3[])sharedMesh.vertices.Clone(), normals = (Vector3[])sharedMesh.normals.Clone(), uv = (Vector2[])sharedMesh.uv.Clone(), triangles = (int[])sharedMesh.triangles.Clone() };
				return mMesh;
			}
			set { mMesh = value; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[] { new Material(Shader.Find("Diffuse")) };
		bool mInstanced;

		// As in Unity, reading material or materials gives this renderer its own copies.
		public Material[] materials
		{
			get
			{
				if (!mInstanced)
				{
					mInstanced = true;
					for (int i = 0; i < sharedMaterials.Length; ++i)
						sharedMaterials[i] = new Material(sharedMaterials[i]);
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; mInstanced = true; }
		}

		public Material material { get { return materials[0]; } set { materials = new Material[] { value }; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	public class Light : Behaviour { }

	// Keeps what is emitted; nothing is drawn.
	public class ParticleEmitter : Component
	{
		public bool emit;
		/// <summary>
		/// Empty body: nothing happens here, while Unity removes every live particle of the
		/// emitter.
		/// </summary>
		public void ClearParticles() { }
	}
}
