/*
 * Runs a rival creature on a NavMeshAgent with legacy Animation, driven by its distance to Source.
 * Past 36 it idles, and between 30 and 35 a fight intro plays once. It walks to EnemyHuntPos
 * between 10 and 30, or after coming within 20, and bites every 4 s inside 10. A player hit needs
 * two things: trigger contact sets isDeerDeath, and Source playing "Lion_Attack_Start" turns it
 * into gotoif, which Update spends as one damage step. The step is sized from PlayerPrefs
 * "health_level" against StaticVariables.health_level_tiger. At zero, death runs slow motion, the
 * complete panel, an interstitial and an eat window, then respawns the rival at a random DeerPos.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.UI;

public class enemybehaviour : MonoBehaviour
{

    public Transform EnemyHuntPos;
    /// <summary>
    /// Random.Range(0, 9) on ints excludes 9, so indexes 0 to 8 are used and at least nine entries
    /// are needed.
    /// </summary>
    public Transform[] DeerPos;
    public GameObject Source;
    public GameObject Red;
    public GameObject Black;
    public GameObject zebraslider;

    public GameObject CompletePanel;
    public GameObject SideCamera;
    public GameObject MainCamera;
    public GameObject Controls;
    public GameObject AttackButton;

    /// <summary>
    /// Set by trigger contact with the Player tag, and turned into a hit only while Source plays
    /// its attack clip.
    /// </summary>
    private bool isDeerDeath;
    private bool isDeerRun;
    private bool DeathTrue;
    private bool nowalk;
    /// <summary>
    /// One pending hit; Update applies it once and clears it.
    /// </summary>
    public bool gotoif;
    /// <summary>
    /// Latch so the fight intro starts once; cleared when the distance passes 36.
    /// </summary>
    public bool stp;


    public GameObject elephentlifebar;
    public Slider slider;

    AudioListenerScript mAudioScript;

    public GameObject eatbtn;
    public GameObject attackbtn;
    public GameObject lioncamera;
    public GameObject wolfcamera;
    public GameObject walkbtn;
    public GameObject controls;
    public GameObject eatbar;
    public GameObject lowenergy;

    /// <summary>
    /// Throttles OnTriggerStay to one contact every 3 s through AgainAttack.
    /// </summary>
    bool oneTimeAttack = true;
    /// <summary>
    /// Bite cooldown, re-armed 4 s after each bite by BiteAgain.
    /// </summary>
    bool isBite = true;
    bool oneDeath = true;
    /// <summary>
    /// Limits health-bar messages to one every 3 s through WaitForTrue.
    /// </summary>
    bool waitingHealth = true, noidle = true;
    /// <summary>
    /// Tracks the slider in parallel; respawn resets it to this value and sets the slider to .74.
    /// </summary>
    float Health = 0.741129f;
    /// <summary>
    /// False while dead; blocks walking and biting until death re-arms it.
    /// </summary>
    public bool stopper = true;

    // Use this for initialization
    void Start()
    {
        // Hides the cameras, warnings and eat UI until distance or death shows them.
        lioncamera.SetActive(false);
        wolfcamera.SetActive(false);
        lowenergy.SetActive(false);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);

        // Needs objects named "Slider_tiger" and "HudCamera" in the scene.
        slider = GameObject.Find("Slider_tiger").GetComponent<Slider>();
        slider.interactable = false;
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        zebraslider.SetActive(false);
        elephentlifebar.SetActive(false);



    }

    void BiteAgain()
    {
        isBite = true;
    }



    // Update is called once per frame
    void Update()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save counts as level 0.
        int healthLevel = PlayerPrefs.GetInt("health_level");

        // The damage step depends on how the stored level compares with
        // StaticVariables.health_level_tiger: .2 when above, .1 when equal, .04 when below. From
        // .74 that takes 4, 8 or 19 hits.
        if (healthLevel > StaticVariables.health_level_tiger && gotoif == true)
        {
            slider.value = slider.value - .2f;
            Health = Health - .2f;
            gotoif = false;
            if (slider.value <= 0)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                // A kill raises the stored level by 15, which can move later fights into a larger
                // damage step.
                healthLevel = healthLevel + 15;
                PlayerPrefs.SetInt("health_level", healthLevel);
                GetComponent<Animation>().Play("die");
                InitializeDeath();

            }

        }
        else if (healthLevel == StaticVariables.health_level_tiger && gotoif == true)
        {
            slider.value = slider.value - .1f;
            Health = Health - .1f;
            gotoif = false;
            if (slider.value <= 0)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                healthLevel = healthLevel + 15;
                PlayerPrefs.SetInt("health_level", healthLevel);
                GetComponent<Animation>().Play("die");
                InitializeDeath();

            }
        }
        else if (healthLevel < StaticVariables.health_level_tiger && gotoif == true)
        {
            slider.value = slider.value - .04f;
            Health = Health - .04f;
            gotoif = false;
            if (slider.value <= 0)
            {
                zebraslider.SetActive(false);
                Red.SetActive(false);
                healthLevel = healthLevel + 15;
                PlayerPrefs.SetInt("health_level", healthLevel);
                GetComponent<Animation>().Play("die");
                InitializeDeath();

            }
        }
        else if (slider.value <= 0)
        {
        }







        float distance = Vector3.Distance(Source.transform.position, gameObject.transform.position);
        // The low-energy warning shows only while within 20 and the stored level is below the
        // tiger level.
        if (healthLevel < StaticVariables.health_level_tiger && distance < 20)
        {
            lowenergy.SetActive(true);
        }
        else
        {
            lowenergy.SetActive(false);
        }


        // Set inside 20 and cleared only past 36, so the chase keeps going in between.
        if (distance < 20)
        {
            isDeerRun = true;

            zebraslider.SetActive(true);
        }




        // Stops the agent by pointing it at its own position, and re-arms the fight intro.
        if (distance > 36)
        {
            stp = false;
            GetComponent<NavMeshAgent>().destination = gameObject.transform.position;
            gameObject.GetComponent<Animation>().Play("idle");
            zebraslider.SetActive(false);
            isDeerRun = false;
        }

        // A dead rival (stopper false) neither walks here nor below.
        if ((distance > 10 && distance <= 30) && stopper == true)
        {
            GetComponent<NavMeshAgent>().destination = EnemyHuntPos.position;
            gameObject.GetComponent<Animation>().Play("walk2");

        }
        // The 30 to 35 band starts the intro coroutine; stp stops it from restarting every frame.
        if ((distance > 30 && distance < 35) && stp != true)
        {
            stp = true;
            StartCoroutine(fight());
        }

        // Invoke uses scaled time, so the 4 s cooldown stretches under slow motion.
        if (distance <= 10 && isBite == true && stopper == true)
        {

            isBite = false;
            nowalk = true;
            if (DeathTrue == false)
            {
                transform.LookAt(Source.transform);
                gameObject.GetComponent<Animation>().Play("attackNail");
                mAudioScript.playMusic(786);
            }

            Invoke("BiteAgain", 4.0f);

        }


        if (distance > 10 && distance > 20 && noidle == true)
        {

            noidle = false;
        }

        // Runs after the distance bands, so it overrides them while isDeerRun holds. Once a bite
        // sets nowalk, nothing in this class clears it, so from then on only the agent destination
        // is set here.
        if (isDeerRun == true && stopper == true)
        {
            GetComponent<NavMeshAgent>().destination = EnemyHuntPos.position;
            if (nowalk == false)
            {
                gameObject.GetComponent<Animation>().Play("walk2");
            }

            noidle = false;

        }


        // Requires contact and Source's attack clip at the same time. Clearing isBite keeps the
        // rival from biting as the hit lands.
        if (Source.GetComponent<Animation>().IsPlaying("Lion_Attack_Start") == true && isDeerDeath == true)
        {
            isDeerDeath = false;
            gotoif = true;

            isBite = false;
        }

        // While the rival's bite clip plays, sends "HealthManagerTiger" to the object named "red"
        // at most once every 3 s.
        if (gameObject.GetComponent<Animation>().IsPlaying("attackNail") == true && waitingHealth == true)
        {
            Invoke("WaitForTrue", 3f);
            waitingHealth = false;
            GameObject.Find("red").GetComponent<HealthBarManager>().SendMessage("HealthManagerTiger");
        }


    }


    void WaitForTrue()
    {
        waitingHealth = true;
    }

    /// <summary>
    /// Player controls are off during the intro: the camera first shows Source howling, then the
    /// rival's "Take 001". Each wait lasts its clip's length in scaled time.
    /// </summary>
    IEnumerator fight()
    {
        walkbtn.SetActive(false);
        attackbtn.SetActive(false);
        controls.SetActive(false);
        lioncamera.SetActive(true);

        Source.GetComponent<Animation>().Play("Lion_Howl");
        mAudioScript.playMusic(111);

        yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Howl"].length);
        wolfcamera.SetActive(true);
        lioncamera.SetActive(false);
        mAudioScript.playMusic(111);
        this.gameObject.GetComponent<Animation>().Play("Take 001");


        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["Take 001"].length);
        wolfcamera.SetActive(false);
        controls.SetActive(true);
        walkbtn.SetActive(true);
        attackbtn.SetActive(true);



    }

    void OnTriggerEnter(Collider other)
    {

        // Reads the tag from the entering object's own collider.
        if (other.GetComponent<Collider>().tag == "Player")
        {
            isDeerDeath = true;

        }
    }
    void OnTriggerStay(Collider other)
    {

        if (other.GetComponent<Collider>().tag == "Player")
        {
            if (oneTimeAttack == true)
            {
                oneTimeAttack = false;
                isDeerDeath = true;
                // Re-arms stay-contact after 3 s, so holding contact registers again.
                Invoke("AgainAttack", 3f);
            }
        }
    }
    void AgainAttack()
    {
        oneTimeAttack = true;
    }
    void OnTriggerExit(Collider other)
    {
        // Leaving contact drops any contact not yet turned into a hit.
        if (other.GetComponent<Collider>().tag == "Player" && DeathTrue == false)
        {

            isDeerDeath = false;


        }
    }

    /// <summary>
    /// Starts the death sequence and sets the shared CrocodileHealth flag to false.
    /// </summary>
    void InitializeDeath()
    {

        Handheld.Vibrate();
        mAudioScript.playMusic(12);
        StartCoroutine(death());
        StaticVariables.CrocodileHealth = false;

    }


    /// <summary>
    /// Waits for Source's attack clip length, then restores time scale, the main camera, controls
    /// and Source's idle clip.
    /// </summary>
    IEnumerator Normalizing()
    {
        StaticVariables.isDeathAppear = false;
        yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
        Time.timeScale = 1;

        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Controls.SetActive(true);
        Source.GetComponent<Animation>().Play("Lion_Idle");

    }




    /// <summary>
    /// Slow motion at .08 stretches the scaled wait: a 1 s "die" clip lasts 12.5 s of real time.
    /// Controls are moved aside to x -9, the collider is switched off so no hits or trigger
    /// events land, and the agent is switched off so the body stays put until respawn.
    /// </summary>
    IEnumerator death()
    {

        // Marks the rival as dead for shared code until the respawn resets it to 0.
        StaticVariables.hidethings = 1;
        stopper = false;
        Time.timeScale = .08f;
        controls.transform.position = new Vector3(-9, -11.5f, 2.337217f);
        SideCamera.SetActive(true);
        this.gameObject.GetComponent<Collider>().enabled = false;
        this.gameObject.GetComponent<Collider>().isTrigger = false;
        this.gameObject.GetComponent<NavMeshAgent>().enabled = false;
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["die"].length);
        CompletePanel.SetActive(true);
        // Shows an interstitial through the ConsoliAds singleton once the panel is up.
        ConsoliAds.Instance.ShowInterstitial(3);
        Time.timeScale = 0;

        eatbar.SetActive(true);
        eatbtn.SetActive(true);
        controls.transform.position = new Vector3(-2.25f, -11.5f, 2.337217f);
        this.gameObject.GetComponent<Animation>().Stop();
        // Drawn now and used after the eat window to choose the respawn point.
        int index = UnityEngine.Random.Range(0, 9);
        Time.timeScale = 1;
        SideCamera.SetActive(false);
        // A 90 degree roll around z lays the body on its side for the eat window.
        this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 90);
        // The eat button and bar stay up for 6 s at normal time scale.
        yield return new WaitForSeconds(6f);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);

        StaticVariables.hidethings = 0;
        stopper = true;
        this.gameObject.GetComponent<Collider>().enabled = true;
        this.gameObject.GetComponent<Collider>().isTrigger = true;

        // Moved before its agent is back on, so the agent starts from the new spot.
        this.gameObject.transform.position = new Vector3(DeerPos[index].position.x, DeerPos[index].position.y, DeerPos[index].position.z);
        this.gameObject.GetComponent<NavMeshAgent>().enabled = true;
        this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        // Red was hidden when the bar emptied and comes back with the respawn.
        Red.SetActive(true);
        Health = 0.741129f;
        slider.value = .74f;
    }

    /// <summary>
    /// Waits for the die clip, then slows time for the next 2 s of scaled time, about 25 real
    /// seconds at .08, and turns the agent back on.
    /// </summary>
    IEnumerator deathControl()
    {
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["die"].length);
        Time.timeScale = 0.08f;
        this.gameObject.GetComponent<Animation>().Stop("die");
        yield return new WaitForSeconds(2.0f);
        Time.timeScale = 1;
        this.gameObject.GetComponent<NavMeshAgent>().enabled = true;

    }
}
