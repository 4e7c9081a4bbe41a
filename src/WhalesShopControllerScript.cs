/*
 * Runs the whale shop screen. It shows stored money and level, and starts the game with either the
 * chosen whale or a random unlocked one. On a purchase it writes the reduced balance at once while
 * the on-screen total counts down one coin at a time. Back and Escape both return to the Game
 * scene after 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WhalesShopControllerScript : MonoBehaviour {

	public Button backButton;
	public Button startButton;
	public Button buyButton;
	public Text moneyText;
	public Text levelText;
	int money;
	int finalMoney;
	public ScrollRectSnap_CS panel;
	public SceneFade fade;
	public AudioSource sound;

	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		money = CustomPlayerPrefs.GetInt("MONEY");
		moneyText.text = money.ToString();
		int level = CustomPlayerPrefs.GetInt("LEVEL");
		// A stored level of 0 is shown as 1.
		level = level == 0 ? 1 : level;
		levelText.text = level.ToString();

		backButton.GetComponent<Button>().onClick.AddListener(() => {
				Invoke("Hide",0.1f);
		});

		startButton.GetComponent<Button>().onClick.AddListener(() => {
			StartButtonAction();
		});

		buyButton.GetComponent<Button>().onClick.AddListener(() => {
			BuyButtonAction();
		});
	}

	// Update is called once per frame
	void Update () {
		//Android back button is pressed
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Invoke("Hide",0.1f);
		}
	}

	void StartButtonAction(){
		int whaleSelected = panel.GetCurrentWhaleID();
		// An id of -1 means random: a random entry of the comma-separated unlocked list is parsed,
		// and a failed parse leaves the id at 0.
		if(whaleSelected == -1){
			CustomPlayerPrefs.SetInt("WHALE_RANDOM", 1);
			string whales = CustomPlayerPrefs.GetString("WHALES");
			string[] whalesUnlocked = whales.Split(',');
			int.TryParse(whalesUnlocked[UnityEngine.Random.Range(0, whalesUnlocked.Length)], out whaleSelected);
		}else{
			CustomPlayerPrefs.SetInt("WHALE_RANDOM", 0);
		}

		CustomPlayerPrefs.SetInt("WHALE_SELECTED", whaleSelected);
		SceneManager.LoadScene("Game");

	}

	void BuyButtonAction(){
		if(panel.BuyAvailable() && CustomPlayerPrefs.GetInt("MONEY") >= panel.GetCurrentPrice()){
			panel.SetSelected(true);
			fade.Restart(5f);
			// The new balance comes from storage, not the displayed money, so a second purchase
			// during a countdown starts from the already-reduced total.
			finalMoney = CustomPlayerPrefs.GetInt("MONEY") - panel.GetCurrentPrice();
			StartDecrementTotalMoney();
		}else{
			buyButton.gameObject.GetComponent<Animator>().SetTrigger("nomoney");
		}
	}

	void Hide(){
		SceneManager.LoadScene("Game");
	}

	void StartDecrementTotalMoney(){
		CustomPlayerPrefs.SetInt ("MONEY", finalMoney);
		// Cancelling first prevents two countdowns from ticking at once.
		CancelInvoke("DecrementTotalMoney");
		InvokeRepeating("DecrementTotalMoney", 0.2f, 0.01f);
		sound.pitch = 10f;
		sound.loop = true;
		sound.Play ();
	}

	/// <summary>
	/// With money at 500 and a price of 200, finalMoney is 300, and the display steps down 200
	/// times, 0.01 seconds apart, before the closing sound plays.
	/// </summary>
	void DecrementTotalMoney(){
		if(finalMoney < money){
			money--;
			moneyText.text = money.ToString();
		}else{
			CancelInvoke("DecrementTotalMoney");
			sound.Stop();
			sound.pitch = 1f;
			sound.loop = false;
			sound.Play ();
		}
	}
}
