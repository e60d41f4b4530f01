/*
 * Breaks a statue when a rigidbody crosses its trigger faster than MinSpeedToBreak, then fades the
 * broken copy out. The trigger callbacks move mState from Normal to Broking through BreakBegin.
 * BreakBegin slows the body, spawns BreakGoliathPrefab, hides the intact renderer and turns the
 * colliders into triggers. Update waits in Broking until the spawned animation stops, then in
 * Dissapearing lowers the pieces' _Alpha each frame, and ends in Broken after destroying the copy.
 * OnRestartLevel puts the statue back to Normal for another attempt.
 */
using UnityEngine;

public class Goliath : MonoBehaviour 
{
	public Shader TransparentShader;
	public GameObject BreakGoliathPrefab;
	public AudioClip SoundForBreak;

	public float MinSpeedToBreak = 10.0f;
	public float SpeedReductionWhenBreak = 0.5f;

	enum GoliathStates
	{
		Normal,
		Broking,
		Dissapearing,
		Broken
	};

	GoliathStates mState;
	float mSpeedToBreakSqr;
	Renderer mRenderer;
	Renderer[] mRendererBreak;
	GameObject mInstantiatedGoliath;
	Animation mAnimation;
	GameManager mManager;
	bool mTriggerEnter;
	// Use this for initialization
	void Start () 
	{
		// Squared once so CanBeBroken can compare against sqrMagnitude without a square root; the
		// default 10 gives 100.
		mSpeedToBreakSqr = MinSpeedToBreak*MinSpeedToBreak;
		mRenderer = GetComponentInChildren(typeof(Renderer)) as Renderer;
		if (!mRenderer)
			Debug.LogWarning("Goliath without renderer");
		GameObject aux = GameObject.FindWithTag("GameManager");
		if (aux)
		{
			mManager = aux.GetComponent(typeof(GameManager)) as GameManager;
		}
	}
	
	void OnRestartLevel() 
	{
		mState = GoliathStates.Normal;
		mTriggerEnter = false;
		mAnimation = null;
		mRenderer.material.shader = Shader.Find("Diffuse Fast");
		mRenderer.enabled = true;

		// Only CapsuleCollider children are made solid again here; other collider types that
		// BreakBegin set to trigger keep that setting.
		Component[] colliders = GetComponentsInChildren(typeof(Collider));
		foreach(Component col in colliders)
		{
			CapsuleCollider trig = col as CapsuleCollider;
			if (trig)
			{
				trig.isTrigger = false;
			}
			
		}


		if (mInstantiatedGoliath)
		{
			Destroy(mInstantiatedGoliath);
		}
	}

	void OnTriggerEnter(Collider trig)
	{
		if (mState != GoliathStates.Normal)
			return;

		// Marks that a body entered while the statue was Normal, so OnTriggerStay and
		// OnTriggerExit only recheck the speed after an entry has been seen.
		mTriggerEnter = true;
		Rigidbody rb = trig.collider.attachedRigidbody;
		if (CanBeBroken(rb))
		{
			BreakBegin(rb);
			mState = GoliathStates.Broking;
		}
	}

	void OnTriggerStay(Collider trig)
	{
		if (!mTriggerEnter || mState != GoliathStates.Normal)
			return;

		Rigidbody rb = trig.collider.attachedRigidbody;
		if (CanBeBroken(rb))
		{
			Debug.Log("[TriggerExit] Begin to break (" + rb.velocity.magnitude + ")");
			BreakBegin(rb);
			mState = GoliathStates.Broking;
		}
	}
	
