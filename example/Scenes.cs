// The scenes the game loads, built in code the way the scene files would hold them: objects named
// as the code compares names (a button after the field that holds it), the inspector's values, and
// blank placeholder art. Unset fields are filled by reflection from each field's type and name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Batch;
using UnityEngine;
using UnityEngine.UI;

public partial class Host {
	static readonly Assembly game = typeof(GameControllerScript).Assembly;
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int> {
		{ "sprites", 13 }, { "controllers", 13 },
		{ "mountains1", 8 }, { "mountains2", 8 }, { "mountains3", 8 }, { "mountains4", 8 },
		{ "clouds1", 6 }, { "clouds2", 6 }, { "clouds3", 6 }, { "clouds4", 6 }
	};

	void Splash() {
		GameObject splash = New("SplashController", null, typeof(AudioListener), typeof(BatchPlugin));
		splash.AddComponent<SplashControllerScript>();
		New("InitGameController").AddComponent<InitGameControllerScript>();
		Fill();
	}

	void Game() {
		Transform screen = New("screen").transform;
		Camera camera = (Camera)Get(New("camera", screen), typeof(Camera));
		GameObject canvas = New("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
		Transform ui = canvas.transform;
		Buttons(New("buttons", ui).transform, "shopButton", "whaleButton", "leaderboardButton", "twitterButton", "settingsButton");
		Buttons(New("settingsButtons", ui).transform, "soundButton", "tutorialButton", "rateButton", "infoButton", "backSettingsButton");
		Buttons(ui, "startButton", "homeButton", "continueButton", "continueVideoButton", "earnCoinsButton", "rateUsButton", "giftButton", "newWhaleButton", "unlockButton", "toLevelUpButton");
		foreach (string name in new[] { "maxScoreText", "maxScoreTextSmall", "finalScoreText", "moneyText", "levelText" }) New(name, ui, typeof(Text));
		New("multiplierText", New("multiplier", ui, typeof(Image)).transform, typeof(Text));
		New("multiplierSmallText", New("multiplierSmall", ui, typeof(Image)).transform, typeof(Text));

		GameControllerScript controller = New("GameController").AddComponent<GameControllerScript>();
		controller.shake = 0.5f;
		controller.menuCanvas = canvas.GetComponent<Canvas>();

		InfoBlurControllerScript info = New("infoBlur", ui).AddComponent<InfoBlurControllerScript>();
		info.leaderboardButton = Buttons(info.transform, "leaderboardButton", "leaderboard2Button", "achievementsButton", "backButton", "deleteButton");
		Transform confirm = New("deleteText", info.transform, typeof(Text)).transform;
		New("deleteYesText", Buttons(confirm, "deleteYesButton").transform, typeof(Text));
		New("deleteNoText", Buttons(confirm, "deleteNoButton").transform, typeof(Text));
		info.playButton = Named("startButton").GetComponent<Button>();
		info.multiplierImage = Named("multiplier").GetComponent<Image>();
		info.moneyScoreText = Named("moneyText").GetComponent<Text>();
		info.videoButton = Named("earnCoinsButton").GetComponent<Button>();
		info.rateButton = Named("rateUsButton").GetComponent<Button>();
		info.buyWhaleButton = Named("newWhaleButton").GetComponent<Button>();
		New("quickShop", ui).AddComponent<QuickShopControllerScript>();

		GameObject whale = New("Ballena", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
		whale.transform.position = new Vector3(-5f, -2f, 0f);
		BallenaScript ballena = whale.AddComponent<BallenaScript>();
		ballena.dragDistance = 100f;
		ballena.bubble = New("Burbuja", whale.transform, typeof(SpriteRenderer), typeof(CircleCollider2D)).transform;
		// The bonus rides on the enemy and updates before it, so it sees the enemy pass once.
		GameObject bonus = New("Bonus", null, typeof(SpriteRenderer), typeof(BoxCollider2D));
		GameObject enemy = New("BallenaEnemigo", null, typeof(SpriteRenderer), typeof(BoxCollider2D));
		enemy.transform.position = new Vector3(0f, -2f, 0f);
		BallenaEnemigoScript enemyScript = enemy.AddComponent<BallenaEnemigoScript>();
		enemyScript.tutorial1 = New("Tutorial1", enemy.transform, typeof(BoxCollider2D)).transform;
		enemyScript.tutorial2 = New("Tutorial2", enemy.transform, typeof(BoxCollider2D)).transform;
		ballena.ballenaEnemigo = enemy.transform;
		bonus.transform.parent = enemy.transform;
		bonus.transform.localPosition = new Vector3(0f, 3f, 0f);
		bonus.AddComponent<BonusScript>().tutorialCollider3 = New("Tutorial3", bonus.transform, typeof(BoxCollider2D)).transform;
		GameObject coin = New("Moneda", null, typeof(SpriteRenderer), typeof(CircleCollider2D));
		coin.transform.position = new Vector3(20f, -2.18f, 0f);
		coin.AddComponent<MonedaScript>();
		GameObject olas = New("Olas", null, typeof(BoxCollider2D));
		olas.AddComponent<OlasScript>().cartel = New("cartel", null, typeof(SpriteRenderer)).AddComponent<CartelScript>().transform;
		ballena.sea = olas.transform;
		foreach ((string name, float speed) in new[] { ("mountains", -4f), ("backMountains", -2f) }) {
			MontanasScript mountains = New(name).AddComponent<MontanasScript>();
			mountains.speed = speed;
			mountains.montana = New("montana", mountains.transform, typeof(SpriteRenderer)).AddComponent<MontanaScript>().transform;
		}
		New("nube", New("clouds").AddComponent<NubesScript>().transform, typeof(SpriteRenderer)).AddComponent<NubeScript>();
		New("sun", null, typeof(SpriteRenderer)).SetActive(false);
		New("money", null, typeof(Rigidbody2D), typeof(SpriteRenderer));
		PauseScript pause = New("pause").AddComponent<PauseScript>();
		pause.home = Named("homeButton");
		pause.maxScore = Named("maxScoreTextSmall");
		New("CameraSize").AddComponent<CameraSizeScript>().camera = camera;
		New("CanvasScale").AddComponent<CanvasScaleScript>().scaler = canvas.GetComponent<CanvasScaler>();
		Fill();
		Hide("continueButton", "continueVideoButton", "earnCoinsButton", "rateUsButton", "giftButton", "newWhaleButton", "unlockButton",
			"toLevelUpButton", "homeButton", "infoBlur", "quickShop", "tutorialText", "newLevelText", "rateMoneyTextIcon", "pauseButton", "pauseText", "Burbuja", "multiplierSmall");
	}

	void Shop() {
		New("camera", null, typeof(Camera));
		New("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
		New("money", null, typeof(Rigidbody2D), typeof(SpriteRenderer));
		New("Shop").AddComponent<ShopControllerScript>();
		Fill();
		Hide("waitText");
	}

	void Whales() {
		New("camera", null, typeof(Camera));
		Transform ui = New("Canvas", null, typeof(Canvas), typeof(CanvasScaler)).transform;
		New("unlockText", Buttons(ui, "buyButton").transform, typeof(Text));
		ScrollRectSnap_CS carousel = New("carousel", ui).AddComponent<ScrollRectSnap_CS>();
		carousel.panel = (RectTransform)New("panel", ui).transform;
		carousel.center = (RectTransform)New("center", ui).transform;
		carousel.elements = Enumerable.Range(0, 14).Select(i => {
			GameObject slot = New("slot" + i, carousel.panel, typeof(Image));
			slot.transform.localPosition = new Vector3(400f * i, 0f, 0f);
			return (RectTransform)slot.transform;
		}).ToArray();
		carousel.prices = new[] { 0, 0, 100, 100, 200, 300, 300, 300, 300, 300, 400, 200, 400, 600 };
		carousel.multipliers = Enumerable.Range(0, 14).Select(i => i < 2 ? 0f : 0.5f).ToArray();
		New("cartelTienda", null, typeof(SpriteRenderer)).AddComponent<CartelTiendaScript>();
		New("WhalesShop").AddComponent<WhalesShopControllerScript>();
		Fill();
		Hide("buyButton");
	}

	/// <summary>The whale's placeholder animation data: swipes are read in Ballena_Sprite_, bonuses taken while accelerating.</summary>
	static RuntimeAnimatorController WhaleAnimation(int whale) {
		RuntimeAnimatorController c = new RuntimeAnimatorController { name = "whale" + whale, defaultState = "Ballena_Sprite_" };
		c.triggers["iniciar"] = ("BallenaIniciarAnimator", 1f);
		c.triggers["acelerar"] = ("BallenaAcelerarAnimator", 1f);
		foreach (string t in new[] { "saltar", "saltar2", "bucear", "bucear2" }) c.triggers[t] = ("Ballena" + t + "Animator", 0.8f);
		return c;
	}

	static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	static void Hide(params string[] names) {
		foreach (string name in names) Named(name)?.SetActive(false);
	}

	static Button Buttons(Transform parent, params string[] names) =>
		names.Select(name => (Button)Get(New(name, parent), typeof(Button))).ToList()[0];

	static GameObject New(string name, Transform parent = null, params Type[] components) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.AddComponent<Animator>();
		foreach (Type t in components) Get(o, t);
		return o;
	}

	static Component Get(GameObject o, Type t) {
		Component c = o.components.FirstOrDefault(t.IsInstanceOfType);
		if (c != null) return c;
		if (t == typeof(Button)) {
			Get(o, typeof(Image));
			Get(o, typeof(AudioSource));
		}
		c = (Component)Activator.CreateInstance(t);
		c.gameObject = o;
		o.components.Add(c);
		if (c is Image image) image.sprite = new Sprite(o.name);
		if (c is SceneFade fade) fade.speed = 2f;
		return c;
	}

	static List<MonoBehaviour> Scripts() => Engine.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

	/// <summary>What the inspector would hold: each unset field of each script, from its type and name.</summary>
	static void Fill() {
		for (int n = 0; n < Scripts().Count; n++) {
			MonoBehaviour script = Scripts()[n];
			if (script.GetType().Assembly != game) continue;
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				object value = f.GetValue(script);
				if (f.FieldType.IsArray && value == null && lengths.TryGetValue(f.Name, out int length)) {
					Type e = f.FieldType.GetElementType();
					Array array = Array.CreateInstance(e, length);
					for (int i = 0; i < length; i++) array.SetValue(e == typeof(Sprite) ? new Sprite(f.Name + i) : (object)WhaleAnimation(i), i);
					f.SetValue(script, array);
				} else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && (UnityEngine.Object)value == null) {
					f.SetValue(script, Make(script, f.Name, f.FieldType));
				}
			}
		}
	}

