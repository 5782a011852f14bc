/*
 * Runs the main menu. Update reapplies the sound setting on every frame, and the escape key
 * toggles between the main and exit panels. Play starts a timed intro: a loading screen, then a
 * skippable opening panel, then an interstitial ad, then scene 1. Skip jumps to the last stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class MainMenuBehaviour : MonoBehaviour {

	public GameObject featurePanel,exitPanel,openingPanel;
	public Button soundButton;
	public GameObject mainCanvas;
	public GameObject briefObject;
	public GameObject briefSound;
	public GameObject adGameObject;
	public GameObject loadingScreen;
	public Sprite sound_On,sound_Off;
	public AudioSource buttonAudioSource;
	public AudioClip buttonClip;
	public string AppFireWorks;
	public string AppAD;
	public string AppAudio;

	/// <summary>
	/// Values other than 0 and 1 would make escape do nothing.
	/// </summary>
	int menustate = 1;//0:exit 1:main

	IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		menustate = 1;		
		// Reads saved unlock progress, 0 if none exists; LevelSelectController reads and clamps it
		// again in its own Awake.
		GlobalInfo.MainGameInfo.maxLevelIndex = PlayerPrefs.GetInt("MaxLevels");
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
	}
	
	// Update is called once per frame
	void Update () {
		// Both the icon and the global AudioListener volume are re-derived from soundFlag every
		// frame, so a flag change anywhere takes effect without calling this menu.
		if(GlobalInfo.MainGameInfo.soundFlag)
			soundButton.GetComponent<Image>().sprite = sound_On;
		else
			soundButton.GetComponent<Image>().sprite = sound_Off;

		if(Input.GetKeyDown("escape")) {
			switch(menustate)
			{
			// Escape on the exit panel acts as No, and escape on the main panel opens the exit
			// panel; OnExitButtonPressed already sets menustate to 0.
			case 0 :
				menustate = 1;
				OnNoExitPressed();
				break;
			case 1:
				OnExitButtonPressed();
				menustate = 0;
				break;
			default	 :
				break;
			}

		}
		if(GlobalInfo.MainGameInfo.soundFlag == true)
		{
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.volume = 0;
		}
	
	}

	public void OnSoundButtonPressed()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		GlobalInfo.MainGameInfo.soundFlag = !GlobalInfo.MainGameInfo.soundFlag;
	}

	public void OnExitButtonPressed()
	{
		menustate = 0;
		buttonAudioSource.PlayOneShot(buttonClip);
		featurePanel.SetActive(false);
		exitPanel.SetActive(true);
	}

	public void OnMoreButtonPressed()
	{	
		
		buttonAudioSource.PlayOneShot(buttonClip);
		StartCoroutine(MoreDelay());
	}

	public void OnRateButtonPressed()
	{
		
		buttonAudioSource.PlayOneShot(buttonClip);
		StartCoroutine(RateDelay());
		
	}
	
	IEnumerator MoreDelay()
	{
		yield return new WaitForSeconds(0.2f);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
	}

	IEnumerator RateDelay()
	{
		yield return new WaitForSeconds(0.2f);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegamestudio.urban.sniper.commando.carnage");
	}

	public void OnPlayButtonPressed()
	{
		AdmobAd.Instance().DestroyBannerAd();
		buttonAudioSource.PlayOneShot(buttonClip);
		featurePanel.SetActive(false);
		StartCoroutine(Delay());

	}

	/// <summary>
	/// Timeline from the press: the loading screen shows at once, the opening panel at 3 s, the
	/// interstitial at 23 s and scene 1 at 28 s.
	/// </summary>
	IEnumerator Delay()
	{
		loadingScreen.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		mainCanvas.SetActive(false);
		openingPanel.SetActive(true);
		yield return new WaitForSeconds(20.0f);
		Chartboost.showInterstitial(CBLocation.Default);
		openingPanel.SetActive(false);
		mainCanvas.SetActive(true);
		loadingScreen.SetActive(true);
		yield return new WaitForSeconds(5.0f);
		Application.LoadLevel (1);
	}

	public void OnYesExitPressed()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		Application.Quit();
	}

	public void OnNoExitPressed()
	{
		menustate = 1;
		buttonAudioSource.PlayOneShot(buttonClip);
		exitPanel.SetActive(false);
		featurePanel.SetActive(true);
	}

	public void OnBriefFinished()
	{
		briefSound.SetActive(false);
	}

	public void OnSkip()
	{
		// Delay is not stopped here, so both coroutines keep running until a scene load ends them.
		StartCoroutine(SkipDelay());
	}

	IEnumerator SkipDelay()
	{
		// Restores the state Delay reaches at its final stage. SkipDelay itself shows no
		// interstitial.
		mainCanvas.SetActive(true);
		openingPanel.SetActive(false);
		loadingScreen.SetActive(true);
		yield return new WaitForSeconds(5.0f);
		Application.LoadLevel (1);

	}
}
