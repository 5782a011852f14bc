/*
 * Starts missions through the Play helpers and checks the in-game rules at set times by reading
 * MainGameInfo fields, HUD labels, panels, time scale and the player's transform: setup and
 * briefing, shots and kills, drag aiming, clearing, failing, pausing and phases of single
 * missions.
 */
using GlobalInfo;
using UnityEngine;
using Xunit;

public class MissionTests : Play {

	static string Text (string name) {
		return Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Clicks the shot button once per shot with no wait between clicks.
	/// </summary>
	static void Shoot (int shots) {
		for (int i = 0; i < shots; i++) {
			Click("OnShotButtonPressed");
		}
	}

	[Fact]
	public void SetUpPlacesThePlayerAndHoldsPlayForTheBriefing () {
		StartMission(0);
		// Mission 0 starts with 6 bullets, 4 enemies and 120 on the clock.
		Assert.Equal("6", Text("Bullets"));
		Assert.Equal("4", Text("Enemies"));
		Assert.Equal("120", Text("Time"));
		Assert.Equal(Find("InitPos1").transform.position, Find("Player").transform.position);
		Assert.True(Find("Briefing1").activeSelf);
		// During the briefing a shot spends no bullet and Escape opens no pause panel; pauseFlag
		// is still set 9.7 s after the load starts and cleared by 10.2 s.
		Shoot(1);
		Engine.PressKey(KeyCode.Escape);
		Wait(9.5f);
		Assert.Equal(6, MainGameInfo.currentBulletCount);
		Assert.False(Find("PausePanel").activeSelf);
		Assert.True(MainGameInfo.pauseFlag);
		Wait(0.5f);
		Assert.False(MainGameInfo.pauseFlag);
		Assert.False(Find("Briefing1").activeSelf);
		Assert.True(Find("MainUIPanel").activeSelf);

		MainGameInfo.health = 40f;
		Wait(1f);
		// Health 40 shows as a slider value of 0.4, that is health over 100.
		Assert.Equal(0.4f, Find("Health").GetComponent<UISlider>().value);
		Assert.True(int.Parse(Text("Time")) < 120);
		Assert.True(Find("Fill").GetComponent<UISprite>().fillAmount < 1f);
		Wait(60f);
		// After a minute the clock fill matches gameTime over 120 to within 0.01.
		Assert.InRange(Find("Fill").GetComponent<UISprite>().fillAmount, MainGameInfo.gameTime / 120f - 0.01f, MainGameInfo.gameTime / 120f + 0.01f);
	}

	[Fact]
	public void AShotSpendsABulletAndKillsTheEnemyInTheLineOfFire () {
		StartPlay(0);
		Shoot(1);
		// Each shot costs one bullet and kills the next enemy in line, Enemy1 and then Enemy2; the
		// labels catch up within 0.1 s.
		Assert.Equal(5, MainGameInfo.currentBulletCount);
		Assert.Equal(1, MainGameInfo.killedNumber);
		Assert.True(MainGameInfo.isFired);
		Assert.True(Find("Enemy1").GetComponent<Animator>().GetBool("IsDead"));
		Shoot(1);
		Assert.True(Find("Enemy2").GetComponent<Animator>().GetBool("IsDead"));
		Wait(0.1f);
		Assert.Equal("4", Text("Bullets"));
		Assert.Equal("2", Text("Enemies"));
	}

	[Fact]
	public void ADragTurnsThePlayerButNotWhilePaused () {
		StartPlay(0);
		Transform player = Find("Player").transform;
		// Positive mouse axes turn the player's forward toward positive x and y; once paused, the
		// rotation must not change.
		Engine.SetAxis("Mouse X", 5f);
		Engine.SetAxis("Mouse Y", 5f);
		Wait(0.2f);
		Assert.True(player.forward.x > 0.1f);
		Assert.True(player.forward.y > 0.1f);
		Click("OnPauseButtonPressed");
		Quaternion before = player.rotation;
		Wait(0.2f);
		Assert.Equal(before, player.rotation);
	}

	[Fact]
	public void KillingTheTargetClearsTheLevelAndTheMenuSavesProgress () {
		StartPlay(0);
		// Four shots kill the four enemies of mission 0; within 0.6 s the clear label and sound
		// appear and currentMission has moved on to 1.
		Shoot(4);
		Wait(0.6f);
		Assert.True(Find("LevelClearLabel").activeSelf);
		Assert.Contains("(sound level_clear)", output.ToString());
		Assert.Equal(1, MainGameInfo.currentMission);
		// The clear panel appears between 3.2 and 3.6 s after the shots, and time scale drops to 0
		// by 4.7 s.
		Wait(2.6f);
		Assert.False(Find("ClearPanel").activeSelf);
		Wait(0.4f);
		Assert.True(Find("ClearPanel").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Wait(1.1f);
		Assert.Equal(0f, Time.timeScale);
		// Going to the menu saves MaxLevels 1, loads scene 0 and restores time scale 1.
		Click("OnMainMenuButtonPressed");
		Wait(0.02f);
		Assert.Equal(1, PlayerPrefs.GetInt("MaxLevels"));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ReplayAfterAClearGoesBackToTheMissionJustWon () {
		StartPlay(0);
		Shoot(4);
		Wait(4.7f);
		// Replay keeps MaxLevels at 1 but steps currentMission back to 0 and reloads scene 2.
		Click("OnReplayButtonPressed");
		Wait(0.02f);
		Assert.Equal(1, PlayerPrefs.GetInt("MaxLevels"));
		Assert.Equal(0, MainGameInfo.currentMission);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ClearingTheFifthMissionShowsComingSoonAndStaysOnIt () {
		// Index 4 is the last mission: clearing it shows the coming-soon panel, keeps
		// currentMission at 4 and saves 4, and Replay stays there.
		StartPlay(4);
		Shoot(1);
		Wait(4.7f);
		Assert.True(Find("ComingSoonPanel").activeSelf);
		Assert.False(Find("ClearPanel").activeSelf);
		Assert.Equal(4, MainGameInfo.currentMission);
		Click("OnReplayButtonPressed");
		Wait(0.02f);
		Assert.Equal(4, MainGameInfo.currentMission);
		Assert.Equal(4, PlayerPrefs.GetInt("MaxLevels"));
	}

	[Theory]
	[InlineData("TimeUpLabel")]
	[InlineData("LevelFailLabel")]
	public void TimeUpComesBeforeHealthAndHealthBeforeTheLastBullet (string label) {
		StartPlay(0);
		// Zero health and an enemy at its target are both set; with gameTime also nearly out the
		// time-up label wins, otherwise the level-fail label, and the out-of-ammo label stays
		// hidden.
		MainGameInfo.health = 0f;
		MainGameInfo.enemyReachedTarget = true;
		if (label == "TimeUpLabel") {
			MainGameInfo.gameTime = 0.1f;
		}
		Wait(0.6f);
		Assert.True(MainGameInfo.levelFailFlag);
		Assert.True(Find(label).activeSelf);
		Assert.False(Find("OutOfAmmoLabel").activeSelf);
		Wait(3f);
		Assert.True(Find("FailPanel").activeSelf);
		Wait(1.1f);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TheLastBulletLostWithoutAClearFailsFiveSecondsLater () {
		StartPlay(0);
		// With one bullet left, the second shot finds none and kills nothing; the fail comes 5 s
		// later, not yet at 4.9 s but by 5.1 s.
		MainGameInfo.currentBulletCount = 1;
		Shoot(2);
		Assert.Equal(0, MainGameInfo.currentBulletCount);
		Assert.Equal(1, MainGameInfo.killedNumber);
		Wait(4.9f);
		Assert.False(MainGameInfo.levelFailFlag);
		Wait(0.2f);
		Assert.True(Find("OutOfAmmoLabel").activeSelf);
	}

	[Fact]
	public void EscapePausesAndResumesAndPauseTurnsTheZoomOff () {
		StartPlay(0);
		Camera scope = Find("Player").GetComponent<Camera>();
		// Zoom narrows the field of view to 20; pausing resets it to 60, time scale reaches 0 by
		// 0.54 s and gameTime stops.
		Click("OnZoomButtonPressed");
		Assert.Equal(20f, scope.fieldOfView);
		Engine.PressKey(KeyCode.Escape);
		Wait(0.02f);
		Assert.True(Find("PausePanel").activeSelf);
		Assert.Equal(60f, scope.fieldOfView);
		Wait(0.52f);
		Assert.Equal(0f, Time.timeScale);
		float left = MainGameInfo.gameTime;
		Wait(1f);
		Assert.Equal(left, MainGameInfo.gameTime);
		// A second Escape resumes within 1.1 s and the clock runs again.
		Engine.PressKey(KeyCode.Escape);
		Wait(1.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(MainGameInfo.pauseFlag);
		Assert.False(Find("PausePanel").activeSelf);
		Assert.True(MainGameInfo.gameTime < left);

		// An Escape 0.1 s after pausing undoes the pause before time scale reaches 0, and a later
		// Escape pauses again.
		Engine.PressKey(KeyCode.Escape);
		Wait(0.1f);
		Engine.PressKey(KeyCode.Escape);
		Wait(0.7f);
		Assert.Equal(1f, Time.timeScale);
		Engine.PressKey(KeyCode.Escape);
		Wait(1f);
		Assert.True(Find("PausePanel").activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TheThirdMissionsSecondPhaseComesAtThreeKills () {
		StartPlay(2);
		// The second phase of mission index 2 starts on the third kill, not the second.
		Shoot(2);
		Wait(0.1f);
		Assert.False(Find("Level3_SecondPhase").activeSelf);
		Shoot(1);
		Wait(0.02f);
		Assert.True(Find("Level3_SecondPhase").activeSelf);
	}

	[Fact]
	public void TheFirstMissionsTargetsStepOutOneByOne () {
		StartMission(0);
		// Enemy1 walks at speed 10 by 3 s, while Enemy2 stands still until some time between 3 and
		// 13 s.
		Wait(3f);
		Assert.Equal(10f, Find("Enemy1").GetComponent<Animator>().GetFloat("Speed"));
		Assert.Equal(0f, Find("Enemy2").GetComponent<Animator>().GetFloat("Speed"));
		Wait(10f);
		Assert.Equal(10f, Find("Enemy2").GetComponent<Animator>().GetFloat("Speed"));
	}
}
