/*
 * Runs step-by-step tutorials and random out-of-bounds messages, each drawn as a character image
 * beside a framed, translated text. A caller picks a tutorial with SetTutorialWithId, starts it
 * with StartTutorial, then draws it from OnGUI with DrawCurrentTutorialStep and moves on with
 * NextTutorialStep. mTutorialSteps and mTutorialStepsIndex hold that progress, with an index of -1
 * meaning not started or finished. Finishing or skipping stores a disabled flag in PlayerPrefs
 * under the tutorial's id, which IsTutorialEnabled reads back. Text keys go through the
 * LanguageManager on the same GameObject, found in Start.
 */
using UnityEngine;


public class TutorialManager : MonoBehaviour
{
	public Tutorial[] Tutorials;


	/// <summary>
	/// Pool for DrawOutOfBoundRandomMessage; it needs at least one entry, since an empty array
	/// leaves index 0 out of range.
	/// </summary>
	public TutorialStepData[] OutOfBoundMessages;


	public Texture2D		TutorialCharacterImage;
	public GUIStyle 		TutorialTextStyle;
	public GUIStyle 		SkipButtonSyle;
	

	/// <summary>
	/// Layout rectangles set in Start from a 480x320 reference; the character and text rectangles
	/// are relative to the group.
	/// </summary>
	Rect							 	mTutorialGroupPosition;
	Rect							    mCharacterImagePosition;
	Rect							    mTextLabelPosition;
	
	TutorialStepData[]			mTutorialSteps;
	/// <summary>
	/// Holds -1 before StartTutorial and after finishing; otherwise it is the step being shown.
	/// </summary>
	int							mTutorialStepsIndex;

	bool						mCurrentTutorialHasFinished;


	/// <summary>
	/// Holds -1 when no out-of-bounds message is showing; otherwise it is the chosen message, kept
	/// across frames so the text doesn't change on each redraw.
	/// </summary>
	int							mOutOfBoundMessageCurrentlyPlayingIdx;

	/// <summary>
	/// Id whose enabled flag SetTutorialAsFinished clears; it stays 0 until SetTutorialWithId runs.
	/// </summary>
	int 						mCurrentTutorialID;

	LanguageManager mTexts;


	#region EDITOR_BUTTONS

	/// <summary>
	/// Editor menu entries; Resources.LoadAssetAtPath loads by project path and works only inside
	/// the Unity editor.
	/// </summary>
	[ContextMenu("Default values (All)")]
	public void SetDefaultValues()
	{
		SetManagerDefaultValues();
		SetTutorialDefaultValues();
		SetOutOfBoundMessagesDefaultValues();
	}

	
	[ContextMenu("Default style values")]
	public void SetManagerDefaultValues()
	{
		TutorialCharacterImage = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Tutorial_Zombie.png", typeof(Texture2D));
		
		SkipButtonSyle.normal.background = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Par.png", typeof(Texture2D));
		TutorialTextStyle.wordWrap = true;
		TutorialTextStyle.font = (Font)Resources.LoadAssetAtPath("Assets/Common/GUI/Fonts/TizaPeq.ttf", typeof(Font));
		TutorialTextStyle.padding.left = 20;
		TutorialTextStyle.padding.right = 15;
		TutorialTextStyle.padding.top = 10;
		TutorialTextStyle.padding.bottom = 10;
		TutorialTextStyle.alignment = TextAnchor.MiddleLeft;

		TutorialTextStyle.normal.background = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Marco_Tutorial.png", typeof(Texture2D));
		
		SkipButtonSyle.normal.background = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Boton_papel.png", typeof(Texture2D));
		// Normal and pressed text share the same colour, given as 0, 20 and 120 out of 255.
		SkipButtonSyle.normal.textColor = new Color(0, 20/255.0f, 120/255.0f);
		SkipButtonSyle.active.background = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Boton_papel_pulsado.png", typeof(Texture2D));
		SkipButtonSyle.active.textColor = new Color(0, 20/255.0f, 120/255.0f);
		SkipButtonSyle.padding.left = 15;
		// Negative top padding lifts the label 2 pixels within the button.
		SkipButtonSyle.padding.top = -2;
		
		SkipButtonSyle.font = (Font)Resources.LoadAssetAtPath("Assets/Common/GUI/Fonts/Tiza.ttf", typeof(Font));
	}
	
