/*
 * Exercises HUD components through the EngineHost test host. Each test builds objects with
 * Host.Make and attaches the component under test with Host.Add, whose callback fills fields
 * before the component first runs. It then advances simulated time with Frame, Run or RunFor and
 * asserts on transforms, active flags, texts, PlayerPrefs or StaticVariables. Because PlayerPrefs
 * and StaticVariables persist between calls, each test sets the values it reads before building
 * anything. The Utils tests also set the simulated screen size and network reachability, and
 * derive their expected numbers from those sizes.
 */
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : EngineTest
{
	[Fact]
	public void FollowCameraTrailsBehindAndAboveItsTarget()
	{
		GameObject target = Host.Make("Player");
		GameObject camera = Host.Make("Camera");
		camera.transform.position = new Vector3(0, 10, 0);
		camera.transform.eulerAngles = new Vector3(0, 90, 0);
		// The target stays at the origin. After one frame the camera's horizontal distance to it
		// must already be 6, while its height has left 10 but is still above 1.6.
		Host.Add<SmoothFollowCSharp>(camera, f => f.target = target.transform);
		Host.Frame();
		Assert.Equal(6f, new Vector3(camera.transform.position.x, 0, camera.transform.position.z).magnitude, 3);
		Assert.InRange(camera.transform.position.y, 1.6f, 9.9f);

		// Five seconds is enough for the camera to settle at (0, 1.5, -6), within two decimals,
		// and to face the target. The starting yaw of 90 has no effect on where it ends.
		Host.RunFor(5f);
		Assert.Equal(0f, Vector3.Distance(new Vector3(0, 1.5f, -6), camera.transform.position), 2);
		Vector3 looking = camera.transform.TransformDirection(Vector3.forward);
		Assert.Equal(0f, Vector3.Distance(looking, (target.transform.position - camera.transform.position).normalized), 3);
	}

	[Fact]
	public void StartButtonShowsTheGuiAndStartsTheFollowCamera()
	{
		GameObject camera = Host.Make("Camera");
		camera.transform.position = new Vector3(0, 10, 0);
		Host.Add<Animation>(camera);
		Host.Add<SmoothFollowCSharp>(camera, f => f.target = Host.Make("Player").transform);
		StartGameScript start = Host.Add<StartGameScript>(camera, s => s.allGuiObject = Host.Make("Gui"));
		// Before the start call, the GUI object is inactive and the camera is still at its start
		// position, so the follow component is not yet moving it.
		Host.Frame();
		Assert.False(start.allGuiObject.activeSelf);
		Assert.Equal(new Vector3(0, 10, 0), camera.transform.position);

		// Starting shows the GUI and disables the Animation component. On the next frame the
		// camera has moved away from (0, 10, 0).
		start.showGuiAndstartGame();
		Host.Frame();
		Assert.True(start.allGuiObject.activeSelf);
		Assert.False(camera.GetComponent<Animation>().enabled);
		Assert.NotEqual(new Vector3(0, 10, 0), camera.transform.position);
	}

	[Fact]
	public void HealthDisplayFacesTheCameraAndScalesWithDistance()
	{
		GameObject camera = Host.Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -20);
		Host.Add<Camera>(camera);
		GameObject deer = Host.Make("Deer");
		Host.Make("Body", deer.transform).transform.localPosition = new Vector3(0, 2, 0);
		GameObject bar = Host.Make("HealthBar", deer.transform);
		// The camera is 20 units from the deer along -z. The expected scale of 2 on each axis
		// equals 20 divided by sizeOffset 10. The expected height of 3 is the Body child's y of 2
		// plus yOffset 1.
		Host.Add<HealthLook>(bar, h => { h.sizeOffset = 10; h.yOffset = 1; });
		Host.Frame();
		Assert.Equal(new Vector3(2, 2, 2), bar.transform.localScale);
		Assert.Equal(3f, bar.transform.localPosition.y);
		// The bar's forward points along -z, which is the direction from the bar toward the
		// camera.
		Assert.Equal(new Vector3(0, 0, -1), bar.transform.TransformDirection(Vector3.forward));
	}

	[Fact]
	public void HealthLevelsAreRaisedToAHundredAndShown()
	{
		// Only the tiger's key is stored at this point. The lion displays 100, and the tiger
		// displays its stored 130 without any capping.
		PlayerPrefs.SetInt("health_level1", 130);
		var lion = Host.Add<player_script>(Host.Make("LionLevel"), p => p.level = Host.Add<Text>(Host.Make("LionText")));
		var tiger = Host.Add<player_script1>(Host.Make("TigerLevel"), p => p.level = Host.Add<Text>(Host.Make("TigerText")));
		Host.Frame();
		Assert.Equal("100", lion.level.text);
		Assert.Equal("130", tiger.level.text);

		// A stored lion level of 85 is raised to 100. The raised value is written back to
		// PlayerPrefs as well as displayed.
		PlayerPrefs.SetInt("health_level", 85);
		PlayerPrefs.SetInt("health_level1", 100);
		lion = Host.Add<player_script>(Host.Make("LionLevel2"), p => p.level = Host.Add<Text>(Host.Make("LionText2")));
		Host.Frame();
		Assert.Equal(100, PlayerPrefs.GetInt("health_level"));
		Assert.Equal("100", lion.level.text);
	}

	[Theory]
	[InlineData(0, null)]
	[InlineData(1, "bengal_tiger")]
	[InlineData(2, "bengal_tiger white")]
	public void TigerCoatFollowsTheChosenTiger(int tigerId, string texture)
	{
		// The tiger is inactive while its children and components are added. The coat is therefore
		// applied only when SetActive(true) runs, after TigerID has been set. With ID 0 the body
		// has no main texture.
		StaticVariables.TigerID = tigerId;
		GameObject tiger = Host.Make("Tiger");
		tiger.SetActive(false);
		Renderer body = Host.Add<Renderer>(Host.Make("Body", tiger.transform));
		Host.Add<TigerTexture>(tiger);
		tiger.SetActive(true);
		Assert.Equal(texture, body.material.mainTexture?.name);
	}

	[Fact]
	public void AttackButtonHidesForAHorseAndTheRadarStaysOn()
	{
		GameObject button = Host.Make("AttackButton");
		// The attack button starts inactive, and one frame with the trigger component makes it
		// active.
		button.SetActive(false);
		GameObject trigger = Host.Make("Trigger");
		Host.Add<attck>(trigger, a => a.attackbutton = button);
		GameObject player = Host.Make("Player");
		RadarSystem radar = Host.Add<RadarSystem>(player);
		Host.Add<main_scripts_elribex>(Host.Make("Radar"), m => m.player = player);
		Host.Add<lifebar>(Host.Make("LifeBar")).gameObject.AddComponent<Slider>();
		Host.Frame();
		Assert.True(button.activeSelf);

		// Both triggering colliders sit on a Leg child. The one under the deer leaves the button
		// shown, while the one under the horse hides it.
		GameObject deer = Collider("Deer", "Deer").gameObject;
		Host.Trigger(trigger, Host.Add<Collider>(Host.Make("Leg", deer.transform)));
		Assert.True(button.activeSelf);
		GameObject horse = Collider("Horse", "Horse").gameObject;
		Host.Trigger(trigger, Host.Add<Collider>(Host.Make("Leg", horse.transform)));
		Assert.False(button.activeSelf);

		// Disabling the radar lasts only until the next frame, by which time it is enabled again.
		radar.enabled = false;
		Host.Frame();
		Assert.True(radar.enabled);
	}

	[Fact]
	public void TimerCountsPausesResumesAndToggles()
	{
		Timer timer = Host.Add<Timer>(Host.Make("Timer"));
		// The four frames before StartTimer do not count. The eight frames after it give the
		// asserted 2, which is 8 × 0.25.
		Host.Run(4, 0.25f);
		timer.StartTimer();
		Host.Run(8, 0.25f);
		Assert.Equal(2, timer.GetElapsedTime());
		timer.pause();
		// Twelve paused frames add nothing. Four frames after resume add 1, which gives 3 seconds.
		Host.Run(12, 0.25f);
		Assert.Equal(2, timer.GetElapsedTime());
		timer.resume();
		Host.Run(4, 0.25f);
		Assert.Equal(3f, timer.GetElapsedSeconds());

		// With a 1-second duration, Toggle is expected to return true at once and false after 3 ×
		// 0.25 = 0.75 s. It returns true again once the total reaches 1 s, and false while paused.
		timer.SetTimeDuration(1);
		Assert.True(timer.Toggle());
		Host.Run(3, 0.25f);
		Assert.False(timer.Toggle());
		Host.Frame(0.25f);
		Assert.True(timer.Toggle());
		timer.pause();
		Host.Run(8, 0.25f);
		Assert.False(timer.Toggle());
	}

	[Fact]
	public void TimerIncrementAndDecrementMoveTheStartOrReset()
	{
		Timer timer = Host.Add<Timer>(Host.Make("Timer"));
		// Twelve frames give 3 s of elapsed time. Increment(1) brings that down to 2 and
		// Decrement(0.5) raises it to 2.5. Increment(5) would take it below zero, and the timer is
		// then stopped.
		Host.Run(4, 0.25f);
		timer.StartTimer();
		Host.Run(12, 0.25f);
		timer.Increment(1);
		Assert.Equal(2, timer.GetElapsedTime());
		timer.Decrement(0.5f);
		Assert.Equal(2.5f, timer.GetElapsedSeconds());
		timer.Increment(5);
		Assert.False(timer.isStarted);

		timer.StartTimer();
		// Decrement(10) straight after a start also leaves the timer stopped. Stop clears both the
		// started flag and the paused flag.
		timer.Decrement(10);
		Assert.False(timer.isStarted);
		timer.StartTimer();
		timer.Stop();
		Assert.False(timer.isStarted || timer.isPaused);
	}

	[Fact]
	public void UtilsMapTheLayoutOntoTheScreen()
	{
		// At 1600×960 every expected value is twice its input. This matches a layout 800 wide and
		// 480 high, since 1600/800 = 960/480 = 2.
		Host.SetScreen(1600, 960);
		Assert.Equal(800f, Utils.getX(400));
		Assert.Equal(480f, Utils.getY(240));
		Assert.Equal(800f, Utils.percX(400));
		Assert.Equal(480f, Utils.percY(240));

		// At 960×640, makeMultiresObject leaves the holder's scale and position unchanged. The
		// expected Y is 3 × 1.5 × 1.5, where 1.5 is 960/640.
		Host.SetScreen(960, 640);
		var holder = Host.Make("Holder");
		holder.transform.localScale = new Vector3(2, 3, 4);
		holder.transform.localPosition = new Vector3(5, 6, 7);
		Utils.makeMultiresObject(holder.transform);
		Assert.Equal(new Vector3(2, 3, 4), holder.transform.localScale);
		Assert.Equal(new Vector3(5, 6, 7), holder.transform.localPosition);
		Assert.Equal(2f, Utils.getMultiObjectX(holder.transform));
		Assert.Equal(3f * 1.5f * 1.5f, Utils.getMultiObjectY(holder.transform), 4);
		Assert.Equal(5f, Utils.getMultiObjPosX(5));

		Host.SetScreen(1920, 1080);
		// The expected x is 800 × (1920/1080) ÷ (800/480), about 853. In the next step the
		// holder's x scale becomes 2 × 640/960 × 1920/1080, about 2.37, while its y scale stays 3.
		Assert.Equal(1920f / 1080 * 480 / 800 * 800, Utils.getVector3(new Vector3(800, 1, 2)).x, 2);
		Utils.makeMultiresObject(holder.transform);
		Assert.Equal(2f * 640 / 960 * 1920 / 1080, holder.transform.localScale.x, 4);
		Assert.Equal(3f, holder.transform.localScale.y);
	}

	[Fact]
	public void UtilsBackKeyAndInternetCheck()
	{
		var utils = new Utils();
		// The back check follows the escape key. The internet check is false by default and true
		// for both carrier and local network reachability.
		Assert.False(utils.isBackKeyPressed());
		Host.KeyDown("escape");
		Assert.True(utils.isBackKeyPressed());

		Assert.False(Utils.isInternetConnected());
		Host.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(Utils.isInternetConnected());
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Assert.True(Utils.isInternetConnected());
	}
}
