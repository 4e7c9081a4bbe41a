/*
 * Controls the player whale. It picks the whale's sprite and animator from saved prefs, turns
 * touch swipes into speed-up, jump and dive triggers, reacts to collisions with waves, the enemy
 * whale and tutorial markers, and applies or removes bonus effects. Update moves the game from
 * INIT to PLAY and then reads touches only while the animator is in the "Ballena_Sprite_" state
 * and tutorialKey is true. The tutorial is a step machine: each marker collision freezes time and
 * enables input, the matching swipe advances tutorialStep and schedules ActivateTutorial, and the
 * last step clears the pref and reloads the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class BallenaScript : MonoBehaviour {
	private LanguageManager languageManager;
	public GameControllerScript gameController;
	public Transform splash;
	public Transform bubble;
	public Transform sea;
	public Sprite[] sprites;
	public RuntimeAnimatorController[]  controllers;

	private BoxCollider2D seaCollider;
	private Animator animator;
	private Transform newSplash;
	public BonusScript bonusScript;
	public Transform ballenaEnemigo;
	public MonedaScript monedaScript;

	/// <summary>
	/// Set by the SHIELD bonus and cleared by ActivateWhaleCollider one second after the shield is
	/// removed; while true, hitting BallenaEnemigo uses up the shield instead of losing.
	/// </summary>
	public bool activeShield;

	public Text tutorialText;
	public Image tutorialHand;
	/// <summary>
	/// Input gate: Update returns before reading touches while this is false. It is true outside
	/// the tutorial; during the tutorial it is true only from a marker collision until the matching
	/// swipe.
	/// </summary>
	private bool tutorialKey;
	private bool tutorial;
	/// <summary>
	/// Runs 0 to 6: steps 0-2 wait for a marker collision and a swipe, and steps 3-6 advance on
	/// their own through Invoke.
	/// </summary>
	private int tutorialStep;

	private Vector3 fp; //First finger position
	private Vector3 lp; //Last finger position
	/// <summary>
	/// Minimum screen displacement on either axis for a lifted touch to count as a swipe.
	/// </summary>
	public float dragDistance;
	//Sounds
	public AudioSource jumpSound;
	public AudioSource diveSound;
	public AudioSource speedUpSound;
	public AudioSource hitSound;
	public AudioSource initSound;
	private bool firstTime;

	private Vector3 fpA;	//First finger position
	private Vector3 lpA;	//Last finger position
	private float dragDistanceA;

	void Awake() {
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		languageManager = LanguageManager.Instance;
		//Init Tutorial
		tutorial = CustomPlayerPrefs.GetInt("TUTORIAL") == 1 ? true : false;
		if (tutorial)
		{
			tutorialStep = 0;
			tutorialKey = false;
			bonusScript.tutorial = true;
			ballenaEnemigo.GetComponent<BallenaEnemigoScript>().tutorial = true;
			monedaScript.ActivateTutorial(true);
			tutorialHand.gameObject.SetActive(false);
		}
		else	
		{
			tutorialKey = true;
		}
		//Init Splash
		splash.gameObject.SetActive(false);
		//Get Animator
		animator = transform.GetComponent<Animator>();		
		//Init sprites & animations
		int whaleSel = CustomPlayerPrefs.GetInt("WHALE_SELECTED");
        // Values below 20 index the arrays directly, and 21, 22 and 23 map to slots 10, 11 and 12;
        // for example 22 picks index 11. A value of 20 or above 23 leaves the renderer's current
        // sprite and controller unchanged.
        if (whaleSel < 20)
        {
            transform.GetComponent<SpriteRenderer>().sprite = sprites[whaleSel];
            animator.runtimeAnimatorController = controllers[whaleSel];
        }
        else
        {
            switch (whaleSel)
            {
                case 21:
                    transform.GetComponent<SpriteRenderer>().sprite = sprites[10];
                    animator.runtimeAnimatorController = controllers[10];
                    break;
                case 22:
                    transform.GetComponent<SpriteRenderer>().sprite = sprites[11];
                    animator.runtimeAnimatorController = controllers[11];
                    break;
                case 23:
                    transform.GetComponent<SpriteRenderer>().sprite = sprites[12];
                    animator.runtimeAnimatorController = controllers[12];
                    break;
                default:
                    break;
            }
        }
		//Init Sea Collider
		seaCollider = sea.GetComponent<BoxCollider2D>();
		// The sea collider stays off until play has started and the start animation has left the
		// animator.
		seaCollider.enabled = false;
		//Sound
		firstTime = true;	
	}
	
	// Update is called once per frame
	void Update () {
		//Game controller check
        if (gameController.GetGameState() == GameState.INIT) {
			//Change state
			gameController.SetGameState(GameState.PLAY);
			//Deactivate sea collision
			seaCollider.enabled = false;
			//Play start animation
			animator.enabled = true;
			// INIT lasts one frame because the state switches to PLAY at once; with zero gravity
			// the whale moves only through its animations.
			animator.SetTrigger("iniciar");
			//Set gravity
			GetComponent<Rigidbody2D>().gravityScale = 0.0f;
			//Tutorial Activation
			if (tutorial) {
				// The first prompt appears 1.6 seconds later, after the start animation.
				Invoke("ActivateTutorial", 1.6f);
			}
		}
		else if(gameController.GetGameState() == GameState.PLAY) {	//Play controller check
			// While another animation is playing, only the sea collider is managed and touches are
			// not read.
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Ballena_Sprite_")) { //Animation check
				//Init sea activation
				if(newSplash != null) {	//Check splash animation
					// The sea stays non-colliding for as long as a splash exists, which is 0.4
					// seconds until DestroySplash clears it.
					seaCollider.enabled = false;
				}
				else {
					seaCollider.enabled = true;
				}
			}
			else {
				//Play sound first time only
				if(firstTime)
				{
					initSound.Play();
					firstTime = false;
				}
				//Check key tutorial
				if(tutorialKey == false) {
					return;
				}
				//General screen swipe checker
				foreach (Touch gTouch in Input.touches) {
					switch (gTouch.phase) 						// Determine what kind of gesture to interpret
					{
						//On press, store press position
						case TouchPhase.Began:
						{
							fp = gTouch.position;
							lp = gTouch.position;
							break;
						}
						//Process pressed
						case TouchPhase.Moved:
						{
							lp = gTouch.position;
							break;
						}
						//Process lifted -> Swipe action
						case TouchPhase.Ended:
						{
							// Example: with dragDistance 50, fp (100,100) and lp (180,130), dx 80
							// exceeds 50 and beats dy 30, and lp.x is greater than fp.x, so
							// SpeedUp runs. A left swipe does nothing, and a tie between |dx| and
							// |dy| falls to the vertical branch.
							if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance) {
								//It's a drag
								//Check if the drag is horizontal or vertical
								if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) {
									if ((lp.x > fp.x)) {
										SpeedUp();
									}
								}
								else {
									if ((lp.y > fp.y)) {
										Jump();
									}
									else {
										Dive();
									}
								}
							}
							break;
						}
					}
				}				
			}
		}
		
	}

	/// <summary>
	/// During the tutorial, a jump plays its animation only at step 0; at any other step only the
	/// sound plays.
	/// </summary>
	void Jump() {
		jumpSound.Play();
		if(tutorial) {
			if(tutorialStep == 0) {
				// Undoes the freeze set by the Tutorial1 collision. Invoke counts scaled time, so
				// restoring the time scale first lets the scheduled call fire.
				Time.timeScale = 1.0f;
				tutorialStep = 1;
				tutorialKey = false;
	        	// The integer Range yields 0 to 4, so "saltar2" is chosen one time in five.
	        	int rndAni = Random.Range(0,5);
				animator.SetTrigger(rndAni==4 ? "saltar2" : "saltar");
				Invoke("ActivateTutorial", 0.5f);
				tutorialText.text = languageManager.GetTextValue("good");
				tutorialHand.gameObject.SetActive(false);
			}
		}
		else {
			int rndAni = Random.Range(0,5);
			animator.SetTrigger(rndAni==4 ? "saltar2" : "saltar");
		}
	}

	void Dive() {
		diveSound.Play();
		// Acts only at step 1, after the jump step; this mirrors Jump with the dive triggers.
		if(tutorial) {
			if(tutorialStep == 1) {
				Time.timeScale = 1.0f;
				tutorialStep = 2;
				tutorialKey = false;
	        	int rndAni = Random.Range(0,5);
				animator.SetTrigger(rndAni==4 ? "bucear2" : "bucear");
				Invoke("ActivateTutorial", 0.5f);
				tutorialText.text = languageManager.GetTextValue("amazing");
				tutorialHand.gameObject.SetActive(false);
			}
		}
		else {
			int rndAni = Random.Range(0,5);
			animator.SetTrigger(rndAni==4 ? "bucear2" : "bucear");
		}
	}

	void SpeedUp() {
		speedUpSound.Play();
		// Acts only at step 2; the step 3 it sets is handled by ActivateTutorial one second later.
		if(tutorial) {
			if(tutorialStep == 2) {
				Time.timeScale = 1.0f;
				tutorialStep = 3;
				tutorialKey = false;
				animator.SetTrigger("acelerar");
				tutorialText.text = languageManager.GetTextValue("awesome");
				Invoke("ActivateTutorial", 1.0f);
				tutorialHand.gameObject.SetActive(false);
			}
		}
		else {
			animator.SetTrigger("acelerar");
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		// Once the game is lost or in NONE, collisions have no effect.
		if(gameController.GetGameState() == GameState.LOSE || gameController.GetGameState() == GameState.NONE) {
			return;
		}
		//Activate Splash
		if(collision.gameObject.name.Equals("Olas")) {
			// The splash is cloned from the inactive template and parented to the whale so it
			// follows it, then removed after 0.4 seconds.
			newSplash = Instantiate(splash,splash.position, splash.rotation);
			newSplash.localScale = new Vector3(0.75f,0.75f,1.0f);
			newSplash.gameObject.SetActive(true);
			newSplash.GetComponent<Animator>().SetBool("stop", true);
			newSplash.parent = transform;
			Invoke("DestroySplash", 0.4f);
		}
		//Check colission
		if(tutorial && tutorialStep < 3) {
			//Tutorial
			if(collision.gameObject.name.Equals("Tutorial1")) {			//JUMP
				tutorialText.text = languageManager.GetTextValue("swipeup");
				// Update still runs at time scale 0, so the player can swipe while physics and
				// animations are frozen.
				Time.timeScale = 0.0f;
				tutorialKey = true;
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial1(false);
				tutorialHand.gameObject.SetActive(true);
			}
			else if(collision.gameObject.name.Equals("Tutorial2")) {	//DIVE
				tutorialText.text = languageManager.GetTextValue("swipedown");
				Time.timeScale = 0.0f;
				tutorialKey = true;
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial2(false);
				tutorialHand.gameObject.SetActive(true);
				// The hand's animator integer selects which gesture it demonstrates.
				tutorialHand.GetComponent<Animator>().SetInteger("step", 2);
			}
			else if(collision.gameObject.name.Equals("Tutorial3")) {	//SPEED UP
				tutorialText.text = languageManager.GetTextValue("tapspeed");
				Time.timeScale = 0.0f;
				tutorialKey = true;
				tutorialHand.gameObject.SetActive(true);
				tutorialHand.GetComponent<Animator>().SetInteger("step", 3);
			}
		}
		else {
			if(activeShield && collision.gameObject.name.Equals("BallenaEnemigo")) {	//BALLENA ENEMIGO WITH SHIELD ACTIVE
				DesactivateBonus(BonusType.SHIELD);
			}
			else if(collision.gameObject.name.Equals("BallenaEnemigo")) {	//BALLENA ENEMIGO WITHOUT SHIELD
				hitSound.Play();
				// On a loss, disabling the animator and restoring gravity lets the whale fall
				// under physics.
				gameController.SetGameState(GameState.LOSE);
				seaCollider.enabled = false;
				animator.enabled = false;
				GetComponent<Rigidbody2D>().gravityScale = 1.0f;
			}	
		}
	}

	/// <summary>
	/// Clearing newSplash lets Update re-enable the sea collider on the next PLAY frame.
	/// </summary>
	void DestroySplash() {
		if(newSplash != null) {
			Destroy(newSplash.gameObject);
			newSplash = null;
		}
	}

	public void ActivateBonus(BonusType bonus) {
		switch(bonus) {
			case BonusType.SHIELD:								//SHIELD
				// While shielded, the whale's own collider is off and the bubble is shown.
				transform.GetComponent<Collider2D>().enabled = false;
				bubble.gameObject.SetActive(true);
				activeShield = true;
				break;
			case BonusType.INVISIBLE:							//INVISIBILITY
				// Alpha 0.2 is applied to the whale and to direct children that have a
				// SpriteRenderer; grandchildren are not reached.
				Color transp = new Color(1.0f,1.0f,1.0f,0.2f);
				// With the enemy collider off, the whale and the enemy cannot collide.
				ballenaEnemigo.GetComponent<Collider2D>().enabled = false;
				transform.GetComponent<SpriteRenderer>().color = transp;
				for(int i = 0; i < transform.childCount; i++) {
					Transform child = transform.GetChild(i);
					if(child.GetComponent<SpriteRenderer>() != null) {
						child.GetComponent<SpriteRenderer>().color = transp;
					}
				}
				break;
			case BonusType.MONEY:								//MONEY
				monedaScript.ShowAlways(true);
				break;
			case BonusType.MULTIPLIER:							//MULTIPLIER
				gameController.SetDoubleScore(true);
				break;
			default:
				break;
		}
	}
	
	public void DesactivateBonus(BonusType bonus) {
		switch(bonus) {
			case BonusType.SHIELD:		//SHIELD
				hitSound.Play();
				bubble.GetComponent<Animator>().SetTrigger("remove");
				// The bubble's remove animation gets one second before the bubble is hidden and
				// the collider returns.
				Invoke("ActivateWhaleCollider", 1.0f);
				break;
			case BonusType.INVISIBLE:	//INVISIBILITY
				// Opaque white returns the sprites to their untinted colors.
				Color transp = new Color(1.0f,1.0f,1.0f,1.0f);
				transform.GetComponent<SpriteRenderer>().color = transp;
				for(int i = 0; i < transform.childCount; i++) {
					Transform child = transform.GetChild(i);
					if(child.GetComponent<SpriteRenderer>() != null) {
						child.GetComponent<SpriteRenderer>().color = transp;
					}
				}
				ballenaEnemigo.GetComponent<Collider2D>().enabled = true;
				break;
			case BonusType.MONEY:		//MONEY
				monedaScript.ShowAlways(false);
				break;
			case BonusType.MULTIPLIER:	//MULTIPLIER
				gameController.SetDoubleScore(false);
				break;
			default:
				break;
		}		
	}

	void ActivateWhaleCollider() {
		bubble.gameObject.SetActive(false);
		transform.GetComponent<Collider2D>().enabled = true;
		activeShield = false;
	}

	/// <summary>
	/// Steps 0-2 switch on the next tutorial marker: two on the enemy, then one through
	/// bonusScript. Steps 3-6 chain through Invoke: hide the marker, show the multiplier info for 5
	/// seconds, show the finish text for 1.5 seconds, then leave.
	/// </summary>
	void ActivateTutorial() {
		switch(tutorialStep) {
			case 0:		//Start
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial1(true);
				tutorialText.text = languageManager.GetTextValue("welcome");
				tutorialText.gameObject.SetActive(true);
				break;
			case 1:		//JUMP
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial2(true);
				break;
			case 2:		//DIVE
				bonusScript.ActivateTutorial3(true);
				break;
			case 3:		//SPEED UP
				bonusScript.ActivateTutorial3(false);
				tutorialStep = 4;
				Invoke("ActivateTutorial", 1.0f);
				break;
			case 4:		//FINISH
				tutorialKey = true;
				// Turning the tutorial flag off here makes later swipes and enemy hits behave
				// normally while the closing texts are shown.
				tutorial = false;
				float multiplier = CustomPlayerPrefs.GetFloat("MULTIPLIER");
				// The multiplier is formatted to one decimal, so 1.5 reads "1.5", followed by a
				// closing parenthesis.
				tutorialText.text = languageManager.GetTextValue("tutorialinfo") + multiplier.ToString("F1") + ")";
				tutorialStep = 5;
				Invoke("ActivateTutorial", 5.0f);
				break;
			case 5:
				tutorialText.text = languageManager.GetTextValue("tutorialfinish");
				tutorialStep = 6;
				Invoke("ActivateTutorial", 1.5f);
				break;
			case 6:
				tutorialText.gameObject.SetActive(false);
				bonusScript.tutorial = false;
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().tutorial = false;
				// Storing 0 makes the next Start skip the tutorial; the Game scene reload then
				// begins a normal run.
				CustomPlayerPrefs.SetInt("TUTORIAL", 0);
				SceneManager.LoadScene("Game");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Lets other scripts open or close the input gate that Update checks.
	/// </summary>
	public void EnableKeys(bool enable) {
		tutorialKey = enable;
	}
}
