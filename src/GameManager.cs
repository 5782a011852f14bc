/*
 * Runs one mission from setup to outcome. Awake uses MainGameInfo.currentMission to place the
 * player and to set the enemy count, timer and ammo, and leaves pauseFlag true so Update does
 * nothing until the briefing ends or is skipped. While unpaused, Update turns touch input into aim
 * speeds, counts down the timer, refreshes the HUD and runs the objective and failure checks.
 * Whichever check fires first sets a shared outcome flag and starts a coroutine that fades in a
 * result panel and then sets Time.timeScale to 0. Button handlers pause and resume, and the
 * scene-changing ones restore timeScale and save the highest mission reached.
 */
using UnityEngine;
using System.Collections;
using GlobalInfo;


public class GameManager : MonoBehaviour {
	/// <summary>
	/// True while the scope is zoomed. Only OnZoomButtonPressed flips it, so the pause and outcome
	/// paths call that method to zoom back out.
	/// </summary>
	private bool zoomFlag;
	/// <summary>
	/// Accumulates unpaused time. The outcome checks start once it passes 0.5 seconds, and because
	/// it is never reset they then run every frame.
	/// </summary>
	private float levelFailCheckTimer;
	/// <summary>
	/// Set on a clear so OnReplayButtonPressed can undo the currentMission increment. It is cleared
	/// again when the final-mission panel resets the index.
	/// </summary>
	private bool missionSuccess = false;
	/// <summary>
	/// Kills needed for this mission; the HUD shows it minus MainGameInfo.killedNumber. It stays 0
	/// for a mission index that has no case in Awake.
	/// </summary>
	private int level_Enemy_Count = 0;
	/// <summary>
	/// Set when the briefing ends or is skipped; Escape toggles pause only after that.
	/// </summary>
	private bool briefFinishedFlag;
	/// <summary>
	/// Set by OnSkip so that MissionBriefing, when its wait ends, does not repeat the teardown.
	/// </summary>
	private bool briefingFlag;
	/// <summary>
	/// Pending freeze from OnPauseButtonPressed, kept so a resume can stop it.
	/// </summary>
	private IEnumerator pauseDelay;
	/// <summary>
	/// Pending panel hide from OnResumeButtonPressed, kept so a later pause can stop it.
	/// </summary>
	private IEnumerator resumeDelay;
	
	public GameObject adObject;
	public Transform[] initPos;
	public float touchInterpolation;
	public GameObject[] levelMemebers;
	public GameObject actionCamera;
	public TouchController myTouchController;
	public Transform mainPlayer;
	public AudioSource sniperAudioSource;
	
	public GameObject mainUIPanel;
	public GameObject failPanel;
	public GameObject clearPanel;
	public GameObject pausePanel;
	public GameObject backgroundPanel;
	public GameObject blackPanel;
	public GameObject briefingCam;
	
	public GameObject[] missionBriefingPanels;
	public GameObject[] cameraBezier;
	
	public AudioClip levelFail;
	public AudioClip levelClear;
	
	public UISprite fillAmount;
	public UILabel bulletNumber;
	public UILabel enemyNumber;
	public UILabel gameTime;
	public UISlider healthSlider;
	
	public GameObject levelClearLabel;
	public GameObject levelFailLabel;
	public GameObject TimeUpLabel;
	public GameObject outOfAmmoLabel;
	public GameObject comingSoonPanel;
	
	public GameObject level3_SecondPhase;
	public GameObject level4_SecondPhase;
	public AudioSource[] briefSounds;
	
