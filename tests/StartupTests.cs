using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests {
	[Fact]
	public void Job1_FirstLaunchWritesDefaultsAndGoesIntoTheTutorial() {
		using Play play = new Play();
		string output = play.Launch("wait 5");
		Assert.Contains("== scene Splash ==", output);
		Assert.Contains("[sound] InitGameController.sound", output);
		Assert.True(output.IndexOf("== scene Game ==") > output.IndexOf("[sound] InitGameController.sound"));
		Assert.Equal("Welcome!", play.Shown("tutorialText"));
		Assert.Equal(0, play.Pref("MONEY"));
		Assert.Equal(1, play.Pref("LEVEL"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("MULTIPLIER"));
		Assert.Equal("0", PlayerPrefs.GetString("WHALES"));
		Assert.Equal("SOUND_ON", PlayerPrefs.GetString("PLAYER_SOUND"));
		Assert.Equal(1, play.Pref("TUTORIAL"));
	}
}
