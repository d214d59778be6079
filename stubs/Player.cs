// Stand-in for the Unity player loop: scenes registered by the host, Awake/Start/Update/OnGUI,
// coroutines, 1/30 s frames, and the player's text commands that stand in for touches, clicks and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	// One control drawn on "the screen" of a frame.
	public class Control
	{
		public string kind;
		public string text;
		public string image;

		public override string ToString()
		{
			string t = (text ?? string.Empty).Replace("\n", " / ");
			if (t.Length > 120)
				t = t.Substring(0, 120) + "...";
			return "[" + kind + "] " + t + (string.IsNullOrEmpty(image) ? string.Empty : " <" + image + ">");
		}
	}

	public static class Player
	{
		public const float FrameTime = 1f / 30f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Component> pendingAwake = new List<Component>();
		static List<Component> pendingStart = new List<Component>();
		static bool building;
		internal static string levelToLoad;
		internal static double time;

		public static bool quit;
		public static string scene;
		public static List<Control> screen = new List<Control>();
		internal static List<Control> drawing = new List<Control>();
		public static List<string> log = new List<string>();

		// input of the coming frames
		static string click;
		static string hold;
		static int typeIndex;
		static string typeText;
		static int fieldCount;
		internal static KeyCode key = KeyCode.None;
		internal static Touch[] touches = new Touch[0];
		static Queue<Touch[]> touchFrames = new Queue<Touch[]>();

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Destroys the old scene's objects, builds the new one, then calls every Awake.
		public static void LoadScene(string name)
		{
			// Every object of the old scene is destroyed; Unity would keep those marked
			// DontDestroyOnLoad.
			foreach (GameObject go in objects)
				Object.Destroy(go);
			objects.Clear();
			coroutines.Clear();
			pendingStart.Clear();
			scene = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (Component c in pendingAwake.ToArray())
				Call(c, "Awake");
			pendingAwake.Clear();
		}

		internal static void Added(Component c)
		{
			pendingStart.Add(c);
			if (building)
				pendingAwake.Add(c);
			else
				Call(c, "Awake");
		}

		static void Call(Component c, string method)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null)
					continue;
				try
				{
					m.Invoke(c, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				return;
			}
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					return false;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator)
				{
					co.stack.Push((IEnumerator)top.Current);
					continue;
				}
				WaitForSeconds w = top.Current as WaitForSeconds;
				// Anything else (null, a WWW, which is done at once) resumes on the next frame.
				co.resumeAt = (float)time + (w != null ? w.seconds - 0.001f : 0.001f);
				return true;
			}
			return false;
		}

		static IEnumerable<Component> Live()
		{
			return objects.ToArray().Where(go => !go.destroyed).SelectMany(go => go.components.ToArray()).Where(c => !c.destroyed);
		}

		public static void Frame()
		{
			touches = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
			while (pendingStart.Count > 0)
			{
				Component[] starting = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (Component c in starting)
					if (!c.destroyed)
						Call(c, "Start");
			}
			// Update, like Start and OnGUI, runs on every live component whatever its enabled
			// flag; Unity skips disabled behaviours.
			foreach (Component c in Live())
				Call(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed || !coroutines.Contains(co))
					coroutines.Remove(co);
				else if (co.resumeAt <= time && !Step(co))
					coroutines.Remove(co);
			}
			drawing = new List<Control>();
			fieldCount = 0;
			// OnGUI runs once per frame with a Repaint event only; Unity calls it once or more per
			// frame, with layout and input events as well.
			Event.current.type = EventType.Repaint;
			foreach (Component c in Live())
				Call(c, "OnGUI");
			screen = drawing;
			if (click != null)
				log.Add("nothing to click: " + click);
			click = null;
			typeIndex = 0;
			key = KeyCode.None;
			time += FrameTime;
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime) && !quit; i++)
				Frame();
			hold = null;
		}

		// A Button, RepeatButton, Toggle or Toolbar item: true when the queued click (or hold) names it.
		internal static bool Pressed(string kind, string text, Texture image, bool repeat = false)
		{
			Control c = Draw(kind, text, image);
			if (click != null && Matches(c, click))
			{
				click = null;
				return true;
			}
			return repeat && hold != null && Matches(c, hold);
		}

		static bool Matches(Control c, string what)
		{
			string t = (c.text ?? string.Empty).Trim();
			if (c.image == what || t == what || t.Split('\n')[0] == what)
				return true;
			return t.StartsWith(what + " ");
		}

		internal static Control Draw(string kind, string text, Texture image)
		{
			Control c = new Control { kind = kind, text = text, image = image == null ? null : image.name };
			drawing.Add(c);
			return c;
		}

		// The Nth text or password field of the frame takes the queued text.
		internal static string Field(string kind, string text, int maxLength)
		{
			fieldCount++;
			if (typeIndex == fieldCount)
			{
				text = typeText.Length > maxLength ? typeText.Substring(0, maxLength) : typeText;
				typeIndex = 0;
			}
			Draw(kind, kind == "PasswordField" ? new string('*', (text ?? string.Empty).Length) : text, null);
			return text;
		}

		static Touch Finger(int id, float x, float y, float dx, float dy, TouchPhase phase)
		{
			return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), deltaTime = FrameTime, phase = phase };
		}

		// One finger from (x, y) moving by (dx, dy): began, moved, ended.
		static void Stroke(float x, float y, float dx, float dy)
		{
			touchFrames.Enqueue(new[] { Finger(0, x, y, 0, 0, TouchPhase.Began) });
			if (dx != 0 || dy != 0)
				touchFrames.Enqueue(new[] { Finger(0, x + dx, y + dy, dx, dy, TouchPhase.Moved) });
			touchFrames.Enqueue(new[] { Finger(0, x + dx, y + dy, 0, 0, TouchPhase.Ended) });
		}

		// Carries out one player command, then runs the frames of one second (or of "wait").
		public static void Execute(string line)
		{
			string[] p = line.Trim().Split(new[] { ' ' }, 2);
			string arg = p.Length > 1 ? p[1] : string.Empty;
			float seconds = 1f;
			float cx = Screen.width / 2f, cy = Screen.height / 2f;
			float[] n = arg.Split(' ').Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f).ToArray();
			switch (p[0])
			{
				case "click": click = arg; break;
				case "hold": hold = arg; break;
				case "type":
					string[] t = arg.Split(new[] { ' ' }, 2);
					typeIndex = int.Parse(t[0]);
					typeText = t.Length > 1 ? t[1] : string.Empty;
					break;
				case "key": key = (KeyCode)Enum.Parse(typeof(KeyCode), arg); break;
				case "swipe": Stroke(cx, cy, n[0], 0); break;
				case "tap": Stroke(n[0], n[1], 0, 0); break;
				case "drag": Stroke(cx, cy, n[0], n[1]); break;
				case "pinch":
					float d = n[0] / 2f;
					touchFrames.Enqueue(new[] { Finger(0, cx - 100, cy, 0, 0, TouchPhase.Began), Finger(1, cx + 100, cy, 0, 0, TouchPhase.Began) });
					touchFrames.Enqueue(new[] { Finger(0, cx - 100 - d, cy, -d, 0, TouchPhase.Moved), Finger(1, cx + 100 + d, cy, d, 0, TouchPhase.Moved) });
					touchFrames.Enqueue(new[] { Finger(0, cx - 100 - d, cy, 0, 0, TouchPhase.Ended), Finger(1, cx + 100 + d, cy, 0, 0, TouchPhase.Ended) });
					break;
				case "wait": seconds = n[0]; break;
				case "quit": quit = true; return;
				default: log.Add("unknown command: " + line); return;
			}
			Run(seconds);
		}

		// The screen of the last frame and the log lines since the last call.
		public static string Show()
		{
			StringBuilder sb = new StringBuilder("--- " + scene + "\n");
			foreach (Control c in screen)
				sb.Append(c).Append('\n');
			foreach (string l in log.Distinct())
				sb.Append(l).Append('\n');
			log.Clear();
			return sb.ToString();
		}
	}
}
