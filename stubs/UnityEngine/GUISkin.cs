// Stand-in for the Unity engine: GUISkin, a named set of GUIStyles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object
	{
		// Unity looks styles up by name regardless of case.
		Dictionary<string, GUIStyle> mStyles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		// The named style, made on first use and kept: every caller gets the same instance.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!mStyles.TryGetValue(styleName, out style))
			{
				style = new GUIStyle();
				style.name = styleName;
				mStyles[styleName] = style;
			}
			return style;
		}
	}
}
