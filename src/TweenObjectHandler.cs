/*
 * Moves the object toward position as soon as it starts. With isloop, the move repeats using
 * loopType. Otherwise moveAgain snaps the object back to its starting local position and repeats
 * the same move indefinitely.
 */
using UnityEngine;

public class TweenObjectHandler : MonoBehaviour {

	public Vector3 position;
	public bool isloop;
	public bool isLocal;
	public bool hideOnAnimationEnd;
	public float time;
	private Vector3 localPos;
	public  iTween.LoopType loopType=iTween.LoopType.pingPong;
    
    void Start()
	{
		localPos = transform.localPosition;
		Tween();
	}

    void Update()
	{

	}

	public void Tween()
	{
		if(isloop)
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",position,"islocal",isLocal,"looptype", loopType,"time",time,"easetype",iTween.EaseType.linear));
		}
		else
		{
			// oncomplete calls moveAgain by name on this object.
			iTween.MoveTo(gameObject,iTween.Hash("position",position,"islocal",isLocal,"time",time,"oncomplete","moveAgain","easetype",iTween.EaseType.linear));
		}
	}

	private void moveAgain()
	{
		transform.localPosition = localPos;
		Tween();
	}
}
