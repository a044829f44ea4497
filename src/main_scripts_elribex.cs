using UnityEngine;

public class main_scripts_elribex : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
		// Re-enabled every frame, so disabling RadarSystem elsewhere lasts at most one frame.
		player.GetComponent<RadarSystem>().enabled=true;
		
	}
}
