using System.Linq;
using System.Reflection;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share the engine's static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine, fresh shared game state and an advertising stand-in with
/// nothing recorded, and builds the objects that the scripts find by name.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Host.Reset();
		Host.Seed(1);
		ConsoliAds.Instance.Clear();
		StaticVariables.resetValues();
		StaticVariables.soundsEnabled = true;
		StaticVariables.TigerID = 0;
		StaticVariables.currentLevel = 0;
		GameMenu.show = false;
	}

	/// <summary>"HudCamera" with AudioListenerScript, each clip one second long and named after its field.</summary>
	protected static AudioListenerScript Hud() =>
		Host.Add<AudioListenerScript>(Host.Make("HudCamera"), audio =>
		{
			foreach (FieldInfo field in typeof(AudioListenerScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
				field.SetValue(audio, AudioClip.Create(field.Name, 44100, 1, 44100, false));
		});

	protected static GameObject Button(string name, Transform parent = null)
	{
		GameObject button = Host.Make(name, parent);
		Host.Add<DialogButton>(button);
		return button;
	}

	/// <summary>An Animation on the object holding clips of the given names and lengths.</summary>
	protected static Animation Clips(GameObject target, params (string name, float length)[] clips)
	{
		Animation animation = target.GetComponent<Animation>() ?? Host.Add<Animation>(target);
		foreach (var (name, length) in clips) animation.AddClip(new AnimationClip { name = name, length = length }, name);
		return animation;
	}

	protected static Slider Slider(string name, float value = 0f)
	{
		Slider slider = Host.Add<Slider>(Host.Make(name));
		slider.value = value;
		return slider;
	}

	protected static Collider Collider(string name, string tag)
	{
		GameObject target = Host.Make(name);
		target.tag = tag;
		return Host.Add<Collider>(target);
	}

	/// <summary>Presses and releases a touch button, a frame after each.</summary>
	protected static void Tap(GameObject button)
	{
		Host.Press(button);
		Host.Frame();
		Host.Release(button);
		Host.Frame();
	}
}
