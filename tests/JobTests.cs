using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of ../shared/JOBS.md, through the example's scenes and command reader.
public class JobTests {
	[Fact]
	public void Job01_Start_TheSplashBringsUpTheMenu() {
		string s = Play.run("Splash", "wait 1");
		Assert.Contains("scene SceneMain loaded", s);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Contains("sound music1", s);
		Assert.Contains("made Logo(Clone)", s);
		Assert.True(GameObject.Find("MenuGUI"));
		Assert.Null(GameObject.Find("GameGUI"));
		Assert.Null(GameObject.Find("Options"));
	}
}
