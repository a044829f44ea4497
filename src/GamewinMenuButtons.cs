/*
 * Wires the Next button: pressing it plays the click sound through the HudCamera's audio script,
 * and releasing it loads the LevelSelection scene. A Next left unassigned gets no listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class GamewinMenuButtons : MonoBehaviour {

	public GameObject Controls;
	public GameObject Next;
	private GameObject btnClick;
	private AudioListenerScript mAudioScript;
	void Start () {
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		
		if (Next != null) { 
			Next.GetComponent<DialogButton>().TouchDown_Click_Event += NextClickListener;
			Next.GetComponent<DialogButton>().TouchUp_Click_Event += NextUpClickListener; 
		}
	}
	
	void NextClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound();
	}
	
	void NextUpClickListener(GameObject sender) {
		
		Application.LoadLevel ("LevelSelection");
		
	}
}
