/*
 * Runs the whale selection carousel. Each frame it finds the element nearest the center, eases the
 * panel toward it while not dragging, and on a change calls SetSelected to move the highlight, set
 * the poster and switch between the start and buy buttons. Start restores the opening slot from
 * saved preferences and dims whales not yet owned. Owned whales live in both the comma-separated
 * WHALES preference and savedWhalesList, and a purchase appends to both. Slot 0 maps to whale id
 * -1 and counts as owned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using SmartLocalization;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ScrollRectSnap_CS : MonoBehaviour {

	/// SMART LOCALIZATION ///
	private LanguageManager languageManager;

	/// Panel that holds the elements ///
	public RectTransform panel;

	/// Center to compare the distance for each button ///
	public RectTransform center;

	/// Reference for each element
	public RectTransform[] elements;

	/// Price and multiplier for each whale
	public int[] prices;
	/// <summary>
	/// Both arrays are indexed by element position, so slot p reads prices[p] and multipliers[p]; a
	/// multiplier of 0.5 shows as +50%.
	/// </summary>
	public float[] multipliers;

	/// Distance array between the center and each whale button
	public float[] distance;

	/// distReposition value when dist has the minimum distance
	public float[] distReposition;

	/// Drag Bool value
	private bool dragging = false;

	/// <summary>
	/// Index of the element to settle on: the one nearest the center, or initialPosition while that
	/// is pinned.
	/// </summary>
	private int minButtonNum;
	private int bttnLength;

	/// Current whale show up in the screen
	private int currentPosition;

	/// Initial Whale position
	private int initialPosition;

	/// <summary>
	/// Owned whale ids kept as strings, so every lookup must use the id's ToString.
	/// </summary>
	private ArrayList savedWhalesList;
	private float multiplier;

	/// Tex to show any whale multiplier
	public Text multiplierText;
	public Text totalMultiplierText;

	public Button startButton;
	public Button buyButton;
	public Text buyMoneyText;
	public Text unlockText;
	public Image buyButtonImage;
	public Sprite moneyImage;
	public Sprite levelImage;

	public Image backgroundImage;

	private int currentLevel;

	/// Cartel Tienda
	public CartelTiendaScript cartel;

	public AudioSource selectSound;
	public AudioSource buySound;

	void Awake() {
		Application.targetFrameRate = 600;
	}

	void Start () {
		languageManager = LanguageManager.Instance;

		bttnLength = elements.Length;

		// Reallocated with one slot per element, which replaces any values set in the inspector.
		distance = new float[bttnLength];
		distReposition = new float[bttnLength];

		currentPosition = 1;

		/// GET INITIAL WHALE POSITION ///
		int whaId = PlayerPrefs.GetInt ("NEW_WHALE_BUTTON");
		// Cleared right after reading, so a pending whale sets the opening slot only once.
		PlayerPrefs.SetInt ("NEW_WHALE_BUTTON", 0);
		if (whaId != 0) {
			// Ids below 20 sit one slot after their id (id 4 goes to slot 5), and ids 21 to 23 go
			// to slots 11 to 13. Other ids of 20 or more leave initialPosition at its default of
			// 0. WHALE_SELECTED below uses the same mapping.
			if (whaId < 20) {
				initialPosition = whaId + 1;
			} else {
				switch (whaId) {
				case 21: initialPosition = 11; break;
				case 22: initialPosition = 12; break;
				case 23: initialPosition = 13; break;
				}	
			}
		} else if (CustomPlayerPrefs.GetInt ("WHALE_RANDOM") == 1) {
			initialPosition = 0;
		} else {
			int whaleSelected = CustomPlayerPrefs.GetInt ("WHALE_SELECTED");
			if (whaleSelected < 20) {
				initialPosition = whaleSelected + 1;
			} else {
				switch (whaleSelected) {
				case 21: initialPosition = 11; break;
				case 22: initialPosition = 12; break;
				case 23: initialPosition = 13; break;
				}	
			}
		}

		/// Compare if the player has unlocked that whale
		savedWhalesList = new ArrayList ();
		string whalesString = CustomPlayerPrefs.GetString ("WHALES");
		String[] whalesArray = whalesString.Split (new char[] { ',' });
		foreach (string whaIDString in whalesArray) {
			savedWhalesList.Add (whaIDString);
		}
		// Stops at Length-2 because element i+1 holds the whale for index i, so slot 0 is never
		// dimmed.
		for(int i = 0; i < elements.Length-1 ; i++) {
			if (!savedWhalesList.Contains (GetWhaleIDByPosition (i).ToString ())) {
				Color tempColor = new Color (0f, 0f, 0f, 0.2f);
				elements [i + 1].GetComponent<Image> ().color = tempColor;   
			}
		}

		multiplier = CustomPlayerPrefs.GetFloat ("MULTIPLIER");
		totalMultiplierText.text = "x" + multiplier.ToString ("F1");

		int level = CustomPlayerPrefs.GetInt ("LEVEL");
		currentLevel = level == 0 ? 1 : level;

		// Opening on slot 1, where the highlight starts, is no change for Update, so it is selected here.
		if (initialPosition == currentPosition) {
			minButtonNum = initialPosition;
			SetSelected (false);
		}
	}

	void Update () {
		for (int i = 0; i < elements.Length; i++) {

			// Signed offset from the center to the element; only its absolute value is used to
			// pick the nearest element.
			distReposition [i] = center.GetComponent<RectTransform > ().position.x - elements [i].GetComponent<RectTransform> ().position.x;
			distance [i] = Mathf.Abs (distReposition [i]);

		}

		float minDistance = Mathf.Min (distance);

		// There is no break, so on a tie the highest index wins.
		for (int i = 0; i < elements.Length; i++) {
			if (minDistance == distance [i]) {
				minButtonNum = i;
			}
		}

		// Until the first drag, initialPosition is not -1 and overrides the nearest element, which
		// pins the carousel there.
		if (initialPosition != -1) {
			minButtonNum = initialPosition;
		}

		if (!dragging) {
			// Negating the element's anchored x moves the panel so that this element sits at the
			// center.
			LerpToBttn (-elements [minButtonNum].GetComponent<RectTransform> ().anchoredPosition.x);

			// SetSelected runs only when the target changes, so the select sound plays once for
			// each new slot.
			if (currentPosition != minButtonNum) {
				SetSelected (false);
				if (!selectSound.isPlaying) {
					selectSound.Play ();
				}
			}
		}
	}

	void LerpToBttn(float position) {
		// Covers a fraction deltaTime*8 of the remaining gap each frame, about 13% at 60 fps.
		// Mathf.Lerp clamps t at 1, so below 8 fps the panel snaps straight to the target.
		float newX = Mathf.Lerp (panel.anchoredPosition.x, position, Time.deltaTime * 8f);
		Vector2 newPosition = new Vector2 (newX, panel.anchoredPosition.y);

		panel.anchoredPosition = newPosition;
	}

	public void StartDrag() {
		if (initialPosition != -1) {
			initialPosition = -1;
		}
		dragging = true;
	}

	public void EndDrag() {
		dragging = false;
	}

	public void SetSelected(bool buy) {
		elements [currentPosition].GetComponent<Animator> ().SetBool ("animate", false);
		elements [minButtonNum].GetComponent<Animator> ().SetBool ("animate", true);
		currentPosition = minButtonNum;

		// Slot 0 shares poster 0 with slot 1; every other slot p uses poster p-1.
		if (currentPosition <= 0) {
			cartel.SetPoster (0);
		} else {
			cartel.SetPoster (currentPosition - 1);
		}

		/// GET CURRENT WHALE
		int whaId = GetCurrentWhaleID ();
		if (buy) {
			buySound.Play ();

			/// SET COLOR WHALE ///
			Color tempColor = new Color (1f, 1f, 1f, 1f);
			elements [currentPosition].GetComponent<Image> ().color = tempColor;
			elements [currentPosition].GetComponent<Animator> ().SetTrigger ("buy");

			/// GET SAVED WHALES ///
			string savedWhales = CustomPlayerPrefs.GetString ("WHALES");
			// Appends the id after a comma to match the split in Start, and mirrors it in
			// savedWhalesList so the ownership check below already treats this whale as owned.
			savedWhales = savedWhales + "," + whaId.ToString ();
			CustomPlayerPrefs.SetString ("WHALES", savedWhales);
			savedWhalesList.Add (whaId.ToString ()); 

			/// INCREASE MULTIPLIER ///
			multiplier = multiplier + multipliers [currentPosition];
			CustomPlayerPrefs.SetFloat ("MULTIPLIER", multiplier);

			if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.tvOS) {

				int COLLECTOR_STEPS = 5;
				int GREAT_COLLECTOR_STEPS = 10;
				float realCollectorNumber;
				String[] savedWhalesListTemp = savedWhales.Split (new char[] { ',' });
				// Progress is the entry count as a percentage of 5 and of 10 whales: WHALES
				// "0,3,5" has 3 entries, which gives 60 and 30.
				int collectorNumber = savedWhalesListTemp.Length;

				realCollectorNumber = collectorNumber * 100f / COLLECTOR_STEPS;
				AppleStoreUtil.SetAchievements ("collector", realCollectorNumber);
				realCollectorNumber = collectorNumber * 100f / GREAT_COLLECTOR_STEPS;
				AppleStoreUtil.SetAchievements ("great_collector", realCollectorNumber);

			} else if (Application.platform == RuntimePlatform.Android) {
				int COLLECTOR_STEPS = 5;
				int GREAT_COLLECTOR_STEPS = 10;
				float realCollectorNumber;
				String[] savedWhalesListTemp = savedWhales.Split (new char[] { ',' });
				int collectorNumber = savedWhalesListTemp.Length;

				realCollectorNumber = collectorNumber * 100f / COLLECTOR_STEPS;
				GooglePlayServicesUtil.SetAchievements(GPGSIds.achievement_collector, realCollectorNumber);
				realCollectorNumber = collectorNumber * 100f / GREAT_COLLECTOR_STEPS;
				GooglePlayServicesUtil.SetAchievements(GPGSIds.achievement_great_collector, realCollectorNumber);
			}


			/// Analytics
			Analytics.CustomEvent ("WhalePurchase", new Dictionary<string, object>
				{
					{ "whale", whaId.ToString() }
				});

		}


		/// ACTIVATE BUTTONS ///
		if (whaId < 0 || savedWhalesList.Contains (whaId.ToString ())) {
			// SAVED WHALE ///
			Color tempColor = backgroundImage.color;
			tempColor.a = 0f;
			backgroundImage.color = tempColor;
			buyButton.gameObject.SetActive (false);
			startButton.gameObject.SetActive (true);
			startButton.Select ();
			multiplierText.text = string.Empty;
			totalMultiplierText.text = "x" + multiplier.ToString ("F1");
		} else {
			// Unsaved whale
			Color tempColor = backgroundImage.color;
			tempColor.a = 0.3f;
			backgroundImage.color = tempColor;
			startButton.gameObject.SetActive (false);
			// Slots 11 to 13 require level 2; every other slot requires level 1.
			int requiredLevel = AvailableWhaleLevel (currentPosition);
			if (currentLevel >= requiredLevel) {
				unlockText.text = languageManager.GetTextValue ("unlock");
				buyMoneyText.text = prices [currentPosition].ToString ();
				buyButton.gameObject.SetActive (true);
				buyButton.gameObject.GetComponent<Animator> ().SetTrigger ("stop");
				buyButtonImage.sprite = moneyImage;
				buyButton.Select ();
				// Previews the gain and the total it would give, e.g. an owned multiplier of 1.5
				// plus 0.5 shows +50% and x2.0.
				multiplierText.text = "+" + (multipliers [currentPosition] * 100) + "%";
				totalMultiplierText.text = "x" + (multiplier + multipliers [currentPosition]).ToString ("F1");
			} else {
				unlockText.text = languageManager.GetTextValue ("locked");
				buyMoneyText.text = requiredLevel.ToString ();
				buyButton.gameObject.SetActive (true);
				buyButton.gameObject.GetComponent<Animator> ().SetTrigger ("stop");
				buyButtonImage.sprite = levelImage;
				buyButton.Select ();
				// Left empty so that BuyAvailable reports false for a whale locked by level.
				multiplierText.text = string.Empty;
				totalMultiplierText.text = "x" + multiplier.ToString ("F1");
			}

		}
	}

	public bool BuyAvailable() {
		// The text is empty in SetSelected's owned, slot 0 and level-locked branches, so only an
		// unowned whale the player's level allows returns true. Money is not checked here.
		if (multiplierText.text == string.Empty) {
			return false;
		} else {
			return true;
		}
	}

	public int GetCurrentPrice() {
		return prices [currentPosition];
	}

	public int GetCurrentWhaleID() {
		// Slot 0 gives -1, slots 1 to 10 give ids 0 to 9, slots 11 to 13 give 21 to 23, and any
		// other slot gives 0.
		if (currentPosition <= 10) {
			return currentPosition - 1;
		} else {
			switch (currentPosition) {
			case 11: return 21;
			case 12: return 22;
			case 13: return 23;
			default: return 0;
			}		
		}
	}

	/// <summary>
	/// Takes the slot index minus one: index 10 gives id 21, which matches GetCurrentWhaleID at
	/// slot 11.
	/// </summary>
	private int GetWhaleIDByPosition(int position) {
		switch (position) {
		case 10: return 21;
		case 11: return 22;
		case 12: return 23;
		default: return position;
		}	
	}

	private int AvailableWhaleLevel(int position) {
		int index = position - 1;
		if (index <= 9) {
			return 1;
		} else {
			switch (index) {
			case 10:
			case 11:
			case 12: return 2;
			default:
				return 1;
			}		
		}
	}
}
