using UnityEngine;
using UnityEngine.UI;

public class player_script : MonoBehaviour {

	int temp;
	public Text level;
	int a;
	// Use this for initialization
	void Start () {
		temp = PlayerPrefs.GetInt ("health_level");
		// Raises a missing or low stored level to 100. For example, 0 or 85 becomes 100, while 130
		// stays.
		if (temp <= 100) {
			PlayerPrefs.SetInt ("health_level", 100);
		} else {
			PlayerPrefs.SetInt ("health_level", temp);
		}

	}
	
	// Update is called once per frame
	void Update () {
	 temp=PlayerPrefs.GetInt ("health_level");

		PlayerPrefs.SetInt ("health_level",temp);
		level.text = temp + "".ToString ();
	

		
	}
}
