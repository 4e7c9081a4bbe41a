/*
 * Scrolls a mountain sprite leftward during play. Once it passes one screen width left of zero, it
 * jumps to three screen widths right with a newly chosen sprite, giving an endless backdrop. The
 * level picks which of four sprite sets is used.
 */
using UnityEngine;

public class MontanaScript : MonoBehaviour {
	
	public GameControllerScript gameController;
	public Sprite[] mountains1;
	public Sprite[] mountains2;
	public Sprite[] mountains3;
	public Sprite[] mountains4;
	public Vector3 speed;
	public Color color;
	public int level; 
	float screenWidth;
	
	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		screenWidth = CameraUtil.CameraWidth();
		gameObject.GetComponent<SpriteRenderer>().color = color;
		gameObject.GetComponent<SpriteRenderer>().sprite = GetMontana();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameController.GetGameState() != GameState.PLAY){
			return;
		}
		transform.position = transform.position + (speed * Time.deltaTime);
		// The jump spans four screen widths, so the copies spread across that span keep the loop
		// seamless.
		if(transform.position.x < -screenWidth){
			gameObject.GetComponent<SpriteRenderer>().sprite = GetMontana();
			transform.position = new Vector3(screenWidth * 3, transform.position.y, transform.position.z);
		}
	}

	public Sprite GetMontana(){
		// Indexes 0 to 7, so each sprite array needs at least eight entries.
		int mountain = UnityEngine.Random.Range(0, 8);
		// Levels other than 1 to 4 fall back to the first set.
		switch (level) {
			case 1:
				return mountains1[mountain];
			case 2:
				return mountains2[mountain];
			case 3:
				return mountains3[mountain];
			case 4:
				return mountains4[mountain];
			default:
				return mountains1[mountain];
		}
	}

	public void SetLevel(int level){
		this.level = level;
		gameObject.GetComponent<SpriteRenderer>().sprite = GetMontana();
	}
}
