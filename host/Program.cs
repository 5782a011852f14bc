// The start: plays Unity's part for the game's scripts. It registers the scene builders
// (Scenes.cs), loads the main menu, then runs frames and passes on what the player types.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	const float frameLength = 0.02f;

	public static void Main () {
		Scenes.Register();
		Engine.Load(0);
		Console.WriteLine("Main menu. Commands: click NAME, key escape, drag X Y, wait S, show, quit");
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words[0] == "quit") {
				break;
			}
			try {
				Run(words);
			} catch (Exception e) {
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Run (string[] words) {
		switch (words[0]) {
		case "click":
			Click(words[1]);
			break;
		case "key":
			Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
			break;
		case "drag":
			Engine.SetAxis("Mouse X", float.Parse(words[1], CultureInfo.InvariantCulture));
			Engine.SetAxis("Mouse Y", float.Parse(words[2], CultureInfo.InvariantCulture));
			break;
		case "wait":
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}

	/// <summary>Runs frames of 0.02 s for that many seconds, or until the game quits.</summary>
	public static void Wait (float seconds) {
		for (int i = 0; i < Math.Round(seconds / frameLength) && !Engine.quitRequested; i++) {
			Engine.Frame(frameLength);
		}
	}

	/// <summary>Calls the public method on the active behaviour that has it, as a wired button does.</summary>
	public static void Click (string method) {
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy).ToList()) {
			foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>()) {
				MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
				if (m != null && b.enabled) {
					m.Invoke(b, null);
					return;
				}
			}
		}
		Console.WriteLine("no active behaviour has " + method);
	}

	static void Show () {
		Console.WriteLine("scene " + Application.loadedLevel + ", time scale " + Time.timeScale);
		foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == null)) {
			Show(o.transform, "  ");
		}
		Console.WriteLine(string.Join(", ", typeof(GlobalInfo.MainGameInfo).GetFields().Select(f => f.Name + "=" + f.GetValue(null))));
	}

	static void Show (Transform t, string indent) {
		if (!t.gameObject.activeSelf) {
			return;
		}
		UILabel label = t.GetComponent<UILabel>();
		Console.WriteLine(indent + t.gameObject.name + (label != null ? ": " + label.text : "") + (t.position.magnitude > 0 ? " at " + t.position : ""));
		foreach (Transform child in t) {
			Show(child, indent + "  ");
		}
	}
}
