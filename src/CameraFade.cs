using UnityEngine;

/// <summary>
/// Full-screen fade from black (FadeIn) or to black (FadeOut), drawn in OnGUI. After a fade out
/// the screen stays black until the next fade in.
/// </summary>
public class CameraFade : MonoBehaviour
{
	private Texture2D mTexture;
	private float mFromAlpha;
	private float mToAlpha;
	private float mStartTime;
	private float mDuration;
	
	public void FadeIn(float seconds)
	{
		StartFade(1f, 0f, seconds);
	}
	
	public void FadeOut(float seconds)
	{
		StartFade(0f, 1f, seconds);
	}
	
	void StartFade(float fromAlpha, float toAlpha, float seconds)
	{
		mFromAlpha = fromAlpha;
		mToAlpha = toAlpha;
		mStartTime = Time.time;
		mDuration = seconds;
	}
	
	void OnGUI()
	{
		// Lerp clamps, so the alpha stays at its end value once the time has passed.
		float alpha = mDuration > 0 ? Mathf.Lerp(mFromAlpha, mToAlpha, (Time.time - mStartTime) / mDuration) : mToAlpha;
		if(alpha <= 0)
			return;
		
		if(!mTexture)
			mTexture = new Texture2D(1, 1);
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mTexture);
		GUI.color = Color.white;
	}
}
