/*
 * Shows and hides an info overlay on top of the game screen. Show hides the score texts, the main
 * button groups and the first visible action button. It also records that button and whether the
 * final score text was showing. Hide restores those elements, deactivates the overlay and resets
 * the game controller's times counter to 0. Start wires each button listener once: localized
 * texts, a delete-data confirmation, and leaderboard and achievement views. Hide relies on the
 * state Show recorded, so the two are meant to be called in that order.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InfoBlurControllerScript : MonoBehaviour 
{
    // Componentes
    private LanguageManager languageManager;
    /// <summary>
    /// Hide writes 0 to this controller's times field each time the overlay closes.
    /// </summary>
    public GameControllerScript gameController;
    public Button backButton;
    public Button playButton;
    public Image multiplierImage;
    public Text maxScoreText;
    public Text finalScoreText;
    public Text moneyScoreText;
    public Text levelText;
    public GameObject buttons;
    public GameObject settingsButtons;
    public Button videoButton;
    public Button continueButton;
    public Button continueVideoButton;
    public Button rateButton;
    public Button giftButton;
    public Button buyWhaleButton;
    public Button unlockButton;
    public Button toLevelUpButton;
    public Text developedByText;
    public Text loveText;
    public Button leaderboardButton;
    public Button leaderboard2Button;
    public Button achievementsButton;
    public Button deleteButton;
    public Text deleteText;
    public Button deleteYesButton;
    public Text deleteYesText;
    public Button deleteNoButton;
    public Text deleteNoText;
    public AudioSource sound;
    
    // Globales
    private Button currentButton;
    /// <summary>
    /// Show sets this to whether finalScoreText was active before it hid it. Hide reactivates that
    /// text only when this is true.
    /// </summary>
    private bool scoreTextState;

    /// <summary>
    /// Se inicializa antes del primer frame
    /// </summary>
    private void Awake()
    {
        Application.targetFrameRate = 600;
    }

    /// <summary>
    /// Se inicializa antes del primer frame (después de Awake)
    /// </summary>
    private void Start () 
    {
        leaderboardButton.gameObject.SetActive(true);
        leaderboard2Button.gameObject.SetActive(true);
        achievementsButton.gameObject.SetActive(true);
        
        // Instancia LanguageManager
        languageManager = LanguageManager.Instance;

        // Posiciona textos
        this.developedByText.text = this.languageManager.GetTextValue("developed");
        this.loveText.text = this.languageManager.GetTextValue("love");
        this.deleteText.text = this.languageManager.GetTextValue("deletedata");
        this.deleteYesText.text = this.languageManager.GetTextValue("yes");
        this.deleteNoText.text = this.languageManager.GetTextValue("no");

        // Función back
        this.backButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            // Invoke finds the method by its name string, so renaming Hide silently breaks both
            // this call and the Escape handler.
            Invoke("Hide", 0.1f);
        });

        // Función delete
        this.deleteButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            sound.Play();
            // Each press flips the confirmation text between shown and hidden. Show always resets
            // it to hidden, so every opening starts with the confirmation closed.
            if (this.deleteText.gameObject.activeInHierarchy)
            {
                this.deleteText.gameObject.SetActive(false);
            }
            else
            {
                this.deleteText.gameObject.SetActive(true);
            }
        });

        // Función delete yes
        this.deleteYesButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            // Preferences are cleared before the Splash scene loads, so whatever that scene reads
            // from them starts empty.
            CustomPlayerPrefs.DeleteAll();
            Destroy(SplashControllerScript.instance);
            Destroy(this.languageManager);
            SceneManager.LoadScene("Splash");
        });

        // Función delete no
        this.deleteNoButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            sound.Play();
            this.deleteText.gameObject.SetActive(false);
            // Moves the UI selection back to the delete button once the confirmation closes.
            this.deleteButton.Select();
        });

        // Función leaderboard
        this.leaderboardButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            sound.Play();
            GooglePlayServicesUtil.ShowLeaderboard(Constants.ANDROID_LEADERBOARD_HIGH_SCORES);
        });

        // Función leaderboard2
        this.leaderboard2Button.GetComponent<Button>().onClick.AddListener(delegate
        {
            sound.Play();
            GooglePlayServicesUtil.ShowLeaderboard(Constants.ANDROID_LEADERBOARD_CRASHES);
        });

        // Función achievements
        this.achievementsButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            sound.Play();
            GooglePlayServicesUtil.ShowAchievements();
        });

        // Seleccionar delete
        this.deleteButton.Select();
    }

    /// <summary>
    /// Update se llama una vez por cuadro
    /// </summary>
    private void Update () 
    {
        // si se pulsa el botón back del móvil, ocultar
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // GetKeyDown is true only on the frame of the press. Two presses within 0.1 seconds
            // still schedule two Hide calls.
            Invoke("Hide", 0.1f);
        }
    }

    /// <summary>
    /// Oculta la ventana de InfoBlur
    /// </summary>
    private void Hide()
    {
        // Muestra componentes
        this.playButton.gameObject.SetActive(true);
        this.maxScoreText.gameObject.SetActive(true);
        this.multiplierImage.gameObject.SetActive(true);
        // A final score that was already hidden when Show ran stays hidden after Hide.
        if (this.scoreTextState)
        {
            this.finalScoreText.gameObject.SetActive(true);
        }
        this.moneyScoreText.gameObject.SetActive(true);
        this.levelText.gameObject.SetActive(true);
        this.buttons.SetActive(true);

        // Desactiva InfoBlur
        this.gameObject.SetActive(false);

        // Muestra currentButton
        if (this.currentButton != null)
        {
            // Holds the one action button Show hid, or null if none of the checked buttons was
            // visible.
            this.currentButton.gameObject.SetActive(true);
        }

        // Seleccionar play
        this.playButton.Select();

        // Resetea el contador del controlador de juego
        this.gameController.times = 0;
    }

    /// <summary>
    /// Muestra la ventana de InfoBlur
    /// </summary>
    public void Show()
    {
        // Oculta la confirmación de borrado
        this.deleteText.gameObject.SetActive(false);

        // Activa InfoBlur
        this.gameObject.SetActive(true);

        // Oculta componentes
        this.playButton.gameObject.SetActive(false);
        this.multiplierImage.gameObject.SetActive(false);
        this.maxScoreText.gameObject.SetActive(false);
        // activeSelf reads the text's own flag, so it is true even when a parent object is
        // inactive.
        if (this.finalScoreText.gameObject.activeSelf)
        {
            this.finalScoreText.gameObject.SetActive(false);
            this.scoreTextState = true;
        }
        else
        {
            this.scoreTextState = false;
        }
        this.moneyScoreText.gameObject.SetActive(false);
        this.levelText.gameObject.SetActive(false);
        this.buttons.SetActive(false);
        this.settingsButtons.SetActive(false);

        // Oculta el botón actual
        if (this.videoButton.gameObject.activeInHierarchy)
        {
            this.currentButton = this.videoButton;
            this.videoButton.gameObject.SetActive(false);
        }
        else if (this.continueButton.IsActive())
        {
            this.currentButton = this.continueButton;
            this.continueButton.gameObject.SetActive(false);
        }
        else if (this.continueVideoButton.IsActive())
        {
            this.currentButton = this.continueVideoButton;
            this.continueVideoButton.gameObject.SetActive(false);
        }
        else if (this.rateButton.IsActive())
        {
            this.currentButton = this.rateButton;
            this.rateButton.gameObject.SetActive(false);
        }
        else if (this.giftButton.gameObject.activeInHierarchy)
        {
            this.currentButton = this.giftButton;
            this.giftButton.gameObject.SetActive(false);
        }
        else if (this.buyWhaleButton.IsActive())
        {
            this.currentButton = this.buyWhaleButton;
            this.buyWhaleButton.gameObject.SetActive(false);
        }
        else if (this.unlockButton.IsActive())
        {
            this.currentButton = this.unlockButton;
            this.unlockButton.gameObject.SetActive(false);
        }
        else if (this.toLevelUpButton.gameObject.activeInHierarchy)
        {
            this.currentButton = this.toLevelUpButton;
            this.toLevelUpButton.gameObject.SetActive(false);
        }
        else
        {
            // Clearing the field keeps Hide from re-showing a button remembered from an earlier
            // Show.
            this.currentButton = null;
        }

        // Seleccionar delete
        this.deleteButton.Select();
    }
}
