/*
 * Runs a main menu. Start unfreezes time, starts the music, subscribes handlers to the press and
 * release events of five DialogButtons, and sets the sound button's sprite from
 * StaticVariables.soundsEnabled. Presses play the click sound; releasing play loads
 * TigerSelection, and releasing sound toggles the shared sound flag, the music and the sprite.
 * Most handlers exist twice, as a public parameterless method and as a private one taking the
 * sender, with the same bodies; only the sender-taking forms are subscribed here.
 */
using UnityEngine;
public class MainMenuScene : MonoBehaviour
{
    AudioListenerScript mAudioScript;
    public GameObject play;
    public GameObject sound;
    public GameObject rateus;
    public GameObject moreapp;
    public GameObject fbLike;
    public GameObject Player;
    void Awake()
    {
    }
    void Start()
    {
        // A failed level leaves Time.timeScale at 0, so the menu resets it to 1 before anything
        // runs on scaled time.
        Time.timeScale = 1;
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        mAudioScript.playMusic(-1);       
            // Each += picks the overload whose signature matches the event's delegate, which is
            // the one taking the sender.
            play.GetComponent<DialogButton>().TouchDown_Click_Event += playCLickEvent;
            play.GetComponent<DialogButton>().TouchUp_Click_Event += playUpCLickEvent;
            sound.GetComponent<DialogButton>().TouchDown_Click_Event += soundCLickEvent;
            sound.GetComponent<DialogButton>().TouchUp_Click_Event += soundUpCLickEvent;
            rateus.GetComponent<DialogButton>().TouchDown_Click_Event += rateusCLickEvent;
            rateus.GetComponent<DialogButton>().TouchUp_Click_Event += rateusUpCLickEvent;
            moreapp.GetComponent<DialogButton>().TouchDown_Click_Event += moreappsCLickEvent;
            moreapp.GetComponent<DialogButton>().TouchUp_Click_Event += moreappsUpCLickEvent;
            fbLike.GetComponent<DialogButton>().TouchDown_Click_Event += fbLikeCLickEvent;
            fbLike.GetComponent<DialogButton>().TouchUp_Click_Event += fbLikeUpCLickEvent;
        // StaticVariables is static, so the sound choice outlives scene loads, and the sprite is
        // set to match it on every entry.
        if (!StaticVariables.soundsEnabled)
        {
            sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("musicoff", typeof(Sprite)) as Sprite;
        }
    }
    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(Application.platform == RuntimePlatform.Android)
            { 
            }
        }
    }
    public void playCLickEvent()
    {
        mAudioScript.playButtonClickSound();
    }
    public void playUpCLickEvent()
    {
        Application.LoadLevel("TigerSelection");     
    }
    void playCLickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void playUpCLickEvent(GameObject Sender)
    {
        Application.LoadLevel("TigerSelection");
    }
    public void soundCLickEvent()
    {
        mAudioScript.playButtonClickSound();
    }
    /// <summary>
    /// Turning sound off passes -2 to playMusic; turning it on passes -1, the same value every
    /// scene passes in Start. The sprite is loaded by name from a Resources folder each time.
    /// </summary>
    public void soundUpCLickEvent()
    {
        if (StaticVariables.soundsEnabled)
        {
            StaticVariables.soundsEnabled = false;
            mAudioScript.playMusic(-2);
            sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("musicoff", typeof(Sprite)) as Sprite;
            
        }
        else
        {
            StaticVariables.soundsEnabled = true;
            mAudioScript.playMusic(-1);
            sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("music", typeof(Sprite)) as Sprite;

        }
    }
    void soundCLickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }
    /// <summary>
    /// Same toggle as the parameterless overload, so a change to one must be copied to the other.
    /// </summary>
    void soundUpCLickEvent(GameObject Sender)

    {
        if (StaticVariables.soundsEnabled)
        {
            StaticVariables.soundsEnabled = false;
            mAudioScript.playMusic(-2);
            sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("musicoff", typeof(Sprite)) as Sprite;
            
        }
        else
        {
            StaticVariables.soundsEnabled = true;
            mAudioScript.playMusic(-1);
            sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("music", typeof(Sprite)) as Sprite;

        }
    }
    public void rateusCLickEvent()
    {
        mAudioScript.playButtonClickSound();
    }
    public void rateusUpCLickEvent()
    {
    }
    void rateusCLickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void rateusUpCLickEvent(GameObject Sender)
    {
    }
    public void moreappsCLickEvent()
    {
        mAudioScript.playButtonClickSound();
    }
    public void moreappsUpCLickEvent()
    {
    }
    void moreappsCLickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void moreappsUpCLickEvent(GameObject Sender)
    {
    }
    void fbLikeCLickEvent(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }
    void fbLikeUpCLickEvent(GameObject Sender)
    {
    }
    
}
