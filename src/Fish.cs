using UnityEngine;

public class Fish : MonoBehaviour {

	public GameObject target;
	// Use this for initialization
	void Start () {
		// Drifts over 8 seconds to 1 unit right of target, at a random height within ±1.
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(target.transform.position.x+1,target.transform.position.y+Random.Range(-1f,1f),target.transform.position.z),
		              "time",8f ,
		              "easetype",iTween.EaseType.linear
		              ));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

}
