/*
 * Holds the player's movement mode and animation helpers. The sneak and run flags stay set while
 * their buttons or keys are held. Helper methods let other scripts check or play the attack, eat,
 * idle, sneak, run and walk clips by the names of the assigned AnimationClips. Update maps space
 * to sneak and Z to run for keyboard play.
 */
using UnityEngine;
public class ClickListeners : MonoBehaviour {
	
	//use for crawl the lion
	[HideInInspector]
	public bool SneekMode_bool;
	
	//use for run the lion
	[HideInInspector]
	public bool RunMode_bool;
	
	///Animations And Sounds Refrences
	
	public Transform player;
	
	//Game Objects
	public GameObject AttackButton;
	
	///Animations
	public AnimationClip AttackAnim;
	public AnimationClip EatAnim;
	public AnimationClip RunAnim;
	public AnimationClip SneekAnim;
	public AnimationClip WalkAnim;
	public AnimationClip IdleAnim;
	public AnimationClip RoarAnim;

    void Awake()
    {
        // Both modes start off before any input is read.
        RunMode_bool = false;
        SneekMode_bool = false;
    }

	void Start(){
		// A timeScale of zero halts time-based motion from the first frame until it is set back.
		Time.timeScale = 0;
	}
	public void SneekButtonClickListener(GameObject sender)
	{
            SneekMode_bool = true;
	}
	
	public void SneekButtonUpClickListener(GameObject sender)
	{
        SneekMode_bool = false;
	}
	
	public void RunModeButtonClickListener(GameObject sender)
	{

        // Run mode cannot change while the attack or eat clip plays, so releasing during those
        // clips leaves RunMode_bool true.
        if (!IsAnimRunning(new string[] { AttackAnim.name, EatAnim.name }))
        {
            RunMode_bool = true;
        }
        
	}
	
	public void RunModeButtonUpClickListener(GameObject sender)
	{
        if (!IsAnimRunning(new string[] { AttackAnim.name, EatAnim.name }))
        {
            RunMode_bool = false;
        }
	}
	
	public void RoarButtonClickListener(GameObject sender)
    {
		// The roar starts only when the idle clip is playing.
		if (GetComponent<Animation>().IsPlaying (IdleAnim.name))
        {
			if(!this.gameObject.GetComponent<AudioSource>().isPlaying)
			{
				if(StaticVariables.soundsEnabled)
				{
				}
			}
			GetComponent<Animation>().Play(RoarAnim.name);
		}
	}
	
	/// <summary>
	/// Returns true at the first name that is playing. An empty array gives false.
	/// </summary>
	private bool IsAnimRunning(string[] animsName)
	{
        foreach (string anim in animsName)
        {
            if (GetComponent<Animation>().IsPlaying(anim))
               return true;
        }

        return false;
	}
	
	public bool IsAttackAnimPlaying()
	{
		if(GetComponent<Animation>().IsPlaying (AttackAnim.name))
			return true;
		
		return false;
	}
	
	public bool IsEatAnimPlaying()
	{
		if (GetComponent<Animation>().IsPlaying (EatAnim.name))
			return true;
		
		return false;
	}
	
	public void RunIdleAnim()
	{
        // The guard avoids restarting idle and avoids cutting off attack, eat or roar. Stop clears
        // every playing clip before idle starts.
        if (!GetComponent<Animation>().IsPlaying(AttackAnim.name) && !GetComponent<Animation>().IsPlaying(EatAnim.name) && 
		    !GetComponent<Animation>().IsPlaying(RoarAnim.name) && !GetComponent<Animation>().IsPlaying(IdleAnim.name) )
		{
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().Play(IdleAnim.name);
		}
	}
	
	public void RunWalkAnim(int caseNumber)
	{
		// 0 plays sneak, 1 plays run and 2 plays walk. Any other number plays nothing.
		switch(caseNumber)
		{
			case 0:	GetComponent<Animation>().Play(SneekAnim.name); break;
			case 1:	GetComponent<Animation>().Play(RunAnim.name); break;
			case 2:	GetComponent<Animation>().Play(WalkAnim.name); break;
			default : new MissingReferenceException("invalid case number"); break;
		}
	}
	
	void Update()
	{
        // Only one of these key events is handled per frame, in this order. Space also triggers
        // the attack in AttackButtonScript's Update, so pressing it both sets sneak mode and
        // attacks.
        if (Input.GetKeyDown("space"))
        {
            SneekButtonClickListener(AttackButton);
        }
        else if (Input.GetKeyUp("space"))
        {
            SneekButtonUpClickListener(AttackButton);
        }
        else if (Input.GetKeyDown(KeyCode.Z))
        {
            RunModeButtonClickListener(AttackButton);
        }
        else if (Input.GetKeyUp(KeyCode.Z))
        {
            RunModeButtonUpClickListener(AttackButton);
        }
	}
	
	void OnApplicationQuit(){
	}
}
