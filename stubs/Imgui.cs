// Stand-in for Unity's immediate-mode GUI: every GUI/GUILayout call the scripts make records the
// control it draws on the Player's screen, and answers the player's queued clicks and text; nothing is painted.
namespace UnityEngine
{
	public enum EventType { Layout, Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public static GUIStyle none = new GUIStyle();
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public RectOffset margin = new RectOffset();
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public ImagePosition imagePosition;
		public bool wordWrap, stretchWidth, stretchHeight;
		public float fixedWidth, fixedHeight;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			padding = new RectOffset { left = other.padding.left, right = other.padding.right, top = other.padding.top, bottom = other.padding.bottom };
			margin = new RectOffset { left = other.margin.left, right = other.margin.right, top = other.margin.top, bottom = other.margin.bottom };
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			imagePosition = other.imagePosition;
			wordWrap = other.wordWrap;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle(), verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();

		public GUIStyle GetStyle(string styleName)
		{
			switch (styleName)
			{
				case "box": return box;
				case "button": return button;
				case "label": return label;
			}
			return GUIStyle.none;
		}
	}

	public class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUILayoutOption { }

	public struct Matrix4x4
	{
		/// <summary>
		/// Only a scale vector is kept, unlike Unity's full 4x4 matrix, and no control in this stub
		/// applies it, so GUISizer's scaling changes nothing here.
		/// </summary>
		public Vector3 scale;

		public static Matrix4x4 Scale(Vector3 v)
		{
			return new Matrix4x4 { scale = v };
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();
		public static Matrix4x4 matrix = Matrix4x4.Scale(new Vector3(1, 1, 1));

		public static void Label(Rect r, string text) { Player.Draw("Label", text, null); }
		public static void Label(Rect r, string text, GUIStyle style) { Player.Draw("Label", text, null); }
		public static void Label(Rect r, GUIContent c) { Player.Draw("Label", c.text, c.image); }
		public static void Box(Rect r, string text) { Player.Draw("Box", text, null); }
		public static void Box(Rect r, string text, GUIStyle style) { Player.Draw("Box", text, null); }
		public static void DrawTexture(Rect r, Texture t, ScaleMode mode, bool alphaBlend, float aspect) { Player.Draw("Image", r.width + "x" + r.height + " at " + r.x + "," + r.y, t); }

		public static bool Button(Rect r, string text) { return Player.Pressed("Button", text, null); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Player.Pressed("Button", text, null); }
		public static bool Button(Rect r, Texture image) { return Player.Pressed("Button", null, image); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Player.Pressed("Button", null, image); }
		public static bool Button(Rect r, GUIContent c) { return Player.Pressed("Button", c.text, c.image); }
		public static bool Button(Rect r, GUIContent c, GUIStyle style) { return Player.Pressed("Button", c.text, c.image); }
		public static bool RepeatButton(Rect r, string text) { return Player.Pressed("RepeatButton", text, null, true); }

		public static string TextField(Rect r, string text, int maxLength) { return Player.Field("TextField", text, maxLength); }
		public static string PasswordField(Rect r, string text, char mask, int maxLength) { return Player.Field("PasswordField", text, maxLength); }

		public static int Toolbar(Rect r, int selected, GUIContent[] contents)
		{
			for (int i = 0; i < contents.Length; i++)
				if (contents[i] != null && Player.Pressed("Toolbar", contents[i].text, contents[i].image))
					selected = i;
			return selected;
		}

		// The window function is called at once.
		public static Rect Window(int id, Rect r, WindowFunction func, string title)
		{
			Player.Draw("Window", title, null);
			// Unity runs window functions after the rest of OnGUI and returns the rect as the user
			// dragged it; here the rect comes back exactly as passed.
			func(id);
			return r;
		}

		/// <summary>
		/// The scroll position comes back unchanged, so nothing ever scrolls, unlike Unity, which
		/// returns the position the user scrolled to.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view) { return scroll; }
		public static void EndScrollView() { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] o) { Player.Draw("Label", text, null); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { Player.Draw("Label", text, null); }
		public static bool Button(string text, params GUILayoutOption[] o) { return Player.Pressed("Button", text, null); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return Player.Pressed("Button", text, null); }
		public static bool Button(GUIContent c, params GUILayoutOption[] o) { return Player.Pressed("Button", c.text, c.image); }
		public static bool Button(GUIContent c, GUIStyle style, params GUILayoutOption[] o) { return Player.Pressed("Button", c.text, c.image); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] o) { return Player.Pressed("Toggle", text, null) ? !value : value; }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] o) { return Player.Field("TextField", text, maxLength); }
		public static int Toolbar(int selected, GUIContent[] contents) { return GUI.Toolbar(new Rect(), selected, contents); }

		public static Rect Window(int id, Rect r, GUI.WindowFunction func, string title, GUIStyle style) { return GUI.Window(id, r, func, title); }

		public static void Space(float pixels) { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scroll) { return scroll; }
		public static void EndScrollView() { }
	}

	public static class GUILayoutUtility
	{
		static Rect last;

		public static Rect GetRect(GUIContent c, GUIStyle style)
		{
			// Unity sizes the rect from content, style and layout; here it always sits at 0,0 and
			// is 40 high, as wide as the style's fixed width or, when that is 0, Screen.width.
			return last = new Rect(0, 0, style.fixedWidth > 0 ? style.fixedWidth : Screen.width, 40);
		}

		public static Rect GetLastRect() { return last; }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// The point comes back as given, ignoring GUI.matrix, whereas Unity maps it through the
		/// inverse of the GUI matrix.
		/// </summary>
		public static Vector2 ScreenToGUIPoint(Vector2 p) { return p; }
	}
}
