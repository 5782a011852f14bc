// The game's four scenes, built in code as Unity would load them: every object that the scripts
// use, with the public fields set. Audio clips and sprites are blank placeholders, and panels that
// a script switches on later start inactive.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	// Enemies that each mission's kill target counts, as GameManager.Awake sets it.
	static readonly int[] enemyCounts = { 4, 5, 8, 9, 1 };

	public static void Register () {
		Engine.Register(0, MainMenu);
		Engine.Register(1, LevelSelect);
		Engine.Register(2, Loading);
		Engine.Register(3, Mission);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject(name);
		if (parent != null) {
			o.transform.parent = parent.transform;
		}
		o.SetActive(active);
		return o;
	}

	static T Make<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	static UILabel Label (string name, GameObject parent, string text, bool active = true) {
		UILabel label = Make<UILabel>(name, parent, active);
		label.text = text;
		return label;
	}

	static GameObject Panel (string name, string text) {
		GameObject panel = Label(name, null, text, false).gameObject;
		panel.AddComponent<TweenAlpha>();
		return panel;
	}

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
			select.unlock_Images[i] = Make("Lock", Label("Mission " + (i + 1), select.gameObject, "OnMission_" + (i + 1)).gameObject);
		}
		select.buttonAudioSource = select.gameObject.AddComponent<AudioSource>();
		select.buttonClip = Clip("click");
	}

	static void Loading () {
		Label("Loading", null, "Loading...").gameObject.AddComponent<LoadinBehaviour>().googleAnalytics = Make<GoogleAnalyticsV3>("GoogleAnalytics");
	}

	static void Mission () {
	}
}
