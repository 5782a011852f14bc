// The game's four scenes, built in code as Unity would load them: every object that the scripts
// use, with the public fields set. Audio clips and sprites are blank placeholders, and panels that
// a script switches on later start inactive.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while Engine.building is set, so neither AddComponent nor
/// SetActive wakes anything yet. Awake runs only after the whole scene exists and its public fields
/// are filled, and only on objects that are then active in the hierarchy.
/// </summary>
public static class Scenes {

	// Enemies that each mission's kill target counts, as GameManager.Awake sets it.
	static readonly int[] enemyCounts = { 4, 5, 8, 9, 1 };

	/// <summary>
	/// The numbers are the level indexes that Engine.Load and Application.LoadLevel take, and
	/// Program loads 0 first. Registering a level again replaces its builder.
	/// </summary>
	public static void Register () {
		Engine.Register(0, MainMenu);
		Engine.Register(1, LevelSelect);
		Engine.Register(2, Loading);
		Engine.Register(3, Mission);
	}

	/// <summary>
	/// The constructor adds the object to Engine.objects, so Load finds it among the objects made
	/// after its starting count. With no parent the object is a root, and its own active flag alone
	/// decides whether Load wakes it.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject(name);
		if (parent != null) {
			o.transform.parent = parent.transform;
		}
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The component joins the object after SetActive. During a build that adds no Awake, so the
	/// caller can still set the component's fields before Load wakes it.
	/// </summary>
	static T Make<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	static UILabel Label (string name, GameObject parent, string text, bool active = true) {
		UILabel label = Make<UILabel>(name, parent, active);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Panels are inactive roots, each with its text on the same object as a TweenAlpha whose value
	/// starts at 0, so showing one takes SetActive(true) on the panel itself.
	/// </summary>
	static GameObject Panel (string name, string text) {
		GameObject panel = Label(name, null, text, false).gameObject;
		panel.AddComponent<TweenAlpha>();
		return panel;
	}

	/// <summary>
	/// Only the name matters, since the stub AudioSource.PlayOneShot prints it.
	/// </summary>
	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	static void MainMenu () {
		MainMenuBehaviour menu = Make<MainMenuBehaviour>("MainMenu");
		menu.mainCanvas = Make("MainCanvas");
		menu.featurePanel = Label("FeaturePanel", menu.mainCanvas, "Play  More  Rate  Sound  Exit").gameObject;
		menu.soundButton = Make<Button>("SoundButton", menu.featurePanel);
		menu.soundButton.gameObject.AddComponent<Image>();
		menu.exitPanel = Label("ExitPanel", menu.mainCanvas, "Exit the game?  Yes  No", false).gameObject;
		menu.loadingScreen = Label("LoadingScreen", menu.mainCanvas, "Loading...", false).gameObject;
		// OpeningPanel is a root, not under MainCanvas, so switching MainCanvas off does not hide
		// it; Brief and BriefSound, its children, wake only when it is activated after Load.
		menu.openingPanel = Label("OpeningPanel", null, "Briefing  Skip", false).gameObject;
		menu.briefObject = Make("Brief", menu.openingPanel);
		menu.briefSound = Make("BriefSound", menu.openingPanel);
		menu.adGameObject = Make("Ad");
		menu.adGameObject.AddComponent<Ad>();
		menu.sound_On = new Sprite { name = "sound_on" };
		menu.sound_Off = new Sprite { name = "sound_off" };
		menu.buttonAudioSource = menu.gameObject.AddComponent<AudioSource>();
		menu.buttonClip = Clip("click");
		Make<MobilecoreExample>("Mobilecore");
	}

	static void LevelSelect () {
		LevelSelectController select = Make<LevelSelectController>("LevelSelect");
		select.unlock_Images = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Each Lock is a child of its mission's label, so unlock_Images[i] belongs to mission
			// i + 1, and show prints the label's text beside it.
			select.unlock_Images[i] = Make("Lock", Label("Mission " + (i + 1), select.gameObject, "OnMission_" + (i + 1)).gameObject);
		}
		select.buttonAudioSource = select.gameObject.AddComponent<AudioSource>();
		select.buttonClip = Clip("click");
	}

