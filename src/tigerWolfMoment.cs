/*
 * Runs one wolf opponent against the Source object, with its behaviour driven each frame by their
 * distance. At 36 or more it loops a sleep clip and hides its bars. Between 10 and 30 it walks
 * toward EnemyHuntPos, between 30 and 36 a one-off intro plays, and within 10 it faces Source and
 * attacks on a 4-second cooldown. A hit lands when Source plays "Take 001" while an object tagged
 * Player is inside the trigger, and the slider drop depends on the saved health_level1 against
 * StaticVariables.health_level_wolf. At zero, death slows time, shows the complete panel and an
 * eat window, and respawns the wolf at a random DeerPos point with health reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tigerWolfMoment : MonoBehaviour
{
    public Transform EnemyHuntPos;
    /// <summary>
    /// Respawn points; the index drawn in death runs from 0 to 8, so nine or more entries are
    /// required.
    /// </summary>
    public Transform[] DeerPos;
    public GameObject Source, Red, Black, zebraslider, CompletePanel, SideCamera, MainCamera, Controls, AttackButton;
    /// <summary>
    /// nowalk is set by the first bite and stops the chase branch from replacing the attack clip
    /// with Walk.
    /// </summary>
    bool isDeerDeath, isDeerRun, justonce, DeathTrue, nowalk;
    public bool gotoif;
    public GameObject elephentlifebar;
    public GameObject runbutton;
    public Slider slider;
    private AudioListenerScript mAudioScript;
    public GameObject eatbtn;
    /// <summary>
    /// Latch so the intro runs once per approach; cleared only at a distance of 36 or more.
    /// </summary>
    public bool stp;
    /// <summary>
    /// Cooldown flags: oneTimeAttack is re-armed by AgainAttack after 3 s, isBite by BiteAgain
    /// after 4 s, and waitingHealth by WaitForTrue after 3 s.
    /// </summary>
    bool oneTimeAttack = true, isBite = true, oneDeath = true, waitingHealth = true, noidle = true;
    public GameObject attackbtn, walkbtn, controls, eatbar, lowenergy;
    float Health = 0.741129f;
    public GameObject lioncamera, wolfcamera;
    /// <summary>
    /// False from the start of death until respawn; walking, chasing and biting all require it.
    /// </summary>
    public bool stopper = true;
    void Start()
    {
        lioncamera.SetActive(false);
        wolfcamera.SetActive(false);
        lowenergy.SetActive(false);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
        // The wolf's own slider is looked up by name and made non-interactive, so only hits change
        // it.
        slider = GameObject.Find("Slider_wolfbar").GetComponent<Slider>();
        slider.interactable = false;

        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        zebraslider.SetActive(false);
        elephentlifebar.SetActive(false);
    }
    void BiteAgain()
    {
        isBite = true;
    }
    void Update()
    {


        // Saved player level, 0 if unset; it decides damage here and the low-energy warning below.
        int healthLevel = PlayerPrefs.GetInt("health_level1");


        // Per hit the slider drops 0.2 above the threshold, 0.1 at it and 0.07 below it. From 0.74
        // at 0.07, ten hits leave about 0.04 and the eleventh reaches zero.
        if (healthLevel > StaticVariables.health_level_wolf && gotoif)
        {
            slider.value = slider.value - 0.2f;
            Health = Health - 0.2f;
            // Cleared at once, so each registered hit subtracts once and not every frame.
            gotoif = false;
            if (slider.value <= 0f)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                // Killing the wolf adds 10 to the saved level, which can shift the damage band in
                // later fights.
                healthLevel += 10;
                PlayerPrefs.SetInt("health_level1", healthLevel);
                GetComponent<Animation>().Play("Death");
                InitializeDeath();
            }

        }
        else if (healthLevel == StaticVariables.health_level_wolf && gotoif)
        {
            slider.value = slider.value - 0.1f;
            Health = Health - 0.1f;
            gotoif = false;
            if (slider.value <= 0f)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                healthLevel += 10;
                PlayerPrefs.SetInt("health_level1", healthLevel);
                GetComponent<Animation>().Play("Death");
                InitializeDeath();
            }
        }

        else if (healthLevel < StaticVariables.health_level_wolf && gotoif)
        {
            slider.value = slider.value - 0.07f;
            Health = Health - 0.07f;
            gotoif = false;
            if (slider.value <= 0f)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                healthLevel += 10;
                PlayerPrefs.SetInt("health_level1", healthLevel);
                GetComponent<Animation>().Play("Death");
                InitializeDeath();
            }

        }
        // The band checks below can overlap in one frame; later branches override earlier
        // destinations and clips.
        float distance = Vector3.Distance(Source.transform.position, this.gameObject.transform.position);
        // Warning appears only for a weaker player within 20 after the walk band was reached on
        // this approach.
        if (healthLevel < StaticVariables.health_level_wolf && distance < 20 && justonce)
        {
            lowenergy.SetActive(true);
        }
        else
        {
            lowenergy.SetActive(false);
        }
        if (distance < 20)
        {
            isDeerRun = true;
            zebraslider.SetActive(true);
            elephentlifebar.SetActive(true);
        }
        // At 36 or more the approach is reset: stp and justonce clear, the agent's destination
        // becomes its current position, and the sleep loop plays.
        if (distance >= 36)
        {
            justonce = false;
            stp = false;
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = this.gameObject.transform.position;
            this.gameObject.GetComponent<Animation>().Play("lopp Sleep");
            zebraslider.SetActive(false);
            elephentlifebar.SetActive(false);
            isDeerRun = false;
        }
        if (distance > 10 && distance <= 30 && stopper)
        {
            justonce = true;
            // In the 10 to 30 band a living wolf (stopper true) walks toward EnemyHuntPos.
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
            this.gameObject.GetComponent<Animation>().Play("Walk");
        }
        // Because stp holds until 36 is reached, the intro plays once per approach.
        if (distance > 30 && distance < 36 && !stp)
        {
            stp = true;
            StartCoroutine(fight());
        }
        // Within 10, a bite fires at most every 4 s; the wolf turns to face Source before the
        // attack clip.
        if (distance <= 10 && isBite && stopper)
        {
            isBite = false;
            nowalk = true;
            if (!DeathTrue)
            {
                this.transform.LookAt(Source.transform);
                this.gameObject.GetComponent<Animation>().Play("Attack");
                mAudioScript.playMusic(131);
            }
            Invoke("BiteAgain", 4);
        }
        if (distance > 10 && distance > 20 && noidle)
        {
            noidle = false;
        }
        // While isDeerRun is set the agent chases EnemyHuntPos; Walk is skipped once nowalk is set
        // so the attack clip is not cut off.
        if (isDeerRun && stopper)
        {
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
            if (!nowalk)
            {
                this.gameObject.GetComponent<Animation>().Play("Walk");
            }
            noidle = false;
        }

        // Source's attack clip with a Player in the trigger registers one hit. isDeerDeath is
        // cleared to stop repeats, and isBite is cleared, which only BiteAgain restores.
        if (Source.GetComponent<Animation>().IsPlaying("Take 001") && isDeerDeath)
        {
            Debug.Log("hello");
            isDeerDeath = false;
            gotoif = true;
            isBite = false;
        }
        // During the wolf's attack clip, HealthManagerWolf goes to the object named red no more
        // than once per 3 s.
        if (this.gameObject.GetComponent<Animation>().IsPlaying("Attack") && waitingHealth)
        {
            Invoke("WaitForTrue", 3);
            waitingHealth = false;
            GameObject.Find("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManagerWolf");
        }


    }
    /// <summary>
    /// Hides the player buttons and shows Source's "Take 001" on the lion camera for 4 s. It then
    /// shows the wolf standing up on the wolf camera, switches the wolf to its fight idle and
    /// restores the buttons.
    /// </summary>
    IEnumerator fight()
    {
        walkbtn.SetActive(false);
        attackbtn.SetActive(false);
        controls.SetActive(false);
        lioncamera.SetActive(true);
        Source.GetComponent<Animation>().Play("Take 001");
        mAudioScript.playMusic(111);
        yield return new WaitForSeconds(4);
        wolfcamera.SetActive(true);
        lioncamera.SetActive(false);
        this.gameObject.GetComponent<Animation>().Play("Stund Up");
        mAudioScript.playMusic(131);
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["Stund Up"].length);
        this.gameObject.GetComponent<Animation>().Play("Fight Idle");
        wolfcamera.SetActive(false);
        controls.SetActive(true);
        walkbtn.SetActive(true);
        attackbtn.SetActive(true);
    }
    void WaitForTrue()
    {
        waitingHealth = true;
    }

    /// <summary>
    /// Trigger events only flag overlap; Update decides whether a hit lands.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "Player")
        {
            isDeerDeath = true;
        }
    }

    /// <summary>
    /// While a Player stays inside, isDeerDeath is raised again at most every 3 s so later Source
    /// attacks also count.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "Player" && oneTimeAttack)
        {
            oneTimeAttack = false;
            isDeerDeath = true;
            Invoke("AgainAttack", 3);
        }
    }

    void AgainAttack()
    {
        oneTimeAttack = true;
    }
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "Player" && !DeathTrue)
        {
            isDeerDeath = false;
        }
    }



    /// <summary>
    /// Entered from Update when the slider reaches zero; the death coroutine does the rest.
    /// </summary>
    void InitializeDeath()
    {
        Handheld.Vibrate();
        mAudioScript.playMusic(12);
        StartCoroutine(death());
        StaticVariables.CrocodileHealth = false;
    }
    /// <summary>
    /// Hides the low-energy warning 3 s after it starts.
    /// </summary>
    IEnumerator showenergy()
    {
        yield return new WaitForSeconds(3f);
        lowenergy.SetActive(false);
    }
    /// <summary>
    /// After Source's attack clip length, restores normal time, the main camera and controls, and
    /// sets Source back to idle.
    /// </summary>
    IEnumerator Normalizing()
    {
        StaticVariables.isDeathAppear = false;
        yield return new WaitForSeconds(Source.GetComponent<Animation>()["Take 001"].length);
        Time.timeScale = 1f;
        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Controls.SetActive(true);
        Source.GetComponent<Animation>().Play("idle");
    }
    /// <summary>
    /// The slowed time scale applies to both the death clip and the wait on its length, so the wait
    /// ends with the clip.
    /// </summary>
    IEnumerator death()
    {
        mAudioScript.stopWalkingSound();
        runbutton.SetActive(false);
        StaticVariables.hidethings = 1;
        stopper = false;
        Time.timeScale = 0.08f;
        controls.transform.position = new Vector3(-9f, -11.5f, 2.337217f);
        SideCamera.SetActive(true);
        // Disabled so the body raises no trigger events and does not move until respawn.
        this.gameObject.GetComponent<Collider>().enabled = false;
        this.gameObject.GetComponent<Collider>().isTrigger = false;
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["Death"].length);
        CompletePanel.SetActive(true);

        ConsoliAds.Instance.ShowInterstitial(3);
        // WaitForSeconds counts scaled time, so the 5-second wait below advances only while
        // Time.timeScale is above zero.
        Time.timeScale = 0f;
        SideCamera.SetActive(false);

        this.gameObject.GetComponent<Animation>().Play("lopp Sleep");
        controls.transform.position = new Vector3(-2.25f, -11.5f, 2.337217f);

        Controls.SetActive(true);
        runbutton.SetActive(true);
        eatbar.SetActive(true);
        eatbtn.SetActive(true);
        yield return new WaitForSeconds(5);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
        StaticVariables.hidethings = 0;
        stopper = true;
       // Integer Random.Range leaves out 9, so the index falls from 0 to 8.
       int i = Random.Range(0, 9);
        this.gameObject.GetComponent<Collider>().enabled = true;
        this.gameObject.GetComponent<Collider>().isTrigger = true;
        // Moved before its agent is back on, so the agent starts from the new spot.
        this.transform.position = new Vector3(DeerPos[i].position.x, DeerPos[i].position.y, DeerPos[i].position.z);
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        // Health, bar and red bar reset for the next fight.
        Red.SetActive(true);
        // The wolf returns with full starting health: the field goes back to its initial value and
        // the slider to 0.74.
        Health = 0.741129f;
        this.slider.value = 0.74f;
    }
    /// <summary>
    /// Waits the "Death" clip length, holds 2 s of slowed time, then restores normal time and
    /// re-enables the agent.
    /// </summary>
    IEnumerator deathControl()
    {
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["Death"].length);
        Time.timeScale = 0.08f;
        this.gameObject.GetComponent<Animation>().Stop("death");
        yield return new WaitForSeconds(2f);
        Time.timeScale = 1f;
        this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        
    }
}
