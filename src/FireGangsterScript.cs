/*
 * Runs a once-per-second countdown shown in timeLeftText. At zero the gangster enters firing state
 * 1, is marked not alive and launches a strike at TargetEnemy through PauseScript. Collider-based
 * guards wait for killGangster instead of starting in Start.
 */
using UnityEngine;
using System.Collections;

public class FireGangsterScript : MonoBehaviour {
	public TextMesh timeLeftText;	
	public GameObject pausePanel,TargetEnemy;
	public float timeLeft=6;
	public Animator anim;
	public bool isSecurityGuardBasedOnCollider;
	// Use this for initialization
	void Start () {
		if(!isSecurityGuardBasedOnCollider)
			killGangster();
	}
	
	public void killGangster ()
	{
		// With timeLeft 6, the ticks count 5, 4, 3, 2, 1, 0, so Fire runs on the sixth tick. After
		// that, each later tick only hides the text.
		InvokeRepeating("CheckGangsterKillTimer",1f,1f);
	}
	
	void CheckGangsterKillTimer ()
	{
		if(transform.GetComponent<Enemy>().isAlive)
		{
			if(!Constant.isLevelCompletedShown)
			{
			if(timeLeft>0)
			{
			timeLeft--;
			timeLeftText.text=((int)timeLeft).ToString();
			if((int)timeLeft==0){
			StartCoroutine(Fire());
				}
			}
			}
			else
			{
			CancelInvoke();
			}
		}
		else
		{
			timeLeftText.gameObject.SetActive(false);
		}
	}
	
	IEnumerator Fire()
	{
		if(!Constant.isLevelCompletedShown){
		anim.SetInteger("state",1);
		transform.GetComponent<Enemy>().isAlive=false;
	
		yield return new WaitForSeconds(0.1f);
		pausePanel.GetComponent<PauseScript>().launchStrike(TargetEnemy,gameObject);
		}
	}
}
