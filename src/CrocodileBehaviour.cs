/*
 * Moves this enemy toward EnemyHuntPos while Source is within 50 units, bites when within 10 and
 * loses health to Source's "attackNail" animation. Player trigger events arm isDeerDeath, which
 * Update spends on one 50-point hit shown by scaling Red. Invoke re-arms the bite, attack and
 * damage flags after 4 or 5 seconds. At zero health InitializeDeath runs once and Normalizing
 * restores cameras and controls.
 */
using UnityEngine;
using System.Collections;

public class CrocodileBehaviour : MonoBehaviour
{
	public Transform DeerHunt;
	public Transform EnemyHuntPos;
	public GameObject Source;
	public GameObject Red;
	public GameObject Black;
	public GameObject SideCamera;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	private float Health=100;
	private bool isDeerDeath=false;
	private bool isDeerRun=false;
	private bool DeathTrue=false,oneTimeAttack=true;
	private AudioListenerScript mAudioScript;

	private bool isBite=true;
	private bool oneDeath=true;
	private bool waitingHealth=true;

	void Start () {
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
	}
	void BiteAgain(){
		isBite=true;
	}
	void Update (){
		
		float distance=Vector3.Distance(Source.transform.position,this.gameObject.transform.position);
		if(distance<50){
			isDeerRun=true;
		}else{
			isDeerRun=false;
		}
		if(distance<=10 && isBite){
			isBite=false;
			mAudioScript.playMusic(1);
			if(!DeathTrue){
			this.gameObject.GetComponent<Animation>().Play("biteHigh");
			}
			// isBite returns after 4 seconds, so bites start at most every 4 seconds.
			Invoke("BiteAgain",4);
		}
		// Between 10 and 50 units no animation is started here, so whatever last played continues.
		if(distance>10 && distance>50){
			this.gameObject.GetComponent<Animation>().Play("swim");
		}
		if(isDeerRun){
		

			this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination=EnemyHuntPos.position;

		}
		// Each arming costs 50 health: 100 leaves 50 and a half-width bar, then 0 scales Red to
		// zero width and starts death.
		if(Source.GetComponent<Animation>().IsPlaying("attackNail") && isDeerDeath){
			isDeerDeath=false;
			Health=Health-50;
			float barScale=Health/100;
			if(barScale<0){
				Red.SetActive(false);
			}
			Red.transform.localScale=new Vector3(barScale,1,1);
			// A hit holds off the next bite; where no bite has re-armed it yet, it re-arms here.
			if(isBite){
				Invoke("BiteAgain",4);
			}
			isBite=false;

			if(Health<=0){
				isBite=false;
				DeathTrue=true;
				Health=0;

				if(oneDeath){
					oneDeath=false;
					this.gameObject.GetComponent<Animation>().Play("death");
					InitializeDeath();
				}
			}
		}
		// waitingHealth limits player damage to 10 of StaticVariables.mHealth per 5 seconds while
		// biteHigh plays, e.g. 100 to 90, then HealthManager is sent to the object named "red".
		if(this.gameObject.GetComponent<Animation>().IsPlaying("biteHigh") && waitingHealth){
			Invoke("WaitForTrue",5);
			waitingHealth=false;
			StaticVariables.mHealth=StaticVariables.mHealth-10;
			GameObject.Find("red").GetComponent<HealthBarManager>().SendMessage("HealthManager");
		} 

	}
	void WaitForTrue(){
		waitingHealth=true;
	}
	void OnTriggerEnter(Collider other){

		if(other.GetComponent<Collider>().tag=="Player"){
			isDeerDeath=true;
		}
	}
	void OnTriggerStay(Collider other){

		// Staying in the trigger re-arms isDeerDeath every 5 seconds, so a player who stays can
		// land another hit.
		if(other.GetComponent<Collider>().tag=="Player" && oneTimeAttack){

			oneTimeAttack=false;
			isDeerDeath=true;
			Invoke("AgainAttack",5);
		}
	}
	void AgainAttack(){
		oneTimeAttack=true;
	}
	void OnTriggerExit(Collider other){

		if(other.GetComponent<Collider>().tag=="Player"){
			isDeerDeath=false;
			this.gameObject.GetComponent<Animation>().Play("swim");
		}
	}
	void InitializeDeath ()
	{
		Handheld.Vibrate();

		this.gameObject.GetComponent<Animation>().Stop("biteHigh");
		mAudioScript.playMusic(12);
		StaticVariables.isDeathAppear=true;

		Source.GetComponent<Animation> ().Play ("attackNail");
		StaticVariables.NoofAnimalsDied++;
		this.gameObject.GetComponent<Animation>().Play("death");
		StartCoroutine(Normalizing());        
		Destroy(this.gameObject,2);
		StaticVariables.CrocodileHealth= false;



	}

	IEnumerator Normalizing()
	{
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
		StaticVariables.isDeathAppear = false;

		Time.timeScale = 1;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Bars.SetActive(true);

		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");

	}




}
