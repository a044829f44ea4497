/*
 * Tests the menu-side scripts: the loading screen's delay, the main menu scene's music, clicks and
 * sound toggle, the menu script's instruction panel, links and play flow, and the consent dialog.
 * As in the other test classes, objects are built through Host and advanced a frame at a time.
 * Results are read from Application.loadedLevelName, Host.Played, Host.OpenedUrls, PlayerPrefs,
 * the time scale, AudioListener.pause and the ad instance's Interstitials log.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	[Fact]
	public void LoadingScreenOpensTheMainMenuAfterOneAndAHalfSeconds()
	{
		// The main menu scene loads between 1.4 s and 1.6 s. An empty level name before that means
		// no scene has been loaded yet.
		Host.Add<LoadingScript>(Host.Make("Loading"));
		Host.RunFor(1.4f);
		Assert.Equal("", Application.loadedLevelName);
		Host.RunFor(0.2f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	static MainMenuScene MainMenu()
	{
		Hud();
		// The sound button needs a SpriteRenderer because its sprite is checked to switch between
		// music and musicoff.
		GameObject sound = Button("Sound");
		Host.Add<SpriteRenderer>(sound);
		MainMenuScene menu = Host.Add<MainMenuScene>(Host.Make("MainMenu"), m =>
		{
			m.play = Button("Play");
			m.sound = sound;
			m.rateus = Button("RateUs");
			m.moreapp = Button("MoreApps");
			m.fbLike = Button("FbLike");
		});
		Host.Frame();
		return menu;
	}

	[Fact]
	public void MainMenuStartsTheMusicAndPlayLoadsTigerSelection()
	{
		// Starting from a frozen time scale shows that the menu restores time scale 1. bgMusic is
		// the only sound played at start-up.
		Time.timeScale = 0;
		MainMenuScene menu = MainMenu();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "bgMusic" }, Host.Played);

		Host.Press(menu.play);
		Assert.Equal("buttonClick", Host.Played.Last());
		Host.Release(menu.play);
		Host.Frame();
		Assert.Equal("TigerSelection", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuButtonsClickAndSoundTurnsOffAndOn()
	{
		MainMenuScene menu = MainMenu();
		// The log is cleared before each tap, so each link button is shown to produce exactly one
		// click and nothing more.
		foreach (GameObject button in new[] { menu.rateus, menu.moreapp, menu.fbLike })
		{
			Host.Played.Clear();
			Tap(button);
			Assert.Equal(new[] { "buttonClick" }, Host.Played);
		}
		// The music source is found on the object named HudCamera, by its clip name.
		AudioSource music = GameObject.Find("HudCamera").GetComponents<AudioSource>().First(s => s.clip.name == "bgMusic");

		Tap(menu.sound);
		Assert.False(StaticVariables.soundsEnabled);
		Assert.False(music.isPlaying);
		Assert.Equal("musicoff", menu.sound.GetComponent<SpriteRenderer>().sprite.name);

		Tap(menu.sound);
		Assert.True(StaticVariables.soundsEnabled);
		Assert.True(music.isPlaying);
		Assert.Equal("music", menu.sound.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void MainMenuEnteredWithSoundOffShowsTheSoundOffIcon()
	{
		// When sound is already off, the menu shows the off icon and plays nothing at start-up,
		// not even bgMusic.
		StaticVariables.soundsEnabled = false;
		MainMenuScene menu = MainMenu();
		Assert.Equal("musicoff", menu.sound.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Empty(Host.Played);
	}

	[Fact]
	public void MainMenuUiButtons()
	{
		Hud();
		MainMenuScript menu = Host.Add<MainMenuScript>(Host.Make("Menu"), m =>
		{
			m.playButtonSound = Host.Make("PlaySound");
			m.rateUsButtonSound = Host.Make("RateSound");
			m.moreAppsButtonSound = Host.Make("MoreSound");
			m.ins = Host.Make("Instructions");
			m.cross = Host.Make("Cross");
		});
		Host.Frame();
		// The instruction panel and the cross start hidden. Opening the instructions hides the
		// three button objects, and the cross reverses this.
		Assert.False(menu.ins.activeSelf);
		Assert.False(menu.cross.activeSelf);
		GameObject[] buttons = { menu.playButtonSound, menu.rateUsButtonSound, menu.moreAppsButtonSound };

		menu.InsButton();
		Assert.True(menu.ins.activeSelf && menu.cross.activeSelf);
		Assert.All(buttons, b => Assert.False(b.activeSelf));
		menu.crossButtonup();
		Assert.False(menu.ins.activeSelf || menu.cross.activeSelf);
		Assert.All(buttons, b => Assert.True(b.activeSelf));

		Host.Played.Clear();
		// Each of these four handlers adds exactly one click to the log.
		menu.playCLickEvent();
		menu.rateusCLickEvent();
		menu.moreappsCLickEvent();
		menu.InsButtonup();
		Assert.Equal(Enumerable.Repeat("buttonClick", 4), Host.Played);

		// The rate link, which contains details?id=, is opened first, and the developer link
		// second.
		menu.rateButton();
		menu.moreAppsButton();
		Assert.Contains("details?id=", Host.OpenedUrls[0]);
		Assert.Contains("developer?id=", Host.OpenedUrls[1]);

		// afterPlay loads TigerSelection without requesting an interstitial. playButton, tested
		// next, requests interstitial 1 before the load.
		menu.afterPlay();
		Host.Frame();
		Assert.Equal("TigerSelection", Application.loadedLevelName);
		Assert.Empty(ConsoliAds.Instance.Interstitials);
	}

	[Fact]
	public void MainMenuPlayButtonAsksForAnInterstitialAndLoadsTigerSelection()
	{
		Hud();
		MainMenuScript menu = Host.Add<MainMenuScript>(Host.Make("Menu"), m => { m.ins = Host.Make("Instructions"); m.cross = Host.Make("Cross"); });
		Host.Frame();
		menu.playButton();
		Host.Frame();
		Assert.Equal(new[] { 1 }, ConsoliAds.Instance.Interstitials);
		Assert.Equal("TigerSelection", Application.loadedLevelName);
	}

	static ConsentScript Consent() =>
		Host.Add<ConsentScript>(Host.Make("Consent"), c => c.dialog = Host.Make("ConsentDialog"));

	[Fact]
	public void ConsentDialogOnFirstLaunchFreezesTheGameUntilYes()
	{
		// On first launch the dialog is shown, audio is paused, time is frozen and no consent
		// value is set.
		ConsentScript consent = Consent();
		Host.Frame();
		Assert.True(consent.dialog.activeSelf);
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(ConsoliAds.Instance.UserConsent);
		Assert.False(ConsentScript.getuserconsent());

		// Yes closes the dialog, resumes audio and time, stores 1 under showConsent and
		// setConsent, and reports consent as true.
		consent.Yes();
		Assert.False(consent.dialog.activeSelf);
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("showConsent"));
		Assert.Equal(1, PlayerPrefs.GetInt("setConsent"));
		Assert.True(ConsoliAds.Instance.UserConsent);
		Assert.True(ConsentScript.getuserconsent());
	}

	[Fact]
	public void ConsentPolicyLinkMarksTheDialogSeenAndALaterLaunchSkipsIt()
	{
		ConsentScript consent = Consent();
		Host.Frame();
		// Opening the policy link opens one URL but does not grant consent.
		consent.openPrivacyPolicy();
		Assert.Single(Host.OpenedUrls);
		Assert.False(ConsentScript.getuserconsent());

		// A second consent script does not show the dialog, keeps time at 1 and reports consent as
		// false. ShowConsentDialog still opens the dialog when called directly.
		consent = Consent();
		Host.Frame();
		Assert.False(consent.dialog.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ConsoliAds.Instance.UserConsent);
		consent.ShowConsentDialog();
		Assert.True(consent.dialog.activeSelf);
	}
}
