/*
 * Pauses and resumes play from one button. Pausing sets Time.timeScale to 0, blocks the whale's
 * keys, and swaps the score display for the home button. Resuming, or calling ContinueGame, runs a
 * 3‑2‑1 countdown through InvokeRepeating while time runs slowly, then restores full speed and
 * input. restartCount carries the countdown between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class PauseScript : MonoBehaviour
{
	private LanguageManager languageManager;
	
	public BallenaScript ballena;
	public Button pauseButton;
	public Sprite pause;
	public Sprite play;
	public Text pauseText;
	public GameObject home;
	public GameObject maxScore;
	public AudioSource sound;
	
	private bool gamePaused;
	private int restartCount;

	void Awake() {
		Application.targetFrameRate = 600;
	}
	
	// Use this for initialization
	void Start () {
		languageManager = LanguageManager.Instance;
		gamePaused = false;
		restartCount = 3;
		
		// The listener reads gamePaused on each press, so one button both pauses and resumes.
		pauseButton.onClick.AddListener(() => { PressPauseButton(); });
	}
	
	// Update is called once per frame
	void Update () {
	}	
	
	/// <summary>
	/// Starts a fresh countdown without changing gamePaused or the button sprite.
	/// </summary>
	public void ContinueGame() {
		restartCount = 3;
		pauseText.gameObject.SetActive(true);
		pauseText.text = languageManager.GetTextValue("pause");
		// The countdown needs scaled time to be above 0, because InvokeRepeating is timed in
		// scaled time and would never fire while time is stopped.
		Time.timeScale = 0.1f;
		pauseText.GetComponent<Animator>().enabled = true;
		InvokeRepeating("RestartGame", 0f, 0.15f);
	}
	
	private void PressPauseButton() {
		if (gamePaused) {			
			pauseButton.GetComponent<Image>().sprite = pause;
			gamePaused = false;	
			Time.timeScale = 0.1f;
			pauseText.GetComponent<Animator>().enabled = true;
			InvokeRepeating("RestartGame", 0f, 0.15f);
		} else {			
			ballena.EnableKeys(false);
			pauseText.gameObject.SetActive(true);
			pauseText.text = languageManager.GetTextValue("pause");
			pauseButton.GetComponent<Image>().sprite = play;
			gamePaused = true;
			maxScore.SetActive(false);
			home.SetActive(true);
			// The button still receives clicks while time is stopped, so pressing it again starts
			// the countdown.
			Time.timeScale = 0;
		}
	}
	
	private void RestartGame() {
		// With a count of 3, the calls show 3, 2 and 1 while the time scale steps from 0.1 to 0.2
		// to 0.3. The fourth call cancels the repeat and returns to full speed.
		if (restartCount == 0) {
			CancelInvoke("RestartGame");
			Time.timeScale = 1;
			// Hide resets the count, re-enables input and hides both the button and the text. Show
			// then brings the button back, so this order leaves only the button visible.
			Hide();
			Show();
			home.SetActive(false);
			maxScore.SetActive(true);
		} else {
			sound.Play();
			// The count is shown before it is decremented, so the text reads 3, 2, 1.
			pauseText.text = "" + restartCount;
			restartCount--;
			if (restartCount == 2) {
				Time.timeScale = 0.2f;
			} else {
				Time.timeScale = 0.3f;
			}
		}
	}
	
	public void Show() {
		this.pauseButton.gameObject.SetActive(true);
		this.pauseText.gameObject.SetActive(false);
	}
	
	public void Hide() {
		// Fetched again because Hide can run before Start has set the field.
		languageManager = LanguageManager.Instance;
		ballena.EnableKeys(true);
		restartCount = 3;
		pauseText.GetComponent<Animator>().enabled = false;
		pauseButton.gameObject.SetActive(false);
		pauseText.gameObject.SetActive(false);
		pauseText.text = languageManager.GetTextValue("pause");
	}

}
