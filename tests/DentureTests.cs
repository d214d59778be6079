using System;
using UnityEngine;
using Xunit;

public class DentureTests
{
	static void OpenGallery(string name)
	{
		// Clicking Prosthetics toggles its category, so it is clicked only when the gallery name
		// is not on screen already.
		if (!App.Shows(name))
			App.Do("click Prosthetics");
		App.Do("click " + name);
	}

	[Fact]
	public void ThreeDButtonShowsTheFindingsWithItsControlsAndBackReturnsToTheImage()
	{
		App.Start(Global.LvlGallery);
		OpenGallery("Dentures");
		Assert.True(App.Shows("Partial denture"));
		Assert.False(App.Shows("3d"));
		// The first image shows no 3d button; paging forward to the full denture brings one, and
		// Back from 3D later returns to that image.
		App.Do("click btn_forward", "click 3d");
		Interface r = App.Renderer();
		Assert.Equal(Global.LvlHead, Player.scene);
		Assert.Equal("6|0||11-18:Prothese;21-28:Prothese", r.befund[0]);
		Assert.Equal(0, r.shownBefund);
		Assert.True(r.visible);

		App.Do("click 50%");
		Assert.Equal(0.5f, r.gumOpacity);
		App.Do("click 0%");
		Assert.Equal(0f, r.gumOpacity);
		App.Do("click 100%");
		Assert.Equal(1f, r.gumOpacity);

		App.Do("click ic_denture_180");
		Assert.Equal((int)Mode.BM_180Denture, r.mode);
		Assert.Equal(90f, r.paramsHead[0]);
		App.Do("click ic_head_solid");
		Assert.Equal((int)Mode.BM_SolidHead, r.mode);
		Assert.Equal(0f, r.paramsHead[0]);
		App.Do("click ic_head_transp");
		Assert.Equal((int)Mode.BM_TransparentHead, r.mode);
		App.Do("click ic_denture_closed");
		Assert.Equal((int)Mode.BM_InvisibleHead, r.mode);

		bool roots = r.showRoots;
		App.Do("click ic_roots");
		Assert.Equal(!roots, r.showRoots);
		App.Do("click ic_roots");
		Assert.Equal(roots, r.showRoots);

		// A hold presses the repeat button on every frame of the one-second run, and Run then
		// clears it.
		App.Do("hold -");
		float receded = r.gumWeight;
		Assert.True(receded > 0f);
		App.Do("hold +");
		Assert.True(r.gumWeight < receded);

		App.Do("click Back");
		Assert.False(Global.b3dMode);
		Assert.False(r.visible);
		Assert.True(Gui.bImageView);
		Assert.True(App.Shows("Full denture"));

		// the second call, from another gallery's image, stays in the loaded scene
		App.Do("click Back");
		OpenGallery("Crowns and bridges");
		App.Do("click 3d");
		Assert.Equal(Global.LvlHead, Player.scene);
		Assert.Same(r, App.Renderer());
		Assert.Equal("6|0||11:Krone;21:Krone", r.befund[0]);
		Assert.True(r.visible);
		App.Do("key Escape");
		Assert.False(r.visible);
		Assert.True(Gui.bImageView);
		Assert.True(App.Shows("Single crown"));
	}

	[Fact]
	public void GarbageCollectorRemovesTheObjectsTaggedToDeleteWithinFiveSeconds()
	{
		App.Start(Global.LvlHead);
		GameObject doomed = new GameObject("x") { tag = "todelete" };
		GameObject kept = new GameObject("y");
		App.Do("wait 5");
		// Destroyed objects compare equal to null through the overloaded operator.
		Assert.True(doomed == null);
		Assert.False(kept == null);
		Assert.NotNull(App.Renderer());
	}

	[Fact]
	public void ObjectNamesByIndex()
	{
		int count = (int)ObjIndex.BOI_NumberOfEntries;
		Assert.Equal("_Master", Definitions.GetObjNameByObjIndex(0));
		Assert.Equal("_Crown", Definitions.GetObjNameByObjIndex(4));
		Assert.Equal("_CrownWithCeramic", Definitions.GetObjNameByObjIndex(5));
		Assert.Equal("_Crown", Definitions.GetObjNameByObjIndex(6));
		Assert.Equal("_BandIn_Distal", Definitions.GetObjNameByObjIndex(count - 1));
		// count is one past the last index.
		Assert.Throws<IndexOutOfRangeException>(() => Definitions.GetObjNameByObjIndex(count));
	}
}
