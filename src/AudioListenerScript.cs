/*
 * Central sound player. Awake adds one AudioSource per clip to this object, each with its own loop
 * flag and volume, and playMusic chooses which source to start from an integer code. Other scripts
 * find this component on the HudCamera object and pass those codes. The soundsEnabled static flag
 * gates every code except -100, and -2 only acts when sound is off. Many codes skip a replay while
 * their source is already playing, so calling them every frame does not restart the clip.
 */
using UnityEngine;

public class AudioListenerScript : MonoBehaviour
{
	
	//Audios Clips references(mp3's, ogg's files)
	public AudioClip HowlingClip;
	public AudioClip DeathClip;
	public AudioClip bgMusic;
	public AudioClip tigerAttackClip;
	public AudioClip CrocodileAttackClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelFailClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip tigerDeathClip;
	public AudioClip smallAttackClip;
	public AudioClip runClip;
	public AudioClip waterSplashClip;
	public AudioClip crashClip;
	public AudioClip ElephantClip;
	public AudioClip zebraClip;
	public AudioClip wolfClip;
	public AudioClip horseClip;
	public AudioClip elephentRoar;
	
	//Audio Sources
	private AudioSource HowlingSource;
	private AudioSource DeathSource;
	private AudioSource bgMusicAudioSource;
	private AudioSource tigerAttackSource;
	private AudioSource CrocodileAttackSource;
	private AudioSource LevelCompleteSource;
	private AudioSource LevelFailSource;
	private AudioSource eatingSource;
	private AudioSource buttonClickSource;
	private AudioSource tigerDeathSource;
	private AudioSource smallAttackSource;
	private AudioSource runSource;
	private AudioSource crashSource;
	private AudioSource waterSplashSource;
	private AudioSource ElephantSource;
	private AudioSource zebraSource;
	private AudioSource horseSource;
	private AudioSource wolfSource;
	private AudioSource elephentroarSource;

    /// <summary>
    /// runningSound gets its own looping source, which code 100 starts and code -100 stops.
    /// </summary>
    public AudioClip runningSound;


    private AudioSource runningLion;
    
	void Start()
	{
		// Resetting timeScale at start keeps any slow motion or pause left from earlier from
		// carrying into this scene.
		Time.timeScale = 1; //Time.timeScale property controls the speed of Time.deltaTime which 'in turn' controls the speed for the entire physics loop.
	}
	
	/// <summary>
	/// Each call adds a new AudioSource component to this GameObject. That is why sources are
	/// created once in Awake and kept in fields.
	/// </summary>
	AudioSource getAudioSource(AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource temp = gameObject.AddComponent<AudioSource>();
		temp.clip = clip;
		temp.loop = loop;
		temp.playOnAwake = playAwake;
		temp.volume = vol;
		return temp;
	}
	
	/// <summary>
	/// Awake runs before any Start, so the sources exist before other scripts find this component
	/// in their Start methods and call playMusic.
	/// </summary>
	void Awake() 
	{
		// Only the background music plays on awake and loops, at half volume.
		bgMusicAudioSource = getAudioSource(bgMusic, true, true,0.5f);
		tigerAttackSource = getAudioSource(tigerAttackClip, false, false, 1f);
		// AudioSource volume is limited to the range 0 to 1, so 3f acts as full volume.
		CrocodileAttackSource = getAudioSource(CrocodileAttackClip, false, false, 3f);
		LevelCompleteSource = getAudioSource(LevelCompleteClip, false, false,1f);
		LevelFailSource = getAudioSource(LevelFailClip, false, false,1f);
		eatingSource = getAudioSource(eatingClip, false, false,0.5f);
		tigerDeathSource = getAudioSource(tigerDeathClip, false, false,1f);
		smallAttackSource = getAudioSource(smallAttackClip, false, false,1f);
		crashSource = getAudioSource(crashClip, false, false,1f);
		// The run clip plays at a tenth of full volume.
		runSource = getAudioSource(runClip, false, false,0.1f);
		waterSplashSource = getAudioSource (waterSplashClip, false, false, 1f);
		HowlingSource = getAudioSource(HowlingClip, false, false,1f);
		ElephantSource = getAudioSource(ElephantClip, false, false, 1f);
		zebraSource = getAudioSource (zebraClip, false, false, 1f);
		horseSource = getAudioSource (horseClip, false, false, 1f);
		wolfSource = getAudioSource (wolfClip, false, false, 1f);
		DeathSource = getAudioSource(DeathClip, false, false,1f);
		elephentroarSource = getAudioSource(elephentRoar, false, false, 1f);
		buttonClickSource = getAudioSource (buttonClick, false, false, 1f);
        // This source loops but does not play on awake. Code 100 sets loop and volume again
        // because code -100 turns both off.
        runningLion = getAudioSource(runningSound, true, false, 1f);
	}
	
