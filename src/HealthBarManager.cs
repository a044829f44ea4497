/*
 * Keeps the player's health slider. Each HealthManager method is called for one attacking animal,
 * as ElephantMovement does through SendMessage. It lowers the slider by an amount chosen by
 * comparing the saved health_level with that animal's level in StaticVariables, then locks that
 * animal's damage until a coroutine waits out its attack clip. When the slider is at or below 0
 * the method raises that animal's forX flag, and Update turns the flag into the fail sequence,
 * which ends in endtime freezing time and showing the failed panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI ;



public class HealthBarManager : MonoBehaviour {

	public Slider slider;
	private AudioListenerScript mAudioScript;

	public Text elephenttxt,horsetxt,deertxt,lionxt;
	public GameObject ourlife,failedlevel,controls,runbutton,redsign;
	public GameObject attackbtn;
	public GameObject elephent,lion,frontcam,zebra,horse,wolf,tiger;
	public GameObject lastimage;
	private float health = 1.0f;
	public float lifeRange = 1.0f;
	public bool elep = true,zeb=true,hor = true,wol = true,tig = true;

	private bool forelep,forzeb,forhor,forwol,fortig;
	void Start(){
		
		redsign.SetActive (false);
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();
		// The object named Slider is looked up here, replacing any slider set in the Inspector.
		slider = GameObject.Find ("Slider").GetComponent<Slider> ();
		failedlevel.SetActive (false);
		frontcam.SetActive (false);
	}

	void Update(){
		// A forX flag is raised by the damage method that emptied the bar. It is cleared here, and
		// none acts once the red sign shows, so the fail sequence starts once.
		if (slider.value <= 0 && forelep == true && !redsign.activeSelf) {
			forelep = false;
			frontcam.SetActive (true);
			elephent.SetActive (false);
			slider.value = 0f;
			lion.GetComponent<Animation> () ["Lion_Howl"].speed = 0.5f;
			lion.GetComponent<Animation> ().Play ("Lion_Howl");
			mAudioScript.playMusic (111);
			StartCoroutine (endtime ());
		}
		if (slider.value <= 0 && fortig == true && !redsign.activeSelf) {
			fortig = false;
			frontcam.SetActive (true);
			tiger.SetActive (false);
			slider.value = 0f;
			mAudioScript.playMusic (111);
			lion.GetComponent<Animation> () ["Lion_Howl"].speed = 0.5f;
			lion.GetComponent<Animation> ().Play ("Lion_Howl");
			StartCoroutine (endtime ());
		}
		if (slider.value <= 0 && forhor == true && !redsign.activeSelf) {
			forhor = false;
			frontcam.SetActive (true);
			horse.SetActive (false);
			slider.value = 0f;
			lion.GetComponent<Animation> () ["Lion_Howl"].speed = 0.5f;
			lion.GetComponent<Animation> ().Play ("Lion_Howl");
			mAudioScript.playMusic (111);
			StartCoroutine (endtime ());
		}
		if (slider.value <= 0 && forzeb == true && !redsign.activeSelf) {
			forzeb = false;
			frontcam.SetActive (true);
			zebra.SetActive (false);
			slider.value = 0f;
			lion.GetComponent<Animation> () ["Lion_Howl"].speed = 0.5f;
			lion.GetComponent<Animation> ().Play ("Lion_Howl");
			mAudioScript.playMusic (111);
			StartCoroutine (endtime ());
		}
		if (slider.value <= 0 && forwol == true && !redsign.activeSelf) {
			forwol = false;
			frontcam.SetActive (true);
			wolf.SetActive (false);
			slider.value = 0f;
			lion.GetComponent<Animation> () ["Lion_Howl"].speed = 0.5f;
			lion.GetComponent<Animation> ().Play ("Lion_Howl");
			mAudioScript.playMusic (111);
			StartCoroutine (endtime ());
		}

	}
	
	void attackAgainElephent() {
	}
	void HealthManagerZebra() {
		// Zebra and horse deal damage only when the player's level is above health_level_deer.
		// Otherwise they do nothing, though an already empty bar still raises their flag.
		int healthLevel = PlayerPrefs.GetInt("health_level");
		if (healthLevel > StaticVariables.health_level_deer && zeb == true) {
			zeb = false;
			slider.value = slider.value - 0.05f;
			StartCoroutine (NormalizingZebra ());
		}
		if (slider.value <= 0) {
			forzeb = true;
		}
	}
	void HealthManagerHorse() {
		int healthLevel = PlayerPrefs.GetInt("health_level");
		if (healthLevel > StaticVariables.health_level_deer && hor == true) {
			hor = false;
			slider.value = slider.value - 0.02f;
			lifeRange = lifeRange - 0.02f;
			StartCoroutine (NormalizingHorse ());
		}

		if (slider.value <= 0) {
			forhor = true;
		}
	}
	void HealthManagerTiger() {
		int healthLevel = PlayerPrefs.GetInt("health_level");
		// Tiger damage falls as the player outlevels it: 0.5 below, 0.3 at and 0.09 above
		// health_level_tiger. A full bar of 1.0 therefore lasts 2, 4 or 12 hits (1 - 11 × 0.09 =
		// 0.01).
		if (healthLevel < StaticVariables.health_level_tiger && tig == true) 
		{
			tig = false;
			slider.value = slider.value - 0.5f;
			lifeRange = lifeRange - 0.5f;
			StartCoroutine (NormalizingTiger ());
		} 
		else if(healthLevel == StaticVariables.health_level_tiger && tig == true)
		{
			tig = false;
			slider.value = slider.value - 0.3f;
			lifeRange = lifeRange - 0.3f;
			StartCoroutine (NormalizingTiger ());
		}
		else if(healthLevel > StaticVariables.health_level_tiger && tig == true)
		{
			tig = false;
			slider.value = slider.value - 0.09f;
			lifeRange = lifeRange - 0.09f;
			StartCoroutine (NormalizingTiger ());
		}
		if (slider.value <= 0) {
			fortig = true;
		}
	}
	
	void HealthManagerWolf() {
		int healthLevel = PlayerPrefs.GetInt("health_level");
		if (healthLevel < StaticVariables.health_level_wolf && wol == true) {
			wol = false;
			slider.value = slider.value - 0.2f;
			// In the first two bands lifeRange drops by a different amount than the slider; only
			// the slider feeds the fail check.
			lifeRange = lifeRange - 0.3f;
			StartCoroutine (NormalizingWolf ());
		} 
		else if(healthLevel == StaticVariables.health_level_wolf && wol == true) 
		{
			wol = false;
			slider.value = slider.value - 0.1f;
			lifeRange = lifeRange - 0.2f;
			StartCoroutine (NormalizingWolf ());
		}
		else if(healthLevel > StaticVariables.health_level_wolf && wol == true)
		{
			wol = false;
			slider.value = slider.value - 0.09f;
			lifeRange = lifeRange - 0.09f;
			StartCoroutine (NormalizingWolf ());
		}
		if (slider.value <= 0) {
			forwol = true;
		}
	}	
	void HealthManager() {
		int healthLevel = PlayerPrefs.GetInt("health_level");
		// An elephant bite costs 0.5, 0.1 or 0.09 by the same level comparison. elep stays false
		// until Normalizing waits out the elephant's attack clip, so one bite clip costs one step.
		if (healthLevel < StaticVariables.health_level_elephent && elep == true) {
			elep = false;
			lifeRange = lifeRange - 0.2f;
			slider.value = slider.value - 0.5f;
			StartCoroutine (Normalizing ());
		} 
		else if(healthLevel == StaticVariables.health_level_elephent && elep == true) 
		{
			elep = false;
			slider.value = slider.value - 0.1f;
			lifeRange = lifeRange - 0.2f;
			StartCoroutine (Normalizing ());
		}
		else if(healthLevel > StaticVariables.health_level_elephent && elep == true)
		{
			elep = false;
			slider.value = slider.value - 0.09f;
			lifeRange = lifeRange - 0.09f;
			StartCoroutine (Normalizing ());
		}
		if (slider.value <= 0) {
			forelep = true;
		}
	}

	/// <summary>
	/// Each of these coroutines waits one named clip of its animal and then unlocks that animal's
	/// damage.
	/// </summary>
	IEnumerator NormalizingTiger() {
		
		yield return new WaitForSeconds(tiger.GetComponent<Animation>()["attackNail"].length);
		tig = true;
	}

	IEnumerator NormalizingWolf() {
		
		yield return new WaitForSeconds(wolf.GetComponent<Animation>()["Attack"].length);
		wol = true;
	}

	IEnumerator NormalizingZebra() {
		
		yield return new WaitForSeconds(zebra.GetComponent<Animation>()["getHit"].length);
		zeb = true;
	}
	
	IEnumerator NormalizingHorse() {
		
		yield return new WaitForSeconds(horse.GetComponent<Animation>()["horse_kick"].length);
		hor = true;
	}	
	
	IEnumerator Normalizing() {
		
		yield return new WaitForSeconds(elephent.GetComponent<Animation>()["attack"].length);
		elep = true;
	}
	
	
	/// <summary>
	/// Shows the red sign, which also stops the other forX checks in Update from starting a second
	/// sequence, and takes away the controls.
	/// </summary>
	IEnumerator endtime() {
		attackbtn.SetActive(false);
		controls.SetActive (false);
		runbutton.SetActive(false);
		redsign.SetActive (true);
		lastimage.SetActive(false);
		// The howl plays at half speed, so it lasts its length divided by that speed.
		yield return new WaitForSeconds(lion.GetComponent<Animation> () ["Lion_Howl"].length / lion.GetComponent<Animation> () ["Lion_Howl"].speed);
		Time.timeScale = 0f;
		ConsoliAds.Instance.ShowInterstitial(3);
		failedlevel.SetActive (true);
	}
	
}
