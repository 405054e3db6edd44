using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through its command reader, as a player types, and returns what was printed.
public static class Play {
	// scene null goes on with the scene that is playing.
	public static string run(string scene, params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			if (scene != null) Program.start(scene, 1);
			foreach (string c in commands) Program.command(c);
		} finally {
			Console.SetOut(console);
		}
		Assert.DoesNotContain("exception", printed.ToString());
		return printed.ToString();
	}

	public static string more(params string[] commands) => run(null, commands);

	// From the splash to a round under way with gravity back on, both buttons held (W and UpArrow in two-player mode).
	public static string match(string startKey = "Alpha2") => run("Splash", "wait 1", "tap " + startKey, "press W", "press UpArrow", "wait 2");

	public static T get<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();
}
