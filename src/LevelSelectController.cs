/*
 * Drives the level select screen from the saved MaxLevels value. Awake shows a lock image over
 * each mission above that value, and each mission button stays inert until it is unlocked. A
 * chosen mission's zero-based index goes into GlobalInfo before scene 2 loads, while escape
 * returns to scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectController : MonoBehaviour {

	public GameObject [] unlock_Images;
	public AudioSource buttonAudioSource;
	public AudioClip buttonClip;
	void Awake()
	{
		// PlayerPrefs.GetInt returns 0 when MaxLevels was never saved, so a fresh install unlocks
		// only the first mission.
		GlobalInfo.MainGameInfo.maxLevelIndex= PlayerPrefs.GetInt("MaxLevels");
		
		
		// Clamping keeps both loops inside five lock images; a stored 7 becomes 4, so all five are
		// hidden and the second loop runs zero times.
		GlobalInfo.MainGameInfo.maxLevelIndex =  Mathf.Clamp(GlobalInfo.MainGameInfo.maxLevelIndex,0,4);

		
		// With maxLevelIndex 2, images 0, 1 and 2 are hidden here and images 3 and 4 are shown by
		// the next loop.
		for(int i = 0 ;i<GlobalInfo.MainGameInfo.maxLevelIndex+1;i++)
		{
			unlock_Images[i].SetActive(false);

		}

		for(int i = GlobalInfo.MainGameInfo.maxLevelIndex +1 ;i<5;i++)
		{
			unlock_Images[i].SetActive(true);
		}
	}

	void Start () {
		// Every path out of this scene below destroys this banner first.
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance ().LoadInterstitialAd (false);
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown("escape")) {
			OnMainMenuBackButtonPressed();

		}
	}

	public void OnMainMenuBackButtonPressed()
	{
		StartCoroutine(Delay());

	}
	
	IEnumerator Delay()
	{
		
		buttonAudioSource.PlayOneShot(buttonClip);
		// The half-second wait gives the click sound time to play before the scene changes.
		yield return new WaitForSeconds(0.5f);
		AdmobAd.Instance().DestroyBannerAd();
		Application.LoadLevel (0);
	}

	public void OnMission_1()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		// Missions are stored zero-based, so the first button stores 0; LoadinBehaviour clamps the
		// same 0 to 4 range.
		GlobalInfo.MainGameInfo.currentMission = 0;
		AdmobAd.Instance().DestroyBannerAd();
		Application.LoadLevel (2);
	}

	public void OnMission_2()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		// The click still plays for a locked mission, but the return leaves currentMission and the
		// scene unchanged.
		if(GlobalInfo.MainGameInfo.maxLevelIndex<1){
			return;
		}
		GlobalInfo.MainGameInfo.currentMission = 1;
		AdmobAd.Instance().DestroyBannerAd();
		Application.LoadLevel (2);
	}

	public void OnMission_3()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		if(GlobalInfo.MainGameInfo.maxLevelIndex<2){
			return;
		}
		GlobalInfo.MainGameInfo.currentMission = 2;
		AdmobAd.Instance().DestroyBannerAd();
		Application.LoadLevel (2);
	}

	public void OnMission_4()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		if(GlobalInfo.MainGameInfo.maxLevelIndex<3){
			return;
		}
		GlobalInfo.MainGameInfo.currentMission = 3;
		AdmobAd.Instance().DestroyBannerAd();
		
		Application.LoadLevel (2);
	}

	public void OnMission_5()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		if(GlobalInfo.MainGameInfo.maxLevelIndex<4){
			return;
		}
		GlobalInfo.MainGameInfo.currentMission = 4;
		AdmobAd.Instance().DestroyBannerAd();
		Application.LoadLevel (2);
	}

}