	[ContextMenu("Default tutorial data")]
	public void SetTutorialDefaultValues()
	{
		//create tutorials instances
		Tutorials = new Tutorial[1];
		for(int i = 0; i < Tutorials.Length; i++)
		{
			Tutorials[i] = new Tutorial();
		}

		//create tutorial steps
		Tutorials[0].Steps = new TutorialStepData[3];
		//create steps of the tutorials steps
		for(int i = 0; i < Tutorials.Length; i++)
		{
			for(int j = 0; j < Tutorials[i].Steps.Length; j++)
			{
				Tutorials[i].Steps[j] = new TutorialStepData();
			}
		}

		// StepText values are LanguageManager keys, translated when the step is drawn.
		Tutorials[0].Steps[0].StepText = "TUT_01";
		Tutorials[0].Steps[0].StepImage = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Tutorial_Girar.png", typeof(Texture2D));
		
		Tutorials[0].Steps[1].StepText = "TUT_02";
		Tutorials[0].Steps[1].StepImage = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Tutorial_Pellizco.png", typeof(Texture2D));

		Tutorials[0].Steps[2].StepText = "TUT_03";
		Tutorials[0].Steps[2].StepImage = (Texture2D)Resources.LoadAssetAtPath("Assets/Common/GUI/Texturas/Tutorial_Arrastrar.png", typeof(Texture2D));
	}


	[ContextMenu("Default OoB values")]
	public void SetOutOfBoundMessagesDefaultValues()
	{
		OutOfBoundMessages = new TutorialStepData[2];
		for(int i = 0; i < OutOfBoundMessages.Length; i++)
		{
			OutOfBoundMessages[i] = new TutorialStepData();
		}

		OutOfBoundMessages[0].StepText = "OUT_01";
		OutOfBoundMessages[1].StepText = "OUT_02";
	}

	#endregion //EDITOR_BUTTONS

	void Start()
	{
		mTexts = GetComponent(typeof(LanguageManager)) as LanguageManager;
		// No out-of-bounds message has been chosen yet.
		mOutOfBoundMessageCurrentlyPlayingIdx = -1;

		// Laid out for 480x320: the character and its framed text along the bottom, left of the skip button.
		float xRelation = Screen.width/480f;
		float yRelation = Screen.height/320f;
		// On 960x640 the factors are 2, giving a 780x240 group at y 400 whose text box starts 200
		// in, overlapping the 240 wide character image.
		mTutorialGroupPosition = new Rect(0, 200*yRelation, 390*xRelation, 120*yRelation);
		mCharacterImagePosition = new Rect(0, 0, 120*xRelation, 120*yRelation);
		mTextLabelPosition = new Rect(100*xRelation, 20*yRelation, 290*xRelation, 90*yRelation);
	}

	public bool DrawCurrentTutorialStep()
	{
		return DrawCurrentTutorialStep(TutorialTextStyle);
	}
	
	//Return true if succesfuly draw the current step
	//Return false if tutorial has not been set or the tutorial has finished
	public bool DrawCurrentTutorialStep(GUIStyle textStyle)
	{
		// An index of -1 returns here before HasFinished is checked, which includes a tutorial
		// that has already finished.
		if(mTutorialSteps == null || mTutorialStepsIndex < 0)
		{
			Debug.LogWarning(mTutorialSteps != null ? "Tutorial not started yet" : "No tutorial defined");
			return false;
		}
		
		if(HasFinished())
		{
			Debug.LogWarning("Tutorial finished");
			return false;
		}
		
		// The index is within range here, since NextTutorialStep finishes the tutorial as soon as
		// it passes the last step.
		return DrawTutorialStep(GetCurrentTutorialStep(), textStyle);
	}


