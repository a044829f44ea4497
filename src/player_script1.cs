using UnityEngine;
using UnityEngine.UI;

public class player_script1 : MonoBehaviour {

	int temp;
	public Text level;
	int a;
	// Use this for initialization
	void Start () {
		temp = PlayerPrefs.GetInt ("health_level1");
		// Same floor for health_level1: 0 or 85 becomes 100, while 130 stays unchanged.
		if (temp <= 100) {
			PlayerPrefs.SetInt ("health_level1", 100);
		} else {
			PlayerPrefs.SetInt ("health_level1", temp);
		}

	}
	
	// Update is called once per frame
	void Update () {
	 temp=PlayerPrefs.GetInt ("health_level1");

		PlayerPrefs.SetInt ("health_level1",temp);
		level.text = temp + "".ToString ();
	

		
	}
}
