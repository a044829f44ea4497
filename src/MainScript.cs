/*
 * Runs one hunting level: each frame it hides or shows the HUD based on which dialogs are open,
 * counts the timer down and checks whether the kill target was met in time or the level was lost.
 * Success waits for the attack animation to finish, then shows ObjSuccess and raises the saved
 * unlock count. Failure waits three seconds, then freezes time and shows ObjFail. Kill count and
 * health come from StaticVariables, which Start resets.
 */
using UnityEngine;
using System.Collections;

public class MainScript : MonoBehaviour
{
	public GameObject ObjSuccess;
	public GameObject ObjFail;
	public GameObject PauseButton;
	public GameObject PauseObject;
	public GameObject Bars;
	public GameObject Buttons;
	public GameObject Player;
	public GameObject AttackButton;
	public GameObject Objective;
	public GameObject Controls;
	public GameObject Skip;
	
	AudioListenerScript mAudioScript;
	public int DeerDied;
	public float TargetTime;
	public TextMesh TimeText;
	public TextMesh NoDeerDied;
	/// <summary>
	/// Update re-enters the end checks every frame, so these flags keep the die animation, and the
	/// single success or fail sound, to one play each.
	/// </summary>
	bool onetimeDie = true;
	bool onetimeSound = true;
	/// <summary>
	/// Once set, the countdown stops for the rest of the level.
	/// </summary>
	bool TimePause;
	
	public GameObject changeCameraToFace;
	public GameObject changeCameraView;
	public GameObject pivot;
	public Camera mainCamera;
	public Camera faceCamera;
	
	void Start()
	{
		// Pausing and failing both leave timeScale at 0, and a restart from the pause menu reloads
		// the scene without resetting it, so it is restored here.
		Time.timeScale = 1f;
		StaticVariables.resetValues();
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();

		//Play Music
		mAudioScript.playMusic(-1);

		//Button Event
		PauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += pauseButtonClickListener;
		PauseButton.GetComponent<DialogButton>().TouchUp_Click_Event += pauseButtonUpClickListener;

		
		//Button Event
		changeCameraToFace.GetComponent<DialogButton>().TouchDown_Click_Event += changeCameraDownClickListener;
		changeCameraToFace.GetComponent<DialogButton>().TouchUp_Click_Event += changeCameraUpClickListener;
		
		//Button Event
		changeCameraView.GetComponent<DialogButton>().TouchDown_Click_Event += changeCameraViewDownClickListener;
		changeCameraView.GetComponent<DialogButton>().TouchUp_Click_Event += changeCameraViewUpClickListener;
	}

	//Pause Button Click Event Listener
	public void pauseButtonClickListener(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
		mAudioScript.playMusic (-100);
	}
	public void pauseButtonUpClickListener(GameObject Sender)
	{
		Time.timeScale = 0f;
		PauseObject.SetActive(true);
		mAudioScript.playMusic (-100);
	}
	
	public void changeCameraDownClickListener(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
	}
	public void changeCameraUpClickListener(GameObject Sender)
	{
		// Only yaw is kept: each tap adds 90 degrees, so four taps return to the start, and any
		// pitch or roll on the pivot is cleared.
		pivot.transform.eulerAngles = new Vector3(0,pivot.transform.eulerAngles.y + 90,0);
	}
	
	public void changeCameraViewDownClickListener(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
	}
	public void changeCameraViewUpClickListener(GameObject Sender)
	{
		if(mainCamera.enabled)
		{
			mainCamera.enabled = false;
			faceCamera.enabled = true;
		}
		else
		{
			mainCamera.enabled = true;
			faceCamera.enabled = false;
		}
	}
	
