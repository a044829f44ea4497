/*
 * Runs an elephant that fights the player object Source. Each attackNail clip seen while the
 * player is inside the trigger costs 25 of its 100 health. Within 8 units the elephant faces
 * Source and tusks, taking 20 from StaticVariables.mHealth at most once per 5 seconds.
 * OnTriggerStay re-arms the hit flag every 3 seconds while the player stays inside. The fourth hit
 * sets DeathTrue, counts the kill and destroys the object 5 seconds later, while Normalizing
 * restores normal time, cameras and controls after Source's attack clip length.
 */
using UnityEngine;
using System.Collections;

public class ElephantBehavior1 : MonoBehaviour {
	
	public GameObject Source;
	public GameObject SideCamera, MainCamera, Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	private bool isDeerDeath, DeathTrue;
	private AudioListenerScript mAudioScript;
	private bool waitingHealth = true,oneTimeAttack = true;
	int Health = 100;
	
	void Start () {
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		mAudioScript.playMusic(13);

	}
	
	
	void Update () {
		float dist = Vector3.Distance(Source.transform.position, gameObject.transform.position);
		
		if (Source.GetComponent<Animation>().IsPlaying("attackNail")) {
			// A dead elephant takes no more hits, so its death runs once.
			if (isDeerDeath && DeathTrue == false) {
				isDeerDeath = false;
				// Four hits take 100 to 0 (75, 50, 25, 0), so the fourth meets Health <= 0 and
				// death starts there.
				Health = Health - 25;
				if (Health <= 0) {
					DeathTrue = true;
					gameObject.GetComponent<Animation>().Play("death");
					InitializeDeath();
				}
			}
		}
		
		if (dist < 8) {
			iTween.LookTo(gameObject, Source.transform.position, 2);
			// The elephant keeps turning toward a nearby player after death; only the tusk attack
			// is stopped by DeathTrue.
			if(DeathTrue == false){
				gameObject.GetComponent<Animation>().Play("TuskComboAttack");
			}
			
		}
		
		if (gameObject.GetComponent<Animation>().IsPlaying("TuskComboAttack")) {
			if (waitingHealth == true) {
				Invoke("WaitForTrue", 5);
				waitingHealth = false;
				StaticVariables.mHealth -= 20;
				
			}
		}
		
	}
	
	void WaitForTrue() { 
		waitingHealth = true;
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
		
		if (other.GetComponent<Collider>().tag == "Player" && DeathTrue == false) {
			gameObject.GetComponent<Animation>().Play("idle");
			isDeerDeath = false;
		}
	}
	
	
	
	void InitializeDeath() {
		Handheld.Vibrate ();
		StaticVariables.NoofAnimalsDied++;
		mAudioScript.playMusic(12);
		gameObject.GetComponent<Animation>().Play("death");
		
		print(gameObject.GetComponent<Animation>().IsPlaying("death"));
		
		StartCoroutine(	Normalizing());
		
		Destroy(gameObject, 5 );
	}
	
	IEnumerator Normalizing() {
		
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Bars.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");
	}
}
