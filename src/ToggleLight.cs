using UnityEngine;

/// <summary>
/// Toggle the light when the ball is inside a trigger. Only works with trigger.
/// </summary>
public class ToggleLight : MonoBehaviour
{
	public Light LightToChange;
	public bool TurnOn=true;
	
	public Material[] MaterialsToChangeShader;
	public Shader ShaderToActivate;
	
	protected Shader[] mOldShader;
	
	private bool mStartToggle;
	
	private void Start()
	{
		if(LightToChange==null)
		{
			Debug.Log("Light not set. Searching light \"Light\" by default");
			GameObject light=GameObject.Find("Light");
			if(light!=null)
			{
				LightToChange=light.light;
			}
		}
		// Requires a light by now; the initial state is what a level restart restores.
		mStartToggle=LightToChange.enabled;
		
		// With no materials, the old shaders stay unset and the loops below do nothing.
		if(MaterialsToChangeShader.Length>0)
		{
			mOldShader=new Shader[MaterialsToChangeShader.Length];
			for(int i=0;i<MaterialsToChangeShader.Length;i++)
			{
				mOldShader[i]=MaterialsToChangeShader[i].shader;
			}
		}
	}
	
	private void OnRestartLevel()
	{
		//Make sure that the light is on at the beginning of the level
		if(LightToChange!=null)
			LightToChange.enabled=mStartToggle;
		
		for(int i=0;i<MaterialsToChangeShader.Length;i++)
		{
			MaterialsToChangeShader[i].shader=mOldShader[i];
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if(TurnOn)
			LightToChange.enabled=true;
		else
			LightToChange.enabled=false;
		// Any collider entering swaps the shaders and sets the light.
		for(int i=0;i<MaterialsToChangeShader.Length;i++)
		{
			MaterialsToChangeShader[i].shader=ShaderToActivate;
		}
	}
	
	void OnDisable()
	{
		// Shared materials are put back so changed shaders do not stay after this object goes
		// away.
		OnRestartLevel();
	}
}