	public GameObject level1_Env;
	public GameObject level2_Env;
	public GameObject level5_Env;
	
	
	void Awake () {
		briefFinishedFlag = false;
		briefingFlag = false;
		// initPos, levelMemebers, cameraBezier, missionBriefingPanels and briefSounds are all
		// indexed by currentMission, so each needs at least currentMission+1 entries.
		mainPlayer.transform.position = initPos[GlobalInfo.MainGameInfo.currentMission].position;
		mainPlayer.transform.rotation = initPos[GlobalInfo.MainGameInfo.currentMission].rotation;
		
		// Each case sets the mission's enemy count, time limit and ammo and enables its member
		// group. Only mission 0 leaves actionCamera off and starts DisplayTargets. Mission 9's
		// 1000 bullets go with the "_" ammo label that Update shows for it.
		switch(GlobalInfo.MainGameInfo.currentMission){
		case 0:
			StartCoroutine(DisplayTargets());
			level_Enemy_Count = 4;
			GlobalInfo.MainGameInfo.gameTime = 120f;
			GlobalInfo.MainGameInfo.currentBulletCount = 6;			
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			
			break;
		case 1:
			level1_Env.SetActive(false);
			level2_Env.SetActive(true);
			level_Enemy_Count = 5;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 90f;
			GlobalInfo.MainGameInfo.currentBulletCount = 7;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 2:
			level_Enemy_Count = 8;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 210f;
			GlobalInfo.MainGameInfo.currentBulletCount =10;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 3:
			level_Enemy_Count = 9;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 210f;
			GlobalInfo.MainGameInfo.currentBulletCount = 11;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 4:
			level5_Env.SetActive(true);
			level_Enemy_Count = 1;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 180f;
			GlobalInfo.MainGameInfo.currentBulletCount = 7;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 5:
			level_Enemy_Count = 1;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 30f;
			GlobalInfo.MainGameInfo.currentBulletCount =2;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 6:
			level_Enemy_Count = 4;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 60f;
			GlobalInfo.MainGameInfo.currentBulletCount = 6;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 7:
			RenderSettings.fogDensity = 0.0015f;
			level_Enemy_Count = 1;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 20f;
			GlobalInfo.MainGameInfo.currentBulletCount = 3;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 8:
			level_Enemy_Count = 10;
			
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 60f;
			GlobalInfo.MainGameInfo.currentBulletCount = 10;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		case 9:
			level_Enemy_Count = 25;
			actionCamera.SetActive(true);
			GlobalInfo.MainGameInfo.gameTime = 180f;
			GlobalInfo.MainGameInfo.currentBulletCount = 1000;
			levelMemebers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
			break;
		}
		
		bulletNumber.text = GlobalInfo.MainGameInfo.currentBulletCount.ToString();
		enemyNumber.text = (level_Enemy_Count - GlobalInfo.MainGameInfo.killedNumber).ToString();
		// Floors the remaining seconds and raises negatives to 0: 59.7 shows 59, while -0.4 floors
		// to -1 and shows 0.
		gameTime.text =  Mathf.Clamp(Mathf.FloorToInt(GlobalInfo.MainGameInfo.gameTime), 0, Mathf.FloorToInt(GlobalInfo.MainGameInfo.gameTime)).ToString();
		// Keeps gameplay, zoom and shooting inactive through the briefing; MissionBriefing or
		// OnSkip clears it.
		GlobalInfo.MainGameInfo.pauseFlag = true;
		
	}
	
	
	/// <summary>
	/// Runs as a coroutine so that the mission's camera path is active through one end of frame
	/// before the briefing starts.
	/// </summary>
	IEnumerator Start () {
		
		cameraBezier[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
		yield return new WaitForEndOfFrame();
		StartCoroutine(MissionBriefing());
		
	}
	
	
	/// <summary>
	/// Shows the briefing for 10 seconds with the HUD and touch input hidden, then restores play
	/// unless OnSkip already did.
	/// </summary>
	IEnumerator MissionBriefing () {

		missionBriefingPanels[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
		mainUIPanel.SetActive(false);
		myTouchController.gameObject.SetActive(false);
		yield return new WaitForSeconds(10f);
		briefFinishedFlag = true;
		if(!briefingFlag){	
			cameraBezier[GlobalInfo.MainGameInfo.currentMission].SetActive(false);
			missionBriefingPanels[GlobalInfo.MainGameInfo.currentMission].SetActive(false);
			GlobalInfo.MainGameInfo.pauseFlag = false;
			mainUIPanel.SetActive(true);
			myTouchController.gameObject.SetActive(true);
			briefingCam.SetActive(false);
		}
		
	}
	
	
	void Update () {
		
		// A frame with Escape only toggles pause, and the gameplay branch below is skipped for
		// that frame. Escape does nothing once the mission has a result. During the briefing it
		// falls through to the pauseFlag return.
		if(Input.GetKeyDown(KeyCode.Escape) && briefFinishedFlag){
			if(GlobalInfo.MainGameInfo.levelCompleteFlag || GlobalInfo.MainGameInfo.levelFailFlag){
				return;
			}
			if(GlobalInfo.MainGameInfo.pauseFlag){
				OnResumeButtonPressed();
			} else {
				OnPauseButtonPressed();
			}
		} else {
			
			if(GlobalInfo.MainGameInfo.pauseFlag){
				return;
			}
			
			
			// Scales the touch axis deltas by frame time and touchInterpolation, clamps them to
			// [-1, 1] and publishes them through MainGameInfo.
			GlobalInfo.MainGameInfo.scr_horSpeed = myTouchController.GetAxis("Mouse X") * Time.deltaTime * touchInterpolation;
			GlobalInfo.MainGameInfo.scr_horSpeed = Mathf.Clamp(GlobalInfo.MainGameInfo.scr_horSpeed, -1.0f, 1.0f);
			GlobalInfo.MainGameInfo.scr_verSpeed = myTouchController.GetAxis("Mouse Y") * Time.deltaTime * touchInterpolation;
			GlobalInfo.MainGameInfo.scr_verSpeed = Mathf.Clamp(GlobalInfo.MainGameInfo.scr_verSpeed, -1.0f, 1.0f);
			
			
			levelFailCheckTimer += Time.deltaTime;
			if(levelFailCheckTimer > 0.5f){
				// Objectives are checked before failure, so a kill that completes the level wins
				// over a failure detected in the same frame.
				CheckLevelObjectives();
				CheckLevelFailure();
			}
			
			// The timer is allowed to go negative; CheckLevelFailure treats any value below 0 as
			// time up.
			GlobalInfo.MainGameInfo.gameTime -= Time.deltaTime;
			if (GlobalInfo.MainGameInfo.currentMission == 9) {
				bulletNumber.text = "_";
			}else{
				bulletNumber.text = GlobalInfo.MainGameInfo.currentBulletCount.ToString();
			}
			enemyNumber.text = (level_Enemy_Count - GlobalInfo.MainGameInfo.killedNumber).ToString();
			gameTime.text =  Mathf.Clamp(Mathf.FloorToInt(GlobalInfo.MainGameInfo.gameTime), 0, Mathf.FloorToInt(GlobalInfo.MainGameInfo.gameTime)).ToString();
			
			healthSlider.value = GlobalInfo.MainGameInfo.health / 100f;
			
			// Shrinks the bar by its own fraction over the remaining time, using the timer already
			// decremented above. At fill 1.0, 60 s left and a 0.02 s frame, it drops by about
			// 0.00033.
			fillAmount.fillAmount -= fillAmount.fillAmount * Time.deltaTime / GlobalInfo.MainGameInfo.gameTime;
			
			
			// The second-phase groups appear once enough kills are made; calling SetActive(true)
			// again on later frames has no further effect.
			if((GlobalInfo.MainGameInfo.currentMission == 2) && (GlobalInfo.MainGameInfo.killedNumber >= 3)){
				level3_SecondPhase.SetActive(true);
			}
			
			if((GlobalInfo.MainGameInfo.currentMission == 3) && (GlobalInfo.MainGameInfo.killedNumber >= 4)){
				level4_SecondPhase.SetActive(true);
			}
			
		}
		
		
	}
	
	
	void OnTriggerEnter(Collider col){
		
		
		
	}
	
	
	void CheckLevelObjectives(){
		
		// An outcome is decided only once, and later calls return at once.
		if(GlobalInfo.MainGameInfo.levelFailFlag || GlobalInfo.MainGameInfo.levelCompleteFlag){
			return;
		}
		
		// Every case applies the same test: kills equal to level_Enemy_Count.
		switch(GlobalInfo.MainGameInfo.currentMission){
		case 0:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 1:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 2:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 3:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;	
		case 4:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 5:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 6:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 7:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 8:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		case 9:
			if(GlobalInfo.MainGameInfo.killedNumber == level_Enemy_Count){
				missionSuccess = true;
				GlobalInfo.MainGameInfo.levelCompleteFlag = true;
			}
			break;
		}
		
		if(GlobalInfo.MainGameInfo.levelCompleteFlag){
			// Zoom is undone before pauseFlag is set, because OnZoomButtonPressed ignores calls
			// while paused.
			if(zoomFlag){
				OnZoomButtonPressed();
			}
			mainUIPanel.SetActive(false);
			myTouchController.gameObject.SetActive(false);
			GlobalInfo.MainGameInfo.pauseFlag = true;
			levelClearLabel.SetActive(true);
			// Advances to the next mission at this point, so Next loads it and PlayerPrefs can
			// record it; Replay steps back using missionSuccess.
			GlobalInfo.MainGameInfo.currentMission++;
			AdmobAd.Instance().LoadInterstitialAd(false);
			StartCoroutine(LevelClearAction());
		}
		
	}
	
	
	IEnumerator LevelClearAction () {
		
		sniperAudioSource.PlayOneShot(levelClear);
		yield return new WaitForSeconds(3f);
		backgroundPanel.SetActive(true);
		backgroundPanel.GetComponent<TweenAlpha>().PlayForward();
		// A value of 5 here means mission index 4 was just cleared. The coming-soon panel is shown
		// instead, the index is set back to 4, and missionSuccess is cleared so Replay does not
		// decrement again.
		if(GlobalInfo.MainGameInfo.currentMission == 5){
			comingSoonPanel.SetActive(true);
			comingSoonPanel.GetComponent<TweenAlpha>().PlayForward();
			GlobalInfo.MainGameInfo.currentMission = 4;
			missionSuccess = false;
		} else {
			clearPanel.SetActive(true);
			clearPanel.GetComponent<TweenAlpha>().PlayForward();
		}
		yield return new WaitForSeconds(1f);
		// Time freezes one second after the panel fade starts. The scene-changing buttons set
		// timeScale back to 1 because the value is global and outlives a scene load.
		Time.timeScale = 0;
	
	}
	
	
	void CheckLevelFailure(){
		
		if(GlobalInfo.MainGameInfo.levelFailFlag || GlobalInfo.MainGameInfo.levelCompleteFlag){
			return;
		}
		
		// Failure causes are checked in order: time up, then health, then enemyReachedTarget. Only
		// the first that holds picks the label shown, and the last one uses outOfAmmoLabel.
		if(GlobalInfo.MainGameInfo.gameTime < 0){
			GlobalInfo.MainGameInfo.levelFailFlag = true;
			mainUIPanel.SetActive(false);
			myTouchController.gameObject.SetActive(false);
			TimeUpLabel.SetActive(true);
			StartCoroutine(LevelFailAction());
			AdmobAd.Instance().LoadInterstitialAd(false);
		}else if(GlobalInfo.MainGameInfo.health <= 0){
			GlobalInfo.MainGameInfo.levelFailFlag = true;
			mainUIPanel.SetActive(false);
			myTouchController.gameObject.SetActive(false);
			levelFailLabel.SetActive(true);
			StartCoroutine(LevelFailAction());
			AdmobAd.Instance().LoadInterstitialAd(false);
		} else if(GlobalInfo.MainGameInfo.enemyReachedTarget){
			GlobalInfo.MainGameInfo.levelFailFlag = true;
			mainUIPanel.SetActive(false);
			myTouchController.gameObject.SetActive(false);
			outOfAmmoLabel.SetActive(true);
			StartCoroutine(LevelFailAction());
			AdmobAd.Instance().LoadInterstitialAd(false);
		}
		
	}
	
	
	IEnumerator LevelFailAction () {
	
		if(zoomFlag){
			OnZoomButtonPressed();
		}
		// This is set after the zoom reset because that reset needs pauseFlag to still be false.
		GlobalInfo.MainGameInfo.pauseFlag = true;
		sniperAudioSource.PlayOneShot(levelFail);
		yield return new WaitForSeconds(3f);
		backgroundPanel.SetActive(true);
		backgroundPanel.GetComponent<TweenAlpha>().PlayForward();
		failPanel.SetActive(true);
		failPanel.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0;
	
	}
	
	/// <summary>
	/// Used for mission 0 only. After 3 seconds it sends OnTargetAction to each direct child of the
	/// mission's member group, one every 10 seconds; children without a receiver are passed over
	/// without error.
	/// </summary>
	IEnumerator DisplayTargets(){
		yield return new WaitForSeconds(3f);
		foreach (Transform tf in levelMemebers[GlobalInfo.MainGameInfo.currentMission].transform) {
			tf.gameObject.SendMessage("OnTargetAction", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(10f);
		}
		
	}
	
	#region ButtonPressedFunctions
	
	public void OnPauseButtonPressed () {
		AdmobAd.Instance().LoadInterstitialAd(false);
		if(zoomFlag){
			OnZoomButtonPressed();
		}
		mainUIPanel.SetActive(false);
		myTouchController.gameObject.SetActive(false);
		GlobalInfo.MainGameInfo.pauseFlag = true;
		backgroundPanel.SetActive(true);
		backgroundPanel.GetComponent<TweenAlpha>().PlayForward();
		pausePanel.SetActive(true);
		pausePanel.GetComponent<TweenAlpha>().PlayForward();
		// A resume's pending hide would take these panels away again.
		if(resumeDelay != null){
			StopCoroutine(resumeDelay);
		}
		// Freezing is delayed 0.5 seconds, so it happens after the fade-ins have begun.
		pauseDelay = ActionDelay(0.5f);
		StartCoroutine(pauseDelay);
		
	}
	
	IEnumerator ActionDelay(float val){
		yield return new WaitForSeconds(val);
		Time.timeScale = 0;
	}
	
	
	public void OnResumeButtonPressed () {
		
		AdmobAd.Instance().LoadInterstitialAd(false);
		// timeScale has to be restored before the reverse fades and the delayed hide can run, and
		// the pause's pending stop must not freeze the game again.
		StopCoroutine(pauseDelay);
		Time.timeScale = 1;
		mainUIPanel.SetActive(true);
		myTouchController.gameObject.SetActive(true);
		GlobalInfo.MainGameInfo.pauseFlag = false;
		backgroundPanel.GetComponent<TweenAlpha>().PlayReverse();
		pausePanel.GetComponent<TweenAlpha>().PlayReverse();
		// The panels stay active for 1 second while the reverse fades play, and then
		// ReverseActionDelay deactivates them.
		resumeDelay = ReverseActionDelay(1f);
		StartCoroutine(resumeDelay);
		
	}
	
	IEnumerator ReverseActionDelay(float val){
		yield return new WaitForSeconds(val);
		backgroundPanel.SetActive(false);
		pausePanel.SetActive(false);
	}
	
	
	public void OnMainMenuButtonPressed () {
		
		// GetInt yields 0 when the key is absent, and the stored value only ever rises. After a
		// clear, currentMission is already advanced, so the next mission is what gets recorded.
		int oldMaxLevel = PlayerPrefs.GetInt("MaxLevels");
		if(GlobalInfo.MainGameInfo.currentMission > oldMaxLevel){
			PlayerPrefs.SetInt("MaxLevels",GlobalInfo.MainGameInfo.currentMission);
		}
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	
	public void OnNextButtonPressed () {
		
		int oldMaxLevel = PlayerPrefs.GetInt("MaxLevels");
		if(GlobalInfo.MainGameInfo.currentMission > oldMaxLevel){
			PlayerPrefs.SetInt("MaxLevels",GlobalInfo.MainGameInfo.currentMission);
		}
		Time.timeScale = 1;
		// Reloading scene 2 runs Awake again with the advanced currentMission, which starts the
		// next mission.
		Application.LoadLevel(2);
	}
	
	public void OnReplayButtonPressed () {
		
		int oldMaxLevel = PlayerPrefs.GetInt("MaxLevels");
		if(GlobalInfo.MainGameInfo.currentMission > oldMaxLevel){
			PlayerPrefs.SetInt("MaxLevels",GlobalInfo.MainGameInfo.currentMission);
		}
		// After a clear the index was advanced, so Replay steps it back. For example, clearing
		// mission 3 leaves currentMission at 4 and MaxLevels at least 4, and Replay then reloads
		// mission 3. After a failure the index is unchanged.
		if(missionSuccess){
			GlobalInfo.MainGameInfo.currentMission--;		
			Time.timeScale = 1;
			Application.LoadLevel(2);
		}else{
			Time.timeScale = 1;
			Application.LoadLevel(2);
		}
	}
	
	
	public void OnZoomButtonPressed () {
		if(GlobalInfo.MainGameInfo.pauseFlag){
			return;
		}
		// zoomFlag only mirrors the toggle; the zoom itself is left to whatever handles OnZoom on
		// mainPlayer.
		zoomFlag = !zoomFlag;
		mainPlayer.SendMessage("OnZoom", SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void OnShotButtonPressed () {
		if(GlobalInfo.MainGameInfo.pauseFlag){
			return;
		}
		// Firing with one bullet left starts a 5-second timer that sets enemyReachedTarget. That
		// fails the mission with the out-of-ammo label unless the mission was completed first.
		if(GlobalInfo.MainGameInfo.currentBulletCount == 1){
			StartCoroutine(BulletAction());
		}
		mainPlayer.SendMessage("OnShoot", SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator BulletAction(){
		yield return new WaitForSeconds(5f);
		GlobalInfo.MainGameInfo.enemyReachedTarget = true;
	}
	
	public void OnSkip () {
		// The teardown matches the end of MissionBriefing; briefingFlag makes that coroutine skip
		// its own copy when its 10-second wait ends.
		briefFinishedFlag = true;
		StopCoroutine(MissionBriefing());
		briefingFlag = true;
		cameraBezier[GlobalInfo.MainGameInfo.currentMission].SetActive(false);
		missionBriefingPanels[GlobalInfo.MainGameInfo.currentMission].SetActive(false);
		GlobalInfo.MainGameInfo.pauseFlag = false;
		mainUIPanel.SetActive(true);
		myTouchController.gameObject.SetActive(true);
		briefingCam.SetActive(false);
	}
	
	
	
	public void OnBriefMessageFinished () {
		// Deactivates the briefing audio object for the current mission.
		briefSounds [GlobalInfo.MainGameInfo.currentMission].gameObject.SetActive(false);

	}
	
	#endregion
	
	
}
