/*
 * Drives the player joystick scripts with simulated touches, mouse presses and key presses, and
 * checks walking, turning, running, stamina and the animations they start. Stick, Finger and Hold
 * build a joystick and feed it one touch per frame, and TigerStick wires a player, a stamina bar
 * and a run button before the first frame. The expected values treat each frame as 1/60 s. The
 * last two tests drive ClickListeners, the keyboard and button handler for sneak, run, roar and
 * the clip helpers.
 */
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests : EngineTest
{
	// The joystick texture sits at viewport (0.15, 0.2) of a 960 x 540 screen, 100 pixels square.
	static GameObject Stick(float y = 0.2f)
	{
		GameObject stick = Host.Make("JoyStick");
		stick.transform.position = new Vector3(0.15f, y, 0);
		// The -50 offset centres the 100-pixel square on the texture's position, so its middle is
		// at pixel (144, 108).
		Host.Add<GUITexture>(stick).pixelInset = new Rect(-50, -50, 100, 100);
		return stick;
	}

	/// <summary>
	/// 144 is 0.15 × 960, and y × 540 puts the finger at the stick's height, so Finger(40, 10)
	/// lands at (184, 118). Every touch is in the Moved phase.
	/// </summary>
	static Touch Finger(float dx, float dy, float y = 0.2f, int id = 0) =>
		new Touch { position = new Vector2(144 + dx, y * 540 + dy), fingerId = id, phase = TouchPhase.Moved };

	/// <summary>A finger elsewhere comes first, then lifts while the one on the joystick stays.</summary>
	static void OtherFingerLifts()
	{
		// Finger 1 stays on the stick while finger 0 elsewhere lifts, so the callers check that
		// the stick keeps following finger 1.
		Host.Touches(Finger(600, 0), Finger(40, 10, id: 1));
		Host.Frame();
		Host.Touches(Finger(40, 10, id: 1));
		Host.Frame();
	}

	/// <summary>
	/// Each clip is one second long, and the CharacterController is what the joystick moves.
	/// </summary>
	static GameObject Walker(params string[] clips)
	{
		GameObject player = Host.Make("Player");
		Host.Add<CharacterController>(player);
		foreach (string clip in clips) Clips(player, (clip, 1f));
		return player;
	}

	static PlayerJoyStick TigerStick(float y = 0.2f)
	{
		Hud();
		Slider("Slider_Energy", 0.5f);
		GameObject player = Walker("idle", "walk", "run2");
		// One frame passes after wiring, before the caller's touches begin.
		PlayerJoyStick joystick = Host.Add<PlayerJoyStick>(Stick(y), j => { j.player = player.transform; j.runButton = Host.Make("Run"); });
		Host.Frame();
		return joystick;
	}

	static void Hold(Touch finger, int frames)
	{
		// Touches are given per frame, so the finger is sent again before each frame.
		for (int i = 0; i < frames; i++)
		{
			Host.Touches(finger);
			Host.Frame();
		}
	}

	[Fact]
	public void TouchJoystickWalksTurnsRunsAndReturns()
	{
		PlayerJoyStick joystick = TigerStick();
		Transform player = joystick.player;
		Animation clips = player.GetComponent<Animation>();
		// Sixty frames at the walking speed of 0.5 cover 0.5 from the origin. The offset (40, 10)
		// is about (0.042, 0.019) in viewport units, 0.046 long, which is inside the 0.05 limit,
		// so the texture sits exactly under the finger.
		Hold(Finger(40, 10), 60);
		Assert.True(clips.IsPlaying("walk"));
		Assert.Equal(new Vector3(0.15f + 40 / 960f, 0.2f + 10 / 540f, 0), joystick.transform.position);
		Assert.Equal(25f, player.eulerAngles.y, 0);
		Assert.Equal(0.5f, player.position.magnitude, 1);

		// A finger 400 pixels out is far beyond the limit, so the texture stops 0.05 from its rest
		// point.
		Hold(Finger(400, 0), 1);
		Assert.Equal(0.05f, Vector3.Distance(joystick.transform.position, new Vector3(0.15f, 0.2f, 0)), 3);
		float stamina = joystick.slider.value;
		// Run is pressed by calling the button handler directly, and each running frame spends
		// 0.0021 stamina.
		joystick.runactive(joystick.runButton);
		Vector3 before = player.position;
		Hold(Finger(400, 0), 10);
		Assert.True(clips.IsPlaying("run2"));
		Assert.Contains("runningSound", Host.Played);
		Assert.Equal(7f, joystick.playerSpeed);
		Assert.Equal(stamina - 10 * 0.0021f, joystick.slider.value, 4);
		// 10 frames × 1/60 s × speed 7 × 3 gives 3.5.
		Assert.Equal(10 / 60f * 7 * 3, Vector3.Distance(before, player.position), 1);

		// One frame after run is released, the stick is back at rest, idle plays and one frame's
		// 0.0021 of stamina returns.
		joystick.runUpactive(joystick.runButton);
		Host.Frame();
		Assert.Equal(new Vector3(0.15f, 0.2f, 0), joystick.transform.position);
		Assert.True(clips.IsPlaying("idle"));
		Assert.Equal(stamina - 10 * 0.0021f + 0.0021f, joystick.slider.value, 4);
		// After the release the speed is the walking 0.5 again.
		Hold(Finger(40, 10), 1);
		Assert.Equal(0.5f, joystick.playerSpeed);
	}

	[Fact]
	public void TouchJoystickStaminaRunButtonAndBackwardRules()
	{
		PlayerJoyStick joystick = TigerStick();
		joystick.runactive(joystick.runButton);
		// At 0.05 stamina, one frame is enough to drop running and fall back to walking.
		joystick.slider.value = 0.05f;
		Hold(Finger(45, 0), 1);
		Assert.False(joystick.isrunning);
		Assert.True(joystick.player.GetComponent<Animation>().IsPlaying("walk"));

		joystick.runactive(joystick.runButton);
		// Hiding the run button clears both running and reduce.
		joystick.runButton.SetActive(false);
		Host.Frame();
		Assert.False(joystick.isrunning || joystick.reduce);

		Host.Reset();
		// With the stick lower, at 0.12, a finger 16 pixels below it moves the player backward
		// along -z.
		joystick = TigerStick(0.12f);
		Hold(Finger(0, -16, 0.12f), 10);
		Assert.True(joystick.player.position.z < -0.02f);

		Host.Reset();
		joystick = TigerStick();
		OtherFingerLifts();
		Assert.Equal(new Vector3(0.15f + 40 / 960f, 0.2f + 10 / 540f, 0), joystick.transform.position);
	}

	[Fact]
	public void LionJoystickRunsOnlyOutsideTheKillScene()
	{
		Hud();
		Slider("Slider_Energy", 0.5f);
		GameObject player = Walker("Lion_Idle", "Lion_Walk", "Lion_Run");
		// The lion joystick gets the same wiring as TigerStick, with the Lion clip names.
		var joystick = Host.Add<cyvozarunonlyjoy>(Stick(), j => { j.player = player.transform; j.runButton = Host.Make("Run"); });
		Host.Frame();
		Hold(Finger(40, 10), 5);
		Assert.True(player.GetComponent<Animation>().IsPlaying("Lion_Walk"));

		joystick.runactive(joystick.runButton);
		// While runvoice is 1, running plays no running sound.
		StaticVariables.runvoice = 1;
		Hold(Finger(400, 0), 5);
		Assert.DoesNotContain("runningSound", Host.Played);
		StaticVariables.runvoice = 0;
		float stamina = joystick.slider.value;
		Hold(Finger(400, 0), 5);
		Assert.True(player.GetComponent<Animation>().IsPlaying("Lion_Run"));
		Assert.Contains("runningSound", Host.Played);
		// Five running frames cost 5 × 0.0021.
		Assert.Equal(stamina - 5 * 0.0021f, joystick.slider.value, 4);

		// Hiding the run button alone stops the run and returns the stick to rest.
		joystick.runButton.SetActive(false);
		Host.Frame();
		Assert.Equal(new Vector3(0.15f, 0.2f, 0), joystick.transform.position);
		Assert.True(player.GetComponent<Animation>().IsPlaying("Lion_Idle"));
		Assert.False(joystick.isrunning);

		OtherFingerLifts();
		Assert.Equal(new Vector3(0.15f + 40 / 960f, 0.2f + 10 / 540f, 0), joystick.transform.position);
		Assert.Equal(0.5f, joystick.playerSpeed);
	}

	static PlayerJoyStickMouse MouseStick()
	{
		Hud();
		GameObject player = Walker("Lion_Idle", "Lion_Run");
		var joystick = Host.Add<PlayerJoyStickMouse>(Stick(), j => j.player = player.transform);
		Host.Frame();
		return joystick;
	}

	[Fact]
	public void MouseJoystickMovesWhilePressedInTheLeftQuarter()
	{
		PlayerJoyStickMouse joystick = MouseStick();
		Animation clips = joystick.player.GetComponent<Animation>();
		// (184, 118) is the same point as Finger(40, 10).
		Host.MouseDown(new Vector3(184, 118, 0));
		Host.Run(30);
		Assert.True(joystick.isJoyStickTouched);
		Assert.True(clips.IsPlaying("Lion_Run"));
		Assert.True(joystick.player.eulerAngles.y > 10f);
		Assert.True(joystick.player.position.magnitude > 0.2f);

		Host.MouseUp(new Vector3(184, 118, 0));
		Host.Frame();
		Assert.False(joystick.isJoyStickTouched);
		Assert.Equal(new Vector3(0.15f, 0.2f, 0), joystick.transform.position);
		Assert.True(clips.IsPlaying("Lion_Idle"));

		// A press far to the right at x 600 does not count as touching the stick.
		Host.MouseDown(new Vector3(600, 118, 0));
		Host.Frame();
		Assert.False(joystick.isJoyStickTouched);
	}

	[Fact]
	public void MouseJoystickFollowsTheFingerOnAPhone()
	{
		// On Android the script reads touches instead of the mouse.
		Host.Platform = RuntimePlatform.Android;
		PlayerJoyStickMouse joystick = MouseStick();
		Hold(Finger(40, 10), 3);
		Assert.True(joystick.isJoyStickTouched);
		Assert.True(joystick.player.GetComponent<Animation>().IsPlaying("Lion_Run"));
		// A second finger listed first does not take the stick from finger 0.
		Host.Touches(Finger(600, 0, id: 1), Finger(40, 10));
		Host.Frame();
		Assert.True(joystick.isJoyStickTouched);
		Assert.NotEqual(new Vector3(0.15f, 0.2f, 0), joystick.transform.position);
		// The Ended touch has the default finger id 0.
		Host.Touches(new Touch { position = new Vector2(184, 118), phase = TouchPhase.Ended });
		Host.Frame();
		Assert.Equal(new Vector3(0.15f, 0.2f, 0), joystick.transform.position);
		Assert.True(joystick.player.GetComponent<Animation>().IsPlaying("Lion_Idle"));
	}

	static ClickListeners Listeners()
	{
		GameObject lion = Host.Make("Lion");
		Host.Add<AudioSource>(lion);
		Animation animation = Host.Add<Animation>(lion);
		// Registers a one-second clip under its own name and returns it for the script's fields.
		AnimationClip Clip(string name)
		{
			var clip = new AnimationClip { name = name, length = 1f };
			animation.AddClip(clip, name);
			return clip;
		}
		ClickListeners listeners = Host.Add<ClickListeners>(lion, c =>
		{
			c.AttackAnim = Clip("Attack");
			c.EatAnim = Clip("Eat");
			c.RunAnim = Clip("Run");
			c.SneekAnim = Clip("Sneak");
			c.WalkAnim = Clip("Walk");
			c.IdleAnim = Clip("Idle");
			c.RoarAnim = Clip("Roar");
		});
		Host.Frame();
		return listeners;
	}

	[Fact]
	public void KeyboardHoldsSneakAndRunModes()
	{
		ClickListeners listeners = Listeners();
		// Time is stopped once the listeners have run a frame, so the key checks below all run
		// with timeScale 0.
		Assert.Equal(0f, Time.timeScale);
		Host.KeyDown("space");
		Host.Frame();
		Assert.True(listeners.SneekMode_bool);
		Host.KeyUp("space");
		Host.Frame();
		Assert.False(listeners.SneekMode_bool);

		Host.KeyDown("z");
		Host.Frame();
		Assert.True(listeners.RunMode_bool);
		// Releasing z while Attack plays leaves run mode on, and only a release after Stop ends
		// it.
		listeners.GetComponent<Animation>().Play("Attack");
		Host.KeyUp("z");
		Host.Frame();
		Assert.True(listeners.RunMode_bool);
		listeners.GetComponent<Animation>().Stop();
		Host.KeyUp("z");
		Host.Frame();
		Assert.False(listeners.RunMode_bool);

		// While Eat plays, pressing z does not enter run mode.
		listeners.GetComponent<Animation>().Play("Eat");
		Host.KeyDown("z");
		Host.Frame();
		Assert.False(listeners.RunMode_bool);
	}

	[Fact]
	public void RoarOnlyFromIdleAndTheClipHelpers()
	{
		ClickListeners listeners = Listeners();
		Animation animation = listeners.GetComponent<Animation>();
		// Roar is ignored until idle has been started.
		listeners.RoarButtonClickListener(null);
		Assert.False(animation.IsPlaying("Roar"));
		listeners.RunIdleAnim();
		Assert.True(animation.IsPlaying("Idle"));
		listeners.RoarButtonClickListener(null);
		Assert.True(animation.IsPlaying("Roar"));
		listeners.RunIdleAnim();
		// Starting idle again does not cut off a playing roar.
		Assert.True(animation.IsPlaying("Roar"));

		string[] walks = { "Sneak", "Run", "Walk" };
		for (int i = 0; i < 3; i++)
		{
			listeners.RunWalkAnim(i);
			Assert.True(animation.IsPlaying(walks[i]));
		}
		// An index outside 0 to 2 falls back to Walk.
		listeners.RunWalkAnim(5);
		Assert.True(animation.IsPlaying("Walk"));

		Assert.False(listeners.IsAttackAnimPlaying() || listeners.IsEatAnimPlaying());
		animation.Play("Attack");
		Assert.True(listeners.IsAttackAnimPlaying());
		animation.Play("Eat");
		Assert.True(listeners.IsEatAnimPlaying());
	}
}
