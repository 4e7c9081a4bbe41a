/*
 * Moves a coin left at a fixed speed during play and recycles it to the right once it passes x =
 * -20. Each respawn has a 1 in 3 chance of being visible and collectible, in one of three lanes.
 * ShowAlways switches to a faster, always-visible middle-lane mode, and touching the whale adds
 * money through the GameControllerScript.
 */
using UnityEngine;

public class MonedaScript : MonoBehaviour {

	public GameControllerScript gameController;
	public SpriteRenderer sprite;
	public CircleCollider2D circleCollider;

	public Vector3 speed;

	public AudioSource sound;

	float margin;
	bool showAlways;
	bool tutorial;
	
	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		speed = new Vector3 (-8f, 0, 0);
		margin = CameraUtil.CameraWidth () * 1.5f;
		// Range(0, 3) yields 0 to 2, so a coin is visible one time in three.
		int appear = UnityEngine.Random.Range(0, 3);
		if(appear == 0){
			sprite.enabled = true;
			circleCollider.enabled = true;
		}else{
			sprite.enabled = false;
			circleCollider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// The tutorial flag freezes the coin completely, including its movement.
		if(gameController.GetGameState() != GameState.PLAY || tutorial){
			return;
		}

		if(transform.position.x < -20f){

			int appear = UnityEngine.Random.Range(0, 3);
			// In always-show mode every respawn is visible and uses the middle lane.
			if(showAlways){
				sprite.enabled = true;
				circleCollider.enabled = true;
				transform.position = new Vector3(margin, Constants.MONEY_MIDDLE_POS, transform.position.z);
			}else{
				if(appear == 0){
					sprite.enabled = true;
					circleCollider.enabled = true;
				}else{
					sprite.enabled = false;
					circleCollider.enabled = false;
				}
				
				//Position
				int position = UnityEngine.Random.Range(0, 3);
				switch (position) {
					case 0:
						transform.position = new Vector3(margin, Constants.MONEY_BOTTOM_POS, transform.position.z);
						break;
					case 1:
						transform.position = new Vector3(margin, Constants.MONEY_MIDDLE_POS, transform.position.z);
						break;
					case 2:
						transform.position = new Vector3(margin, Constants.MONEY_TOP_POS, transform.position.z);
						break;
					default:
						transform.position = new Vector3(margin, Constants.MONEY_MIDDLE_POS, transform.position.z);
						break;
				}
			}
			
		}

		// At the default speed of -8 the coin moves 8 units per second, independent of frame rate.
		transform.position = transform.position + (speed * Time.deltaTime);
		
	}

	void OnCollisionEnter2D(Collision2D collision){
		// A hidden coin cannot be collected again; unlike the bonus pickup, no acceleration state
		// is required.
		if(gameController.GetGameState() == GameState.LOSE || !transform.GetComponent<SpriteRenderer>().enabled){
			return;
		}
		if(collision.gameObject.name.Equals("Ballena") || collision.gameObject.name.Equals("Burbuja")){
			circleCollider.enabled = false;
			sprite.enabled = false;
			gameController.IncrementMoney();
			sound.Play();
		}
	}

	/// <summary>
	/// With a camera width of 20, the respawn x drops from 30 to 2, so coins reappear almost on
	/// screen and move at 15 units per second.
	/// </summary>
	public void ShowAlways(bool show){
		if(show){
			speed = new Vector3 (-15f, 0, 0);
			margin = CameraUtil.CameraWidth () / 10;
		}else{
			speed = new Vector3 (-8f, 0, 0);
			margin = CameraUtil.CameraWidth () * 1.5f;
		}
		
		showAlways = show;

	}

	public void ActivateTutorial(bool activate){
		tutorial = activate;
	}

}
