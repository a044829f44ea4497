/*
 * Scores contact between a player-side collider and this object, by trigger or by physical
 * collision. Both paths add score to the shared StaticVariables.score, copy the total into the
 * scene's "Score" TextMesh and show "tag + score" in textdisplay until resetText blanks it. The
 * collision path also branches on this object's own tag to play a hit sound, spawn an effect from
 * Resources, turn its collider off or schedule removal. It counts only the first hit for the Car,
 * FuelTank, AeroPlane and animal tags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

/// <summary>
/// Collisionwithobjects gives added score when player collides with different objects using the collider and rigidbody component 
/// </summary>

public class Collisionwithobjects : MonoBehaviour {

	/// <summary>
	/// Points per counted hit; with tag "Car" and score 50, the label reads "Car + 50" and a total
	/// of 100 becomes 150.
	/// </summary>
	public int score;
	public string name;//gameobject name

	public GameObject textdisplay;

	private AudioSource hitSound;
	public AudioClip hitClip;
	/// <summary>
	/// The object that destroyObj removes: this one, so each prop hit goes after its own second.
	/// </summary>
	private GameObject objtoremove;

	private GameObject Blood;
	private GameObject wallhit;
	private GameObject steelhit;
	private GameObject fireworks;

	private GameObject particle;

	private bool doublecollision = true;

	void Start () {
		// Hidden until the first hit, after which it stays active and resetText only empties its
		// text.
		textdisplay.SetActive (false);

		if (hitClip != null) {
			// Without a clip no AudioSource is added and hitSound stays null, so later hits play
			// nothing.
			hitSound = gameObject.AddComponent<AudioSource>();
			hitSound.clip = hitClip;
		}
	}
	void destroyObj(){
		GameObject.Destroy (objtoremove);
	}

	void OnTriggerEnter(Collider other){

		if (other.GetComponent <Collider>().tag.Equals ("PlayerSide")) {

			if (StaticVariables.iseffects) {
			}
				textdisplay.GetComponent<TextMesh> ().text = transform.GetComponent<Collider>().tag + " + " + score.ToString ();
				StaticVariables.score = StaticVariables.score + score;	

				GameObject.Find ("Score").GetComponent<TextMesh> ().text = StaticVariables.score + string.Empty;
				textdisplay.SetActive (true);
				// Stopping earlier timers first lets only the latest hit's 1.5-second timer blank
				// the label.
				StopAllCoroutines ();
				StartCoroutine (resetText ());
				GameObject.Destroy (gameObject,1f);
		}
	
	}

	void OnCollisionEnter(Collision other){

		if (other.collider.tag.Equals ("PlayerSide")) {

			if (StaticVariables.iseffects && !StaticVariables.isGameOver && !StaticVariables.game_Pause && !transform.GetComponent <Collider>().tag.Equals("Deer") && !transform.GetComponent <Collider>().tag.Equals ("Dog") && !transform.GetComponent <Collider>().tag.Equals ("Sheep") && !transform.GetComponent <Collider>().tag.Equals ("Wolf") && !transform.GetComponent <Collider>().tag.Equals ("Hen") && !transform.GetComponent <Collider>().tag.Equals ("Horse")) {
				if (hitSound != null) {
					hitSound.Play();
				}
			}

			if (GetComponent<Collider> ().tag.Equals ("FuelTank") || GetComponent<Collider> ().tag.Equals ("Car") || GetComponent<Collider> ().tag.Equals ("AeroPlane")) {
				// Scored once, by the tagged-object check below; later bumps before it goes add nothing.
				if (!doublecollision) {
					return;
				}
				doublecollision = false;
				objtoremove = gameObject;
				// Invoke finds destroyObj by name, so renaming that method means changing this
				// string too.
				Invoke ("destroyObj", 1f);
			}

			if (GetComponent<Collider> ().tag.Equals ("JohnnyPump")) {
				particle = (GameObject)Instantiate (Resources.Load ("SteamSpray"),transform.position,transform.rotation);
			
			} else if (GetComponent<Collider> ().tag.Equals ("Wall")) {
				wallhit = (GameObject)Instantiate (Resources.Load ("wallhit"),transform.position,transform.rotation);
				// With the collider off a wall scores once and ignores later contact; Fence does
				// the same without an effect.
				GetComponent<Collider>().enabled = false;
			
			} else if (GetComponent<Collider> ().tag.Equals ("Fence")) {
				GetComponent<Collider>().enabled = false;
			
			} else if (GetComponent<Collider> ().tag.Equals ("TrashCan") || GetComponent<Collider> ().tag.Equals ("Drum") || GetComponent<Collider> ().tag.Equals ("Container") || GetComponent<Collider> ().tag.Equals ("Tree")) {
				
			
			} else if (GetComponent<Collider> ().tag.Equals ("Umbrella") || GetComponent<Collider> ().tag.Equals ("LampPost") || GetComponent<Collider> ().tag.Equals ("Barrel")|| GetComponent<Collider> ().tag.Equals ("Tree")) {
				fireworks = (GameObject)Instantiate (Resources.Load ("Fireworks"),transform.position,transform.rotation);

			} else if (GetComponent<Collider> ().tag.Equals ("Sheep") || GetComponent<Collider> ().tag.Equals ("Hen") || GetComponent<Collider> ().tag.Equals ("Wolf") || GetComponent<Collider> ().tag.Equals ("Horse") || GetComponent<Collider> ().tag.Equals ("Deer") || GetComponent<Collider> ().tag.Equals ("Dog")) {
				// An animal scores on the first hit only, and stays in the scene for 9 seconds after it.
				if (!doublecollision) {
					return;
				}
				doublecollision = false;
				Debug.Log ("Deer Collider");
				GameObject.Destroy (gameObject, 9f);
			}
			// Tags without a first-hit guard, such as JohnnyPump or Umbrella, score again on every
			// new collision; objects left "Untagged" never score.
			if (!StaticVariables.isGameOver && !StaticVariables.game_Pause && !GetComponent<Collider>().tag.Equals("Untagged")) {
				textdisplay.GetComponent<TextMesh> ().text = transform.GetComponent<Collider>().tag + " + " + score.ToString ();
				StaticVariables.score = StaticVariables.score + score;	
				GameObject.Find ("Score").GetComponent<TextMesh> ().text = StaticVariables.score + string.Empty;
				textdisplay.SetActive (true);
				StopAllCoroutines ();
				StartCoroutine (resetText ());
			}
		}
	}
	IEnumerator resetText(){
		// Scaled time: while timeScale is 0 the label is not cleared.
		yield return new WaitForSeconds (1.5f);
		textdisplay.GetComponent<TextMesh> ().text = string.Empty;
	}
	void OnCollisionExit(Collision other){
	}
}
