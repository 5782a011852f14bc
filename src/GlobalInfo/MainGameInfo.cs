/*
 * Holds static game state shared across scripts and scenes: mission index, timer, ammo, kills,
 * health, aim speeds and pause and outcome flags. Static values survive scene loads; GameManager's
 * Awake sets the timer and ammo for each mission.
 */
using UnityEngine;

namespace GlobalInfo{
	public static class MainGameInfo{
		public static bool soundFlag = true;
		public static float health = 100f;
		public static bool enemyReachedTarget = false;
		public static bool pauseFlag = false;		
		public static float scr_horSpeed;
		public static float scr_verSpeed;
		public static float gameTime;
		public static int killedNumber;
		public static int currentMission;
		public static int currentBulletCount;
		public static int maxLevelIndex;
		public static bool levelCompleteFlag;
		public static bool levelFailFlag;
		public static bool musicFlag;
		public static bool isFired;
		public static bool leadboltFlag;
	}
}
