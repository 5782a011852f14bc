// Stand-in for the touch controller asset, which cannot be had here: a drag area whose axes are
// the drag that Input holds (the host's drag command sets it).
using UnityEngine;

public class TouchController : MonoBehaviour {
	public float GetAxis (string axisName) {
		return Input.GetAxis(axisName);
	}
}