	//Generates a random index for a out of area message and inmediatly drawn it
	public void DrawOutOfBoundRandomMessage()
	{
		//generates a random value only if there have not previous randomize value
		if(mOutOfBoundMessageCurrentlyPlayingIdx < 0)
		{
			// Random.Range with ints excludes the upper bound, so two messages give index 0 or 1.
			mOutOfBoundMessageCurrentlyPlayingIdx = Random.Range(0, OutOfBoundMessages.Length);
			Debug.Log("Drawing OOB message: " + mOutOfBoundMessageCurrentlyPlayingIdx);
		}

		DrawTutorialStep(OutOfBoundMessages[mOutOfBoundMessageCurrentlyPlayingIdx], TutorialTextStyle);
	}


	public bool DrawSkipButton()
	{
		// Fixed pixel size anchored to the bottom-right corner, not scaled like the tutorial
		// frame.
		Rect buttonRect = new Rect(Screen.width - 90, Screen.height - 40, 94, 32);


		// Pressing it ends the tutorial at once and, through SkipCurrentTutorial, stores it as
		// disabled.
		if (GUI.Button(buttonRect, mTexts.GetText("SKIP"), SkipButtonSyle))
		{
			SkipCurrentTutorial();
			return true;
		}
		return false;
	}


	public TutorialStepData GetCurrentTutorialStep()
	{
		// There is no range check: call it only while a tutorial is running, since an index of -1
		// throws.
		return mTutorialSteps[mTutorialStepsIndex];
	}
	
	public int GetTutorialStepsNumber()
	{
		if (mTutorialSteps == null)
			return 0;
		return mTutorialSteps.Length;
	}
	

	public void HideOutOfBoundRandomMessage()
	{
		mOutOfBoundMessageCurrentlyPlayingIdx = -1;
	}


	public bool HasFinished()
	{
		// No steps, whether unset or empty, count as not finished.
		if (GetTutorialStepsNumber() == 0)
		{
			Debug.LogWarning("No tutorial defined");
			return false;
		}
		
		return mCurrentTutorialHasFinished;
	}
	
	public bool NextTutorialStep()
	{
		if(mTutorialSteps == null)
		{
			Debug.LogWarning("No tutorial defined");
			return false;
		}

		if(HasFinished())
		{
			Debug.Log("Tutorial has finished");
			return false;
		}

		// If the index is still -1, this moves to step 0, as StartTutorial would.
		mTutorialStepsIndex++;

		// For 3 steps, reaching index 1 or 2 returns true; reaching 3 finishes the tutorial and
		// returns false.
		if(mTutorialStepsIndex >= mTutorialSteps.Length)
		{
			SetTutorialAsFinished();
			return false;
		}

		// Logs the zero-based index, so the last step shows as [2/3].
		Debug.Log(string.Format("Step: [{0}/{1}]", mTutorialStepsIndex, mTutorialSteps.Length));
		return true;
	}
	
	public void SetCharacterImage(Texture2D characterImageTexture)
	{
		if(characterImageTexture == null)
		{
			Debug.LogError("characterImageTexture is null");
			return;	
		}
	}
	
	public void SkipCurrentTutorial()
	{	
		// A showing out-of-bounds message is hidden and the tutorial is finished, even when no
		// steps are set.
		if(mOutOfBoundMessageCurrentlyPlayingIdx != -1)
		{
			HideOutOfBoundRandomMessage();
			SetTutorialAsFinished();
			return;
		}

		if(mTutorialSteps == null)
		{
			Debug.LogWarning("Tutorial not defined");
			return;
		}
		
		// Already finished: the stored flag was written when it finished, so there is nothing left
		// to do.
		if(HasFinished())
			return;		

		SetTutorialAsFinished();
	}

	
	public bool StartTutorial()
	{
		if(mTutorialSteps == null)
		{
			Debug.LogWarning("Tutorial not defined");
			return false;
		}
		
		// Blocks a restart mid-way; SetTutorialWithId resets the index to -1 so the tutorial can
		// start again.
		if(mTutorialStepsIndex >= 0)
		{
			Debug.LogWarning("Tutorial already started");
			return false;
		}
		
		mTutorialStepsIndex = 0;
		
		return true;
	}


