using UnityEngine;

/// <summary>
/// Scales the GUI, laid out in Global.fWidth x Global.fHeight, to fill the real screen. EndGUI
/// puts back the matrix that BeginGUI found.
/// </summary>
public static class GUISizer
{
	public static float width;
	public static float height;

	private static Matrix4x4 oldMatrix;

	public static void BeginGUI(float w, float h)
	{
		oldMatrix = GUI.matrix;
		// Before InitScreenSize has run, the given layout size stands in.
		float layoutWidth = Global.fWidth > 0 ? Global.fWidth : w;
		float layoutHeight = Global.fHeight > 0 ? Global.fHeight : h;
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / layoutWidth, Screen.height / layoutHeight, 1f));
	}

	public static void EndGUI()
	{
		GUI.matrix = oldMatrix;
	}
}
