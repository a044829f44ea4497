/*
 * Wires the locked-level dialog: pressing OK or back plays the click sound, and releasing OK hides
 * lockeddialog. The HudCamera lookup in Start must succeed before the music call and before any
 * handler runs.
 */
using UnityEngine;

/// <summary>
/// Plays the level selection's sounds through the AudioListenerScript on this scene's HudCamera.
/// </summary>
public class LevelSelctionClickListener : MonoBehaviour
{
    public GameObject lockeddialog;
    AudioListenerScript mAudioScript;

    public GameObject OK;
    public GameObject back;
    GameObject[] levelbutton;
    void Start()
    {
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        mAudioScript.playMusic(-1);
       
        OK.GetComponent<DialogButton>().TouchDown_Click_Event += okClickEvent;
        OK.GetComponent<DialogButton>().TouchUp_Click_Event += okUpClickEvent;
        back.GetComponent<DialogButton>().TouchDown_Click_Event += backClickEvent;
        back.GetComponent<DialogButton>().TouchUp_Click_Event += backUpClickEvent;
    }

    void levelClickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void levelUpClickEvent(GameObject Sender)
    {
        
    }
    void okClickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound(); 
    }
    void okUpClickEvent(GameObject Sender)
    {
        // This script only hides the dialog; nothing here shows it.
        lockeddialog.SetActive(false);
    }
    void backClickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void backUpClickEvent(GameObject Sender)
    {
    }
    void Update()
    {

    }
}
