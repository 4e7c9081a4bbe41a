/*
 * Scrolls two wave strips left at 8 units per second, but only in PLAY state. Each strip jumps
 * OLA_WIDTH past the other once it passes x = −20, so the two keep leapfrogging. An optional sign
 * moves with them until it passes −20 and is destroyed. At start, the logo is shown or hidden from
 * the tutorial flag.
 */
using UnityEngine;

public class OlasScript : MonoBehaviour
{
	/// <summary>
	/// The spacing kept between the two strips. Placing a strip at the other's x + 20.25 keeps them
	/// joined with no gap.
	/// </summary>
	private const float OLA_WIDTH = 20.25f;
	
	public GameControllerScript gameController;
	public Transform olas1;
	public Transform olas2;
	public Transform cartel;
	public Transform logo;
	
	public Vector3 speed;
		
	void Awake() {
		Application.targetFrameRate = 600;
	}
	
	// Use this for initialization
	void Start () {
		// The logo is touched only when the saved game mode is NEW_GAME_PLAY; otherwise it keeps
		// its scene state.
		if (CustomPlayerPrefs.GetString(Constants.NEW_GAME).Equals(Constants.NEW_GAME_PLAY)) {			
			if (CustomPlayerPrefs.GetInt(Constants.TUTORIAL) == 1) {
				logo.gameObject.SetActive(true);
			} else {
				logo.gameObject.SetActive(false);
			}
		}
		speed = new Vector3(-8f, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {		
		if (gameController.GetGameState() != GameState.PLAY) {
			return;
		}
		// The check runs before the move, so a strip can sit one frame's step past −20 before it
		// is moved.
		if (olas1.transform.position.x < -20f) {
			olas1.transform.position = new Vector3(olas2.transform.position.x + OLA_WIDTH, olas1.transform.position.y, olas1.transform.position.z);
		}
		if (olas2.transform.position.x < -20f) {
			olas2.transform.position = new Vector3(olas1.transform.position.x + OLA_WIDTH, olas2.transform.position.y, olas2.transform.position.z);
		}
		olas1.transform.position = olas1.transform.position + speed * Time.deltaTime;
		olas2.transform.position = olas2.transform.position + speed * Time.deltaTime;
		
		if (cartel != null) {
			if (cartel.transform.position.x < -20f) {
				// Destroy takes effect at the end of the frame, so the move below still runs once.
				// After that, Unity reports the destroyed object as null and this block stops.
				Destroy(cartel.gameObject);
			}
			cartel.transform.position = cartel.transform.position + speed * Time.deltaTime;
		}
	}
	
}
