/*
 * An empty behaviour with no fields or methods, so no message reaches code here.
 */
using UnityEngine;

public class PlayerArmAnim : MonoBehaviour {
}
