/*
 * Drives a main menu through public methods meant for UI callbacks. Play shows an interstitial ad
 * and loads TigerSelection, the instructions button opens a panel while hiding the other buttons,
 * the cross closes it, and rate and more-apps open store pages in the browser.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    AudioListenerScript mAudioScript;
    public static string moreApps;
    public GameObject playButtonSound;
    public GameObject rateUsButtonSound;
    public GameObject moreAppsButtonSound;
   

    public GameObject ins;
    public GameObject cross;

    void Start()
    {
        ins.SetActive(false);
        cross.SetActive(false);
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        mAudioScript.playMusic(-1);

        // An Ads value of 1 only prints a message here.
        if (PlayerPrefs.GetInt("Ads") == 1)
        {
            print("MainMenu AD");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
    }

    public void playButton()
    {
        // The scene load follows straight after the ad request, in the same call.
        ConsoliAds.Instance.ShowInterstitial(1);
        Application.LoadLevel("TigerSelection");
    }
    public void afterPlay()
    {
        Application.LoadLevel("TigerSelection");
    }

    /// <summary>
    /// The three buttons are hidden while the panel is open so they cannot be pressed behind it;
    /// crossButtonup must re-enable the same three.
    /// </summary>
    public void InsButton()
    {
        ins.SetActive(true);
        cross.SetActive(true);

        playButtonSound.SetActive(false);
        rateUsButtonSound.SetActive(false);
        moreAppsButtonSound.SetActive(false);
    }
    public void InsButtonup()
    {
        mAudioScript.playButtonClickSound();
    }
    public void crossButtonup()
    {
        ins.SetActive(false);
        cross.SetActive(false);
        playButtonSound.SetActive(true);
        rateUsButtonSound.SetActive(true);
        moreAppsButtonSound.SetActive(true);
    }

    public void playCLickEvent()
    {
        mAudioScript.playButtonClickSound();
    }
    public void moreappsCLickEvent()
    {
        mAudioScript.playButtonClickSound();
    }
    public void moreAppsButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

    public void rateusCLickEvent()
    {
        mAudioScript.playButtonClickSound();
    }
    public void rateButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.lionvstiger");
    }
}
