/*
 * Drives the player with an on-screen touch joystick and a run mode limited by a stamina slider.
 * Update refills or drains the slider and finds the touch on the joystick texture. moveJoyStick
 * turns that touch into a clamped offset, a speed and an animation, and moveHorseWithRotation then
 * turns and moves the CharacterController. runactive and runUpactive set the run flags, which are
 * cleared when the run button is hidden or stamina runs out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerJoyStick : MonoBehaviour {
	public Transform player;
	public GameObject runButton;
	private CharacterController controller;
	public GameObject MainCamera;
	private float speed = 1.0f;
	public float playerSpeed = 0.5f;
	private float walkSpeed;
	public float maxJoyDelta = 0.05f;
	private int touchToWatch = -1;
	private bool isMovingBackWard;

	private Vector3 joystickOrigionalpos;
	private Vector3 joyDelta; 

	//Hud Variables
	public Slider slider;
	private Transform joyTrans;

	public bool reduce;
	public bool isJoyStickTouched;
	public bool isrunning;
	private int animIndex = 1;
	private float distanceSpeed;
	public GameObject AttackButton;
	private string[] AnimationClipsIdle;
	private string[] AnimationClipsWalk;
	private AudioListenerScript mAudioScript;
	public bool isWallAppear;

	void Start () 
	{
		slider = GameObject.Find("Slider_Energy").GetComponent<Slider>();
		slider.interactable = false;
		
		joyTrans = transform;
		joystickOrigionalpos = transform.position;
		walkSpeed = playerSpeed;
		controller = player.gameObject.GetComponent<CharacterController> ();

		AnimationClipsIdle = new string[] { "idle", "idle", "idle"};	
		AnimationClipsWalk = new string[] {"walk","walk","run2"};
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();
		controller = player.GetComponent<CharacterController>();
		mAudioScript.playMusic(-1);
	}


	void Update () 
	{

		if(!reduce)
		{
			// The change is per frame, not per second: at 0.0021 a frame, a range of 1 takes about
			// 476 frames, roughly eight seconds at 60 fps.
			slider.value = slider.value  + 0.0021f;
		}
		if(reduce)
		{
			slider.value = slider.value  - 0.0021f;
		}

		// Empty stamina stops the drain and drops the idle cycle back to its first entry.
		if(slider.value <= 0)
		{
			animIndex = 1;
			reduce = false;
		}
		if(!runButton.activeSelf)
		{
			runFalseCheck();
		}
		if(!StaticVariables.game_Pause)
		{
			if(Input.touchCount>0 && !isJoyStickTouched)
			{
				for(int i = 0; i< Input.touchCount; i++)
				{
					if(GetComponent<GUITexture>() != null)
					{
						// Keeps the finger of the first touch over the joystick texture; other
						// touches are ignored until every finger lifts.
						if(GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
						{
							isJoyStickTouched = true;
							touchToWatch = Input.GetTouch(i).fingerId;
							break;
						}
					}
				}	
			}
			else if(Input.touchCount == 0 && isJoyStickTouched)
			{
				isJoyStickTouched = false;
				joyTrans.position = joystickOrigionalpos;
				touchToWatch = -1;
				runIdleAnim(); 
				print("JoystickTouch");

			}
			
			if(isJoyStickTouched && Input.touchCount > 0) 
			{
				if(Input.GetTouch(0).position.x < Screen.width)
				{
					joyTrans.position = moveJoyStick();
					moveHorseWithRotation();
				}
				else
				{
					isJoyStickTouched = false;
					joyTrans.position = joystickOrigionalpos;
					runIdleAnim();
				} 
			}
		}
	}
	
	Vector3 moveJoyStick()
	{
		// The watched finger keeps its id while other fingers come and go, though its index moves.
		Vector2 touch = Input.GetTouch(0).position;
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.GetTouch(i).fingerId == touchToWatch)
			{
				touch = Input.GetTouch(i).position;
			}
		}
		float cX = touch.x / Screen.width;
		float cY = touch.y / Screen.height;
		
		// Touch and knob positions are both in normalized screen units, and the offset from the
		// rest position is clamped to maxJoyDelta (0.05 by default).
		Vector3 moveThePos = Vector3.ClampMagnitude(new Vector3((cX - joystickOrigionalpos.x), (cY - joystickOrigionalpos.y), 0), maxJoyDelta);
		
		moveThePos = moveThePos + joystickOrigionalpos; 
		// Vertical offset goes to x (negated) and horizontal offset to z; only z is used, as the
		// turn rate.
		joyDelta = new Vector3(-1*( moveThePos.y - joystickOrigionalpos.y), 0, moveThePos.x - joystickOrigionalpos.x);

		distanceSpeed = Vector3.Distance(moveThePos,joystickOrigionalpos);
		
		// This reads the knob position from the previous frame, because the new one is assigned
		// only after this method returns.
		if(joyTrans.position.y < 0.11)
		{
			isMovingBackWard = true;
		}
		else
		{
			isMovingBackWard = false;
		}

		if(!isJoyStickTouched)
		{
			reduce = false;
		}

		// Order matters: backing up is checked first, then low stamina forces a walk even while
		// running, then walking, then running.
		if(distanceSpeed < 0.04 && isMovingBackWard && !isrunning)
		{
			speed = -0.5f;
			print("coming back");
			// runWalkAnim handles only indices 1 and 2, so index 0 keeps the current clip.
			runWalkAnim(0);
		}
		else if(slider.value <= 0.05)
		{
			isrunning = false;
			speed = 1.0f;
			runWalkAnim(1);
		}
		else if(distanceSpeed >= 0.04 && !isMovingBackWard && !isrunning)
		{
			speed = 1.0f;
			runWalkAnim(1);
		}
		else if(isrunning && !isMovingBackWard)
		{
			mAudioScript.playMusic(100);
			speed = 3.0f;
			runWalkAnim(2);
		}
		return moveThePos;
	}
	
	public void runIdleAnim()
	{
		mAudioScript.playMusic (-100);
		player.GetComponent<Animation>().Play(AnimationClipsIdle[animIndex]);
		animIndex++;
		if(animIndex > 2)
		{
			animIndex = 1;
		}

	}
	public void runWalkAnim(int animIndexX)
	{
		// Walking and backing up move at the walk speed; only running raises it.
		playerSpeed = walkSpeed;
		if(animIndexX == 1)
		{
			mAudioScript.playMusic (-100);
			player.GetComponent<Animation>()["walk"].speed = 1.0f;
			player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);
		}
		else if(animIndexX == 2 && isrunning)
		{
			playerSpeed = 7.0f;
			player.GetComponent<Animation>()["run2"].speed =  2.0f;
			player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);
		}

	}

	/// <summary>
	/// Touch down starts running and the stamina drain; runUpactive stops both.
	/// </summary>
	public void runactive(GameObject sender) 
	{
		reduce = true;
		isrunning  = true;
		animIndex = 2;
	}

	public void runUpactive(GameObject sender) 
	{
		reduce = false;
		isrunning  = false;
		animIndex = 1;
	}

	public void runFalseCheck()
	{
		reduce = false;
		isrunning  = false;
		animIndex = 1;
	}

	private IEnumerator tired()
	{
		yield return new WaitForSeconds(20f);
		MainCamera.GetComponent<CameraFilterPack_Blur_Focus>().enabled = false;
		MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2>().enabled = true;
	}

	private IEnumerator tiredup()
	{
		yield return new WaitForSeconds(1f);
		MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2>().enabled = false;
	}

	public void moveHorseWithRotation(){
		// The turn each frame is joyDelta.z × speed × 10 degrees, e.g. 0.3 for a 0.03 sideways
		// offset at speed 1; a negative speed reverses the turn.
		player.Rotate (player.up * joyDelta.z * speed * 10);
		if (isMovingBackWard){
			// The move is deltaTime × playerSpeed × speed along forward, e.g. 0.5 units a second
			// at playerSpeed 0.5 and speed 1; speed -0.5 moves backwards.
			controller.Move (player.TransformDirection (Vector3.forward) * Time.deltaTime * playerSpeed * speed);
		}
		else{
			controller.Move (player.TransformDirection (Vector3.forward) * Time.deltaTime * playerSpeed * speed);
		}
	}
}
