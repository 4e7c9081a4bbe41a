using UnityEngine;
using UnityEngine.UI;

public class SceneFade : MonoBehaviour {

	public Image screenFader;
	public float speed;
	
	private bool sceneStarting = true;		
		
	void Awake() {
		Application.targetFrameRate = 600;
		screenFader.rectTransform.sizeDelta = new Vector2 (1920f, 1080f);
	}
	
	void StartScene() {
		FadeToClear();
		if (screenFader.color.a <= 0.05f) {
			screenFader.color = Color.clear;
			screenFader.enabled = false;
			sceneStarting = false;
		}
	}
	
	void FadeToClear() {
		screenFader.color = Color.Lerp(screenFader.color, Color.clear, speed * Time.deltaTime);
	}
	
	// Update is called once per frame
	void Update () {
		if (sceneStarting) {
			StartScene();
		}
	}
	
	public void Restart(float speed) {
		this.speed = speed;
		// Fades again from opaque, also once the scene's own fade has left the fader clear.
		screenFader.color = new Color (screenFader.color.r, screenFader.color.g, screenFader.color.b, 1f);
		screenFader.enabled = true;
		sceneStarting = true;
	}
	
}
