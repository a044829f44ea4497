using System.Linq;
using System.Reflection;
using EngineHost;
using UnityEngine;
using UnityEngine.AI;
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

	/// <summary>Every clip that the player and the animals play, one second each.</summary>
	protected static readonly (string, float)[] AllClips = new[]
	{
		"idle", "run", "walk", "walk2", "Walk", "lopp Sleep", "swim", "death", "Death", "die", "attack", "Attack",
		"attackNail", "biteHigh", "TuskComboAttack", "idleLookAround", "Stund Up", "Fight Idle", "Take 001",
		"Lion_Howl", "Lion_Idle", "Lion_Walk", "Lion_Run", "Lion_Attack_Start", "horse_looking_around",
		"horse_trot", "getHit", "horse_kick", "Lion_Eat",
	}.Select(name => (name, 1f)).ToArray();

	protected static GameObject Player;
	protected static Collider PlayerCollider;

	/// <summary>
	/// A level's shared objects: the HUD, the bars found by name, the joystick that the prey look up
	/// (switched off), and the player, tagged "Player", holding every clip.
	/// </summary>
	protected static void Scene()
	{
		Hud();
		Slider("Slider", 1f);
		foreach (string bar in new[] { "Slider_horsebar", "Slider_elephentbar", "Slider_wolfbar", "Slider_tiger" }) Slider(bar, 0.74f);
		GameObject stick = Host.Make("JoyStick");
		Host.Add<PlayerJoyStick>(stick).enabled = false;
		Host.Add<cyvozarunonlyjoy>(stick).enabled = false;
		PlayerCollider = Collider("Player", "Player");
		Player = PlayerCollider.gameObject;
		Clips(Player, AllClips);
	}

	/// <summary>
	/// Gives each unset public field of a script a new object named after it, as a level's editor
	/// links would: Source is the player, DeerPos nine points 50 apart, 200 away.
	/// </summary>
	protected static void Wire(Component script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(script) != null) continue;
			if (field.Name == "Source") field.SetValue(script, Player);
			else if (field.FieldType == typeof(GameObject))
			{
				GameObject part = new GameObject(field.Name, typeof(RectTransform), typeof(DialogButton));
				Clips(part, AllClips);
				field.SetValue(script, part);
			}
			else if (field.FieldType == typeof(Transform)) field.SetValue(script, Host.Make(field.Name).transform);
			else if (field.FieldType == typeof(Transform[]))
				field.SetValue(script, Enumerable.Range(0, 9).Select(i => Host.Make("DeerPos" + i).transform).ToArray());
			else if (field.FieldType == typeof(Slider)) field.SetValue(script, Slider(field.Name));
			else if (field.FieldType == typeof(Text)) field.SetValue(script, Host.Add<Text>(Host.Make(field.Name)));
			else if (field.FieldType == typeof(NavMeshAgent)) field.SetValue(script, script.GetComponent<NavMeshAgent>());
		}
		if (script.GetType().GetField("DeerPos")?.GetValue(script) is Transform[] points)
			for (int i = 0; i < points.Length; i++) points[i].position = new Vector3(200 + 50 * i, 0, 0);
	}

	/// <summary>An animal with every clip, a walking agent and a trigger collider, the player that far away.</summary>
	protected static Component Animal(System.Type type, float distance)
	{
		GameObject animal = Host.Make(type.Name);
		Clips(animal, AllClips);
		Host.Add<NavMeshAgent>(animal);
		Host.Add<Collider>(animal).isTrigger = true;
		Player.transform.position = new Vector3(0, 0, distance);
		Component script = animal.AddComponent(type);
		Wire(script);
		return script;
	}

	protected static T Animal<T>(float distance) where T : Component => (T)Animal(typeof(T), distance);

	/// <summary>The player's health bar on "red", its attackers and other parts wired.</summary>
	protected static T Red<T>() where T : Component, new() => Host.Add<T>(Host.Make("red"), Wire);

	/// <summary>A script's GameObject field, by its name in any case where only one spelling exists.</summary>
	protected static GameObject Part(Component script, string field) =>
		(GameObject)(script.GetType().GetField(field) ?? script.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)).GetValue(script);

	/// <summary>Hides parts that a scene starts without, so that a test sees them appear.</summary>
	protected static void Hide(Component script, params string[] fields)
	{
		foreach (string field in fields) Part(script, field).SetActive(false);
	}

	/// <summary>The player lands an attack inside the animal's trigger.</summary>
	protected static void Hit(Component animal, string attack)
	{
		Host.Trigger(animal.gameObject, PlayerCollider);
		Player.GetComponent<Animation>().Play(attack);
		Host.Frame();
		Player.GetComponent<Animation>().Stop();
	}
}
