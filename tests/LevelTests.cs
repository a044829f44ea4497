/*
 * Tests level flow and the tiger and lion attack controls through the EngineHost test host. Level
 * builds a MainScript with hidden result panels, HUD objects, two cameras, time and kill texts,
 * result sounds, and a player with clips and a radar. It runs one frame so that start-up work,
 * such as unlocking, has already happened when a test reads the script. Buttons and LionButtons
 * build the attack-button scripts, and LionButtons first loads a named level so that
 * level-dependent branches can be reached. Assertions read texts, active flags, Time.timeScale,
 * PlayerPrefs, StaticVariables and the Host.Played sound log.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : EngineTest
{
	/// <summary>
	/// Used for panels and menus that the scripts under test are expected to show themselves.
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject hidden = Host.Make(name);
		hidden.SetActive(false);
		return hidden;
	}

	static MainScript Level(int deerDied, float targetTime)
	{
		Hud();
		// Each result object gets a one-second clip (44100 samples at 44100 Hz) named after the
		// object, so tests can find that name in Host.Played.
		foreach (string result in new[] { "LevelSuccess", "LevelFail" })
			Host.Add<AudioSource>(Host.Make(result)).clip = AudioClip.Create(result, 44100, 1, 44100, false);
		GameObject player = Host.Make("Player");
		Clips(player, ("attack", 1f), ("die", 2f));
		Host.Add<RadarSystem>(player);
		// Every MainScript field that the tests read is filled before the script starts. The face
		// camera starts disabled so the view toggle can be checked in both directions.
		MainScript level = Host.Add<MainScript>(Host.Make("Main"), m =>
		{
			m.Player = player;
			m.DeerDied = deerDied;
			m.TargetTime = targetTime;
			m.ObjSuccess = Hidden("Success");
			m.ObjFail = Hidden("Fail");
			m.PauseObject = Hidden("PauseMenu");
			m.Objective = Hidden("Objective");
			m.Skip = Hidden("Skip");
			m.PauseButton = Button("Pause");
			m.Bars = Host.Make("Bars");
			m.AttackButton = Host.Make("Attack");
			m.Controls = Host.Make("Controls");
			m.changeCameraToFace = Button("CameraToFace");
			m.changeCameraView = Button("CameraView");
			m.pivot = Host.Make("Pivot");
			m.mainCamera = Host.Add<Camera>(Host.Make("Main Camera"));
			m.faceCamera = Host.Add<Camera>(Host.Make("Face Camera"));
			m.faceCamera.enabled = false;
			m.TimeText = Host.Add<TextMesh>(Host.Make("Time"));
			m.NoDeerDied = Host.Add<TextMesh>(Host.Make("Kills"));
		});
		Host.Frame();
		return level;
	}

	[Fact]
	public void LevelCountsDownAndEnoughKillsUnlockTheNextLevel()
	{
		PlayerPrefs.SetInt("SelectedLevel", 3);
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		// The target is 125.7 s. After 1 s about 124.7 s remain, which shows as 02:04, so partial
		// seconds are dropped.
		MainScript level = Level(2, 125.7f);
		Host.RunFor(1f);
		Assert.Equal("02:04", level.TimeText.text);
		Assert.Equal("0", level.NoDeerDied.text);

		// Reaching the two required kills unlocks level 4, one past the selected level 3, within
		// the same frame. The success panel appears about one second later, and the clock text
		// stays at 02:04 after the win.
		StaticVariables.NoofAnimalsDied = 2;
		Host.Frame();
		Assert.Equal("2", level.NoDeerDied.text);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevels"));
		Host.RunFor(0.9f);
		Assert.False(level.ObjSuccess.activeSelf);
		Host.RunFor(0.2f);
		Assert.True(level.ObjSuccess.activeSelf);
		Assert.Contains("LevelSuccess", Host.Played);
		Assert.Equal("02:04", level.TimeText.text);
	}

	/// <summary>
	/// Requiring zero kills lets the unlock happen during Level's single start-up frame. The rows
	/// cover a cap at 9, a higher stored value of 5 that is kept, and 8 + 1 = 9.
	/// </summary>
	[Theory]
	[InlineData(9, 9, 9)]
	[InlineData(2, 5, 5)]
	[InlineData(8, 3, 9)]
	public void UnlockingStopsAtNineAndNeverLowers(int selected, int unlocked, int expected)
	{
		PlayerPrefs.SetInt("SelectedLevel", selected);
		PlayerPrefs.SetInt("UnlockedLevels", unlocked);
		Level(0, 60f);
		Assert.Equal(expected, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void TimeUpWithTooFewKillsFreezesTheGameAndShowsTheFailPanel()
	{
		// With one kill required and none made, the clock shows 00:00 once the 0.5 s run out. The
		// fail clip plays, but the die animation does not start.
		MainScript level = Level(1, 0.5f);
		Host.RunFor(0.6f);
		Assert.Equal("00:00", level.TimeText.text);
		Assert.Contains("LevelFailClip", Host.Played);
		Assert.False(level.Player.GetComponent<Animation>().IsPlaying("die"));
		// The fail panel is still hidden about 2.9 s after time ran out and is shown by about 3.1
		// s. When it appears the game is frozen at time scale 0.
		Host.RunFor(2.8f);
		Assert.False(level.ObjFail.activeSelf);
		Host.RunFor(0.2f);
		Assert.True(level.ObjFail.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("LevelFail", Host.Played);
	}

	[Fact]
	public void NoHealthPlaysTheDieClipOnceBeforeFailing()
	{
		// Health 0 starts the die animation and the tiger death clip. The second single-entry
		// check, made three seconds later, shows the clip was not replayed on later frames, and by
		// then the fail panel is shown with time frozen.
		MainScript level = Level(1, 60f);
		StaticVariables.mHealth = 0;
		Host.Frame();
		Assert.True(level.Player.GetComponent<Animation>().IsPlaying("die"));
		Assert.Single(Host.Played, "tigerDeathClip");
		Host.RunFor(3f);
		Assert.Single(Host.Played, "tigerDeathClip");
		Assert.True(level.ObjFail.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesTimeAndTheHudHidesWhileADialogIsOpen()
	{
		MainScript level = Level(3, 60f);
		Assert.True(level.Player.GetComponent<RadarSystem>().enabled);
		// The press only plays the click sound. The release pauses the game and shows the pause
		// menu.
		Host.Press(level.PauseButton);
		Assert.Equal("buttonClick", Host.Played.Last());
		Host.Release(level.PauseButton);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(level.PauseObject.activeSelf);
		// On the frame after pausing, the controls, attack button, pause button and bars are
		// hidden and the radar is disabled.
		Host.Frame();
		Assert.False(level.Controls.activeSelf || level.AttackButton.activeSelf || level.PauseButton.activeSelf || level.Bars.activeSelf);
		Assert.False(level.Player.GetComponent<RadarSystem>().enabled);
		string shown = level.TimeText.text;

		// After the menu closes and time runs again, the next frame restores the HUD, including
		// the camera-view button, and the radar.
		level.PauseObject.SetActive(false);
		Time.timeScale = 1;
		Host.Frame();
		Assert.True(level.Controls.activeSelf && level.PauseButton.activeSelf && level.changeCameraView.activeSelf);
		Assert.True(level.Player.GetComponent<RadarSystem>().enabled);
	}

	[Fact]
	public void CameraButtonsTurnThePivotAndSwapCameras()
	{
		MainScript level = Level(3, 60f);
		// Starting from a pitch of 10 and a yaw of 30, the face button leaves (0, 120, 0): the
		// pitch is cleared and the yaw is turned by 90.
		level.pivot.transform.eulerAngles = new Vector3(10, 30, 0);
		Tap(level.changeCameraToFace);
		Assert.Equal(new Vector3(0, 120, 0), level.pivot.transform.eulerAngles);

		// Each tap of the view button swaps which camera is enabled.
		Tap(level.changeCameraView);
		Assert.False(level.mainCamera.enabled);
		Assert.True(level.faceCamera.enabled);
		Tap(level.changeCameraView);
		Assert.True(level.mainCamera.enabled);
		Assert.False(level.faceCamera.enabled);
	}

	/// <summary>The attack buttons with the meters that they find by name; Wire gives the player every clip.</summary>
	static T Buttons<T>() where T : Component, new()
	{
		Hud();
		// The hunger meter starts at 0.5 and the eat meter keeps its default, which the eat test
		// expects to be 0.
		Slider("Slider", 0.5f);
		Slider("Slider_eat");
		T buttons = Host.Add<T>(Host.Make("Buttons"), Wire);
		Host.Frame();
		return buttons;
	}

	static AttackButtonScript TigerButtons() => Buttons<AttackButtonScript>();

	[Fact]
	public void TigerAttackPlaysTheClipAndSoundThenIdles()
	{
		AttackButtonScript buttons = TigerButtons();
		Animation player = buttons.Player.GetComponent<Animation>();
		// A press followed by a release plays Take 001 along with the tiger and small attack
		// sounds, and leaves the time scale at 1.
		Host.Press(buttons.AttackButton);
		Host.Release(buttons.AttackButton);
		Assert.True(player.IsPlaying("Take 001"));
		Assert.Equal(new[] { "tigerAttackClip", "smallAttackClip" }, Host.Played);
		Assert.Equal(1f, Time.timeScale);
		// With time slowed to 0.5, the attack is still playing after 1.9 s. By 2.1 s the player is
		// idle, the time scale is back at 1 and the side camera is off.
		Time.timeScale = 0.5f;
		Host.RunFor(1.9f);
		Assert.True(player.IsPlaying("Take 001"));
		Host.RunFor(0.2f);
		Assert.True(player.IsPlaying("idle"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(buttons.SideCamera.activeSelf);
	}

	[Fact]
	public void TigerUiAttackSpaceSkipAndPause()
	{
		AttackButtonScript buttons = TigerButtons();
		// The UI release handler sets TigerAttack and halves the time scale.
		buttons.AttackButtonUpClickListener();
		Assert.True(StaticVariables.TigerAttack);
		Assert.Equal(0.5f, Time.timeScale);

		StaticVariables.TigerAttack = false;
		Time.timeScale = 1;
		buttons.Player.GetComponent<Animation>().Stop();
		// The space key has the same effect as the UI release and also restarts Take 001.
		Host.KeyDown("space");
		Host.Frame();
		Assert.True(buttons.Player.GetComponent<Animation>().IsPlaying("Take 001"));
		Assert.True(StaticVariables.TigerAttack);
		Assert.Equal(0.5f, Time.timeScale);

		buttons.Skip.SetActive(true);
		buttons.Controls.SetActive(false);
		buttons.runbut.SetActive(false);
		buttons.AttackButton.SetActive(false);
		buttons.MainCamera.SetActive(false);
		// Skip hides itself and the side camera and brings back the main camera, controls, run
		// button and attack button. It also restores time scale 1 and returns the player to idle.
		buttons.SkipUpClickListener(buttons.Skip);
		Assert.False(buttons.Skip.activeSelf || buttons.SideCamera.activeSelf);
		Assert.True(buttons.MainCamera.activeSelf && buttons.Controls.activeSelf && buttons.runbut.activeSelf && buttons.AttackButton.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(buttons.Player.GetComponent<Animation>().IsPlaying("idle"));

		Assert.False(buttons.pauseobj.activeSelf);
		// The pause press plays the click. The release requests interstitial 2, freezes time and
		// shows the pause object.
		buttons.PauseClickListener();
		Assert.Equal("buttonClick", Host.Played.Last());
		buttons.PauseUpClickListener();
		Assert.Equal(new[] { 2 }, ConsoliAds.Instance.Interstitials);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(buttons.pauseobj.activeSelf);
	}

	[Fact]
	public void TigerEatMeterFillsWhileHeldAndFeedsTheHungerBarAtTheMark()
	{
		AttackButtonScript buttons = TigerButtons();
		// While eat is held, the asserted values fit a rise of 0.01 per frame, so 30 frames give
		// 0.30. After release the meter falls 0.05 per frame: 0.30 drops to 0.20 in two frames and
		// stops at 0 rather than going negative.
		Host.Press(buttons.eatbutton);
		Host.Run(30);
		Assert.Equal(0.30f, buttons.slider2.value, 3);
		Host.Release(buttons.eatbutton);
		Host.Run(2);
		Assert.Equal(0.20f, buttons.slider2.value, 3);
		Host.Run(10);
		Assert.Equal(0f, buttons.slider2.value);

		// From 0, 73 frames leave the hunger bar at 0.5. Two more frames cross the mark, which
		// raises the hunger bar by 0.3 to 0.8 and hides the eat button and the hidden slider. One
		// frame later the eat meter is back at 0 and the hunger bar keeps 0.8.
		Host.Press(buttons.eatbutton);
		Host.Run(73);
		Assert.True(buttons.eatbutton.activeSelf);
		Assert.Equal(0.5f, buttons.slider.value, 3);
		Host.Run(2);
		Assert.Equal(0.8f, buttons.slider.value, 3);
		Assert.False(buttons.eatbutton.activeSelf || buttons.sliderhidden.activeSelf);
		Host.Frame();
		Assert.Equal(0f, buttons.slider2.value);
		Assert.Equal(0.8f, buttons.slider.value, 3);
	}

	static attackbuttonscriptlion LionButtons(string level)
	{
		Host.LoadLevel(level);
		return Buttons<attackbuttonscriptlion>();
	}

	[Fact]
	public void LionAttackDependsOnTheLevel()
	{
		// In Level2 the attack plays attackNail and the small attack sound, without setting
		// TigerAttack.
		attackbuttonscriptlion buttons = LionButtons("Level2");
		Animation player = buttons.Player.GetComponent<Animation>();
		Tap(buttons.AttackButton);
		Assert.True(player.IsPlaying("attackNail"));
		Assert.Contains("smallAttackClip", Host.Played);
		Assert.False(StaticVariables.TigerAttack);

		// In Level3 the attack plays Lion_Attack_Start, sets TigerAttack and resets the time scale
		// from 0.5 to 1. After one second the player is in Lion_Idle.
		buttons = LionButtons("Level3");
		player = buttons.Player.GetComponent<Animation>();
		Time.timeScale = 0.5f;
		Tap(buttons.AttackButton);
		Assert.True(player.IsPlaying("Lion_Attack_Start"));
		Assert.True(StaticVariables.TigerAttack);
		Assert.Equal(1f, Time.timeScale);
		Host.RunFor(1f);
		Assert.True(player.IsPlaying("Lion_Idle"));

		StaticVariables.TigerAttack = false;
		// In Level6 the press alone plays the tiger attack sound. In Level1 a release alone
		// neither starts attackNail nor sets the flag.
		buttons = LionButtons("Level6");
		Host.Press(buttons.AttackButton);
		Assert.Equal("tigerAttackClip", Host.Played.Last());
		buttons = LionButtons("Level1");
		Host.Release(buttons.AttackButton);
		Assert.False(buttons.Player.GetComponent<Animation>().IsPlaying("attackNail") || StaticVariables.TigerAttack);
	}

	[Fact]
	public void LionSpaceUiAttackEatSkipAndPause()
	{
		attackbuttonscriptlion buttons = LionButtons("Level7");
		Animation player = buttons.Player.GetComponent<Animation>();
		// Space plays attackNail in Level7. In Level1 it plays attack, sets TigerAttack and halves
		// the time scale.
		Host.KeyDown("space");
		Host.Frame();
		Assert.True(player.IsPlaying("attackNail"));
		buttons = LionButtons("Level1");
		player = buttons.Player.GetComponent<Animation>();
		Host.KeyDown("space");
		Host.Frame();
		Assert.True(player.IsPlaying("attack"));
		Assert.True(StaticVariables.TigerAttack);
		Assert.Equal(0.5f, Time.timeScale);

		// In Level1 the UI release plays Lion_Attack_Start and leaves the halved time scale as it
		// is.
		buttons.AttackButtonUpClickListener();
		Assert.True(player.IsPlaying("Lion_Attack_Start"));
		Assert.Equal(0.5f, Time.timeScale);
		Time.timeScale = 1;

		// Pressing eat plays Lion_Eat at once. Seventy-five held frames cross the same mark as in
		// the tiger test, filling the hunger bar to 0.8 and returning the lion to Lion_Idle.
		Host.Press(buttons.eatbutton);
		Assert.True(player.IsPlaying("Lion_Eat"));
		Host.Run(75);
		Assert.Equal(0.8f, buttons.slider.value, 3);
		Assert.False(buttons.eatbutton.activeSelf || buttons.sliderhidden.activeSelf);
		Assert.True(player.IsPlaying("Lion_Idle"));

		buttons.Skip.SetActive(true);
		buttons.Controls.SetActive(false);
		// Releasing skip resets even a slowed time scale of 0.1 back to 1, and restores the
		// controls and the main camera.
		Time.timeScale = 0.1f;
		Host.Release(buttons.Skip);
		Assert.False(buttons.Skip.activeSelf || buttons.SideCamera.activeSelf);
		Assert.True(buttons.Controls.activeSelf && buttons.MainCamera.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// The pause release asks for interstitial 2, freezes time and shows the pause object.
		buttons.PauseUpClickListener();
		Assert.Equal(new[] { 2 }, ConsoliAds.Instance.Interstitials);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(buttons.pauseobj.activeSelf);
	}
}
