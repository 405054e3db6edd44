using System;
using System.IO;
using System.Linq;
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

	// From the splash (through the options, pushing each named switch) to a round under way with gravity
	// back on, both buttons held (W and UpArrow).
	public static string match(string startKey = "Alpha2", params string[] options) {
		string[] pushes = options.Select(o => "send " + o + " push").ToArray();
		string[] set = options.Length == 0 ? pushes : pushes.Prepend("send Main Camera showOptions").Append("send Main Camera hideOptions").ToArray();
		return run("Splash", set.Prepend("wait 1").Concat(new[] { "wait 0.5", "tap " + startKey, "press W", "press UpArrow", "wait 2" }).ToArray());
	}

	// The fighter's head lands on the ground of whichever level is active (Ice1 on the ice level), then the slow motion runs out.
	public static string knockOut(string fighter, float wait = 3) => more("collide " + fighter + "/Head " + (GameObject.Find("Ice1") ? "Ice1" : "Ground") + " 20", "wait " + wait);

	public static bool printed(string output, string line) => output.Split(Environment.NewLine).Contains(line);
	public static JointLimits limits(string path) => get<HingeJoint>(path).limits;
	public static float alpha(string path) => get<tk2dSprite>(path).color.a;
	public static string sprite(string path) => get<tk2dSprite>(path).GetCurrentSpriteDef().name;
	public static bool shown(string path) => get<Renderer>(path).enabled;
	public static T get<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();
}
