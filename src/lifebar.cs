using UnityEngine;
using UnityEngine.UI;

public class lifebar : MonoBehaviour {
	Slider slider;
	public static float SliderValue_Health;

	void Awake(){
		// Cached in Awake so the Slider is set before Start methods run.
		slider = gameObject.GetComponent<Slider>();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