	static void Loading () {
		Label("Loading", null, "Loading...").gameObject.AddComponent<LoadinBehaviour>().googleAnalytics = Make<GoogleAnalyticsV3>("GoogleAnalytics");
	}

	/// <summary>
	/// Each mission has its start, its briefing and an inactive members group under an AIManager,
	/// with the enemies in a row ahead of the start, in the line of fire.
	/// </summary>
	static void Mission () {
		// Every component the scripts look up is added before any Awake runs, so the order of
		// AddComponent calls on Player does not matter to PlayerBehaviour.Awake, which reads the
		// Camera's field of view, 60 by default.
		GameManager game = Make<GameManager>("GameManager");
		game.adObject = Make("AdObject");
		game.touchInterpolation = 10f;
		game.sniperAudioSource = game.gameObject.AddComponent<AudioSource>();
		game.levelFail = Clip("level_fail");
		game.levelClear = Clip("level_clear");
		GameObject player = Make("Player");
		player.AddComponent<Camera>();
		player.AddComponent<Animator>();
		player.AddComponent<AnimationBehaviour>();
		player.AddComponent<PlayerBehaviour>();
		game.mainPlayer = player.transform;
		game.actionCamera = Make("ActionCamera", null, false);
		game.briefingCam = Make("BriefingCamera");
		game.level1_Env = Make("Level1_Env");
		game.level2_Env = Make("Level2_Env", null, false);
		// Level5_Env starts inactive, so the MilitaryVehicleBehaviour built under it gets no Awake
		// at Load, only once something activates that environment.
		game.level5_Env = Make("Level5_Env", null, false);
		game.level3_SecondPhase = Make("Level3_SecondPhase", null, false);
		game.level4_SecondPhase = Make("Level4_SecondPhase", null, false);

		game.mainUIPanel = Make("MainUIPanel");
		game.bulletNumber = Label("Bullets", game.mainUIPanel, "");
		game.enemyNumber = Label("Enemies", game.mainUIPanel, "");
		game.gameTime = Label("Time", game.mainUIPanel, "");
		game.healthSlider = Make<UISlider>("Health", game.mainUIPanel);
		game.fillAmount = Make<UISprite>("Fill", game.mainUIPanel);
		game.myTouchController = Make<TouchController>("TouchController");
		game.backgroundPanel = Panel("BackgroundPanel", "");
		game.pausePanel = Panel("PausePanel", "Paused  Resume  MainMenu");
		game.clearPanel = Panel("ClearPanel", "Mission clear  MainMenu  Next  Replay");
		game.failPanel = Panel("FailPanel", "Mission failed  MainMenu  Replay");
		game.comingSoonPanel = Panel("ComingSoonPanel", "More missions coming soon  MainMenu");
		game.blackPanel = Make("BlackPanel", null, false);
		game.levelClearLabel = Label("LevelClearLabel", null, "Level clear", false).gameObject;
		game.levelFailLabel = Label("LevelFailLabel", null, "You are dead", false).gameObject;
		game.TimeUpLabel = Label("TimeUpLabel", null, "Time up", false).gameObject;
		game.outOfAmmoLabel = Label("OutOfAmmoLabel", null, "Out of ammo", false).gameObject;

		game.initPos = new Transform[5];
		game.levelMemebers = new GameObject[5];
		game.missionBriefingPanels = new GameObject[5];
		game.cameraBezier = new GameObject[5];
		game.briefSounds = new AudioSource[5];
		for (int i = 0; i < 5; i++) {
			// Starts lie 1000 units apart on x, so mission 3 starts at (2000, 0, 0). Enemy k,
			// counting from 0, stands at z = 20 + 5k ahead of its start, so a ray along +z from
			// the start enters Enemy1's sphere of radius 1 first, at distance 19.
			Vector3 start = new Vector3(i * 1000f, 0f, 0f);
			game.initPos[i] = Make("InitPos" + (i + 1)).transform;
			game.initPos[i].position = start;
			// The group starts inactive, so its enemies neither Update nor count for rays and
			// triggers until something activates it. AIManager.currentMission gets the mission
			// number, 1 to 5.
			GameObject members = Make("Level" + (i + 1) + "_Members", null, false);
			members.AddComponent<AIManager>().currentMission = i + 1;
			for (int k = 0; k < enemyCounts[i]; k++) {
				Enemy("Enemy" + (k + 1), members, start + new Vector3(0f, 0f, 20f + 5f * k));
			}
			// i is 1 or 2, so the bomb goes into missions 2 and 3, with a carrier named Courier in
			// mission 2 and Marine in mission 3.
			if (i == 1 || i == 2) {
				Bomb(i == 1 ? "Courier" : "Marine", members, start);
			}
			game.levelMemebers[i] = members;
			game.missionBriefingPanels[i] = Label("Briefing" + (i + 1), null, "Mission " + (i + 1) + " briefing  Skip", false).gameObject;
			game.cameraBezier[i] = Make("CameraBezier" + (i + 1), null, false);
			game.briefSounds[i] = Make<AudioSource>("BriefSound" + (i + 1));
		}
		// Built once, after the loop, under the inactive Level5_Env and placed from mission 5's
		// start, (4000, 0, 0).
		Vehicle(game.level5_Env, game.initPos[4].position);
	}

