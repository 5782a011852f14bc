/*
 * Drives a vehicle through its waypoints with a NavMeshAgent and spins the wheel transforms while
 * it moves. CheckDistance advances to the next waypoint once the vehicle is within 5 units. After
 * the last waypoint it waits 4 seconds and then heads for target, unless the level is complete.
 * While MainGameInfo.pauseFlag is set, the agent speed drops to 0 and audio is disabled.
 */
using UnityEngine;
using System.Collections;

public class MilitaryVehicleBehaviour : MonoBehaviour {
	
	private AudioSource audioSource;
	private bool isMoving;
	private bool lastMoving;
	private NavMeshAgent navAgent;
	private int currentIndex;
	
	public Transform[] waypoints;
	public Transform[] wheels;
	public Transform target;
	
	public float rotSpd;
	
	void Start () {
		navAgent = GetComponent<NavMeshAgent>();
		navAgent.SetDestination(waypoints[currentIndex].position);
		isMoving = true;
		if(GetComponent<AudioSource>() != null){
			audioSource = GetComponent<AudioSource>();
		}
	}
	
	
	void Update () {
		
		if(GlobalInfo.MainGameInfo.pauseFlag){
			audioSource.enabled = false;
			navAgent.speed = 0;
			return;
		}else{
			if(audioSource.enabled == false){
				audioSource.enabled = true;
			}
			// The speed is set back to 30 on every unpaused frame, whatever it was set to
			// elsewhere.
			navAgent.speed = 30;			
		}
		
		if(isMoving){
			foreach (Transform tf in wheels) {
				tf.RotateAroundLocal(Vector3.right , Time.deltaTime * rotSpd);
			}
			CheckDistance();
		}
		
		// After MoveTruck sends the vehicle to target, the wheels keep spinning while the agent
		// stays enabled.
		if(navAgent.enabled && lastMoving){
			foreach (Transform tf in wheels) {
				tf.RotateAroundLocal(Vector3.right , Time.deltaTime * rotSpd);
			}
		}
		
		if(GlobalInfo.MainGameInfo.levelCompleteFlag){
			navAgent.enabled = false;
			isMoving = false;
		}
	}
	
	void CheckDistance () {
		if(Vector3.Distance(transform.position, waypoints[currentIndex].position) < 5){
			currentIndex++;
			if(currentIndex >= waypoints.Length){
				// The index is held on the last waypoint so that the SetDestination call below
				// stays in range.
				currentIndex = waypoints.Length-1;
				isMoving = false;
				StartCoroutine(MoveTruck());
			}
			if(navAgent.enabled){
				navAgent.SetDestination(waypoints[currentIndex].position);
			}
		}
	}
	
	IEnumerator MoveTruck () {
		yield return new WaitForSeconds(4);
		if(!GlobalInfo.MainGameInfo.levelCompleteFlag){
			lastMoving = true;
			navAgent.SetDestination(target.position);
		}
	}
}