	public void SetTutorialEnabledStatus(int tutorialId, bool status)
	{
		if(tutorialId < 0)
		{
			Debug.LogError(string.Format("Invalid tutorial id [{0}]", tutorialId));
			return;
		}

		// Stored as 1 or 0 under Tutorial_<id>, the form that IsTutorialEnabled reads.
		PlayerPrefs.SetInt(GetPlayerPrefsKeyForTutorialId(tutorialId), status ? 1 : 0);
		Debug.Log(string.Format("SetTutorialEnabledStatus - {0} = {1}", GetPlayerPrefsKeyForTutorialId(tutorialId), PlayerPrefs.GetInt(GetPlayerPrefsKeyForTutorialId(tutorialId))));
	}


	//Get "enabled" status of tutorial, registered into PlayerPrefs. 
	//This doesn't mean that the tutorial has been played
	public bool IsTutorialEnabled(int tutorialId)
	{
		if(tutorialId < 0)
		{
			Debug.LogError(string.Format("Invalid tutorial id [{0}]", tutorialId));
		}

		bool isEnabled = false;
		
		string key = GetPlayerPrefsKeyForTutorialId(tutorialId);

		// A missing key counts as enabled, so each tutorial shows on first play until it is
		// finished or switched off.
		isEnabled = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : true;
		
		Debug.Log(string.Format("IsTutorialEnabled? " + isEnabled));
		return isEnabled;
	}

	
	public void SetTutorialWithId(int tutorialId)
	{
		if(Tutorials == null || Tutorials.Length <= 0)
		{
			Debug.LogError("Tutorial array is uninitialized or emtpy");
		}

		// An out-of-range id clears the current tutorial, so later draws and steps return false
		// until a valid id is set.
		if(tutorialId < 0 || tutorialId >= Tutorials.Length)
		{
			mTutorialSteps = null;
			mTutorialStepsIndex = -1;
			Debug.LogWarning(string.Format("Tutorial id [{0}] out of range [0,{1}]", tutorialId, Tutorials.Length - 1));
			return;
		}
		
		// Index -1 means selected but not started; StartTutorial or NextTutorialStep moves it to
		// step 0.
		mTutorialStepsIndex = -1;
		mTutorialSteps = Tutorials[tutorialId].Steps;
		mCurrentTutorialHasFinished = false;

		mCurrentTutorialID = tutorialId;
	}


	bool DrawTutorialStep(TutorialStepData step, GUIStyle textStyle)
	{
		if(step == null)
		{
			Debug.LogError("tutorial step is null");
			return false;	
		}

		// The group makes the character and text rectangles relative to mTutorialGroupPosition.
		GUI.BeginGroup(mTutorialGroupPosition);
		//Draw static character image
		GUI.DrawTexture(mCharacterImagePosition, TutorialCharacterImage);
		//Draw text
		GUI.Label(mTextLabelPosition, mTexts.GetText(step.StepText), textStyle);
		GUI.EndGroup();
		
		//Draw instruction (centered)
		if(step.HasStepImage)
		{
			// Centred at the texture's own pixel size; integer division rounds odd margins down,
			// so a margin of 101 gives 50.
			Rect stepImageRect = new Rect((Screen.width - step.StepImage.width)/2, (Screen.height - step.StepImage.height)/2, step.StepImage.width, step.StepImage.height);
			GUI.DrawTexture(stepImageRect, step.StepImage, ScaleMode.ScaleToFit);
		}

		return true;
	}

	
	string GetPlayerPrefsKeyForTutorialId(int id)
	{
		return "Tutorial_" + id.ToString();
	}
	
	void SetTutorialAsFinished()
	{
		mCurrentTutorialHasFinished = true;
		// Resets the index so DrawCurrentTutorialStep returns false at its first check.
		mTutorialStepsIndex = -1;

		// Stores the current id as disabled, so IsTutorialEnabled returns false for it afterwards.
		SetTutorialEnabledStatus(mCurrentTutorialID, false);
	}
}
