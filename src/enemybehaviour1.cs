/*
 * Runs a rival that works like enemybehaviour but uses lion clips and the PlayerPrefs key
 * "health_level1". Its health bar message goes to HealthBarManagerTiger as "HealthManagerLion". A
 * player hit counts while Source plays "Take 001". When the bar empties, Update resets the rival
 * on the spot: it plays "Lion_Run", turns the agent on, moves to a random DeerPos and refills the
 * bar, without the death coroutine. Between 10 and 30, and while chasing, it walks without
 * checking stopper. The fight intro waits a fixed 4 s before the rival howls.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.UI;

public class enemybehaviour1 : MonoBehaviour {

	public Transform EnemyHuntPos;
	public Transform[] DeerPos;
	public GameObject Source;
	public GameObject lioncamera;
	public GameObject wolfcamera;
	public GameObject Red;
	public GameObject Black;
	public GameObject zebraslider;

	public GameObject CompletePanel;
	public GameObject SideCamera;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;

	private bool isDeerDeath;
	private bool isDeerRun;
	/// <summary>
	/// Set in the 10 to 30 band and cleared past 36; the low-energy warning needs it.
	/// </summary>
	private bool justonce;
	private bool DeathTrue;
	private bool nowalk;
	public bool gotoif;
	public bool stp;


	public GameObject elephentlifebar;
	public Slider slider;

	AudioListenerScript mAudioScript;
	public GameObject eatbtn;
	public GameObject attackbtn;
	public GameObject walkbtn;
	public GameObject controls;
	public GameObject eatbar;
	public GameObject lowenergy;

	bool oneTimeAttack = true;
	bool isBite = true;
	bool oneDeath = true;
	bool waitingHealth = true, noidle = true;
	/// <summary>
	/// Reset to this value, with the slider at .74, on every respawn.
	/// </summary>
	float Health = 0.741129f;
	public bool stopper = true;

	// Use this for initialization
	void Start () {
		lioncamera.SetActive (false);
		wolfcamera.SetActive (false);
		lowenergy.SetActive (false);
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		slider = GameObject.Find ("Slider_tiger").GetComponent<Slider>();
		slider.interactable = false;
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();
		zebraslider.SetActive (false);
		elephentlifebar.SetActive (false);
	
	

	}

	void BiteAgain(){
		isBite = true;
	}



	// Update is called once per frame
	void Update () {
		// Uses its own key, so this rival's level is separate from enemybehaviour's; a missing key
		// reads as 0.
		int healthLevel = PlayerPrefs.GetInt ("health_level1");

		// Damage steps are .2, .1 or .04 by level against the tiger level. For example, at equal
		// levels, eight hits take .74 below zero.
		if (healthLevel > StaticVariables.health_level_tiger && gotoif == true) {
			slider.value = slider.value - .2f;
			Health = Health - .2f;
			gotoif = false;
			if (slider.value <= 0) {
				zebraslider.SetActive (false);
				Red.SetActive (false);
				healthLevel = healthLevel + 15;
				PlayerPrefs.SetInt ("health_level1", healthLevel);
				// Indexes 0 to 8; DeerPos needs at least nine entries.
				int index = UnityEngine.Random.Range (0, 9);
				GetComponent<Animation>().Play("Lion_Run");
				// The agent is enabled before the position is set.
				GetComponent<NavMeshAgent>().enabled = true;
				transform.position = new Vector3 (DeerPos [index].position.x, DeerPos [index].position.y, DeerPos [index].position.z);
				Health = 0.741129f;
				slider.value = 0.74f;

			}

		} else if (healthLevel == StaticVariables.health_level_tiger && gotoif == true) {
			slider.value = slider.value - .1f;
			Health = Health - .1f;
			gotoif = false;
			if (slider.value <= 0) {
				zebraslider.SetActive (false);
				Red.SetActive (false);
				healthLevel = healthLevel + 15;
				PlayerPrefs.SetInt ("health_level1", healthLevel);
				int index = UnityEngine.Random.Range(0,9);
				GetComponent<Animation> ().Play ("Lion_Run");
				GetComponent<NavMeshAgent> ().enabled = true;
				transform.position = new Vector3 (DeerPos [index].position.x, DeerPos [index].position.y, DeerPos [index].position.z);
				Health = 0.741129f;
				slider.value = 0.74f;
			}
		} else if (healthLevel < StaticVariables.health_level_tiger && gotoif == true) {
			slider.value = slider.value - .04f;
			Health = Health - .04f;
			gotoif = false;
			if (slider.value <= 0) {
				zebraslider.SetActive (false);
				Red.SetActive (false);
				healthLevel = healthLevel + 15;
				PlayerPrefs.SetInt ("health_level1", healthLevel);
				int index = UnityEngine.Random.Range(0,9);
				GetComponent<Animation>().Play("Lion_Run");
				GetComponent<NavMeshAgent>().enabled = true;
				transform.position = new Vector3 (DeerPos [index].position.x, DeerPos [index].position.y, DeerPos [index].position.z);
				Health = 0.741129f;
				slider.value = 0.74f;
			}
		}else if (slider.value <= 0) {
		}





		float distance = Vector3.Distance (Source.transform.position, gameObject.transform.position);
		// Shows the warning only once the rival has come within the 10 to 30 band since it last
		// passed 36.
		if (healthLevel < StaticVariables.health_level_tiger && distance < 20 && justonce == true) {
			lowenergy.SetActive (true);
		} else {
			lowenergy.SetActive (false);
		}


		if (distance < 20) {
			isDeerRun = true;
			zebraslider.SetActive (true);
		}




		if (distance > 36) {
			stp = false;
			justonce = false;
			GetComponent<NavMeshAgent> ().destination = gameObject.transform.position;
			gameObject.GetComponent<Animation> ().Play ("Lion_Idle");
			zebraslider.SetActive (false);
			isDeerRun = false;
		} 

		// No stopper check here: the walk goes on whatever stopper holds.
		if (distance > 10 && distance <= 30) {
			justonce = true;
			GetComponent<NavMeshAgent>().destination = EnemyHuntPos.position;
			gameObject.GetComponent<Animation> ().Play ("Lion_Walk");

		} 
		if ((distance > 30 && distance < 35) && stp != true) {
			stp = true;
			StartCoroutine (fight ());
		} 

		// The rival's bite plays "Lion_Attack_Start", the same clip that the health-bar check
		// below watches for.
		if (distance <= 10 && isBite==true && stopper == true) {

			isBite = false;
			nowalk = true;
			if (DeathTrue == false) {
				transform.LookAt (Source.transform);
				gameObject.GetComponent<Animation> ().Play ("Lion_Attack_Start");
				mAudioScript.playMusic (786);
			
			}

			// Scaled-time Invoke re-arms biting after 4 s.
			Invoke("BiteAgain", 4.0f );

		}


		if (distance > 10 && distance > 20 && noidle == true){

			noidle = false;
		}

		// Runs after the distance bands and overrides their clip choice while chasing, unless a
		// bite has set nowalk.
		if (isDeerRun == true) {
			GetComponent<NavMeshAgent> ().destination = EnemyHuntPos.position;
			if (nowalk == false) {
				gameObject.GetComponent<Animation> ().Play ("Lion_Walk");
			}

			noidle = false;

		} 


		// Contact plus Source's "Take 001" clip turns a pending contact into one hit; clearing
		// isBite holds off a counter-bite.
		if (Source.GetComponent<Animation>().IsPlaying("Take 001") == true && isDeerDeath == true) {
			isDeerDeath = false;
			gotoif = true;

			isBite = false;
		}

		if (gameObject.GetComponent<Animation> ().IsPlaying ("Lion_Attack_Start") == true && waitingHealth == true) {
			Invoke ("WaitForTrue", 3f);
			waitingHealth = false;
			// At most once every 3 s, through waitingHealth and WaitForTrue.
			GameObject.Find ("red").GetComponent<HealthBarManagerTiger> ().SendMessage ("HealthManagerLion");
		}


	}

	/// <summary>
	/// The first wait is a fixed 4 s of scaled time, not a clip length; the second waits for the
	/// rival's howl clip.
	/// </summary>
	IEnumerator fight()
	{
		walkbtn.SetActive (false);
		attackbtn.SetActive (false);
		controls.SetActive (false);
		lioncamera.SetActive(true);

		Source.GetComponent<Animation>().Play("Take 001");
		mAudioScript.playMusic (111);
		yield return new WaitForSeconds (4f);
		wolfcamera.SetActive (true);
		lioncamera.SetActive (false);
		this.gameObject.GetComponent<Animation>().Play("Lion_Howl");
		mAudioScript.playMusic (111);

		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["Lion_Howl"].length);
		wolfcamera.SetActive (false);
		controls.SetActive (true);
		walkbtn.SetActive (true);
		attackbtn.SetActive (true);



	}

	void WaitForTrue(){
		waitingHealth = true;
	}
	void OnTriggerEnter(Collider other)
	{

		// Reads the tag from the entering object's collider.
		if (other.GetComponent<Collider>().tag == "Player")
		{
			isDeerDeath = true;

		}
	}
	void OnTriggerStay(Collider other)
	{

		if (other.GetComponent<Collider>().tag == "Player")
		{
			if (oneTimeAttack == true) {
				oneTimeAttack = false;
				isDeerDeath = true;
				// Stay-contact can register again after 3 s.
				Invoke ("AgainAttack", 3f);
			}
		}
	}
	void AgainAttack(){
		oneTimeAttack = true;
	}
	void OnTriggerExit(Collider other)
	{
		// Leaving contact drops a contact not yet turned into a hit.
		if (other.GetComponent<Collider>().tag == "Player" && DeathTrue == false)
		{
			
			isDeerDeath = false;


		}
	}

	/// <summary>
	/// Vibrates, plays cue 12, starts death and sets the shared CrocodileHealth flag to false.
	/// </summary>
	void InitializeDeath()
	{

		Handheld.Vibrate();
		mAudioScript.playMusic (12);
		StartCoroutine(death());
		StaticVariables.CrocodileHealth = false;

	}


	/// <summary>
	/// After Source's attack clip length, restores time scale, cameras, controls and Source's idle
	/// clip.
	/// </summary>
	IEnumerator Normalizing()
	{
		StaticVariables.isDeathAppear = false;
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale = 1;

		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive (true);
		Source.GetComponent<Animation>().Play("Lion_Idle");

	}




	/// <summary>
	/// Unlike the timed waits, the 1 s wait runs under .08 time scale, about 12.5 real seconds.
	/// </summary>
	IEnumerator death()
	{
		mAudioScript.stopWalkingSound ();
		Time.timeScale = .08f;
		controls.transform.position = new Vector3 (-9, -11.5f, 2.337217f);
		SideCamera.SetActive (true);
		this.gameObject.GetComponent<Collider>().enabled = false;
		this.gameObject.GetComponent<Collider>().isTrigger = false;
		yield return new WaitForSeconds(1f);
		CompletePanel.SetActive(true);
		ConsoliAds.Instance.ShowInterstitial (3);
		Time.timeScale = 0;

		eatbar.SetActive (true);
		eatbtn.SetActive (true);
		controls.transform.position = new Vector3 (-2.25f, -11.5f, 2.337217f);
		this.gameObject.GetComponent<Animation>().Stop ();
		// Chosen before the 6 s eat window and used afterwards for the respawn.
		int index = UnityEngine.Random.Range (0, 9);
		Time.timeScale = 1;
		SideCamera.SetActive (false);
		// Lies on its side during the eat window.
		this.gameObject.transform.rotation = Quaternion.Euler (0, 0, 90);
		yield return new WaitForSeconds (6f);
		eatbtn.SetActive (false);
		eatbar.SetActive (false);

		StaticVariables.hidethings = 0;
		stopper = true;
		this.gameObject.GetComponent<Collider> ().enabled = true;
		this.gameObject.GetComponent<Collider> ().isTrigger = true;

		// The agent is turned on before the rival is moved to the respawn point.
		this.gameObject.GetComponent<NavMeshAgent> ().enabled = true;
		this.gameObject.transform.position = new Vector3 (DeerPos[index].position.x, DeerPos[index].position.y, DeerPos[index].position.z);
		this.gameObject.transform.rotation = Quaternion.Euler (0, 0, 0);
		Health = 0.741129f;
		slider.value = 0.74f;
	}

	/// <summary>
	/// Waits for the die clip, slows time for 2 scaled seconds (25 real at .08), then turns the
	/// agent back on.
	/// </summary>
	IEnumerator deathControl()
	{
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["die"].length);
		Time.timeScale = 0.08f;
		this.gameObject.GetComponent<Animation>().Stop("die");
		yield return new WaitForSeconds(2.0f);
		Time.timeScale = 1;
		this.gameObject.GetComponent<NavMeshAgent>().enabled = true;

	}

}
