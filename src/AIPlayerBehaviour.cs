using UnityEngine;

/// <summary>
/// A squad member or target: plays each mission message as an action of AnimationBehaviour on
/// the same object, and counts its own death once as a kill.
/// </summary>
public class AIPlayerBehaviour : MonoBehaviour {

	public Transform target;
	bool isDead = false;

	void OnTargetAction () {
		PlayAction("OnWalk");
	}

	/// <summary>
	/// Sent by AIManager on the first shot; a member with a NavMeshAgent heads for its target.
	/// </summary>
	void SetTrigger () {
		if(isDead)
			return;
		PlayAction("OnTriggered");
		NavMeshAgent navAgent = GetComponent<NavMeshAgent>();
		if(navAgent != null && target != null){
			navAgent.SetDestination(target.position);
		}
	}

	void EnemyInSight () {
		PlayAction("OnRun");
	}

	void OnBombCapture () {
		PlayAction("OnPickUp");
	}

	/// <summary>
	/// AnimationBehaviour plays the death; the collider goes off so the next shot passes.
	/// </summary>
	void OnDeath () {
		if(isDead)
			return;
		isDead = true;
		GlobalInfo.MainGameInfo.killedNumber++;
		GetComponent<Collider>().enabled = false;
	}

	void PlayAction (string action) {
		if(!isDead)
			gameObject.SendMessage(action, SendMessageOptions.DontRequireReceiver);
	}
}
