/*
 * Checks launch-time behavior: defaults on a first launch, the tutorial once per app version,
 * sound and language settings, platform sign-in, store prices and promotional offers read from a
 * file. Tests change static Application values and restore them in finally blocks, because test
 * parallelization is turned off for the assembly and the next test expects the same defaults.
 * Offer tests write BatchOffers.txt into the Play's data folder and relaunch so it is read.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests {
	[Fact]
	public void FirstLaunchWritesDefaultsAndGoesIntoTheTutorial() {
		using Play play = new Play();
		// With empty saved data, the splash runs before the game.
		string output = play.Launch("wait 5");
		Assert.Contains("== scene Splash ==", output);
		Assert.Contains("[sound] InitGameController.sound", output);
		// The splash sound plays before the Game scene loads.
		Assert.True(output.IndexOf("== scene Game ==") > output.IndexOf("[sound] InitGameController.sound"));
		Assert.Equal("Welcome!", play.Shown("tutorialText"));
		Assert.Equal(0, play.Pref("MONEY"));
		Assert.Equal(1, play.Pref("LEVEL"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("MULTIPLIER"));
		// A new player owns only whale 0.
		Assert.Equal("0", PlayerPrefs.GetString("WHALES"));
		Assert.Equal("SOUND_ON", PlayerPrefs.GetString("PLAYER_SOUND"));
		Assert.Equal(1, play.Pref("TUTORIAL"));
	}
}

public class StartupRuleTests {
	[Fact]
	public void ReturningPlayerSkipsTheTutorialUntilANewVersion() {
		using Play play = new Play();
		// Returning launches twice; the second launch skips the tutorial.
		string menu = play.Returning("wait 3");
		Assert.Null(play.Shown("tutorialText"));
		Assert.Contains("+ startButton", menu);
		Assert.Equal(0, play.Pref("TUTORIAL"));

		// A new version triggers the tutorial again under its own key.
		Application.version = "2.0";
		try {
			play.Launch("wait 5");
			Assert.Equal("Welcome!", play.Shown("tutorialText"));
			// Each version's tutorial flag has the version appended.
			Assert.Equal(1, play.Pref("TUTORIAL_2.0"));
			play.Launch("wait 5");
			Assert.Null(play.Shown("tutorialText"));
		} finally {
			// Restored so later tests launch as version 1.0.
			Application.version = "1.0";
		}
	}

	[Fact]
	public void SavedSoundOffMutesAndTheSystemLanguagePicksShippedStrings() {
		using Play play = new Play();
		play.Launch("wait 1");
		// Saved before the relaunch that reads it.
		PlayerPrefs.SetString("PLAYER_SOUND", "SOUND_OFF");
		Application.systemLanguage = SystemLanguage.Spanish;
		try {
			string output = play.Launch("wait 3");
			Assert.Equal(0f, AudioListener.volume);
			Assert.DoesNotContain("[sound]", output);
			// With the system language set to Spanish, the exit prompt still reads "Press again to
			// quit".
			Assert.Equal("Press again to quit", play.Shown("exitText"));
		} finally {
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void AndroidSignsInThroughPlayGames() {
		using Play play = new Play();
		// The default platform is Android.
		string output = play.Launch("wait 1");
		Assert.Contains("[play games] activated", output);
		Assert.Contains("[services] signed in", output);
		Assert.DoesNotContain("[game center]", output);
	}

	[Fact]
	public void IPhoneSignsInThroughGameCenter() {
		using Play play = new Play();
		// Reset in finally to the Android default set by Play.
		Application.platform = RuntimePlatform.IPhonePlayer;
		try {
			string output = play.Launch("wait 1");
			Assert.Contains("[game center] achievement banner on", output);
			Assert.Contains("[services] signed in", output);
			Assert.DoesNotContain("[play games]", output);
		} finally {
			Application.platform = RuntimePlatform.Android;
		}
	}

	[Fact]
	public void StorePricesReachTheShop() {
		using Play play = new Play();
		play.Returning("wait 2", "tap shopButton");
		// Four store SKUs are loaded at startup.
		Assert.Equal(4, SplashControllerScript.skus.Count);
		Assert.Equal("$0.99", play.Shown("bronzeMoneyText"));
		Assert.Equal("$1.49", play.Shown("adsMoneyText"));
		Assert.Equal(0, play.Pref("REMOVE_ADS"));
	}

	/// <summary>
	/// An offer line can give coins, remove ads, or both, and the message lists them.
	/// </summary>
	[Theory]
	[InlineData("| GOLD=120", 120, 0, "You got 120 coins!")]
	[InlineData("NO_ADS", 0, 1, " No more ads!")]
	[InlineData("NO_ADS | GOLD=50", 50, 1, "You got 50 coins! No more ads!")]
	public void PromotionalOfferIsShownAndRedeemedOnce(string offer, int gold, int noAds, string message) {
		using Play play = new Play();
		play.Launch("wait 1");
		// An offer file written after a first launch is read on the next launch.
		File.WriteAllText(Path.Combine(play.Data, "BatchOffers.txt"), offer + "\n");
		string output = play.Launch("wait 2");
		Assert.Contains("[batch] offer redeemed", output);
		Assert.Equal(message, play.Shown("finalScoreText"));
		// Redeeming credits the coins and the ad flag.
		play.Do("tap unlockButton", "wait 3");
		Assert.Equal("Thanks for playing!", play.Shown("finalScoreText"));
		Assert.Equal(gold.ToString(), play.Shown("moneyText"));
		Assert.Equal(gold, play.Pref("MONEY"));
		Assert.Equal(noAds, play.Pref("REMOVE_ADS"));
		// A redeemed offer is not shown again.
		Assert.DoesNotContain("+ unlockButton", play.Launch("wait 2"));
	}

	[Fact]
	public void OfferWaitsWhileTheTutorialRuns() {
		using Play play = new Play();
		// On a first launch the offer comes while the tutorial is running.
		File.WriteAllText(Path.Combine(play.Data, "BatchOffers.txt"), "| GOLD=100\n");
		string output = play.Launch("wait 5");
		// The offer is kept pending, and no unlock button shows during the tutorial.
		Assert.Equal(1, play.Pref("BATCH_UNLOCK"));
		Assert.Equal("Welcome!", play.Shown("tutorialText"));
		Assert.DoesNotContain("+ unlockButton", output);
	}
}
