/*
 * Checks the menu and dialog scripts by pressing and releasing their buttons and reading which
 * level loads, what PlayerPrefs and StaticVariables hold, which sounds play and which objects
 * show. LevelSelection builds nine locked overlays and nine level buttons found by name, InLevel
 * loads "Level2" so that a restart has a level to reload, and the pause, fail, win, objective,
 * panel and back-to-menu scripts each get their own cases. Some cases also count the interstitial
 * ads requested, through ConsoliAds.Instance.Interstitials.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

public class DialogTests : EngineTest
{
	static LevelClickListeners LevelSelection()
	{
		Hud();
		GameObject dark = Host.Make("DarkButtons"), bright = Host.Make("BrightButtons");
		// Each level has a dark overlay and a bright button under its own parent, and Tagging is
		// zero-based, so the level 3 button carries 2.
		for (int i = 0; i < 9; i++)
		{
			Host.Make("Dark" + (i + 1), dark.transform);
			Button((i + 1).ToString(), bright.transform).GetComponent<DialogButton>().Tagging = i;
		}
		// The loading sprite starts off so that the cases can see a load turn it on.
		Host.Add<SpriteRenderer>(Host.Make("loading")).enabled = false;
		LevelClickListeners levels = Host.Add<LevelClickListeners>(Host.Make("Levels"), l => { l.Back = Button("Back"); l.watchVideo = Button("WatchVideo"); });
		Host.Frame();
		return levels;
	}

	/// <summary>
	/// Level n is the bright button at child index n - 1.
	/// </summary>
	static GameObject Level(int number) => GameObject.Find("BrightButtons").transform.GetChild(number - 1).gameObject;

	[Fact]
	public void LevelSelectionLoadsAnUnlockedLevel()
	{
		LevelSelection();
		Tap(Level(3));
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal(3, StaticVariables.currentLevel);
		Assert.Contains("buttonClick", Host.Played);
	}

	[Fact]
	public void LevelSelectionFirstVisitUnlocksThreeAndLockedLevelsDoNothing()
	{
		LevelSelection();
		// On a first visit 3 levels are stored as unlocked, so the overlays of levels 1 to 3 are
		// hidden and those of levels 4 and 5 still show.
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
		Transform dark = GameObject.Find("DarkButtons").transform;
		Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(0, 5).Select(i => dark.GetChild(i).gameObject.activeSelf));

		// A locked level does nothing: no load, no loading sprite and no SelectedLevel.
		Host.Press(Level(4));
		Host.Release(Level(4));
		Host.Frame();
		Assert.Equal("", Application.loadedLevelName);
		Assert.False(GameObject.Find("loading").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevel"));

		Host.Reset();
		// A stored value of 5, set before the selection is built, is kept instead of being reset
		// to 3.
		PlayerPrefs.SetInt("UnlockedLevels", 5);
		LevelSelection();
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.False(GameObject.Find("DarkButtons").transform.GetChild(4).gameObject.activeSelf);
		Host.Press(Level(5));
		Host.Release(Level(5));
		// The loading sprite shows as soon as the button is released, before any further frame.
		Assert.True(GameObject.Find("loading").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void LevelSelectionBackWatchVideoAndLockedDialog()
	{
		LevelClickListeners levels = LevelSelection();
		GameObject dialog = Host.Make("LockedDialog");
		var selection = Host.Add<LevelSelctionClickListener>(Host.Make("Selection"), s => { s.lockeddialog = dialog; s.OK = Button("OK"); s.back = Button("Back2"); });
		Host.Frame();

		// Clearing the log keeps only the three taps below, each one click.
		Host.Played.Clear();
		Tap(levels.watchVideo);
		Tap(selection.back);
		// OK acts on release: the locked dialog still shows while OK is held.
		Host.Press(selection.OK);
		Assert.True(dialog.activeSelf);
		Host.Release(selection.OK);
		Assert.False(dialog.activeSelf);
		Assert.Equal(Enumerable.Repeat("buttonClick", 3), Host.Played);
		Assert.Equal("", Application.loadedLevelName);

		Tap(levels.Back);
		Assert.Equal("TigerSelection", Application.loadedLevelName);
	}

	/// <summary>Loads "Level2" with the HUD, so that a restart has a level to reload.</summary>
	static void InLevel()
	{
		// LevelsLoaded starts with this load, so a restart adds a second "Level2".
		Host.Scenes["Level2"] = () => Hud();
		Host.LoadLevel("Level2");
	}

	static PauseMenuButtons PauseMenu() =>
		Host.Add<PauseMenuButtons>(Host.Make("PauseMenu"), p =>
		{
			p.MainMenuButton = Button("MainMenu");
			p.restart = Button("Restart");
			p.resume = Button("Resume");
			p.PauseObj = Host.Make("Pause");
			p.Controls = Host.Make("Controls");
		});

	[Fact]
	public void PauseMenuResumeRunsTheGameAgain()
	{
		InLevel();
		PauseMenuButtons pause = PauseMenu();
		// Controls is hidden first so that resume can be seen showing it.
		pause.Controls.SetActive(false);
		Host.Frame();
		Time.timeScale = 0;
		StaticVariables.game_Pause = true;

		Tap(pause.resume);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(StaticVariables.game_Pause);
		Assert.False(pause.PauseObj.activeSelf);
		Assert.True(pause.Controls.activeSelf);
		Assert.Contains("buttonClick", Host.Played);
	}

	[Fact]
	public void PauseMenuRestartAndMainMenuClearTheScore()
	{
		InLevel();
		PauseMenuButtons pause = PauseMenu();
		Host.Frame();
		StaticVariables.score = 40;
		Tap(pause.restart);
		Assert.Equal(new[] { "Level2", "Level2" }, Host.LevelsLoaded);
		Assert.Equal(0, StaticVariables.score);

		// A fresh menu is built after the reload and given a frame before it is tapped.
		pause = PauseMenu();
		Host.Frame();
		StaticVariables.score = 40;
		StaticVariables.game_Pause = true;
		Tap(pause.MainMenuButton);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		// Going to the main menu requests one interstitial with 0.
		Assert.Equal(new[] { 0 }, ConsoliAds.Instance.Interstitials);
		Assert.Equal(0, StaticVariables.score);
		Assert.False(StaticVariables.game_Pause);
	}

	static GameoverMenuButtons FailScreen() =>
		Host.Add<GameoverMenuButtons>(Host.Make("Fail"), g =>
		{
			g.MainMenuButton = Button("MainMenu");
			g.restart = Button("Restart");
			g.PauseObj = Host.Make("Pause");
			g.Controls = Host.Make("Controls");
		});

	[Fact]
	public void FailScreenShowsAnInterstitialAndMainMenuLeavesTheFrozenLevel()
	{
		InLevel();
		GameoverMenuButtons fail = FailScreen();
		Host.Frame();
		// The fail screen requests an interstitial with 3 on its first frame, before any tap.
		Assert.Equal(new[] { 3 }, ConsoliAds.Instance.Interstitials);
		Time.timeScale = 0;
		Tap(fail.MainMenuButton);
		Assert.Equal(new[] { 3, 0 }, ConsoliAds.Instance.Interstitials);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void FailScreenRestartReloadsTheLevel()
	{
		InLevel();
		GameoverMenuButtons fail = FailScreen();
		Host.Frame();
		Time.timeScale = 0;
		Host.Press(fail.restart);
		// Releasing restart hides the pause object and the controls and restarts time; the reload
		// is checked only after one more frame.
		Host.Release(fail.restart);
		Assert.False(fail.PauseObj.activeSelf || fail.Controls.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Host.Frame();
		Assert.Equal(new[] { "Level2", "Level2" }, Host.LevelsLoaded);
	}

	[Fact]
	public void WinScreenNextOpensLevelSelectionAndObjectiveOkShowsTheControls()
	{
		InLevel();
		var win = Host.Add<GamewinMenuButtons>(Host.Make("Win"), w => w.Next = Button("Next"));
		var objective = Host.Add<ObjectiveDialogButtons>(Host.Make("Objective"), o =>
		{
			o.OK = Button("OK");
			o.objectiveDialog = Host.Make("ObjectiveDialog");
			o.Controls = Host.Make("Controls");
			o.pauseButton = Host.Make("PauseButton");
		});
		// Both are hidden first so that OK can be seen showing them.
		objective.Controls.SetActive(false);
		objective.pauseButton.SetActive(false);
		Host.Frame();

		Host.Press(objective.OK);
		Host.Release(objective.OK);
		Assert.False(objective.objectiveDialog.activeSelf);
		Assert.True(objective.Controls.activeSelf && objective.pauseButton.activeSelf);

		Tap(win.Next);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		// Only click sounds are counted: one for OK and one for Next.
		Assert.Equal(new[] { "buttonClick", "buttonClick" }, Host.Played.Where(c => c == "buttonClick"));
	}

	static Compltt Panels() => Host.Add<Compltt>(Host.Make("Panels"), c =>
	{
		c.Completepanel = Host.Make("Complete");
		c.puasepanel = Host.Make("PausePanel");
		c.Fail = Host.Make("FailPanel");
	});

	[Fact]
	public void CompletePanelNextAndResumeRunTheLevelAgain()
	{
		Compltt panels = Panels();
		Time.timeScale = 0;
		AudioListener.pause = true;
		// Next hides the complete panel and sets time and audio running again.
		panels.NExt();
		Assert.False(panels.Completepanel.activeSelf);
		Assert.True(panels.Fail.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);

		Time.timeScale = 0;
		AudioListener.pause = true;
		panels.Completepanel.SetActive(true);
		panels.Resume();
		Assert.False(panels.Completepanel.activeSelf || panels.Fail.activeSelf || panels.puasepanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void CompletePanelMainMenuAndRestartLoadLevels()
	{
		// Level 0 is the loading screen, which opens the menu on scaled time.
		Host.BuildOrder.Add("Loading");
		// The loading scene's builder adds LoadingScript to a new object.
		Host.Scenes["Loading"] = () => Host.Add<LoadingScript>(Host.Make("Loading"));
		InLevel();
		Compltt panels = Panels();
		Time.timeScale = 0;
		AudioListener.pause = true;
		panels.Restart();
		Assert.False(panels.Completepanel.activeSelf || panels.Fail.activeSelf || panels.puasepanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		// The reload is checked after two frames.
		Host.Run(2);
		Assert.Equal(new[] { "Level2", "Level2" }, Host.LevelsLoaded);

		panels = Panels();
		Time.timeScale = 0;
		AudioListener.pause = true;
		panels.MainMenuu();
		Assert.False(panels.Completepanel.activeSelf || panels.Fail.activeSelf || panels.puasepanel.activeSelf);
		Assert.False(AudioListener.pause);
		// Returning to the main menu requests one interstitial with 0, then a frame later loads
		// "Loading".
		Assert.Equal(new[] { 0 }, ConsoliAds.Instance.Interstitials);
		Host.Frame();
		Assert.Equal("Loading", Application.loadedLevelName);
		// After 1.6 s the loading screen has opened the main menu scene.
		Host.RunFor(1.6f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackToMenuWindowOpensAndItsButtonsCloseIt()
	{
		GameMenu menu = Host.Add<GameMenu>(Host.Make("GameMenu"));
		Host.Frame();
		// No window is drawn until Open is called and a frame runs.
		Assert.Empty(Host.Windows);
		menu.Open();
		Host.Frame();
		Assert.Equal(new[] { "Back to Main Menu?" }, Host.Windows);

		// Host.Click presses the window button with that label.
		Host.Click("Not Now");
		Host.Frame();
		// GameMenu.show is static, which is why EngineTest clears it before each case.
		Assert.False(GameMenu.show);
		Assert.Equal("", Application.loadedLevelName);

		menu.Open();
		Host.Click("Main Menu");
		Host.Frame();
		Assert.False(GameMenu.show);
		Assert.Equal("MainMenu3D", Application.loadedLevelName);
	}
}
