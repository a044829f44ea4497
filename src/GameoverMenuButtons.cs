/*
 * Wires the game-over buttons. Pressing Main Menu or Restart plays the click sound; releasing Main
 * Menu loads MainMenuScene and releasing Restart reloads the current scene. Start requests an
 * interstitial ad, and both release handlers set Time.timeScale to 1 so the next scene does not
 * start frozen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class GameoverMenuButtons : MonoBehaviour {

	private AudioListenerScript mAudioScript;
	public GameObject MainMenuButton;
	public GameObject restart;
	public GameObject PauseObj;
	public GameObject Controls;
	private GameObject btnClick;
	private bool abc;
	void Start () {
		abc = true;
		ConsoliAds.Instance.ShowInterstitial(3);
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();

		// Either button may be left unassigned and then gets no listeners; an assigned one needs a
		// DialogButton component.
		if (MainMenuButton != null) { 
			MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += MainMenuClickListener;
			MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += MainMenuUpClickListener; 
		}

		if (restart != null) { 
			restart.GetComponent<DialogButton>().TouchDown_Click_Event += restartClickListener;
			restart.GetComponent<DialogButton>().TouchUp_Click_Event += restartUpClickListener; 
		}


	}

	
	void Update () {
	
	}
	
	void MainMenuClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound();
	}
	
	void MainMenuUpClickListener(GameObject sender) {
		ConsoliAds.Instance.ShowInterstitial(0);
		Time.timeScale = 1f;
		Application.LoadLevel ("MainMenuScene");
		
	}
	
	void restartClickListener(GameObject sender) {
		
		mAudioScript.playButtonClickSound();
	}
	
	void restartUpClickListener(GameObject sender) {
	
		Time.timeScale = 1f;
		PauseObj.SetActive (false);
		Controls.SetActive (false);
		Application.LoadLevel (Application.loadedLevel);
		
	}
	

}
