using UnityEngine;
using System.Collections;

/// <summary>
/// Elephant that counters the player's "attackNail" hits and tusk-attacks the player when close;
/// four 25-point hits take its 100 health to 0.
/// </summary>
public class ElephantBehavior : MonoBehaviour {
	
	public GameObject Source;
	public GameObject SideCamera, MainCamera, Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	private bool isDeerDeath;
	private bool waitingHealth = true;
	int Health = 100;

	void Start () {


	
	}
	

	void Update () {
		float dist = Vector3.Distance(Source.transform.position, gameObject.transform.position);

		// isDeerDeath is set on trigger entry and cleared on the first frame the attack plays, so
		// each entry counts as one hit. A dead elephant (Health 0) takes no more hits.
		if (Source.GetComponent<Animation>().IsPlaying("attackNail")) {
			if (isDeerDeath && Health > 0) {
				isDeerDeath = false;
				Health = Health - 25;
				if (Health <= 0) {
					Health = 0;
					gameObject.GetComponent<Animation>().Play("death");
					InitializeDeath();
				}
			}
		}

		// Only a living elephant turns on the player and tusks, so the death clip plays out.
		if (dist < 8 && Health > 0) {
			iTween.LookTo(gameObject, Source.transform.position, 2);
			gameObject.GetComponent<Animation>().Play("TuskComboAttack");
		}

		if (gameObject.GetComponent<Animation>().IsPlaying("TuskComboAttack")) {
			// waitingHealth limits player damage to 10 per 5 seconds, however long the tusk clip
			// keeps playing.
			if (waitingHealth == true) {
				Invoke("WaitForTrue", 5);
				waitingHealth = false;
				StaticVariables.mHealth -= 10;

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
	void OnTriggerExit(Collider other) {
		
		if (other.GetComponent<Collider>().tag == "Player" && Health > 0) {
			gameObject.GetComponent<Animation>().Play("idle");
			isDeerDeath = false;
		}
	}
	
	
	
	void InitializeDeath() {

		Handheld.Vibrate ();
		StaticVariables.NoofAnimalsDied++;
		GameObject blood = (GameObject)Instantiate(Resources.Load("Blood"), gameObject.transform.position, gameObject.transform.rotation);
		Destroy(blood, 2f);
		gameObject.GetComponent<Animation>().Play("death");

		StartCoroutine(	Normalizing());
		
		Destroy(gameObject, 4f);
	}

	IEnumerator Normalizing() {
		
		// WaitForSeconds uses scaled time, so this wait stretches if timeScale is below 1.
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Bars.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");
	}
}
