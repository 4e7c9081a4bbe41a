using UnityEngine;

/// <summary>
/// Enemy whale that scrolls left while playing; each time it passes x = -20 it counts a point
/// (not in the tutorial) and comes back at margin on the right.
/// </summary>
public class BallenaEnemigoScript : MonoBehaviour {

	public GameControllerScript gameController;
	public Transform tutorial1;
	public Transform tutorial2;

	public Vector3 speed;
	public bool tutorial;

	float margin;

	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		speed = new Vector3 (-8f, 0, 0);
		margin = CameraUtil.CameraWidth () * 1.5f;
		tutorial1.gameObject.SetActive(false);
		tutorial2.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

		if(gameController.GetGameState() != GameState.PLAY){
			return;
		}

		if(transform.position.x < -20f){
			if(!tutorial){
				gameController.IncrementScore();
			}
			transform.position = new Vector3(margin, transform.position.y, transform.position.z);
		}

		transform.position = transform.position + (speed * Time.deltaTime);
	}

	public void ActivateTutorial1(bool activate){
		tutorial1.gameObject.SetActive(activate);
	}

	public void ActivateTutorial2(bool activate){
		tutorial2.gameObject.SetActive(activate);
	}

}
