using UnityEngine;

public class StartGameScript : MonoBehaviour {
    public GameObject allGuiObject;
    public GameObject mainScript;

	// Use this for initialization
	void Start () {
        // GUI and follow camera stay off until the start button is pressed.
        allGuiObject.SetActive(false);
        gameObject.GetComponent<SmoothFollowCSharp>().enabled = false;
	}

    //Btn Message Fn
    public void showGuiAndstartGame() {
        allGuiObject.SetActive(true);
        gameObject.GetComponent<SmoothFollowCSharp>().enabled = true;
        // Disabled so the camera's own animation stops moving it while the follow script does.
        gameObject.GetComponent<Animation>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
