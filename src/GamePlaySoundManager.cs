/*
 * Plays piano clips by fixed index: clip 0 and then clip 1 a second later, clip 13 on failure, and
 * clip 12 two seconds after a high score. The array therefore needs at least 14 entries.
 */
using UnityEngine;
using System.Collections;

public class GamePlaySoundManager : MonoBehaviour {

	public AudioSource[] pianoSounds;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void playSound()
	{	
		StartCoroutine(playSounds());
	}
	
	private IEnumerator playSounds()
	{
		pianoSounds[0].Play();
		yield return new WaitForSeconds(1.0f);
		pianoSounds[1].Play();
		yield return new WaitForSeconds(0.3f);
	}
	
	public void playSoundOnFailour()
	{
		pianoSounds[13].Play();
	}
	
	public void playSoundOnHighScore()
	{
		Invoke("playSoundOnHighScoreAfterDelay",2.0f);
	}
	
	public void playSoundOnHighScoreAfterDelay ()
	{
		pianoSounds[12].Play();	
	}
}
