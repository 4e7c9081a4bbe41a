// Plays the Unity player's part: builds the scenes the game loads (Scenes.cs), runs frames at 60 a
// second, delivers the player's actions and prints what a player would see change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Host {
	readonly string dataPath;
	readonly TextWriter output;
	readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
	readonly HashSet<Button> shownButtons = new HashSet<Button>();
	bool loaded, screenShown;

	public Host(string dataPath, TextWriter output) {
		this.dataPath = dataPath;
		this.output = output;
	}

	/// <summary>A new launch of the app: engine and game state as in a fresh process, saved data kept.</summary>
	public void Launch() {
		Engine.Reset();
		Engine.Out = output;
		screenShown = false;
		Application.persistentDataPath = dataPath;
		foreach (FieldInfo f in typeof(GameControllerScript).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.ContainsGenericParameters) f.SetValue(null, null);
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("Game", Game);
		Engine.RegisterScene("Shop", Shop);
		Engine.RegisterScene("Whales", Whales);
		Engine.SceneLoaded += name => {
			output.WriteLine("== scene " + name + " ==");
			shownTexts.Clear();
			shownButtons.Clear();
			loaded = true;
		};
		SceneManager.LoadScene("Splash");
		Engine.Frame();
		Report();
	}

	/// <summary>
	/// One action: tap NAME, swipe up|down|right, key escape, hit NAME, drag N, wait S.
	/// An action that cannot be done says so in one line and changes nothing.
	/// </summary>
	public void Do(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		string refused = words[0] switch {
			"tap" => Tap(arg),
			"swipe" => Swipe(arg),
			"key" => arg == "escape" ? Key() : "no such key",
			"hit" => Hit(arg),
			"drag" => Drag(arg),
			"wait" => Wait(arg),
			_ => "unknown action"
		};
		if (refused != null) output.WriteLine("cannot " + line + ": " + refused);
		Report();
	}

	/// <summary>The text the named Text shows now, or null when none by that name shows.</summary>
	public string Shown(string name) => Texts().FirstOrDefault(t => t.name == name && ShownText(t) != null) is Text t ? t.text : null;

	public GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	public T Script<T>() where T : MonoBehaviour => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	string Tap(string name) {
		Button button = Engine.objects.Where(o => o.name == name).Select(o => o.GetComponent<Button>())
			.FirstOrDefault(b => b != null && b.IsActive() && b.interactable);
		if (button == null) return "no such button shown and enabled";
		button.onClick.Invoke();
		Engine.Frame();
		return null;
	}

	string Swipe(string direction) {
		Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 move = direction switch {
			"up" => new Vector2(0f, Screen.height / 3f),
			"down" => new Vector2(0f, -Screen.height / 3f),
			"right" => new Vector2(Screen.width / 3f, 0f),
			_ => new Vector2(float.NaN, 0f)
		};
		if (float.IsNaN(move.x)) return "no such direction";
		for (int i = 0; i <= 4; i++) {
			Vector2 at = new Vector2(from.x + move.x * i / 4f, from.y + move.y * i / 4f);
			Input.touches = new[] { new Touch { phase = i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved, position = at } };
			Engine.Frame();
		}
		return null;
	}

	string Key() {
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame();
		return null;
	}

	string Hit(string name) {
		GameObject whale = Find("Ballena");
		GameObject bubble = Find("Burbuja");
		GameObject other = Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o != whale);
		if (whale == null || !whale.activeInHierarchy) return "no whale";
		if (other == null) return "no such object shown";
		if (other.GetComponent<Collider2D>() is Collider2D c && !c.enabled) return name + " does not collide now";
		GameObject touching = whale.GetComponent<Collider2D>().enabled ? whale : bubble != null && bubble.activeInHierarchy ? bubble : null;
		if (touching == null) return "the whale does not collide now";
		Collide(whale, other);
		Collide(other, touching);
		Engine.Frame();
		return null;
	}

	static void Collide(GameObject target, GameObject with) {
		foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
			if (b.enabled) Engine.Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = with });
	}

	string Drag(string slot) {
		ScrollRectSnap_CS carousel = Script<ScrollRectSnap_CS>();
		if (carousel == null || !carousel.isActiveAndEnabled) return "no carousel";
		if (!int.TryParse(slot, out int n) || n < 0 || n >= carousel.elements.Length) return "no such slot";
		carousel.StartDrag();
		float from = carousel.panel.anchoredPosition.x, to = -carousel.elements[n].anchoredPosition.x;
		for (int i = 1; i <= 10; i++) {
			carousel.panel.anchoredPosition = new Vector2(from + (to - from) * i / 10f, carousel.panel.anchoredPosition.y);
			Engine.Frame();
		}
		carousel.EndDrag();
		Engine.Frame();
		return null;
	}

	string Wait(string seconds) {
		if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0) return "not a number of seconds";
		for (int i = 0; i < (int)Math.Round(s * 60); i++) Engine.Frame();
		return null;
	}

	static IEnumerable<Text> Texts() => Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null);

	static string ShownText(Text t) => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text) ? t.text : null;

	void Report() {
		// A scene just loaded shows itself after its first frame, once its scripts have started.
		while (loaded) {
			loaded = false;
			Engine.Frame();
		}
		if (!screenShown && Find("CameraSize") != null) {
			screenShown = true;
			Vector2 reference = Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;
			output.WriteLine(FormattableString.Invariant($"[screen] camera {Find("camera").GetComponent<Camera>().orthographicSize}, canvas {reference.x}x{reference.y}"));
		}
		foreach (Text t in Texts()) {
			string now = ShownText(t);
			shownTexts.TryGetValue(t, out string before);
			if (now != before) output.WriteLine(t.name + ": " + (now ?? "(hidden)"));
			shownTexts[t] = now;
		}
		foreach (Button b in Engine.objects.Select(o => o.GetComponent<Button>()).Where(b => b != null)) {
			bool now = b.gameObject.activeInHierarchy;
			if (now != shownButtons.Contains(b)) output.WriteLine((now ? "+ " : "- ") + b.name);
			if (now) shownButtons.Add(b); else shownButtons.Remove(b);
		}
	}
}
