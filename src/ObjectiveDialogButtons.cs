/*
 * Closes the objective dialog from its OK button, playing the click sound on touch down and, on
 * touch up, hiding the dialog and restoring the controls and pause button; with the dialog gone,
 * MainScript's Update shows the rest of the HUD again.
 */
using UnityEngine;

public class ObjectiveDialogButtons : MonoBehaviour
{
	public GameObject OK;
	public GameObject Controls;
	public GameObject objectiveDialog;
	public GameObject pauseButton;

	AudioListenerScript mAudioScript;
	GameObject btnClick;

	void Start()
	{
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();
		
		if(OK != null)
		{
			OK.GetComponent<DialogButton>().TouchDown_Click_Event += restartClickListener;
			OK.GetComponent<DialogButton>().TouchUp_Click_Event += restartUpClickListener;
		}
	}
	
	private void restartClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	private void restartUpClickListener(GameObject sender)
	{
		objectiveDialog.SetActive (false);
		Controls.SetActive(true);
		pauseButton.SetActive(true);
	}
}
