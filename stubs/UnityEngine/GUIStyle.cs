// Stand-in for the Unity engine: GUIStyle and its parts. Styles only carry values; nothing is rendered.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight }

	public enum ScaleMode { ScaleToFit = 2 }

	public class RectOffset
	{
		public int left, right, top, bottom;

		public RectOffset() { }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;

		public GUIStyle() { }

		// A copy: its states and padding are new objects holding the same values.
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = Copy(other.normal);
			active = Copy(other.active);
			padding = new RectOffset { left = other.padding.left, right = other.padding.right, top = other.padding.top, bottom = other.padding.bottom };
			font = other.font;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}

		static GUIStyleState Copy(GUIStyleState s)
		{
			return new GUIStyleState { background = s.background, textColor = s.textColor };
		}
	}
}
