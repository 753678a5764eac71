/*
 * Drives one step of a tutorial whose steps are siblings named step1, step2 and so on. Moving on
 * hides this step and shows nextStep. On level 1, each change reapplies the fire button, aiming
 * and joystick settings for the step that is now active. Level 2 only toggles the HUD buttons
 * collider based on the current step of lvl1Tutorial. The touch handlers are empty, so steps
 * advance only through calls and visibility.
 */
using UnityEngine;
using System.Collections;

public class TutorialStep : TouchHandler {

	public GameObject nextStep;
	private GameObject lvl1Tutorial;
	public  float timer;
	private GameObject TutorialHandler; 
	public Animator anim;
	private GameObject tapOnGameObject;

	public GameObject CNControlCamera;
	// Use this for initialization
	void Start () {
		// Both fields hold the same object found by name. lvl1Tutorial stays null if the handler
		// or its child is missing.
		tapOnGameObject=GameObject.Find("TutorialHandler");
		TutorialHandler=GameObject.Find("TutorialHandler");
		if(TutorialHandler != null)
		if(TutorialHandler.transform.FindChild("lvl1Tutorial")!=null)
		{
			lvl1Tutorial=TutorialHandler.transform.FindChild("lvl1Tutorial").gameObject;

		}
		if(Constant.CURRENT_LEVEL == 1 && !PreferenceManager.getHasTutorialPlayed(Constant.CURRENT_LEVEL)) {
			Level1Tutorial();
		}
		
		if(Constant.CURRENT_LEVEL == 2 && !PreferenceManager.getHasTutorialPlayed(Constant.CURRENT_LEVEL)) {
			// Level2Tutorial reads lvl1Tutorial, so it depends on that child having been found
			// above.
			Constant.isJoystickEnable = true;
			Level2Tutorial();

		}
	

	}
	protected override void OnTouchStart(Vector3 tapPosition,ScreenTouchType touchType){ }
	protected override void OnTouchMoved(Vector3 tapPosition,Vector3 deltaMove,float duration,ScreenTouchType touchType){ }
	protected override void OnTouchEnd(Vector3 tapPosition,float duration,ScreenTouchType touchType){  }


	public void Level4Tutorial() {
		CNControlCamera.SetActive(false);
		Constant.isJoystickEnable=false;
		moveNext();
	}
	private void Level2Tutorial(){
		// Steps 1 and 2 enable the HUD buttons collider; from step 3 on it is disabled.
		if(lvl1Tutorial.GetComponent<TutorialHandler>().getCurrentStep() <= 2){
			GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>().buttonsCollider.enabled = true;
		}
		else{
			GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>().buttonsCollider.enabled = false;
		}
	}
	void OnBecameVisible(){
		if(Constant.CURRENT_LEVEL == 1) {
			// On level 1, becoming visible alone hides the parent object and activates nextStep.
			MoveToNextAndHideParent();
		} else if(Constant.CURRENT_LEVEL == 2) {
			Level2Tutorial();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator moveToNextStep()
	{
		gameObject.SetActive(false);
		yield return new WaitForSeconds(timer);
		Debug.LogError(getCurrentStep()+"");
		if(Constant.CURRENT_LEVEL == 1) {
			Level1Tutorial();
		}
		if(nextStep != null)
		{
			nextStep.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	void Level1Tutorial() {
		if(nextStep!= null) {
			// While steps remain, the fire button's collider is off and it is pushed to local z
			// 200. On the last step, the button is restored and the HUD buttons collider is
			// switched off.
			GameObject.Find("btnFire").transform.collider.enabled=false;
			GameObject.Find("btnFire").transform.localPosition=new Vector3(GameObject.Find("btnFire").transform.localPosition.x,GameObject.Find("btnFire").transform.localPosition.y
			                                                               ,200);
			GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>().buttonsCollider.enabled=true;
		}
		else {
			GameObject.Find("btnFire").transform.collider.enabled=true;
			GameObject.Find("btnFire").transform.localPosition=new Vector3(GameObject.Find("btnFire").transform.localPosition.x,GameObject.Find("btnFire").transform.localPosition.y
			                                                               ,-4.545965f);
			GameObject.FindGameObjectWithTag("HUD").GetComponent<HUDScript>().buttonsCollider.enabled=false;
		}
		// Aiming is locked before step 3 and unlocked at step 3; later steps, and the last one
		// (no step left active reads as 1), only re-enable the fire button.
		if(getCurrentStep()<3 && nextStep!= null){
			Constant.canUserAim = false;
		}
		else if(getCurrentStep()==3){
			Constant.canUserAim = true;
		}
		else {
			GameObject.Find("btnFire").transform.collider.enabled=true;
			GameObject.Find("btnFire").transform.localPosition=new Vector3(GameObject.Find("btnFire").transform.localPosition.x,GameObject.Find("btnFire").transform.localPosition.y
			                                                               ,-4.545965f);
		}
		// Step 3 also resets the animator state and turns off the joystick and its camera.
		if(getCurrentStep() == 3) {
			anim.SetInteger("state", 0);
			Constant.isJoystickEnable=false;
			CNControlCamera.SetActive(false);
		}
	}
	public void moveNext()
	{
		gameObject.SetActive(false);
		// This step is deactivated before Level1Tutorial runs, so getCurrentStep no longer counts
		// it as active.
		if(nextStep != null)
		{
			nextStep.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		if(Constant.CURRENT_LEVEL == 1) {
			Level1Tutorial();
		}
	}
	public void MoveToNextAndHideParent() {
		transform.parent.gameObject.SetActive(false);
		if(nextStep != null)
		{
			nextStep.SetActive(true);
		}
		else
		{
			transform.parent.gameObject.SetActive(false);
		}
	}
	public int getCurrentStep()
	{
		// Scans step1 through stepN, where N is the parent's child count, and returns the first
		// active one. For example, if step1 is hidden and step2 is active the result is 2; if none
		// is active it defaults to 1.
		int stepNumber=1;
		for(int i=0;i<transform.parent.childCount;i++)
		{
			if(transform.parent.FindChild("step"+(i+1))!=null)
				if(transform.parent.FindChild("step"+(i+1)).gameObject.activeSelf==true)
				{
					stepNumber=i+1;
					break;
				}
		}
		return stepNumber;
	}
}
