/*
 * Drives a prey animal that the lion (Source) hunts. Within 20 units of the lion it runs on its
 * NavMeshAgent to a random DeerPos point, and it idles again on arrival or once the lion is more
 * than 20 units away. Touching the Player starts the death coroutine. Within 6 units this plays a
 * slow-motion kill scene, shows the complete panel and a 5 second eat window, adds 5 to the saved
 * health_level and respawns the deer at a random point. Update also shrinks the red life bar once
 * after each lion attack while the saved level is above StaticVariables.health_level_horse.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class deerbehaviorlion : MonoBehaviour {

    /// <summary>
    /// Random.Range(0, 9) with integers returns 0 to 8, so this array needs at least nine points.
    /// </summary>
    public Transform[] DeerPos;
    public Transform DeerHunt;
    public Transform attackplace;
    public GameObject Source;
    public GameObject runbut;
    public GameObject skip;
    public Slider slider,slidermain,slider2;
    int i;
    cyvozarunonlyjoy joyStick;
    public GameObject SideCamera;
    public GameObject MainCamera;
    public GameObject Controls;
    public GameObject AttackButton;
    public GameObject Bars;
    public GameObject CompletePanel;
    private int Score;
    public UnityEngine.AI.NavMeshAgent mNavMeshAgent;
    private bool isDeerDeath;
    private bool oneIndex;
    private bool isNavMesh;
    public bool isDeerRun;
    private AudioListenerScript mAudioScript;
    /// <summary>
    /// Health is the red bar's x scale; each counted attack takes 0.07 off it, so after three
    /// attacks it is 0.741129 - 0.21 = 0.531129.
    /// </summary>
    private float Health = 0.741129f;
    public GameObject zebralifebar;
    public GameObject Red;
    public GameObject zebraslider;
    bool onecounter = true;
    public bool gotoif;
    public GameObject eatbtn;
    public GameObject eatbar;
    public int intslider;
    PlayerJoyStickMouse mouseJoyStick;
    public bool waitingHealth = true, oneTimeAttack = true;
    void Start()
    {
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
        AttackButton.SetActive(true);
        slidermain = GameObject.Find("Slider").GetComponent<Slider>();
        slider = GameObject.Find("Slider_horsebar").GetComponent<Slider>();
        slider.interactable = false;
        mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();
        joyStick = GameObject.Find("JoyStick").GetComponent<cyvozarunonlyjoy>();
        zebraslider.SetActive(false);
        zebralifebar.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        int healthLevel = PlayerPrefs.GetInt("health_level");
        // gotoif is armed when the lion's attack clip plays after a Player collision, and it is
        // cleared here, so each attack lowers Health only once.
        if (healthLevel > StaticVariables.health_level_horse && gotoif)
        {
            Health = Health - 0.07f;
            gotoif = false;
            // Death depends on the horse bar slider reaching 0, not on Health; the saved level is
            // written back unchanged.
            if (slider.value <= 0)
            {
                zebraslider.SetActive(false);
                zebralifebar.SetActive(false);
                gameObject.GetComponent<Animation>().Play("death");
                PlayerPrefs.SetInt("health_level", healthLevel);
                InitializeDeath();
            }
            if (zebralifebar.activeSelf) { Red.GetComponent<RectTransform>().localScale = new Vector3(Health, 0.71f, 1f); }
        }
        float distance = Vector3.Distance(Source.transform.position, gameObject.transform.position);
        // A distance of exactly 20 or 0 matches neither branch, so the previous flee or idle state
        // is kept.
        if (distance < 20 && distance >0)
        {
            isDeerRun = true;
            zebralifebar.SetActive(true);
            zebraslider.SetActive(true);
        }
        if(distance > 20)
        {
            isDeerRun = false;
            zebralifebar.SetActive(false);
            zebraslider.SetActive(false);
            // Setting the destination to the current position stops the agent in place.
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = gameObject.transform.position;
            gameObject.GetComponent<Animation>().Play("idle");
        }
        // oneIndex starts false, so the deer flees only after the arrival check below has set it.
        if (isDeerRun && oneIndex)
        {
            
            oneIndex = false;
            i = UnityEngine.Random.Range(0, 9);
            gameObject.GetComponent<Animation>().Play("run");
            // A time of 0 makes iTween turn the deer to face the target at once.
            iTween.LookTo(gameObject, DeerPos[i].position, 0);
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = DeerPos[i].position;
            isDeerRun = false;
        }
        if (Source.GetComponent<Animation>().IsPlaying("Lion_Attack_Start") && isDeerDeath)
        {
            isDeerDeath = false;
            gotoif = true;
        }
        // While a collision is being handled, isNavMesh is true and the arrival check is skipped,
        // so the deer is not sent running during the kill scene.
        if (!isNavMesh)
        {
            if (!mNavMeshAgent.pathPending)
            {
                if (mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
                {
                    // The agent counts as arrived when it is within stopping distance and has no
                    // path or has stopped moving.
                    if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f)
                    {
                        oneIndex = true;
                        gameObject.GetComponent<Animation>().Play("idle");
                    }
                }
            }
        }

    }
    void WaitForTrue()
    {
        waitingHealth = true;
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "Player")
        {
            isNavMesh = true;
            isDeerDeath = true;
            Debug.Log("collided");
            StartCoroutine(death());
        }
    }
    /// <summary>
    /// The saved level is read once here, and after the eat window the value written is that
    /// reading plus 5.
    /// </summary>
    IEnumerator death()
    {
        int level = PlayerPrefs.GetInt("health_level");
        float distance = Vector3.Distance(Source.transform.position, gameObject.transform.position);
        // Beyond 6 units there is no kill, and the arrival check comes back on.
        if (distance <= 6)
        {
            StaticVariables.runvoice = 1;
            // At a time scale of 0.1 the wait below lasts ten times the clip length in real time,
            // for example 15 seconds for a 1.5 second clip, unless Skip restores normal speed
            // first.
            Time.timeScale = 0.1f;
            AttackButton.SetActive(false);
            SideCamera.SetActive(true);
            Controls.SetActive(false);
            runbut.SetActive(false);
            skip.SetActive(true);
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            gameObject.GetComponent<Animation>().Play("death");
            Source.GetComponent<Animation>().Play("Lion_Attack_Start");
            // Turning off the collider keeps further Player contacts from starting a second death
            // coroutine during the scene.
            gameObject.GetComponent<Collider>().enabled = false;
            gameObject.GetComponent<Collider>().isTrigger = false;
            yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
            CompletePanel.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            // The time scale is set to 0 and then back to 1 in the same frame, so play carries on
            // at normal speed.
            Time.timeScale = 0f;
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            Time.timeScale = 1f;
            skip.SetActive(false);
            // intslider is 1 only when Skip has already shown the eat controls, so this opens them
            // only when Skip was not used.
            if (!eatbtn.activeSelf&& intslider==0)
            {
                eatbtn.SetActive(true);
                eatbar.SetActive(true);
            }
            StaticVariables.runvoice = 0;
            // This wait is the eat window: 5 seconds at a time scale of 1.
            yield return new WaitForSeconds(5);
            eatbtn.SetActive(false);
            eatbar.SetActive(false);
            intslider = 0;
            level = level + 5;
            PlayerPrefs.SetInt("health_level", level);
            Source.GetComponent<Animation>().Play("Lion_Idle");
            AttackButton.SetActive(true);
            SideCamera.SetActive(false);
            Controls.SetActive(true);
            runbut.SetActive(true);
            // Normalizing waits another attack-clip length before switching back to the main
            // camera and controls.
            StartCoroutine(Normalizing());
            i = UnityEngine.Random.Range(0, 9);
            gameObject.GetComponent<Collider>().enabled = true;
            gameObject.GetComponent<Collider>().isTrigger = true;
            transform.position = new Vector3(DeerPos[i].position.x,DeerPos[i].position.y, DeerPos[i].position.z);
            // The agent is re-enabled only after the deer has been moved to its new point.
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            isNavMesh = false;
            // The next deer starts with a full red bar.
            Health = 0.741129f;

        }
        else
        {
            // Too far for a catch: the deer goes on fleeing, and no later attack counts as one.
            isNavMesh = false;
            isDeerDeath = false;
        }


    }
    /// <summary>
    /// Skip ends the slow motion early, so the pending wait in death finishes sooner in real time.
    /// It also opens the eat controls, sets intslider so death does not reopen them, and adds 5 to
    /// the saved health_level.
    /// </summary>
    public void SkipUpClickListener()
    {
        int level = PlayerPrefs.GetInt("health_level");
        skip.SetActive(false);
        Time.timeScale = 1f;
        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Controls.SetActive(true);
        SideCamera.SetActive(false);
        AttackButton.SetActive(true);
        Source.GetComponent<Animation>().Play("Lion_Idle");
        eatbtn.SetActive(true);
        eatbar.SetActive(true);
        intslider = 1;
        runbut.SetActive(true);
        skip.SetActive(false);
        level = level + 5;
        PlayerPrefs.SetInt("health_level", level);
    }
    void InitializeDeath()
    {
        // Handheld.Vibrate makes the device vibrate on phones and tablets.
        Handheld.Vibrate();
    }
    IEnumerator Normalizing()
    {
        // The wait uses scaled time, so a pause that sets the time scale to 0 also holds off this
        // camera switch.
        yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
        Time.timeScale = 1f;         
		SideCamera.SetActive (false);
		MainCamera.SetActive (true); 
		Controls.SetActive (true);
		Source.GetComponent<Animation>().Play("Lion_Idle");
    }
}
