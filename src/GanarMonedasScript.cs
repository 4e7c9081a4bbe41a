/*
 * Plays a coin shower: while running it spawns a falling coin every 0.05 seconds at a random x
 * across the screen, loops a high-pitched sound, and destroys coins once they fall below the
 * bottom edge.
 */
using UnityEngine;
using System.Collections;

public class GanarMonedasScript : MonoBehaviour {

	public Transform money;
	ArrayList moneyList;
	float screenWidth;
	float screenHeight;

	public AudioSource sound;

	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		moneyList = new ArrayList();
		screenWidth = CameraUtil.HalfCameraWidth();
		screenHeight = CameraUtil.HalfCameraHeight();
	}

	// Update is called once per frame
	void Update () {
		// Destroyed coins remain in the list and compare equal to null through Unity's overloaded
		// equality, which the null check relies on.
		foreach (Transform t in moneyList) {
			if(t != null){
				Vector3 position = t.position;
				if(position.y < -screenHeight){
					Destroy(t.gameObject);
				}
			}
		}
	}

	public void StartAnimation(){
		gameObject.SetActive(true);
		// Coins still falling from an earlier start stay tracked until they leave the screen.
		if (moneyList == null) {
			moneyList = new ArrayList();
		}
		InvokeRepeating("CreateMoney", 0f, 0.05f);
		sound.pitch = 5f;
		sound.loop = true;
		sound.Play ();
	}

	/// <summary>
	/// Stops spawning, then plays the sound once at normal pitch as a closing note.
	/// </summary>
	public void StopAnimation(){
		CancelInvoke("CreateMoney");
		sound.Stop();
		sound.pitch = 1f;
		sound.loop = false;
		sound.Play ();
	}

	void CreateMoney(){
		// The offset stays within plus or minus half the camera width of the template's x, at the
		// template's height.
		Transform newMoney = Instantiate(money, new Vector3(money.position.x + UnityEngine.Random.Range(-screenWidth, screenWidth), money.position.y, money.position.z), Quaternion.identity);
		newMoney.GetComponent<Rigidbody2D>().gravityScale = 1f;
		newMoney.parent = transform.parent;
		moneyList.Add(newMoney);
	}
	

}
