using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share MainGameInfo and the engine stand-in, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh with the host's scene builders and no saved progress, and reads what
/// the game prints.
/// </summary>
public abstract class Play : IDisposable {
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play () {
		Console.SetOut(output);
		Engine.Reset();
		Scenes.Register();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose () {
		Console.SetOut(console);
	}

	protected static void Wait (float seconds) {
		Program.Wait(seconds);
	}

	protected static void Click (string name) {
		Program.Click(name);
	}

	/// <summary>Loads scene 2 with the mission index and waits until scene 3 runs its briefing.</summary>
	protected static void StartMission (int index) {
		GlobalInfo.MainGameInfo.currentMission = index;
		Engine.Load(2);
		Wait(0.2f);
	}

	protected static void StartPlay (int index) {
		StartMission(index);
		Click("OnSkip");
	}

	/// <summary>The active object of that name, or the last one made.</summary>
	protected static GameObject Find (string name) {
		return Engine.objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy).Last();
	}
}
