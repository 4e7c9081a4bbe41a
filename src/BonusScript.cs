/*
 * Runs one collectible power-up. Whenever it sits past x = -20 it rolls what the pickup holds. The
 * whale can collect it only while accelerating, and timed bonuses then run a ten-second countdown.
 * The chosen bonus goes to the BallenaScript through ActivateBonus. It is withdrawn through
 * DesactivateBonus when FinishBonus runs out, or when play resumes after a loss. Update, the
 * collision handler and FinishBonus share bonus and activeBonus; while activeBonus is true no new
 * pickup is rolled or collected. The tutorial flag forces a shield, and players with a best score
 * under 20 get a scripted first appearance.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusScript : MonoBehaviour {


	public GameControllerScript gameController;
	public BallenaScript ballena;

	public Image bonusImage;
	public Text bonusTimeText;
	int bonusTime;
	public Transform bonusContainer;
	public SpriteRenderer bonusSprite;
	public Sprite bonus1;
	public Sprite bonus2;
	public Sprite bonus3;
	public Sprite bonus4;
	BonusType bonus;
	bool activeBonus;
	/// <summary>
	/// Non-null only between a loss and the return to play; it marks that the collider's enabled
	/// flag has been saved in lastStateEnabled.
	/// </summary>
	Collider2D lastState;
	bool lastStateEnabled;

	public Transform tutorialCollider3;
	public bool tutorial;
	bool hide;
	public AudioSource sound;
	public AudioSource endSound;
	public AudioSource bonusSound;
	public Text tutorialText;
	public Image tutorialHand;

	bool miniTutorial;
	bool right;

	void Awake(){
		// targetFrameRate is a global setting, so every script that sets it in Awake writes the
		// same value.
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		bonus = BonusType.NONE;
		bonusContainer.gameObject.SetActive(false);
		transform.GetComponent<Animator>().SetBool("animate", false);
		transform.GetComponent<SpriteRenderer>().enabled = false;
		bonusImage.gameObject.SetActive(false);
		tutorialCollider3.gameObject.SetActive(false);

		int maxScore = CustomPlayerPrefs.GetInt("MAX_SCORE");
		if(maxScore < 20){
			miniTutorial = true;
		}
	}

	// Update is called once per frame
	void Update () {
		// Outside play, or while hidden by ActivateTutorial3, the pickup is made inert on every
		// frame and the rest of Update is skipped.
		if(gameController.GetGameState() != GameState.PLAY || hide){
			if(gameController.GetGameState() == GameState.LOSE && lastState == null){
				lastState = transform.GetComponent<Collider2D>();
				lastStateEnabled = transform.GetComponent<Collider2D>().enabled;
			}
			transform.GetComponent<Collider2D>().enabled = false;
			transform.GetComponent<Animator>().SetBool("animate", false);
			bonusImage.gameObject.SetActive(false);
			if(miniTutorial && !tutorial){
				tutorialText.gameObject.SetActive(false);
			}
			sound.Stop ();
			return;
		}else if(gameController.GetGameState() == GameState.PLAY && lastState != null){
			if(bonus.Equals(BonusType.MULTIPLIER) || bonus.Equals(BonusType.MONEY)){
				CancelInvoke("FinishBonus");
				ballena.DesactivateBonus(bonus);	
				bonusImage.gameObject.SetActive(false);
				activeBonus = false;
			}
			transform.GetComponent<Collider2D>().enabled = lastStateEnabled;
			lastState = null;
		}

		// Past x = -20 the pickup is off-screen to the left and is re-rolled; this repeats on each
		// frame it stays there.
		if(transform.position.x < -20f){

			transform.GetComponent<Animator>().SetBool("animate", false);
		
			// A running timed bonus keeps the pickup hidden, so no second one appears until
			// FinishBonus clears activeBonus.
			if(activeBonus){
				transform.GetComponent<Collider2D>().enabled = false;
				transform.GetComponent<SpriteRenderer>().enabled = false;
				bonusContainer.gameObject.SetActive(false);
				return;
			}

			//Select new position
			int appear = UnityEngine.Random.Range(0, 5);
			if(tutorial){
				appear = 0;
			}
			// In the mini-tutorial nothing appears until the score reaches 5. Then one forced
			// appearance sets right, so this block is skipped afterwards, and ShowRightHand runs
			// one second later.
			if(miniTutorial && !right && !tutorial){
				if(gameController.GetScore() >= 5){
					right = true;
					Invoke("ShowRightHand", 1f);
					appear = 0;
				}else{
					appear = 1;
				}
			}
			if(appear == 0){
				transform.GetComponent<Collider2D>().enabled = true;
				bonusContainer.gameObject.SetActive(true);
				transform.GetComponent<SpriteRenderer>().enabled = true;
				
				int newBonus;
				if(tutorial){
					newBonus = 0;
				}else if(ballena.activeShield){
					newBonus = UnityEngine.Random.Range(1, 4);
				}else{
					newBonus = UnityEngine.Random.Range(0, 4);
				}

				switch (newBonus) {
					case 0:
						bonusSprite.sprite = bonus1;
						bonusImage.sprite = bonus1;
						bonus = BonusType.SHIELD;
						break;
					case 1:
						bonusSprite.sprite = bonus2;
						bonusImage.sprite = bonus2;
						bonus = BonusType.INVISIBLE;
						break;
					case 2:
						bonusSprite.sprite = bonus3;
						bonusImage.sprite = bonus3;
						bonus = BonusType.MONEY;
						break;
					case 3:
						bonusSprite.sprite = bonus4;
						bonusImage.sprite = bonus4;
						bonus = BonusType.MULTIPLIER;
						break;
					default:
						bonusSprite.sprite = bonus1;
						bonusImage.sprite = bonus1;
						bonus = BonusType.SHIELD;
						break;
				}
			}else{
				bonus = BonusType.NONE;
				transform.GetComponent<Collider2D>().enabled = false;
				transform.GetComponent<SpriteRenderer>().enabled = false;
				bonusContainer.gameObject.SetActive(false);
			}
		}
	}

	void ShowRightHand(){
		tutorialText.text = string.Empty;
		tutorialText.gameObject.SetActive(true);
		tutorialHand.GetComponent<Animator>().SetInteger("step", 3);
		Invoke("HideHand", 2.5f);
	}

	void HideHand(){
		tutorialText.gameObject.SetActive(false);
	}

	void OnCollisionEnter2D(Collision2D collision){
		// Ignored after a loss, while the pickup is hidden, while a timed bonus runs, or for a
		// shield the whale already has.
		if(gameController.GetGameState() == GameState.LOSE || !transform.GetComponent<SpriteRenderer>().enabled || activeBonus || (ballena.activeShield && bonus.Equals(BonusType.SHIELD))){
			return;
		}
		if(collision.gameObject.name.Equals("Ballena") || collision.gameObject.name.Equals("Burbuja")){
			// A hit collects the bonus only while layer 0 of the colliding object's animator is in
			// the accelerate state.
			if(collision.transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BallenaAcelerarAnimator")){
				bonusSound.Play();
				transform.GetComponent<Collider2D>().enabled = false;
				bonusContainer.gameObject.SetActive(false);
				transform.GetComponent<Animator>().SetBool("animate", true);
				// The shield gets no timer and leaves activeBonus false; the other kinds start
				// ticking one second after pickup.
				if(!bonus.Equals(BonusType.SHIELD)){
					bonusTime = 10;
					bonusTimeText.text = bonusTime + "s";
					bonusImage.gameObject.SetActive(true);
					activeBonus = true;
					InvokeRepeating("FinishBonus", 1f, 1f);
				}
				ballena.ActivateBonus(bonus);
			}
		}
	}

	/// <summary>
	/// Runs once per second. Ten calls take bonusTime from 10 to 0 and the eleventh ends the bonus,
	/// so a bonus lasts about eleven seconds. The countdown keeps running outside play, with its
	/// sounds muted there.
	/// </summary>
	void FinishBonus(){
		if(bonusTime > 0){
			if(gameController.GetGameState() == GameState.PLAY){
				sound.Play();
			}
			bonusTime--;
			bonusTimeText.text = bonusTime + "s";
		}else{
			CancelInvoke("FinishBonus");
			ballena.DesactivateBonus(bonus);
			bonusImage.gameObject.SetActive(false);
			bonus = BonusType.NONE;
			activeBonus = false;
			if(gameController.GetGameState() == GameState.PLAY){
				endSound.Play ();
			}
		}
	}

	/// <summary>
	/// Deactivating sets hide, which keeps the pickup inert in Update until this is called with
	/// true again.
	/// </summary>
	public void ActivateTutorial3(bool activate){
		tutorialCollider3.gameObject.SetActive(activate);
		transform.GetComponent<SpriteRenderer>().enabled = activate;
		hide = !activate;
	}

}
