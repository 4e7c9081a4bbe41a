using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	static string Sprite(Play play, string button) => play.Host.Find(button).GetComponent<Image>().sprite.name;

	[Fact]
	public void MenuShowsTheSavedProgress() {
		using Play play = new Play();
		play.Returning("wait 2");
		PlayerPrefs.SetInt("MAX_SCORE", 42);
		PlayerPrefs.SetInt("MONEY", 7);
		PlayerPrefs.SetInt("LEVEL", 3);
		PlayerPrefs.SetFloat("MULTIPLIER", 1.5f);
		string output = play.Launch("wait 2");
		Assert.Equal("42", play.Shown("maxScoreText"));
		Assert.Equal("7", play.Shown("moneyText"));
		Assert.Equal("3", play.Shown("levelText"));
		Assert.Equal("x1.5", play.Shown("multiplierText"));
		Assert.Contains("[sound] GameController.menuSound", output);
		Assert.Equal("soundSprite", Sprite(play, "soundButton"));
	}

	[Fact]
	public void SoundToggleMutesAndSavesBothWays() {
		using Play play = new Play();
		play.Returning("wait 2", "tap settingsButton", "tap soundButton");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SOUND_OFF", PlayerPrefs.GetString("PLAYER_SOUND"));
		Assert.Equal("noSoundSprite", Sprite(play, "soundButton"));
		play.Launch("wait 2");
		Assert.Equal("noSoundSprite", Sprite(play, "soundButton"));
		Assert.Contains("[sound] GameController.playSound", play.Do("tap settingsButton", "tap soundButton"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("SOUND_ON", PlayerPrefs.GetString("PLAYER_SOUND"));
	}

	[Fact]
	public void SettingsPanelOpensAndGoesBack() {
		using Play play = new Play();
		play.Returning("wait 2");
		string open = play.Do("tap settingsButton");
		Assert.Contains("- shopButton", open);
		Assert.Contains("+ soundButton", open);
		string back = play.Do("tap backSettingsButton");
		Assert.Contains("+ shopButton", back);
		Assert.Contains("- soundButton", back);
		Assert.StartsWith("cannot tap soundButton", play.Do("tap soundButton"));
	}

	[Fact]
	public void TutorialReplay() {
		using Play play = new Play();
		play.Returning("wait 2", "tap settingsButton");
		Assert.Contains("== scene Game ==", play.Do("tap tutorialButton", "wait 4"));
		Assert.Equal("Welcome!", play.Shown("tutorialText"));
	}

	[Fact]
	public void RateOpensTheMarket() {
		using Play play = new Play();
		play.Returning("wait 2", "tap settingsButton");
		Assert.Contains("[device] open market://details?id=", play.Do("tap rateButton"));
	}

	[Fact]
	public void InfoPanelOpensClosesAndShowsTheServices() {
		using Play play = new Play();
		play.Returning("wait 2", "tap startButton", "wait 8", "hit BallenaEnemigo", "wait 3", "tap settingsButton");
		string open = play.Do("tap infoButton", "wait 0.1");
		Assert.Equal("Developed by", play.Shown("developedByText"));
		Assert.Contains("maxScoreText: (hidden)", open);
		Assert.Contains("[services] leaderboard YOUR_LEADERBOARD_HIGH_SCORES_ID: YOUR_LEADERBOARD_HIGH_SCORES_ID 1", play.Do("tap leaderboardButton"));
		Assert.Contains("[services] leaderboard YOUR_LEADERBOARD_CRASHES_ID: YOUR_LEADERBOARD_CRASHES_ID 1", play.Do("tap leaderboard2Button"));
		Assert.Contains("[services] achievements", play.Do("tap achievementsButton"));
		play.Do("tap deleteButton", "tap deleteNoButton");
		Assert.Null(play.Shown("deleteText"));
		play.Do("tap backButton", "wait 0.2");
		Assert.Null(play.Shown("developedByText"));
		Assert.Equal("1", play.Shown("maxScoreText"));
		play.Do("tap settingsButton", "tap infoButton", "wait 0.1", "key escape", "wait 0.2");
		Assert.Null(play.Shown("developedByText"));
		Assert.Equal("1", play.Shown("maxScoreText"));
	}

	[Fact]
	public void DeleteDataReturnsToFirstRunDefaults() {
		using Play play = new Play();
		play.Returning("wait 2");
		PlayerPrefs.SetInt("MONEY", 300);
		play.Do("tap settingsButton", "tap infoButton", "wait 0.1", "tap deleteButton");
		Assert.Equal("Delete all your data?", play.Shown("deleteText"));
		string output = play.Do("tap deleteYesButton", "wait 5");
		Assert.Contains("== scene Splash ==", output);
		Assert.Contains("[play games] activated", output);
		Assert.Equal(0, play.Pref("MONEY"));
		Assert.Equal(1, play.Pref("FIRST_PLAY"));
		Assert.Equal("Welcome!", play.Shown("tutorialText"));
		Assert.Single(Engine.Objects, o => o.GetComponent<SplashControllerScript>() != null);
	}

	[Fact]
	public void LeaderboardShowsTheReportedScores() {
		using Play play = new Play();
		play.Returning("wait 2", "tap startButton", "wait 8", "hit BallenaEnemigo", "wait 3");
		Assert.Contains("[services] leaderboards: YOUR_LEADERBOARD_HIGH_SCORES_ID 1, YOUR_LEADERBOARD_CRASHES_ID 1", play.Do("tap leaderboardButton"));
	}

	[Fact]
	public void ShareWritesAPngAndPostsTheBestScore() {
		using Play play = new Play();
		play.Returning("wait 2");
		PlayerPrefs.SetInt("MAX_SCORE", 17);
		play.Host.Find("camera").GetComponent<Camera>().backgroundColor = new Color32(209, 238, 234, 255);
		string output = play.Do("tap twitterButton");
		byte[] png = File.ReadAllBytes(Path.Combine(play.Data, "TwitterImage.png"));
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		// The screenshot shows the screen: the camera's background, read once the frame is drawn.
		BigGustave.Pixel pixel = BigGustave.Png.Open(png).GetPixel(0, 0);
		Assert.Equal((209, 238, 234, 255), (pixel.R, pixel.G, pixel.B, pixel.A));
		Assert.Contains("PostImageOnTwitter(" + play.Data + "/TwitterImage.png, My best score is 17 points! Can you beat it? Android https://play.google.com/", output);
	}

	[Fact]
	public void EscapeTwiceQuitsButNotAfterThreeSecondsNorFromTheInfoPanel() {
		using Play play = new Play();
		play.Returning("wait 2");
		Assert.DoesNotContain("[device] quit", play.Do("key escape", "wait 3.1", "key escape"));
		Assert.Contains("[device] quit", play.Do("key escape"));
		play.Launch("wait 2", "tap settingsButton", "tap infoButton", "wait 0.1");
		Assert.DoesNotContain("[device] quit", play.Do("key escape", "key escape"));
	}

	[Fact]
	public void NavigationToTheShopsAndHome() {
		using Play play = new Play();
		play.Returning("wait 2");
		Assert.Contains("== scene Shop ==", play.Do("tap shopButton"));
		Assert.Contains("== scene Game ==", play.Do("key escape", "wait 0.2"));
		Assert.Contains("== scene Whales ==", play.Do("tap whaleButton"));
		Assert.Contains("== scene Game ==", play.Do("tap backButton", "wait 0.2"));
		Assert.StartsWith("cannot tap homeButton", play.Do("tap homeButton"));
		play.Do("tap startButton", "wait 2", "tap pauseButton");
		Assert.Contains("== scene Game ==", play.Do("tap homeButton"));
	}
}
