/*
 * An empty behaviour: it holds no data and handles no engine message.
 */
using UnityEngine;

public class Ballon : MonoBehaviour {
}
