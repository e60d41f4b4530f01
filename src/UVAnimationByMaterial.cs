/*
 * Scrolls the main texture of a set of materials over time, in the editor as well as in play mode.
 * Start picks the materials and reads their starting offsets. Update advances each offset by
 * Movement per second and wraps it into the 0 to 1 range. Disabling sets each non-null material's
 * offset back to zero.
 */
using UnityEngine;
 
/// <summary>
/// Performs a UV animation by setting a texture animation.
/// </summary>
[ExecuteInEditMode]
public class UVAnimationByMaterial : MonoBehaviour {
	
	public Vector2 Movement;
	public Material[] MaterialsToUse;
	
	private Vector2[] mOffsets;
	
	private void Start() {
		// An empty list falls back to the renderer's shared materials, so the scrolling shows on
		// every object that shares them.
		if(MaterialsToUse.Length == 0) {
			var renderer = GetComponent(typeof(Renderer)) as Renderer;
			if(renderer.sharedMaterials.Length > 0) {
				MaterialsToUse = renderer.sharedMaterials;
			}
		}
		
		if(MaterialsToUse.Length > 0) {
			mOffsets = new Vector2[MaterialsToUse.Length];
			for(int count = 0; count < MaterialsToUse.Length; count++) {
				mOffsets[count]   = MaterialsToUse[count].GetTextureOffset("_MainTex");
			}
		}
	}
 
	void OnDisable() {
		for(int count = 0; count < MaterialsToUse.Length; count++) {
		    var material  = MaterialsToUse[count];
			if(material) {
				material.SetTextureOffset("_MainTex", Vector2.zero);
			}
		}
	}
 
	private void Update() {
		if(Movement.x != 0 || Movement.y != 0) {
			for(int count = 0; count < MaterialsToUse.Length; count++) {
		        var material   = MaterialsToUse[count];
				
				mOffsets[count] += Movement*Time.deltaTime;
				if(mOffsets[count].x > 1) {
					// Keeps only the fractional part, so 1.3 becomes 0.3.
					mOffsets[count].x -=(int)mOffsets[count].x;
				} else if (mOffsets[count].x < 0) {
					// Negative offsets wrap from the top, so -0.2 and -1.2 both become 0.8.
					mOffsets[count].x = 1 - Mathf.Abs(mOffsets[count].x - (int)mOffsets[count].x);
				}
				
				if(mOffsets[count].y > 1) {
					mOffsets[count].y -=(int)mOffsets[count].y;
				} else if (mOffsets[count].y < 0) {
					mOffsets[count].y = 1 - Mathf.Abs(mOffsets[count].y - (int)mOffsets[count].y);
				}
				
				if(mOffsets[count].x < 0 || mOffsets[count].x > 1) {
					mOffsets[count].x = 0;
				}
				
				if(mOffsets[count].y < 0 || mOffsets[count].y > 1) {
					mOffsets[count].y = 0;
				}

				material.SetTextureOffset("_MainTex", mOffsets[count]);
			}
		}
	}
}
