/*
 * Pulses the SpriteRenderer's alpha down to 0 and back up to 1 at intensity per second, fading out
 * first. setOrignal sets alpha to 1 without changing the direction.
 */
using UnityEngine;

public class FadeInAndOutAnimation_Tk2dSprite : MonoBehaviour {
	
	SpriteRenderer target;
	Color color;
	float offset=-1;
	public float intensity=1;
	// Use this for initialization
	void Start () {
		target=GetComponent<SpriteRenderer>();
		color=target.color;
	}
	
	// Update is called once per frame
	void Update () {
		color.a+=offset*intensity*Time.deltaTime;
		if(color.a>1)
		{
			color.a=1;
			offset=-1;
		}
		else if(color.a<0)
		{
			color.a=0;
			offset=1;
		}
		target.color=color;
		
	}
	public void setOrignal()
	{
		color.a=1;
	}
}
