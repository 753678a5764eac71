/*
 * While the hero is alive, reads the aim joystick each frame and rotates that input into world
 * space through the parent transform. Whenever the result has a non-zero x or y, it passes the
 * stick and base positions plus the x component to PlayerControlScript.setTopRotation and calls
 * showRedLight. Start finds every collaborator by name or tag and makes one reading before the
 * first Update.
 */
using UnityEngine;

public class JoystickAimInputController : MonoBehaviour
{
    CNAbstractController MovementJoystick;
    Transform _mainCameraTransform;
    Transform _transformCache;
    Transform _playerTransform;
    PlayerControlScript player;
    GameObject MovementJoystickAnim;
    GameObject stick;
    GameObject stickbase;

    Civilian Hero;

    void Start()
    {

        Hero = GameObject.FindGameObjectWithTag("Hero").GetComponent<Civilian>();
        MovementJoystick = GameObject.Find("CNJoystickMovementAim").GetComponent<CNAbstractController>();
        MovementJoystickAnim = GameObject.Find("CNJoystickMovementAim");

        // The Stick and Base children supply the two positions that setTopRotation receives, so
        // both children must exist under the joystick object.
        stick = MovementJoystickAnim.transform.FindChild("Stick").gameObject;
        stickbase = MovementJoystickAnim.transform.FindChild("Base").gameObject;

        _transformCache = GetComponent<Transform>();
        _playerTransform = _transformCache.FindChild("Cocoon");

        player = GameObject.FindGameObjectWithTag("PlayerScript").GetComponent<PlayerControlScript>();
        joystickMovement();
    }

    void Update()
    {
        if (Hero.isAlive)
        {
            joystickMovement();
        }
    }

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
        // TransformDirection uses the parent's rotation, so this object needs a parent.
        movement = transform.parent.transform.TransformDirection(movement);



        // With the stick centred, x and y are both zero and neither setTopRotation nor
        // showRedLight is called that frame.
        if (movement.x > 0 || movement.x < 0 || movement.y > 0 || movement.y < 0)
        {
            player.setTopRotation(stick.GetComponent<Transform>().position, stickbase.GetComponent<Transform>().position, movement.x);

        }
        if (movement.x != 0 || movement.y != 0)
        {
            player.showRedLight();
        }
    }
}
