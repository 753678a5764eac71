// Stand-in for the 2D rig package (Puppet2D): only the flag the game sets to turn the rig round.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour
{
	public bool flip;
}
