using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartDownloadsTheExpansionThenSecondStartGoesStraightToTheGallery()
	{
		string obb = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Environment.SetEnvironmentVariable("OBB_PATH", obb);
		App.Start(Global.LvlDownloadAssets);
		Assert.True(App.Shows("Start download"));
		App.Do("click Start download");
		Assert.Equal(Global.LvlGallery, Player.scene);
		Assert.True(File.Exists(Path.Combine(obb, "main.obb")));

		App.Start(Global.LvlDownloadAssets);
		Assert.False(App.Shows("Start download"));
		Assert.Equal(Global.LvlGallery, Player.scene);
	}
}
