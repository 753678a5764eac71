// Stand-in for the on-screen joystick package (CN controls): a small working replacement. The host
// moves the finger with MoveFinger; GetAxis reads it back, -1 to 1, and the "Stick" child follows.
using UnityEngine;

public class CNAbstractController : MonoBehaviour
{
	float horizontal, vertical;

	public float GetAxis(string axisName)
	{
		return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
	}

	// Host part (not the package's API): a finger held at (horizontal, vertical) from the centre.
	public void MoveFinger(float horizontal, float vertical)
	{
		this.horizontal = Mathf.Clamp(horizontal, -1, 1);
		this.vertical = Mathf.Clamp(vertical, -1, 1);
		Transform stick = transform.FindChild("Stick");
		Transform stickBase = transform.FindChild("Base");
		if (stick != null && stickBase != null)
		{
			stick.position = stickBase.position + new Vector3(this.horizontal, this.vertical, 0);
		}
	}
}
