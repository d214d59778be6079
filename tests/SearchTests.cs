/*
 * Drives the gallery's search tab end to end against an in-process e-service server, then checks
 * the crypto classes directly. OpenSearch writes the settings and restarts the gallery on the
 * search tab. LogIn submits the login form, Patients reads the patient list off the screen, and
 * Findings takes the expected data from the server's first practice. The crypto tests compare the
 * client's session key with the server's own derivation and check the self-test log.
 */
extern alias eservice;
using System;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Crypto;
using UnityEngine;
using Xunit;
using EServiceServer = eservice::EServiceServer;

public class SearchTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a freshly started server
	/// reading data.txt from the output directory, stopped again in Dispose.
	/// </summary>
	readonly EServiceServer server = EServiceServer.Start(0, Path.Combine(AppContext.BaseDirectory, "data.txt"));

	public void Dispose()
	{
		server.Stop();
	}

	// The gallery restarted with the search tab on, the e-service and the LIFE ID set, then the search tab.
	void OpenSearch()
	{
		// The first start lets the settings below be written; the restart makes the gallery read
		// them.
		App.Start(Global.LvlGallery);
		PlayerPrefs.SetString("eServiceUrl", server.BaseUrl);
		Global.SetVALVIVEXLifeID("100200300");
		Global.SetShowZ1Connect(true);
		App.Start(Global.LvlGallery, restart: true);
		App.Do("click Search");
	}

	static void LogIn(string password)
	{
		// While logged out, Start search brings up the login form, whose fields 1 and 2 take user
		// name and password.
		App.Do("click Start search", "type 1 dr.berger", "type 2 " + password, "click Log in");
	}

	static string[] Patients()
	{
		// Patient rows carry the ic_forward image; the row reading ... is the next-page entry and
		// is left out, and only the first text line, the name, is kept.
		return Player.screen.Where(c => c.image == "ic_forward" && c.text != "...").Select(c => c.text.Split('\n')[0]).ToArray();
	}

	string[] Findings(int number)
	{
		// Single throws if the number is missing or repeated in the server data.
		return server.practices[0].patients.Single(p => p.number == number).findings.ToArray();
	}

	[Fact]
	public void NameSearchPagesAndOpensThePatientsFindingsIn3D()
	{
		OpenSearch();
		App.Do("type 1 mann");
		LogIn("zahn2024");
		Assert.True(ESConnect.GetLoggedIn());
		// The first page holds ten matches for mann, sorted by name.
		Assert.Equal(new[] { "Ackermann, Hans", "Baumann, Anton", "Baumann, Bernd", "Bergmann, Eva", "Hartmann, Anna", "Hoffmann, Dieter", "Hofmann, Karin", "Kaufmann, Frank", "Kuhlmann, Jonas", "Lehmann, Clara" }, Patients());
		App.Do("click ...");
		// The next page is appended, giving twelve rows, and the ... entry disappears because no
		// further matches remain.
		Assert.Equal(new[] { "Seemann, Ilse", "Zimmermann, Greta" }, Patients().Skip(10));
		Assert.False(App.Shows("..."));

		App.Do("click Hoffmann, Dieter");
		Interface ui = App.Renderer();
		Assert.Equal(Global.LvlHead, Player.scene);
		// Opening a patient loads that patient's findings into the head scene with index 0 shown
		// first.
		Assert.Equal(Findings(1004), ui.befund);
		Assert.Equal(0, ui.shownBefund);
		Assert.True(ui.visible);
		Assert.Equal("Hoffmann, Dieter", TransferParams.paramWindowTitle);
		Assert.True(App.Shows("Hoffmann, Dieter"));
		// Regelversorgung, Alter. versorgung and Befund anzeigen select shownBefund 1, 2 and 0.
		App.Do("click Regelversorgung");
		Assert.Equal(1, ui.shownBefund);
		App.Do("click Alter. versorgung");
		Assert.Equal(2, ui.shownBefund);
		App.Do("click Befund anzeigen");
		Assert.Equal(0, ui.shownBefund);

		App.Do("click Back");
		Assert.False(ui.visible);
		Assert.True(App.Shows("Start search"));
	}

	[Fact]
	public void NumberLoadsThatPatientAndAnUnknownNumberShowsItsMessage()
	{
		OpenSearch();
		LogIn("zahn2024");
		// Typing a number into the search field opens that patient directly and skips the list.
		App.Do("type 1 1004", "click Start search");
		Assert.Equal(Global.LvlHead, Player.scene);
		Assert.Equal(Findings(1004), App.Renderer().befund);
		Assert.True(App.Shows("Hoffmann, Dieter"));

		App.Do("click Back", "type 1 9999", "click Start search");
		// An unknown number stays out of 3D mode and shows the localized message instead.
		Assert.False(Global.b3dMode);
		Assert.True(App.Shows(Global.GetLMStr("esUnknownPatient")));
	}

	[Fact]
	public void WrongPasswordCancelLogoutAndUnknownLifeId()
	{
		OpenSearch();
		// The server accepts only zahn2024, so this login fails.
		LogIn("zahn2025");
		Assert.True(App.Shows(Global.GetLMStr("esWrongPassword")));
		Assert.False(ESConnect.GetLoggedIn());

		App.Do("click Start search", "click Cancel");
		Assert.True(App.Shows("Start search"));
		Assert.False(App.Shows("Log in"));
		Assert.False(ESConnect.GetLoggedIn());

		LogIn("zahn2024");
		Assert.True(App.Shows("Log out"));
		App.Do("click Log out");
		Assert.False(ESConnect.GetLoggedIn());
		Assert.False(App.Shows("Log out"));

		// With LIFE ID 999 saved in Settings, the login fails even with the right password.
		App.Do("click Settings", "type 1 999", "click Save", "click Search");
		LogIn("zahn2024");
		Assert.True(App.Shows(Global.GetLMStr("esUnknownLifeId")));
		Assert.False(ESConnect.GetLoggedIn());
	}

	[Fact]
	public void CryptoAgreesOnTheSessionKeyWithTheServerAndAesRoundTrips()
	{
		AsymmetricCipherKeyPair serverKeys = EServiceServer.NewKeyPair();
		AsymmetricCipherKeyPair pair = null;
		Crypto crypto = new Crypto();
		// CalcSessionKey fills pair with the client's key pair, and the server must derive
		// identical bytes from its private key and that public key text.
		byte[] key = crypto.CalcSessionKey(EServiceServer.PublicKeyText(serverKeys.Public), ref pair);
		Assert.Equal(EServiceServer.DeriveSessionKey(serverKeys.Private, EServiceServer.PublicKeyText(pair.Public)), key);

		// The second text holds non-ASCII characters, so the encoding must survive the Base64
		// round trip.
		foreach (string text in new[] { "dr.berger\nzahn2024", "Müller, Lena – Brücke 46 ✓" })
			Assert.Equal(text, crypto.DecryptWithAES(Convert.ToBase64String(crypto.EncryptWithAES(text, key)), key));
	}

	[Fact]
	public void CryptoSelfTestsLogOk()
	{
		Player.log.Clear();
		CryptoTestUnity test = new CryptoTestUnity();
		test.buttonECDSA_Click();
		test.buttonECDH_Click();
		test.buttonAES_Click();
		// The ECDH self-test logs ok twice, which gives four entries for three calls.
		Assert.Equal(new[] { "log: ECDSA ok", "log: ECDH ok", "log: ECDH ok", "log: AES ok" }, Player.log);
	}
}
