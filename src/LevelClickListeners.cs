/*
 * Sets up the level-select screen. Start makes sure some levels count as unlocked, uncovers the
 * unlocked ones by hiding their dark overlays, and subscribes press and release handlers to every
 * bright button and to the back and video buttons. A press plays the click sound; releasing a
 * level button loads that level only if its tag is below the unlocked count, and releasing back
 * returns to TigerSelection.
 */
using UnityEngine;

public class LevelClickListeners : MonoBehaviour
{
    AudioListenerScript mAudioScript;
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;
    public GameObject Level7;
    public GameObject Level8;
    public GameObject Level9;
    public GameObject Back;
    public GameObject watchVideo;

    void Update () 
    {
    }
    void Start ()
    {
        int level = PlayerPrefs.GetInt("UnlockedLevels");
        // PlayerPrefs returns 0 for a missing key, so a first run stores 3 unlocked levels.
        if (level == 0)
        {
            level = 3;
            PlayerPrefs.SetInt("UnlockedLevels", level);
        }
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        Back.GetComponent<DialogButton>().TouchDown_Click_Event +=  BackClickListener;
        Back.GetComponent<DialogButton>().TouchUp_Click_Event +=  BackUpClickListener;
        watchVideo.GetComponent<DialogButton>().TouchDown_Click_Event +=  watchVideoDown;
        watchVideo.GetComponent<DialogButton>().TouchUp_Click_Event +=  watchVideoUp;
        //Bright Buttons
        mAudioScript.playMusic(-1);
        GameObject darkObj = GameObject.Find("DarkButtons");
        int openLevel = PlayerPrefs.GetInt("UnlockedLevels");
        GameObject brightObj = GameObject.Find("BrightButtons");
        for (int i = 0; i < brightObj.transform.childCount; i++)
        {
            brightObj.transform.GetChild(i).GetComponent<DialogButton>().TouchDown_Click_Event +=  LevelClickListener;
            brightObj.transform.GetChild(i).GetComponent<DialogButton>().TouchUp_Click_Event +=  LevelUpClickListener;
        }
        // Dark overlays are matched to levels by child order, so DarkButtons needs at least as
        // many children as the unlocked count or GetChild throws.
        for (int i = 0; i < openLevel; i++)
        {
            darkObj.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    void AddClickListerToButton(GameObject button)
    {
    }
    void LevelClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void LevelUpClickListener(GameObject sender)
    {
        int level = PlayerPrefs.GetInt("UnlockedLevels");
        int tag = sender.GetComponent<DialogButton>().Tagging;
        // Tags are zero-based: with 3 unlocked, tags 0 to 2 pass, and tag 2 sets currentLevel to
        // 3.
        if (tag < level )
        {
            print("tagging " + tag + "UnlockedLevels" + level);
            StaticVariables.currentLevel = tag + 1;
            GameObject.Find("loading").GetComponent<SpriteRenderer>().enabled = true;
            // The button's object name must parse as an integer; it is stored as SelectedLevel and
            // also forms the scene name, so a button named 4 loads Level4.
            PlayerPrefs.SetInt("SelectedLevel", int.Parse(sender.name));
            Application.LoadLevel("Level" + sender.name);
        }

    }

    void BackClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void BackUpClickListener(GameObject sender)
    {
        Application.LoadLevel("TigerSelection");
    }
    void watchVideoDown(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
        
    }
    void watchVideoUp(GameObject sender)
    {
    }
}
