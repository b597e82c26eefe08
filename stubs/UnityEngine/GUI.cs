// Stand-in for the Unity engine (not the engine itself): the immediate-mode GUI records what each
// OnGUI draws, in order; a click queued by the start for a button's text or texture name, or a
// value queued for the n-th slider, is answered in the next frame. Written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public bool richText;
		public bool wordWrap;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public Font font;
		public float fixedHeight;
		public float fixedWidth;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(string styleName) { }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUILayoutOption
	{
	}

	public static class GUI
	{
		// What the last frame's OnGUI drew, one item a line.
		public static List<string> Drawn = new List<string>();
		static HashSet<string> clicks = new HashSet<string>();
		static Dictionary<int, float> sliders = new Dictionary<int, float>();
		static bool inputPass;
		static int sliderIndex;
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin = defaultSkin;

		public static bool enabled = true;
		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }

		public static void QueueClick(string text) { clicks.Add(text); }
		public static void QueueSlider(int index, float value) { sliders[index] = value; }

		// Starts a GUI pass; true when it is the pass that takes the queued input.
		internal static bool BeginFrame()
		{
			Drawn.Clear();
			sliderIndex = 0;
			if (inputPass || (clicks.Count == 0 && sliders.Count == 0))
			{
				clicks.Clear();
				sliders.Clear();
				inputPass = false;
				return false;
			}
			inputPass = true;
			return true;
		}

		// Each OnGUI starts with the default state.
		internal static void ResetState()
		{
			enabled = true;
			color = Color.white;
			currentSkin = defaultSkin;
		}

		internal static bool Press(string text)
		{
			Drawn.Add((enabled ? "button: " : "button (disabled): ") + text);
			return enabled && clicks.Remove(text);
		}

		internal static float Slide(float value, float left, float right)
		{
			float queued;
			if (sliders.TryGetValue(sliderIndex++, out queued)) value = Mathf.Clamp(queued, left, right);
			Drawn.Add("slider: " + value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Drawn.Add("label: " + text); }
		public static bool Button(Rect position, Texture image) { return Press(image ? image.name : string.Empty); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Press(image ? image.name : string.Empty); }
		public static void DrawTexture(Rect position, Texture image) { Drawn.Add("texture: " + (image ? image.name : string.Empty)); }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Drawn.Add("label: " + text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Drawn.Add("label: " + text); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Press(content.text); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Press(content.text); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return GUI.Slide(value, leftValue, rightValue); }
		/// <summary>
		/// Areas, horizontal groups, spaces and scroll views place and record nothing in this stub.
		/// Rects, sizes and layout options therefore have no effect on what Drawn holds.
		/// </summary>
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		/// <summary>
		/// Returns the scroll position it was passed, unchanged. Unity's BeginScrollView returns
		/// the position after any scrolling the user did in that frame.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		/// <summary>
		/// These return an empty option that keeps no size or flag. Unity's layout options carry
		/// the given value into layout.
		/// </summary>
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
	}
}
