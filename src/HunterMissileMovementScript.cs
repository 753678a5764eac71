/*
 * Steers a missile toward an object tagged "enemy". On Start it turns toward that target with an
 * iTween rotation that takes longer for larger angles. When the tween ends, startTrackShot begins
 * a homing coroutine after startDelay. Every frame Update rescales the missile by how far it has
 * come: from 0.5 at launch up to 1 at the halfway point and back to 0.5 on arrival. The coroutine
 * speeds the missile along its local x axis up to MAX_SPEED and turns it toward the target at a
 * capped rate, looking up a new enemy when the current one is inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HunterMissileMovementScript : MonoBehaviour {

    /// <summary>
    /// Units moved along local x each frame; followShot grows it by SPEED_STEP per second.
    /// </summary>
    float speed = 0.0001f;
    float X_SPEED = 15f;
    float Y_SPEED = 10f;

    private const float BASE_SCALE = 0.5f;
    private const float SPEED_STEP = 6;
    private const float MAX_SPEED = 10;

#region target
    private GameObject TargetEnemy;
#endregion

    private float startDelay;
    private float maxDistance;
    private float startingDistance;
    private float currentDistance;
    private float currentScale;
    private float coveredDistance;
    private bool hasShotStarted;

#region  values

    /// <summary>
    /// Maximum turn rate in degrees per second for MoveTowardsAngle; 180 means a half turn takes
    /// one second.
    /// </summary>
    private float tolerance = 180;
#endregion

    [SerializeField]
    private tk2dSpriteAnimator SignalAnimator;

    void Start()
    {
        TargetEnemy = GameObject.FindGameObjectWithTag("enemy");

        if (TargetEnemy != null)
        {
            // Starts as the launch distance; Update raises it if the missile ever gets farther
            // away, so coveredDistance stays at or above zero.
            maxDistance = Vector3.Distance(gameObject.transform.position, TargetEnemy.transform.position);
            startingDistance = maxDistance;
            startFollowShot(speed);
        }
    }

    void Update()
    {
        // With no target, e.g. a destroyed one, the missile hides itself and stops its homing
        // coroutine.
        if (TargetEnemy == null)
        {
            gameObject.SetActive(false);
            StopAllCoroutines();
            return;
        }

        currentDistance = Vector3.Distance(gameObject.transform.position, TargetEnemy.transform.position);
        maxDistance = (currentDistance >= maxDistance) ? currentDistance : maxDistance;
        coveredDistance = maxDistance - currentDistance;
        // Example: maxDistance 10 and currentDistance 3 give covered 7, past the halfway mark of
        // 5, so currentScale = 1 - (7 - 5) / 5 = 0.6 and the scale becomes 0.5 + 0.6 * 0.5 = 0.8.
        if (coveredDistance > maxDistance / 2)
        {
            currentScale = 1 - ((coveredDistance - maxDistance / 2) / (maxDistance / 2));
        }
        else
        {
            currentScale = coveredDistance / (maxDistance / 2);
        }

        transform.localScale = new Vector3(BASE_SCALE + (currentScale * BASE_SCALE), BASE_SCALE + (currentScale * BASE_SCALE), 1);

        if (hasShotStarted == false)
        {
        }
    }


    bool initailOutOfBounds = true;
    float distanceDivider = 1f;
    float lastAngle;


    public void startFollowShot(float speed)
    {
        letsRotate();
    }

    public void startTrackShot()
    {
        // Snaps straight at the target and seeds lastAngle, so the first capped turn starts from
        // the real heading rather than from zero.
        calculateProjectile();
        hasShotStarted = true;
        SignalAnimator.gameObject.SetActive(false);
        StartCoroutine(followShot());
    }

    IEnumerator followShot()
    {
        while (true)
        {
            initailOutOfBounds = false;
            // FindGameObjectWithTag returns only active objects, so an inactive target is swapped
            // for another enemy. If none is found, the null check below switches the missile off.
            if (TargetEnemy.activeSelf == false)
            {
                TargetEnemy = GameObject.FindGameObjectWithTag("enemy");
            }
            if (TargetEnemy == null)
            {
                gameObject.SetActive(false);
                StopAllCoroutines();
                yield break;
            }
            yield return new WaitForEndOfFrame();

            // At 60 frames per second each frame adds 6 * 1/60 = 0.1, so the per-frame step
            // reaches the cap of 10 after about 100 frames.
            speed += SPEED_STEP * Time.deltaTime;
            speed = speed > MAX_SPEED ? MAX_SPEED : speed;

            gameObject.transform.Translate(new Vector3(speed, 0, 0));

            float t = UtilMethods.getAngle(TargetEnemy.transform.position, transform.position);

            // Takes the shorter way around and limits the change to tolerance * deltaTime, e.g. 3
            // degrees in a 1/60 s frame.
            float angle = Mathf.MoveTowardsAngle(lastAngle, Mathf.Rad2Deg * t, tolerance * Time.deltaTime);

            transform.localRotation = Quaternion.Euler(0, 0, angle);

            lastAngle = angle;
            yield return Constant._sync(this);
        }
    }


    private void calculateProjectile()
    {
        float t = UtilMethods.getAngle(TargetEnemy.transform.position, transform.position);
        float angle2 = Mathf.Rad2Deg * t;
        transform.localRotation = Quaternion.Euler(0, 0, angle2);
        lastAngle = angle2;
    }



    private void bulletRotation()
    {
        Vector3 temp = gameObject.rigidbody.velocity;
        float angle2 = Mathf.Atan2(temp.y, temp.x) * Mathf.Rad2Deg;
        transform.localRotation = Quaternion.Euler(0, 0, angle2);
    }

    private void letsRotate()
    {
        float t = UtilMethods.getAngle(TargetEnemy.transform.position, transform.position);
        float angle = Mathf.Rad2Deg * t;
        Vector3 angleEuler = new Vector3(0, 0, angle);

        // The duration is picked from the absolute target angle, not from how far the current
        // rotation must change.
        float time = setTime(angle);
        if (gameObject != null)
        {
            Hashtable args = new Hashtable();
            args.Add("rotation", angleEuler);
            args.Add("time", time);
            args.Add("oncompletetarget", gameObject);
            args.Add("oncomplete", "onOpeningTurnComplete");
            // iTween calls the completion method on this object by its name string, so
            // onOpeningTurnComplete must keep that exact name.
            iTween.RotateTo(gameObject, args);
        }
    }

    /// <summary>
    /// Maps the angle's absolute value to a duration in 45-degree bands, 0.4 s per band. For
    /// example, -100 falls under 135 and gives 1.2 s, while 360 or more falls through to 1 s.
    /// </summary>
    public float setTime(float pAngle)
    {
        #region Scale-1
        if (Mathf.Abs(pAngle) < 45)
        {
            return .4f;
        }
        #endregion
        #region Scale-2
        if (Mathf.Abs(pAngle) < 90)
        {
            return .8f;
        }
        #endregion
        #region Scale-3
        if (Mathf.Abs(pAngle) < 135)
        {
            return 1.2f;
        }
        #endregion
        #region Scale-4
        if (Mathf.Abs(pAngle) < 180)
        {
            return 1.6f;
        }
        #endregion
        #region Scale-5
        if (Mathf.Abs(pAngle) < 225)
        {
            return 2f;
        }
        #endregion
        #region Scale-6
        if (Mathf.Abs(pAngle) < 270)
        {
            return 2.4f;
        }
        #endregion
        #region Scale-7
        if (Mathf.Abs(pAngle) < 315)
        {
            return 2.8f;
        }
        #endregion
        #region Scale-8
        if (Mathf.Abs(pAngle) < 360)
        {
            return 3.2f;
        }
        #endregion
        return 1f;
    }

    void onOpeningTurnComplete()
    {
        // Invoke also looks up startTrackShot by name, calling it after startDelay seconds.
        Invoke("startTrackShot", startDelay);
    }
}
