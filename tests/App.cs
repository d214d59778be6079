// Test helper: starts a scene of the example as the app would run it, with fresh preferences and
// the app's statics back at their start values, then plays commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class App
{
	static bool registered;

	// A restart keeps the preferences of the run before.
	public static void Start(string scene, string language = "en", bool restart = false)
	{
		if (!registered)
			Scenes.Register();
		registered = true;
		CultureInfo.CurrentUICulture = new CultureInfo(language);
		if (!restart)
			Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Global.toolbarInt = 0;
		Global.b3dMode = Global.bIn3DScene = Global.bDentureReady = Global.bBackTo2D = false;
		Global.bShowPopupMsg = false;
		Global.bShow3DButton = true;
		Gui.bImageView = false;
		ESConnect.Reset();
		ESConnect.errMsg = string.Empty;
		ESConnect.bErrorsOccurred = ESConnect.bAlreadyCallingEService = false;
		Player.quit = false;
		Player.log.Clear();
		Player.LoadScene(scene);
		Player.Run(1f);
	}

	// Runs commands; each runs the frames of one second.
	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Player.Execute(c);
	}

	public static bool Shows(string text)
	{
		return Player.screen.Any(c => c.text == text || c.image == text || (c.text ?? string.Empty).StartsWith(text));
	}

	// the 3D renderer stand-in of the compudent scene
	public static Interface Renderer()
	{
		return (Interface)UnityEngine.Object.FindObjectOfType(typeof(Interface));
	}

	public static bool Logged(string text)
	{
		return Player.log.Any(l => l.Contains(text));
	}
}
