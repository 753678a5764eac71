using UnityEngine;


public class LadderGroundHandler : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reacts only to the "Hero" tag while a ladder move is running.
    /// </summary>
    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag.Equals("Hero") && Constant.isObjectMovingOnLadder)
        {

        }
    }
}
