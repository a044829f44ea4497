/*
 * Runs a fleeing horse that the Source object hunts. Each frame Update checks the distance to
 * Source: between 6 and 20 units it sends the NavMeshAgent to a random DeerPos point, and beyond
 * 20 it halts. Once the agent has arrived, the next run is allowed. A Player trigger starts
 * death1. On a close catch, death1 plays the kill in slow motion, shows the complete panel and eat
 * controls, adds 7 to the health_level1 preference and respawns the horse. Releasing skip ends the
 * slow motion early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class horseBehaviour : MonoBehaviour
{
	public Transform[] DeerPos;
	public Transform DeerHunt;
	public Transform attackplace;
	public GameObject Source;
	public GameObject runnbut;
	public GameObject skip;
	public GameObject CompletePanel;
	public Slider slider;
	public Slider slidermain;
	/// <summary>
	/// Index into DeerPos from Random.Range(0, 9), so DeerPos needs at least 9 entries (indices 0
	/// to 8).
	/// </summary>
	int i;
	public int intslider;

	//All controlllers
	PlayerJoyStick joyStick;

	public GameObject SideCamera;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	int Score;



	public UnityEngine.AI.NavMeshAgent mNavMeshAgent;
	bool isDeerDeath;
	bool oneIndex;
	bool isNavMesh;
	public bool isDeerRun;
	AudioListenerScript mAudioScript;
	/*******************************Life Bars*********************************/
	public GameObject zebralifebar;
	public GameObject Red;
	public GameObject zebraslider;
	public GameObject eatbtn;
	public GameObject eatbar;
	/// <summary>
	/// Used as the x scale of the Red bar; each counted attack lowers it by 0.07, e.g. 0.741129 to
	/// 0.671129.
	/// </summary>
	float Health = 0.741129f;
	bool onecounter = true;
	public bool waitingHealth = true;
	public bool oneTimeAttack = true;
	public bool gotoif;
	PlayerJoyStickMouse mouseJoyStick;

	// Use this for initialization
	void Start()
	{



		eatbtn.SetActive(false);
		eatbar.SetActive(false);
		if (skip != null)
		{

			skip.GetComponent<DialogButton>().TouchDown_Click_Event += SkipClickListener;
			skip.GetComponent<DialogButton>().TouchUp_Click_Event += SkipUpClickListener;
		}
		AttackButton.SetActive(true);

		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();

		joyStick = GameObject.Find("JoyStick").GetComponent<PlayerJoyStick>();

		zebraslider.SetActive(false);
		zebralifebar.SetActive(false);
	}
	void Update()
	{
		/****************************Checking Life Health***********************************/
		int healthLevel = PlayerPrefs.GetInt("health_level");
		// This runs at most once per attack. gotoif is raised when Source plays attack during a
		// catch and lowered here, and the branch also needs the stored health_level to be above
		// the horse threshold.
		if (healthLevel > StaticVariables.health_level_horse && gotoif)
		{
			Health = Health - 0.07f;
			gotoif = false;
			GetComponent<Animation>().Play("death");
			PlayerPrefs.SetInt("health_level", healthLevel);
			InitializeDeath();
			if (zebralifebar.activeSelf)
			{
				Red.GetComponent<RectTransform>().localScale = new Vector3(Health, 0.71f, 1);

			}

		}


		float distance = Vector3.Distance(Source.transform.position, gameObject.transform.position);


		// Between 6 and 20 units the horse is flagged to run and its bars appear. At 6 or closer
		// nothing here changes, and at exactly 20 neither branch runs.
		if (distance < 20 && distance > 6)
		{
			isDeerRun = true;
			zebralifebar.SetActive(true);
			zebraslider.SetActive(true);
		}

		if (distance > 20)
		{
			isDeerRun = false;
			zebralifebar.SetActive(false);
			zebraslider.SetActive(false);
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = gameObject.transform.position;
			GetComponent<Animation>().Play("horse_looking_around");
		}

		// oneIndex starts false, so the first run waits until the arrival check below has seen the
		// agent stopped; after that it gives one destination per trip.
		if (isDeerRun && oneIndex)
		{
			oneIndex = false;
			i = UnityEngine.Random.Range(0, 9);
			GetComponent<Animation>().Play("horse_trot");
			iTween.LookTo(gameObject, DeerPos[i].position, 0);
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = DeerPos[i].position;
			isDeerRun = false;
		}

		if (Source.GetComponent<Animation>().IsPlaying("attack") && isDeerDeath)
		{
			isDeerDeath = false;
			gotoif = true;
		}
		if (!isNavMesh)
		{
			// Skipped while isNavMesh is set, from a Player trigger until death1 clears it.
			if (!mNavMeshAgent.pathPending && mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
			{
				if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f)
				{
					oneIndex = true;
					GetComponent<Animation>().Play("idle");

				}
			}
		}
	}
	void WaitForTrue()
	{
		waitingHealth = true;
	}
	void OnTriggerEnter(Collider other)
	{


		// Any collider tagged Player starts a catch attempt; isDeerDeath lets the next attack
		// animation count in Update.
		if (other.GetComponent<Collider>().tag == "Player")
		{
			isNavMesh = true;
			isDeerDeath = true;

			Debug.Log("collided");

			StartCoroutine(death1());

		}
	}



	IEnumerator death1()
	{
		joyStick.runUpactive(Source);
		mAudioScript.stopWalkingSound();
		int level = PlayerPrefs.GetInt("health_level1");

		float distance = Vector3.Distance(Source.transform.position, this.gameObject.transform.position);
		// A catch needs Source within 6 units when the trigger fires; otherwise the else branch
		// clears both flags.
		if (distance <= 6)
		{
			// WaitForSeconds below runs on scaled time, so at 0.3 a 1-second attack clip takes
			// about 3.3 real seconds.
			Time.timeScale = 0.3f;
			mAudioScript.stopWalkingSound();
			AttackButton.SetActive(false);
			SideCamera.SetActive(true);
			Controls.SetActive(false);
			runnbut.SetActive(false);
			skip.SetActive(true);
			this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			this.gameObject.GetComponent<Animation>().Play("death");
			Source.GetComponent<Animation>().Play("attack");
			// The collider stays off until respawn, so further triggers cannot restart death1
			// during the kill.
			this.gameObject.GetComponent<Collider>().enabled = false;
			this.gameObject.GetComponent<Collider>().isTrigger = false;

			yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
			CompletePanel.SetActive(true);
			ConsoliAds.Instance.ShowInterstitial(3);
			// With time stopped, the following 5-second wait does not advance until something such
			// as SkipUpClickListener sets timeScale above zero.
			Time.timeScale = 0f;
			skip.SetActive(false);
			Controls.SetActive(true);
			runnbut.SetActive(true);
			AttackButton.SetActive(true);
			if (!eatbtn.activeSelf)
			{
				// The eat controls appear here only if skip has not already shown them; skip sets
				// intslider to 1, and the reset below clears it for the next horse.
				if (intslider == 0)
				{
					eatbtn.SetActive(true);
					eatbar.SetActive(true);
				}
			}
			this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);

			SideCamera.SetActive(false);

			yield return new WaitForSeconds(5);
			eatbtn.SetActive(false);
			eatbar.SetActive(false);
			intslider = 0;
			// level was read when the coroutine began. If skip was pressed during the attack
			// (stored L+7), this writes the same L+7 again.
			level = level + 7;
			PlayerPrefs.SetInt("health_level1", level);
			Source.GetComponent<Animation>().Play("idle");
			StartCoroutine(Normalizing());

			i = UnityEngine.Random.Range(0, 9);

			this.gameObject.GetComponent<Collider>().enabled = true;
			this.gameObject.GetComponent<Collider>().isTrigger = true;

			// The agent is still disabled while the horse moves to the new DeerPos point, and
			// enabling it afterwards starts navigation from there.
			this.transform.position = new Vector3(DeerPos[i].position.x, DeerPos[i].position.y, DeerPos[i].position.z);
			this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;

			isNavMesh = false;
			// The next horse starts with a full red bar.
			Health = 0.741129f;
		}
		else
		{
			// Too far for a catch: the horse goes on fleeing, and no later attack counts as one.
			isNavMesh = false;
			isDeerDeath = false;
		}

	}

	void SkipClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void SkipUpClickListener(GameObject sender)
	{
		mAudioScript.stopWalkingSound();
		int level = PlayerPrefs.GetInt("health_level1");
		mAudioScript.stopWalkingSound();
		skip.SetActive(false);

		// Releasing skip restores normal time at once, so the rest of death1's waits run at full
		// speed.
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		eatbtn.SetActive(true);
		eatbar.SetActive(true);
		intslider = 1;
		SideCamera.SetActive(false);
		AttackButton.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");

		runnbut.SetActive(true);
		skip.SetActive(false);

		StartCoroutine(Normalizing());
		level = level + 7;
		PlayerPrefs.SetInt("health_level1", level);
	}

	IEnumerator LookAtEnemy(Transform target_transform)
	{

		yield return null;
	}
	void InitializeDeath()
	{
		Handheld.Vibrate();
	}
	IEnumerator Normalizing()
	{
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
		Time.timeScale = 1f;

		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");
	}


}
