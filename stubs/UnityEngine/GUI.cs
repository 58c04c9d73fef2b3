/*
 * Stand-in for the Unity engine's immediate-mode GUI: nothing is rendered; what a frame draws is kept
 * as lines of text for the player to show, and a button is pressed when the frame's click falls in it.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;

		/// <summary>The point clicked in this frame, set by the player.</summary>
		public static Vector2? click;
		/// <summary>What this frame drew, a line each, cleared by the player before OnGUI.</summary>
		public static List<string> drawn = new List<string>();

		public static bool Button(Rect position, string text, GUIStyle style) {
			bool pressed = click.HasValue && position.Contains(click.Value);
			drawn.Add($"button {(pressed ? style.active : style.normal).background?.name} {position}");
			return pressed;
		}

		public static void DrawTexture(Rect position, Texture2D image) => drawn.Add($"texture {image?.name} {position} {color}");

		public static void Box(Rect position, string text, GUIStyle style) => drawn.Add($"box \"{Escape(text)}\" {position}");

		public static void Label(Rect position, string text, GUIStyle style) =>
			drawn.Add($"label \"{Escape(text)}\" {position} {style.normal.textColor} size {style.fontSize} {style.alignment}");

		static string Escape(string text) => text?.Replace("\n", "\\n");
	}
}
