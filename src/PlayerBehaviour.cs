using UnityEngine;

/// <summary>
/// The sniper on mainPlayer: turns by the drag speeds that GameManager writes, and receives
/// GameManager's "OnShoot" and "OnZoom" messages.
/// </summary>
public class PlayerBehaviour : MonoBehaviour {

	public float zoomFieldOfView = 20f;
	Camera scopeCamera;
	float normalFieldOfView;

	void Awake () {
		scopeCamera = GetComponent<Camera>();
		normalFieldOfView = scopeCamera.fieldOfView;
	}

	void Update () {
		if(GlobalInfo.MainGameInfo.pauseFlag){
			return;
		}
		// A drag up gives a positive scr_verSpeed and looks up, a negative turn about x.
		transform.Rotate(-GlobalInfo.MainGameInfo.scr_verSpeed, GlobalInfo.MainGameInfo.scr_horSpeed, 0f);
	}

	/// <summary>
	/// Spends a bullet and kills what the line of fire meets first; with no bullet left nothing
	/// happens.
	/// </summary>
	void OnShoot () {
		if(GlobalInfo.MainGameInfo.currentBulletCount <= 0){
			return;
		}
		GlobalInfo.MainGameInfo.currentBulletCount--;
		GlobalInfo.MainGameInfo.isFired = true;
		gameObject.SendMessage("OnReload", SendMessageOptions.DontRequireReceiver);
		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.forward, out hit)){
			hit.collider.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnZoom () {
		if(scopeCamera.fieldOfView == normalFieldOfView){
			scopeCamera.fieldOfView = zoomFieldOfView;
		} else {
			scopeCamera.fieldOfView = normalFieldOfView;
		}
	}
}
