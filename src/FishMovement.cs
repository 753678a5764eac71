/*
 * Bobs the object up and down around its starting height while keeping its x. Every 0.1 seconds it
 * moves toward a random target 0.6 to 0.8 below or above the start. It switches to the opposite
 * target once it is within 0.1 of the current one.
 */
using UnityEngine;
using System.Collections;

public class FishMovement : MonoBehaviour {
	private Vector3 targetPosition;
	private Vector3 orignalPosition;
	private float accelration=0.05f;
	private float mul=-0.1f;
	bool isGoingDown=true;
	// Use this for initialization
	void Start () {
		orignalPosition=transform.position;
		downCurvePosition();
		StartCoroutine (move());
	
	}
	IEnumerator move(){
		while (true) {

			// Only y is lerped, by 5% of the remaining gap per step, so the motion slows near the
			// target; for example, a 0.7 gap shrinks to 0.665.
			transform.position=new Vector3(transform.position.x,Vector3.Lerp(transform.position,targetPosition,accelration).y,transform.position.z);
			if(isGoingDown){
				if(Mathf.Abs(transform.position.y-targetPosition.y)<0.1f){
					upCurvePosition();
					isGoingDown=false;

				}
			}
			else if(!isGoingDown){
				if(Mathf.Abs(targetPosition.y-transform.position.y)<0.1f){
					downCurvePosition();
					isGoingDown=true;
				}
			}


			yield return new WaitForSeconds(0.1f);
		}
		
	}

	
	void downCurvePosition(){
		targetPosition=new Vector3(transform.position.x,orignalPosition.y-Random.Range(0.6f,0.8f),orignalPosition.z);
		mul=-0.5f;
	}
	void upCurvePosition(){
		targetPosition=new Vector3(transform.position.x,orignalPosition.y+Random.Range(0.6f,0.8f),orignalPosition.z);
		mul=0.5f;
	}
}
