// Drives the start's own scenes through the engine stand-in's frame loop, with the log captured.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game {
	public static StringWriter Start (string scene) {
		Scenes.Register();
		UnityEngine.Random.seed = 1;
		Loop.quit = false;
		var log = new StringWriter();
		Console.SetOut(log);
		Loop.Load(scene);
		return log;
	}

	/// <summary>Runs frames until done holds, at most the given seconds; true when it held.</summary>
	public static bool RunUntil (Func<bool> done, float seconds) {
		for (int n = (int)(seconds * 60); n > 0; n--) {
			if (done()) return true;
			Loop.Frame();
		}
		return done();
	}

	public static T Script<T> () where T : Component { return Loop.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c); }

	public static bool Shows (string text) { return Loop.objects.Any(o => o.active && o.GetComponent<TextMesh>() && o.GetComponent<TextMesh>().text == text); }

	public static bool Button (string label) { return Loop.buttons.Any(b => b.Key == label); }
}
