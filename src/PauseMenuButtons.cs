/*
 * Handles the pause menu's main menu, restart and resume buttons, each playing the click sound on
 * touch down and acting on touch up. Every button is optional: a null one is simply left unwired.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour
{
	public GameObject MainMenuButton;
	public GameObject restart;
	public GameObject PauseObj;
	public GameObject Controls;
	public GameObject resume;

	AudioListenerScript mAudioScript;
	GameObject btnClick;

	void Start()
	{
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();

		if(MainMenuButton != null)
		{
			MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += MainMenuClickListener;
			MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += MainMenuUpClickListener;
		}
		
		if(restart != null)
		{
			restart.GetComponent<DialogButton>().TouchDown_Click_Event += restartClickListener;
			restart.GetComponent<DialogButton>().TouchUp_Click_Event += restartUpClickListener;
		}
		
		if(resume != null)
		{
			resume.GetComponent<DialogButton>().TouchDown_Click_Event += resumeClickListener;
			resume.GetComponent<DialogButton>().TouchUp_Click_Event += resumeUpClickListener;
		}
	}
	
	private void MainMenuClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	private void MainMenuUpClickListener(GameObject sender)
	{
		// Shows a ConsoliAds interstitial before leaving, and clears score and the pause flag so
		// the next scene starts fresh.
		ConsoliAds.Instance.ShowInterstitial(0);
		StaticVariables.score = 0;
		StaticVariables.game_Pause = false;
		Application.LoadLevel("MainMenuScene");
	}
	
	private void restartClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	private void restartUpClickListener(GameObject sender)
	{
		StaticVariables.score = 0;
		StaticVariables.game_Pause = false;
		PauseObj.SetActive(false);
		Controls.SetActive(true);
		// Reloads the current scene while timeScale is still 0 from pausing; MainScript.Start
		// restores it.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private void resumeClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	private void resumeUpClickListener(GameObject sender)
	{
		// Undoes the timeScale 0 set by MainScript's pause handler so gameplay runs again.
		Time.timeScale = 1f;
		StaticVariables.game_Pause = false;
		PauseObj.SetActive(false);
		Controls.SetActive(true);
	}
}
