/*
 * Shows the poster matching the stored selected whale id, mapping ids below 20 directly and a few
 * higher ids onto later sprites.
 */
using UnityEngine;

public class CartelScript : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	public Sprite[] sprites;

	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		int whaleSelected = CustomPlayerPrefs.GetInt("WHALE_SELECTED");
		if(whaleSelected < 20){
			spriteRenderer.sprite = sprites[whaleSelected];
		}else{
			// Ids 21 to 23 map to sprites 10 to 12, for example 22 shows sprites[11]; other ids of
			// 20 or more keep the current sprite.
			switch (whaleSelected) {
				case 21:
					spriteRenderer.sprite = sprites[10];
					break;
				case 22:
					spriteRenderer.sprite = sprites[11];
					break;
				case 23:
					spriteRenderer.sprite = sprites[12];
					break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
