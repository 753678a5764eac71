/*
 * Carries the hero on a moving ladder. While the hero touches it and the joystick has set
 * Constant.isObjectMovingOnLadder, it lowers the hero's gravity to 0.1, raises its mass to 150,
 * and tweens this object linearly to endPos over movingTimeIntial seconds. When the tween ends,
 * flip restores gravity 2 and mass 10 and clears the flag. After 0.1 s it swaps startPos and
 * endPos, so the next ride goes back. isMoving keeps repeated collision callbacks from starting a
 * second ride mid-tween.
 */
using UnityEngine;
using System.Collections;

public class LadderHandler : MonoBehaviour
{

    public float movingTimeIntial = 5, timeToWait = 3;
    public Transform endPos;
    public Transform startPos;
    Transform Pos;
    bool isMoving;
    GameObject movingObj;
    // Use this for initialization
    void Start()
    {

    }

    void OnCollisionStay2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag.Equals("Hero")&& Constant.isObjectMovingOnLadder && !isMoving)
        {
            movingObj = colObj.gameObject;
            moveObj();
        }
    }
    void moveObj()
    {
        isMoving = true;
        movingObj.GetComponent<Rigidbody2D>().gravityScale = 0.1f;
        movingObj.GetComponent<Rigidbody2D>().mass = 150;
        moveObjects();
     
    }
    
    void moveObjects()
    {
        Debug.LogError("moveObjects");
        // "islocal" makes iTween treat endPos.localPosition as a position in this object's parent
        // space, and "oncomplete" calls flip by name.
        iTween.MoveTo(gameObject, iTween.Hash("position", endPos.localPosition, "time", movingTimeIntial, "easetype", iTween.EaseType.linear, "oncomplete", "flip", "islocal", true));
    }
    public void flip()
    {
        movingObj.GetComponent<Rigidbody2D>().gravityScale = 2;
        movingObj.GetComponent<Rigidbody2D>().mass = 10;
        Constant.isObjectMovingOnLadder = false;
        isMoving = false;
        StartCoroutine(waitAndMove());
    }
    IEnumerator waitAndMove()
    {
        yield return new WaitForSeconds(0.1f);
        // Swaps the two targets through Pos, so rides alternate between the two positions.
        Pos = endPos;
        endPos = startPos;
        startPos = Pos;
    }
    
}
