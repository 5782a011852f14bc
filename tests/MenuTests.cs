/*
 * Loads scenes 0, 1 and 2 through the engine and checks saved progress, buttons, timed scene
 * changes and ad calls by reading shared game state, panel states and the lines the game prints to
 * the captured console.
 */
using System.Linq;
using GlobalInfo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	int Lines (string start) {
		// A line counts once if it begins with the prefix, however often the prefix appears inside
		// it.
		return output.ToString().Split('\n').Count(l => l.StartsWith(start));
	}

	[Fact]
	public void MenuStartReadsMaxLevelsAndAsksForTheBanner () {
		PlayerPrefs.SetInt("MaxLevels", 3);
		// The banner is destroyed first, so bannerShown can only have been set by this load; the
		// saved MaxLevels of 3 must reach maxLevelIndex.
		AdmobAd.Instance().DestroyBannerAd();
		Engine.Load(0);
		Wait(0.02f);
		Assert.Equal(3, MainGameInfo.maxLevelIndex);
		Assert.True(AdmobAd.Instance().bannerShown);
	}

	[Fact]
	public void SoundExitAndStoreButtons () {
		MainGameInfo.soundFlag = true;
		Engine.Load(0);
		// Each press flips the sound setting, swapping the button sprite and setting listener
		// volume to 0 or 1.
		Click("OnSoundButtonPressed");
		Wait(0.02f);
		Assert.Equal("sound_off", Find("SoundButton").GetComponent<Image>().sprite.name);
		Assert.Equal(0f, AudioListener.volume);
		Click("OnSoundButtonPressed");
		Wait(0.02f);
		Assert.Equal("sound_on", Find("SoundButton").GetComponent<Image>().sprite.name);
		Assert.Equal(1f, AudioListener.volume);

		// Escape toggles between the exit panel and the feature panel.
		Engine.PressKey(KeyCode.Escape);
		Wait(0.02f);
		Assert.True(Find("ExitPanel").activeSelf);
		Assert.False(Find("FeaturePanel").activeSelf);
		Engine.PressKey(KeyCode.Escape);
		Wait(0.02f);
		Assert.False(Find("ExitPanel").activeSelf);
		Assert.True(Find("FeaturePanel").activeSelf);

		Click("OnMoreButtonPressed");
		Click("OnRateButtonPressed");
		Wait(0.1f);
		// Both store links open between 0.1 and 0.22 s after the clicks, each printed once.
		Assert.Equal(0, Lines("Application.OpenURL"));
		Wait(0.12f);
		Assert.Equal(1, Lines("Application.OpenURL: https://play.google.com/store/apps/developer"));
		Assert.Equal(1, Lines("Application.OpenURL: https://play.google.com/store/apps/details"));

		Click("OnExitButtonPressed");
		// Confirming exit asks the engine to quit.
		Click("OnYesExitPressed");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void PlayRunsTheOpeningBriefingThenTheLevelSelect () {
		Engine.Load(0);
		Click("OnPlayButtonPressed");
		// After Play, the opening panel replaces the main canvas by 3.1 s; one interstitial is
		// logged by 23.1 s while scene 0 is still loaded, and scene 1 loads by 28.1 s.
		Wait(3.1f);
		Assert.True(Find("OpeningPanel").activeSelf);
		Assert.False(Find("MainCanvas").activeSelf);
		Wait(20f);
		Assert.Equal(1, Lines("Chartboost: interstitial"));
		Assert.Equal(0, Application.loadedLevel);
		Wait(5f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SkipGoesOnFiveSecondsAfterItIsPressed () {
		Engine.Load(0);
		Click("OnPlayButtonPressed");
		Wait(4f);
		Click("OnSkip");
		// Skip pressed at 4 s loads scene 1 between 4.9 and 5.1 s after the press, so the delay
		// counts from the skip.
		Wait(4.9f);
		Assert.Equal(0, Application.loadedLevel);
		Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectOpensOnlyTheSavedMissions () {
		PlayerPrefs.SetInt("MaxLevels", 2);
		Engine.Load(1);
		GameObject[] locks = Find("LevelSelect").GetComponent<LevelSelectController>().unlock_Images;
		// With MaxLevels 2 the first three lock images are hidden and the last two shown; mission
		// 4 then leaves scene 1 loaded, while mission 2 goes through scene 2 to scene 3 and sets
		// currentMission to 1.
		Assert.Equal(new[] { false, false, false, true, true }, locks.Select(l => l.activeSelf));
		Click("OnMission_4");
		Wait(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Click("OnMission_2");
		Wait(0.02f);
		Assert.Equal(2, Application.loadedLevel);
		Wait(0.2f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, MainGameInfo.currentMission);
	}

	[Fact]
	public void LevelSelectClampsASaveOutOfRangeAndGoesBackAfterHalfASecond () {
		PlayerPrefs.SetInt("MaxLevels", 9);
		Engine.Load(1);
		// A save of 9 is clamped to 4, the highest mission index.
		Assert.Equal(4, MainGameInfo.maxLevelIndex);
		Engine.PressKey(KeyCode.Escape);
		// Escape returns to scene 0 between 0.46 and 0.56 s after the press.
		Wait(0.46f);
		Assert.Equal(1, Application.loadedLevel);
		Wait(0.1f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LoadingLogsTheLevelResetsTheMatchAndClampsTheMission () {
		MainGameInfo.currentMission = 7;
		MainGameInfo.killedNumber = 3;
		MainGameInfo.levelFailFlag = true;
		MainGameInfo.health = 0;
		MainGameInfo.isFired = true;
		// Loading scene 2 logs the screen with the unclamped mission 7, resets kills, fail flag,
		// fired flag and health to 100, clamps the mission to 4 and moves to scene 3 within 0.2 s.
		Engine.Load(2);
		GoogleAnalyticsV3 analytics = Find("GoogleAnalytics").GetComponent<GoogleAnalyticsV3>();
		Wait(0.2f);
		Assert.Equal(new[] { "Level_7" }, analytics.screens);
		Assert.Equal(0, MainGameInfo.killedNumber);
		Assert.False(MainGameInfo.levelFailFlag);
		Assert.Equal(100f, MainGameInfo.health);
		Assert.False(MainGameInfo.isFired);
		Assert.Equal(4, MainGameInfo.currentMission);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LeadboltShowsItsCachedModuleOnceInTheRun () {
		MainGameInfo.leadboltFlag = false;
		Engine.Load(0);
		Wait(0.02f);
		// Two menu loads cache the in-app ad twice but show it only once in the run.
		Engine.Load(0);
		Wait(0.02f);
		Assert.Equal(2, Lines("AppTracker: caching inapp"));
		Assert.Equal(1, Lines("AppTracker: showing inapp"));
	}

	[Fact]
	public void MobileCoreShowsTheStickeeWhenReadyAndHidesIt () {
		Engine.Load(0);
		// The sticky banner shows on load without any wait, and HideBanner hides it.
		Assert.Equal(1, Lines("Mobile Core: stickee shown"));
		Click("HideBanner");
		Assert.Equal(1, Lines("Mobile Core: stickee hidden"));
	}
}
