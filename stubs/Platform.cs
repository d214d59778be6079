// Stand-in for the Unity engine's device and service classes: Input, Screen, Application, the
// Android locale, PlayerPrefs kept in a file, Resources from the Resources folder, WWW, Debug and Time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum SystemLanguage { English, German, Unknown }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Unknown;

		public static int touchCount { get { return Player.touches.Length; } }
		public static Touch GetTouch(int i) { return Player.touches[i]; }
		/// <summary>
		/// Both GetKeyUp and GetKeyDown are true in the first frame run after a key command, and
		/// only then; Unity reports the press and the release on separate frames.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return Player.key == key; }
		public static bool GetKeyDown(KeyCode key) { return Player.key == key; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768, sleepTimeout;
		public static float dpi = 160;
		public static bool fullScreen;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.Unknown;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Player.levelToLoad = name; }
		public static void OpenURL(string url) { Player.log.Add("open: " + url); }
		public static void Quit() { Player.quit = true; }
	}

	// java/util/Locale alone: getDefault().getLanguage() is the machine's UI language.
	public class AndroidJavaObject
	{
		internal string value;

		public T Call<T>(string method)
		{
			return (T)(object)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		/// <summary>
		/// Class and method names are ignored: the result always holds the current UI culture's
		/// two-letter language, which Call returns whatever method it names.
		/// </summary>
		public T CallStatic<T>(string method) where T : AndroidJavaObject, new()
		{
			T locale = new T();
			locale.value = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return locale;
		}
	}

	// Strings kept as key=value lines in playerprefs.txt, or the file named by PLAYERPREFS.
	public static class PlayerPrefs
	{
		static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Read()
		{
			if (!System.IO.File.Exists(File))
				return new Dictionary<string, string>();
			return System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
		}

		public static string GetString(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	// Files under Resources/ beside the built assembly: an image gives a Texture2D, anything else a TextAsset.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir))
				return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null)
				return null;
			byte[] bytes = System.IO.File.ReadAllBytes(file);
			if (file.EndsWith(".png") && type != typeof(TextAsset))
			{
				Texture2D tex = new Texture2D(0, 0) { name = Path.GetFileNameWithoutExtension(file) };
				tex.LoadImage(bytes);
				return tex;
			}
			return new TextAsset { name = Path.GetFileNameWithoutExtension(file), bytes = bytes };
		}

		// Nothing is cached by Load, so there is nothing to unload.
		public static void UnloadUnusedAssets() { }
	}

	// http and file addresses, done at once.
	public class WWW
	{
		static HttpClient client = new HttpClient();
		public byte[] bytes = new byte[0];
		public string error;

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					bytes = System.IO.File.ReadAllBytes(url.Substring(7));
					return;
				}
				HttpResponseMessage answer = postData == null ? client.GetAsync(url).Result : client.PostAsync(url, new ByteArrayContent(postData)).Result;
				bytes = answer.Content.ReadAsByteArrayAsync().Result;
				if (!answer.IsSuccessStatusCode)
					error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>
		/// The version is ignored and nothing is cached, so each call downloads again; Unity would
		/// serve a cached copy of the same version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		// A request holds no native resources here.
		public void Dispose() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.log.Add("log: " + message); }
		public static void LogException(Exception e) { Player.log.Add("log: " + e.GetType().Name + ": " + e.Message); }
	}

	public static class Time
	{
		public static float time { get { return (float)Player.time; } }
		/// <summary>
		/// Always 1/30 s, the step by which Player advances time each frame; Unity measures the
		/// real frame time.
		/// </summary>
		public static float deltaTime { get { return Player.FrameTime; } }
	}
}
