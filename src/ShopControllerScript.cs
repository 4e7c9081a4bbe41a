using SmartLocalization;
using OnePF;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopControllerScript : MonoBehaviour 
{
    // Componentes
    private LanguageManager languageManager;
    public Button backButton;
    public Text moneyText;
    public Text levelText;
    public Button bronzeButton;
    public Text bronzeMoneyText;
    public Button silverButton;
    public Text silverMoneyText;
    public Button goldButton;
    public Text goldMoneyText;
    public Button adsButton;
    public Text adsMoneyText;
    public Text noAdsText;
    public Text waitText;
    public Button restoreButton;
    public Text restoreText;
    public GanarMonedasScript ganarMonedasScript;
    public AudioSource sound;

    // Locales
    private int money;
    private int finalMoney;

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
        // Desactiva el botón de restore
        this.restoreButton.gameObject.SetActive(false);

        // LanguageManager
        languageManager = LanguageManager.Instance;

        // Obtiene el dinero del usuario
        this.money = CustomPlayerPrefs.GetInt("MONEY");
        this.moneyText.text = this.money.ToString();

        // Obtiene el nivel del usuario
        int level = CustomPlayerPrefs.GetInt("LEVEL");
        level = (level == 0) ? 1 : level;
        this.levelText.text = level.ToString();

        // Escribe texto de espera
        this.waitText.text = languageManager.GetTextValue("pleasewait");

        // Función back
        this.backButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            Invoke("Hide", 0.1f);
        });

        // Función bronze
        this.bronzeButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            this.sound.Play();
            OpenIAB.purchaseProduct("bronze_money_pack", string.Empty);
            this.waitText.gameObject.SetActive(true);
        });

        // Función silver
        this.silverButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            this.sound.Play();
            OpenIAB.purchaseProduct("silver_money_pack", string.Empty);
            this.waitText.gameObject.SetActive(true);
        });

        // Función gold
        this.goldButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            this.sound.Play();
            OpenIAB.purchaseProduct("gold_money_pack", string.Empty);
            this.waitText.gameObject.SetActive(true);
        });

        // Función ads
        this.noAdsText.text = languageManager.GetTextValue("noads");
        this.adsButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            this.sound.Play();
            OpenIAB.purchaseProduct("remove_ads", string.Empty);
            this.waitText.gameObject.SetActive(true);
        });

        // Función restore
        this.restoreText.text = languageManager.GetTextValue("restore");
        this.restoreButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            this.sound.Play();
            OpenIAB.restoreTransactions();
            this.waitText.gameObject.SetActive(true);
        });

        // Entra en la compra de elementos
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSuccededEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
        OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceededEvent;
        OpenIABEventManager.transactionRestoredEvent += OnTransactionRestoredEvent;
        OpenIABEventManager.restoreFailedEvent += OnRestoreFailedEvent;
		
        // Recupera los precios de los productos
        List<SkuDetails> skus = SplashControllerScript.skus;

        // Crea diccionario de skus
        Dictionary<string, string> dictionarySku = new Dictionary<string, string>();
        if (skus != null)
        {
            foreach (var item in skus)
            {
                dictionarySku.Add(item.Sku, item.Price);
            }
        }

        // Modifica textos de boton comprar
        if (dictionarySku.Count == 4)
        {
            this.bronzeMoneyText.text = dictionarySku["bronze_money_pack"];
            this.silverMoneyText.text = dictionarySku["silver_money_pack"];
            this.goldMoneyText.text = dictionarySku["gold_money_pack"];
            if (CustomPlayerPrefs.GetInt("REMOVE_ADS") == 1)
            {
                this.adsMoneyText.text = languageManager.GetTextValue("purchased");
                this.adsButton.enabled = false;
            }
            else
            {
                this.adsMoneyText.text = dictionarySku["remove_ads"];
            }
        }
        else
        {
            this.bronzeButton.interactable = false;
            this.silverButton.interactable = false;
            this.goldButton.interactable = false;
            this.adsButton.interactable = false;
        }
	}

    /// <summary>
    /// Update se llama una vez por cuadro
    /// </summary>
    private void Update () 
    {
        // si se pulsa el botón back del móvil, ocultar
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Invoke("Hide", 0.1f);
        }
    }
    
    /// <summary>
    /// Oculta la tienda y vuelve a Game
    /// </summary>
    private void Hide()
    {
        // Se desactivan los eventos para que no se llamen al entrar de nuevo
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSuccededEvent;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
        OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceededEvent;
        OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestoredEvent;
        OpenIABEventManager.restoreFailedEvent -= OnRestoreFailedEvent;

        // Muestra Game
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Inicia la suma de dinero
    /// </summary>
    private void StartIncrementTotalMoney()
    {
        // Guarda nuevo dinero en preferencias
        CustomPlayerPrefs.SetInt("MONEY", this.finalMoney);

        // Llama a la función, una sola vez aunque ya esté sumando
        CancelInvoke("IncrementTotalMoney");
        InvokeRepeating("IncrementTotalMoney", 0.2f, 0.01f);

        // Active animación
        this.ganarMonedasScript.StartAnimation();
    }

    /// <summary>
    /// Suma 1 al dinero hasta que llegue a su valor
    /// </summary>
    private void IncrementTotalMoney()
    {
        if (this.finalMoney > this.money)
        {
            this.money++;
            moneyText.text = money.ToString();
        }
        else
        {
            // Para animación
            this.ganarMonedasScript.StopAnimation();
            CancelInvoke("IncrementTotalMoney");
        }
    }

    /// <summary>
    /// El usuario ha comprado algo elemento
    /// </summary>
    /// <param name="purchase"></param>
    private void OnPurchaseSuccededEvent(Purchase purchase)
    {
        // Oculta el texto de espera
        this.waitText.gameObject.SetActive(false);

        // Comprueba qué producto ha comprado
        switch (purchase.Sku)
        {
            // Aumenta el dinero
            case "bronze_money_pack":
                this.finalMoney = CustomPlayerPrefs.GetInt("MONEY") + 100;
                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                break;

            // Aumenta el dinero
            case "silver_money_pack":
                this.finalMoney = CustomPlayerPrefs.GetInt("MONEY") + 300;
                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                break;

            // Aumenta el dinero
            case "gold_money_pack":
                this.finalMoney = CustomPlayerPrefs.GetInt("MONEY") + 1000;
                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                break;

            // Elimina los anuncios
            case "remove_ads":
                CustomPlayerPrefs.SetInt("REMOVE_ADS", 1);
                this.adsMoneyText.text = languageManager.GetTextValue("purchased");
                break;
        }

        // Analytics
        Analytics.CustomEvent("QuickStorePurchase", new Dictionary<string, object>()
        {
            { "item", purchase.Sku },
        });
    }

    /// <summary>
    /// La compra ha fallado
    /// </summary>
    private void OnPurchaseFailedEvent(int i, string str)
    {
        // Oculta el texto de espera
        this.waitText.gameObject.SetActive(false);
    }

    /// <summary>
    /// El usuario ha restaurado las compras
    /// </summary>
    private void OnRestoreSucceededEvent()
    {
        // Oculta el texto de espera
        this.waitText.gameObject.SetActive(false);
    }

    /// <summary>
    /// El usuario ha restaurado una compra
    /// </summary>
    /// <param name="sku"></param>
    private void OnTransactionRestoredEvent(string sku)
    {
        // Comprueba si ha restaurado la compra de remove ads
        if (sku == "remove_ads")
        {
            CustomPlayerPrefs.SetInt("REMOVE_ADS", 1);
        }
    }

    /// <summary>
    /// El usuario no ha restaurado las compras
    /// </summary>
    private void OnRestoreFailedEvent(string str)
    {
        // Oculta el texto de espera
        this.waitText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Se llama cuando el objeto se desactiva
    /// </summary>
    private void OnDisable()
    {
        // Se desactivan los eventos para que no se llamen al entrar de nuevo
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSuccededEvent;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
        OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceededEvent;
        OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestoredEvent;
        OpenIABEventManager.restoreFailedEvent -= OnRestoreFailedEvent;
    }
}
