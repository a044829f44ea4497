/*
 * Tracks the player's health on a UI slider as enemy animals strike it, and runs the level-failure
 * sequence once the slider is empty. Each per-animal damage method reads "health_level1" from
 * PlayerPrefs, compares it with a StaticVariables threshold to pick a damage amount, and takes
 * that amount off slider.value. It then closes that animal's hit gate and starts a coroutine that
 * reopens the gate after the attack clip's length. When the bar is at or below zero, the method
 * sets that animal's pending-failure flag. Update consumes the flag: it hides that animal,
 * switches on frontcam, plays music and starts endtime, which disables input, waits, then freezes
 * time and shows the failure panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HealthBarManagerTiger : MonoBehaviour
{
    /// <summary>
    /// Looked up on the HudCamera object in Start; the death blocks in Update use it for the
    /// failure music.
    /// </summary>
    private AudioListenerScript mAudioScript;
    private float health = 1.0f;
    public Slider slider;
    public Text elephenttxt;
    public Text horsetxt;
    public Text deertxt;
    public Text lionxt;
    public float lifeRange = 1.0f;
    /// <summary>
    /// Per-animal hit gates: a damage method deals damage only while its gate is true and clears it
    /// on the hit, and the matching Normalizing coroutine sets it back once that animal's attack
    /// clip has had time to play, so one attack animation costs at most one hit.
    /// </summary>
    public bool elep = true;
    public bool zeb = true;
    public bool hor = true;
    public bool wol = true;
    public bool tig = true;
    public bool lin = true;
    public GameObject ourlife;
    public GameObject failedlevel;
    public GameObject controls;
    public GameObject runbutton;
    public GameObject redsign;
    public GameObject attackbtn;
    public GameObject elephent;
    public GameObject lion;
    public GameObject frontcam;
    public GameObject zebra;
    public GameObject horse;
    public GameObject wolf;
    public GameObject tiger;
    public GameObject lastimage;
    /// <summary>
    /// Pending-failure flags, one per animal, set by a damage method whenever it leaves the slider
    /// at or below zero and read by Update; the animal whose flag fires is the one hidden.
    /// </summary>
    bool forelep = false;
    bool forzeb = false;
    bool forhor = false;
    bool forwol = false;
    bool fortig = false;
    bool forlin = false;
    // Use this for initialization
    void Start()
    {
        // The red sign must start hidden, because Update treats an active red sign as a failure
        // already under way and skips every block.
        redsign.SetActive(false);
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        // The inspector value of slider is replaced by the scene object named Slider, so each
        // scene needs an object with that name or every damage call throws.
        slider = GameObject.Find("Slider").GetComponent<Slider>();
        failedlevel.SetActive(false);
        frontcam.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        // Each block clears its own for* flag before acting, and none acts once the red sign shows,
        // so the failure sequence starts once and not again for a later hit on the empty bar.
        if (slider.value <= 0 && forelep == true && !redsign.activeSelf)
        {
            forelep = false;
            frontcam.SetActive(true);
            elephent.SetActive(false);
            slider.value = 0;
            mAudioScript.playMusic(111);
            StartCoroutine(endtime());
        }
        if (slider.value <= 0 && forlin == true && !redsign.activeSelf)
        {
            forlin = false;
            frontcam.SetActive(true);
            lion.SetActive(false);
            slider.value = 0;
            mAudioScript.playMusic(111);
            StartCoroutine(endtime());

        }
        if (slider.value <= 0 && fortig == true && !redsign.activeSelf)
        {
            fortig = false;
            frontcam.SetActive(true);
            tiger.SetActive(false);
            slider.value = 0;
            mAudioScript.playMusic(111);
            lion.GetComponent<Animation>().Play("idle");
            StartCoroutine(endtime());
        }
        if (slider.value <= 0 && forhor == true && !redsign.activeSelf)
        {
            forhor = false;
            frontcam.SetActive(true);
            horse.SetActive(false);
            slider.value = 0;
            lion.GetComponent<Animation>().Play("idle");
            mAudioScript.playMusic(111);
            StartCoroutine(endtime());
        }
        if (slider.value <= 0 && forzeb == true && !redsign.activeSelf)
        {
            forzeb = false;
            frontcam.SetActive(true);
            zebra.SetActive(false);
            slider.value = 0;
            lion.GetComponent<Animation>().Play("idle");
            mAudioScript.playMusic(111);
            StartCoroutine(endtime());


        }
        if (slider.value <= 0 && forwol == true && !redsign.activeSelf)
        {
            forwol = false;
            frontcam.SetActive(true);
            wolf.SetActive(false);
            slider.value = 0;
            lion.GetComponent<Animation>().Play("idle");
            mAudioScript.playMusic(111);
            StartCoroutine(endtime());

        }
    }
    void attackAgainElephent()
    {


    }

    /// <summary>
    /// Zebra and horse hits deal damage only when the stored health level is above the deer
    /// threshold; otherwise they only check for an empty bar. The zebra hit changes the slider
    /// alone, not lifeRange.
    /// </summary>
    void HealthManagerZebra()
    {
        int healthLevel = PlayerPrefs.GetInt("health_level1");
        if (healthLevel > StaticVariables.health_level_deer && zeb == true)
        {
            zeb = false;
            slider.value -= .05f;

            StartCoroutine(NormalizingZebra());

        }
        // This check runs whether or not damage was dealt, so a call on an already empty bar still
        // arms the failure flag.
        if (slider.value <= 0)
        {
            forzeb = true;
        }
    }
    void HealthManagerHorse()
    {
        int healthLevel = PlayerPrefs.GetInt("health_level1");

        if (healthLevel > StaticVariables.health_level_deer && hor == true)
        {
            hor = false;
            slider.value -= .02f;
            lifeRange -= .02f;
            StartCoroutine(NormalizingHorse());
        }
        if (slider.value <= 0)
        {
            forhor = true;
        }
    }
    /// <summary>
    /// Damage falls as the stored health level rises against the tiger threshold: 0.3 below it, 0.2
    /// when equal, 0.09 above. Worked: below the threshold, hits on a full bar leave 0.7, 0.4 and
    /// 0.1; the fourth would give -0.2, which Unity's Slider clamps to its minimum, and fortig is
    /// set.
    /// </summary>
    void HealthManagerTiger()
    {
        int healthLevel = PlayerPrefs.GetInt("health_level1");

        if (healthLevel < StaticVariables.health_level_tiger && tig == true)
        {
            tig = false;
            slider.value -= .3f;
            lifeRange -= .3f;
            StartCoroutine(NormalizingTiger());
        }
        else if (healthLevel == StaticVariables.health_level_tiger && tig == true)
        {
            tig = false;
            slider.value -= .2f;
            lifeRange -= .2f;
            StartCoroutine(NormalizingTiger());
        }
        else if (healthLevel > StaticVariables.health_level_tiger && tig == true)
        {
            tig = false;
            slider.value -= .09f;
            lifeRange -= .09f;
            StartCoroutine(NormalizingTiger());
        }
        if (slider.value <= 0)
        {
            fortig = true;
        }
    }
    void HealthManagerWolf()
    {
        int healthLevel = PlayerPrefs.GetInt("health_level1");

        if (healthLevel < StaticVariables.health_level_wolf && wol == true)
        {
            wol = false;
            slider.value -= .2f;
            lifeRange -= .3f;
            StartCoroutine(NormalizingWolf());
        }
        else if (healthLevel == StaticVariables.health_level_wolf && wol == true)
        {

            wol = false;
            slider.value -= .1f;
            lifeRange -= .2f;
            StartCoroutine(NormalizingWolf());

        }
        else if (healthLevel > StaticVariables.health_level_wolf && wol == true)
        {

            wol = false;
            slider.value -= .09f;
            lifeRange -= .09f;
            StartCoroutine(NormalizingWolf());

        }
        if (slider.value <= 0)
        {
            forwol = true;
        }
    }
    /// <summary>
    /// The lion is graded against the tiger's threshold, with the same three amounts as the tiger.
    /// </summary>
    void HealthManagerLion()
    {
        int healthLevel = PlayerPrefs.GetInt("health_level1");

        if (healthLevel < StaticVariables.health_level_tiger && lin == true)
        {
            lin = false;
            slider.value -= .3f;
            lifeRange -= .3f;
            StartCoroutine(NormalizingLion());
        }
        else if (healthLevel == StaticVariables.health_level_tiger && lin == true)
        {
            lin = false;
            slider.value -= .2f;
            lifeRange -= .2f;
            StartCoroutine(NormalizingLion());
        }
        else if (healthLevel > StaticVariables.health_level_tiger && lin == true)
        {
            lin = false;
            slider.value -= .09f;
            lifeRange -= .09f;
            StartCoroutine(NormalizingLion());
        }
        if (slider.value <= 0)
        {
            forlin = true;
        }
    }
    /// <summary>
    /// The elephant hit takes 0.3 off the slider below its threshold, 0.1 when equal and 0.09
    /// above.
    /// </summary>
    void HealthManager()
    {
        int healthLevel = PlayerPrefs.GetInt("health_level1");

        if (healthLevel < StaticVariables.health_level_elephent && elep == true)
        {
            elep = false;
            lifeRange -= .2f;
            slider.value -= .3f;
            StartCoroutine(Normalizing());
        }
        else if (healthLevel == StaticVariables.health_level_elephent && elep == true)
        {
            elep = false;
            slider.value -= .1f;
            lifeRange -= .2f;
            StartCoroutine(Normalizing());
        }
        else if (healthLevel > StaticVariables.health_level_elephent && elep == true)
        {
            elep = false;
            slider.value -= .09f;
            lifeRange -= .09f;
            StartCoroutine(Normalizing());
        }
        if (slider.value <= 0)
        {
            forelep = true;
        }
    }
    /// <summary>
    /// Each Normalizing coroutine keeps its gate closed for the named clip's length. If the clip
    /// name is absent from that animal's Animation, the state lookup yields null, the coroutine
    /// throws, and the gate stays false.
    /// </summary>
    IEnumerator NormalizingTiger()
    {
        yield return new WaitForSeconds(tiger.GetComponent<Animation>()["Take 001"].length);
        tig = true;
    }
    IEnumerator NormalizingLion()
    {

        yield return new WaitForSeconds(lion.GetComponent<Animation>()["Lion_Attack_Start"].length);
        lin = true;
    }
    IEnumerator NormalizingWolf()
    {
        yield return new WaitForSeconds(wolf.GetComponent<Animation>()["Attack"].length);
        wol = true;
    }
    IEnumerator NormalizingZebra()
    {
        yield return new WaitForSeconds(zebra.GetComponent<Animation>()["getHit"].length);
        zeb = true;
    }
    IEnumerator NormalizingHorse()
    {
        yield return new WaitForSeconds(horse.GetComponent<Animation>()["horse_kick"].length);
        hor = true;
    }
    IEnumerator Normalizing()
    {
        yield return new WaitForSeconds(elephent.GetComponent<Animation>()["attack"].length);
        elep = true;
    }

    /// <summary>
    /// The input buttons are hidden at once so nothing more can be pressed, and the red sign
    /// appears, which also stops Update from starting this again. Only after the 2-second wait does
    /// time freeze and the failure panel show; the wait runs on scaled time, so it must come before
    /// timeScale drops to 0. MainMenuScene.Start sets timeScale back to 1.
    /// </summary>
    IEnumerator endtime()
    {
        attackbtn.SetActive(false);
        lastimage.SetActive(false);
        controls.SetActive(false);
        runbutton.SetActive(false);
        redsign.SetActive(true);
        yield return new WaitForSeconds(2f);

        Time.timeScale = 0;
        failedlevel.SetActive(true);
    }
}
