/*
 * Each frame, once the global fired flag is set and this component's mission number is 1 to 5,
 * sends SetTrigger to every direct child of this object. It does this a single time. Separately,
 * OnMarineArrived relays EnemyInSight to the same children. CheckBombTrigger calls it on its
 * parent in mission 2.
 */
using UnityEngine;

public class AIManager : MonoBehaviour {

	/// <summary>
	/// Latches after the first broadcast, so SetTrigger goes out at most once per component even
	/// though isFired stays true on later frames.
	/// </summary>
	bool setTriggerFlag = false;
	/// <summary>
	/// This is this component's own field, not GlobalInfo's; at -1, 0 or above 5, Update does
	/// nothing.
	/// </summary>
	public int currentMission = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		switch (currentMission)
		{
			case 1:
					if(!setTriggerFlag && GlobalInfo.MainGameInfo.isFired)
					{
						setTriggerFlag = true;
						foreach (Transform child in transform) {
							// DontRequireReceiver lets children without a SetTrigger method be
							// skipped silently instead of logging an error.
							child.SendMessage("SetTrigger" , SendMessageOptions.DontRequireReceiver);
						}
					}
				break;
			case 2:
					if(!setTriggerFlag && GlobalInfo.MainGameInfo.isFired)
					{
						setTriggerFlag = true;
						foreach (Transform child in transform) {
							child.SendMessage("SetTrigger" , SendMessageOptions.DontRequireReceiver);
						}
					}
				break;
			case 3:
					if(!setTriggerFlag && GlobalInfo.MainGameInfo.isFired)
					{
						setTriggerFlag = true;
						foreach (Transform child in transform) {
							child.SendMessage("SetTrigger" , SendMessageOptions.DontRequireReceiver);
						}
					}
				break;
			case 4:
					if(!setTriggerFlag && GlobalInfo.MainGameInfo.isFired)
					{
						setTriggerFlag = true;
						foreach (Transform child in transform) {
							child.SendMessage("SetTrigger" , SendMessageOptions.DontRequireReceiver);
						}
					}
				break;

			case 5:
					if(!setTriggerFlag && GlobalInfo.MainGameInfo.isFired)
					{
						setTriggerFlag = true;
						foreach (Transform child in transform) {
							child.SendMessage("SetTrigger" , SendMessageOptions.DontRequireReceiver);
						}
					}
				break;
			default :
				break;
		}
	}

	public void OnMarineArrived()
	{
		foreach (Transform child in transform) {
			child.SendMessage("EnemyInSight" , SendMessageOptions.DontRequireReceiver);
		}
	}
}
