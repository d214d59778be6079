/*
 * Plays the gallery scene through the player's text commands and checks the controls of the last
 * frame: languages and tabs, the ad window, categories, the index, paging, swiping, tapping and
 * zooming an image, persisted settings, and the info and help links. The two process-wide statics
 * that one test changes are restored in finally blocks.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GalleryTests
{
	// Opens a gallery from home, whether or not its category is open already.
	static void OpenDentures()
	{
		App.Start(Global.LvlGallery);
		if (!App.Shows("Dentures"))
			App.Do("click Prosthetics");
		App.Do("click Dentures");
	}

	/// <summary>
	/// The gallery draws the image with text giving its size and position, as in "1024x768 at 0,0".
	/// </summary>
	static string Image()
	{
		return Player.screen.First(c => c.kind == "Image").text;
	}

	[Fact]
	public void StartsInTheSystemLanguageWithTabsAdAndBanner()
	{
		App.Start(Global.LvlGallery);
		Assert.Equal(new[] { "Home", "Index", "Settings", "Info", "Help" }, Player.screen.Where(c => c.kind == "Toolbar").Select(c => c.text));
		Assert.True(App.Shows("Please choose a topic:"));
		Assert.True(App.Shows("Continue to the app"));

		App.Start(Global.LvlGallery, "de");
		Assert.True(App.Shows("Übersicht"));
		Assert.True(App.Shows("Bitte wählen Sie ein Thema:"));
		Assert.Equal("Dental Consult", Global.sAppName);

		// off Android the system language counts, not the Android locale
		Application.platform = RuntimePlatform.IPhonePlayer;
		try
		{
			App.Start(Global.LvlGallery, "de");
			Assert.True(App.Shows("Please choose a topic:"));
		}
		finally
		{
			Application.platform = RuntimePlatform.Android;
		}
	}

	[Fact]
	public void VersionWithoutSettingsTabShowsTheSearchTab()
	{
		App.Start(Global.LvlGallery);
		// Saved into the first run's preferences file, which the restart below keeps.
		PlayerPrefs.SetString("showZ1Connect", "1");
		Global.bGermanVersion = false;
		try
		{
			App.Start(Global.LvlGallery, restart: true);
			Assert.Equal(new[] { "Home", "Index", "Search", "Info", "Help" }, Player.screen.Where(c => c.kind == "Toolbar").Select(c => c.text));
		}
		finally
		{
			Global.bGermanVersion = true;
		}
	}

	[Fact]
	public void AdWindowClosesWithTheBanner()
	{
		App.Start(Global.LvlGallery);
		Assert.Equal(2, Player.screen.Count(c => c.image == "visodent3D_banner"));
		App.Do("click Continue to the app");
		Assert.False(Global.bShowVALVIVEXAd);
		Assert.False(App.Shows("visodent3D_banner"));
		Assert.False(App.Shows("Continue to the app"));
	}

	[Fact]
	public void HomeOpensOneCategoryAtATimeAndAGallery()
	{
		App.Start(Global.LvlGallery);
		if (App.Shows("Dentures"))
			App.Do("click Prosthetics");
		Assert.False(App.Shows("Dentures"));
		App.Do("click Implants");
		Assert.True(App.Shows("Implant restorations □□"));
		App.Do("click Prosthetics");
		Assert.False(App.Shows("Implant restorations"));
		Assert.True(App.Shows("Dentures □■"));
		Assert.True(App.Shows("Crowns and bridges ■■"));
		App.Do("click Prosthetics");
		Assert.False(App.Shows("Dentures"));
		App.Do("click Prosthetics", "click Dentures");
		Assert.True(Gui.bImageView);
		Assert.True(App.Shows("Partial denture - "));
	}

	[Fact]
	public void IndexListsEveryGalleryAndOpensOne()
	{
		App.Start(Global.LvlGallery);
		App.Do("click Index");
		Assert.Equal(new[] { "Crowns and bridges", "Dentures", "Implant restorations" }, Player.screen.Where(c => c.image != null && c.kind == "Button" && c.text != null).Select(c => c.text));
		App.Do("click Implant restorations");
		Assert.True(App.Shows("Single implant - "));
	}

	[Fact]
	public void GalleryViewPagesTogglesDescriptionZoomsAndGoesBack()
	{
		OpenDentures();
		FieldInfo texture = typeof(Gallery).GetField("imageTexture", BindingFlags.NonPublic | BindingFlags.Instance);
		Gallery gallery = GameObject.Find("Main Camera").GetComponent<Gallery>();
		Texture2D first = (Texture2D)texture.GetValue(gallery);
		App.Do("click btn_forward");
		Assert.True(App.Shows("Full denture - "));
		// Paging away destroys the first texture, which then compares equal to null.
		Assert.True(first == null);
		Assert.False(App.Shows("btn_forward"));
		App.Do("click btn_back");
		Assert.True(App.Shows("Partial denture - "));
		// A swipe strokes sideways from the screen's centre; -300 pages forward, 300 back, and 50
		// changes nothing.
		App.Do("swipe -300");
		Assert.True(App.Shows("Full denture - "));
		App.Do("swipe 300");
		Assert.True(App.Shows("Partial denture - "));
		App.Do("swipe 50");
		Assert.True(App.Shows("Partial denture - "));

		// A tap at the centre hides the description and the next one shows it again; a tap at x
		// 100 leaves it hidden.
		App.Do("tap 512 384");
		Assert.False(App.Shows("Partial denture - "));
		App.Do("tap 100 384");
		Assert.False(App.Shows("Partial denture - "));
		App.Do("tap 512 384");
		Assert.True(App.Shows("Partial denture - "));

		Assert.Equal("1024x768 at 0,0", Image());
		// Each finger moves 60 outward from 100 either side of centre; the image doubles and stays
		// centred, so its corner moves by half its new size beyond the screen, to -512,-384.
		App.Do("pinch 120");
		Assert.Equal("2048x1536 at -512,-384", Image());
		App.Do("drag 100 50");
		// x grows by the drag's 100 while y falls by its 50, since touch y runs up and the drawn
		// position runs down.
		Assert.Equal("2048x1536 at -412,-434", Image());
		App.Do("drag 1000 0");
		// A further 1000 would put x at 588; it stops at 0, keeping the image's left edge on the
		// screen's.
		Assert.Equal("2048x1536 at 0,-434", Image());
		App.Do("pinch -240");
		// -240 moves each finger 120 inward, and the image is back at screen size and position.
		Assert.Equal("1024x768 at 0,0", Image());

		App.Do("click Back");
		Assert.False(Gui.bImageView);
		OpenDentures();
		// Escape first closes the image view, then on the home screen quits.
		App.Do("key Escape");
		Assert.False(Gui.bImageView);
		Assert.False(Player.quit);
		App.Do("key Escape");
		Assert.True(Player.quit);
	}

	[Fact]
	public void SettingsShowTheSearchTabAndKeepTheLifeId()
	{
		App.Start(Global.LvlGallery);
		// type 1 fills the first text field drawn in the frame.
		App.Do("click Settings", "click Patient search tab hidden", "type 1 100200300", "click Save");
		Assert.True(App.Shows("Search"));
		Assert.Equal(Global.pageSettings, Global.toolbarInt);
		Assert.True(App.Shows("Settings saved."));

		// A restart keeps the preferences file, so the saved choice and life ID come back.
		App.Start(Global.LvlGallery, restart: true);
		App.Do("click Settings");
		Assert.True(App.Shows("Search"));
		Assert.Contains(Player.screen, c => c.kind == "TextField" && c.text == "100200300");
		App.Do("click Patient search tab shown", "click Save");
		Assert.False(App.Shows("Search"));
	}

	[Fact]
	public void InfoOpensAndClosesThePrivacyStatement()
	{
		App.Start(Global.LvlGallery);
		App.Do("click Info");
		Assert.True(App.Shows("\n<b>Dental Consult</b>\nVersion 2.0.3"));
		App.Do("click Datenschutzerklärung");
		Assert.Contains(Player.screen, c => c.kind == "Window" && c.text == "Datenschutzerklärung");
		App.Do("click OK");
		Assert.DoesNotContain(Player.screen, c => c.kind == "Window" && c.text == "Datenschutzerklärung");
	}

	[Fact]
	public void HelpLinkOpensItsAddress()
	{
		App.Start(Global.LvlGallery);
		App.Do("click Help", "click www.vendor-site.example/VISODENT");
		// OpenURL writes "open: " and the address to the log instead of opening it.
		Assert.True(App.Logged("open: http://www.vendor-site.example/VISODENT"));
	}
}