	static object Make(MonoBehaviour owner, string name, Type t) {
		if (t == typeof(Sprite)) return new Sprite(name);
		if (typeof(MonoBehaviour).IsAssignableFrom(t) && Scripts().FirstOrDefault(t.IsInstanceOfType) is MonoBehaviour one) return one;
		bool own = !typeof(Transform).IsAssignableFrom(t) && owner.gameObject.components.Any(t.IsInstanceOfType);
		bool sound = t == typeof(AudioSource);
		GameObject o = own ? owner.gameObject
			: !sound && Named(name) is GameObject found ? found
			: New(sound ? owner.name + "." + name : name, sound ? owner.transform : ParentOf(owner, name));
		if (t == typeof(GameObject)) return o;
		if (typeof(Transform).IsAssignableFrom(t)) return o.transform;
		return Get(o, t);
	}

	/// <summary>A button's or image's own text (continueMoneyText of continueButton, bonusTimeText of bonusImage) goes under it.</summary>
	static Transform ParentOf(MonoBehaviour owner, string name) =>
		owner.GetType().GetFields().Select(f => f.Name).Where(f => f.EndsWith("Button") || f.EndsWith("Image"))
			.Where(f => name.StartsWith(f.Substring(0, f.Length - (f.EndsWith("Image") ? 5 : 6))) && Named(f) != null)
			.OrderByDescending(f => f.Length)
			.Select(f => Named(f).transform).FirstOrDefault() ?? owner.transform;
}
