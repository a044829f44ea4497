/*
 * Controls an enemy animal. Once Source comes within 50 units, the animal chases EnemyHuntPos
 * through its NavMeshAgent. Within 5 units it bites, and it loses health when Source plays
 * attackNail while the colliders touch. A bite plays the attack clip, which takes 15 from
 * StaticVariables.mHealth at most once every 3 seconds. At zero health it starts a slow-motion
 * side-camera death scene, counts the kill and destroys itself after 5 seconds, and Normalizing
 * restores the normal view.
 */
using UnityEngine;
using System.Collections;

public class CheetahBehaviour : MonoBehaviour
{
	public Transform EnemyHuntPos;
	public GameObject Source, Red, Black, SideCamera, MainCamera, Controls, AttackButton, Bars, Skip;
	
	/// <summary>
	/// isBite gates bites and is re-armed by BiteAgain after 4 seconds. oneTimeAttack and
	/// waitingHealth are cooldowns re-armed by Invoke. isDeerDeath means a hit may land, and
	/// oneDeath keeps the death scene to a single run.
	/// </summary>
	private bool oneTimeAttack = true, isBite = true, oneDeath = true, isDeerDeath, isDeerRun, DeathTrue, isStoprun, waitingHealth = true;
	private float Health = 100;
	private AudioListenerScript mAudioScript;
	
	void Start()
	{
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();
	}
	
	void BiteAgain()
	{print ("come here");
		isBite = true;
	}
	
	void Update () 
	{
		float dist = Vector3.Distance(Source.transform.position , this.gameObject.transform.position);

		// isDeerRun is only ever set to true, so the chase continues even if Source moves away.
		if (dist < 50.0f) 
		{
			isDeerRun = true;
		}
		
		if (dist <= 5.0f && isBite) 
		{
			isBite = false;
			mAudioScript.playMusic(1);
			if (DeathTrue == false) 
			{
				isStoprun = true;
				this.gameObject.GetComponent<Animation>().Play ("attack");
			}
			
			Invoke("BiteAgain", 4);
		}
		// Idle plays only when Source is far away and no bite has stopped the run.
		if (dist > 50.0f && !isStoprun) 
		{
			this.gameObject.GetComponent<Animation>().Play ("idle");
		}
		if(isDeerRun)
		{
			if(!isStoprun)
			this.gameObject.GetComponent<Animation>().Play ("run");
			
			this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
		}
		if(Source.GetComponent<Animation>().IsPlaying("attackNail") && isDeerDeath)
		{
			isDeerDeath = false;
			Health = Health - 10;
			
			// The bar's x scale is Health/1000: 100 gives 0.1, one hit leaves 90 and 0.09, and ten
			// hits bring it to 0.
			float barScale = Health / 1000;
			if(barScale < 0) Red.SetActive(false);
			Red.transform.localScale = new Vector3(barScale, 0.1f, 0.1f);
			// A hit holds off the next bite; where no bite has re-armed it yet, it re-arms here.
			if (isBite)
			{
				Invoke("BiteAgain", 4);
			}
			isBite = false;
			if(Health <= 0)
			{
				isBite = false;
				DeathTrue = true;
				Health = 0;
				if (oneDeath)
				{
					oneDeath = false;
					this.gameObject.GetComponent<Animation>().Play ("death");
					InitializeDeath();
				}
			}
		}
		// IsPlaying stays true for the whole clip, so waitingHealth limits the 15-point damage to
		// once per 3-second window. The HealthBarManager on the object named "red" is then told to
		// refresh.
		if (this.gameObject.GetComponent<Animation>().IsPlaying("attack") && waitingHealth)
		{
			Invoke ("WaitForTrue", 3);
			waitingHealth = false;
			StaticVariables.mHealth -= 15;

			GameObject.Find ("red").GetComponent<HealthBarManager>().SendMessage("HealthManager");
		}
		
	}
	void WaitForTrue()
	{
		waitingHealth = true;
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag == "Player")
		{
			isDeerDeath = true;
		}
	}	
	void OnTriggerStay(Collider other)
	{
		// While the colliders stay in contact, a fresh hit chance is granted at most every 5
		// seconds, on top of the one from OnTriggerEnter.
		if (other.GetComponent<Collider>().tag == "Player" && oneTimeAttack) 
		{
			oneTimeAttack = false;
			isDeerDeath = true;
			Invoke ("AgainAttack", 5);
		}
	}
	void AgainAttack()
	{
		oneTimeAttack = true;
	}
	void OnTriggerExit(Collider other)
	{
		if (other.GetComponent<Collider>().tag == "Player")
		{
			// Leaving contact removes the pending hit chance, and the animal resumes running.
			isDeerDeath = false;
			this.gameObject.GetComponent<Animation>().Play ("run");
		}
	}
	void InitializeDeath()
	{
		Handheld.Vibrate();
		// Half time scale slows the death scene. The cameras and UI are swapped here and swapped
		// back in Normalizing.
		Time.timeScale = 0.5f;
		SideCamera.SetActive (true);
		MainCamera.SetActive (false);
		Controls.SetActive (false);
		Bars.SetActive (false);
		Skip.SetActive (true);
		AttackButton.SetActive (false);
		
		
		Source.GetComponent<Animation>().Play ("attack");
		StaticVariables.isDeathAppear = true;
        StaticVariables.NoofAnimalsDied++;
		
		this.gameObject.GetComponent<Animation>().Play ("death");
		StartCoroutine(Normalizing());
		// Coroutines stop when their object is destroyed, so Normalizing finishes only if Source's
		// attack clip is shorter than this 5-second delay. Both are measured in scaled time.
		Destroy(this.gameObject, 5);
		
		StaticVariables.CrocodileHealth = false;
	}
	System.Collections.IEnumerator Normalizing()
	{
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
		StaticVariables.isDeathAppear = false;
			
		Time.timeScale = 1f;
		SideCamera.SetActive (false);
		MainCamera.SetActive (true);
		Bars.SetActive (true);
		Controls.SetActive (true);
		Skip.SetActive (false);
		AttackButton.SetActive (true);
		Source.GetComponent<Animation>().Play ("idle");
	}
}
