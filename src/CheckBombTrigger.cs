/*
 * Reacts to colliders tagged AIPlayer according to the global mission. In mission 1 it hides
 * itself and sends OnBombCapture to the entering object. In mission 2 it sends OnMarineArrived to
 * its parent.
 */
using UnityEngine;

public class CheckBombTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(GlobalInfo.MainGameInfo.currentMission == 1)
		{
			if(col.gameObject.CompareTag("AIPlayer"))
			{
				// Deactivating this object stops its collider from firing again, so the capture is
				// reported once.
				transform.gameObject.SetActive(false);
			    col.gameObject.SendMessage("OnBombCapture",SendMessageOptions.DontRequireReceiver);
			}
		}
		else if(GlobalInfo.MainGameInfo.currentMission == 2)
		{
			if(col.gameObject.CompareTag("AIPlayer"))
				transform.parent.SendMessage("OnMarineArrived",SendMessageOptions.DontRequireReceiver);
		}
	}
}
