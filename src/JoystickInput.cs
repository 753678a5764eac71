/*
 * Turns movement-joystick input into walking, escalator and ladder actions, writing the outcome
 * into static flags on Constant that other scripts read. Update reads the stick only when the hero
 * is alive, not on an escalator, not on a lift and the joystick is enabled, with no level-failed
 * screen and either no level-complete screen or a lift-based level. Otherwise it sets both
 * animators to idle. CommonMovementMethod reduces the stick to a unit direction. Sideways tilt
 * sets the Rigidbody2D velocity, walk animation, sound, facing and Constant.userDirection. Strong
 * vertical tilt starts escalators or the ladder and halts walking.
 */
using UnityEngine;

public class JoystickInput : MonoBehaviour
{

    RayDeflection RDScript;
    CNAbstractController MovementJoystick;
    float h, v;
    public float movementSpeed = 5, timeToWait = 2;
    bool shouldMove = false;

    GameObject lift;

    bool shouldMoveLeft;
    Civilian Hero;

    int fingerIdOnPlayerMovement = -1;
    int fingerIdOnStickMovement = -1;

    public bool useAxisInput = true;

    int nbTouches = 0;
    bool isStickmanMoving = false;
    public GameObject PlyerDirectionHandle;
    public Animator anim;

    Transform _mainCameraTransform;
    Transform _transformCache;
    Transform _playerTransform;
    PlayerControlScript player;
    RaycastHit hit;
    Touch touch;

    bool isUserMovingAnim = false;


    public LayerMask touchInputMask;

    int playerId = 0;


    PlayerArmAnim playerArmAnim;
    public Animator animArm;


    GameObject TutorialHandler;
    GameObject lvl1Tutorial;
    int i;
    void Start()
    {
        // Start must run before Update, which relies on the hero, the joystick and the topCenter
        // scripts cached here.
        Hero = GameObject.FindGameObjectWithTag("Hero").GetComponent<Civilian>();
        MovementJoystick = GameObject.Find("CNJoystickMovement").GetComponent<CNAbstractController>();
        playerArmAnim = GameObject.Find("topCenter").GetComponent<PlayerArmAnim>();
        _transformCache = GetComponent<Transform>();
        _playerTransform = _transformCache.FindChild("Cocoon");

        player = GameObject.Find("topCenter").GetComponent<PlayerControlScript>();

        Input.multiTouchEnabled = true;
        i = 0;
        // The AudioSource on this object starts when walking begins and is stopped on each path
        // that ends walking.
        audio = GetComponent<AudioSource>();
        tutorialHandling();
    }

    AudioSource audio;

    void Update()
    {
        if (Hero.isAlive && !Constant.PlayerOnEscalator)
        {
            if (!Constant.isLevelCompletedShown || Constant.isLiftBasedLevel)
            {
                if (!Constant.isLevelFailedShown && !Constant.PlayerOnLift && Constant.isJoystickEnable)
                {
                    joystickMovement();
                }
                else
                {
                    animArm.SetInteger("states", 0);
                    anim.SetInteger("state", 0);
                }
            }
            else
            {
                animArm.SetInteger("states", 0);
                anim.SetInteger("state", 0);
            }
        }
        else
        {
            animArm.SetInteger("states", 0);
            anim.SetInteger("state", 0);
        }
    }


    bool isObjectMoving;


    public void joystickMovement()
    {
        Vector3 movement = new Vector3(MovementJoystick.GetAxis("Horizontal"), MovementJoystick.GetAxis("Vertical"), 0);
        CommonMovementMethod(movement);
    }

    private void MoveWithEvent(Vector3 inputMovement)
    {
        Vector3 movement = new Vector3(inputMovement.x, 0, inputMovement.y);
        CommonMovementMethod(movement);
    }

