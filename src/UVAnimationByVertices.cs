using UnityEngine;

/// <summary>
/// Performs a UV animation by translating the texture coordinates in the mesh.
/// </summary>
public class UVAnimationByVertices : MonoBehaviour {
	
	public Vector2 AnimationDirection;
	
	private MeshFilter mMesh;
	private Vector2[]  mUVs;
	// Use this for initialization
	void Start () {
		mMesh = GetComponent(typeof(MeshFilter)) as MeshFilter;
		// Reading mesh.uv gives a copy, so a working array is kept and the whole array is written
		// back each frame.
		mUVs = new Vector2[mMesh.mesh.uv.Length];
		for(int count = 0; count < mUVs.Length; count++) {
			mUVs[count] = mMesh.mesh.uv[count];
		}
		mMesh.mesh.uv = mUVs;
	}
	
	// Update is called once per frame
	void Update () {
		if(mUVs.Length > 0 && AnimationDirection.magnitude > 0) {
			for(int count = 0; count < mUVs.Length; count++) {
				mUVs[count] += AnimationDirection*Time.deltaTime;
				// Only values above 1 wrap, by subtracting 1; a negative direction lets the UVs
				// decrease without limit.
				mUVs[count].x = (mUVs[count].x > 1) ? mUVs[count].x - 1 : mUVs[count].x;
				mUVs[count].y = (mUVs[count].y > 1) ? mUVs[count].y - 1 : mUVs[count].y;
			}
			mMesh.mesh.uv = mUVs;
		}
	}
}
