using OnePF;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class QuickShopControllerScript : MonoBehaviour 
{
    public Text moneyText;
    public Button bronzeButton;
    public Text bronzeMoneyText;
    public Button silverButton;
    public Text silverMoneyText;
    public Button goldButton;
    public Text goldMoneyText;
    public GanarMonedasScript ganarMonedasScript;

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
        // Función bronze
        this.bronzeButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            OpenIAB.purchaseProduct("bronze_money_pack", string.Empty);
        });

        // Función silver
        this.silverButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            OpenIAB.purchaseProduct("silver_money_pack", string.Empty);
        });

        // Función gold
        this.goldButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            OpenIAB.purchaseProduct("gold_money_pack", string.Empty);
        });

        // Entra en la compra de elementos
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSuccededEvent;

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
        }
        else
        {
            this.bronzeButton.enabled = false;
            this.silverButton.enabled = false;
            this.goldButton.enabled = false;
        }
	}

    /// <summary>
    /// Se llama cuando el objeto se desactiva
    /// </summary>
    private void OnDisable()
    {
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSuccededEvent;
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
        // Obtiene el dinero actual del usuario
        this.money = CustomPlayerPrefs.GetInt("MONEY");

        // Comprueba qué producto ha comprado
        switch (purchase.Sku)
        {
            // Aumenta el dinero
            case "bronze_money_pack":
                this.finalMoney = this.money + 100;
                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                break;

            // Aumenta el dinero
            case "silver_money_pack":
                this.finalMoney = this.money + 300;
                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                break;

            // Aumenta el dinero
            case "gold_money_pack":
                this.finalMoney = this.money + 1000;
                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                break;
        }

        // Analytics
        Analytics.CustomEvent("QuickStorePurchase", new Dictionary<string, object>()
        {
            { "item", purchase.Sku },
        });
    }
}
