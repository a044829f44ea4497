/*
 * Connects the lion's on-screen attack, eat and skip buttons to its animations, sounds, time scale
 * and two UI sliders. Start hooks the DialogButton touch events, and the listeners set shared
 * StaticVariables flags, play clips and slow time. The Normalizing and eat coroutines wait one
 * clip length, then return the lion to idle. Update places the attack button from
 * StaticVariables.hidethings and runs the eat meter: it fills while the button is held, drains
 * after release, and at 0.74 pays into the main slider and hides the eat controls. The space key
 * gives the same attack as the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class attackbuttonscriptlion : MonoBehaviour {
    public GameObject SideCamera;
    public GameObject MainCamera;
    public GameObject Controls;
    public GameObject AttackButton;
    public GameObject eatbutton;
    public GameObject Player;
    public GameObject Bars;
    public GameObject Skip;
    public GameObject attack;
    public GameObject sliderhidden;
    public GameObject pausebtn;
    public GameObject pauseobj;
	private AudioListenerScript mAudioScript;
    public Slider slider;
    public Slider slider2;
    public bool check;
    public bool eating;
    public bool backwrd;
    public float valueattack;
    public float valuecontrol;
    void Start() {
        pauseobj.SetActive(false);
        valueattack = attack.transform.position.x;
        valuecontrol = Controls.transform.position.x;
        // The main slider is found by object name and made non-interactable, so only this script
        // and others in code change its value.
        slider = GameObject.Find("Slider").GetComponent<Slider>();
        slider.interactable = false;
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();
		if(AttackButton != null)
		{
			// Only the overloads taking a GameObject sender are subscribed here, since the eat
			// handlers exist only in that form; the public parameterless methods with the same
			// names are separate entry points.
			AttackButton.GetComponent<DialogButton>().TouchDown_Click_Event += AttackButtonClickListener;
			AttackButton.GetComponent<DialogButton>().TouchUp_Click_Event += AttackButtonUpClickListener;
		}
		if(eatbutton != null)
		{
			eatbutton.GetComponent<DialogButton>().TouchDown_Click_Event += EatClickListener;
			eatbutton.GetComponent<DialogButton>().TouchUp_Click_Event += EatUpClickListener;
		}
        if (Skip != null)
        {
            Skip.GetComponent<DialogButton>().TouchDown_Click_Event += SkipClickListener;
            Skip.GetComponent<DialogButton>().TouchUp_Click_Event += SkipUpClickListener;
        }
    }
    public void PauseClickListener()
    {
		mAudioScript.playButtonClickSound();
    }
    /// <summary>
    /// A time scale of 0 also freezes any WaitForSeconds coroutine, such as Normalizing, until
    /// something sets the time scale back.
    /// </summary>
    public void PauseUpClickListener()
    {
        ConsoliAds.Instance.ShowInterstitial(2);
        Time.timeScale = 0; 
        pauseobj.SetActive(true);
    }
    public void AttackButtonClickListener()
    {
    }
    private void AttackButtonClickListener(GameObject sender)
    {
		mAudioScript.playMusic(111);                       //attack sound
	}
    /// <summary>
    /// Halving the time scale plays the attack in slow motion; Normalizing sets it back to 1 after
    /// one Lion_Attack_Start length.
    /// </summary>
    public void AttackButtonUpClickListener()
    {
        StaticVariables.CrocodileHealth = false;
        StaticVariables.TigerAttack = true;
        Time.timeScale = 0.5f;
		mAudioScript.playMusic(111);
		Player.GetComponent<Animation>().Play("Lion_Attack_Start"); 
        StartCoroutine(Normalizing());
    }
    private void EatClickListener(GameObject sender)
    {
        slider2 = GameObject.Find("Slider_eat").GetComponent<Slider>();
        slider2.interactable = false;
        Player.GetComponent<Animation>().Play("Lion_Eat"); 
        eating = true; 
        backwrd = false;
        // 0.74 is the fill threshold that Update also checks; pressing while already at or above
        // it sets check, so the next Update fills the main slider to 1.
        if (slider2.value >= 0.74)
        {
            check = true;
        }
        StartCoroutine(eat());
    }
    private void EatUpClickListener(GameObject sender)
    {
        slider2 = GameObject.Find("Slider_eat").GetComponent<Slider>(); 
        slider2.interactable = false; 
        // backwrd makes Update drain the eat meter by 0.05 per frame until the next press clears
        // it.
        backwrd = true; 
        eating = false; 
        if (slider2.value >= 0.74)
        {
            check = true;
        }
        
    }
    private void AttackButtonUpClickListener(GameObject sender)
    {
        // Nail levels get a different clip and sound, lion levels the slowed-free attack; a level
        // name in neither list makes the release do nothing.
        if (Application.loadedLevelName == "Level2"|| Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level9")
		{
            print("sound nail");
			mAudioScript.playMusic(6);                       //attack sound
			Player.GetComponent<Animation>().Play("attackNail"); 
		}
        if (Application.loadedLevelName == "Lion" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level8")
        {
            StaticVariables.CrocodileHealth = false;
            StaticVariables.TigerAttack = true;
            Time.timeScale = 1f;
            Player.GetComponent<Animation>().Play("Lion_Attack_Start");
            StartCoroutine(Normalizing());
        }
    }
    private void SkipClickListener(GameObject sender)
    {
    }
    private void SkipUpClickListener(GameObject sender)
    {
        Skip.SetActive(false);
        Time.timeScale = 1f;
        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Controls.SetActive(true);
        Player.GetComponent<Animation>().Play("Lion_Idle");
    }
    IEnumerator eat()
    {
        // WaitForSeconds counts scaled time, so at a time scale of 0.5 this wait lasts twice the
        // clip length in real seconds.
        yield return new WaitForSeconds(Player.GetComponent<Animation>()["Lion_Eat"].length); 
        Player.GetComponent<Animation>().Play("Lion_Idle");
    }
    IEnumerator Normalizing()
    {
        // With a 2 second Lion_Attack_Start clip and a time scale of 0.5, this resumes after 4
        // real seconds and then restores normal speed.
        yield return new WaitForSeconds(Player.GetComponent<Animation>()["Lion_Attack_Start"].length);
        Time.timeScale = 1f;
        Player.GetComponent<Animation>().Play("Lion_Idle");
    }
    void Update () {
        // hidethings 1 pushes the attack button to x = 12 at the eat button's height and depth, 0
        // puts it at a fixed spot, and any other value leaves it where it is.
        if(StaticVariables.hidethings==1)
        {
            attack.transform.position = new Vector3(12f, eatbutton.transform.position.y, eatbutton.transform.position.z);
        }
        if (StaticVariables.hidethings == 0)
        {
            attack.transform.position = new Vector3(7.17f, -4.12f, 3.64f);
        }

        // Once the eat button is hidden, the meter is reset to 0 on every frame.
        if (!eatbutton.activeSelf) { slider2.value = 0; }
        if (backwrd)
        {
            slider2.value = slider2.value - 0.05f;
        }
        // Holding from 0 takes 74 frames at 0.01 per frame to reach 0.74; then eating stops and
        // the main slider gains 0.3, which the Slider clamps to its range.
        if (eating)
        {
            slider2.value = slider2.value + 0.01f;
            if (slider2.value >= 0.74)
            {
                eating = false;
                slider.value = slider.value + 0.3f;
            }
        }
        // If check was set by a press at or above 0.74, the main slider is filled to 1 and the
        // meter cleared in this frame.
        if (check || !eatbutton.activeSelf)
        {
            if (slider2.value >= 0.74)
            {
                slider2.value = 0; slider.value = 1f;
            }
            eating = false;
            check = false;
        }
        // Reaching the threshold hides the eat button, so on the next frame the check above sets
        // the meter back to 0.
        if (slider2.value >= 0.74)
        {
            eatbutton.SetActive(false);
            sliderhidden.SetActive(false);
        }
        if (Input.GetKeyDown("space"))
        {
            if (Application.loadedLevelName == "Level2" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level9")
            {
                Player.GetComponent<Animation>().Play("attackNail");
            }
            // Unlike the button handler, this branch also fires on any level while
            // StaticVariables.CrocodileHealth is true, and it plays the attack clip at half speed.
            if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level8" || StaticVariables.CrocodileHealth)
            {
                StaticVariables.CrocodileHealth = false;
                StaticVariables.TigerAttack = true;
                Time.timeScale = 0.5f;
                Player.GetComponent<Animation>().Play("attack");
                StartCoroutine(Normalizing());
            }
        }
	}
} 
