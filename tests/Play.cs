// Runs the game through the example's host, as `dotnet run --project example` does, with saved
// data in a temporary folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable {
	public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	public Host Host;

	public Play() {
		Directory.CreateDirectory(Data);
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1920;
		Screen.height = 1080;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>Launches the app (again) and runs the actions; returns what was printed since.</summary>
	public string Launch(params string[] actions) {
		output.GetStringBuilder().Clear();
		Host = new Host(Data, output);
		Host.Launch();
		Do(actions);
		return output.ToString();
	}

	public string Do(params string[] actions) {
		int start = output.GetStringBuilder().Length;
		foreach (string action in actions) Host.Do(action);
		return output.ToString().Substring(start);
	}

	/// <summary>A returning player at the menu, launched again after the setup writes its saved data.</summary>
	public static Play AtMenu(Action saved) {
		Play play = new Play();
		play.Returning("wait 2");
		saved();
		play.Launch("wait 2");
		return play;
	}

	/// <summary>A returning player who has seen this version's tutorial, at the menu.</summary>
	public string Returning(params string[] actions) {
		Launch("wait 2");
		return Launch(actions);
	}

	public string Shown(string name) => Host.Shown(name);
	/// <summary>All printed since the last launch.</summary>
	public string Log => output.ToString();
	public bool Visible(string name) => Host.Find(name)?.activeInHierarchy == true;

	/// <summary>From the menu, plays rounds of some enemy passes each until NAME shows after a game over.</summary>
	public bool RoundsUntil(string name, int passes = 1, int rounds = 60) {
		Do("tap startButton");
		for (int i = 0; i < rounds; i++) {
			// The enemy first passes after 2.5 s, then every 5.83 s.
			Do("wait " + (3 + (passes - 1) * 5.834f).ToString(System.Globalization.CultureInfo.InvariantCulture), "hit BallenaEnemigo", "wait 1");
			if (Visible(name)) return true;
			Do("tap startButton");
		}
		return false;
	}

	/// <summary>Waits in steps of a tenth of a second until the condition holds; false after the bound.</summary>
	public bool WaitFor(Func<bool> condition, float seconds = 300f) {
		for (float t = 0; t < seconds; t += 0.1f) {
			if (condition()) return true;
			Do("wait 0.1");
		}
		return condition();
	}
	public int Pref(string key) => PlayerPrefs.GetInt(key);

	public void Dispose() => Directory.Delete(Data, true);
}