    private void CommonMovementMethod(Vector3 movement)
    {
        movement = transform.parent.transform.TransformDirection(movement);
        movement.y = 0;
        // After the parent rotation, y is zeroed and the vector normalized, so any sideways tilt
        // becomes a unit vector along x, e.g. (0.3, 0.8, 0) with an unrotated parent becomes (1,
        // 0, 0). A purely vertical tilt leaves x at 0.
        movement.Normalize();

        if (movement.x == 1 || movement.x == -1)
        {
            isStickmanMoving = true;
            // Speed is movementSpeed scaled by frame time, e.g. 5 * 1/60 is about 0.083. The
            // current vertical velocity is kept so gravity still applies.
            rigidbody2D.velocity = new Vector2(movement.x * movementSpeed * Time.deltaTime, rigidbody2D.velocity.y);
            // Walking off clears isUsingEscalator when an object named "Escaltor" exists and the
            // hero is not on the upper escalator.
            if (GameObject.Find("Escaltor") != null
                        && Constant.isUsingEscalator
                        && !Constant.UserOnUpperEscalator)
            {
                Constant.isUsingEscalator = false;
            }
            isObjectMoving = true;
            Constant.isPlayerMoving = true;
            Constant.userUsingJoyStick = true;
            if (movement.x < 0)
            {
                Constant.userDirection = Constant.UserDirection.LEFT;
            }
            else
            {
                Constant.userDirection = Constant.UserDirection.RIGHT;
            }

            if (movement.x == 1)
            {
                animArm.SetInteger("states", 1);
                anim.SetInteger("state", 1);
                if (!audio.isPlaying)
                {
                    audio.Play();
                }
                shouldMoveLeft = false;

                // Facing right sets flip true and facing left sets it false, and each side calls a
                // different rotation method on PlayerControlScript.
                PlyerDirectionHandle.GetComponent<Puppet2D_GlobalControl>().flip = true;
                player.ChangeRotationOnPlayerAngle();

            }
            else if (movement.x == -1)
            {
                animArm.SetInteger("states", 1);
                anim.SetInteger("state", 1);


                shouldMoveLeft = true;
                if (!audio.isPlaying)
                {
                    audio.Play();
                }

                PlyerDirectionHandle.GetComponent<Puppet2D_GlobalControl>().flip = false;
                player.ChangeRotationOnPlayerChange();
            }
            else
            {
                Constant.userUsingJoyStick = false;
                anim.SetInteger("state", 0);
                if (audio.isPlaying)
                {
                    audio.Stop();
                }

                animArm.SetInteger("states", 0);
                Constant.isPlayerMoving = false;
            }
        }
        else
        {
            // Without sideways tilt, this branch stops the sound and arm animation, clears
            // joystick use and sets direction to NONE. The x == 0 block further down zeroes the
            // velocity.
            animArm.SetInteger("states", 0);
            if (audio.isPlaying)
            {
                audio.Stop();
            }
            Constant.userUsingJoyStick = false;
            Constant.userDirection = Constant.UserDirection.NONE;
        }

       

        // Pushing up past 0.5 starts every escalator upwards when the hero stands on a lower one,
        // starts the level's ladder, and always halts walking.
        if (MovementJoystick.GetAxis("Vertical") > .5)
        {
            if (GameObject.Find("Escaltor") != null
                && Constant.UserOnEscalator
                && !Constant.UserOnUpperEscalator)
            {

                foreach (GameObject temp in GameObject.FindGameObjectsWithTag("Escalator"))
                {
                    // Each escalator tagged "Escalator" must have a child named EscCollider with
                    // an EscalatorHandler, or this lookup throws.
                    temp.transform.FindChild("EscCollider").GetComponent<EscalatorHandler>().MoveUpOnEscalatore();
                }
                Constant.isUsingEscalator = true;
            }
            if (FindObjectOfType(typeof(LadderHandler)) != null)
            {
                // LadderHandler reads this flag in OnCollisionStay2D and starts a ride while the
                // hero touches the ladder.
                Constant.isObjectMovingOnLadder = true;
            }
            
            if (audio.isPlaying)
            {
                audio.Stop();
            }

            animArm.SetInteger("states", 0);
            anim.SetInteger("state", 0);
            rigidbody2D.velocity = new Vector2(0, 0);

        }
        // Pulling down past 0.55 moves every escalator down only when the hero is on the upper
        // escalator. The escalator check uses the name "Escaltor", while the escalators moved are
        // found by the tag "Escalator". This also starts the ladder and halts the hero.
        if (MovementJoystick.GetAxis("Vertical") < -.55)
        {
            if (GameObject.Find("Escaltor") != null
                &&Constant.UserOnUpperEscalator && Constant.UserOnEscalator)
            {
                Constant.isUsingEscalator = true;
                foreach (GameObject temp in GameObject.FindGameObjectsWithTag("Escalator"))
                {
                    temp.transform.FindChild("EscCollider").GetComponent<EscalatorHandler>().MoveDownOnEscalators();
                }
            }
            if (FindObjectOfType(typeof(LadderHandler)) != null)
            {
                Constant.isObjectMovingOnLadder = true;
            }

            animArm.SetInteger("states", 0);
            anim.SetInteger("state", 0);
            rigidbody2D.velocity = new Vector2(0, 0);
            if (audio.isPlaying)
            {
                audio.Stop();
            }

            Constant.isPlayerMoving = false;
        }
        // Covers both a centred stick and a purely vertical tilt, and zeroes the whole velocity,
        // vertical part included.
        if (movement.x == 0)
        {
            if (rigidbody2D != null)
            {
                rigidbody2D.velocity = new Vector2(0, 0);
            }
            Constant.userUsingJoyStick = false;
            Constant.isPlayerMoving = false;
            anim.SetInteger("state", 0);

            if (audio.isPlaying)
            {
                audio.Stop();
            }
            animArm.SetInteger("states", 0);
            isObjectMoving = false;
        }

    }

    void tutorialHandling()
    {

       

    }


    /// <summary>
    /// Advances the tutorial found by tag to the step read from lvl1Tutorial, but only while
    /// isObjectMoving is set. That flag is set by sideways walking and cleared when x is zero.
    /// </summary>
    void tutorialMoveToNextStep()
    {
        if (isObjectMoving)
        {
            int tempInt = lvl1Tutorial.GetComponent<TutorialHandler>().getCurrentStep();

            if (GameObject.FindGameObjectWithTag("TutorialHandler") != null)
            {
                GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(tempInt);
            }
        }
        
    }

    

    
}
