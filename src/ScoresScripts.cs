/*
 * Shows a new-record banner with a sound when the current score first goes past the stored best.
 * The best is read once at start and is not updated here.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ScoresScripts : MonoBehaviour
{
	private LanguageManager languageManager;
	
	public Text player;
	public AudioSource newRecordSound;
	
	private int maxScore;
	
	// Use this for initialization
	void Start () {
		maxScore = CustomPlayerPrefs.GetInt(Constants.MAX_SCORE);		
		languageManager = LanguageManager.Instance;
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetScore(int currentScore) {
		// A stored best of 0 means no record exists yet, so the first run never shows the banner.
		if (maxScore == 0 || currentScore < maxScore) {
			return;
		}

		// Fires only at exactly best + 1. For example, with a best of 10 it fires at 11 but not at
		// 12, so it plays once per run as long as the score rises one point at a time.
		if (currentScore == (maxScore + 1)) {
			player.text = languageManager.GetTextValue("newrecord") + (currentScore) + "!";
			GetComponent<Animator>().SetTrigger("show");
			newRecordSound.Play();
		}
	}
	
}
