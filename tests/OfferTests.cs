/*
 * Checks the offers around a game over and the menu: paid and video continues, the video-ad turn
 * counter, the free gift timer, rate-us, the new-whale and level-up prompts, restart and the
 * tutorial. Most tests start from Returning, which hands Play.AtMenu a setup that writes the
 * multiplier and coins between two launches, so the menu the test sees has read them. Tests drive
 * the host with text actions, then compare shown texts, visibility, saved prefs and printed lines.
 * RoundsUntil repeats crash rounds until the wanted button shows, and some tests change prefs
 * mid-play and relaunch so the game reads them again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfferTests {
	/// <summary>
	/// The setup runs after a first launch has set the defaults, so these values replace them
	/// rather than being overwritten.
	/// </summary>
	static Play Returning(float multiplier, int money) => Play.AtMenu(() => {
		PlayerPrefs.SetFloat("MULTIPLIER", multiplier);
		PlayerPrefs.SetInt("MONEY", money);
	});

	[Fact]
	public void ContinueWithCoinsPaysAndPlaysOnOrOpensTheQuickShop() {
		using Play play = Returning(2.5f, 30);
		// Ten passes at x2.5 give 25 points per round before the crash.
		Assert.True(play.RoundsUntil("continueButton", 10));
		// 25 points cost 20 coins: the first digit, then zeros.
		Assert.Equal("20", play.Shown("continueMoneyText"));
		// Paying resumes through the pause countdown, which the log shows starting at 3.
		string resume = play.Do("tap continueButton", "wait 0.1");
		Assert.Contains("pauseText: 3", resume);
		// 30 coins less the 20 paid leaves 10, both shown and saved.
		Assert.Equal("10", play.Shown("moneyText"));
		Assert.Equal(10, play.Pref("MONEY"));
		play.Do("wait 9");
		// At x2.5 a fresh round could not reach 27 in nine seconds, so the resumed round keeps its
		// score.
		Assert.Equal("27", play.Shown("scoreText"));
		Assert.True(play.Visible("pauseButton"));
		// A second crash in the same play brings the offer back.
		play.Do("hit BallenaEnemigo", "wait 1");
		Assert.True(play.RoundsUntil("continueButton", 10));
		// With only 10 coins this tap opens the quick shop instead of paying, and the coins stay
		// at 10.
		play.Do("tap continueButton");
		Assert.True(play.Visible("quickShop"));
		Assert.Equal(10, play.Pref("MONEY"));
	}

	[Fact]
	public void ContinuePriceIsTheFirstDigitThenZerosAndNoneUnderTenPoints() {
		// At x15, ten passes score 150, which costs 100.
		using (Play play = Returning(15f, 0)) {
			Assert.True(play.RoundsUntil("continueButton", 10));
			Assert.Equal("100", play.Shown("continueMoneyText"));
		}
		using (Play play = Returning(15f, 0)) {
			// Nine passes per round, over fifteen rounds, must never bring the continue button.
			Assert.False(play.RoundsUntil("continueButton", 9, 15));
		}
	}

	[Fact]
	public void RewardedVideosContinueThePlayOrEarnTenCoins() {
		using Play play = Returning(4f, 0);
		// The default single pass per round is enough for the video offer to appear.
		Assert.True(play.RoundsUntil("continueVideoButton"));
		string video = play.Do("tap continueVideoButton", "wait 3");
		Assert.Contains("[ads] rewardedVideo played to its end", video);
		Assert.True(play.Visible("pauseButton"));
		// Watching the video to its end sets the video-ad counter to 1.
		Assert.Equal(1, play.Pref("SHOW_VIDEO_ADS"));
		// Resetting the counter and relaunching makes the game read it again, so the earn-coins
		// offer can appear.
		PlayerPrefs.SetInt("SHOW_VIDEO_ADS", 0);
		play.Launch("wait 2");
		// Each round needs four passes before the earn-coins button is checked.
		Assert.True(play.RoundsUntil("earnCoinsButton", 4));
		play.Do("tap earnCoinsButton", "wait 2");
		Assert.Equal("+10 coins", play.Shown("earnCoinsText"));
		// The ten coins are both saved and shown.
		Assert.Equal(10, play.Pref("MONEY"));
		Assert.Equal("10", play.Shown("moneyText"));
	}

	[Fact]
	public void AfterAVideoTheVideoOffersSkipSixGames() {
		using Play play = Returning(1f, 0);
		// Written after AtMenu's relaunch, so only the next launch reads this value.
		PlayerPrefs.SetInt("SHOW_VIDEO_ADS", 1);
		// One read of the counter before each of seven games.
		int[] turns = new int[7];
		play.Launch("wait 2");
		for (int i = 0; i < turns.Length; i++) {
			// The counter is read before the game it belongs to is played.
			turns[i] = play.Pref("SHOW_VIDEO_ADS");
			play.Do("tap startButton", "hit BallenaEnemigo", "wait 1");
		}
		// After the launch the counter reads 2, keeps 2 for the first game, rises by one per game
		// up to 6, then drops to 0.
		Assert.Equal(new[] { 2, 2, 3, 4, 5, 6, 0 }, turns);
	}

	[Fact]
	public void FreeGiftAddsCoinsAndComesBackInEightHours() {
		using Play play = Returning(1f, 0);
		Assert.True(play.RoundsUntil("giftButton"));
		Assert.Equal("Free gift!", play.Shown("giftText"));
		string gift = play.Do("tap giftButton", "wait 2");
		// 28800 seconds is eight hours; the notification repeats at the same interval.
		Assert.Contains("[notification] #1 in 28800 s, every 28800 s: Your free gift is waiting!", gift);
		Assert.Equal("50", play.Shown("moneyText"));
		Assert.Equal(50, play.Pref("MONEY"));
		Assert.Equal("Next gift in 8h", play.Shown("giftText"));
		Assert.StartsWith("cannot tap giftButton", play.Do("tap giftButton"));
		// The next gift time is saved to the minute, without seconds.
		DateTime next = new DateTime(play.Pref("GIFT_YEAR"), play.Pref("GIFT_MONTH"), play.Pref("GIFT_DAY"), play.Pref("GIFT_HOUR"), play.Pref("GIFT_MINUTES"), 0);
		// The saved time drops seconds, so it can fall just under eight hours from now, hence the
		// 7.9-hour lower bound.
		Assert.InRange(next - DateTime.Now, TimeSpan.FromHours(7.9), TimeSpan.FromHours(8));
		play.Do("tap startButton", "hit BallenaEnemigo", "wait 1");
		Assert.True(play.RoundsUntil("giftButton"));
		// One short round later the countdown shows 7 hours and some fifty-odd minutes.
		Assert.StartsWith("Gift in 7H:5", play.Shown("giftText"));
		Assert.StartsWith("cannot tap giftButton", play.Do("tap giftButton"));
	}

	[Fact]
	public void TheGiftShowsItsTimeLeftAndIsOfferedAgainAfterItsTime() {
		using Play play = Returning(1f, 0);
		// 150.5 minutes ahead shows as two hours and some minutes.
		DateTime later = DateTime.Now.AddMinutes(150.5);
		foreach ((string key, int value) in new[] { ("GIFT_YEAR", later.Year), ("GIFT_MONTH", later.Month), ("GIFT_DAY", later.Day), ("GIFT_HOUR", later.Hour), ("GIFT_MINUTES", later.Minute) })
			PlayerPrefs.SetInt(key, value);
		Assert.True(play.RoundsUntil("giftButton"));
		Assert.StartsWith("Gift in 2H:", play.Shown("giftText"));
		DateTime past = DateTime.Now.AddHours(-1);
		// The minute stays from the later time; with the hour set back by one, the saved moment
		// still lies within the previous hour, so it is past.
		foreach ((string key, int value) in new[] { ("GIFT_YEAR", past.Year), ("GIFT_MONTH", past.Month), ("GIFT_DAY", past.Day), ("GIFT_HOUR", past.Hour) })
			PlayerPrefs.SetInt(key, value);
		// Marks the log so only what the next rounds print is checked.
		int mark = play.Log.Length;
		Assert.True(play.RoundsUntil("giftButton"));
		string output = play.Log.Substring(mark);
		Assert.Equal("Free gift!", play.Shown("giftText"));
		// Offering the gift again cancels the pending notification.
		Assert.Contains("[notification] #1 cancelled", output);
	}

	[Fact]
	public void RateUsOpensTheMarketThenGivesFiftyCoinsOncePerVersion() {
		using Play play = Returning(1f, 0);
		Assert.True(play.RoundsUntil("rateUsButton"));
		// Tapping only opens the market; no coins are given at once.
		Assert.Contains("[device] open market://details?id=", play.Do("tap rateUsButton"));
		Assert.Equal(0, play.Pref("MONEY"));
		play.Do("wait 3");
		Assert.Equal("Thanks!", play.Shown("rateUsText"));
		// The 50 coins arrive after the three-second wait.
		Assert.Equal(50, play.Pref("MONEY"));
		// The key carries the app version, so the reward is once per version.
		Assert.Equal(1, play.Pref("RATE1.0"));
		// Over thirty rounds the rate-us button must not return.
		Assert.False(play.RoundsUntil("rateUsButton", 1, 30));
	}

	[Fact]
	public void NewWhaleOfferOpensTheWhaleShopAtTheAffordableWhale() {
		using Play play = Returning(1f, 250);
		Assert.True(play.RoundsUntil("newWhaleButton"));
		Assert.Contains("== scene Whales ==", play.Do("tap newWhaleButton", "wait 1"));
		// With 250 coins the shop opens on a whale priced 100 that adds +50%.
		Assert.Equal("100", play.Shown("buyMoneyText"));
		Assert.Equal("+50%", play.Shown("multiplierText"));
	}

	[Fact]
	public void LevelUpHintShowsThePointsMissing() {
		using Play play = Returning(1f, 0);
		Assert.True(play.RoundsUntil("toLevelUpButton"));
		// One point scored, 99 missing, so level 2 starts at 100 points.
		Assert.Equal("99 points", play.Shown("toLevelUpPointsText"));
		Assert.Equal("2", play.Shown("toLevelUpText"));
	}

	[Fact]
	public void RestartPlaysANewRoundWithARandomOwnedWhale() {
		using Play play = Returning(1f, 0);
		// Random choice among the owned whales, 0 and 3.
		PlayerPrefs.SetInt("WHALE_RANDOM", 1);
		PlayerPrefs.SetString("WHALES", "0,3");
		play.Do("tap startButton", "wait 3", "hit BallenaEnemigo", "wait 1");
		Assert.Equal("startButtonReloadSprite", play.Host.Find("startButton").GetComponent<Image>().sprite.name);
		string restart = play.Do("tap startButton");
		Assert.Contains("== scene Game ==", restart);
		Assert.Contains("scoreText: 0", restart);
		Assert.True(play.Visible("pauseButton"));
		int whale = play.Pref("WHALE_SELECTED");
		// The chosen whale must be one of those owned.
		Assert.Contains(whale, new[] { 0, 3 });
		// The game's whale sprite is named after the selected whale number.
		Assert.Equal("sprites" + whale, play.Host.Find("Ballena").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void TutorialTeachesEachSwipeThenReloadsTheGame() {
		using Play play = new Play();
		play.Launch("wait 5");
		Assert.Equal("Welcome!", play.Shown("tutorialText"));
		play.Do("hit Tutorial1");
		Assert.Equal("Swipe up to jump", play.Shown("tutorialText"));
		// A wrong swipe freezes time and leaves the step unchanged.
		play.Do("swipe down", "wait 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Swipe up to jump", play.Shown("tutorialText"));
		// Each right swipe is followed by a hit on the next tutorial trigger to move on.
		play.Do("swipe up", "wait 1", "hit Tutorial2");
		Assert.Equal("Swipe down to dive", play.Shown("tutorialText"));
		play.Do("swipe down", "wait 1", "hit Tutorial3");
		Assert.Equal("Swipe right to speed up", play.Shown("tutorialText"));
		play.Do("swipe right", "wait 2.5");
		Assert.Equal("Each whale you pass is a point, times your multiplier (x1.0)", play.Shown("tutorialText"));
		play.Do("wait 5");
		Assert.Equal("Let's go!", play.Shown("tutorialText"));
		Assert.Contains("== scene Game ==", play.Do("wait 2"));
		// Finishing the tutorial clears its flag and reloads the Game scene at the start button.
		Assert.Equal(0, play.Pref("TUTORIAL"));
		Assert.True(play.Visible("startButton"));
	}
}
