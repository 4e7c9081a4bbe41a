// Stand-in for Unity's value types and static services: vectors, colours, Mathf, Random, Time,
// Application, Screen, Debug, PlayerPrefs (kept in a file under persistentDataPath) and Input
// (what the host feeds for the current frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color clear => new Color(0f, 0f, 0f, 0f);
		public static Color Lerp(Color from, Color to, float t) {
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float f) => f < 0f ? 0f : f > 1f ? 1f : f;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Min(params float[] values) => values.Min();
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time {
		/// <summary>Seconds of one frame: the host runs 60 frames to a second.</summary>
		public const float frameStep = 1f / 60f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum RuntimePlatform { Android, IPhonePlayer, tvOS }
	public enum SystemLanguage { English, Spanish }

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string version = "1.0";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".whale-game");
		public static void OpenURL(string url) => Engine.Log("[device] open " + url);
		public static void Quit() => Engine.Log("[device] quit");
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug {
		public static void Log(object message) => Engine.Log("[log] " + message);
	}

	public static class PlayerPrefs {
		internal static string loadedFrom;
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, object> Values {
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values.Clear();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							string[] p = line.Split('\t');
							values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
						}
					}
				}
				return values;
			}
		}

		static T Get<T>(string key, T unset) => Values.TryGetValue(key, out object v) && v is T t ? t : unset;

		static void Set(string key, object value) {
			Values[key] = value;
			Save();
		}

		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t"
				+ (v.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : v.Value)));
		}

		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, string.Empty);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}
}
