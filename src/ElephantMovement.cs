/*
 * Drives an elephant that the player object Source hunts, by distance to Source. Within 20 it
 * chases to EnemyHuntPos and shows its life bar, from 10 to 30 it walks toward Source, and within
 * 10 it bites. On entering the 30 to 35 band, fight plays an intro of Source howling and the
 * elephant looking around. A Lion_Attack_Start seen while the player is in the trigger queues one
 * hit in gotoif. Update turns that hit into slider damage that depends on the saved health_level,
 * and an emptied slider runs death, which ends the fight, opens an eat window and respawns the
 * elephant.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ElephantMovement : MonoBehaviour {
	
	public Transform[] DeerPos;
	public Transform EnemyHuntPos;
	public GameObject Source , Red, Black , zebraslider;
	public GameObject CompletePanel;
	public GameObject SideCamera, MainCamera, Controls;
	public GameObject AttackButton;
	public GameObject lioncamera,wolfcamera;
	private bool isDeerDeath;
	private bool isDeerRun, DeathTrue,nowalk;
	public bool gotoif,stp;
	public GameObject elephentlifebar;
	public Slider slider;
	private AudioListenerScript mAudioScript;
	public GameObject eatbtn,attackbtn,walkbtn;
	public GameObject controls;
	public GameObject eatbar;
	public GameObject lowenergy;
	bool oneTimeAttack = true,isBite =true,oneDeath = true,waitingHealth = true,noidle = true;
	float Health=0.741129f;
	public bool stopper = true;
	void Start () {
		lioncamera.SetActive(false);
		wolfcamera.SetActive (false);
		lowenergy.SetActive(false);
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		slider = GameObject.Find("Slider_elephentbar").GetComponent<Slider>();
		slider.interactable = false;
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		zebraslider.SetActive(false);
		elephentlifebar.SetActive (false);
	}
	
	void BiteAgain(){
		isBite = true;		
	}
	void Update () {
		
		// PlayerPrefs.GetInt gives 0 for a missing key, so a fresh save counts as level 0.
		int healthLevel = PlayerPrefs.GetInt ("health_level");
		
		// gotoif is one pending hit. A higher level removes 0.2 per hit, an equal level 0.1, a
		// lower level 0.07; from the 0.74 respawn value that takes 4, 8 or 11 hits (0.74 - 4 × 0.2
		// = -0.06).
		if (healthLevel > StaticVariables.health_level_elephent && gotoif == true) 
		{
			slider.value = slider.value - 0.2f;
			Health = Health - 0.2f;
			gotoif = false;
			if(slider.value <= 0f)
			{

				
				zebraslider.SetActive(false);
				Red.SetActive(false);
				// Each kill raises the saved level by 12, which can move later fights into the 0.2
				// band.
				healthLevel = healthLevel +12;
				PlayerPrefs.SetInt ("health_level" , healthLevel);
				gameObject.GetComponent<Animation> ().Play ("death");
				InitializeDeath ();
				
			}			
		}
		else if(healthLevel == StaticVariables.health_level_elephent && gotoif == true)
		{
			slider.value = slider.value - 0.1f;
			Health = Health - 0.1f;
			gotoif = false;
			if(slider.value <= 0f)
			{

				
				zebraslider.SetActive(false);
				Red.SetActive(false);
				healthLevel = healthLevel +12;
				PlayerPrefs.SetInt ("health_level" , healthLevel);
				gameObject.GetComponent<Animation> ().Play ("death");
				InitializeDeath ();
				
			}
		}
		else if(healthLevel < StaticVariables.health_level_elephent && gotoif == true)
		{
			slider.value = slider.value - 0.07f;
			Health = Health - 0.07f;
			gotoif = false;
			if(slider.value <= 0f)
			{

				
				zebraslider.SetActive(false);
				Red.SetActive(false);
				healthLevel = healthLevel +12;
				PlayerPrefs.SetInt ("health_level" , healthLevel);
				gameObject.GetComponent<Animation> ().Play ("death");
				InitializeDeath ();
				
			}
		}
		
		float dist = Vector3.Distance(Source.transform.position, gameObject.transform.position);

		if (healthLevel < StaticVariables.health_level_elephent && dist < 20) {

			lowenergy.SetActive(true);
		} 
		else {
			lowenergy.SetActive(false);
		}

		if (dist < 20) {
			isDeerRun = true;
			zebraslider.SetActive(true);
			elephentlifebar.SetActive(true);
		}
		// Past 36 units the agent stops by taking its own position as destination, and clearing
		// stp lets the 30 to 35 intro play again on the next approach.
		if (dist > 36) {
			stp = false;
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = gameObject.transform.position;
			gameObject.GetComponent<Animation>().Play("idle");
			zebraslider.SetActive(false);
			elephentlifebar.SetActive(false);
			isDeerRun = false;
		}
		
		// A dead elephant (stopper false) neither walks here nor below.
		if (dist > 10 && dist <= 30 && stopper == true) {
			gameObject.GetComponent<Animation>().Play("walk");
			isDeerRun = true;
			transform.LookAt(Source.transform);
		}
		
		if (dist > 30 && dist < 35 && stp ==false) {
			stp = true;
			StartCoroutine(fight());
		}
		
		// isBite allows one bite per 4 seconds, restored by the BiteAgain Invoke.
		if(dist <= 10 && isBite == true && stopper == true)
		{
			isBite = false;
			nowalk = true;
			if (!DeathTrue) {
				gameObject.GetComponent<Animation>().Play ("attack");
				mAudioScript.playMusic(121);
			}
			Invoke("BiteAgain",4f);
			
		}
		
		if(dist > 10 && dist > 20 && noidle == true)
		{
			
			noidle = false;
			
		}
		// isDeerRun is set within 30 units and cleared only past 36, so the agent keeps heading to
		// EnemyHuntPos between those distances until the elephant dies.
		if (isDeerRun == true && stopper == true) {
			
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.transform.position;
			
			noidle = false;
		}
		
		// isDeerDeath marks the player inside the trigger. Clearing it on the first frame of the
		// clip keeps the rest of that clip from queuing more hits until OnTriggerStay re-arms it 3
		// seconds later.
		if (Source.GetComponent<Animation>().IsPlaying("Lion_Attack_Start")) {
			if (isDeerDeath) {
				isDeerDeath = false;
				gotoif = true;
				isBite = false;
			}
		}

		if (gameObject.GetComponent<Animation>().IsPlaying("attack")) {
			if (waitingHealth == true) {
				Invoke("WaitForTrue", 3);
				waitingHealth = false;
				// The player's bar is lowered through HealthBarManager.HealthManager at most once
				// every 3 seconds while the bite clip plays.
				GameObject.Find("red").GetComponent<HealthBarManager>().SendMessage ("HealthManager");
			}
		}
	}
	
	void WaitForTrue() { 
		waitingHealth = true;
	}
	
	/// <summary>
	/// Takes the player's controls away while Source howls and then the elephant looks around, each
	/// camera shown for the length of its clip, and then gives the controls back.
	/// </summary>
	IEnumerator fight() {
		walkbtn.SetActive(false);
		attackbtn.SetActive(false);
		controls.SetActive(false);
		lioncamera.SetActive (true);
		Source.GetComponent<Animation>().Play("Lion_Howl");
		mAudioScript.playMusic(111);
		yield return new WaitForSeconds(Source.GetComponent<Animation> () ["Lion_Howl"].length);
		wolfcamera.SetActive(true);
		lioncamera.SetActive (false);
		this.gameObject.GetComponent<Animation> ().Play ("idleLookAround");
		mAudioScript.playMusic(121);
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation> () ["idleLookAround"].length);
		wolfcamera.SetActive (false);
		controls.SetActive (true);
		walkbtn.SetActive(true);
		attackbtn.SetActive(true);

	}
	void OnTriggerEnter(Collider other) {
		if (other.GetComponent<Collider>().tag == "Player") {
			isDeerDeath = true;
		}
	}

	void OnTriggerStay(Collider other) {
		
		if (other.GetComponent<Collider>().tag == "Player" && oneTimeAttack) {
			oneTimeAttack = false;
			isDeerDeath = true;
			Invoke("AgainAttack",3);
		}
	}
	
	void AgainAttack(){
		oneTimeAttack = true;
	}
	
	void OnTriggerExit(Collider other) {
		
		if (other.GetComponent<Collider>().tag == "Player"  && DeathTrue == false) {
			isDeerDeath = false;
		}
	}
	
	void InitializeDeath() {
		Handheld.Vibrate ();
		mAudioScript.playMusic(12);
		
		StartCoroutine (death ());
		StaticVariables.CrocodileHealth = false;
	}
	
	IEnumerator Normalizing() {
	

		StaticVariables.isDeathAppear = false;

		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");
	}
	
	
	/// <summary>
	/// Time runs at 0.08 while the death clip plays; WaitForSeconds counts scaled time, so the wait
	/// lasts the clip's length in game time.
	/// </summary>
	IEnumerator death() {
		StaticVariables.hidethings = 1;
		stopper = false;
		controls.transform.position = new Vector3 (-9f,-11.5f,2.337217f);
		SideCamera.SetActive(true);
		Time.timeScale = 0.08f;
		// The collider is off so the carcass takes no hits until it respawns, the agent so it stays put.
		gameObject.GetComponent<Collider>().enabled = false;
		gameObject.GetComponent<Collider>().isTrigger = false;
		gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		yield return new WaitForSeconds(gameObject.GetComponent<Animation> () ["death"].length);
		CompletePanel.SetActive(true);
		ConsoliAds.Instance.ShowInterstitial(3);
		Time.timeScale = 0f;
		controls.transform.position = new Vector3 (-2.25f,-11.5f,2.337217f);
		// The int overload of Random.Range leaves out its upper bound, so i runs from 0 to 8 and
		// DeerPos needs at least 9 entries.
		int i = UnityEngine.Random.Range (0, 9);
		Time.timeScale = 1.0f ;
		gameObject.GetComponent<Animation> ().Stop ();
		SideCamera.SetActive (false);
		gameObject.transform.rotation = Quaternion.Euler(new Vector3 (0f, 0f, 90f));
		eatbtn.SetActive (true);
		eatbar.SetActive(true);
		// The eat window lasts 9 seconds, then the elephant respawns upright at DeerPos[i], moved
		// before its agent is back on, with the bar reset to 0.74 and its red fill shown.
		yield return new WaitForSeconds (9f);
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		StaticVariables.hidethings = 0;
		stopper = true;
		gameObject.GetComponent<Collider>().enabled = true;
		gameObject.GetComponent<Collider>().isTrigger = true;
		transform.position = new Vector3 (DeerPos[i].position.x, DeerPos[i].position.y, DeerPos[i].position.z );
		gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled =true ;
		gameObject.transform.rotation = Quaternion.Euler(new Vector3 (0f, 0f, 0f));
		slider.value = 0.74f;
		Red.SetActive(true);
	}
	
	
	IEnumerator deathControl() {
		yield return new WaitForSeconds(gameObject.GetComponent<Animation>()["Death"].length);
		Time.timeScale = 0.08f;
		gameObject.GetComponent<Animation>().Stop("death");
		yield return new WaitForSeconds(2);
		Time.timeScale = 1;
		gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled =true ;
	}
}
