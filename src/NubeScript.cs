/*
 * Moves one cloud sprite left each frame, faster while the game is in PLAY state. Once the cloud
 * is more than one screen width left of the origin, it jumps to the right edge and takes a new
 * random sprite and speed factor. SetLevel swaps the sprite set used.
 */
using UnityEngine;

public class NubeScript : MonoBehaviour
{
	public GameControllerScript gameController;
	public Sprite[] clouds1;
	public Sprite[] clouds2;
	public Sprite[] clouds3;
	public Sprite[] clouds4;
	public int level;

	private Vector3 speed;
	private float screenWidth;
	private float speedVariation;
		
	void Awake() {
		// Update scales movement by Time.deltaTime, so the distance travelled per second does not
		// depend on this frame rate.
		Application.targetFrameRate = 600;
	}
	
	// Use this for initialization
	void Start () {
		screenWidth = CameraUtil.CameraWidth();
		GetRandomCloud();
	}
	
	// Update is called once per frame
	void Update () {
		if (gameController != null && gameController.GetGameState() == GameState.PLAY) {
			speed = new Vector3(-2.5f, 0, 0);
		} else {
			speed = new Vector3(-0.5f, 0, 0);
		}

		transform.position = transform.position + speed * Time.deltaTime * speedVariation;		
		// The threshold is a full screen width left of the origin, which is well past the visible
		// left edge, so the jump happens off screen.
		if (transform.position.x < -screenWidth) {
			GetRandomCloud();
			transform.position = new Vector3(screenWidth, transform.position.y, transform.position.z);
		}
	}
	
	public void GetRandomCloud() {
		// A factor between 1 and 1.5. For example, 1.2 during play moves the cloud 2.5 × 1.2 = 3
		// units per second.
		speedVariation = Random.Range(1f, 1.5f);
		// The integer Range excludes its upper bound, giving 0 to 5, so each clouds array needs at
		// least six sprites.
		int random = Random.Range(0, 6);
		Sprite sprite;
		switch(level) {
			case 1:
				sprite = clouds1[random];
				break;
			case 2:
				sprite = clouds2[random];
				break;
			case 3:
				sprite = clouds3[random];
				break;
			case 4:
				sprite = clouds4[random];
				break;
			// Any level outside 1 to 4 falls back to the first sprite set.
			default:
				sprite = clouds1[random];
				break;			
		}
		gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
	}
	
	public void SetLevel(int level) {
		this.level = level;
		GetRandomCloud();
	}
	
}