	/// <summary>
	/// The bomb trigger and an "AIPlayer" that heads for it after the first shot, both off the line
	/// of fire; the walk takes longer than the 2 s triggered action.
	/// </summary>
	static void Bomb (string name, GameObject members, Vector3 start) {
		// The trigger sits at start + (30, 0, 30) and the carrier 20 units short of it, at start +
		// (30, 0, 10). Triggers fires when the centres come closer than 1 + 1 = 2, so at the
		// agent's 3.5 units a second the carrier needs 18 / 3.5, about 5.1 s.
		SphereCollider bomb = Make<SphereCollider>("BombTrigger", members);
		bomb.isTrigger = true;
		bomb.radius = 1f;
		bomb.transform.position = start + new Vector3(30f, 0f, 30f);
		bomb.gameObject.AddComponent<CheckBombTrigger>();
		// Made by Enemy, the carrier also has a non-trigger sphere, so a shot can kill it like any
		// other enemy.
		AIPlayerBehaviour carrier = Enemy(name, members, start + new Vector3(30f, 0f, 10f));
		carrier.gameObject.tag = "AIPlayer";
		carrier.gameObject.AddComponent<NavMeshAgent>();
		// SetTrigger sends the agent to this transform's position as it stands at that moment.
		carrier.target = bomb.transform;
	}

	static void Vehicle (GameObject env, Vector3 start) {
		MilitaryVehicleBehaviour vehicle = Make<MilitaryVehicleBehaviour>("MilitaryVehicle", env);
		// With start (4000, 0, 0), the vehicle stands at (3960, 0, 60), its waypoints at (3960, 0,
		// 80) and (4000, 0, 80), and its target at (4000, 0, 50). It gets no SphereCollider, so
		// Physics.Raycast never hits it.
		vehicle.transform.position = start + new Vector3(-40f, 0f, 60f);
		vehicle.gameObject.AddComponent<NavMeshAgent>();
		vehicle.gameObject.AddComponent<AudioSource>();
		vehicle.waypoints = new[] { Make("Waypoint1", env).transform, Make("Waypoint2", env).transform };
		vehicle.waypoints[0].position = start + new Vector3(-40f, 0f, 80f);
		vehicle.waypoints[1].position = start + new Vector3(0f, 0f, 80f);
		vehicle.target = Make("VehicleTarget", env).transform;
		vehicle.target.position = start + new Vector3(0f, 0f, 50f);
		vehicle.wheels = new Transform[4];
		for (int w = 0; w < 4; w++) {
			vehicle.wheels[w] = Make("Wheel" + (w + 1), vehicle.gameObject).transform;
		}
		vehicle.rotSpd = 5f;
	}

	static AIPlayerBehaviour Enemy (string name, GameObject members, Vector3 position) {
		GameObject enemy = Make(name, members);
		enemy.transform.position = position;
		enemy.AddComponent<Animator>();
		enemy.AddComponent<AnimationBehaviour>();
		// The non-trigger sphere is what Physics.Raycast hits, and OnDeath sent to it reaches
		// AIPlayerBehaviour on the same object. AnimationBehaviour sits there too, so PlayAction's
		// SendMessage reaches it.
		enemy.AddComponent<SphereCollider>().radius = 1f;
		return enemy.AddComponent<AIPlayerBehaviour>();
	}
}
