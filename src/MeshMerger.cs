using UnityEngine;

/// <summary>
/// Merges every listed mesh into one skinned mesh where each source mesh becomes one bone, so the
/// pieces still follow their own transforms.
/// </summary>
public class MeshMerger : MonoBehaviour
{
	public MeshFilter[] meshFilters;
	public Material material;
	
	void Start()
	{
		// An empty array in the inspector means take all MeshFilters under this object, including
		// one on this object itself.
		if(meshFilters.Length == 0)
		{
			Component[] cmpArray = GetComponentsInChildren(typeof(MeshFilter));
			
			meshFilters = new MeshFilter[cmpArray.Length];
			
			int meshIndex = 0;
			foreach(Component cmp in cmpArray)
			{
				meshFilters[meshIndex++] = (MeshFilter)cmp;
			}
		}
		
		// A source mesh may lack normals or uvs; the merged arrays still hold one a vertex, with zeros
		// where a mesh has none, so each stays beside its vertex.
		int verticeCount = 0, indiceCount = 0;
		// Count vertices and triangles of found mesh filters
		foreach(MeshFilter meshFilter in meshFilters)
		{
			verticeCount += meshFilter.mesh.vertices.Length;
			indiceCount += meshFilter.mesh.triangles.Length;
			// Only the first renderer's material is used for the whole merged mesh when none is
			// set.
			if(material == null)
			{
				material = meshFilter.gameObject.renderer.material;
			}
		}
		
		Vector3[] vertices = new Vector3[verticeCount];
		Vector3[] normals = new Vector3[verticeCount];
		Transform[] transforms = new Transform[meshFilters.Length];
		Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
		BoneWeight[] boneWeights = new BoneWeight[verticeCount];
		int[] indices = new int[indiceCount];
		
		Vector2[] uvs = new Vector2[verticeCount];
		
		//Combine meshes
		int currentVertex = 0, currentIndice = 0, boneIndex = 0,currentNormals=0,currentUvs=0;
		foreach(MeshFilter meshFilter in meshFilters)
		{
			int[] triangles = meshFilter.mesh.triangles ;
			
			foreach(int i in triangles)
			{
				// Triangle indices are shifted by the vertices already copied, e.g. a second
				// mesh's index 0 becomes 24 after a 24-vertex first mesh.
				indices[currentIndice++] = i + currentVertex;
			}
			transforms[boneIndex] = meshFilter.transform;
			// Identity bind poses keep vertices in each bone's local space, so the bone transform
			// places them directly.
			bindPoses[boneIndex] = Matrix4x4.identity;
			foreach(Vector3 vert in meshFilter.mesh.vertices)
			{
				// Each vertex is fully bound to the bone of its own source mesh.
				boneWeights[currentVertex].weight0 = 1.0f;
				boneWeights[currentVertex].boneIndex0 = boneIndex;
				vertices[currentVertex++] = vert;
			}
			
			foreach(Vector3 normal in meshFilter.mesh.normals)
			{
				normals[currentNormals++]=normal;
			}
			
			foreach(Vector2 uv in meshFilter.mesh.uv)
			{
				uvs[currentUvs++]=uv;
			}

			boneIndex++;
			currentNormals = currentUvs = currentVertex;

			// Get the renderer in order to disable it.
			MeshRenderer meshRenderer = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if (meshRenderer)
			{
				// The source renderer is hidden so the geometry is not drawn twice.
				meshRenderer.enabled = false;
			}
		}
		
		Mesh skMesh = new Mesh();
		skMesh.name = gameObject.name;
		skMesh.vertices = vertices;
		skMesh.normals = normals;
		skMesh.boneWeights = boneWeights;
		skMesh.uv = uvs;
		skMesh.triangles = indices;
		skMesh.bindposes = bindPoses;
		
		// Add the skinned mesh renderer, in place of a renderer on this object itself (its mesh is merged above)
		if (renderer)
		{
			DestroyImmediate(renderer);
		}
		SkinnedMeshRenderer meshRendererDest = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		meshRendererDest.sharedMesh = skMesh;
		// Bones of the skinned mesh renderer
		meshRendererDest.bones = transforms;
		renderer.material = material;
	}
}
