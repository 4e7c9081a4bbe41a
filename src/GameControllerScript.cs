/*
 * Runs the main scene's menu, game-over screen and reward flow for a Unity mobile game. Awake uses
 * saved counters to decide which ads may appear, Start loads the saved score, coins, level and
 * sound setting and wires the buttons, and Update shakes the screen and builds the game-over
 * screen once the state becomes LOSE. PlayGame hides the menu and sets the state to INIT. Other
 * objects read and change that state through GetGameState and SetGameState, and call
 * IncrementScore, IncrementMoney and SetDoubleScore during a run. Coins, records, level and ad
 * counters live in CustomPlayerPrefs, so they survive the scene reloads used to restart. Completed
 * rewarded videos from any of the three ad networks end in VideoReward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using SmartLocalization;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using System.IO;

public class GameControllerScript : MonoBehaviour{
	/// <summary>
	/// Vertical shake scale: the random offset in the range -0.3 to 0.3 is multiplied by this, so
	/// the screen moves at most 0.21 units up or down.
	/// </summary>
	private const float shakeAmount = 0.7f;
	/// <summary>
	/// Rate at which currentShake runs down per second; at 1 the shake lasts as many seconds as the
	/// shake field holds.
	/// </summary>
	private const float decreaseFactor = 1f;
	private LanguageManager languageManager;

	//Objects
	public Transform screen;
	public SceneFade sceneFade;
	public Transform mountains;
	public Transform backMountains;
	public Transform clouds;

	//Text
	public Text scoreText;
	public Text maxScoreTextSmall;
	public Text moneyText;
	public Text levelText;
	public Text newLevelText;

	//Buttons
	public Button homeButton;
	public Button startButton;
	public Sprite startButtonReloadSprite;
	public Button continueButton;
	public Text continueText;
	public Text continueMoneyText;
	public Button continueVideoButton;
	public Text continueVideoText;
	public Button earnCoinsButton;
	public Text earnCoinsText;
	public Button rateUsButton;
	public Text rateUsText;
	public Button giftButton;
	public Text giftText;
	public Button newWhaleButton;
	public Text newWhaleText;
	public Button unlockButton;
	public Text unlockText;
	public Text maxScoreText;
	public Text finalScoreText;
	public Text multiplierText;
	public Text multiplierSmallText;
	public Button toLevelUpButton;
	public Text toLevelUpPointsText;
	public Text toLevelUpText;

	//Global Objects
	public GameObject infoBlur;
	public SpriteRenderer floor;

	//Buttons
	public GameObject buttons;
	public Button shopButton;
	public Button whaleButton;
	public Button leaderboardButton;
	public Button twitterButton;
	public Button settingsButton;
	public GameObject settingsButtons;
	public Button soundButton;
	public Button tutorialButton;
	public Button rateButton;
	public Image rateWhaleIcon;
	public Text rateMoneyTextIcon;
	public Button infoButton;
	public Button backSettingsButton;
	public Sprite soundSprite;
	public Sprite noSoundSprite;
	public Sprite blueButtonSprite;

	//Scripts
	public GanarMonedasScript ganarMonedasScript;
	public PauseScript pauseScript;

	//Variables
	private GameState gameState;
	private int score;
	private int money;
	private int finalMoney;
	private float multiplier;
	/// <summary>
	/// Id of the first affordable whale that is not owned, picked on the game-over screen and
	/// passed to the Whales scene through PlayerPrefs.
	/// </summary>
	private int newWhaleShop;
	/// <summary>
	/// Chooses what VideoReward grants: true pays coins (earn-coins button), false resumes the run
	/// (video continue button).
	/// </summary>
	private bool videoMoneyReward;
	/// <summary>
	/// Set once a video continue has been granted and never cleared in this class, so later game
	/// overs in the same scene offer only the coin-priced continue.
	/// </summary>
	private bool continueVideoReward;
	/// <summary>
	/// Duration of the game-over shake in seconds; currentShake counts down from it and is reset to
	/// it when the shake ends.
	/// </summary>
	public float shake;
	public float currentShake;
	/// <summary>
	/// Rest position of the screen, captured in Start so that every shake offset is applied to it
	/// and restored from it.
	/// </summary>
	private Vector3 originalPos;
	/// <summary>
	/// When true, IncrementScore adds two points per call instead of one.
	/// </summary>
	private bool doubleScore;
	public ScoresScripts playerScoresScript;

	//Quick Shop
	public GameObject quickShop;

	//Sounds
	public UnityEngine.AudioSource menuSound;
	public UnityEngine.AudioSource selectSound;
	public UnityEngine.AudioSource playSound;
	public UnityEngine.AudioSource newRecordSound;

	//Menu canvas
	public Canvas menuCanvas;
	/// <summary>
	/// Whether the player may quit; true only during the 3 seconds after the first Escape press.
	/// </summary>
	private bool focusCanvas;

	//Close game exit:
	public Image exitImage;
	public Text exitText;
	private bool exitAvailable;

	//Levels:
	private int currentLevel;
	/// <summary>
	/// Level of the current run; it starts at 1 in Start and gates IncrementScore so each level
	/// change fires once.
	/// </summary>
	private int internalLevel;

	//Ads
	private InterstitialAd interstitial;
	/// <summary>
	/// True on the loads where Awake built an interstitial; the game-over screen shows it only when
	/// this holds.
	/// </summary>
	private bool showAds;
	/// <summary>
	/// False while the SHOW_VIDEO_ADS cooldown counter is running, which hides both video-reward
	/// offers.
	/// </summary>
	private bool showVideoAds;
	/// <summary>
	/// Set when AppLovin approves a reward; the reward is paid only when the ad is later hidden
	/// with this set.
	/// </summary>
	private bool appLovinReward;
	/// <summary>
	/// Ad network found ready at game over; the ad buttons reset it to NONE before showing, so a
	/// second press does nothing until the next game over.
	/// </summary>
	private AdType adType;
	public int times;
	
	void Awake(){
		Time.timeScale = 1;
		Application.targetFrameRate = 600;
		
		// Set the frame rate cap and disable the splash scene's listener before any audio in this
		// scene starts.
		SplashControllerScript.DisableAudioListener();

		// Video-ad cooldown: 0 allows video offers. Pressing a video button stores 1, and each
		// load after that counts up 2, 3, 4, 5, 6 and then back to 0. For example, after a press
		// the next six loads hide the offers and the seventh shows them again.
		int showVideoAdsValue = CustomPlayerPrefs.GetInt("SHOW_VIDEO_ADS");
		if (showVideoAdsValue == 0) {
			showVideoAds = true;
		} else {
			showVideoAds = false;
			int newShowVideoAdsValue = 0;
			if (showVideoAdsValue <= 5) {
				newShowVideoAdsValue = showVideoAdsValue + 1;
			}
			CustomPlayerPrefs.SetInt("SHOW_VIDEO_ADS", newShowVideoAdsValue);
		}
		
		// AppLovin reports its events to this object by name; onAppLovinEventReceived handles
		// them.
		AppLovin.SetUnityAdListener(gameObject.name);

		// Preload the AppLovin rewarded ad so IsIncentInterstitialReady can be true at game over.
		if(!AppLovin.IsIncentInterstitialReady()){
			AppLovin.LoadRewardedInterstitial();
		}
		
		// Removed again in OnDisable so that a reloaded scene does not leave this destroyed
		// instance subscribed.
		Vungle.onAdFinishedEvent += onAdFinishedEvent;
		
		if (CustomPlayerPrefs.GetInt("REMOVE_ADS") == 0) {
			// SHOW_ADS cycles 0, 1, 2, 0, so an interstitial is requested on one load in three,
			// and never once REMOVE_ADS is set.
			int showAdsValue = CustomPlayerPrefs.GetInt("SHOW_ADS");
			showAds = (showAdsValue == 0) ? true : false;
			if (showAds) {
				string adUnitId = "ADMOB_INTERSTITIAL_UNIT_ID";
				// Initialize an InterstitialAd.
				this.interstitial = new InterstitialAd(adUnitId);
				AdRequest request = new AdRequest.Builder().Build();
				// Load the interstitial with the request.
				this.interstitial.LoadAd(request);	
			}
			//Update for next time
			int showAdsValueNext = (showAdsValue == 2) ? 0 : showAdsValue + 1;
			CustomPlayerPrefs.SetInt("SHOW_ADS", showAdsValueNext);
		}		
	}

	void Start(){
		languageManager = LanguageManager.Instance;
		exitText.text = languageManager.GetTextValue("pressquit");

		// Arm the shake timer before the first game over.
		currentShake = shake;

		maxScoreTextSmall.gameObject.SetActive(false);
		maxScoreText.gameObject.SetActive(true);
		maxScoreText.text = CustomPlayerPrefs.GetInt("MAX_SCORE").ToString();

		multiplier = CustomPlayerPrefs.GetFloat("MULTIPLIER");
		multiplierText.text = "x" + multiplier.ToString("F1");
		multiplierSmallText.text = "x" + multiplier.ToString("F1");

		//Add listeners to buttons
		homeButton.gameObject.SetActive(false);

		scoreText.gameObject.SetActive (false);

		settingsButtons.SetActive(false);

		originalPos = screen.localPosition;

		score = 0;
		money = CustomPlayerPrefs.GetInt("MONEY");
		moneyText.text = money.ToString();

		int level = CustomPlayerPrefs.GetInt("LEVEL");
		// A missing LEVEL key reads as 0, which is treated as level 1.
		level = (level == 0) ? 1 : level;

		levelText.text = level.ToString();
		currentLevel = level;
		internalLevel = 1;

		//Sounds
		string playerSound = CustomPlayerPrefs.GetString("PLAYER_SOUND");
		if (playerSound == string.Empty) {
			CustomPlayerPrefs.SetString("PLAYER_SOUND", "SOUND_ON");
			playerSound = "SOUND_ON";
			soundButton.image.sprite = soundSprite;
		} else if (playerSound.Equals("SOUND_ON")) {
			CustomPlayerPrefs.SetString("PLAYER_SOUND", "SOUND_ON");
			soundButton.image.sprite = soundSprite;
		} else if (playerSound.Equals("SOUND_OFF")) {
			CustomPlayerPrefs.SetString("PLAYER_SOUND", "SOUND_OFF");
			soundButton.image.sprite = noSoundSprite;
			AudioListener.volume = 0;
		}
		
		// Destroy the loaded interstitial before every scene change out of this scene.
		homeButton.GetComponent<Button>().onClick.AddListener( () => {				//HOME BUTTON 
			if (interstitial != null) {
				interstitial.Destroy();
			}
			SceneManager.LoadScene ("Game");
		});

		startButton.GetComponent<Button>().onClick.AddListener( () => {
			newRecordSound.Stop();
			// The start button gets the reload sprite in PlayGame, so after the first run it
			// reloads the scene instead of starting play in place.
			if (startButton.GetComponent<Image>().sprite.name.Equals(startButtonReloadSprite.name)) {
				//Random whale...
				if(CustomPlayerPrefs.GetInt("WHALE_RANDOM") == 1){
					// WHALES is a comma-separated list of owned whale ids. One is picked at
					// random; if it does not parse, whale 0 is stored.
					string whales = CustomPlayerPrefs.GetString("WHALES");
					string[] whale_list = whales.Split(',');
					int value_int = 0;
					int.TryParse(whale_list[UnityEngine.Random.Range(0, whale_list.Length)], out value_int);
					CustomPlayerPrefs.SetInt("WHALE_SELECTED", value_int);
				}
				// The reloaded scene reads this flag in Start and begins play at once instead of
				// showing the menu.
				CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_PLAY");
				if (interstitial != null) {
					interstitial.Destroy();
				}
				SceneManager.LoadScene ("Game");
			} else {
				PlayGame(false);
			}
		});	

		continueText.text = languageManager.GetTextValue("continue");
		continueButton.GetComponent<Button>().onClick.AddListener( () => {
			newRecordSound.Stop();
			// The continue price is read back from its label, which GetContinueMoney filled; a
			// label that does not parse costs 0.
			int total_money = 0;
			int.TryParse(continueMoneyText.text, out total_money);
			// Reread the saved balance, since a coin animation may still be counting the displayed
			// value up to it.
			money = CustomPlayerPrefs.GetInt("MONEY");

			if (money >= total_money) {
				quickShop.SetActive(false);
				money = money - total_money;
				moneyText.text = money.ToString();
				CustomPlayerPrefs.SetInt("MONEY", money);
				// Resume without resetting the score, then let the pause script continue the run.
				PlayGame(true);
				pauseScript.ContinueGame();
			} else {
				//Empty money!
				quickShop.SetActive(true);
			}
		});	

		continueVideoText.text = languageManager.GetTextValue ("continue");
		continueVideoButton.GetComponent<Button>().onClick.AddListener( () => {
			newRecordSound.Stop();
			// Storing 1 starts the cooldown that Awake counts up to hide video offers on the
			// following loads.
			CustomPlayerPrefs.SetInt("SHOW_VIDEO_ADS", 1);
			startButton.Select();
			// False makes a completed video resume the run rather than pay coins.
			videoMoneyReward = false;
			//Monetize behind one button 
			switch(adType){
			case AdType.UNITY:
				adType = AdType.NONE;
				ShowOptions opUnity = new ShowOptions {
					resultCallback = HandleShowResult
				};
				Advertisement.Show("rewardedVideo", opUnity);
				break;

			case AdType.APPLOVIN:
				adType = AdType.NONE;
				AppLovin.ShowRewardedInterstitial();
				break;

			case AdType.VUNGLE:
				adType = AdType.NONE;
				Vungle.playAdWithOptions(new Dictionary<string,object>());
				break;

			default:
				break;
			}
		});	
	
		
		earnCoinsButton.GetComponent<Button>().onClick.AddListener( () => {
			CustomPlayerPrefs.SetInt("SHOW_VIDEO_ADS", 1);
			startButton.Select();
			// True makes a completed video pay 10 coins through VideoReward.
			videoMoneyReward = true;
			switch(adType) {
			case AdType.UNITY:
				adType = AdType.NONE;
				ShowOptions opUnity = new ShowOptions {
					resultCallback = HandleShowResult
				};
				Advertisement.Show("rewardedVideo", opUnity);
				break;
				
			case AdType.APPLOVIN:
				adType = AdType.NONE;
				AppLovin.ShowRewardedInterstitial();
				break;
				
			case AdType.VUNGLE:
				adType = AdType.NONE;
				Vungle.playAdWithOptions(new Dictionary<string,object>()); 
				break;
				
			default:
				break;
			}
		});	

		rateUsText.text = languageManager.GetTextValue("rateus");
		rateUsButton.GetComponent<Button>().onClick.AddListener( () => {
			Application.OpenURL("market://details?id=com.lanmedex.SpeedyWhales");
			// After 2 seconds RateUs pays the one-time rating reward, once per app version.
			Invoke("RateUs", 2f);
		});	

		giftButton.GetComponent<Button>().onClick.AddListener( () => {
			// The 50 coins are saved at once and counted up on screen by StartIncrementTotalMoney.
			finalMoney = money + 50;
			StartIncrementTotalMoney();

			giftButton.GetComponent<Image>().sprite = blueButtonSprite;
			giftButton.GetComponent<Animator>().SetBool("gift", false);
			giftText.text = languageManager.GetTextValue("nextgif");
			giftButton.enabled = false;

			//Save current TIME +8 hours
			System.DateTime nextGiftTime = System.DateTime.Now;
			nextGiftTime = nextGiftTime.AddHours(8);
			
			CustomPlayerPrefs.SetInt("GIFT_YEAR", nextGiftTime.Year);
			CustomPlayerPrefs.SetInt("GIFT_MONTH", nextGiftTime.Month);
			CustomPlayerPrefs.SetInt("GIFT_DAY", nextGiftTime.Day);
			CustomPlayerPrefs.SetInt("GIFT_HOUR", nextGiftTime.Hour);
			CustomPlayerPrefs.SetInt("GIFT_MINUTES", nextGiftTime.Minute);

			startButton.Select();
			
			//Notification
			int timeGift = 8 * 3600; // 8 hours in seconds 28800
			// Schedules a repeating local notification that first fires after 8 hours and repeats
			// every 8 hours; the game-over screen cancels it once the gift is available again.
			LocalNotification.SendRepeatingNotification(1, timeGift, timeGift, "Speedy Whales", languageManager.GetTextValue("notification"), new Color32(0, 0, 0, 0), true, true, true, "notify_icon_big");
		});	

		newWhaleText.text = languageManager.GetTextValue ("newwhale");
		newWhaleButton.GetComponent<Button>().onClick.AddListener( () => {
			if (interstitial != null) {
				interstitial.Destroy();
			}
			// Uses PlayerPrefs directly, not CustomPlayerPrefs; Start resets this key to 0 on
			// every load.
			PlayerPrefs.SetInt("NEW_WHALE_BUTTON", newWhaleShop);
			SceneManager.LoadScene("Whales");
		});

		shopButton.GetComponent<Button>().onClick.AddListener( () => {
			if (interstitial != null) {
				interstitial.Destroy();
			}
			SceneManager.LoadScene ("Shop");
		});

		whaleButton.GetComponent<Button>().onClick.AddListener( () => {
			if (interstitial != null) {
				interstitial.Destroy();
			}
			SceneManager.LoadScene ("Whales");
		});

		leaderboardButton.GetComponent<Button>().onClick.AddListener( () => {
			//Button sound
			playSound.Play();
			
			GooglePlayServicesUtil.ShowLeaderboard();
		});

		// Runs as a coroutine so the screenshot can wait for the frame to finish rendering.
		twitterButton.GetComponent<Button>().onClick.AddListener( () => StartCoroutine (ShareOnTwitter ()) );

		// The frame buffer can only be read once the frame is drawn.
		IEnumerator ShareOnTwitter () {
			
			//Button sound
			playSound.Play();
			yield return new WaitForEndOfFrame ();
			
			//Get score APP
			Texture2D image_twitter = new Texture2D (Screen.width, Screen.height);
			image_twitter.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			image_twitter.Apply ();
			byte[] bytes = image_twitter.EncodeToPNG ();
			Destroy (image_twitter);

			// Save TweetMessage
			File.WriteAllBytes (Application.persistentDataPath + "/TwitterImage.png", bytes);
			string ImagePath = Application.persistentDataPath + "/TwitterImage.png";
			
			string storeLink = string.Empty;
			int maxScore = CustomPlayerPrefs.GetInt("MAX_SCORE");
			storeLink = "Android https://play.google.com/store/apps/details?id=com.lanmedex.SpeedyWhales";
			
			string shareMessage = languageManager.GetTextValue("twittershare1") + maxScore + languageManager.GetTextValue("twittershare2") + storeLink;
			
			// Post Tweet
			AndroidJavaObject javaPlugin = null;
			AndroidJavaObject activity = null;
			// Gets the current Android activity and gives it to the Java plugin as context, then
			// posts the screenshot with the localised message that includes the best score.
			using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			using (AndroidJavaClass javaClass = new AndroidJavaClass("com.lanmedex.fb_twitter.FB_Twitter")){
				if(javaClass != null){
					javaPlugin = javaClass.CallStatic<AndroidJavaObject>("instance");
					javaPlugin.Call ("setContext", activity);  //set the activity context
					javaPlugin.Call ("PostImageOnTwitter", ImagePath, shareMessage);  // Send Image and Text to twitter
					javaPlugin.Dispose ();
				}
			}
			activity.Dispose ();
		}

		settingsButton.GetComponent<Button>().onClick.AddListener( () => {
			//Select button sound
			selectSound.Play();
			
			buttons.SetActive(false);
			settingsButtons.SetActive(true);

			// The button's AudioSource is off only around the Select call, so selecting from code
			// makes no sound, and it is turned back on for the player's own use.
			tutorialButton.GetComponent<AudioSource>().enabled = false;
			tutorialButton.Select();
			tutorialButton.GetComponent<AudioSource>().enabled = true;
		});

		soundButton.GetComponent<Button>().onClick.AddListener( () => {
			// Toggles between the two stored values; the captured variable keeps the button in
			// step with what is saved.
			if(playerSound.Equals("SOUND_ON")){
				playerSound = "SOUND_OFF";
				soundButton.image.sprite = noSoundSprite;
				AudioListener.volume = 0;
			}
			else if(playerSound.Equals("SOUND_OFF")){
				playerSound = "SOUND_ON";
				soundButton.image.sprite = soundSprite;
				AudioListener.volume = 1;
			}
			CustomPlayerPrefs.SetString("PLAYER_SOUND", playerSound);
			//Button sound
			playSound.Play();
		});

		tutorialButton.GetComponent<Button>().onClick.AddListener( () => {
			// Sets the tutorial flag and the new-game flag, then reloads the scene, so the
			// reloaded Start runs PlayGame on its tutorial path.
			CustomPlayerPrefs.SetInt("TUTORIAL", 1);
			CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_PLAY");
			if (interstitial != null) {
				interstitial.Destroy();
			}
			SceneManager.LoadScene ("Game");
		});

		rateButton.GetComponent<Button>().onClick.AddListener( () => {
			//Button sound
			playSound.Play();
			
			Application.OpenURL("market://details?id=com.lanmedex.SpeedyWhales");
		});

		infoButton.GetComponent<Button>().onClick.AddListener( () => {
			infoBlur.GetComponent<InfoBlurControllerScript>().Show();
		});

		backSettingsButton.GetComponent<Button>().onClick.AddListener( () => {
			//Select button sound
			selectSound.Play();
			
			settingsButtons.SetActive(false);
			buttons.SetActive(true);

			shopButton.GetComponent<AudioSource>().enabled = false;
			shopButton.Select();
			shopButton.GetComponent<AudioSource>().enabled = true;
		});	

		unlockText.text = languageManager.GetTextValue("unlock");
		unlockButton.GetComponent<Button>().onClick.AddListener( () => {
			// Clear the flag so Start does not offer the unlock again, then apply the gold and ad
			// removal held by SplashControllerScript.
			CustomPlayerPrefs.SetInt("BATCH_UNLOCK", 0);
			finalScoreText.GetComponent<Animator>().enabled = false;
			finalScoreText.text = languageManager.GetTextValue("thanksplay");
			Color color = finalScoreText.color;
			color.a = 1;
			finalScoreText.color = color;
			newRecordSound.Stop();
			//Sound
			selectSound.Play();
			unlockButton.gameObject.SetActive(false);
			int batchGold = SplashControllerScript.batchGold;
			bool batchNoAds = SplashControllerScript.batchNoAds;
			if (batchGold > 0) {
				finalMoney = money + batchGold;
				StartIncrementTotalMoney();
			}
			if (batchNoAds) {
				CustomPlayerPrefs.SetInt("REMOVE_ADS", 1);
			}
		});

		gameState = GameState.NONE;

		// Resets the flag right away so that a later load without a restart shows the menu.
		if (CustomPlayerPrefs.GetString("NEW_GAME").Equals("NEW_GAME_PLAY")) {
			CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_STOP");
			PlayGame(false);
		} else {
			//Sound
			menuSound.Play();
		}

		PlayerPrefs.SetInt("NEW_WHALE_BUTTON", 0);

		// The unlock offer is built only outside the tutorial, and only when the flag is set and
		// there is gold or ad removal to grant.
		bool tutorial = (CustomPlayerPrefs.GetInt("TUTORIAL") == 1) ? true : false;
		bool batch_unlock = (CustomPlayerPrefs.GetInt("BATCH_UNLOCK") == 1) ? true : false;
		if (!tutorial && batch_unlock) {
			int batchGold = SplashControllerScript.batchGold;
			bool batchNoAds = SplashControllerScript.batchNoAds;
			bool showButtonUnlockFlag = false;
			string stringUnlock = string.Empty;
			if (batchGold > 0) {
				stringUnlock = stringUnlock + languageManager.GetTextValue("batchevent1") + 
					batchGold.ToString().Trim() + languageManager.GetTextValue("batchevent2");
				showButtonUnlockFlag = true;
			}		
			if (batchNoAds) {
				stringUnlock += languageManager.GetTextValue("batchevent3");
				showButtonUnlockFlag = true;
			}
			
			if (showButtonUnlockFlag) {
				newRecordSound.Play();
				finalScoreText.text = stringUnlock;
				finalScoreText.GetComponent<Animator>().enabled = true;
				finalScoreText.gameObject.SetActive(true);
				unlockButton.gameObject.SetActive(true);
				unlockButton.GetComponent<Animator>().SetBool("gift", true);
			}
		}
	}

	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			// First Escape shows the exit hint and opens a 3-second window; a second press within
			// it quits. Escape is ignored while the info panel is open.
			if(!infoBlur.gameObject.activeSelf){
				if(!exitAvailable){
					exitAvailable = true;
					exitImage.GetComponent<Animator>().SetTrigger("show");
					Invoke("ExitTime", 3f);
				}
				else{
					Application.Quit();
				}
			}
		}

		if(gameState == GameState.LOSE){

			// The screen's Animator is off during the shake so it does not override the position
			// set here, and it is turned back on at the end of the block.
			screen.GetComponent<Animator>().enabled = false;
			if (currentShake > 0){
				screen.localPosition = originalPos + new Vector3 (0f, UnityEngine.Random.Range (-0.3f, 0.3f), 0f) * shakeAmount;
				currentShake -= Time.deltaTime * decreaseFactor;
			}else{
				currentShake = shake;
				screen.localPosition = originalPos;
				//Save MAX_SCORE
				float finalTotal = score * multiplier;
				int finalScore = (int) finalTotal;
				if (finalScore > CustomPlayerPrefs.GetInt("MAX_SCORE")){
					CustomPlayerPrefs.SetInt("MAX_SCORE", finalScore);
					finalScoreText.GetComponent<Animator>().enabled = true;
					finalScoreText.text = languageManager.GetTextValue("newrecord") + finalScore + "!";
					newRecordSound.Play();
				}else{
					finalScoreText.GetComponent<Animator>().enabled = false;
					finalScoreText.text = languageManager.GetTextValue("score") + finalScore;
				}

				//Show button home last...
				if (homeButton.enabled) {
					homeButton.gameObject.SetActive(true);
				} else {
					homeButton.gameObject.SetActive(false);
				}

				pauseScript.Hide();
				maxScoreTextSmall.gameObject.SetActive(false);
				maxScoreText.gameObject.SetActive(true);
				maxScoreText.text = CustomPlayerPrefs.GetInt("MAX_SCORE").ToString();
				scoreText.gameObject.SetActive(false);
				finalScoreText.gameObject.SetActive(true);
				settingsButton.Select();
				startButton.gameObject.SetActive(true);
				startButton.Select();
				buttons.SetActive(true);
				multiplierText.transform.parent.gameObject.SetActive(true);
				multiplierSmallText.transform.parent.gameObject.SetActive(false);
				newLevelText.gameObject.SetActive(false);

				//Count crashes
				int crashes = CustomPlayerPrefs.GetInt("MAX_CRASHES");
				crashes++;
				CustomPlayerPrefs.SetInt("MAX_CRASHES", crashes);
				//Leaderbpoard:
				int maxScore = CustomPlayerPrefs.GetInt("MAX_SCORE");
				GooglePlayServicesUtil.SetScore (maxScore, crashes);

				//Logros records
				if (finalScore >= 50){
					GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_SCORE_50", 100);
				}
				if (finalScore >= 100){
					GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_SCORE_100", 100);
				}
				if (finalScore >= 250){
					GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_SCORE_250", 100);
				}
				if (finalScore >= 500){
					GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_SCORE_500", 100);
				}
				if (finalScore >= 1000){
					GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_SCORE_1000", 100);
				}
				if (currentLevel == 1){
					GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_LEVEL_1", 100);
				}

				//Show continue
				int imageIndex = UnityEngine.Random.Range(0, 9);
				switch(imageIndex){
				case 0:
				case 1:
				case 2:
					// Half the time, or once a video continue has been used, the offer is the
					// coin-priced continue. Otherwise it is a video continue if video ads are
					// allowed, the run scored, and Unity Ads or then AppLovin has an ad ready.
					int nextContinue = UnityEngine.Random.Range(0, 2);
					if(nextContinue == 1 || continueVideoReward){
						GetContinueMoney();
					}else{
						if(showVideoAds && score > 0){
							continueVideoButton.enabled = true;
							if (Advertisement.IsReady("rewardedVideo")) {
								adType = AdType.UNITY;
								continueVideoButton.gameObject.SetActive(true);
								continueVideoButton.GetComponent<Animator>().SetBool("gift", true);
							} else if(AppLovin.IsIncentInterstitialReady()){
								adType = AdType.APPLOVIN;
								continueVideoButton.gameObject.SetActive(true);
								continueVideoButton.GetComponent<Animator>().SetBool("gift", true);
							}
						}else{
							GetContinueMoney();
						}
					}
					break;
					
				case 3:
					if(showVideoAds && score > 3){
						earnCoinsText.text = languageManager.GetTextValue ("earncoins");
						earnCoinsButton.enabled = true;
						if (Advertisement.IsReady("rewardedVideo")) {
							adType = AdType.UNITY;
							earnCoinsButton.gameObject.SetActive(true);
							earnCoinsButton.GetComponent<Animator>().SetBool("gift", true);
						} else if(AppLovin.IsIncentInterstitialReady()){
							adType = AdType.APPLOVIN;
							earnCoinsButton.gameObject.SetActive(true);
							earnCoinsButton.GetComponent<Animator>().SetBool("gift", true);
						}
					}
					break;
					
				case 4:
					if(Application.platform != RuntimePlatform.tvOS && CustomPlayerPrefs.GetInt ("RATE" + Application.version) != 1){
						rateMoneyTextIcon.gameObject.SetActive(true);
						rateUsButton.gameObject.SetActive(true);
						rateUsButton.GetComponent<Animator>().SetBool("gift", true);
					}
					break;
					
				case 5:
					int year = CustomPlayerPrefs.GetInt("GIFT_YEAR");
					int month = CustomPlayerPrefs.GetInt("GIFT_MONTH");
					int day = CustomPlayerPrefs.GetInt("GIFT_DAY");
					int hour = CustomPlayerPrefs.GetInt("GIFT_HOUR");
					int minutes = CustomPlayerPrefs.GetInt("GIFT_MINUTES");

					// Day 0 means no gift time was ever saved, so the first gift is free.
					if(day == 0){
						giftText.text = languageManager.GetTextValue ("getfreegift");
						giftButton.gameObject.SetActive(true);
						giftButton.GetComponent<Animator>().SetBool("gift", true);
					}else{
						System.DateTime current = System.DateTime.Now;
						System.DateTime giftDate = new System.DateTime(year, month, day, hour, minutes, 0);
						int result = System.DateTime.Compare(current, giftDate);
						if(result >= 0){
							giftText.text = languageManager.GetTextValue ("getfreegift");
							giftButton.gameObject.SetActive(true);
							giftButton.GetComponent<Animator>().SetBool("gift", true);
							
							LocalNotification.CancelNotification(1);
						}else{
							// Shows the remaining time; only the hours and minutes parts are used,
							// so a wait of 7 h 5 min reads as 7H:5M.
							System.TimeSpan ts = giftDate.Subtract(current);
							int giftHour = ts.Hours;
							int giftMinutes = ts.Minutes;
							giftButton.gameObject.SetActive(true);
							giftButton.GetComponent<Image>().sprite = blueButtonSprite;
							giftText.text = languageManager.GetTextValue ("giftin")+giftHour+"H:"+giftMinutes+"M";
							giftButton.enabled = false;
						}
					}
					break;
				case 6:
					bool buy = false;
			        
					string whales = CustomPlayerPrefs.GetString ("WHALES");
					string[] whale_list = whales.Split (',');
					List<string> l_whale_list = new List<string> (whale_list);
					List<int> imageBuyPosition = new List<int>();
					
					// Builds the list of whale ids 1–9 and 21–23 that are not owned, in that
					// order.
					for (int i = 1; i <= 9; i++) {
						if (!l_whale_list.Contains (i.ToString ())) {
							imageBuyPosition.Add (i);
						}
					}
					
					for (int i = 21; i <= 23; i++) {
						if (!l_whale_list.Contains (i.ToString ())) {
							imageBuyPosition.Add (i);
						}
					}
					
					// Price by id is 100, 200, 300, 400 or 600 coins; the first unowned whale the
					// player can afford is offered and the loop stops.
					foreach(int p in imageBuyPosition){
						switch (p) {
						case 1:
						case 2:
							buy = (money >= 100) ? true : false;
							break;
							
						case 3:
						case 21:
							buy = (money >= 200) ? true : false;
							break;
							
						case 4:
						case 5:
						case 6:
						case 7:
						case 8:
							buy = (money >= 300) ? true : false;
							break;
							
						case 9:
						case 22:
							buy = (money >= 400) ? true : false;
							break;
							
						case 23:
							buy = (money >= 600) ? true : false;
							break;	
						}
						if(buy){
							newWhaleShop = p;
							newWhaleButton.gameObject.SetActive(true);
							newWhaleButton.GetComponent<Animator>().SetBool("gift", true);
							break;
						}
					}
					break;
					
				case 7:
					// Points still needed for the next level at 100, 200 and 300. For example,
					// level 2 with a final score of 150 shows 50 points to level 3. Level 4 and
					// above leave this at 0, so no hint appears.
					int missingScore = 0;
					switch(currentLevel){
					case 1:
						missingScore = 100 - finalScore;
						break;
					case 2:
						missingScore = 200 - finalScore;
						break;
					case 3:
						missingScore = 300 - finalScore;
						break;
					default:
						break;
					}
					if(missingScore > 0){
						toLevelUpButton.enabled = false;
						string extraMessage = (missingScore == 1) ? languageManager.GetTextValue("point") : languageManager.GetTextValue("points");
						toLevelUpPointsText.text = missingScore + " " + extraMessage;
						toLevelUpText.text = (currentLevel + 1).ToString();
						toLevelUpButton.gameObject.SetActive(true);
					}
					break;

				default:
					break;
				}

				//Activate screen again
				screen.GetComponent<Animator>().enabled = true;
				// Returning to NONE ends this block, so the game-over screen is built once per
				// loss.
				gameState = GameState.NONE;

				if(CustomPlayerPrefs.GetInt("REMOVE_ADS") == 0 && showAds && interstitial.IsLoaded()) {
					interstitial.Show();
				}

				Analytics.CustomEvent("GameOver", new Dictionary<string, object>
				                      {
					{"points", finalScore},
					{"coins", money},
					{"cashes", crashes}
				});
			}
		}
	}

	private void RateUs(){
		if (CustomPlayerPrefs.GetInt ("RATE" + Application.version) != 1) {
			CustomPlayerPrefs.SetInt ("RATE" + Application.version, 1);
			rateUsButton.GetComponent<Image>().sprite = blueButtonSprite;
			rateUsButton.GetComponent<Animator>().SetBool("gift", false);
			rateUsText.text = languageManager.GetTextValue ("thanks");
			rateUsButton.enabled = false;

			startButton.Select();

			finalMoney = money + 50;
			StartIncrementTotalMoney();
		}
	}

	private void GetContinueMoney(){
		// No coin-priced continue is offered below 10 raw points.
		if(score < 10){
			return;
		}

		// The price keeps the first digit of the shown score and replaces the rest with zeros. For
		// example, a displayed 347 costs 300 coins.
		char firstCharacter = scoreText.text [0];
		string price = string.Empty + firstCharacter;
		for(int i = 1; i < scoreText.text.Length; i++){
			price += "0";
		}
		continueMoneyText.text = price;
		continueButton.gameObject.SetActive(true);
		continueButton.GetComponent<Animator>().SetBool("gift", true);
	}

	private void PlayGame(bool continueGame){

		//Sound
		playSound.Play();

		finalScoreText.gameObject.SetActive(false);
		maxScoreText.gameObject.SetActive(false);
		maxScoreTextSmall.gameObject.SetActive(true);
		maxScoreTextSmall.text = maxScoreText.text;
		scoreText.gameObject.SetActive(true);
		startButton.gameObject.SetActive(false);
		// From now on the start button reloads the scene instead of calling PlayGame.
		startButton.GetComponent<Image>().sprite = startButtonReloadSprite;
		buttons.SetActive(false);
		homeButton.gameObject.SetActive(false);
		settingsButtons.SetActive(false);
		continueButton.gameObject.SetActive(false);
		continueVideoButton.gameObject.SetActive (false);
		earnCoinsButton.gameObject.SetActive (false);
		rateUsButton.gameObject.SetActive (false);
		giftButton.gameObject.SetActive (false);
		newWhaleButton.gameObject.SetActive (false);
		unlockButton.gameObject.SetActive (false);
		toLevelUpButton.gameObject.SetActive (false);

		// A continue keeps the current score; a new game resets it and its label to 0.
		if (!continueGame) {
			score = 0;
			scoreText.text = score.ToString();
		}

		money = CustomPlayerPrefs.GetInt("MONEY");
		moneyText.text = money.ToString ();

		bool tutorial = (CustomPlayerPrefs.GetInt("TUTORIAL") == 1) ? true : false;
		// The tutorial hides the score, multiplier, money and level displays, keeps the menu music
		// playing and starts after 1.5 seconds. A normal run shows the pause control and starts at
		// once.
		if (tutorial) {
			scoreText.gameObject.SetActive(false);
			multiplierText.transform.parent.gameObject.SetActive(false);
			multiplierSmallText.transform.parent.gameObject.SetActive(false);
			maxScoreTextSmall.gameObject.SetActive(false);
			moneyText.gameObject.SetActive(false);
			levelText.gameObject.SetActive(false);
			pauseScript.Hide();
			//Sound
			menuSound.Play();

			Invoke("InitGame", 1.5f);
		} else {
			multiplierText.transform.parent.gameObject.SetActive(false);
			multiplierSmallText.transform.parent.gameObject.SetActive(true);
			pauseScript.Show();
			InitGame();
		}
	}
	
	private void InitGame(){
		// INIT is the state that other objects read through GetGameState to begin the run.
		gameState = GameState.INIT;
		Invoke("InitGameSound", 1f);
	}
	
	private void InitGameSound(){
		// Menu music stops one second after a normal start; in the tutorial it keeps playing.
		if (CustomPlayerPrefs.GetInt("TUTORIAL") != 1) {
			menuSound.Stop();
		}
	}

	public GameState GetGameState(){
		return gameState;
	}

	public void SetGameState(GameState state){
		gameState = state;
	}

	public int GetScore(){
		return score;
	}
	public void IncrementScore(){
		score++;
		if(doubleScore){
			score++;
		}
		// The displayed score and the one passed to the score script include the multiplier; the
		// raw count stays in score.
		float finalScoreFloat = score * multiplier;
		int finalScore = (int) finalScoreFloat;
		scoreText.text = finalScore.ToString();
		playerScoresScript.SetScore(finalScore);

		//Levels
		if(finalScore >= 100 && finalScore < 200 && internalLevel == 1){
			SetLevel(2);
		}else if(finalScore >= 200 && finalScore < 300 && internalLevel == 2){
			SetLevel(3);
		}else if(finalScore >= 300 && internalLevel == 3){
			SetLevel(4);
		}
	}
	
	
	public void IncrementMoney(){
		money++;
		moneyText.text = money.ToString ();
		CustomPlayerPrefs.SetInt("MONEY", money);
	}

	private void StartIncrementTotalMoney(){
		// Saves the target balance at once, then counts the displayed money up by one every 0.01
		// seconds after a 0.2-second delay until IncrementTotalMoney reaches it.
		CustomPlayerPrefs.SetInt("MONEY", finalMoney);
		InvokeRepeating("IncrementTotalMoney", 0.2f, 0.01f);
		ganarMonedasScript.StartAnimation();
	}

	/// <summary>
	/// Stops the repeating call and the coin animation once the displayed value reaches finalMoney.
	/// </summary>
	private void IncrementTotalMoney(){
		if (finalMoney > money) {
			money++;
			moneyText.text = money.ToString ();
		} else {
			ganarMonedasScript.StopAnimation();
			CancelInvoke("IncrementTotalMoney");
		}
	}

	public void SetDoubleScore(bool doubleScore){
		this.doubleScore = doubleScore;
	}

	private void SetLevel(int level){
		internalLevel = level;
		// Only a new highest level is saved and shown in the level label; scenery changes for any
		// level.
		if (level > currentLevel) {
			currentLevel = level;
			levelText.text = level.ToString ();
			CustomPlayerPrefs.SetInt("LEVEL", level);
		}
		// Restarts the fade overlay with a fixed tint, then recolours the camera background, floor
		// and level text for levels 1–4. Levels 2–4 also report their achievement.
		sceneFade.screenFader.color = new Color32(96, 162, 174, 255);
		sceneFade.Restart(15f);
		if (level == 1) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (209, 238, 234, 255);
			floor.color = new Color32(234, 248, 246, 255);
		} else if (level == 2) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (209, 238, 234, 255);
			floor.color = new Color32(197, 225, 165, 255);
			newLevelText.color = new Color32(174, 213, 129, 255);
			GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_LEVEL_2", 100);
		} else if (level == 3) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (128, 222, 234, 255);
			floor.color = new Color32(255, 255, 153, 255);
			newLevelText.color = new Color32(255, 241, 118, 255);
			GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_LEVEL_3", 100);
		} else if (level == 4) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (178, 223, 219, 255);
			floor.color = new Color32(0, 150, 136, 255);
			newLevelText.color = new Color32(0, 137, 123, 255);
			GooglePlayServicesUtil.SetAchievements("ACHIEVEMENT_ID_LEVEL_4", 100);
		}

		//mountains
		for (int i = 0; i < mountains.childCount; i++){
			mountains.GetChild (i).GetComponent<MontanaScript>().SetLevel(level);
		}
		for (int i = 0; i < backMountains.childCount; i++){
			backMountains.GetChild (i).GetComponent<MontanaScript>().SetLevel(level);
		}

		//clouds
		clouds.GetComponent<NubesScript>().SetLevel(level);
		for (int i = 0; i < clouds.childCount; i++){
			clouds.GetChild (i).GetComponent<NubeScript>().SetLevel(level);
		}

		newLevelText.text =  languageManager.GetTextValue ("level") + " " + level.ToString ();
		newLevelText.gameObject.SetActive(true);
		// The level banner is hidden 4 seconds after it appears.
		Invoke("HideNewLevelText", 4f);
	}

	private void HideNewLevelText(){
		newLevelText.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Result callback for Unity Ads rewarded videos: only a finished view grants the reward; a
	/// skip or failure hides the earn-coins button.
	/// </summary>
	private void HandleShowResult(ShowResult result){
		switch (result){
		case ShowResult.Finished: 
			{
				VideoReward();
				break;
			}
		case ShowResult.Skipped: 
			{
				earnCoinsButton.gameObject.SetActive (false);
				break;
			}
		case ShowResult.Failed:
			{
				earnCoinsButton.gameObject.SetActive (false);
				break;
			}
		}
	}

	void onAppLovinEventReceived(string ev) {
		// The reward is paid only when the rewarded ad is hidden after an approval event, and the
		// flag is cleared then. A failed load hides the earn-coins button.
		if(ev.Contains("REWARDAPPROVEDINFO")){
			appLovinReward = true;
		}else if(ev.Contains("LOADEDREWARDED")){

		}else if(ev.Contains("LOADREWARDEDFAILED")){
			earnCoinsButton.gameObject.SetActive (false);
		}else if(ev.Contains("HIDDENREWARDED")){
			if (appLovinReward) {
				VideoReward();
				appLovinReward = false;
			}	
		}
	}
	
	private void  onAdFinishedEvent(AdFinishedEventArgs args){
		// Vungle reward: a completed view grants it; any other end hides the earn-coins button.
		if (args.IsCompletedView) {
			VideoReward();
		} else {
			earnCoinsButton.gameObject.SetActive (false);
		}
	}

	private void VideoReward(){

		// videoMoneyReward, set by the button that started the ad, chooses between 10 coins and
		// resuming the run.
		if(videoMoneyReward){
			earnCoinsButton.GetComponent<Image>().sprite = blueButtonSprite;
			earnCoinsButton.GetComponent<Animator>().SetBool("gift", false);
			earnCoinsText.text = "+10 " + languageManager.GetTextValue ("coins");
			earnCoinsButton.enabled = false;

			finalMoney = money + 10;
			StartIncrementTotalMoney();
		} else {
			

			// Marks the video continue as used, so later game overs in this scene offer only the
			// coin continue.
			continueVideoReward = true;

			PlayGame(true);
			pauseScript.ContinueGame();
		}
	}

	void OnDisable(){
		Vungle.onAdFinishedEvent -= onAdFinishedEvent;
	}

	/// <summary>
	/// Closes the double-press exit window 3 seconds after the first Escape.
	/// </summary>
	void ExitTime(){
		exitAvailable = false;
	}
	private enum AdType{
		NONE,
		UNITY,
		VUNGLE,
		APPLOVIN
	}
}
