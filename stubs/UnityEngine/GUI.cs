// Stand-in for the Unity engine: immediate-mode GUI. Each frame's controls are recorded with their
// screen rectangles (origin at the top left) as what the screen shows; a pending click is taken by
// the first button, toggle or slider under it, and typed text by the first text field.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, no GUIStyle passed in is ever read, so its font, colour, size and alignment
	/// leave the recorded controls unchanged.
	/// </summary>
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUILayoutOption
	{
		internal float width = -1;
		internal float height = -1;
	}

	/// <summary>
	/// One control drawn in a frame.
	/// </summary>
	public sealed class GUIControl
	{
		public string kind;
		public string text;
		public Rect rect;
		public string value;

		public override string ToString()
		{
			return kind + " \"" + text + "\" " + rect + (value == null ? "" : " " + value);
		}
	}

	public static class GUI
	{
		/// <summary>
		/// This stub never reads depth, while Unity uses it to order the OnGUI calls of different
		/// scripts.
		/// </summary>
		public static int depth;
		internal static List<GUIControl> drawn = new List<GUIControl>();
		internal static readonly Stack<Vector2> groups = new Stack<Vector2>();
		internal static Vector2? pendingClick;
		internal static string pendingTyping;

		static Vector2 offset { get { return groups.Count == 0 ? Vector2.zero : groups.Peek(); } }

		internal static Rect Record(string kind, Rect rect, string text, string value)
		{
			Rect screenRect = new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
			drawn.Add(new GUIControl { kind = kind, text = text, rect = screenRect, value = value });
			return screenRect;
		}

		internal static bool TakeClick(Rect screenRect)
		{
			if (pendingClick == null || !screenRect.Contains(pendingClick.Value)) return false;
			pendingClick = null;
			return true;
		}

		static string NameOf(Texture texture) { return texture == null ? "" : texture.name; }

		public static void Box(Rect position, string text) { Record("box", position, text, null); }

		public static void Box(Rect position, string text, GUIStyle style) { Record("box", position, text, null); }

		public static void Label(Rect position, string text) { Record("label", position, text, null); }

		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, null); }

		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, NameOf(image), null); }

		public static bool Button(Rect position, string text) { return TakeClick(Record("button", position, text, null)); }

		public static bool Button(Rect position, Texture image) { return TakeClick(Record("button", position, NameOf(image), null)); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			Rect screenRect = Record("toggle", position, text, value ? "on" : "off");
			return TakeClick(screenRect) ? !value : value;
		}

		/// <summary>
		/// A click on the slider takes the value at that point.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Vector2? click = pendingClick;
			Rect screenRect = Record("slider", position, "", value.ToString("F2"));
			if (TakeClick(screenRect))
			{
				value = leftValue + (click.Value.x - screenRect.x) / screenRect.width * (rightValue - leftValue);
			}
			return value;
		}

		public static string TextField(Rect position, string text)
		{
			if (pendingTyping != null)
			{
				text += pendingTyping;
				pendingTyping = null;
			}
			Record("textfield", position, text, null);
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(new Vector2(offset.x + position.x, offset.y + position.y));
		}

		public static void EndGroup() { groups.Pop(); }
	}

	/// <summary>
	/// Stacks its controls down the area, each as wide as the area unless a width is given.
	/// </summary>
	public static class GUILayout
	{
		const float Spacing = 4f;
		const float LineHeight = 20f;
		static readonly Stack<Rect> areas = new Stack<Rect>();
		static readonly Stack<float> cursors = new Stack<float>();

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

		public static void BeginArea(Rect screenRect)
		{
			areas.Push(screenRect);
			cursors.Push(0);
		}

		public static void EndArea()
		{
			areas.Pop();
			cursors.Pop();
		}

		/// <summary>
		/// Rows are 20 high and 4 apart unless a Height option is given, and as wide as the area
		/// unless a Width is; Unity would size them from the style and content.
		/// </summary>
		static Rect Next(GUILayoutOption[] options)
		{
			Rect area = areas.Peek();
			float width = area.width, height = LineHeight;
			foreach (GUILayoutOption option in options)
			{
				if (option.width >= 0) width = option.width;
				if (option.height >= 0) height = option.height;
			}
			float y = cursors.Pop();
			cursors.Push(y + height + Spacing);
			return new Rect(area.x, area.y + y, width, height);
		}

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Next(options), text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(options), text); }
	}
}
