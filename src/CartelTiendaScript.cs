using UnityEngine;

public class CartelTiendaScript : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	public Sprite[] sprites;

	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// poster must be a valid index into sprites.
	/// </summary>
	public void SetPoster(int poster){
		spriteRenderer.sprite = sprites[poster];
	}

}
