/*
 * Drives the player's CharacterController from an on-screen joystick and a run button, and fills
 * or drains an energy slider. Each frame Update moves the energy slider, then looks for a finger
 * that hits this object's GUITexture and stores its fingerId. While that finger is down,
 * moveJoyStick turns it into a clamped offset from the joystick's rest position and picks speed
 * and clip. moveHorseWithRotation then turns and moves the player. runactive and runUpactive set
 * the run state that the slider and moveJoyStick read, and Start needs objects named
 * "Slider_Energy" and "HudCamera" in the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class cyvozarunonlyjoy : MonoBehaviour
{

    public Transform player;
    private CharacterController controller;
    public GameObject MainCamera;
    public GameObject runButton;


    /// <summary>
    /// Set in moveJoyStick when the joystick sits below height .11, and then picks the slow reverse
    /// speed.
    /// </summary>
    private bool isMovingBackWard;
    /// <summary>
    /// Rest position captured in Start. moveJoyStick compares it with touch positions divided by
    /// screen size, so it is read in 0..1 screen fractions.
    /// </summary>
    private Vector3 joystickOrigionalpos;

    /// <summary>
    /// Multiplier shared by turning and moving: -0.5 when backing up, 1 when walking, 3 when
    /// running.
    /// </summary>
    private float speed = 1f;
    public float playerSpeed = 0.5f;
    private float walkSpeed;
    /// <summary>
    /// Radius, in screen fractions, that the joystick offset is clamped to.
    /// </summary>
    public float maxJoyDelta = 0.05f;

    /// <summary>
    /// Horizontal joystick offset lands in z and drives turning; the vertical offset is negated
    /// into x.
    /// </summary>
    private Vector3 joyDelta;
    public Slider slider;
    /// <summary>
    /// -1 means no finger is tracked.
    /// </summary>
    private int touchToWatch = -1;
    private Transform joyTrans;

    /// <summary>
    /// True while running, so Update drains the energy slider instead of filling it.
    /// </summary>
    public bool reduce = false;
    public bool isJoyStickTouched;
    public bool isrunning = false;
    private float distanceSpeed;

    public GameObject AttackButton;

    private string[] AnimationClipsIdle;
    /// <summary>
    /// Index into AnimationClipsIdle; runIdleAnim moves it between 1 and 2, and the run handlers
    /// set it to 1 or 2.
    /// </summary>
    private int animIndex = 1;

    private string[] AnimationClipsWalk;
    AudioListenerScript mAudioScript;
    public bool isWallAppear;

    void Start()
    {
        slider = GameObject.Find("Slider_Energy").GetComponent<Slider>();
        slider.interactable = false;
        joyTrans = transform;
        joystickOrigionalpos = transform.position;
        // Keeps the inspector speed so runWalkAnim can restore it after running raises
        // playerSpeed.
        walkSpeed = playerSpeed;
        controller = player.gameObject.GetComponent<CharacterController>();

        AnimationClipsIdle = new string[] { "Lion_Idle", "Lion_Idle", "Lion_Idle"};
        AnimationClipsWalk = new string[] { "Lion_Walk", "Lion_Walk", "Lion_Run"};
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();





        controller = player.GetComponent<CharacterController>();



        mAudioScript.playMusic(-1);
    }

    void Update()
    {



        // The step is per frame, not per second: at 60 fps the bar gains about .126 a second. The
        // Slider clamps the value to its range.
        if (!reduce)
        {
            slider.value = slider.value + .0021f;


        }



        if (reduce)
        {
            slider.value = slider.value - .0021f;

        }

        // An empty bar stops the drain, but isrunning stays set; moveJoyStick clears it through
        // its low-energy branch.
        if (slider.value <= 0)
        {
            animIndex = 1;
            reduce = false;




        }

        // While the run button is hidden, the run state is forced off every frame.
        if (runButton.activeSelf == false)
        {
            runFalseCheck();
        }


        if (!StaticVariables.game_Pause)
        {
            // A new finger is looked for only while none is held, and the first touch inside the
            // GUITexture wins.
            if (Input.touchCount > 0 && isJoyStickTouched == false)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (GetComponent<GUITexture>() != null)
                    {
                        if (GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
                        {
                            isJoyStickTouched = true;
                            // The finger's id, which stays while other fingers come and go.
                            touchToWatch = Input.GetTouch(i).fingerId;
                            break;
                        }
                    }
                }
            }
            else if (Input.touchCount == 0 && isJoyStickTouched == true)
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;
                touchToWatch = -1;
                runIdleAnim();


                print("JoystickTouch");

            }
            if (isJoyStickTouched == true && Input.touchCount > 0)
            {
                // Tests the first touch, not the watched finger; if its x reaches the screen
                // width, the joystick is released as if lifted.
                if (Input.GetTouch(0).position.x < Screen.width)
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
        // Falls back to the first touch when the watched fingerId is not found.
        Vector2 touch = Input.GetTouch(0).position;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId == touchToWatch)
            {
                touch = Input.GetTouch(i).position;
            }
        }
        // Example on 1920x1080 with rest (0.1, 0.1): a touch at (960, 270) gives (0.5, 0.25), an
        // offset of (0.4, 0.15) with length about .427. Clamped to .05, that becomes about
        // (0.0468, 0.0176) before the rest position is added back.
        float TouchPosX = touch.x / Screen.width;
        float TouchPosY = touch.y / Screen.height;
        Vector3 moveThePos = new Vector3(TouchPosX - joystickOrigionalpos.x, TouchPosY - joystickOrigionalpos.y, 0);
        moveThePos = Vector3.ClampMagnitude(moveThePos, maxJoyDelta) + joystickOrigionalpos;

        joyDelta = new Vector3(-1 * (moveThePos.y - joystickOrigionalpos.y), 0, moveThePos.x - joystickOrigionalpos.x);
        // Ranges from 0 up to maxJoyDelta.
        distanceSpeed = Vector3.Distance(moveThePos, joystickOrigionalpos);

        // Reads joyTrans.position before Update assigns this frame's result, so the backward flag
        // follows the previous frame's placement.
        if (joyTrans.position.y < .11)
        {
            isMovingBackWard = true;
        }
        else
            isMovingBackWard = false;

        if (isJoyStickTouched == false)
        {
            reduce = false;
        }

        // Branch order matters. A small backward push reverses first. Low energy then forces
        // walking even when run is pressed. Then comes a normal walk, and running only when
        // StaticVariables.runvoice is 0. If no branch matches, speed and clip keep last frame's
        // values.
        if (distanceSpeed < .04 && isMovingBackWard == true && isrunning == false)

        {

            speed = -0.5f;
            print("coming back");
            runWalkAnim(0);
        }
        else if (slider.value <= .05f)
        {

            isrunning = false;
            speed = 1;
            runWalkAnim(1);
        }
        else if (distanceSpeed >= .04 && isMovingBackWard == false && isrunning == false)
        {

            speed = 1;

            runWalkAnim(1);
        }

        else if (isrunning == true && isMovingBackWard == false && StaticVariables.runvoice == 0)
        {
            // Runs every frame the run branch is taken.
            mAudioScript.playMusic(100);
            speed = 3f;
            runWalkAnim(2);


        }

        return moveThePos;
    }


    /// <summary>
    /// Clears the run state; Update calls it each frame the run button is hidden.
    /// </summary>
    public void runFalseCheck()
    {
        reduce = false;
        isrunning = false;
        animIndex = 1;

    }




    /// <summary>
    /// Every entry in AnimationClipsIdle names the same idle clip, so cycling animIndex does not
    /// change what plays.
    /// </summary>
    public void runIdleAnim()
    {
        mAudioScript.playMusic(-100);
        player.GetComponent<Animation>().Play(AnimationClipsIdle[animIndex]);

        animIndex++;
        if (animIndex > 2)
        {
            animIndex = 1;
        }


    }

    /// <summary>
    /// Index 0 plays no clip here. Each call puts playerSpeed back to the walk speed, and index 2
    /// raises it to 7 while running.
    /// </summary>
    public void runWalkAnim(int animIndexX)
    {
        playerSpeed = walkSpeed;
        if (animIndexX == 1)
        {
            mAudioScript.playMusic(-100);
            player.GetComponent<Animation>()["Lion_Walk"].speed = 1;
            player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);

        }
        else if (animIndexX == 2 && isrunning == true)
        {
            playerSpeed = 7f;
            player.GetComponent<Animation>()["Lion_Run"].speed = 1;
            player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);

        }



    }

    /// <summary>
    /// Run button press: starts the energy drain; sender is not read.
    /// </summary>
    public void runactive(GameObject sender)
    {

        reduce = true;

        isrunning = true;
        animIndex = 2;


    }

    /// <summary>
    /// Run button release: stops the drain and returns to walking.
    /// </summary>
    public void runUpactive(GameObject sender)
    {
        reduce = false;

        isrunning = false;
        animIndex = 1;

    }







    /// <summary>
    /// After 20 s of scaled time, swaps the MainCamera blur filter for the distortion filter.
    /// </summary>
    IEnumerator tired()
    {



        yield return new WaitForSeconds(20f);
        MainCamera.GetComponent<CameraFilterPack_Blur_Focus>().enabled = false;
        MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2>().enabled = true;



    }



    /// <summary>
    /// After 1 s, turns the distortion filter off again.
    /// </summary>
    IEnumerator tiredup()
    {

        yield return new WaitForSeconds(1f);
        MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2>().enabled = false;



    }



    /// <summary>
    /// Turning is not scaled by deltaTime: with joyDelta.z at .05 and speed 1, it adds 0.5 degrees
    /// a frame. Moving forward covers playerSpeed*speed units a second, for example 0.5 when
    /// walking, 7*3 = 21 when running and 0.5*-0.5 = -0.25 when backing up. The sign of speed
    /// carries the direction.
    /// </summary>
    public void moveHorseWithRotation()
    {
        player.Rotate(player.up * joyDelta.z * speed * 10); // for rotating the body using joystick
        if (isMovingBackWard)
        {
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
        }
        else
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
    }




}
