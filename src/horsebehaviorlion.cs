/*
 * Runs the same flight and catch for a horse hunted by a lion Source. Update keeps the horse
 * running to random DeerPos points while the lion is 8 to 20 units away, and halts it beyond 20. A
 * Player trigger starts death1. A catch within 6 units plays Lion_Attack_Start at one-tenth speed,
 * freezes time behind the complete panel, adds 7 to the health_level preference and respawns the
 * horse after a 5-second wait. Releasing skip restores time and shows the eat controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class horsebehaviorlion : MonoBehaviour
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
	/// Index into DeerPos from Random.Range(0, 9), so DeerPos needs at least 9 entries.
	/// </summary>
	int i;
	public int intslider;

	//All controlllers
	cyvozarunonlyjoy joyStick;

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

		// Replaces any inspector value with the scene object named Slider and turns off input on
		// it.
		slidermain = GameObject.Find("Slider").GetComponent<Slider>();
		slidermain.interactable = false;
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();

		joyStick = GameObject.Find("JoyStick").GetComponent<cyvozarunonlyjoy>();
		zebraslider.SetActive(false);
		zebralifebar.SetActive(false);

	}
	void Update()
	{
		/****************************Checking Life Health***********************************/
		int healthLevel = PlayerPrefs.GetInt("health_level");
		// gotoif is raised only when Lion_Attack_Start plays during a catch and is cleared here,
		// so the bar drops by 0.07 at most once per attack.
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


		// The run band starts at 8 units here. Between 6 and 8 the horse neither starts a new run
		// nor can be caught.
		if (distance < 20 && distance > 8)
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

		// oneIndex is set only by the arrival check below, so each trip gets one destination.
		if (isDeerRun && oneIndex)
		{
			oneIndex = false;
			i = UnityEngine.Random.Range(0, 9);
			GetComponent<Animation>().Play("horse_trot");
			iTween.LookTo(gameObject, DeerPos[i].position, 0);
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = DeerPos[i].position;
			isDeerRun = false;
		}

		if (Source.GetComponent<Animation>().IsPlaying("Lion_Attack_Start") && isDeerDeath)
		{
			isDeerDeath = false;
			gotoif = true;
		}
		if (!isNavMesh)
		{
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


		// isNavMesh pauses the arrival check, and isDeerDeath lets the next lion attack count in
		// Update.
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
		int level = PlayerPrefs.GetInt("health_level");

		float distance = Vector3.Distance(Source.transform.position, this.gameObject.transform.position);
		// Farther than 6 units the else branch clears both flags and the horse keeps running.
		if (distance <= 6)
		{
			StaticVariables.runvoice = 1;
			// At 0.1 the scaled wait below lasts ten times the clip length in real time, e.g. a
			// 1.5-second clip takes 15 seconds.
			Time.timeScale = 0.1f;

			AttackButton.SetActive(false);
			SideCamera.SetActive(true);
			Controls.SetActive(false);
			runnbut.SetActive(false);
			skip.SetActive(true);
			this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			this.gameObject.GetComponent<Animation>().Play("death");
			Source.GetComponent<Animation>().Play("Lion_Attack_Start");
			this.gameObject.GetComponent<Collider>().enabled = false;
			this.gameObject.GetComponent<Collider>().isTrigger = false;

			yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
			CompletePanel.SetActive(true);
			ConsoliAds.Instance.ShowInterstitial(3);
			// With time stopped, the 5-second wait below does not advance until timeScale is
			// raised again, as SkipUpClickListener does.
			Time.timeScale = 0f;
			skip.SetActive(false);
			this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			// Adds 7 before the eat window, using the value read when the coroutine began. If skip
			// already stored L+7 during the attack, this writes L+7 again.
			level = level + 7;
			PlayerPrefs.SetInt("health_level", level);
			if (!eatbtn.activeSelf)
			{
				// Skip sets intslider to 1 and shows the eat controls itself, so they are shown
				// here only without a skip.
				if (intslider == 0)
				{
					eatbtn.SetActive(true);
					eatbar.SetActive(true);
				}
			}
			// runvoice stays 1 from the start of the catch until the attack clip has ended.
			StaticVariables.runvoice = 0;
			yield return new WaitForSeconds(5);
			eatbtn.SetActive(false);
			eatbar.SetActive(false);
			intslider = 0;
			Source.GetComponent<Animation>().Play("Lion_Idle");
			AttackButton.SetActive(true);
			SideCamera.SetActive(false);
			Controls.SetActive(true);
			runnbut.SetActive(true);

			StartCoroutine(Normalizing());

			i = UnityEngine.Random.Range(0, 9);

			this.gameObject.GetComponent<Collider>().enabled = true;
			this.gameObject.GetComponent<Collider>().isTrigger = true;

			// The agent is still disabled during this move, and enabling it afterwards starts
			// navigation from the new DeerPos point.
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

	}
	void SkipUpClickListener(GameObject sender)
	{
		int level = PlayerPrefs.GetInt("health_level");
		skip.SetActive(false);
		// Skip is only visible during the attack, so this cuts the slow motion short and lets
		// death1's remaining wait run at normal speed.
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);


		SideCamera.SetActive(false);
		AttackButton.SetActive(true);
		Source.GetComponent<Animation>().Play("Lion_Idle");
		eatbtn.SetActive(true);
		eatbar.SetActive(true);
		intslider = 1;

		skip.SetActive(false);
		level = level + 7;
		PlayerPrefs.SetInt("health_level", level);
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
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale = 1f;

		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("Lion_Idle");
	}


}
