/*
 * Tints the attached GUIText's material with TextColor every frame, and disables itself when no
 * GUIText is attached.
 */
using UnityEngine;

public class ColorChangeGUI : MonoBehaviour
{
	public Color TextColor;
	
	void Start()
	{
		if (!guiText)
		{
			print ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		
		guiText.material.color = TextColor;
	}
	
	void Update()
	{
		guiText.material.color = TextColor;
	}
}
