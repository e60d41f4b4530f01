// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is rendered: every control is recorded with its
// screen rect (GUI coordinates, y down) and answers clicks from Input.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUIRecord
	{
		public string Kind;
		public string Text;
		public Rect Rect;
	}

	public static class GUI
	{
		// An open group or scroll view: the origin of its content and the area it shows, both before GUI.matrix.
		struct Clip
		{
			public float ox, oy;
			public Rect area;
		}

		internal static List<GUIRecord> drawn = new List<GUIRecord>();
		static List<Clip> sClips = new List<Clip>();
		static GUISkin sSkin, sDefaultSkin;
		static bool sClickUsed;		// this frame's release already went to a control
		static int sSliderCount;	// sliders drawn so far this frame: a slider's id
		static int sHotSlider = -1;	// the slider the held mouse drags

		public static Color color = Color.white;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		// Never null: null stands for the default skin.
		public static GUISkin skin
		{
			get
			{
				if (sSkin == null)
				{
					if (sDefaultSkin == null)
						sDefaultSkin = new GUISkin();
					return sDefaultSkin;
				}
				return sSkin;
			}
			set { sSkin = value; }
		}

		// Called by the core once a frame, before the OnGUI calls.
		internal static void BeginFrame()
		{
			drawn.Clear();
			sClickUsed = false;
			sSliderCount = 0;
			if (!Input.GetMouseButton(0))
				sHotSlider = -1;
			ResetState();
		}

		// The state Unity gives each OnGUI call on entry.
		internal static void ResetState()
		{
			matrix = Matrix4x4.identity;
			enabled = true;
			color = Color.white;
			sSkin = null;
			sClips.Clear();
		}

		public static void Label(Rect position, string text) { Record("Label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, position); }

		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", text, position); }

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
				Record("Texture", image.name, position);
		}
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", text, position);
			return Clicked(position);
		}
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Button(position, image != null ? image.name : "", style);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Record("Toggle", text, position);
			return Clicked(position) ? !value : value;
		}

		// Cells laid out xCount per row; the rows share the rect's height evenly.
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			if (texts.Length == 0 || xCount <= 0)
				return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			float w = position.width / xCount, h = position.height / rows;
			for (int i = 0; i < texts.Length; ++i)
			{
				Rect cell = new Rect(position.x + (i % xCount) * w, position.y + (i / xCount) * h, w, h);
				Record("Grid", texts[i], cell);
				if (Clicked(cell))
					selected = i;
			}
			return selected;
		}

		// Follows the held mouse while it is pressed in the slider (or entered it with no other slider dragged);
		// x maps linearly across the rect to [leftValue, rightValue]. The record's text is the value.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			int id = sSliderCount++;
			if (enabled && Input.GetMouseButton(0) && position.width > 0f)
			{
				float x, y;
				bool inside = MouseLocal(out x, out y) && Inside(position, x, y);
				if (inside && sHotSlider < 0)
					sHotSlider = id;
				if (sHotSlider == id)
				{
					float t = Math.Max(0f, Math.Min(1f, (x - position.x) / position.width));
					value = leftValue + t * (rightValue - leftValue);
				}
			}
			Record("Slider", value.ToString(CultureInfo.InvariantCulture), position);
			return value;
		}

		public static void BeginGroup(Rect position) { Push(position, position.x, position.y); }
		public static void EndGroup() { Pop(); }

		// The scroll position is kept within the content, as Unity's scrollbars do; the content is drawn at
		// position - scrollPosition - viewRect's corner.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			scrollPosition.x = Math.Max(0f, Math.Min(scrollPosition.x, viewRect.width - position.width));
			scrollPosition.y = Math.Max(0f, Math.Min(scrollPosition.y, viewRect.height - position.height));
			Push(position, position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y);
			return scrollPosition;
		}
		public static void EndScrollView() { Pop(); }

		static void Push(Rect area, float dx, float dy)
		{
			Clip parent = Top();
			Clip c = new Clip();
			c.ox = parent.ox + dx;
			c.oy = parent.oy + dy;
			c.area = new Rect(parent.ox + area.x, parent.oy + area.y, area.width, area.height);
			sClips.Add(c);
		}

		static void Pop()
		{
			if (sClips.Count > 0)
				sClips.RemoveAt(sClips.Count - 1);
		}

		// The innermost open group (at the origin when none is open).
		static Clip Top()
		{
			return sClips.Count > 0 ? sClips[sClips.Count - 1] : new Clip();
		}

		// Records a control at its screen rect: the bounding box of its corners moved by the groups and GUI.matrix.
		static void Record(string kind, string text, Rect r)
		{
			Clip c = Top();
			float x0 = r.x + c.ox, y0 = r.y + c.oy, x1 = x0 + r.width, y1 = y0 + r.height;
			Vector3[] corners = {
				matrix.MultiplyPoint3x4(new Vector3(x0, y0, 0f)), matrix.MultiplyPoint3x4(new Vector3(x1, y0, 0f)),
				matrix.MultiplyPoint3x4(new Vector3(x0, y1, 0f)), matrix.MultiplyPoint3x4(new Vector3(x1, y1, 0f)) };
			float minX = corners[0].x, maxX = minX, minY = corners[0].y, maxY = minY;
			foreach (Vector3 p in corners)
			{
				minX = Math.Min(minX, p.x);
				maxX = Math.Max(maxX, p.x);
				minY = Math.Min(minY, p.y);
				maxY = Math.Max(maxY, p.y);
			}
			GUIRecord rec = new GUIRecord();
			rec.Kind = kind;
			rec.Text = text ?? "";
			rec.Rect = new Rect(minX, minY, maxX - minX, maxY - minY);
			drawn.Add(rec);
		}

		// The mouse in the current control space (GUI.matrix undone, then the groups' offset); false when it is
		// outside the innermost group's visible area.
		static bool MouseLocal(out float x, out float y)
		{
			Vector3 m = Input.mousePosition;
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0f));
			Clip c = Top();
			bool visible = sClips.Count == 0 || Inside(c.area, p.x, p.y);
			x = p.x - c.ox;
			y = p.y - c.oy;
			return visible;
		}

		static bool Inside(Rect r, float x, float y)
		{
			return x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}

		// True when button 0 is released on r this frame and no control has taken that release yet.
		static bool Clicked(Rect r)
		{
			if (!enabled || sClickUsed || !Input.GetMouseButtonUp(0))
				return false;
			float x, y;
			if (!MouseLocal(out x, out y) || !Inside(r, x, y))
				return false;
			sClickUsed = true;
			return true;
		}
	}
}
