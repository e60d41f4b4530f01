using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the main camera: while enabled, the materials of whatever stands between the camera and the
/// ball use the transparent shader registered for their shader, and get their own shader back
/// once they are no longer in the way or this is disabled.
/// </summary>
public class MakeObjectsTransparent : MonoBehaviour
{
	// Pairs of shaders: mNormalShaders[i] is replaced by mTransparentShaders[i].
	private List<Shader> mNormalShaders = new List<Shader>();
	private List<Shader> mTransparentShaders = new List<Shader>();
	// Materials made transparent, with the shader they had before.
	private Dictionary<Material, Shader> mChanged = new Dictionary<Material, Shader>();
	
	public void RegisterShader(Shader normal, Shader transparent)
	{
		if(!mNormalShaders.Contains(normal))
		{
			mNormalShaders.Add(normal);
			mTransparentShaders.Add(transparent);
		}
	}
	
	/// <summary>
	/// Forgets a material, so its shader is no longer given back by this.
	/// </summary>
	public void RemoveMaterialReference(Material m)
	{
		mChanged.Remove(m);
	}
	
	void LateUpdate()
	{
		List<Material> inTheWay = new List<Material>();
		GameObject ball = GameObject.FindWithTag("BolaGolf");
		if(ball)
		{
			Vector3 from = transform.position;
			Vector3 to = ball.transform.position;
			Vector3 step = (to - from).normalized * 0.01f;
			RaycastHit hit;
			// Linecast gives only the nearest hit, so it goes on from just past each one until
			// it reaches the ball.
			for(int i = 0; i < 8 && Physics.Linecast(from, to, out hit, -1) && hit.collider.gameObject != ball; i++)
			{
				foreach(Renderer r in hit.collider.GetComponentsInChildren(typeof(Renderer)))
					inTheWay.AddRange(r.materials);
				from = hit.point + step;
			}
		}
		
		foreach(Material m in inTheWay)
		{
			int idx = mNormalShaders.IndexOf(m.shader);
			if(idx >= 0 && !mChanged.ContainsKey(m))
			{
				mChanged[m] = m.shader;
				m.shader = mTransparentShaders[idx];
			}
		}
		
		foreach(Material m in new List<Material>(mChanged.Keys))
		{
			if(!inTheWay.Contains(m))
				GiveShaderBack(m);
		}
	}
	
	void OnDisable()
	{
		foreach(Material m in new List<Material>(mChanged.Keys))
			GiveShaderBack(m);
	}
	
	void GiveShaderBack(Material m)
	{
		m.shader = mChanged[m];
		mChanged.Remove(m);
	}
}
