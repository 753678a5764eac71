/*
 * An empty behaviour: no fields and no methods for any message to reach.
 */
using UnityEngine;

public class RayDeflection : MonoBehaviour {
}
