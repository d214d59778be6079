/*
 * Checks start-up behaviour: how Global.InitScreenSize scales large screens down, and how the
 * download scene behaves on a first start, on later starts and when the expansion file fails to
 * load.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ScreensAboveTheDevelopmentSizeAreScaledDown()
	{
		// Each entry is screen width and height, then the expected fWidth and fHeight; 2560×1600
		// scales by 0.8 to 2048×1280, portrait likewise, and 2560×1400 stays as is.
		foreach (int[] size in new[] { new[] { 1024, 768, 1024, 768 }, new[] { 2560, 1600, 2048, 1280 }, new[] { 1600, 2560, 1280, 2048 }, new[] { 2560, 1400, 2560, 1400 } })
		{
			Screen.width = size[0];
			Screen.height = size[1];
			Global.InitScreenSize();
			Assert.Equal(new float[] { size[2], size[3] }, new[] { Global.fWidth, Global.fHeight });
		}
		// The screen size is static, so it is reset to 1024×768 for later tests.
		Screen.width = 1024;
		Screen.height = 768;
		Global.InitScreenSize();
	}

	[Fact]
	public void FirstStartDownloadsTheExpansionThenSecondStartGoesStraightToTheGallery()
	{
		// A new, empty temp folder as OBB_PATH means no expansion file exists yet.
		string obb = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Environment.SetEnvironmentVariable("OBB_PATH", obb);
		App.Start(Global.LvlDownloadAssets);
		App.Do("key Escape");
		Assert.True(Player.quit);

		App.Start(Global.LvlDownloadAssets);
		Assert.True(App.Shows("Start download"));
		App.Do("click Start download");
		Assert.Equal(Global.LvlGallery, Player.scene);
		Assert.True(File.Exists(Path.Combine(obb, "main.obb")));

		App.Start(Global.LvlDownloadAssets);
		Assert.False(App.Shows("Start download"));
		Assert.Equal(Global.LvlGallery, Player.scene);

		// an expansion file that fails to load: the error shows and the download is offered again
		using (FileStream file = File.Create(Path.Combine(obb, "main.obb")))
			file.SetLength(3L << 30);
		App.Start(Global.LvlDownloadAssets);
		Assert.True(App.Shows("The additional image data could not be loaded."));
		App.Do("click Start download");
		Assert.Equal(Global.LvlGallery, Player.scene);
	}
}
