/*
 * Drives an enemy wolf that the lion in Source hunts, choosing each frame from the distance
 * between them whether the wolf sleeps, plays a one-time wake-up cutscene, walks toward
 * EnemyHuntPos or bites. A Player-tagged trigger contact sets isDeerDeath, and when Source then
 * plays Lion_Attack_Start, gotoif is raised so the next Update takes one hit off the slider. The
 * stored health_level sets the size of that hit. When the slider reaches zero, InitializeDeath
 * starts the death coroutine, which slows time, opens a five-second eat window and respawns the
 * wolf at a random DeerPos with its health reset. The stopper flag is shared by these steps and
 * keeps a dead wolf from walking or biting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class wolfMoment : MonoBehaviour {
	public Transform EnemyHuntPos;
	public Transform[] DeerPos;
	public GameObject Source,Red,Black,zebraslider,SideCamera,MainCamera,Controls,AttackButton,CompletePanel;
	private bool isDeerDeath=false;
	private bool isDeerRun=false;
	private bool justonce=false;
	private bool DeathTrue=false;
	private bool  nowalk=false;
	public bool gotoif=false;
	public GameObject elephentlifebar;
	public Slider slider;
	private AudioListenerScript mAudioScript;
	public GameObject eatbtn;
	public bool stp=false;
	public GameObject attackbtn, walkbtn;
	public GameObject controls;
	public GameObject eatbar;
	public GameObject lowenergy;
	public GameObject lioncamera,wolfcamera;
	private bool isBite=true;
	private bool oneDeath=true;
	private bool noidle=true;
	private float Health=0.741129f;
	void  Start (){
		lioncamera.SetActive (false);
		wolfcamera.SetActive (false);
		
		lowenergy.SetActive (false);

		
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		slider=GameObject.Find("Slider_wolfbar").GetComponent<Slider>();
		slider.interactable = false;
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		zebraslider.SetActive(false);
		elephentlifebar.SetActive (false);
	}
	
	void BiteAgain(){
		isBite=true;
	}
	public bool stopper = true;
	void  Update (){
		// Read fresh every frame, so a change written below on death affects the next wolf's hit
		// size at once.
		int healthLevel=PlayerPrefs.GetInt("health_level");
		
		// A higher level than the wolf's threshold means bigger hits: 0.2, 0.1 or 0.07 per hit.
		// Starting from 0.74, that is 0.74, 0.54, 0.34, 0.14, then below zero, so four hits at
		// 0.2, eight at 0.1 and eleven at 0.07. gotoif is cleared so each raised flag costs
		// exactly one hit.
		if(healthLevel>StaticVariables.health_level_wolf &&gotoif == true)
		{
			slider.value=slider.value-0.2f;
			Health=Health-0.2f;
			gotoif=false;
			if(slider.value <= 0)
			{
				zebraslider.SetActive(false);
				Red.SetActive(false);
				// Each kill adds 10 to the saved level, which can move the player into a larger
				// hit band for later wolves.
				healthLevel=healthLevel+10;
				
				PlayerPrefs.SetInt("health_level",healthLevel);
				GetComponent<Animation>().Play("Death");
				InitializeDeath();
			}
		}
		else  if(healthLevel==StaticVariables.health_level_wolf &&gotoif == true)
		{
			slider.value=slider.value-0.1f;
			Health=Health-0.1f;
			gotoif=false;
			if(slider.value <= 0)
			{
				zebraslider.SetActive(false);
				Red.SetActive(false);
				healthLevel=healthLevel+10;
				
				PlayerPrefs.SetInt("health_level",healthLevel);
				GetComponent<Animation>().Play("Death");
				InitializeDeath();
			}
		}
		else  if(healthLevel<StaticVariables.health_level_wolf && gotoif == true)
		{
			slider.value=slider.value - 0.07f;
			Health=Health-0.07f;
			gotoif=false;
			if(slider.value <= 0)
			{
				zebraslider.SetActive(false);
				Red.SetActive(false);
				healthLevel=healthLevel+10;
				
				PlayerPrefs.SetInt("health_level",healthLevel);
				GetComponent<Animation>().Play("Death");
				InitializeDeath();
			}
		}
		float dis=Vector3.Distance(Source.transform.position,gameObject.transform.position);
		// justonce is only set in the walk band, so the warning needs the wolf to have been woken
		// and closed to within 20.
		if(healthLevel<StaticVariables.health_level_wolf &&dis<20.0f && justonce==true){
			lowenergy.SetActive(true);}
		else{
			lowenergy.SetActive (false);
		}
		// isDeerRun latches here and is only cleared in the sleep band beyond 36, so the chase
		// continues between 20 and 36.
		if (dis < 20) {
			isDeerRun = true;
			zebraslider.SetActive(true);
			elephentlifebar.SetActive (true);
		}
		
		// Distance bands: beyond 36 it sleeps, 30 to 35 it plays the wake-up sequence once, 10 to
		// 30 it walks, 10 or less it bites. Between 35 and 36 none of these change. A dead wolf
		// (stopper false) neither walks nor bites.
		if(dis>36){
			justonce=false;
			this.stp=false;
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = gameObject.transform.position;
			gameObject.GetComponent<Animation>().Play("lopp Sleep");
			zebraslider.SetActive(false);
			elephentlifebar.SetActive (false);
			isDeerRun=false;
		}
		if(dis>10  && dis<=30 && stopper){
			justonce=true;
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
			gameObject.GetComponent<Animation>().Play("Walk");
		}
		if(dis > 30  && dis < 35 && !stp) {
			stp=true;
			StartCoroutine(fight());
		}
		// isBite stays false until BiteAgain runs four seconds later, so the wolf bites at most
		// once every four seconds. nowalk stays set, which stops the chase step below from
		// replacing Attack with Walk.
		if(dis <= 10 && isBite && stopper){
			isBite=false;
			nowalk=true;
			if(!DeathTrue ){transform.LookAt(Source.transform);
				
				gameObject.GetComponent<Animation>().Play("Attack");
				
				mAudioScript.playMusic(131);
				/// for sounds on Bite
			}
			Invoke("BiteAgain",4f);					
		}
		if(dis > 10 && dis > 20 && noidle){
			noidle=false;	
		}
		if(isDeerRun && stopper){
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
			if(nowalk==false){
				gameObject.GetComponent<Animation>().Play("Walk");}
			noidle=false;
		}
		
		// The trigger flag and the lion's attack animation are both needed for a hit, and clearing
		// isDeerDeath makes one overlap count once.
		if(Source.GetComponent<Animation>().IsPlaying("Lion_Attack_Start") && isDeerDeath == true){
			isDeerDeath=false;
			gotoif=true;
			isBite=false;
			
		}
		// waitingHealth limits the HealthManagerWolf message to once per three seconds while
		// Attack plays, with WaitForTrue re-arming it.
		if(gameObject.GetComponent<Animation>().IsPlaying("Attack") && waitingHealth==true)
		{
			Invoke("WaitForTrue",3f);
			waitingHealth=false;
			GameObject.Find("red").GetComponent<HealthBarManager>().SendMessage("HealthManagerWolf");
		}
	}
	bool waitingHealth=true;
	
	/// <summary>
	/// Shows the cutscene with player input hidden: the lion camera during the howl, then the wolf
	/// camera while it stands up, with each wait lasting as long as its clip. stp is reset beyond
	/// 36, so the cutscene plays again if the lion leaves and comes back.
	/// </summary>
	IEnumerator fight(){
		walkbtn.SetActive(false);
		attackbtn.SetActive(false);
		controls.SetActive (false);
		lioncamera.SetActive (true);
		Source.GetComponent<Animation>().Play("Lion_Howl");
		mAudioScript.playMusic(111); 
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Howl"].length);
		wolfcamera.SetActive (true);
		lioncamera.SetActive (false);
		this.gameObject.GetComponent<Animation>().Play("Stund Up");
		mAudioScript.playMusic(131); 
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["Stund Up"].length);
		this.gameObject.GetComponent<Animation>().Play("Fight Idle");
		wolfcamera.SetActive (false);
		controls.SetActive (true);
		walkbtn.SetActive(true);
		attackbtn.SetActive(true);
	}
	void WaitForTrue()
	{
		waitingHealth=true;
	}
	void OnTriggerEnter(Collider other){
		if(other.GetComponent<Collider>().tag == "Player"){
			isDeerDeath=true;
		}
	}
	bool oneTimeAttack=true;
	
	/// <summary>
	/// While contact lasts, this re-arms isDeerDeath at most every three seconds through
	/// AgainAttack, so staying in contact allows repeated hits.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(other.GetComponent<Collider>().tag == "Player"){
			if(oneTimeAttack){  ///i have done one time attack false value so that i can send one time message to health
				oneTimeAttack=false;
				isDeerDeath=true;
				
				Invoke("AgainAttack",3);
				
				
			}
			
		}
	}
	
	void AgainAttack(){
		oneTimeAttack=true;
	}
	
	void OnTriggerExit(Collider other){
		if(other.GetComponent<Collider>().tag == "Player" && DeathTrue==false){
			isDeerDeath=false;
		}
		
	}
	
	void InitializeDeath(){
		
		Handheld.Vibrate ();
		mAudioScript.playMusic(12);  //this is for 12 death sound
		StartCoroutine(death());
		// Clears a shared flag that other scripts read through StaticVariables.
		StaticVariables.CrocodileHealth = false;
		
	}
	/// <summary>
	/// Waits for the lion's attack clip, then restores normal time, the main camera, the controls
	/// and the lion's idle.
	/// </summary>
	IEnumerator Normalizing() {
		
		StaticVariables.isDeathAppear=false;
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale = 1;
		SideCamera.SetActive(false);
		
		MainCamera.SetActive(true);
		
		
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("Lion_Idle");
	}
	IEnumerator death() {
		
		StaticVariables.hidethings = 1;
		stopper = false;
		// WaitForSeconds counts scaled time, so the Death clip and the wait below stretch
		// together. At 0.08 a one-second clip takes about 12.5 real seconds.
		Time.timeScale = 0.08f;
		
		controls.transform.position = new Vector3(-9f,-11.5f, 2.337217f);
		
		
		SideCamera.SetActive(true);
		
		// The collider is off so that trigger hits and bites cannot land on the dead wolf, and the
		// agent is off so the body stays put. Both return after the eat window.
		GetComponent<Collider>().enabled = false;
		GetComponent<Collider>().isTrigger = false;
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		
		yield return new WaitForSeconds(GetComponent<Animation>()["Death"].length);
		CompletePanel.SetActive (true);
		ConsoliAds.Instance.ShowInterstitial (3);
		Time.timeScale = 0;
		
		
		
		
		
		
		controls.transform.position = new Vector3(-2.25f,-11.5f, 2.337217f);
		GetComponent<Animation>().Play("lopp Sleep");
		// The integer overload excludes the upper bound, giving 0 to 8, so DeerPos needs at least
		// nine entries.
		int i=Random.Range(0,9);
		Time.timeScale = 1;
		SideCamera.SetActive(false);
		eatbar.SetActive(true);
		eatbtn.SetActive(true);
		// The eat window runs at normal time because timeScale was set back to 1 above.
		yield return new WaitForSeconds(5);
		
		eatbtn.SetActive(false);
		eatbar.SetActive(false);
		StaticVariables.hidethings = 0;
		stopper = true;
		GetComponent<Collider>().enabled = true;
		GetComponent<Collider>().isTrigger = true;
		
		
		
		// Moved before its agent is back on, so the agent starts from the new spot.
		transform.position = new Vector3(DeerPos[i].position.x, DeerPos[i].position.y, DeerPos[i].position.z);
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		// Health, the slider and the red bar go back to their starting state so the next wolf takes
		// the same number of hits.
		Red.SetActive(true);
		Health=0.741129f;
		slider.value=0.74f;
	}
	
	/// <summary>
	/// Waits out the Death clip, runs two seconds of slow motion, then restores normal time and the
	/// agent.
	/// </summary>
	IEnumerator deathControl(){
		yield return new WaitForSeconds(GetComponent<Animation>()["Death"].length);
		Time.timeScale = 0.08f;
		gameObject.GetComponent<Animation>().Stop("death");
		yield return new WaitForSeconds(2);
		Time.timeScale = 1;
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
		
	}
}
