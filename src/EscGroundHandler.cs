/*
 * Tracks whether the object tagged Hero is standing on an escalator landing and publishes that
 * through the shared Constant flags. The slide object is shown only on the upper landing. Enter
 * and stay both set the flags on every physics step while the Hero overlaps. Exit clears both
 * flags but leaves the slide as it was.
 */
using UnityEngine;

public class EscGroundHandler : MonoBehaviour {
	public GameObject slide;
	public bool isUpperFloor=true;

	// Use this for initialization
	void Start () {
	
	}
	private float offsetZ=0.1f;
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerStay2D(Collider2D colObj)
	{
		if(colObj.gameObject.tag.Equals("Hero"))
		{
			Constant.UserOnEscalator=true;
		    Constant.UserOnUpperEscalator=isUpperFloor;
			if(isUpperFloor==true)
			{
				slide.SetActive(true);
			}
			else
			{
				slide.SetActive(false);
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D colObj)
	{
		if(colObj.gameObject.tag.Equals("Hero"))
		{
			Constant.UserOnEscalator=true;
		    Constant.UserOnUpperEscalator=isUpperFloor;
			if(isUpperFloor==true)
			{
				slide.SetActive(true);
			}
			else
			{
				slide.SetActive(false);
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D colObj)
	{
		if(colObj.gameObject.tag.Equals("Hero"))
		{
			Constant.UserOnEscalator=false;
		    Constant.UserOnUpperEscalator=false;
		}
	}
}
