/*
 * After a 0.1 second wait, logs the chosen level to analytics and resets the per-level globals. It
 * then clamps the mission to 0 to 4 and loads scene 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadinBehaviour : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		// The logged name uses the value before clamping, so an out-of-range mission is reported
		// as it was set.
		googleAnalytics.LogScreen("Level_" + GlobalInfo.MainGameInfo.currentMission.ToString());
		ResetVariables();
		GlobalInfo.MainGameInfo.currentMission = Mathf.Clamp(GlobalInfo.MainGameInfo.currentMission , 0 , 4);
		Application.LoadLevel (3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ResetVariables()
	{
		GlobalInfo.MainGameInfo.enemyReachedTarget = false;
		GlobalInfo.MainGameInfo.pauseFlag = false;
		GlobalInfo.MainGameInfo.killedNumber = 0;
		GlobalInfo.MainGameInfo.levelCompleteFlag = false;
		GlobalInfo.MainGameInfo.levelFailFlag = false;
		// A new level always starts at full health of 100 with the fired flag off.
		GlobalInfo.MainGameInfo.health = 100.0f;
		GlobalInfo.MainGameInfo.isFired = false;
	}
}
