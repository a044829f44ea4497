/*
 * A mouse-or-touch version of the player joystick, with fixed lion clips and no stamina. On iPhone
 * and Android it rescans every touch each frame and follows the finger that hits the joystick
 * texture. On other platforms, pressing the mouse button on the texture starts control and
 * releasing it ends control. While control is held and the pointer is in the left quarter of the
 * screen, moveJoyStick sets speed and animation and moveHorseWithRotation moves the
 * CharacterController; otherwise the knob snaps back and the idle clip plays.
 */
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour {
	public Transform player;
	public bool isMovingBackWard;
	public GameObject MainCamera;
	private float speed = 1.0f;
	public float playerSpeed = 0.5f;
	public float maxJoyDelta = 0.05f;
	private Vector3 TouchPosition;
	
	private Vector3 joystickOrigionalpos;
	private Vector3 joyDelta; 
	
	private CharacterController controller;
	
	private Transform joyTrans;
	
	public bool isJoyStickTouched;
	private float distanceSpeed;
	private int fingerId;
	public int animIndex = 1;
	public string[] AnimationClipsIdle;
	public string[] AnimationClipsWalk;
	
	private AudioListenerScript mAudioScript;

	void Start () 
	{
		
		joyTrans = transform;
		joystickOrigionalpos = transform.position;
		controller = player.gameObject.GetComponent<CharacterController> ();
		
		AnimationClipsIdle = new string[] { "Lion_Idle", "Lion_Idle", "Lion_Idle" };	
		AnimationClipsWalk = new string[] { "Lion_Run","Lion_Run","Lion_Run" };
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript>();
		controller = player.GetComponent<CharacterController>();
	}
	
	
	void Update () 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			// This is cleared every frame, so control lasts only while a touch is over the texture
			// in that frame.
			isJoyStickTouched = false;
			for(int i = 0; i< Input.touchCount; i++)
			{
				if(GetComponent<GUITexture>() != null)
				{
					if(GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !isJoyStickTouched)
					{
						// The position is saved only on a hit, so on mobile the knob tracks the
						// touch only while it stays over the texture.
						TouchPosition = Input.GetTouch(i).position;
						isJoyStickTouched = true;
						fingerId = Input.GetTouch (i).fingerId;
					}
				}
				// Only the tracked finger ending resets the knob; other fingers lifting are
				// ignored.
				if (Input.GetTouch (i).phase == TouchPhase.Ended){
					if (Input.GetTouch (i).fingerId == fingerId){
						isJoyStickTouched = false;
						joyTrans.position = joystickOrigionalpos;
						fingerId = -1;
						runIdleAnim();
						print("JoystickTouch");
					}
				}
			}	
		}
		else
		{
			// Off a phone the pointer is the mouse.
			TouchPosition = Input.mousePosition;
			if(Input.GetMouseButtonDown(0)){
				if(GetComponent<GUITexture>() != null)
				{
					if(GetComponent<GUITexture>().HitTest(Input.mousePosition))
					{
						isJoyStickTouched = true;
					}
				}
			}
			else if(Input.GetMouseButtonUp(0)){
				isJoyStickTouched = false;
				joyTrans.position = joystickOrigionalpos;
				runIdleAnim();
			}
		}
		
		if(isJoyStickTouched) 
		{
			// The joystick's own pointer: on a phone the finger on the texture, not the first touch.
			if(TouchPosition.x < Screen.width / 4)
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
	
	Vector3 moveJoyStick()
	{
		float cX = Input.mousePosition.x / Screen.width;
		float cY = Input.mousePosition.y / Screen.height;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			cX = TouchPosition.x / Screen.width;
			cY = TouchPosition.y / Screen.height;
		}
		
		// With the default maxJoyDelta of 0.05 the distance never exceeds 0.05, so the run branch
		// below needs a larger value set in the inspector.
		Vector3 moveThePos = Vector3.ClampMagnitude(new Vector3((cX - joystickOrigionalpos.x), (cY - joystickOrigionalpos.y), 0), maxJoyDelta);
		
		moveThePos = moveThePos + joystickOrigionalpos; 
		joyDelta = new Vector3(-1*( moveThePos.y - joystickOrigionalpos.y), 0, moveThePos.x - joystickOrigionalpos.x);
		
		distanceSpeed = Vector3.Distance(moveThePos,joystickOrigionalpos);
		if(joyTrans.position.y < 0.11)
		{
			isMovingBackWard = true;
		}
		else
		{
			isMovingBackWard = false;
		}
		
		// For example, a distance of 0.03 backs up at speed -0.5, 0.045 walks at speed 1, and 0.08
		// runs at speed 3 when maxJoyDelta allows it.
		if(distanceSpeed < 0.04 || isMovingBackWard)
		{
			speed = -0.5f;
			print("coming back");
			runWalkAnim(0);
		}
		else if(distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
		{
			speed = 1.0f;
			runWalkAnim(0);
		}
		else if(distanceSpeed > 0.07)
		{
			
			mAudioScript.playMusic(100);
			speed = 3.0f;
			runWalkAnim(1);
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
		if(animIndexX == 1)
		{
			// The speed is set on the shared Lion_Run state, so index 0 sets it back to walk.
			player.GetComponent<Animation>()["Lion_Run"].speed =  5.0f;
		}
		else
		{
			player.GetComponent<Animation>()["Lion_Run"].speed =  1.0f;
		}
		player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);
	}
	
	
	public void moveHorseWithRotation(){
		player.Rotate (player.up * joyDelta.z * speed * 10);
		if (isMovingBackWard){
			controller.Move (player.TransformDirection (Vector3.forward) * Time.deltaTime * playerSpeed * speed);
		}
		else{
			controller.Move (player.TransformDirection (Vector3.forward) * Time.deltaTime * playerSpeed * speed);
		}
	}
}
