// Plain stand-in for Unity's engine API, written from the scripts' calls: the immediate-mode GUI.
// Nothing is drawn: each control is recorded for the host, and answers from the pointer.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.white;
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState ();
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; } = new GUIStyle ();
		public GUIStyle button { get; } = new GUIStyle ();
		public GUIStyle box { get; } = new GUIStyle ();
	}

	// Coordinates from the top-left.
	public static class GUI
	{
		// The host's part: what was drawn in the last frame.
		public struct Control { public string kind, text; public Rect rect; }
		public static readonly List<Control> controls = new List<Control> ();

		public static GUISkin skin { get; set; } = new GUISkin ();
		public static Color color { get; set; }

		static bool Pointer (Rect r) => r.Contains (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		static void Draw (string kind, string text, Rect r) => controls.Add (new Control { kind = kind, text = text, rect = r });

		public static void Box (Rect r, string text) => Draw ("Box", text, r);
		public static void Label (Rect r, string text) => Draw ("Label", text, r);
		public static void DrawTexture (Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) => Draw ("Texture", image?.name, r);

		// True in the frame the left button is released inside.
		public static bool Button (Rect r, string text)
		{
			Draw ("Button", text, r);
			return Input.GetMouseButtonUp (0) && Pointer (r);
		}
		public static bool Button (Rect r, Texture image) => Button (r, image?.name);

		// True while the left button is held inside.
		public static bool RepeatButton (Rect r, Texture image)
		{
			Draw ("RepeatButton", image?.name, r);
			return Input.GetMouseButton (0) && Pointer (r);
		}

		// Follows the pointer's x while the left button is held inside.
		public static float HorizontalSlider (Rect r, float value, float min, float max)
		{
			if (Input.GetMouseButton (0) && Pointer (r))
				value = Mathf.Lerp (min, max, (Input.mousePosition.x - r.x) / r.width);
			Draw ("Slider", value.ToString ("0.##", System.Globalization.CultureInfo.InvariantCulture), r);
			return value;
		}
	}
}
