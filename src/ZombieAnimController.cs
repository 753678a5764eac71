/*
 * Every two seconds while the enemy is alive, plays a random clip named from z, zombieId, Move and
 * a number from 1 to 4.
 */
using UnityEngine;
using System.Collections;

public class ZombieAnimController : MonoBehaviour {

	public tk2dSpriteAnimator spriteAnims;
	public Enemy enemyObj;
	public int zombieId;
	// Use this for initialization
	void Start () {
		StartCoroutine(playAnim());
	}
	
	private IEnumerator playAnim() {
		while(enemyObj.isAlive) {
			spriteAnims.Play(getRandomAnim());
			yield return new WaitForSeconds(2f);
		}
	}
	
	private string getRandomAnim() {
		// Range gives 0 to 98, and integer division by 25 turns that into 0 to 3; for example, 60
		// becomes 2 and then clip 3.
		int randomNumber = (Random.Range(0,99)/25)+1;
		return "z"+zombieId+"Move"+randomNumber;
	}
}
