/*
 * Keeps the health_level preference at 100 or more from scene start and shows its current value in
 * the level text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class player_script : MonoBehaviour {

	int healthLevel;
	public Text level;
	int a;
	// Use this for initialization
	void Start () {
		healthLevel = PlayerPrefs.GetInt ("health_level");
		// A missing key reads as 0 and becomes 100; a stored 130 stays 130.
		if (healthLevel <= 100) {
			PlayerPrefs.SetInt ("health_level", 100);
		} else {
			PlayerPrefs.SetInt ("health_level", healthLevel);
		}

	}
	
	// Update is called once per frame
	void Update () {
	 healthLevel=PlayerPrefs.GetInt ("health_level");

		PlayerPrefs.SetInt ("health_level",healthLevel);
		level.text = healthLevel + "";
	

		
	}
}
