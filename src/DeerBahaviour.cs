/*
 * Keeps this deer fleeing between random DeerPos points while Source is 6 to 20 units away, and
 * idle beyond 20. A Player trigger starts death(), which at 6 units or less plays a slowed kill
 * scene on the side camera, shows the complete panel and eat controls, then respawns the deer. A
 * catch, through the coroutine or a Skip release, adds 5 to the saved "health_level1", which
 * Update compares with StaticVariables.health_level_horse before shrinking Red. Flags such as
 * isDeerDeath, gotoif, isNavMesh, oneIndex and intslider carry state between these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class DeerBahaviour : MonoBehaviour
{
	public  GameObject CompletePanel;
	public Transform[] DeerPos;
	public Transform DeerHunt;
	public Transform attackplace;
	public GameObject Source;
    public GameObject runbut;
	public GameObject Skip;
	public Slider slider;
	public Slider slidermain;
	private int i;
	public int intslider;
	private PlayerJoyStick joyStick;
	public GameObject SideCamera;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
    public GameObject Bars;
    int Score;
	/// <summary>
	/// Red's full x scale; each counted hit removes 0.07, e.g. 0.741129 to 0.671129.
	/// </summary>
	private float Health=0.741129f;
	private bool onecounter=true;
	
	public UnityEngine.AI.NavMeshAgent mNavMeshAgent;
	private bool  isDeerDeath=false;
	private bool  oneIndex=false;
	public bool waitingHealth=true;

    bool isNavMesh=false;
	public bool isDeerRun=false;
	private AudioListenerScript mAudioScript;

	public GameObject zebralifebar;
	public GameObject Red;
	public GameObject zebraslider;

	public GameObject eatbtn,eatbar;
	public bool gotoif=false,oneTimeAttack=true;
	public Slider slider2;
	private PlayerJoyStickMouse mouseJoyStick;

	void Start () {
		eatbtn.SetActive(false);
		eatbar.SetActive (false);
		if (Skip != null) {
			Skip.GetComponent<DialogButton> ().TouchDown_Click_Event += SkipClickListener;
			Skip.GetComponent<DialogButton> ().TouchUp_Click_Event += SkipUpClickListener;
		}
		AttackButton.SetActive(true);
		slidermain = GameObject.Find ("Slider").GetComponent<Slider>();
		slider.interactable = false;
		slidermain.interactable = false;
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		joyStick=GameObject.Find("JoyStick").GetComponent<PlayerJoyStick>();
		zebraslider.SetActive(false);
		zebralifebar.SetActive(false);
	}
	
	void Update (){
		int healthLevel=PlayerPrefs.GetInt("health_level1");
		// gotoif comes from an attack seen while isDeerDeath was set; damage applies only once the
		// saved level exceeds StaticVariables.health_level_horse, and the level is written back
		// unchanged.
		if(healthLevel>StaticVariables.health_level_horse && gotoif){
			Health=Health-0.07f;
			gotoif=false;
			this.gameObject.GetComponent<Animation>().Play("death");
			PlayerPrefs.SetInt("health_level1",healthLevel);
			InitializeDeath();
			if(zebralifebar.activeSelf){
				Red.GetComponent<RectTransform>().localScale=new Vector3(Health,0.71f,1);
			}
		}
		float distance=Vector3.Distance(Source.transform.position,this.gameObject.transform.position);
		// Under 6 units nothing here changes, and at exactly 20 neither branch runs.
		if(distance<20 && distance>6){
			isDeerRun=true;
			zebralifebar.SetActive(true);
			zebraslider.SetActive(true);
		}
		if(distance>20 ){
			isDeerRun=false;
			zebralifebar.SetActive(false);
			zebraslider.SetActive(false);
			this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination=this.gameObject.transform.position;
			this.gameObject.GetComponent<Animation>().Play("idle");
		}
		// oneIndex turns true only on arrival, so one flee point is drawn per arrival;
		// Random.Range(0,9) gives 0 to 8, so DeerPos needs nine entries.
		if(isDeerRun && oneIndex){
			oneIndex=false;
			i=Random.Range(0,9);
			this.gameObject.GetComponent<Animation>().Play("run");
			iTween.LookTo(this.gameObject,DeerPos[i].position,0);
			this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination=DeerPos[i].position;
			isDeerRun=false;
		}
		if(Source.GetComponent<Animation>().IsPlaying("attack") && isDeerDeath){
			isDeerDeath=false;
			gotoif=true;
		}
		// isNavMesh is true from a kill's trigger until respawn, which keeps the arrival check from
		// switching the kill scene to idle.
		if (!isNavMesh && !mNavMeshAgent.pathPending)
		{
			if (mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
			{
				// Arrival: within stoppingDistance and either no path left or no motion.
				if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f)
				{
					oneIndex=true;
					this.gameObject.GetComponent<Animation>().Play("idle");
				}
			}
		}

	}
	void WaitForTrue(){
		waitingHealth=true;
	}
	void OnTriggerEnter(Collider other){

		if(other.GetComponent<Collider>().tag=="Player"){

			isNavMesh=true;
			isDeerDeath=true;
			Debug.Log("collided");
			StartCoroutine(death());
		}
	}

	IEnumerator death(){
		int level=PlayerPrefs.GetInt("health_level1");
		float distance=Vector3.Distance(Source.transform.position,this.gameObject.transform.position);
		if (distance<=6) {  
			// At 0.3 the scaled wait below lasts about 3.3 times the attack clip in real seconds.
			Time.timeScale = 0.3f;	 
			AttackButton.SetActive(false);
			SideCamera.SetActive(true);

			Controls.SetActive(false);
			runbut.SetActive(false);

			Skip.SetActive(true);
			this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
			this.gameObject.GetComponent<Animation>().Play("death");
			Source.GetComponent<Animation>().Play("attack");
			// The collider stays off until respawn, so no trigger can restart death() during the
			// kill scene.
			this.gameObject.GetComponent<Collider>().enabled=false;
			this.gameObject.GetComponent<Collider>().isTrigger=false;
			yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
			CompletePanel.SetActive(true);
			ConsoliAds.Instance.ShowInterstitial(3);
			Time.timeScale=0f;
			Skip.SetActive(false);
			// intslider is 1 after Skip, which already showed the eat controls.
			if(!eatbtn.activeSelf && intslider==0){
			eatbtn.SetActive(true);
			eatbar.SetActive(true);
			}
			Controls.SetActive(true);
			this.gameObject.transform.rotation=Quaternion.Euler(0,0,0);

			SideCamera.SetActive(false);
			AttackButton.SetActive(true);
			runbut.SetActive(true);
			// Scaled time again: with timeScale at 0 this wait advances only once timeScale is
			// raised elsewhere.
			yield return new WaitForSeconds(5);
			eatbtn.SetActive(false);
			eatbar.SetActive(false);
			intslider=0;
			// Each catch adds 5 to the saved level, e.g. 10 to 15.
			level = level + 5;
			PlayerPrefs.SetInt("health_level1", level);
			Time.timeScale=1f;	 
			Source.GetComponent<Animation>().Play("idle");
			SideCamera.SetActive(false);
			StartCoroutine(Normalizing());
			i=Random.Range(0,9);
			this.gameObject.GetComponent<Collider>().enabled=true;
			this.gameObject.GetComponent<Collider>().isTrigger=true;
			// Respawn uses a random DeerPos index from 0 to 8, as the flee choice does.
			transform.position=new Vector3(DeerPos[i].position.x,DeerPos[i].position.y,DeerPos[i].position.z);
			this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
			isNavMesh=false;
			// The next deer starts with a full red bar.
			Health=0.741129f;

		}
		else{
			// Too far for a catch: the deer goes on fleeing, and no later attack counts as one.
			isNavMesh=false;
			isDeerDeath=false;
		}
	}


    void SkipClickListener(GameObject sender){
		 
		 mAudioScript.playButtonClickSound();
		
	}
    /// <summary>
    /// Ends the kill scene early: time, cameras and controls return, the eat controls show,
    /// intslider records that, and the level gains 5.
    /// </summary>
    void SkipUpClickListener(GameObject sender){
		int level=PlayerPrefs.GetInt("health_level1");
		Skip.SetActive(false);
		Time.timeScale = 1;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		eatbtn.SetActive(true);
		eatbar.SetActive(true);
		intslider=1;
		SideCamera.SetActive(false);
		AttackButton.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");
		runbut.SetActive(true);
		Skip.SetActive(false);
		StartCoroutine (Normalizing ());
		level=level+5;
		PlayerPrefs.SetInt("health_level1",level);

    }
    void InitializeDeath ()
	{
		Handheld.Vibrate();
	}
	/// <summary>
	/// Waits the attack clip's length in scaled time before restoring speed, cameras, controls and
	/// Source's idle.
	/// </summary>
	IEnumerator Normalizing()
	{
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);

		Time.timeScale = 1;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");

	}




}
