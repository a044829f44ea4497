/*
 * Runs one elephant opponent against the Source object, with its behaviour driven each frame by
 * the distance between them. Beyond 36 it idles and hides its bars. Between 10 and 30 it walks
 * toward EnemyHuntPos facing Source, between 30 and 35 a one-off fight intro plays, and within 10
 * it attacks on a cooldown. A hit lands when Source plays its "Take 001" clip while an object
 * tagged Player is inside the trigger, and the slider loses an amount chosen by comparing the
 * saved health_level1 with StaticVariables.health_level_elephent. At zero, death plays a slowed
 * death, offers a five-second eat window and respawns the elephant at a random DeerPos point;
 * stopper is false for that whole sequence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class tigerElephentMoment : MonoBehaviour
{
    /// <summary>
    /// Respawn points; death picks an index from 0 to 8, so at least nine entries are needed.
    /// </summary>
    public Transform[] DeerPos;
    public Transform EnemyHuntPos;
    public GameObject Source, Red, Black, zebraslider, wolfcamera, lioncamera, SideCamera, MainCamera, Controls, AttackButton, CompletePanel;
    /// <summary>
    /// isDeerDeath marks a Player inside the trigger, and isDeerRun keeps the agent chasing.
    /// justonce records that the walk band was entered since the elephant was last beyond 36.
    /// </summary>
    bool isDeerDeath, isDeerRun, justonce, DeathTrue, nowalk;
    /// <summary>
    /// Set when a hit is registered; Update clears it after applying exactly one slider decrement.
    /// </summary>
    public bool gotoif;
    public GameObject elephentlifebar;
    public GameObject runbutton;
    public Slider slider;
    private AudioListenerScript mAudioScript;
    /// <summary>
    /// Latch so the fight intro starts only once per approach; only the beyond-36 branch clears it.
    /// </summary>
    public bool stp;
    public GameObject eatbtn, attackbtn, walkbtn, controls, eatbar, lowenergy;
    /// <summary>
    /// oneTimeAttack and isBite are cooldown flags re-armed by AgainAttack after 3 s and BiteAgain
    /// after 4 s; waitingHealth limits the health message to one per 3 s.
    /// </summary>
    bool oneTimeAttack = true, isBite = true, oneDeath = true, waitingHealth = true, noidle = true;
    float Health = 0.741129f;
    public bool stopper = true;
    void Start()
    {
        lioncamera.SetActive(false);
        wolfcamera.SetActive(false);
        lowenergy.SetActive(false);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
        // The slider is looked up by name, replacing any inspector value, and made non-interactive
        // so only this script moves it.
        slider = GameObject.Find("Slider_elephentbar").GetComponent<Slider>();
        slider.interactable = false;
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();

        zebraslider.SetActive(false);
        elephentlifebar.SetActive(false);
    }
    /// <summary>
    /// Invoked 4 s after a bite so the next bite can start.
    /// </summary>
    void BiteAgain()
    {
        isBite = true;
    }
    void Update()
    {

        // Saved player health level, 0 when the key is unset, compared with the elephant threshold
        // to pick the damage per hit.
        int healthLevel = PlayerPrefs.GetInt("health_level1");


        // Damage is 0.2 per hit above the threshold, 0.1 at it and 0.07 below it. Starting from
        // 0.74 at 0.2 per hit, the values go 0.54, 0.34, 0.14, and the fourth hit reaches zero.
        if (healthLevel > StaticVariables.health_level_elephent && gotoif)
        {
            slider.value = slider.value - 0.2f;
            Health = Health - 0.2f;
            // Clearing gotoif means one registered hit costs one decrement, not one per frame.
            gotoif = false;
            if (slider.value <= 0f)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                // A kill raises the saved level by 12, which can move later fights into a heavier
                // damage band.
                healthLevel += 12;
                PlayerPrefs.SetInt("health_level1", healthLevel);
                GetComponent<Animation>().Play("death");
                InitializeDeath();

            }
        }
        else if (healthLevel == StaticVariables.health_level_elephent && gotoif)
        {
            slider.value = slider.value - 0.1f;
            Health = Health - 0.1f;
            gotoif = false;
            if (slider.value <= 0f)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                healthLevel += 12;
                PlayerPrefs.SetInt("health_level1", healthLevel);
                GetComponent<Animation>().Play("death");
                InitializeDeath();

            }
        }

        else if (healthLevel < StaticVariables.health_level_elephent && gotoif)
        {
            slider.value = slider.value - 0.07f;
            Health = Health - 0.07f;
            gotoif = false;
            if (slider.value <= 0f)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                healthLevel += 12;
                PlayerPrefs.SetInt("health_level1", healthLevel);
                GetComponent<Animation>().Play("death");
                InitializeDeath();

            }

        }
        // Several of the bands below can match in the same frame; a later branch then overrides an
        // earlier one's destination or animation.
        float distance = Vector3.Distance(Source.transform.position, this.gameObject.transform.position);
        // The low-energy warning shows only when the player is below the threshold, within 20, and
        // has entered the walk band on this approach.
        if (healthLevel < StaticVariables.health_level_elephent && distance < 20 && justonce)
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
        // Leaving beyond 36 resets the approach: stp and justonce are cleared so the intro can
        // play again, and the agent's destination becomes its own position.
        if (distance > 36)
        {
            stp = false;
            justonce = false;
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = this.gameObject.transform.position;
            this.gameObject.GetComponent<Animation>().Play("idle");
            zebraslider.SetActive(false);
            elephentlifebar.SetActive(false);
            isDeerRun = false;
        }
        // A dead elephant (stopper false) neither walks here nor below.
        if (distance > 10 && distance <= 30 && stopper)
        {
            justonce = true;
            this.gameObject.GetComponent<Animation>().Play("walk");
            isDeerRun = true;
            this.transform.LookAt(Source.transform);
        }
        // stp stays set until the distance passes 36, so this starts the intro once per approach.
        if (distance > 30 && distance < 35 && !stp)
        {
            stp = true;
            StartCoroutine(fight());
        }
        // Within 10 the elephant attacks at most once per 4 s; the Invoke below re-arms isBite.
        if (distance <= 10 && isBite && stopper)
        {
            isBite = false;
            nowalk = true;
            if (!DeathTrue)
            {
                this.gameObject.GetComponent<Animation>().Play("attack");
                mAudioScript.playMusic(121);
            }
            Invoke("BiteAgain", 4);
        }
        if (distance > 10 && distance > 20 && noidle)
        {
            noidle = false;
        }
        // Keeps chasing EnemyHuntPos while isDeerRun is set; only the beyond-36 branch clears that
        // flag.
        if (isDeerRun && stopper)
        {
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
            noidle = false;
        }

        // A hit counts only while Source plays its attack clip and a Player is inside the trigger.
        // isDeerDeath is cleared so one overlap gives one hit, and isBite is cleared too, which
        // only BiteAgain sets back.
        if (Source.GetComponent<Animation>().IsPlaying("Take 001") && isDeerDeath)
        {
            isDeerDeath = false;
            gotoif = true;
            isBite = false;
        }
        // While its attack clip plays, the elephant sends HealthManager to the object named red at
        // most once per 3 s, re-armed by WaitForTrue.
        if (this.gameObject.GetComponent<Animation>().IsPlaying("attack") && waitingHealth)
        {
            Invoke("WaitForTrue", 3);
            waitingHealth = false;
            GameObject.Find("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManager");
        }
    }
    /// <summary>
    /// Hides the player buttons and shows Source's clip on the lion camera for 4 s. It then
    /// switches to the wolf camera for the elephant's look-around clip and restores the buttons
    /// when that clip ends.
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
        this.gameObject.GetComponent<Animation>().Play("idleLookAround");
        mAudioScript.playMusic(121);
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["idleLookAround"].length);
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
    /// Trigger events only set isDeerDeath; Update turns that into a hit when Source attacks.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "Player")
        {
            isDeerDeath = true;
        }
    }

    /// <summary>
    /// Re-arms isDeerDeath at most every 3 s while a Player stays inside, so repeated attacks
    /// during one overlap each count.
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
    /// Called from Update when the slider reaches zero; death then clears stopper, halting the
    /// walk, chase and bite branches.
    /// </summary>
    void InitializeDeath()
    {
        Handheld.Vibrate();
        mAudioScript.playMusic(12);
        StartCoroutine(death());
        StaticVariables.CrocodileHealth = false;
    }
    /// <summary>
    /// Waits the length of Source's attack clip, then restores normal time, the main camera and
    /// controls, and returns Source to idle.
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
    /// With time scale at 0.08, the death clip and the wait on its length are both slowed, so the
    /// wait still ends when the clip does.
    /// </summary>
    IEnumerator death()
    {
        mAudioScript.stopWalkingSound();
        runbutton.SetActive(false);
        StaticVariables.hidethings = 1;
        stopper = false;
        controls.transform.position = new Vector3(-9f, -11.5f, 2.337217f);
        SideCamera.SetActive(true);
        Time.timeScale = 0.08f;
        // Collider off so no trigger events reach the body during the sequence, agent off so it
        // stays put.
        this.gameObject.GetComponent<Collider>().enabled = false;
        this.gameObject.GetComponent<Collider>().isTrigger = false;
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["death"].length);
        CompletePanel.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(3);
        // Time scale is back at 1 before the next yield; a scaled wait would never end at scale 0.
        Time.timeScale = 0f;
        controls.transform.position = new Vector3(-2.25f, -11.5f, 2.337217f);
        // Integer Random.Range excludes the upper bound, giving an index from 0 to 8.
        int i = Random.Range(0, 9);
        Time.timeScale = 1f;
        Controls.SetActive(true);
        runbutton.SetActive(true);
        this.gameObject.GetComponent<Animation>().Stop();
        SideCamera.SetActive(false);
        // The body is laid on its side while the eat button and bar are shown for five seconds.
        this.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        eatbtn.SetActive(true);
        eatbar.SetActive(true);
        yield return new WaitForSeconds(5);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
        StaticVariables.hidethings = 0;
        stopper = true;
        this.gameObject.GetComponent<Collider>().enabled = true;
        this.gameObject.GetComponent<Collider>().isTrigger = true;
        // Respawn upright at the chosen point, moved before its agent is back on, with the bar
        // back at 0.74 and its red fill shown.
        this.transform.position = new Vector3(DeerPos[i].position.x, DeerPos[i].position.y, DeerPos[i].position.z);
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        this.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        this.slider.value = 0.74f;
        Red.SetActive(true);
    }
    /// <summary>
    /// Waits the length of the "Death" clip, holds 2 s of slowed time, then restores normal time
    /// and re-enables the agent.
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
