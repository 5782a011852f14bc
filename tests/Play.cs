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

	protected static GameObject Find (string name) {
		return Engine.objects.Last(o => o.name == name);
	}
}
