/*
 * Pulses an object's scale after CollisionIn is called: for Duration seconds every axis is the
 * initial scale plus Range times the absolute sine of a decreasing phase, then the scale snaps
 * back.
 */
using UnityEngine;

public class EffectsOnCollision : MonoBehaviour {
	public enum BounceEffect
	{
		None = 0,
		Scale,
		Size,
	}
	public BounceEffect FX;
	public float Duration; //in seconds
	public float Range;
	public float MinValue;
	public float Speed;
	
	Vector3 mInitialScale;
	bool mDoingFX;
	float mFxBeginTime;
	float mRangeValue;
	
	// Use this for initialization
	void Start () {
		// Captured once, so each effect returns to the scale the object had at Start.
		mInitialScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (mDoingFX)
		{
			if (Time.time - mFxBeginTime < Duration)
			{
				switch (FX)
				{
				case BounceEffect.Scale:
				{
					// Abs keeps the growth non-negative; with Range 0.2 and the phase at -π/2 each
					// axis grows by 0.2.
					float currentScale = Mathf.Abs((Mathf.Sin(mRangeValue) * Range));
					Vector3 newScale = new Vector3(mInitialScale.x + currentScale, 
					                               mInitialScale.y + currentScale,
					                               mInitialScale.z + currentScale);
					transform.localScale = newScale;
					// The phase falls by Speed radians per second, so with Speed π one bounce of
					// the absolute sine lasts one second.
					mRangeValue += -Time.smoothDeltaTime * Speed;
				}
					break;
				}
			}
			else 
			{
				switch (FX)
				{
				case BounceEffect.Scale:
				{
					transform.localScale = mInitialScale;
				}
					break;
				}
				
				mDoingFX = false;
			}
		}		
	}
	
	void CollisionIn()
	{
		// Only Scale produces an effect, and a call while an effect runs does not restart its
		// timer.
		if (FX == BounceEffect.None || FX == BounceEffect.Size) return;
		
		if (!mDoingFX)
		{
			mDoingFX = true;
			mFxBeginTime = Time.time;
			mRangeValue = 0.0f;
		}
	}
}
