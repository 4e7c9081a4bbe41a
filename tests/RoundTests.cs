/*
 * Checks what happens during a round: scoring by passes times the multiplier, level thresholds,
 * new records, coins, bonuses, the shield, pause, game-over saving and interstitial ads. Each test
 * starts at the menu through Play.AtMenu or Play.Returning, taps start, and moves the clock with
 * waits while host actions stand in for collisions and swipes. Collides waits until a spawned
 * object can actually be hit before the test hits it. Assertions read shown texts, saved prefs,
 * sounds and ad lines from the printed log, and Time.timeScale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests {
	/// <summary>
	/// An object can be hit only when it is active, its collider is on and its sprite is drawn; all
	/// three are checked.
	/// </summary>
	static bool Collides(Play play, string name) => play.Visible(name) && play.Host.Find(name).GetComponent<Collider2D>().enabled
		&& play.Host.Find(name).GetComponent<SpriteRenderer>().enabled;

	[Fact]
	public void EnemiesPassingCountTimesTheMultiplierAndSwipesMoveTheWhale() {
		using Play play = Play.AtMenu(() => PlayerPrefs.SetFloat("MULTIPLIER", 2f));
		// Swiping at the menu plays no whale sound, so swipes only act during a round.
		Assert.DoesNotContain("[sound] Ballena", play.Do("swipe up"));
		float waves = play.Host.Find("olas1").transform.position.x;
		play.Do("tap startButton", "wait 9");
		// Passes at 2.5 s and about 8.33 s, each worth 2 at x2, give 4 after nine seconds.
		Assert.Equal("4", play.Shown("scoreText"));
		// The waves scroll left while playing.
		Assert.True(play.Host.Find("olas1").transform.position.x < waves);
		Assert.Contains("[sound] Ballena.jumpSound", play.Do("swipe up", "wait 1"));
		Assert.Contains("[sound] Ballena.diveSound", play.Do("swipe down", "wait 1"));
		Assert.Contains("[sound] Ballena.speedUpSound", play.Do("swipe right"));
	}

	[Fact]
	public void LevelThresholdsCountTheMultipliedScore() {
		using Play play = Play.AtMenu(() => PlayerPrefs.SetFloat("MULTIPLIER", 60f));
		play.Do("tap startButton", "wait 3");
		// One pass at x60 gives 60, under the level-2 threshold.
		Assert.Equal("60", play.Shown("scoreText"));
		Assert.Null(play.Shown("newLevelText"));
		play.Do("wait 6");
		// A second pass gives 120, passing 100, so level 2 is shown, displayed and saved.
		Assert.Equal("Level 2", play.Shown("newLevelText"));
		Assert.Equal("2", play.Shown("levelText"));
		Assert.Equal(2, play.Pref("LEVEL"));
		play.Do("wait 4");
		Assert.Null(play.Shown("newLevelText"));
		Assert.False(play.Visible("sun"));
		play.Do("wait 8");
		// After 21 s four passes give 240, reaching level 3, which also shows the sun.
		Assert.Equal("240", play.Shown("scoreText"));
		Assert.Equal("Level 3", play.Shown("newLevelText"));
		Assert.True(play.Visible("sun"));
		Assert.Equal(3, play.Pref("LEVEL"));
	}

	[Fact]
	public void PassingTheBestByOneShowsTheNewRecord() {
		using Play play = Play.AtMenu(() => PlayerPrefs.SetInt("MAX_SCORE", 1));
		play.Do("tap startButton", "wait 3");
		// A score of 1 only equals the saved best of 1, so no record message.
		Assert.Null(play.Shown("player"));
		string output = play.Do("wait 6");
		// A score of 2 beats the best by one and plays the record sound.
		Assert.Equal("New record: 2!", play.Shown("player"));
		Assert.Contains("[sound] playerScoresScript.newRecordSound", output);
	}

	[Fact]
	public void TouchingACoinAddsOneSavedCoinOnce() {
		using Play play = new Play();
		play.Returning("wait 2", "tap startButton");
		// Waits until a coin can be hit.
		Assert.True(play.WaitFor(() => Collides(play, "Moneda")));
		play.Do("hit Moneda");
		Assert.Equal("1", play.Shown("moneyText"));
		Assert.Equal(1, play.Pref("MONEY"));
		// After it is taken the coin can no longer be hit, so the saved coins stay at 1.
		Assert.StartsWith("cannot hit Moneda", play.Do("hit Moneda"));
		Assert.Equal(1, play.Pref("MONEY"));
	}

	[Fact]
	public void ABonusIsTakenOnlyWhileSpeedingUpAndEndsAfterItsCountdown() {
		using Play play = Play.AtMenu(() => PlayerPrefs.SetInt("MAX_SCORE", 50));
		play.Do("tap startButton", "wait 1.5");
		// Waits for a bonus whose sprite is not the shield's.
		Assert.True(play.WaitFor(() => Collides(play, "Bonus") && play.Host.Find("Bonus").GetComponent<SpriteRenderer>().sprite.name != "bonus1"));
		// Hitting it without speeding up does nothing.
		play.Do("hit Bonus");
		Assert.Null(play.Shown("bonusTimeText"));
		// With a right swipe first, the same bonus starts a ten-second countdown.
		play.Do("swipe right", "hit Bonus");
		Assert.Equal("10s", play.Shown("bonusTimeText"));
		play.Do("wait 5");
		Assert.Equal("5s", play.Shown("bonusTimeText"));
		play.Do("wait 7");
		// Twelve seconds after it starts, the countdown text is gone.
		Assert.Null(play.Shown("bonusTimeText"));
	}

	[Fact]
	public void TheShieldAbsorbsOneHit() {
		using Play play = Play.AtMenu(() => PlayerPrefs.SetInt("MAX_SCORE", 50));
		play.Do("tap startButton", "wait 1.5");
		// The shield bonus can take longer to spawn, so the bound rises to 600 s.
		Assert.True(play.WaitFor(() => Collides(play, "Bonus") && play.Host.Find("Bonus").GetComponent<SpriteRenderer>().sprite.name == "bonus1", 600f));
		play.Do("swipe right", "hit Bonus");
		Assert.True(play.Visible("Burbuja"));
		// The first hit only pops the bubble; the round goes on.
		play.Do("hit BallenaEnemigo", "wait 1.5");
		Assert.False(play.Visible("Burbuja"));
		Assert.True(play.Visible("pauseButton"));
		// With the bubble gone, the next hit ends the round.
		play.Do("hit BallenaEnemigo", "wait 1");
		Assert.True(play.Visible("startButton"));
	}

	[Fact]
	public void PauseStopsTimeAndCountsDownBackIntoPlay() {
		using Play play = new Play();
		play.Returning("wait 2");
		// Pause cannot be tapped at the menu.
		Assert.StartsWith("cannot tap pauseButton", play.Do("tap pauseButton"));
		play.Do("tap startButton", "wait 3");
		play.Do("tap pauseButton", "wait 10");
		Assert.Equal("Pause", play.Shown("pauseText"));
		Assert.True(play.Visible("homeButton"));
		// Ten seconds paused add no points: one pass was counted before the pause and none since.
		Assert.Equal("1", play.Shown("scoreText"));
		Assert.Equal(0f, Time.timeScale);
		// Tapping pause again resumes, counting down from 3.
		string resume = play.Do("tap pauseButton", "wait 0.1");
		Assert.Contains("pauseText: 3", resume);
		play.Do("wait 3");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(play.Shown("pauseText"));
		Assert.False(play.Visible("homeButton"));
		play.Do("wait 6");
		// The second pass arrives once play resumes, giving 2.
		Assert.Equal("2", play.Shown("scoreText"));
	}

	[Fact]
	public void GameOverSavesReportsAndOffers() {
		using Play play = new Play();
		play.Returning("wait 2");
		string first = play.Do("tap startButton", "wait 3", "hit BallenaEnemigo", "wait 1");
		// A first round of 1 point beats the empty best, so it is saved and reported.
		Assert.Equal("New record: 1!", play.Shown("finalScoreText"));
		Assert.Equal(1, play.Pref("MAX_SCORE"));
		Assert.Equal(1, play.Pref("MAX_CRASHES"));
		Assert.Contains("[sound] GameController.newRecordSound", first);
		Assert.Contains("[log] Set leaderboard score successful (YOUR_LEADERBOARD_HIGH_SCORES_ID, 1)", first);
		Assert.Contains("[analytics] GameOver points=1 coins=0 cashes=1", first);
		Assert.Equal("startButtonReloadSprite", play.Host.Find("startButton").GetComponent<Image>().sprite.name);
		// Hitting the enemy again after game over does not count another crash.
		play.Do("hit BallenaEnemigo", "wait 1");
		Assert.Equal(1, play.Pref("MAX_CRASHES"));
		// The round crashes before any pass, so it scores 0, has no record and counts a second
		// crash.
		play.Do("tap startButton", "hit BallenaEnemigo", "wait 1");
		Assert.Equal("Score: 0", play.Shown("finalScoreText"));
		Assert.Equal(2, play.Pref("MAX_CRASHES"));
	}

	[Fact]
	public void InterstitialEveryThirdGameUnlessAdsAreRemoved() {
		using Play play = new Play();
		play.Returning("wait 2");
		string games = play.Do("tap startButton", "hit BallenaEnemigo", "wait 1");
		for (int i = 0; i < 3; i++) games += "|" + play.Do("tap startButton", "hit BallenaEnemigo", "wait 1");
		// Of four games, the first and the fourth show an interstitial, two games apart.
		Assert.Equal(new[] { true, false, false, true }, Array.ConvertAll(games.Split('|'), g => g.Contains("[ads] interstitial")));
		PlayerPrefs.SetInt("REMOVE_ADS", 1);
		// Setting REMOVE_ADS and relaunching stops the interstitial.
		Assert.DoesNotContain("[ads] interstitial", play.Launch("wait 2", "tap startButton", "hit BallenaEnemigo", "wait 1"));
	}
}
