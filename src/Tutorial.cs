using UnityEngine;

/// <summary>
/// This class allows us to handle what we have to show in the tutorial and how we want to show it
/// </summary>
[System.Serializable]
public class TutorialStepData
{
	public Texture2D StepImage;
	public string StepText = "PLACEHOLDER";

	/// <summary>
	/// Steps without an image show only their text.
	/// </summary>
	public bool HasStepImage { get { return StepImage != null; } }
}

[System.Serializable]
public class Tutorial 
{
	public TutorialStepData[] Steps;
}
