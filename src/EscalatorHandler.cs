/*
 * Carries the Hero along an escalator in three stages. MoveUpOnEscalatore or MoveDownOnEscalators
 * starts a horizontal walk toward the escalator. The trigger then cancels that walk, disables
 * physics and slides the Hero between startPos and endPos. MoveStraight finishes with a short
 * horizontal step and then restores physics and the flags. The two direction flags act as a lock,
 * so a second request is ignored until the ride ends.
 */
using UnityEngine;
using System.Collections;

public class EscalatorHandler : MonoBehaviour {
	public Transform endPos;
	public GameObject ground;
	public GameObject ConcWall;
	public GameObject ConcWallUpper;
	public Transform startPos;
	private Transform Pos;

	private bool isDone;

	private GameObject objectToMove;
	public float movingTimeIntial=5f;

	private bool isOnMove;

	public bool isMovingUp=true;

	private bool isPlayerMovingUp;
	private bool isPlayerMovingDown;

	/// <summary>
	/// Holds the Hero's gravity scale saved by DisablePlayerPhysics so EnablePlayerPhysics can put
	/// it back. If EnablePlayerPhysics ran first, it would apply the default of 0.
	/// </summary>
	private float GravityScale;

	public float horzTweenDist=5f;

	private GameObject playerObj;
	void Start () 
	{
		playerObj = GameObject.FindGameObjectWithTag("Hero").gameObject;
		
	}
	
	void Update () {}

	public void MoveUpOnEscalatore()
	{
		// Either direction flag means a ride is under way, so returning here keeps a second tap
		// from restarting the tween mid-ride.
		if(isPlayerMovingUp==true || isPlayerMovingDown==true)
		{
			return;
		}
		isPlayerMovingUp=true;
		Constant.UserOnEscalator=true;
		Constant.PlayerOnEscalator=true;

		// Walks the Hero 200 local units to the right at speed 100, which takes about two seconds
		// unless the trigger cuts it short.
		iTween.MoveTo(GameObject.FindGameObjectWithTag("Hero").gameObject,
		              iTween.Hash("x",GameObject.FindGameObjectWithTag("Hero").gameObject.transform.localPosition.x+200f,
		            		  			"speed",100,
		                            	"easetype",iTween.EaseType.linear,
		                              	"islocal",true
		              ));
		if(Constant.CURRENT_LEVEL == 2 && !PreferenceManager.getHasTutorialPlayed(Constant.CURRENT_LEVEL)) {
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
		}

	}
	
	public void MoveDownOnEscalators()
	{
		if(isPlayerMovingUp==true || isPlayerMovingDown==true)
		{
			return;
		}
		if(Constant.CURRENT_LEVEL == 2 && !PreferenceManager.getHasTutorialPlayed(Constant.CURRENT_LEVEL)) {
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(5);
		}
		
		isPlayerMovingDown=true;
		Constant.UserOnEscalator=true;
		Constant.PlayerOnEscalator=true;
		iTween.MoveTo(GameObject.FindGameObjectWithTag("Hero").gameObject,
		              iTween.Hash("x",GameObject.FindGameObjectWithTag("Hero").gameObject.transform.localPosition.x-200f,
		            		  			"speed",100,
		                              "easetype",iTween.EaseType.linear,
		                              "islocal",true
		                              ));	
	}
	
	void OnTriggerEnter2D(Collider2D colObj)
	{
		// Only a pending ride reacts; otherwise the Hero just crossing the trigger does nothing.
		if(isPlayerMovingUp==true || isPlayerMovingDown==true)
		{
			if(colObj.gameObject.tag.Equals("Hero"))
			{
				isOnMove=true;
				// Removing the iTween component stops the walk-in tween so it does not fight the
				// escalator tween started next.
				Destroy(colObj.gameObject.GetComponent<iTween>());
				DisablePlayerPhysics();
				StartCoroutine(MovePlayerOnEscalators(playerObj));
			}
		}
	}
	
	void OnTriggerStay2D(Collider2D colObj)
	{
		// Stay fires every physics step, so isOnMove stops the ride from being started again once
		// Enter or an earlier Stay has begun it.
		if(isOnMove==true)
			return;
		
		if(isPlayerMovingUp==true || isPlayerMovingDown==true)
		{
			if(colObj.gameObject.tag.Equals("Hero"))
			{
				isOnMove=true;
				Destroy(colObj.gameObject.GetComponent<iTween>());
				DisablePlayerPhysics();
				StartCoroutine(MovePlayerOnEscalators(playerObj));
			}
		}
	}

	void DisablePlayerPhysics()
	{
		playerObj.collider2D.enabled=false;
		playerObj.rigidbody2D.isKinematic=true;
		GravityScale=playerObj.rigidbody2D.gravityScale;
		playerObj.rigidbody2D.gravityScale=0;
		
	}

	void EnablePlayerPhysics()
	{
		playerObj.collider2D.enabled=true;
		playerObj.rigidbody2D.isKinematic=false;
		playerObj.rigidbody2D.gravityScale=GravityScale;
		
	}

	IEnumerator MovePlayerOnEscalators(GameObject player)
	{
		float distX=0;
		float distY=0;
		if(isPlayerMovingDown==true)
		{
			// Moving down uses start minus end. For example, start (0,0) and end (4,3) gives
			// (-4,-3); moving up uses the opposite sign.
			distX = startPos.transform.position.x - endPos.transform.position.x;
			distY = startPos.transform.position.y - endPos.transform.position.y;
		}
		else if(isPlayerMovingUp==true)
		{
			distX = endPos.transform.position.x - startPos.transform.position.x;
			distY = endPos.transform.position.y - startPos.transform.position.y;
		}

		// MoveBy is relative, so the Hero's position when it hit the trigger, not startPos, is
		// where the slide begins. The wait below matches the tween time.
		iTween.MoveBy(player,iTween.Hash("x",distX,"y",distY,"time",movingTimeIntial,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(movingTimeIntial);
		StartCoroutine(MoveStraight());
	}

	IEnumerator MoveStraight()
	{
		if(isPlayerMovingUp==true)
		{
			iTween.MoveBy(playerObj,iTween.Hash("x",horzTweenDist,"time",1,"easetype",iTween.EaseType.linear));
		}
		else if(isPlayerMovingDown==true)
		{
			iTween.MoveBy(playerObj,iTween.Hash("x",-horzTweenDist,"time",1,"easetype",iTween.EaseType.linear));
		}
		
		yield return new WaitForSeconds(1);
		// Physics and all flags are reset only after the one-second step, which also releases the
		// lock checked by both move methods.
		EnablePlayerPhysics();
		isPlayerMovingDown=false;
		isPlayerMovingUp=false;
		Constant.UserOnEscalator=false;
		isOnMove=false;
		Constant.PlayerOnEscalator=false;
	}

}
