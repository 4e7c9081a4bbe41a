/*
 * Checks the coin-pack shop, the quick shop, restoring remove-ads, and the whale carousel with its
 * buying and selecting. StorePays reaches the store event manager's private static purchase event
 * by reflection and raises it as a paid purchase would; without it, taps on pack buttons end
 * unpaid. AtMenu writes coins, level and owned whales before the relaunch, while other prefs
 * written later are read only when a scene loads. Carousel tests move it with drag actions to a
 * slot number, then read sprites, image alpha and shown texts.
 */
using System;
using System.Reflection;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests {
	/// <summary>Only a test makes the store paid: it raises the purchase event as the store would.</summary>
	static void StorePays(string sku) => ((Action<Purchase>)typeof(OpenIABEventManager)
		.GetField("purchaseSucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Invoke(new Purchase { Sku = sku });

	/// <summary>
	/// Owned whales are saved as a comma-separated list of whale numbers.
	/// </summary>
	static Play AtMenu(int money = 0, int level = 1, string whales = "0") => Play.AtMenu(() => {
		PlayerPrefs.SetInt("MONEY", money);
		PlayerPrefs.SetInt("LEVEL", level);
		PlayerPrefs.SetString("WHALES", whales);
	});

	/// <summary>
	/// Name of the sprite currently drawn on the named object.
	/// </summary>
	static string Sprite(Play play, string name) => play.Host.Find(name).GetComponent<SpriteRenderer>().sprite.name;

	[Fact]
	public void QuickShopSellsCoinPacksOnlyWhenPaid() {
		using Play play = AtMenu(money: 5);
		// At x1 ten passes give 10 points, costing 10; with 5 coins the continue tap opens the
		// quick shop.
		Assert.True(play.RoundsUntil("continueButton", 10));
		play.Do("tap continueButton", "wait 0.1");
		Assert.Equal("$4.99", play.Shown("goldMoneyText"));
		// A tap alone is never paid, so the coins stay at 5.
		string unpaid = play.Do("tap bronzeButton", "wait 2");
		Assert.Contains("[store] bronze_money_pack not paid", unpaid);
		Assert.Equal(5, play.Pref("MONEY"));
		// Raised while the quick shop is open, the payment is consumed and credited.
		StorePays("silver_money_pack");
		play.Do("wait 6");
		Assert.Contains("[store] silver_money_pack consumed", play.Log);
		// 5 plus the silver pack's 300 makes 305.
		Assert.Equal(305, play.Pref("MONEY"));
		Assert.Equal("305", play.Shown("moneyText"));
	}

	[Fact]
	public void ShopWaitsForTheStoreAndAddsOnlyWhatIsPaid() {
		using Play play = AtMenu(money: 20, level: 3);
		// The shop shows the saved coins and level.
		play.Do("tap shopButton");
		Assert.Equal("20", play.Shown("moneyText"));
		Assert.Equal("3", play.Shown("levelText"));
		// The tap waits on the store and shows a wait message that clears after a while, adding
		// nothing.
		play.Do("tap goldButton");
		Assert.Equal("Please wait...", play.Shown("waitText"));
		play.Do("wait 1.5");
		Assert.Null(play.Shown("waitText"));
		Assert.Equal(20, play.Pref("MONEY"));
		play.Do("tap goldButton");
		StorePays("gold_money_pack");
		// The gold pack's 1000 coins count up on screen over time: 20 becomes 1020.
		play.Do("wait 18");
		Assert.Equal("1020", play.Shown("moneyText"));
		Assert.Equal(1020, play.Pref("MONEY"));
		// A second pack paid while the first still counts up adds to the saved coins, not the shown ones.
		StorePays("bronze_money_pack");
		play.Do("wait 0.5");
		StorePays("silver_money_pack");
		play.Do("wait 8");
		// Bronze 100 plus silver 300 on 1020 gives 1420, both saved and finally shown.
		Assert.Equal(1420, play.Pref("MONEY"));
		Assert.Equal("1420", play.Shown("moneyText"));
		play.Do("tap adsButton");
		StorePays("remove_ads");
		play.Do("wait 0.1");
		Assert.Equal("Purchased", play.Shown("adsMoneyText"));
		Assert.Equal(1, play.Pref("REMOVE_ADS"));
		// Back leaves the shop for the Game scene.
		Assert.Contains("== scene Game ==", play.Do("tap backButton", "wait 0.2"));
	}

	[Fact]
	public void ARestoredRemoveAdsIsRecorded() {
		using Play play = AtMenu();
		// Restoring runs through the store manager's private static restore event, reached by
		// reflection.
		play.Do("tap shopButton");
		((Action<string>)typeof(OpenIABEventManager).GetField("transactionRestoredEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))("remove_ads");
		Assert.Equal(1, play.Pref("REMOVE_ADS"));
	}

	[Fact]
	public void WithoutStorePricesTheShopsCannotBuy() {
		using Play play = AtMenu(money: 5);
		// With no store prices loaded, the buy buttons of both shops cannot be tapped.
		SplashControllerScript.skus = null;
		play.Do("tap shopButton");
		Assert.StartsWith("cannot tap bronzeButton", play.Do("tap bronzeButton"));
		Assert.StartsWith("cannot tap adsButton", play.Do("tap adsButton"));
		play.Do("key escape", "wait 0.2");
		// Leaving with escape returns to play, and the quick shop reached from continue is also
		// unpaid.
		Assert.True(play.RoundsUntil("continueButton", 10));
		play.Do("tap continueButton", "wait 0.1");
		Assert.True(play.Visible("quickShop"));
		Assert.StartsWith("cannot tap goldButton", play.Do("tap goldButton"));
	}

	[Fact]
	public void WhaleShopOpensAtTheSelectedWhaleAndSnapsToTheNearest() {
		using Play play = AtMenu(whales: "0,3");
		// Written after the relaunch, it is read when the whale shop opens.
		PlayerPrefs.SetInt("WHALE_SELECTED", 3);
		play.Do("tap whaleButton", "wait 1");
		Assert.True(play.Visible("startButton"));
		Assert.Equal("sprites3", Sprite(play, "cartelTienda"));
		// Slot 4 holds whale 3, drawn at full alpha, while slot 3 next to it is dimmed to 0.2.
		Assert.Equal(0.2f, play.Host.Find("slot3").GetComponent<Image>().color.a);
		Assert.Equal(1f, play.Host.Find("slot4").GetComponent<Image>().color.a);
		// Slot 6 holds whale 5, not owned: price 300 and +50%, so the total would be x1.5, and
		// start hides.
		play.Do("drag 6", "wait 1");
		Assert.Equal("300", play.Shown("buyMoneyText"));
		Assert.Equal("+50%", play.Shown("multiplierText"));
		Assert.Equal("x1.5", play.Shown("totalMultiplierText"));
		Assert.False(play.Visible("startButton"));
		// Slot 12 is locked behind a level, shown as 2 in the price text, with the total staying
		// x1.0.
		play.Do("drag 12", "wait 1");
		Assert.Equal("Locked", play.Shown("unlockText"));
		Assert.Equal("2", play.Shown("buyMoneyText"));
		Assert.Equal("x1.0", play.Shown("totalMultiplierText"));
		// Whale 0, in slot 1, is selected at once too.
		PlayerPrefs.SetInt("WHALE_SELECTED", 0);
		play.Do("key escape", "wait 0.2", "tap whaleButton", "wait 1");
		Assert.Equal("sprites0", Sprite(play, "cartelTienda"));
	}

	[Fact]
	public void CarouselSlotsMapToWhalesBothWays() {
		using Play play = AtMenu(whales: "0,9,22");
		// Whale 22 is selected, past the first run of whale numbers.
		PlayerPrefs.SetInt("WHALE_SELECTED", 22);
		play.Do("tap whaleButton", "wait 1");
		// Whale 22 opens on sprites11, not sprites22.
		Assert.Equal("sprites11", Sprite(play, "cartelTienda"));
		Assert.True(play.Visible("startButton"));
		// Slot 10 holds whale 9, which start selects for the game, turning off random choice.
		play.Do("drag 10", "wait 1", "tap startButton");
		Assert.Equal(9, play.Pref("WHALE_SELECTED"));
		Assert.Equal(0, play.Pref("WHALE_RANDOM"));
		Assert.Equal("sprites9", Sprite(play, "Ballena"));
		PlayerPrefs.SetInt("WHALE_SELECTED", 0);
		// Slot 0 selects a random owned whale.
		play.Do("tap whaleButton", "drag 0", "wait 1", "tap startButton");
		Assert.Equal(1, play.Pref("WHALE_RANDOM"));
		Assert.Contains(play.Pref("WHALE_SELECTED"), new[] { 0, 9, 22 });
		play.Do("tap whaleButton", "wait 1");
		Assert.Equal("sprites0", Sprite(play, "cartelTienda"));
		// With whale 0 selected the panel opens unscrolled.
		Assert.Equal(0f, play.Host.Find("panel").GetComponent<RectTransform>().anchoredPosition.x, 0);
		// Slot 11 is locked at level 1, so buying does nothing.
		play.Do("drag 11", "wait 1", "tap buyButton");
		Assert.Equal("Locked", play.Shown("unlockText"));
	}

	[Fact]
	public void WhalesTwentyOneToTwentyThreeNeedLevelTwo() {
		using Play play = AtMenu(money: 1000, level: 2);
		// Read by the whale shop to build the total multiplier.
		PlayerPrefs.SetFloat("MULTIPLIER", 1.5f);
		play.Do("tap whaleButton", "drag 13", "wait 1");
		Assert.Equal("Unlock", play.Shown("unlockText"));
		// Slot 13 costs 600 and adds 0.5 to the saved 1.5, giving x2.0.
		Assert.Equal("600", play.Shown("buyMoneyText"));
		// The bought whale is appended to the owned list as 23.
		Assert.Equal("x2.0", play.Shown("totalMultiplierText"));
		play.Do("tap buyButton", "wait 1");
		Assert.Equal("0,23", PlayerPrefs.GetString("WHALES"));
	}

	[Fact]
	public void BuyingAWhaleSpendsCoinsAndRaisesTheMultiplier() {
		using Play play = AtMenu(money: 150);
		// Slot 3 holds whale 2, priced 100.
		play.Do("tap whaleButton", "drag 3", "wait 3");
		Assert.Equal("100", play.Shown("buyMoneyText"));
		// The fader, gone since the scene's fade ended, shows again.
		Image fader = play.Host.Find("screenFader").GetComponent<Image>();
		Assert.False(fader.enabled);
		// Buying shows the screen fader again.
		string buy = play.Do("tap buyButton", "wait 0.1");
		Assert.True(fader.enabled && fader.color.a > 0.5f);
		buy += play.Do("wait 2");
		Assert.Contains("[analytics] WhalePurchase whale=2", buy);
		Assert.Equal("50", play.Shown("moneyText"));
		Assert.Equal(50, play.Pref("MONEY"));
		Assert.Equal("0,2", PlayerPrefs.GetString("WHALES"));
		// One bought whale raises the saved multiplier from 1 to 1.5.
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("MULTIPLIER"));
		Assert.True(play.Visible("startButton"));
		// Slot 2 holds whale 1 at 100, more than the 50 coins left, so nothing changes.
		play.Do("drag 2", "wait 1", "tap buyButton", "wait 1");
		Assert.Equal(50, play.Pref("MONEY"));
		Assert.Equal("0,2", PlayerPrefs.GetString("WHALES"));
		// While the coins still count down, the saved coins decide: 250 buy whale 1 (100), not then whale 3 (200).
		PlayerPrefs.SetInt("MONEY", 250);
		// Reopening reads 250 saved coins; whale 1 leaves 150, short of whale 3's 200, so only
		// whale 1 is added.
		play.Do("key escape", "wait 0.2", "tap whaleButton", "drag 2", "wait 1", "tap buyButton", "drag 4", "tap buyButton", "wait 3");
		Assert.Equal(150, play.Pref("MONEY"));
		Assert.Equal("150", play.Shown("moneyText"));
		Assert.Equal("0,2,1", PlayerPrefs.GetString("WHALES"));
	}

	[Fact]
	public void StartChoosesTheWhaleForTheGameAndBackLeaves() {
		using Play play = AtMenu(whales: "0,4");
		// Slot 5 holds whale 4.
		play.Do("tap whaleButton", "drag 5", "wait 1");
		Assert.Contains("== scene Game ==", play.Do("tap startButton"));
		Assert.Equal(4, play.Pref("WHALE_SELECTED"));
		Assert.Equal("sprites4", Sprite(play, "Ballena"));
		Assert.Equal("sprites4", Sprite(play, "cartel"));
		play.Do("tap whaleButton", "drag 1", "wait 1");
		// Escape returns to the game without changing the selected whale.
		Assert.Contains("== scene Game ==", play.Do("key escape", "wait 0.2"));
		Assert.Equal(4, play.Pref("WHALE_SELECTED"));
	}

	/// <summary>
	/// The canvas reference resolution matches the screen in each case, while the camera's
	/// orthographic size changes with the aspect ratio.
	/// </summary>
	[Theory]
	[InlineData(1920, 1080, 5f, 1920f, 1080f)]
	[InlineData(1920, 1280, 5.8f, 1920f, 1280f)]
	[InlineData(2048, 1536, 6.4f, 2048f, 1536f)]
	public void CameraAndCanvasFitTheScreen(int width, int height, float size, float canvasWidth, float canvasHeight) {
		using Play play = new Play();
		Screen.width = width;
		Screen.height = height;
		play.Launch("wait 2");
		Assert.Equal(size, play.Host.Find("camera").GetComponent<Camera>().orthographicSize);
		Vector2 reference = play.Host.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;
		Assert.Equal((canvasWidth, canvasHeight), (reference.x, reference.y));
	}
}
