using UnityEngine;

public class FadeInAndOutAnimation : MonoBehaviour {

	Color color;
	/// <summary>
	/// Starts fading out. Alpha moves at intensity per second and reverses at 0 and 1; with
	/// intensity 1 a full cycle takes 2 seconds.
	/// </summary>
	float offset=-1;
	public float intensity=1;
	// Use this for initialization
	void Start () {
		color=transform.GetComponent<tk2dSprite>().color;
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
		transform.GetComponent<tk2dSprite>().color=color;

	}
	/// <summary>
	/// Sets alpha to full; fading continues from there on the next frame.
	/// </summary>
	public void setOrignal()
	{
		color.a=1;
	}
}
