// The host's part: the app's three scenes put together in code, as the engine's editor would,
// then the player loop reading one command a line from standard input.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// The first scene Main loads: a bare camera whose DownloadObb component handles the
		// expansion file, with Lang alongside.
		Player.AddScene(Global.LvlDownloadAssets, () =>
		{
			GameObject cam = new GameObject("Main Camera");
			cam.AddComponent<Camera>();
			cam.AddComponent<Lang>();
			cam.AddComponent<DownloadObb>();
		});
		Player.AddScene(Global.LvlGallery, () => GalleryCamera());
		Player.AddScene(Global.LvlHead, () =>
		{
			// The head scene reuses the gallery camera and adds DentureControl, its two skins,
			// GarbageCollector and a separate Interface object.
			new GameObject("warten").AddComponent<GUITexture>();
			GameObject cam = GalleryCamera();
			DentureControl dc = cam.AddComponent<DentureControl>();
			dc.defaultGUISkin = new GUISkin();
			dc.alternativeGUISkin = new GUISkin();
			cam.AddComponent<GarbageCollector>();
			new GameObject("Interface").AddComponent<Interface>();
		});
	}

	/// <summary>
	/// Shared by the gallery and head scenes, so each load builds a fresh camera with Lang, Data
	/// and Gui set to 1024 by 768.
	/// </summary>
	static GameObject GalleryCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<Lang>();
		cam.AddComponent<Data>();
		Gui gui = cam.AddComponent<Gui>();
		gui.skin = new GUISkin();
		gui.datenschutzStyle = new GUIStyle();
		gui.width = 1024f;
		gui.height = 768f;
		return cam;
	}
}

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Player.LoadScene(Global.LvlDownloadAssets);
		// Plays one second of frames so the first screen is drawn before it is printed.
		Player.Run(1f);
		Console.Write(Player.Show());
		string line;
		// Stops when Player.quit is set or standard input ends, where ReadLine returns null.
		while (!Player.quit && (line = Console.ReadLine()) != null)
		{
			Player.Execute(line);
			Console.Write(Player.Show());
		}
	}
}