	void Update()
	{	
		NoDeerDied.text = StaticVariables.NoofAnimalsDied.ToString();
		
		// Any open dialog, a playing attack animation or the Skip object hides the controls and
		// turns the radar off.
		if(PauseObject.activeInHierarchy || Objective.activeInHierarchy || ObjSuccess.activeInHierarchy || ObjFail.activeInHierarchy || 
		   Player.GetComponent<Animation>().IsPlaying("attack") || Skip.activeInHierarchy)
		{
			Player.GetComponent<RadarSystem>().enabled = false;
			Controls.SetActive(false);
			AttackButton.SetActive(false);
			PauseButton.SetActive(false);
			Bars.SetActive(false);
			changeCameraToFace.SetActive(false);
			changeCameraView.SetActive(false);
		}
		else if(!PauseObject.activeInHierarchy || !Objective.activeInHierarchy || !ObjSuccess.activeInHierarchy || !ObjFail.activeInHierarchy || 
		        !Player.GetComponent<Animation>().IsPlaying("attack") || !Skip.activeInHierarchy)
		{
			Player.GetComponent<RadarSystem>().enabled = true;
			Bars.SetActive(true);
			Controls.SetActive(true);
			AttackButton.SetActive(true);
			PauseButton.SetActive(true);
			changeCameraToFace.SetActive(true);
			changeCameraView.SetActive(true);
		}

		// Success needs kills at or above DeerDied while health and time remain, e.g. DeerDied 5
		// with 5 kills and 12 seconds left.
		if(StaticVariables.mHealth > 0f && DeerDied <= StaticVariables.NoofAnimalsDied && TargetTime > 0f)
		{
			TimePause = true;
			//enable next level
			int nextLevel = PlayerPrefs.GetInt("SelectedLevel") + 1;
			int unLockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
			// The stored count only ever rises and is capped at 9, e.g. SelectedLevel 3 with
			// UnlockedLevels 3 saves 4, and replaying level 1 then leaves 4.
			if(nextLevel <= 9 && unLockedLevels < nextLevel)
			{
				PlayerPrefs.SetInt("UnlockedLevels",nextLevel);
			}
			
			StartCoroutine(WaitAttackAnim());
		}
		// && binds tighter than ||, so this reads (too few kills and time up) or health gone.
		if(DeerDied > StaticVariables.NoofAnimalsDied && TargetTime <= 0f || StaticVariables.mHealth <= 0f)
		{
			mAudioScript.playMusic(4);
			if(StaticVariables.mHealth <= 0f && onetimeDie)
			{
				onetimeDie = false;
				mAudioScript.playMusic(5);
				Player.GetComponent<Animation>().Play("die");
			}
			// The delay lets the die animation play before time is frozen.
			Invoke("WaitForDeathAnim",3f);
		}
		// The timer text updates only while no success, pause or objective dialog is showing and
		// no attack is playing.
		if(!ObjSuccess.activeInHierarchy && !PauseObject.activeInHierarchy && !Objective.activeInHierarchy && !Player.GetComponent<Animation>().IsPlaying("attack"))
		{
			if(!TimePause)
				TargetTime -= Time.deltaTime;
			if(TargetTime < 0)
				TargetTime = 0;
			TimeText.text = ToHoursMinutesSeconds(TargetTime);
		}
	}

	IEnumerator WaitAttackAnim()
	{
		// Waits one full attack clip so the killing blow is seen before the result dialog.
		yield return new WaitForSeconds(Player.GetComponent<Animation>()["attack"].length);
		GameObject.Find ("HudCamera").GetComponent<AudioSource>().Stop();

		if(onetimeSound)
		{
			onetimeSound = false;
			if(StaticVariables.soundsEnabled)
			{
				GameObject.Find ("LevelSuccess").GetComponent<AudioSource>().Play();
			}
			mAudioScript.playMusic (-100);
		}
		ObjSuccess.SetActive(true);
	}

	void WaitForDeathAnim()
	{
		mAudioScript.playMusic (-100);
		GameObject.Find ("HudCamera").GetComponent<AudioSource>().Stop();
		if(onetimeSound)
		{
			onetimeSound = false;
			if(StaticVariables.soundsEnabled)
			{
				GameObject.Find ("LevelFail").GetComponent<AudioSource>().Play();
			}
		}
		Time.timeScale = 0f;
		ObjFail.SetActive(true);
	}
	
	/// <summary>
	/// Builds "MM:SS" from whole minutes and leftover seconds, e.g. 125.7 gives minutes 2 and
	/// leftSeconds 5.7, so "02:05"; the int cast applies to seconds before the division.
	/// </summary>
	private string ToHoursMinutesSeconds(float seconds)
	{
		float leftSeconds = seconds % 60;
		int minutes = (int) seconds / 60;
		return ToDualDigit(minutes) + ":" + ToDualDigit((int)leftSeconds);
	}
	
	private string ToMinutesSeconds(float seconds)
	{	
		float leftSeconds = seconds % 60;
		int minutes = (int) seconds / 60;

		if(!(ToDualDigit((int) leftSeconds).Equals("00")))
		{
			return (ToDualDigit(minutes) + " Min, " + ToDualDigit((int)leftSeconds) + " Sec");
		}
		else
		{
			return (ToDualDigit(minutes) + " Mintues");
		}

	}
	
	private string ToDualDigit(int value)
	{
		if(value < 10)
		{
			return ("0" + value);
		}
		else
		{
			return string.Empty + value;
		}
	}
}
