/*
 * Shows full-screen images in order, each for TimeForImage seconds or, after a tap, once TimeTouch
 * seconds have passed. After the last one it goes to the main menu through the tagged GameManager,
 * or loads scene index 1 when none is found.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public Texture2D[] Images;
	public float TimeForImage = 2f;
	public float TimeTouch = 0.5f;
	
	private int mActualImage;
	private float mActualImageTime;
	
	private GameManager mManager;
	
	private bool mTouched;
	
	
	void Start()
	{
		mActualImage = 0;
		mActualImageTime = 0;
		
		GameObject g = GameObject.FindWithTag("GameManager");
		if (g)
		{
			mManager = (GameManager) (g.GetComponent(typeof(GameManager)));
		}
	}
	
	void Update()
	{
		mActualImageTime += Time.deltaTime;
	
		if (Input.GetMouseButtonDown(0))
		{
			mTouched = true;
		}
	
		if (mActualImageTime >= TimeForImage || (mTouched && mActualImageTime >= TimeTouch))
		{
			mActualImage ++;
			mActualImageTime = 0;
			mTouched = false;
			
			// The index is stepped back so OnGUI keeps drawing the last image while the scene
			// changes, e.g. with 3 images reaching 3 returns to 2.
			if (mActualImage == Images.Length)
			{
				mActualImage --;
				
				if (mManager)
				{
					mManager.GoToMainMenu();
				}else{				
					if (Application.CanStreamedLevelBeLoaded(1)) {Application.LoadLevel(1);}
				}
			}
		}
	}
	
	void OnGUI()
	{
		Rect position = new Rect(0,0, Screen.width, Screen.height);
		GUI.DrawTexture(position, Images[mActualImage]);
	}
}
