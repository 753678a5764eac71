/*
 * On each late update, a held mouse button or touch either fires one bullet, when it hits an
 * object tagged FireButton, or turns this object about z toward the pointer. Releasing re-arms
 * firing, so holding the button fires only once. Bullets come from a pool created in Start, each
 * shot counts against maxBullets, and OnGUI shows how many remain.
 */
using UnityEngine;

public class HeroTankScript : MonoBehaviour {

    public int maxBullets = 10;
    public Camera cam;
    public Bullet BulletPrefab;
    private int counterBullet;
    public GUIStyle textStyle;
    public float BULLETSPEED;
    /// <summary>
    /// Cleared after a shot and set again only when no button is held, so each press fires at most
    /// one bullet.
    /// </summary>
    bool isFireActive = true;
    void Start()
    {
        ObjectPool.CreatePool<Bullet>(BulletPrefab);
    }

    public Transform Target;
    public float RotationSpeed;
    private Quaternion _lookRotation;
    private Vector3 _direction;


    void LateUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            GameObject touchedObj = GetTouchedGameObj(Input.mousePosition);
            if (touchedObj != null && touchedObj.tag == "FireButton")
            {
                if (isFireActive)
                {
                    FireBulletButtonPressed();
                    isFireActive = false;
                }
            }
            else
            {
                // Any held touch that is not on the fire button turns the gun towards the touch
                // point; getAngle returns radians, which Mathf.Rad2Deg turns into degrees.
                float angle = UtilMethods.getAngle(Camera.main.ScreenToWorldPoint(Input.mousePosition), this.transform.position);

                float angle2 = Mathf.Rad2Deg * angle;

                transform.localRotation = Quaternion.Euler(0, 0, angle2);
            }
        }
        else
        {
            isFireActive = true;
        }
    }


    public GameObject GetTouchedGameObj(Vector3 tapPosition)
    {
        if (cam != null)
        {
            RaycastHit rayHit;
            // The ray reaches twice the camera's far plane. A miss, or a missing cam, returns
            // null, which LateUpdate treats as aiming.
            if (Physics.Raycast(cam.ScreenPointToRay(tapPosition), out rayHit, cam.far * 2))
            {
                return rayHit.transform.gameObject;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }
    void OnGUI()
    {
        // Shows maxBullets minus shots fired, e.g. 10 - 3 = 7.
        GUI.Label(new Rect(500, 10, 30, 300), "Bullets : " + (maxBullets - counterBullet), textStyle);
    }

    public void FireBulletButtonPressed()
    {
        if (maxBullets > counterBullet)
        {
            counterBullet++;
            // The first child's position is the spawn point, and the offset from this object's
            // centre to it sets the impulse direction.
            Vector3 temp = gameObject.transform.GetChild(0).position;
            Bullet newBullet = ObjectPool.Spawn(BulletPrefab, temp, transform.rotation);
            newBullet.resetBullet();
            newBullet.gameObject.rigidbody.AddForce((temp - transform.position).normalized * BULLETSPEED, ForceMode.Impulse);
        }
        else
        {
            Debug.Log("No More Bullets");
        }
    }


}
