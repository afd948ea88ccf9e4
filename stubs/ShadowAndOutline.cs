// Stand-in for the ShadowAndOutline GUI helper: the text drawn shifted each way in one colour, then in place in another.
using UnityEngine;

public static class ShadowAndOutline
{
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor, float size)
	{
		var color = GUI.color;
		GUI.color = outColor;
		foreach (var (x, y) in new[] { (-size, 0f), (size, 0f), (0f, -size), (0f, size) })
			GUI.Label(new Rect(position.x + x, position.y + y, position.width, position.height), text, style);
		GUI.color = inColor;
		GUI.Label(position, text, style);
		GUI.color = color;
	}
}
