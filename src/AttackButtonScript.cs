/*
 * Drives the player's attack, eat and skip buttons and the pause button. Start hooks touch-down
 * and touch-up events from DialogButton components. An attack plays the "Take 001" clip at half
 * time scale, and the Normalizing coroutine restores full speed after the clip's length. Update
 * runs an eating meter (slider2): it fills while the eat button is held, drains when the button is
 * released, and at 0.74 it tops up the main slider and hides the eat button. StaticVariables flags
 * (TigerAttack, CrocodileHealth, hidethings) share state with the other scripts, and sounds go
 * through the AudioListenerScript on the HudCamera object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AttackButtonScript : MonoBehaviour
{
    public GameObject SideCamera, MainCamera, Controls, eatbutton;
	public GameObject AttackButton, attack;		//attack button of the player
	public GameObject Player;			//player Object
	/// <summary>
	/// sliderhidden is hidden together with the eat button once the eat meter reaches 0.74.
	/// </summary>
	public GameObject Bars, Skip, runbut, pauseobj, sliderhidden;
	
	private AudioListenerScript mAudioScript;
	/// <summary>
	/// slider is the main meter, found by name in Start. slider2 is the eat meter, looked up by
	/// name each time the eat button is pressed.
	/// </summary>
	public Slider slider, slider2;
	/// <summary>
	/// eating fills the eat meter every frame and backwrd drains it. check asks Update to settle a
	/// full meter on its next pass.
	/// </summary>
	public bool eating, backwrd, check;
	
	
	private DeerBahaviour deerBehaviour;
	
	//this method is called first
	void Start()
	{
        // The pause panel starts hidden and is shown only by PauseUpClickListener.
        pauseobj.SetActive(false);

        slider = GameObject.Find("Slider").GetComponent<Slider>();
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();
		
		//this is the listener of the player attack button
        if (AttackButton != null)
        {
            // The handlers subscribed here are the overloads that take a GameObject. The
            // parameterless public overloads are separate entry points that also set the
            // StaticVariables attack flags and the half time scale.
            AttackButton.GetComponent<DialogButton>().TouchDown_Click_Event += AttackButtonClickListener;
            AttackButton.GetComponent<DialogButton>().TouchUp_Click_Event += AttackButtonUpClickListener;
        }
        if (Skip != null)
        {
            Skip.GetComponent<DialogButton>().TouchDown_Click_Event += SkipClickListener;
            Skip.GetComponent<DialogButton>().TouchUp_Click_Event += SkipUpClickListener;
        }

		if (eatbutton != null) 
		{
			eatbutton.GetComponent<DialogButton>().TouchDown_Click_Event += EatClickListener;
			eatbutton.GetComponent<DialogButton>().TouchUp_Click_Event += EatUpClickListener;
		}
		
	}
	
	void EatClickListener(GameObject sender)
	{
		// The meter is looked up on every press, so an object named "Slider_eat" must be active at
		// that moment for GameObject.Find to return it.
		slider2 = GameObject.Find ("Slider_eat").GetComponent<Slider>();
		slider2.interactable = false;
		Player.GetComponent<Animation>().Play ("idle");
		eating = true;
		backwrd = false;
		// A meter already at the 0.74 threshold is flagged, so Update resets it and fills the main
		// slider.
		if (slider2.value >= 0.74f)
		{
			check = true;
		}
		StartCoroutine(eat());
	}
	System.Collections.IEnumerator eat()
	{
		yield return new WaitForSeconds(Player.GetComponent<Animation>()["idle"].length);
		Player.GetComponent<Animation>().Play("idle");
	}
	void EatUpClickListener(GameObject sender)
	{
		// Releasing switches the meter from filling to draining: Update takes 0.05 per frame while
		// backwrd is true, five times the fill rate.
		backwrd = true;

		eating = false;
		if (slider2.value >= 0.74f)
		{
			check = true;
		}
	}
	
	public void PauseClickListener()
	{
		mAudioScript.playButtonClickSound();
	}
	public void PauseUpClickListener()
    {
        ConsoliAds.Instance.ShowInterstitial(2);

        // A timeScale of zero halts Time-based motion and scaled WaitForSeconds waits while the
        // pause panel is shown.
        Time.timeScale = 0f;
        pauseobj.SetActive(true);
	}
	public void AttackButtonClickListener()
	{
	}
	
	void AttackButtonClickListener(GameObject sender)
	{
		mAudioScript.playMusic(111);
	}
    public void AttackButtonUpClickListener()
    {
        // Clearing CrocodileHealth and raising TigerAttack signal the attack to the other scripts
        // through shared static state. The half time scale gives the slow-motion strike that
        // Normalizing undoes.
        StaticVariables.CrocodileHealth = false;
        StaticVariables.TigerAttack = true;
        Time.timeScale = .5f;

        mAudioScript.playMusic(111);
        Player.GetComponent<Animation>().Play("Take 001");
        StartCoroutine(Normalizing());
    }
    void AttackButtonUpClickListener(GameObject sender)
	{
		// Touch-up handler wired in Start: it plays sound code 6 and the attack clip without
		// changing the time scale.
		mAudioScript.playMusic(6);
		Player.GetComponent<Animation>().Play("Take 001");
		StartCoroutine(Normalizing());
	}
	void SkipClickListener(GameObject sender)
    {
    }
    public void SkipUpClickListener(GameObject sender)
	{
        // Ends the side-camera scene early by restoring full speed, switching back to the main
        // camera, and bringing back the controls, run and attack buttons.
        mAudioScript.stopWalkingSound();
        Skip.SetActive(false);
		Time.timeScale = 1;
		SideCamera.SetActive (false);
		MainCamera.SetActive (true);
		Controls.SetActive (true);
        runbut.SetActive(true);
        AttackButton.SetActive (true);
		Player.GetComponent<Animation>().Play ("idle");
	}
	System.Collections.IEnumerator Normalizing()
	{
		
		// WaitForSeconds uses scaled time, so at timeScale 0.5 this wait takes twice the clip
		// length in real seconds.
		yield return new WaitForSeconds(Player.GetComponent<Animation>()["Take 001"].length);
		
		Time.timeScale = 1f;
		SideCamera.SetActive (false);
		Player.GetComponent<Animation>().Play ("idle");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// When hidethings is 1, the attack button moves to x 12 and keeps the eat button's y and
		// z. When it is 0, the button goes back to a fixed position.
		if (StaticVariables.hidethings == 1)
		{
			attack.transform.position = new Vector3 (12f, eatbutton.transform.position.y, eatbutton.transform.position.z);
		}

		if (StaticVariables.hidethings == 0)
		{
			attack.transform.position = new Vector3 (7.17f, -4.12f, 3.64f);
		}

		// While the eat button is hidden, the meter is held at zero.
		if (eatbutton.activeSelf == false) 
		{
			slider2.value = 0f;
		}

		if (backwrd)
		{
			slider2.value = slider2.value - 0.05f;
		}

		if (eating) {
			// The fill rate is 0.01 per frame, so starting from 0 the meter reaches 0.74 after
			// about 74 frames. At that point filling stops and the main slider gains 0.3.
			slider2.value = slider2.value + 0.01f;

			if (slider2.value >= 0.74f)
			{
				eating = false;
				slider.value = slider.value + 0.3f;
			}
		}

		// A full meter that was flagged by the button handlers, or seen while the eat button is
		// hidden, is reset to 0 and sets the main slider to 1. Both flags are cleared either way.
		if (check || (eatbutton.activeSelf == false)) 
		{
			if (slider2.value >= 0.74f)
			{
				slider2.value = 0f;
				slider.value = 1f;
			}
			eating = false;
			check = false;
		}

		// Hiding the eat button here makes the check at the top of the next Update clear the
		// meter.
		if (slider2.value >= 0.74f) 
		{
			eatbutton.SetActive (false);
			sliderhidden.SetActive (false);
		}

		// The space key sets the same attack flags and half time scale for keyboard play, and
		// Normalizing brings time back after the clip.
		if (Input.GetKeyDown ("space")) 
		{
			Player.GetComponent<Animation>().Play ("Take 001");
			StaticVariables.CrocodileHealth = false;
			StaticVariables.TigerAttack = true;
			Time.timeScale = .5f;
			StartCoroutine(Normalizing());
		}
	}
	
}
