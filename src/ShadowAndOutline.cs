/*
 * Draws a label with an outline: the text in the outline colour offset by size on each side of the
 * rect, then in the text colour on top, leaving the style's colour as it was.
 */
using UnityEngine;

[System.Serializable]
public class ShadowAndOutline : MonoBehaviour
{
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor, float size) {
		Color backup = style.normal.textColor;
		
		style.normal.textColor = outColor;
		GUI.Label(new Rect(position.x - size, position.y, position.width, position.height), text, style);
		GUI.Label(new Rect(position.x + size, position.y, position.width, position.height), text, style);
		GUI.Label(new Rect(position.x, position.y - size, position.width, position.height), text, style);
		GUI.Label(new Rect(position.x, position.y + size, position.width, position.height), text, style);
		
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		
		style.normal.textColor = backup;
	}
}