	/// <summary>
	/// The parameter is a sound code. Codes 0, 1, 3 to 9, 11, 12, 13 and 100 play only when their
	/// source is idle. Codes 2, -1, 111, 121, 131, 141 and 500 to 502 restart their clip on
	/// every call. Unmatched codes do nothing.
	/// </summary>
	public void playMusic(int animation)
	{
            // Code -100 is handled before the soundsEnabled check, so the running loop stops even
            // with sound off. It zeroes volume and loop, which code 100 must restore.
            if (animation == -100)
            {
                runningLion.volume = 0;
                runningLion.loop = false;
                runningLion.Stop();
            }
			
        if (StaticVariables.soundsEnabled)
        {
            // Codes 0 and 111 share tigerAttackSource: code 0 waits for the clip to finish, while
            // code 111 restarts it.
            if (animation == 0 && !tigerAttackSource.isPlaying)    //Tiger attack sound
            {
                tigerAttackSource.Play();
            }
            else if (animation == 1 && !CrocodileAttackSource.isPlaying)    //Crocodile attack sound
            {
                CrocodileAttackSource.Play();
            }
            else if (animation == 3 && !LevelCompleteSource.isPlaying)   //level complete sound
            {
                LevelCompleteSource.Play();
            }
            else if (animation == 4 && !LevelFailSource.isPlaying)   //level fail sound
            {
                LevelFailSource.Play();
            }
            else if(animation == 2)   //eating sound
            {
                eatingSource.Play();
            }
            else if (animation == -1)    //bgmusic
            {
                bgMusicAudioSource.Play();
            }
            else if (animation == 111) //Londo Sher attack
            {
                tigerAttackSource.Play();
            }
            else if (animation == 121) //Elephant attack
            {
                elephentroarSource.Play();
            }
            else if (animation == 131) //wolf attack
            {
                wolfSource.Play();
            }
            else if (animation == 141) //horse attack
            {
                horseSource.Play();
            }
            else if (animation == 500)    //Fox death sound
            {
                // Several codes share sources: 500 uses the zebra clip, 131 and 501 use the wolf
                // clip, and 141 and 502 use the horse clip.
                zebraSource.Play();
            }
            else if (animation == 501)    //Jackal death sound
            {
                wolfSource.Play();
            }
            else if (animation == 502)    //Rhinocokaras death sound
            {
                horseSource.Play();
            }
            else if (animation == 5)    //Tiger death sound
            {
                if (!tigerDeathSource.isPlaying)
                {
                    tigerDeathSource.Play();
                }
            }
            else if (animation == 6)    //small attack sound
            {
                if (!smallAttackSource.isPlaying)
                {
                    smallAttackSource.Play();
                }
            }
            else if (animation == 7)    //run sound
            {
                if (!runSource.isPlaying)
                {
                    runSource.Play();
                }
            }
            else if (animation == 8)    //swim sound
            {
                if (!waterSplashSource.isPlaying)
                {
                    waterSplashSource.Play();
                }
            }
            else if (animation == 9)    //train sound
            {
                if (!crashSource.isPlaying)
                {
                    crashSource.Play();
                }
            }
            
            else if (animation == 11)    //leopard death sound
            {
                if (!HowlingSource.isPlaying)
                {
                    HowlingSource.Play();
                }
            }
            else if (animation == 12)    //rhino death sound
            {
                if (!DeathSource.isPlaying)
                {
                    DeathSource.Play();
                }
            }
            else if (animation == 13)    //deathsound sound
            {
                if (!ElephantSource.isPlaying)
                {
                    ElephantSource.Play();
                }
            }
            else if (animation == 100)    //running sound
            {
                // If the loop is already playing it is left alone, so calling this every frame
                // keeps one continuous loop.
                if (!runningLion.isPlaying)
                {
                    runningLion.volume = 1;
                    runningLion.loop = true;
                    runningLion.Play();
                }
            }
        }
        else
        {
            // With sound disabled, only code -2 does anything, stopping the background music. With
            // sound enabled, -2 matches no branch.
            if (animation == -2)
            {
                print("stop bg music");
                bgMusicAudioSource.Stop();
            }
        }
		
	}

    /// <summary>
    /// Restarts the click clip on each press, and plays nothing while sounds are disabled.
    /// </summary>
    public void playButtonClickSound()
    {
        if(StaticVariables.soundsEnabled)
        buttonClickSource.Play();
    }
	
	/// <summary>
	/// Stops only the code 7 run clip, not the looping runningLion source.
	/// </summary>
	public void stopWalkingSound()
	{
		runSource.Stop ();
	}
}