	void OnTriggerExit(Collider trig)
	{
		if (!mTriggerEnter || mState != GoliathStates.Normal)
			return;

		Rigidbody rb = trig.collider.attachedRigidbody;
		if (CanBeBroken(rb))
		{
			Debug.Log("[TriggerExit] Begin to break (" + rb.velocity.magnitude + ")");
			BreakBegin(rb);
			mState = GoliathStates.Broking;
		}
		else
		{
			Debug.Log("[TriggerExit] Goliath: " + name + " is not breaking due to speed was: " + rb.velocity.magnitude + " vs " + MinSpeedToBreak);
		}
		// Cleared after the exit check, so a later Stay or Exit needs a fresh entry first.
		mTriggerEnter = false;

	}
	// Update is called once per frame
	void Update () 
	{
		if (!mManager)
		{
			GameObject aux = GameObject.FindWithTag("GameManager");
			if (aux)
			{
				mManager = aux.GetComponent(typeof(GameManager)) as GameManager;
			}
		}

		if (mState == GoliathStates.Broking)
		{
			BreakEffect();
		}
		else if (mState == GoliathStates.Dissapearing)
		{
			DissapearEffect();
		}
	}

	bool CanBeBroken(Rigidbody rb)
	{
		if (rb.velocity.sqrMagnitude > mSpeedToBreakSqr)
			return true;
		return false;
	}

	void BreakBegin(Rigidbody rb)
	{
		// Reduce la veoclidad
		rb.velocity -= rb.velocity*SpeedReductionWhenBreak;
		// Invoca la estatua rota
		mInstantiatedGoliath = Instantiate(BreakGoliathPrefab, transform.position, transform.rotation) as GameObject;
		// Needs a parent transform; the copy takes the parent's scale, not this object's own
		// scale.
		mInstantiatedGoliath.transform.localScale = transform.parent.localScale;

		// If the prefab has no Animation, BreakEffect never leaves Broking, so the fade never
		// starts.
		mAnimation = mInstantiatedGoliath.GetComponentInChildren(typeof(Animation)) as Animation;

		Component[] renderers = mInstantiatedGoliath.GetComponentsInChildren(typeof(Renderer));
		mRendererBreak = new Renderer[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			mRendererBreak[i] = renderers[i] as Renderer;
		}

		// Dessabilitar el render actual
		mRenderer.enabled = false;

		// Dessabilitar los colliders
		Component[] colliders = GetComponentsInChildren(typeof(Collider));
		foreach(Component col in colliders)
		{
			Collider aux = col as Collider;
			// Turning the colliders into triggers lets the ball pass through the space where the
			// intact statue stood.
			if (!aux.isTrigger)
			{
				aux.isTrigger = true;
			}
		}

		// Start animation
		if (mAnimation)
			mAnimation.Play();

		// Play FX
		if (SoundForBreak)
			audio.PlayOneShot(SoundForBreak, mManager.FXVolume);
	}
	void BreakEffect()
	{
		if (mAnimation && !mAnimation.isPlaying)
		{
			BreakEnd();
			mState = GoliathStates.Dissapearing;
			DissapearBegin();
		}
	}
	void BreakEnd()
	{

	}

	void DissapearBegin()
	{
		Debug.Log("Dissapearing");
		foreach(Renderer rend in mRendererBreak)
		{
			rend.material.shader = TransparentShader;
			// The fade starts from half opacity.
			rend.material.SetFloat("_Alpha", 0.5f);

		}
		(mManager.GetComponent(typeof(AchievementsManager)) as AchievementsManager).AddGoliathBreak();

	}

	void DissapearEffect()
	{
		float alpha = 1.0f;
		foreach(Renderer rend in mRendererBreak)
		{
			alpha = rend.material.GetFloat("_Alpha");
			// Alpha falls by 0.4 per second, so from 0.5 it drops below 0.1 after about one
			// second.
			alpha -= Time.smoothDeltaTime*0.4f;
			rend.material.SetFloat("_Alpha", alpha);
		}

		// The test uses the value from the last renderer in the loop; with no renderers alpha
		// stays 1.0 and the state never becomes Broken.
		if (alpha < 0.1f)
		{
			DissapearEnd();
			mState = GoliathStates.Broken;;
		}
	}

	void DissapearEnd()
	{
		if (mInstantiatedGoliath)
			Destroy(mInstantiatedGoliath);
		mInstantiatedGoliath = null;

	}
	
}
