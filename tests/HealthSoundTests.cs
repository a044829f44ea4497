/*
 * Checks the player's health bar managers, the sound-code player in AudioListenerScript and the
 * scoring of props hit by the player's side. A health manager takes a named attacker's message by
 * SendMessage, lowers the "Slider" bar by a cost that depends on a stored level, ignores a repeat
 * from the same attacker within its one-second clip, and when the bar empties shows the attacker,
 * stops time about two seconds later and may request an interstitial. playMusic takes integer
 * codes: some wait for their source to finish, some restart it each time, and the negative codes
 * stop sounds. Collisionwithobjects scores a tagged prop once, shows its text, spawns an effect
 * for some tags and removes the prop after a delay.
 */
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HealthSoundTests : EngineTest
{
	/// <summary>
	/// "Slider" is the player's bar that Scene creates full, at 1.
	/// </summary>
	static Slider PlayerBar() => GameObject.Find("Slider").GetComponent<Slider>();

	[Fact]
	public void EmptyHealthBarHidesTheAttackerAndFailsTheLevel()
	{
		Scene();
		HealthBarManager bar = Red<HealthBarManager>();
		Host.Frame();
		// The camera, the red sign and the failed-level screen all start hidden.
		Assert.False(bar.frontcam.activeSelf || bar.redsign.activeSelf || bar.failedlevel.activeSelf);
		PlayerBar().value = 0.1f;
		// 0.1 minus the wolf's 0.2 cost stops at 0, not below.
		bar.SendMessage("HealthManagerWolf");
		Assert.Equal(0f, PlayerBar().value);
		Host.Frame();
		Assert.True(bar.frontcam.activeSelf && bar.redsign.activeSelf);
		Assert.False(bar.wolf.activeSelf || bar.controls.activeSelf || bar.attackbtn.activeSelf || bar.runbutton.activeSelf);
		Animation lion = bar.lion.GetComponent<Animation>();
		Assert.True(lion.IsPlaying("Lion_Howl"));
		// The howl plays at half speed.
		Assert.Equal(0.5f, lion["Lion_Howl"].speed);
		Assert.Contains("tigerAttackClip", Host.Played);
		// The failed-level screen appears between 1.9 s and 2.1 s after the attacker shows.
		Host.RunFor(1.9f);
		Assert.False(bar.failedlevel.activeSelf);
		Host.RunFor(0.2f);
		Assert.True(bar.failedlevel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { 3 }, ConsoliAds.Instance.Interstitials);
	}

	[Fact]
	public void EmptyTigerHealthBarFailsTheLevelAfterTwoSeconds()
	{
		Scene();
		HealthBarManagerTiger bar = Red<HealthBarManagerTiger>();
		// This manager shows a tiger with a "Take 001" clip instead of the lion.
		bar.tiger = Host.Make("tiger");
		Clips(bar.tiger, ("Take 001", 1f));
		Host.Frame();
		// The first lion hit takes the bar from 1 to 0.7, and waiting 1.1 s, past the one-second
		// clip, lets the next lion hit count.
		bar.SendMessage("HealthManagerLion");
		Host.RunFor(1.1f);
		PlayerBar().value = 0.2f;
		// 0.2 minus the lion's 0.3 cost empties the bar.
		bar.SendMessage("HealthManagerLion");
		Host.Frame();
		Assert.True(bar.frontcam.activeSelf && bar.redsign.activeSelf);
		Assert.False(bar.lion.activeSelf || bar.controls.activeSelf);
		Assert.True(bar.tiger.activeSelf);
		Host.RunFor(1.9f);
		Assert.False(bar.failedlevel.activeSelf);
		Host.RunFor(0.2f);
		Assert.True(bar.failedlevel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Unlike HealthBarManager, this manager requests no interstitial.
		Assert.Empty(ConsoliAds.Instance.Interstitials);
	}

	[Fact]
	public void EachAttackerHitsOncePerItsClip()
	{
		Scene();
		HealthBarManagerTiger bar = Red<HealthBarManagerTiger>();
		Host.Frame();
		// The second wolf hit falls within the first one's clip and is ignored: 1 - 0.2 = 0.8. A
		// different attacker still counts, 0.8 - 0.3 = 0.5, and after 1.1 s the wolf counts again,
		// 0.5 - 0.2 = 0.3.
		bar.SendMessage("HealthManagerWolf");
		bar.SendMessage("HealthManagerWolf");
		Assert.Equal(0.8f, PlayerBar().value, 4);
		bar.SendMessage("HealthManager");
		Assert.Equal(0.5f, PlayerBar().value, 4);
		Host.RunFor(1.1f);
		bar.SendMessage("HealthManagerWolf");
		Assert.Equal(0.3f, PlayerBar().value, 4);
	}

	/// <summary>
	/// Each attacker is tried just below, at and above a stored level. On the lion level, for
	/// example, a tiger costs 0.5 at 129, 0.3 at 130 and 0.09 at 131, while a zebra or horse costs
	/// nothing at 100.
	/// </summary>
	[Theory]
	[InlineData(false, "HealthManagerZebra", 101, .05f)]
	[InlineData(false, "HealthManagerZebra", 100, 0f)]
	[InlineData(false, "HealthManagerHorse", 101, .02f)]
	[InlineData(false, "HealthManagerHorse", 100, 0f)]
	[InlineData(false, "HealthManagerTiger", 129, .5f)]
	[InlineData(false, "HealthManagerTiger", 130, .3f)]
	[InlineData(false, "HealthManagerTiger", 131, .09f)]
	[InlineData(false, "HealthManagerWolf", 109, .2f)]
	[InlineData(false, "HealthManagerWolf", 110, .1f)]
	[InlineData(false, "HealthManagerWolf", 111, .09f)]
	[InlineData(false, "HealthManager", 119, .5f)]
	[InlineData(false, "HealthManager", 120, .1f)]
	[InlineData(false, "HealthManager", 121, .09f)]
	[InlineData(true, "HealthManagerZebra", 101, .05f)]
	[InlineData(true, "HealthManagerZebra", 100, 0f)]
	[InlineData(true, "HealthManagerHorse", 101, .02f)]
	[InlineData(true, "HealthManagerHorse", 100, 0f)]
	[InlineData(true, "HealthManagerTiger", 129, .3f)]
	[InlineData(true, "HealthManagerTiger", 130, .2f)]
	[InlineData(true, "HealthManagerTiger", 131, .09f)]
	[InlineData(true, "HealthManagerLion", 129, .3f)]
	[InlineData(true, "HealthManagerLion", 130, .2f)]
	[InlineData(true, "HealthManagerLion", 131, .09f)]
	[InlineData(true, "HealthManagerWolf", 109, .2f)]
	[InlineData(true, "HealthManagerWolf", 110, .1f)]
	[InlineData(true, "HealthManagerWolf", 111, .09f)]
	[InlineData(true, "HealthManager", 119, .3f)]
	[InlineData(true, "HealthManager", 120, .1f)]
	[InlineData(true, "HealthManager", 121, .09f)]
	public void AHitCostsTheTierOfTheStoredLevelAgainstTheAttacker(bool tigerLevel, string attacker, int level, float cost)
	{
		Scene();
		// The tiger level reads "health_level1" and the lion level reads "health_level".
		PlayerPrefs.SetInt(tigerLevel ? "health_level1" : "health_level", level);
		Component bar = tigerLevel ? Red<HealthBarManagerTiger>() : Red<HealthBarManager>();
		Host.Frame();
		bar.SendMessage(attacker);
		Assert.Equal(1f - cost, PlayerBar().value, 4);
	}

	static AudioSource Source(AudioListenerScript audio, string clip) =>
		audio.gameObject.GetComponents<AudioSource>().First(s => s.clip.name == clip);

	[Fact]
	public void SoundCodesPlayTheirClipsWaitingForAnIdleSourceOrRestarting()
	{
		AudioListenerScript audio = Hud();
		// The script has 20 audio sources on its own object.
		Assert.Equal(20, audio.gameObject.GetComponents<AudioSource>().Length);
		// Calling one of these codes again while its clip is still playing does nothing, so each
		// clip is logged once.
		var waiting = new Dictionary<int, string>
		{
			[0] = "tigerAttackClip", [1] = "CrocodileAttackClip", [3] = "LevelCompleteClip", [4] = "LevelFailClip",
			[5] = "tigerDeathClip", [6] = "smallAttackClip", [7] = "runClip", [8] = "waterSplashClip", [9] = "crashClip",
			[11] = "HowlingClip", [12] = "DeathClip",
			[13] = "ElephantClip", [100] = "runningSound",
		};
		// These codes restart their clip on every call, so each is logged twice. Some share a clip
		// with another code, such as 0 and 111, yet behave differently.
		var restarting = new Dictionary<int, string>
		{
			[-1] = "bgMusic", [2] = "eatingClip", [111] = "tigerAttackClip", [121] = "elephentRoar", [131] = "wolfClip",
			[141] = "horseClip", [500] = "zebraClip", [501] = "wolfClip", [502] = "horseClip",
		};
		foreach (var (code, clip) in waiting)
		{
			Host.Played.Clear();
			audio.playMusic(code);
			audio.playMusic(code);
			Assert.Equal(new[] { clip }, Host.Played);
		}
		foreach (var (code, clip) in restarting)
		{
			Host.Played.Clear();
			audio.playMusic(code);
			audio.playMusic(code);
			Assert.Equal(new[] { clip, clip }, Host.Played);
		}
		// After 1.1 s the one-second clips have ended, so code 6 plays again, and 786 plays
		// nothing.
		Host.RunFor(1.1f);
		Host.Played.Clear();
		audio.playMusic(6);
		audio.playMusic(786);
		Assert.Equal(new[] { "smallAttackClip" }, Host.Played);
		// The running sound and the music are still playing after longer than their one-second
		// clips.
		Assert.True(Source(audio, "runningSound").isPlaying);
		Assert.True(Source(audio, "bgMusic").isPlaying);
	}

	[Fact]
	public void SoundOffSilencesAllButTheStopCodes()
	{
		AudioListenerScript audio = Hud();
		audio.playMusic(-1);
		audio.playMusic(100);
		// With sound on, -2 leaves the music playing.
		audio.playMusic(-2);
		Assert.True(Source(audio, "bgMusic").isPlaying);
		StaticVariables.soundsEnabled = false;
		Host.Played.Clear();
		// With sound off, every playing code and the click are silent.
		foreach (int code in new[] { -1, 0, 1, 2, 3, 4, 5, 6, 7, 9, 12, 13, 100, 111, 121, 131, 141, 500, 501, 502 }) audio.playMusic(code);
		audio.playButtonClickSound();
		Assert.Empty(Host.Played);

		// The stop codes still act with sound off: -100 stops the running sound and sets its
		// volume to 0.
		audio.playMusic(-100);
		Assert.False(Source(audio, "runningSound").isPlaying);
		Assert.Equal(0f, Source(audio, "runningSound").volume);
		audio.playMusic(-2);
		Assert.False(Source(audio, "bgMusic").isPlaying);
	}

	[Fact]
	public void ClickAndStoppingTheWalkingSound()
	{
		AudioListenerScript audio = Hud();
		audio.playButtonClickSound();
		Assert.Equal(new[] { "buttonClick" }, Host.Played);
		audio.playMusic(7);
		audio.playMusic(100);
		audio.playMusic(-100);
		// Code 100 sets the volume back to 1 after -100 has muted it.
		audio.playMusic(100);
		Assert.Equal(1f, Source(audio, "runningSound").volume);
		// Stopping the walking sound stops runClip but not the running sound.
		audio.stopWalkingSound();
		Assert.False(Source(audio, "runClip").isPlaying);
		Assert.True(Source(audio, "runningSound").isPlaying);
	}

	static Collider Side()
	{
		// The "Score" text shows the running total.
		Host.Add<TextMesh>(Host.Make("Score"));
		return Collider("PlayerSide", "PlayerSide");
	}

	static Collisionwithobjects Prop(string tag)
	{
		GameObject prop = Host.Make(tag);
		prop.tag = tag;
		Host.Add<Collider>(prop);
		GameObject display = Host.Make(tag + " text");
		Host.Add<TextMesh>(display);
		var scoring = Host.Add<Collisionwithobjects>(prop, c =>
		{
			// Every prop is worth 50 and plays a clip named "hit".
			c.score = 50;
			c.textdisplay = display;
			c.hitClip = AudioClip.Create("hit", 44100, 1, 44100, false);
		});
		Host.Frame();
		return scoring;
	}

	[Fact]
	public void HittingACarScoresOnceShowsItAndTheCarGoes()
	{
		Collider side = Side();
		Collisionwithobjects car = Prop("Car"), tank = Prop("FuelTank");
		// The prop's text display is hidden after its first frame.
		Assert.False(car.textdisplay.activeSelf);
		Host.Collide(car.gameObject, side);
		Assert.Equal(50, StaticVariables.score);
		Assert.Equal("Car + 50", car.textdisplay.GetComponent<TextMesh>().text);
		Assert.True(car.textdisplay.activeSelf);
		Assert.Equal("50", GameObject.Find("Score").GetComponent<TextMesh>().text);
		Assert.Equal(new[] { "hit" }, Host.Played);
		// A second hit on the same prop adds nothing.
		Host.Collide(car.gameObject, side);
		Assert.Equal(50, StaticVariables.score);
		// The car goes between 0.9 s and 1.1 s after its hit. The tank, hit at 0.5 s, is still
		// there 0.6 s later and gone 1.1 s later.
		Host.RunFor(0.5f);
		Host.Collide(tank.gameObject, side);
		Host.RunFor(0.4f);
		Assert.False(car == null);
		Host.RunFor(0.2f);
		Assert.True(car == null);
		Assert.False(tank == null);
		Host.RunFor(0.5f);
		Assert.True(tank == null);
	}

	[Fact]
	public void PropsSpawnTheirEffectsAndTheScoreTextClears()
	{
		Collider side = Side();
		Collisionwithobjects wall = Prop("Wall");
		Host.Collide(wall.gameObject, side);
		Host.Collide(wall.gameObject, side);
		Assert.NotNull(GameObject.Find("wallhit(Clone)"));
		// Renaming the clone shows that two hits spawned only one wall effect.
		GameObject.Find("wallhit(Clone)").name = "used";
		Assert.Null(GameObject.Find("wallhit(Clone)"));
		Assert.False(wall.GetComponent<Collider>().enabled);
		Assert.Equal(50, StaticVariables.score);
		Host.RunFor(1.4f);
		// The text still reads at 1.4 s and is empty by 1.6 s.
		Assert.Equal("Wall + 50", wall.textdisplay.GetComponent<TextMesh>().text);
		Host.RunFor(0.2f);
		Assert.Equal("", wall.textdisplay.GetComponent<TextMesh>().text);

		foreach (var (tag, effect) in new[] { ("Umbrella", "Fireworks"), ("LampPost", "Fireworks"), ("Barrel", "Fireworks"), ("JohnnyPump", "SteamSpray") })
		{
			// Each clone is renamed so that the next Find sees only the new prop's effect.
			Host.Collide(Prop(tag).gameObject, side);
			Assert.NotNull(GameObject.Find(effect + "(Clone)"));
			GameObject.Find(effect + "(Clone)").name = "used";
		}
		// 50 for the wall plus 4 × 50 for these props.
		Assert.Equal(250, StaticVariables.score);

		Host.Played.Clear();
		// A deer scores once but plays no sound, and stays for about 9 s.
		Collisionwithobjects deer = Prop("Deer");
		Host.Collide(deer.gameObject, side);
		Host.Collide(deer.gameObject, side);
		Assert.Empty(Host.Played);
		Assert.Equal(300, StaticVariables.score);
		Host.RunFor(8.9f);
		Assert.False(deer == null);
		Host.RunFor(0.2f);
		Assert.True(deer == null);
	}

	[Fact]
	public void NothingScoresWhilePausedUntaggedOrHitByAnythingElse()
	{
		Collider side = Side();
		// None of these scores: an untagged prop, a prop hit by a "Rock" collider and a prop hit
		// while paused. Only one hit sound plays across all three.
		Host.Collide(Prop("Untagged").gameObject, side);
		Host.Collide(Prop("Drum").gameObject, Collider("Rock", "Rock"));
		StaticVariables.game_Pause = true;
		Host.Collide(Prop("Tree").gameObject, side);
		Assert.Equal(0, StaticVariables.score);
		Assert.Equal(new[] { "hit" }, Host.Played);
	}

	[Fact]
	public void TriggerPropScoresOnceAndGoesAfterASecond()
	{
		Collider side = Side();
		Collisionwithobjects coin = Prop("Coin");
		// A trigger contact scores the same way as a collision, and the prop goes within 1.1 s.
		Host.Trigger(coin.gameObject, side);
		Assert.Equal(50, StaticVariables.score);
		Assert.Equal("Coin + 50", coin.textdisplay.GetComponent<TextMesh>().text);
		Host.RunFor(1.1f);
		Assert.True(coin == null);
	}
}
