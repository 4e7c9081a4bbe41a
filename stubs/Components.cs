// Stand-in for Unity's built-in components, each with plain state: Transform (positions follow the
// parent), RectTransform, Camera, renderers, audio (a played source prints a line unless the
// volume is 0), 2D colliders and rigidbodies (no physics), Animator with placeholder animation
// data (each trigger set prints a line), and Texture2D (its PNG encoded by the BigGustave package).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine {

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition {
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Color backgroundColor;
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isActiveAndEnabled);
		public float aspect => Screen.width / (float)Screen.height;
	}

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Behaviour {
		public Color color = new Color(1f, 1f, 1f);
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Texture2D : Object {
		readonly int width, height;
		readonly Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>No renderer: the screen shows the main camera's background colour. Outside the end of a frame nothing is read.</summary>
		public void ReadPixels(Rect source, int destX, int destY) {
			if (!Engine.drawn) { Engine.Log("[error] ReadPixels outside the end of a frame"); return; }
			Color screen = Camera.main != null ? Camera.main.backgroundColor : Color.clear;
			for (int y = 0; y < (int)source.height && y + destY < height; y++)
				for (int x = 0; x < (int)source.width && x + destX < width; x++)
					pixels[(y + destY) * width + x + destX] = screen;
		}

		public void Apply() { }

		public byte[] EncodeToPNG() {
			PngBuilder png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					Color c = pixels[y * width + x];
					png.SetPixel(new Pixel((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255), false), x, height - 1 - y);
				}
			using (MemoryStream stream = new MemoryStream()) {
				png.Save(stream);
				return stream.ToArray();
			}
		}
	}

	public class AudioSource : Behaviour {
		public float pitch = 1f;
		public bool loop;
		bool playing;
		float startedAt;

		public bool isPlaying => playing && (loop || Time.time - startedAt < 1f);

		public void Play() {
			playing = true;
			startedAt = Time.time;
			if (AudioListener.volume > 0f) Engine.Log("[sound] " + name + (loop ? " (loop)" : ""));
		}

		public void Stop() => playing = false;
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}

	public class Rigidbody2D : Component {
		public float gravityScale;
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	/// <summary>Placeholder animation data: the default state, and per trigger the state it enters and for how long.</summary>
	public class RuntimeAnimatorController : Object {
		public string defaultState;
		public readonly Dictionary<string, (string state, float seconds)> triggers = new Dictionary<string, (string, float)>();
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour {
		RuntimeAnimatorController controller;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;
		float left;

		public RuntimeAnimatorController runtimeAnimatorController {
			get => controller;
			set { controller = value; state = value?.defaultState; left = 0f; }
		}

		internal override Component CloneFor(GameObject owner) {
			Animator a = (Animator)base.CloneFor(owner);
			a.parameters = new Dictionary<string, object>(parameters);
			return a;
		}

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;

		public void SetTrigger(string name) {
			Engine.Log("[animation] " + gameObject.name + " " + name);
			parameters[name] = true;
			if (controller != null && controller.triggers.TryGetValue(name, out var next)) {
				state = next.state;
				left = next.seconds;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

		internal void Advance(float seconds) {
			if (left > 0f && (left -= seconds) <= 0f) state = controller.defaultState;
		}
	}
}
