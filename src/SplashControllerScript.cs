/*
 * Prepares the game at launch. It picks the UI language from the system language and keeps one
 * persistent instance across scenes. It seeds or migrates stored settings, including a
 * once-per-version tutorial flag, sets the global audio volume, and starts sign-in, ads, billing
 * and Batch. Billing and Batch report back through event handlers that write results into stored
 * preferences and static fields read elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;
using GooglePlayGames;
using Batch;
using OnePF;

public class SplashControllerScript : MonoBehaviour {

	public static SplashControllerScript instance = null;
	public BatchPlugin BatchPlugin;
	static public int batchGold;
	static public bool batchNoAds;
	LanguageManager languageManager;
	static public List<SkuDetails> skus;

	void Awake(){
		Application.targetFrameRate = 600;

		languageManager = LanguageManager.Instance;
		List<SmartCultureInfo> languages = languageManager.GetSupportedLanguages();
		string systemLanguage = Application.systemLanguage.ToString();
		// Each supported language whose English name equals the system language name is applied,
		// so the last match wins.
		foreach(SmartCultureInfo l in languages){
			if(systemLanguage == l.englishName){
				languageManager.ChangeLanguage(l.languageCode);
			}
		}

		// The first instance survives scene loads together with the language manager; later copies
		// destroy this component and the language manager instance they fetched.
		if (instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(languageManager);
		}else{
			Destroy (this);
			Destroy(languageManager);
		}

		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS) {
			AppleStoreUtil.Authenticate();
		}else if(Application.platform == RuntimePlatform.Android){ 
			PlayGamesPlatform.Activate();
		}
	}

	// Use this for initialization
	void Start () {

		// A zero FIRST_PLAY means fresh storage: Reset seeds defaults, with TUTORIAL set to 1, and
		// this version's tutorial flag is marked.
		if(CustomPlayerPrefs.GetInt("FIRST_PLAY") == 0){
			Reset();
			CustomPlayerPrefs.SetInt("TUTORIAL_" + Application.version, 1);
		}else{
			// For existing players the tutorial is off unless this app version has not yet been
			// marked, so it shows once after each version change.
			CustomPlayerPrefs.SetInt ("TUTORIAL", 0);
			int tutorial = CustomPlayerPrefs.GetInt("TUTORIAL_" + Application.version);
			if(tutorial == 0){
				CustomPlayerPrefs.SetInt("TUTORIAL_" + Application.version, 1);
				CustomPlayerPrefs.SetInt("TUTORIAL", 1);
				CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_PLAY");
			}
		}

		//Audio
		if(CustomPlayerPrefs.GetString("PLAYER_SOUND").Equals("SOUND_OFF")){
			AudioListener.volume = 0f;
		}else{
			AudioListener.volume = 1f;
		}

		// Both flags start at 0 on every launch; BATCH_UNLOCK is raised again only by
		// BatchRedeemAutomaticOffer.
		CustomPlayerPrefs.SetInt("SHOW_ADS", 0);
		CustomPlayerPrefs.SetInt("BATCH_UNLOCK", 0);

		if(Application.platform == RuntimePlatform.Android){ 
			GooglePlayServicesUtil.Authenticate();
		}

		//Ads
		Vungle.init("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID", string.Empty);

		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk();

		//Billing
		OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent +=  OnQueryInventorySucceededEvent;
		OpenIAB.mapSku("bronze_money_pack", OpenIAB_Android.STORE_GOOGLE, "bronze_money_pack");
		OpenIAB.mapSku("silver_money_pack", OpenIAB_Android.STORE_GOOGLE, "silver_money_pack");
		OpenIAB.mapSku("gold_money_pack", OpenIAB_Android.STORE_GOOGLE, "gold_money_pack");
		OpenIAB.mapSku("remove_ads", OpenIAB_Android.STORE_GOOGLE, "remove_ads");
		var options = new OnePF.Options();
		options.checkInventory = true;
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		options.availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
		options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
		options.storeKeys.Add (OpenIAB_Android.STORE_GOOGLE, "YOUR_GOOGLE_PLAY_PUBLIC_KEY"); // your key here
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		OpenIAB.init(options);

		BatchPlugin.Push.GCMSenderID = "YOUR_GCM_SENDER_ID";
		// The redeem handler is attached before StartPlugin, ahead of any offer Batch delivers.
		BatchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;
		Config batchConfig = new Config();
		batchConfig.IOSAPIKey = "YOUR_BATCH_IOS_API_KEY";
		batchConfig.AndroidAPIKey = "YOUR_BATCH_ANDROID_API_KEY";
		BatchPlugin.Push.Setup();
		BatchPlugin.StartPlugin(batchConfig);

	}

	void Reset(){
		// Clears all stored values and then seeds defaults; WHALES holds a comma-separated list of
		// unlocked whale ids, read by the shop.
		CustomPlayerPrefs.DeleteAll();
		CustomPlayerPrefs.SetInt("FIRST_PLAY", 1);
		CustomPlayerPrefs.SetInt("TUTORIAL", 1);
		CustomPlayerPrefs.SetFloat("MULTIPLIER", 1f);
		CustomPlayerPrefs.SetInt("MAX_SCORE", 0);
		CustomPlayerPrefs.SetInt("MAX_CRASHES", 0);
		CustomPlayerPrefs.SetInt("LEVEL", 1);
		CustomPlayerPrefs.SetInt("MONEY", 0);
		CustomPlayerPrefs.SetInt("WHALE_SELECTED", 0);
		CustomPlayerPrefs.SetString("WHALES", "0");
		CustomPlayerPrefs.SetInt("WHALE_RANDOM", 0);
		CustomPlayerPrefs.SetInt("SHOW_ADS", 0);
		CustomPlayerPrefs.SetInt("SHOW_VIDEO_ADS", 0);
		CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_PLAY");
		CustomPlayerPrefs.SetInt("RATE" + Application.version, 0);
		CustomPlayerPrefs.SetString("PLAYER_SOUND", "SOUND_ON");
	}

	void OnBillingSupportedEvent(){
		// Queries the same four SKUs that Start mapped to the store.
		OpenIAB.queryInventory(new string[]{ "bronze_money_pack", "silver_money_pack", "gold_money_pack", "remove_ads" });
	}
	void OnBillingNotSupportedEvent(string error){
		Debug.Log("OnBillingNotSupportedEvent: " + error);
	}

	///Queries the inventory. This will query all owned items from the server, as well as
	///information on additional products, if specified.
	void OnQueryInventorySucceededEvent(Inventory inventory){

		// REMOVE_ADS is only ever set to 1 here and is not cleared; the static skus list is
		// replaced on each successful query.
		if (inventory != null) {
			if (inventory.HasPurchase ("remove_ads")) {
				CustomPlayerPrefs.SetInt ("REMOVE_ADS", 1);
			}
			skus = inventory.GetAllAvailableSkus();
		} 
	}

	public static void DisableAudioListener(){
		// Does nothing when no instance exists.
		if (instance != null) {
			instance.GetComponent<AudioListener> ().enabled = false;
		}
	}

	private void BatchRedeemAutomaticOffer(Offer offer)
	{
		foreach (Feature feature in offer.Features)
		{
			string reference = feature.Reference;

			// NO_ADS sets a static flag that is not reset here and persists for the process.
			if (reference == "NO_ADS") {
				batchNoAds = true;
			}
		}

		foreach (Resource resource in offer.Resources)
		{
			//Resource name
			string referenceR = resource.Reference;
			//Resource amount
			int quantityR = resource.Quantity;

			// Each GOLD resource overwrites batchGold rather than adding to it, so the last GOLD
			// entry wins.
			if (referenceR == "GOLD") {
				batchGold = quantityR;
			}
		}

		// Either reward marks BATCH_UNLOCK so other scenes can pick up the static values.
		if (batchNoAds || batchGold > 0) {
			CustomPlayerPrefs.SetInt("BATCH_UNLOCK", 1);
		}
	}
}
