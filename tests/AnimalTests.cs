/*
 * Drives the game's animal behaviours through the engine host and checks how they answer the
 * player: prey flees, idles and is caught for a saved reward, predators bite and fall after a set
 * number of hits, and fighters introduce themselves, bite and lose health according to the
 * player's saved level. Every test starts from Scene(), adds an animal, advances frames or
 * seconds, moves the player or plays attack clips, then checks animations, active parts,
 * Time.timeScale, PlayerPrefs and StaticVariables. Theories run one body over several behaviour
 * classes and read fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class AnimalTests : EngineTest
{
	/// <summary>
	/// Reads the public DeerPos array by name, so one helper serves every prey and fighter type,
	/// and returns the smallest distance to any of those points. For a type without that field,
	/// GetField returns null and GetValue then throws.
	/// </summary>
	static float NearestPoint(Component animal) =>
		((Transform[])animal.GetType().GetField("DeerPos").GetValue(animal)).Min(p => Vector3.Distance(p.position, animal.transform.position));

	[Theory]
	[InlineData(typeof(DeerBahaviour), "health_level1", 5, 0.3f)]
	[InlineData(typeof(horseBehaviour), "health_level1", 7, 0.3f)]
	[InlineData(typeof(deerbehaviorlion), "health_level", 5, 0.1f)]
	[InlineData(typeof(horsebehaviorlion), "health_level", 7, 0.1f)]
	public void PreyFleesIdlesAndIsCaughtForAReward(Type type, string level, int reward, float slowMotion)
	{
		Scene();
		Component prey = Animal(type, 10);
		NavMeshAgent agent = prey.GetComponent<NavMeshAgent>();
		Host.Run(2);
		Assert.True(Part(prey, "zebralifebar").activeSelf && Part(prey, "zebraslider").activeSelf);
		// Checks that the flee destination's x is a multiple of 50: x = 150 gives 0 + 200 = 200
		// and passes, while x = 160 gives 210 and fails.
		Assert.Equal(200f, agent.destination.x % 50 + 200, 3);
		Host.Run(10);
		Assert.True(prey.transform.position.x > 0.3f);

		// Moving the player 30 units off on z should end the flee: both bars hide, the idle clip
		// plays and the agent stands still.
		Player.transform.position = prey.transform.position + new Vector3(0, 0, 30);
		Host.Run(2);
		Assert.False(Part(prey, "zebralifebar").activeSelf || Part(prey, "zebraslider").activeSelf);
		Assert.True(prey.GetComponent<Animation>().IsPlaying("idle"));
		Assert.Equal(Vector3.zero, agent.velocity);

		Hide(prey, "SideCamera", "skip", "CompletePanel");
		Player.transform.position = prey.transform.position + new Vector3(0, 0, 4);
		Host.Trigger(prey.gameObject, PlayerCollider);
		// The catch slows the game to the row's factor: 0.3 for DeerBahaviour and horseBehaviour,
		// and 0.1 for deerbehaviorlion and horsebehaviorlion.
		Assert.Equal(slowMotion, Time.timeScale);
		Assert.True(Part(prey, "SideCamera").activeSelf && Part(prey, "skip").activeSelf);
		Assert.False(Part(prey, "Controls").activeSelf || Part(prey, "AttackButton").activeSelf);
		Assert.False(prey.GetComponent<Collider>().enabled || agent.enabled);
		// Waits 1/slowMotion + 0.1 seconds, about 3.43 for 0.3 and 10.1 for 0.1, so both rows
		// cover just over one second of slowed game time before the complete panel is checked.
		Host.RunFor(1 / slowMotion + 0.1f);
		Assert.True(Part(prey, "CompletePanel").activeSelf);
		Assert.Equal(new[] { 3 }, ConsoliAds.Instance.Interstitials);
		Assert.True(Part(prey, "eatbtn").activeSelf && Part(prey, "eatbar").activeSelf);
		Assert.False(Part(prey, "skip").activeSelf);

		// The kill leaves the game slowed, so the scale is put back by hand before the 5.1-second
		// wait.
		Time.timeScale = 1;
		Host.RunFor(5.1f);
		Assert.Equal(reward, PlayerPrefs.GetInt(level));
		Assert.False(Part(prey, "eatbtn").activeSelf);
		Assert.True(prey.GetComponent<Collider>().enabled && agent.enabled);
		Assert.InRange(NearestPoint(prey), 0, 1);
	}

	[Theory]
	[InlineData(typeof(DeerBahaviour))]
	[InlineData(typeof(horseBehaviour))]
	[InlineData(typeof(deerbehaviorlion))]
	[InlineData(typeof(horsebehaviorlion))]
	public void PreyTouchedFromAfarKeepsFleeing(Type type)
	{
		Scene();
		Component prey = Animal(type, 10);
		// At this speed the stub agent's step exceeds any nearby distance, so it snaps onto its
		// destination in one frame, and each frame's x shows the latest destination chosen.
		prey.GetComponent<NavMeshAgent>().speed = 100000;
		Host.Frame();
		Host.Trigger(prey.gameObject, PlayerCollider);
		Assert.Equal(1f, Time.timeScale);
		var spots = new HashSet<float>();
		for (int i = 0; i < 12; i++)
		{
			Player.transform.position = prey.transform.position + new Vector3(0, 0, 10);
			Host.Frame();
			spots.Add(prey.transform.position.x);
		}
		// More than two distinct x values over 12 frames means the prey kept picking new
		// destinations, and the set drops repeats.
		Assert.True(spots.Count > 2);
	}

	[Theory]
	[InlineData(typeof(DeerBahaviour), "health_level1", 5)]
	[InlineData(typeof(horseBehaviour), "health_level1", 7)]
	[InlineData(typeof(deerbehaviorlion), "health_level", 5)]
	[InlineData(typeof(horsebehaviorlion), "health_level", 7)]
	public void SkipEndsTheKillSceneEarlyWithTheEatWindowAndReward(Type type, string level, int reward)
	{
		Scene();
		Component prey = Animal(type, 4);
		Host.Frame();
		Host.Trigger(prey.gameObject, PlayerCollider);
		GameObject skip = Part(prey, "skip");
		Part(prey, "MainCamera").SetActive(false);
		// deerbehaviorlion is skipped by calling its listener directly, while the other classes
		// react to the host releasing the skip object.
		if (prey is deerbehaviorlion lionDeer)
			lionDeer.SkipUpClickListener();
		else
			Host.Release(skip);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(skip.activeSelf || Part(prey, "SideCamera").activeSelf);
		Assert.True(Part(prey, "MainCamera").activeSelf && Part(prey, "Controls").activeSelf && Part(prey, "AttackButton").activeSelf);
		Assert.True(Part(prey, "eatbtn").activeSelf && Part(prey, "eatbar").activeSelf);
		Assert.Equal(reward, PlayerPrefs.GetInt(level));
	}

	[Fact]
	public void CheetahChasesBitesAndFallsAfterTenHits()
	{
		Scene();
		Red<HealthBarManager>();
		CheetahBehaviour cheetah = Animal<CheetahBehaviour>(30);
		Hide(cheetah, "SideCamera", "Skip");
		Animation clips = cheetah.GetComponent<Animation>();
		Host.Frame();
		Assert.True(clips.IsPlaying("run"));
		Assert.Equal(cheetah.EnemyHuntPos.position, cheetah.GetComponent<NavMeshAgent>().destination);

		Player.transform.position = cheetah.transform.position + new Vector3(0, 0, 4);
		Host.Frame();
		Assert.True(clips.IsPlaying("attack"));
		Assert.Contains("CrocodileAttackClip", Host.Played);
		// One bite takes 15 from the player's 100 and sets the health slider to 0.5, and the same
		// 85 a second later shows there was no second bite within that time.
		Assert.Equal(85f, StaticVariables.mHealth);
		Assert.Equal(0.5f, GameObject.Find("Slider").GetComponent<Slider>().value);
		Host.RunFor(1f);
		Assert.Equal(85f, StaticVariables.mHealth);

		// Nine hits shrink the Red bar to 0.01 without a kill, and only the tenth raises the death
		// count.
		for (int i = 0; i < 9; i++) Hit(cheetah, "attackNail");
		Assert.Equal(0.01f, cheetah.Red.transform.localScale.x, 4);
		Assert.Equal(0, StaticVariables.NoofAnimalsDied);
		Hit(cheetah, "attackNail");
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(cheetah.SideCamera.activeSelf && cheetah.Skip.activeSelf);
		Assert.False(cheetah.MainCamera.activeSelf || cheetah.Controls.activeSelf);
		Assert.True(clips.IsPlaying("death"));
		Assert.Equal(1, Host.Vibrations);
		Host.RunFor(2.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(cheetah.MainCamera.activeSelf && cheetah.Controls.activeSelf && cheetah.AttackButton.activeSelf);
		Assert.False(cheetah.Skip.activeSelf);
		Host.RunFor(4f);
		// Uses the engine-style ==, which is true once the object is destroyed even though the
		// test still holds the reference.
		Assert.True(cheetah == null);
	}

	[Fact]
	public void CrocodileSwimsBitesAndFallsAfterTwoHits()
	{
		Scene();
		Red<HealthBarManager>();
		CrocodileBehaviour crocodile = Animal<CrocodileBehaviour>(60);
		Animation clips = crocodile.GetComponent<Animation>();
		Host.Frame();
		Assert.True(clips.IsPlaying("swim"));
		Player.transform.position = new Vector3(0, 0, 30);
		Host.Frame();
		Assert.Equal(crocodile.EnemyHuntPos.position, crocodile.GetComponent<NavMeshAgent>().destination);

		Player.transform.position = crocodile.transform.position + new Vector3(0, 0, 8);
		Host.Frame();
		Assert.True(clips.IsPlaying("biteHigh"));
		Assert.Equal(90f, StaticVariables.mHealth);

		Hide(crocodile, "MainCamera", "Bars");
		Hit(crocodile, "attackNail");
		Assert.Equal(0.5f, crocodile.Red.transform.localScale.x);
		Hit(crocodile, "attackNail");
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Assert.True(clips.IsPlaying("death"));
		Assert.Contains("DeathClip", Host.Played);
		Host.RunFor(1.1f);
		Assert.True(crocodile.MainCamera.activeSelf && crocodile.Bars.activeSelf);
		Host.RunFor(1f);
		Assert.True(crocodile == null);
	}

	[Theory]
	[InlineData(typeof(ElephantBehavior), 10f, 4f)]
	[InlineData(typeof(ElephantBehavior1), 20f, 5f)]
	public void ElephantTusksThePlayerAndFallsAfterFourHits(Type type, float damage, float removedAfter)
	{
		Scene();
		Component elephant = Animal(type, 5);
		Animation clips = elephant.GetComponent<Animation>();
		Host.Frame();
		Assert.True(clips.IsPlaying("TuskComboAttack"));
		Assert.Equal(100f - damage, StaticVariables.mHealth);
		// There is no second attack within 4.9 seconds but there is one by 5.1, so the tusk attack
		// repeats about every 5 seconds.
		Host.RunFor(4.9f);
		Assert.Equal(100f - damage, StaticVariables.mHealth);
		Host.RunFor(0.2f);
		Assert.Equal(100f - 2 * damage, StaticVariables.mHealth);

		Player.transform.position = new Vector3(0, 0, 20);
		Host.Trigger(elephant.gameObject, PlayerCollider, "Exit");
		Assert.True(clips.IsPlaying("idle"));
		Hide(elephant, "MainCamera", "Controls");
		Player.transform.position = new Vector3(0, 0, 5);
		for (int i = 0; i < 4; i++) Hit(elephant, "attackNail");
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Assert.True(clips.IsPlaying("death"));
		Hit(elephant, "attackNail");
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Host.RunFor(1.1f);
		Assert.True(Part(elephant, "MainCamera").activeSelf && Part(elephant, "Controls").activeSelf);
		// With removedAfter 4, the body still exists 1.1 + 2.8 = 3.9 seconds after the kill and is
		// gone at 4.1.
		Host.RunFor(removedAfter - 1.2f);
		Assert.False(elephant == null);
		Host.RunFor(0.2f);
		Assert.True(elephant == null);
	}

	[Fact]
	public void ElephantSpillsBloodAndTheSecondKindTrumpetsAndReArmsHits()
	{
		Scene();
		ElephantBehavior elephant = Animal<ElephantBehavior>(20);
		Host.Frame();
		for (int i = 0; i < 4; i++) Hit(elephant, "attackNail");
		// Instantiate names the copy after its source plus "(Clone)", and Find sees only active,
		// undestroyed objects, so null 2.1 seconds later means the blood was removed or hidden.
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Host.RunFor(2.1f);
		Assert.Null(GameObject.Find("Blood(Clone)"));

		Host.Reset();
		StaticVariables.resetValues();
		Scene();
		ElephantBehavior1 second = Animal<ElephantBehavior1>(20);
		Host.Frame();
		Assert.Contains("ElephantClip", Host.Played);
		// Three rounds of a staying trigger, a player attack clip and 3.1 seconds leave the death
		// count at 0 until the hit that follows.
		for (int i = 0; i < 3; i++)
		{
			Host.Trigger(second.gameObject, PlayerCollider, "Stay");
			Player.GetComponent<Animation>().Play("attackNail");
			Host.RunFor(3.1f);
		}
		Assert.Equal(0, StaticVariables.NoofAnimalsDied);
		Hit(second, "attackNail");
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Assert.Contains("DeathClip", Host.Played);
	}

	/// <summary>How each fighting animal reads the player's level, and what it plays.</summary>
	record Fighter(string Pref, int Threshold, string Attack, float LowDrop, int Reward, string Far, string Walk, string Bite, string BiteSound, float IntroTime, bool TigerLevel);

	static readonly Dictionary<Type, Fighter> Fighters = new Dictionary<Type, Fighter>
	{
		[typeof(ElephantMovement)] = new Fighter("health_level", 120, "Lion_Attack_Start", .07f, 12, "idle", "walk", "attack", "elephentRoar", 2, false),
		[typeof(wolfMoment)] = new Fighter("health_level", 110, "Lion_Attack_Start", .07f, 10, "lopp Sleep", "Walk", "Attack", "wolfClip", 2, false),
		[typeof(enemybehaviour)] = new Fighter("health_level", 130, "Lion_Attack_Start", .04f, 15, "idle", "walk2", "attackNail", null, 2, false),
		[typeof(tigerElephentMoment)] = new Fighter("health_level1", 120, "Take 001", .07f, 12, "idle", "walk", "attack", "elephentRoar", 5, true),
		[typeof(tigerWolfMoment)] = new Fighter("health_level1", 110, "Take 001", .07f, 10, "lopp Sleep", "Walk", "Attack", "wolfClip", 5, true),
		[typeof(enemybehaviour1)] = new Fighter("health_level1", 130, "Take 001", .04f, 15, "Lion_Idle", "Lion_Walk", "Lion_Attack_Start", null, 5, true),
	};

	/// <summary>
	/// Reads the public field named slider by reflection, since these theories know the animal only
	/// as a Component.
	/// </summary>
	static Slider Bar(Component fighter) => (Slider)fighter.GetType().GetField("slider").GetValue(fighter);

	[Theory]
	[InlineData(typeof(ElephantMovement))]
	[InlineData(typeof(wolfMoment))]
	[InlineData(typeof(enemybehaviour))]
	[InlineData(typeof(tigerElephentMoment))]
	[InlineData(typeof(tigerWolfMoment))]
	[InlineData(typeof(enemybehaviour1))]
	public void FighterSleepsWalksIntroducesItselfAndBites(Type type)
	{
		Fighter fighter = Fighters[type];
		Scene();
		if (fighter.TigerLevel) Red<HealthBarManagerTiger>(); else Red<HealthBarManager>();
		Component animal = Animal(type, 50);
		Animation clips = animal.GetComponent<Animation>();
		Host.Frame();
		Assert.True(clips.IsPlaying(fighter.Far));
		Assert.False(Part(animal, "zebraslider").activeSelf);

		// At z = 32 the introduction takes the controls away and shows the lion camera, and the
		// controls come back after IntroTime plus 0.1 seconds.
		Player.transform.position = new Vector3(0, 0, 32);
		Host.Frame();
		Assert.False(Part(animal, "controls").activeSelf || Part(animal, "attackbtn").activeSelf);
		Assert.True(Part(animal, "lioncamera").activeSelf);
		Host.RunFor(fighter.IntroTime + 0.1f);
		Assert.True(Part(animal, "controls").activeSelf && Part(animal, "walkbtn").activeSelf);

		Player.transform.position = new Vector3(0, 0, 15);
		Host.Frame();
		Assert.True(clips.IsPlaying(fighter.Walk));
		Assert.True(Part(animal, "zebraslider").activeSelf);
		Assert.Equal(((Transform)type.GetField("EnemyHuntPos").GetValue(animal)).position, animal.GetComponent<NavMeshAgent>().destination);

		Player.transform.position = animal.transform.position + new Vector3(0, 0, 5);
		Host.Played.Clear();
		Host.Frame();
		Assert.True(clips.IsPlaying(fighter.Bite));
		if (fighter.BiteSound != null) Assert.Contains(fighter.BiteSound, Host.Played);
		Assert.True(GameObject.Find("Slider").GetComponent<Slider>().value < 1f);
	}

	[Theory]
	[InlineData(typeof(ElephantMovement), 1, .2f)]
	[InlineData(typeof(ElephantMovement), 0, .1f)]
	[InlineData(typeof(ElephantMovement), -1, .07f)]
	[InlineData(typeof(wolfMoment), 1, .2f)]
	[InlineData(typeof(wolfMoment), 0, .1f)]
	[InlineData(typeof(wolfMoment), -1, .07f)]
	[InlineData(typeof(enemybehaviour), 1, .2f)]
	[InlineData(typeof(enemybehaviour), 0, .1f)]
	[InlineData(typeof(enemybehaviour), -1, .04f)]
	[InlineData(typeof(tigerElephentMoment), 1, .2f)]
	[InlineData(typeof(tigerElephentMoment), 0, .1f)]
	[InlineData(typeof(tigerElephentMoment), -1, .07f)]
	[InlineData(typeof(tigerWolfMoment), 1, .2f)]
	[InlineData(typeof(tigerWolfMoment), 0, .1f)]
	[InlineData(typeof(tigerWolfMoment), -1, .07f)]
	[InlineData(typeof(enemybehaviour1), 1, .2f)]
	[InlineData(typeof(enemybehaviour1), 0, .1f)]
	[InlineData(typeof(enemybehaviour1), -1, .04f)]
	public void FighterLosesMoreToAStrongerPlayer(Type type, int aboveThreshold, float drop)
	{
		Fighter fighter = Fighters[type];
		Scene();
		PlayerPrefs.SetInt(fighter.Pref, fighter.Threshold + aboveThreshold);
		Component animal = Animal(type, 50);
		Host.Frame();
		Hit(animal, fighter.Attack);
		Host.Frame();
		// For ElephantMovement, levels 121, 120 and 119 give 0.74 - 0.2 = 0.54, then 0.64 and
		// 0.67, and the five extra frames show the bar does not refill.
		Assert.Equal(0.74f - drop, Bar(animal).value, 4);
		Host.Run(5);
		Assert.Equal(0.74f - drop, Bar(animal).value, 4);
	}

	[Theory]
	[InlineData(typeof(ElephantMovement))]
	[InlineData(typeof(wolfMoment))]
	[InlineData(typeof(enemybehaviour))]
	[InlineData(typeof(tigerElephentMoment))]
	[InlineData(typeof(tigerWolfMoment))]
	public void FighterDiesSlowlyThenOffersItsBodyAndRespawns(Type type)
	{
		Fighter fighter = Fighters[type];
		Scene();
		PlayerPrefs.SetInt(fighter.Pref, fighter.Threshold + 1);
		Component animal = Animal(type, 50);
		Host.Frame();
		Hide(animal, "SideCamera", "CompletePanel");
		// A bar at 0.1 and a 0.2 drop at one above threshold make this hit fatal, and the stub
		// slider clamps the result at its minimum of 0.
		Bar(animal).value = 0.1f;
		Player.transform.position = new Vector3(0, 0, 15);
		Hit(animal, fighter.Attack);
		Host.Frame();
		Assert.False(animal.GetComponent<NavMeshAgent>().enabled || animal.GetComponent<Animation>().IsPlaying(fighter.Walk));
		// The reward is added to the saved level, so for ElephantMovement 121 + 12 = 133.
		Assert.Equal(fighter.Threshold + 1 + fighter.Reward, PlayerPrefs.GetInt(fighter.Pref));
		Assert.Equal(0.08f, Time.timeScale);
		Assert.Equal(1, StaticVariables.hidethings);
		Assert.True(Part(animal, "SideCamera").activeSelf);
		Assert.Contains("DeathClip", Host.Played);
		Host.RunFor(12.6f, 0.05f);
		Assert.True(Part(animal, "CompletePanel").activeSelf);
		Assert.Equal(new[] { 3 }, ConsoliAds.Instance.Interstitials);
		Assert.True(Part(animal, "eatbtn").activeSelf && Part(animal, "eatbar").activeSelf);

		Time.timeScale = 1;
		Host.RunFor(9.1f);
		Assert.False(Part(animal, "eatbtn").activeSelf);
		Assert.Equal(0, StaticVariables.hidethings);
		Assert.Equal(0.74f, Bar(animal).value);
		Assert.InRange(NearestPoint(animal), 0, 1);
		Assert.True(animal.GetComponent<Collider>().enabled && animal.GetComponent<NavMeshAgent>().enabled && Part(animal, "Red").activeSelf);
		Assert.Equal(0f, animal.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void RivalLionRunsOffToRespawnInsteadOfDying()
	{
		Scene();
		// 131 is the threshold 130 + 1, so a 0.2 drop from 0.1 finishes the lion. The 146 below is
		// 131 plus its reward of 15, after which the bar is back to 0.74 at a DeerPos spot and
		// time stays unslowed.
		PlayerPrefs.SetInt("health_level1", 131);
		enemybehaviour1 lion = Animal<enemybehaviour1>(50);
		Host.Frame();
		lion.slider.value = 0.1f;
		Hit(lion, "Take 001");
		Host.Frame();
		Assert.Equal(146, PlayerPrefs.GetInt("health_level1"));
		Assert.Equal(0.74f, lion.slider.value);
		Assert.InRange(NearestPoint(lion), 0, 1);
		Assert.Equal(1f, Time.timeScale);
	}
}
