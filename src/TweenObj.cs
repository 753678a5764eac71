/*
 * Starts an endless ping-pong scale toward 0.7 by 0.7 every half second. Tween moves the object to
 * position over time, either once or back and forth forever when isloop is set.
 */
using UnityEngine;

public class TweenObj : MonoBehaviour {
	public Vector3 position;
	public bool isloop;
	public bool isLocal;
	public bool hideOnAnimationEnd;
	public float time;


	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.7f,0.7f,1),"islocal",isLocal,"looptype", iTween.LoopType.pingPong,"time",0.5,"easetype",iTween.EaseType.linear));
	
	}
	
	public void Tween(){
		if(isloop){
			iTween.MoveTo(gameObject,iTween.Hash("position",position,"islocal",isLocal,"looptype", iTween.LoopType.pingPong,"time",time,"easetype",iTween.EaseType.linear));
		}
		else{
			iTween.MoveTo(gameObject,iTween.Hash("position",position,"islocal",isLocal,"time",time,"easetype",iTween.EaseType.linear));
		}
	}
}
