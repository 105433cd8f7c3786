/*
 * Sells four non-consumable products through Unity IAP, shows their store prices on shop buttons,
 * and unlocks content based on purchase flags saved in PlayerPrefs. Awake registers the products
 * and starts store initialization. OnInitialized then stores the controller in static state, which
 * FixedUpdate and the purchase coroutine read. Each purchase first waits for a ping coroutine that
 * sets isConnected, and only then asks the store to buy. ProcessPurchase saves a
 * "BuyPackage_<index>" flag and calls CheckPurchase, which redraws buttons and lock objects from
 * those flags. The static OnBuy, OnRestore and UnlockContent members let other code start
 * purchases and react to completed ones.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class Shop : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Indexed like the product list: 0 Waves, 1 Loops, 2 Remove Ads, 3 Full Pack. FixedUpdate and
    /// CheckPurchase index up to 3, so at least four entries are needed.
    /// </summary>
    public GameObject[] btns;
    /// <summary>
    /// Static and set only in OnInitialized; it stays null until then, which is why every read is
    /// guarded by isInitialized.
    /// </summary>
    public static IStoreController m_Controller;
    bool m_PurchaseInProgress;
    private UnityEngine.UI.Selectable m_InteractableSelectable;
    private int m_SelectedItemIndex = -1; // -1 == no product    
    /// <summary>
    /// Turns true in OnInitialized and false in OnInitializeFailed; FixedUpdate and Buying do
    /// nothing with the store while it is false.
    /// </summary>
    public static bool isInitialized = false;
    
    public bool ClearKey = false;

    public delegate void ContainerUnlock();
    /// <summary>
    /// The custom accessors forward subscriptions to the private static delegate me, which
    /// ProcessPurchase invokes once per completed purchase.
    /// </summary>
    public static event ContainerUnlock UnlockContent
    {
        add { me += value; }
        remove { me -= value; }
    }

    /// <summary>
    /// ThisInitialization subscribes this instance's Buy, so other code can call Shop.OnBuy(index)
    /// without holding a reference to the shop.
    /// </summary>
    public static Action<int> OnBuy;
    public static Action OnRestore;
    private static ContainerUnlock me;
    
    /// <summary>
    /// Written only by WaitForRequest, and read after the ping coroutine has finished.
    /// </summary>
    public bool isConnected = false;

    /// <summary>
    /// Limits the interstitial in OnPurchaseFailed to the first failure seen by this instance.
    /// </summary>
    public bool firstStart=false;

    public GameObject RemoveADS;
    public GameObject wifi;
    /// <summary>
    /// Objects hidden once product 0 is owned; Lock2inApp plays the same role for product 1.
    /// </summary>
    public GameObject[] Lock1inApp;
    public GameObject[] Lock2inApp;

    void Awake()
    {
        // Resets the flag on every Awake, so checks that compare it with 0 show interstitials
        // until other code sets it.
        PlayerPrefs.SetInt("NowRecording", 0);
        ThisInitialization();
    }

    void ThisInitialization()
    {
        // Keeps this listener alive across scene loads, because the store calls back into it
        // asynchronously.
        DontDestroyOnLoad(this);
        OnBuy += Buy;
        OnRestore += RestorePurchase;
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

        // Registration order gives the indices the rest of the code uses for products.all, btns
        // and the BuyPackage_ keys; each entry maps to a Google Play store ID.
        builder.AddProduct("Waves", ProductType.NonConsumable, new IDs() { { "waves", GooglePlay.Name } });
        builder.AddProduct("Loops", ProductType.NonConsumable, new IDs() { { "loops", GooglePlay.Name } });
        builder.AddProduct("Remove Ads", ProductType.NonConsumable, new IDs() { { "remove_ads", GooglePlay.Name } });
        builder.AddProduct("Full Pack", ProductType.NonConsumable, new IDs() { { "full_pack", GooglePlay.Name } });
        // Initialization is asynchronous; its result arrives later as OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    void Start()
    {
        Debug.Log("start_shop1");        
        StartAMEvents();
        Debug.Log("start_shop2");       
        if (LaunchScreenControl.ActivatePurchaseLaunch)
        {
            Debug.Log("StartCheckInternetConnection___!!!");
            CheckInternetConnection();             
        }        
    }

    private void StartAMEvents()
    {
        Debug.Log("StartAMEvents");
        AMEvents.Ad.EnableCross(false);
        AMEvents.Ad.CrossClicked += () => BuyNoADS();
        
        // Invoked by name after 0.1 s, so the string must match the method name; this applies
        // saved flags to the UI shortly after start.
        Invoke("CheckPurchase", 0.1f);
    }

    void FixedUpdate()
    {
        // Rewrites the price and description labels on every physics step once the store is ready.
        // Button 2 is not updated here.
        if (isInitialized)
        {           
            btns[0].transform.FindChild("widgetPrice").GetChild(0).GetChild(0).GetComponent<UILabel>().text = m_Controller.products.all[0].metadata.localizedPriceString;            
            btns[0].transform.FindChild("label_info").GetComponent<UILabel>().text = m_Controller.products.all[0].metadata.localizedDescription;
            btns[1].transform.FindChild("widgetPrice").GetChild(0).GetChild(0).GetComponent<UILabel>().text = m_Controller.products.all[1].metadata.localizedPriceString;
            btns[1].transform.FindChild("label_info").GetComponent<UILabel>().text = m_Controller.products.all[1].metadata.localizedDescription;
            btns[3].transform.FindChild("widgetPrice").GetChild(0).GetChild(0).GetComponent<UILabel>().text = m_Controller.products.all[3].metadata.localizedPriceString;
            btns[3].transform.FindChild("label_info").GetComponent<UILabel>().text = m_Controller.products.all[3].metadata.localizedDescription;
            // Once a price label has non-empty text, the second child of the price widget is
            // hidden. While the label is still empty, that child stays visible.
            if (btns[0].transform.FindChild("widgetPrice").GetChild(0).GetChild(0).GetComponent<UILabel>().text != string.Empty)
            {
                btns[0].transform.FindChild("widgetPrice").GetChild(0).GetChild(1).gameObject.SetActive(false);
            }

            if (btns[1].transform.FindChild("widgetPrice").GetChild(0).GetChild(0).GetComponent<UILabel>().text != string.Empty)
            {
                btns[1].transform.FindChild("widgetPrice").GetChild(0).GetChild(1).gameObject.SetActive(false);
            }

            if (btns[3].transform.FindChild("widgetPrice").GetChild(0).GetChild(0).GetComponent<UILabel>().text != string.Empty)
            {
                btns[3].transform.FindChild("widgetPrice").GetChild(0).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("Start initialized Unity IAP");
        m_Controller = controller;
        isInitialized = true;
        
        // If the launch condition holds, a Remove Ads purchase starts right away; otherwise an
        // interstitial is shown unless recording is active.
        if (LaunchScreenControl.PurchaseCondition())
        {
            BuyNoADS();
        }
        else
        {
            if (PlayerPrefs.GetInt("NowRecording") == 0)
            {
                AMEvents.Ad.Interstitial.Show();
            }
        }
    }



    public void BuyWaves()
    {
        OpenShop();
        Buy(0);
    }
    public void BuyLoops()
    {
        OpenShop();
        Buy(1);
    }
    public void BuyNoADS()
    {
        Buy(2);
    }

    public void BuyFullPack()
    {
        OpenShop();
        Buy(3);
    }

    public void Buy(int idPurchase)
    {
        // Runs as a coroutine so the purchase can wait for the network check first.
        StartCoroutine(Buying(idPurchase));
    }

    private IEnumerator Buying(int id)
    {
        // Waits for the ping to finish. If the device is online but the store is not initialized,
        // nothing is bought and no panel is shown.
        yield return StartCoroutine(ProcessCheckInternetConnection());
        if (isConnected == true)
        {
            if (isInitialized)
            {
                Debug.Log("Buy package = " + id);

                // Indexes products.all directly, so an id outside 0 to Length-1 throws.
                m_Controller.InitiatePurchase(m_Controller.products.all[id]);            
                m_PurchaseInProgress = true;
            }
        }
        else
        {
            // Alpha 1 reveals the connection panel; OffWiFi hides it again by setting alpha 0.
            wifi.GetComponent<UIPanel>().alpha = 1;
        }
    }
    /// <summary>
    /// Dismisses the connection panel, closes the shop, and shows an interstitial when not
    /// recording.
    /// </summary>
    public void OffWiFi()
    {
        Debug.Log("wifi.SetActive = false");
        CloseShop();
        wifi.GetComponent<UIPanel>().alpha = 0;
        if (PlayerPrefs.GetInt("NowRecording") == 0)
        {
            AMEvents.Ad.Interstitial.Show();
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        m_PurchaseInProgress = false;
        // Matches by definition id to find the index used in the flag key; buying "loops" at index
        // 1 stores BuyPackage_1 = 1.
        for (int i = 0; i < m_Controller.products.all.Length; i++)
        {
            if (m_Controller.products.all[i].definition.id == e.purchasedProduct.definition.id)
            {
                PlayerPrefs.SetInt("BuyPackage_" + i, 1);
                FennoLia.EventManager.ButtonClick("BuyPackage_" + i);
            }
        }
        
        // Runs before Save so that flags derived inside CheckPurchase, such as BuyPackage_3, are
        // persisted in the same save.
        CheckPurchase();
        
        PlayerPrefs.Save();

        if (me != null)
        {
            me();
        }

        // Complete tells Unity IAP that the purchase has been fully handled, so it is not
        // delivered again.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Reads the saved flags and, for each owned product, disables its button's collider, swaps the
    /// price widget's first child for the second, and hides related locks.
    /// </summary>
    public void CheckPurchase()
    {

        if (PlayerPrefs.GetInt("BuyPackage_0") == 1 )
        {
            btns[0].GetComponent<BoxCollider>().enabled = false;
            btns[0].transform.FindChild("widgetPrice").GetChild(0).gameObject.SetActive(false);
            btns[0].transform.FindChild("widgetPrice").GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < Lock1inApp.Length; i++)
            {
                Lock1inApp[i].SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("BuyPackage_1") == 1)
        {
            btns[1].GetComponent<BoxCollider>().enabled = false;
            btns[1].transform.FindChild("widgetPrice").GetChild(0).gameObject.SetActive(false);
            btns[1].transform.FindChild("widgetPrice").GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < Lock2inApp.Length; i++)
            {
                Lock2inApp[i].SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("BuyPackage_2") == 1)
        {
            btns[2].SetActive(false);
            
            NoADS();
        }
        
        // Owning 0, 1 and 2 separately grants the full pack. With flags 1,1,1,0, BuyPackage_3
        // becomes 1 and the next block then runs in the same call.
        if (PlayerPrefs.GetInt("BuyPackage_0") == 1 && PlayerPrefs.GetInt("BuyPackage_1") == 1 && PlayerPrefs.GetInt("BuyPackage_2") == 1 )
        {
            PlayerPrefs.SetInt("BuyPackage_3", 1);
            NoADS();
        }
            
        // Owning the full pack sets flags 0 to 2 and locks all buttons. These flags are written to
        // PlayerPrefs but are not saved here.
        if (PlayerPrefs.GetInt("BuyPackage_3") == 1)
        {
            PlayerPrefs.SetInt("BuyPackage_0", 1);
            PlayerPrefs.SetInt("BuyPackage_1", 1);
            PlayerPrefs.SetInt("BuyPackage_2", 1);
            btns[0].transform.FindChild("widgetPrice").GetChild(0).gameObject.SetActive(false);
            btns[0].transform.FindChild("widgetPrice").GetChild(1).gameObject.SetActive(true);
            btns[0].GetComponent<BoxCollider>().enabled = false;
            btns[0].transform.FindChild("widgetPrice").GetChild(0).gameObject.SetActive(false);
            btns[0].transform.FindChild("widgetPrice").GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < Lock1inApp.Length; i++)
            {
                Lock1inApp[i].SetActive(false);
            }

            btns[1].GetComponent<BoxCollider>().enabled = false;
            btns[1].transform.FindChild("widgetPrice").GetChild(0).gameObject.SetActive(false);
            btns[1].transform.FindChild("widgetPrice").GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < Lock2inApp.Length; i++)
            {
                Lock2inApp[i].SetActive(false);
            }

            btns[2].SetActive(false);
            NoADS();

            btns[3].GetComponent<BoxCollider>().enabled = false;
            btns[3].transform.FindChild("widgetPrice").GetChild(0).gameObject.SetActive(false);
            btns[3].transform.FindChild("widgetPrice").GetChild(1).gameObject.SetActive(true);


            btns[2].SetActive(false);
        }
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);
        // firstStart stays true afterwards, so later failures only log.
        if (firstStart == false)
        {
            firstStart = true;
            if (PlayerPrefs.GetInt("NowRecording") == 0)
            {
                AMEvents.Ad.Interstitial.Show();
            }
        }

        m_PurchaseInProgress = false;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Blocks Buying and FixedUpdate from using the null controller, and reveals the connection
        // panel.
        isInitialized = false;
        Debug.Log("OnInitializeFailed wifi.SetActive = wifi.SetActive (true);");
        wifi.GetComponent<UIPanel>().alpha = 1;
        Debug.Log("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    /// <summary>
    /// Only runs the connectivity check, which reveals the connection panel if the ping fails.
    /// </summary>
    public void RestorePurchase()
    {
        CheckInternetConnection();
    }

    void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    #region проверка соединения с интернетом

    public void CheckInternetConnection()
    {
        StartCoroutine(ProcessCheckInternetConnection());
    }

    public IEnumerator ProcessCheckInternetConnection()
    {
        WWW www = new WWW("http://status.example/api/utils/ping");
        StartCoroutine(WaitForRequest(www));
        // Waits for the request to complete; isConnected then holds the ping result.
        yield return StartCoroutine(WaitForRequest(www));
        Debug.Log("Connect = " + isConnected);
        Debug.Log("StartCheckInternetConnection___!!!!Coroutine");
        // On failure the panel is shown here, so Buying's own check also reveals it.
        if (isConnected == false)
        {
            Debug.Log("StartCheckInternetConnection___!!!  _isConnect = " + isConnected);
            wifi.GetComponent<UIPanel>().alpha = 1;
        }       
    }

    public IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        // A null error counts as online; any error, such as a timeout or failed lookup, counts as
        // offline.
        if (www.error == null)
        {
            isConnected = true;
        }
        else
        {
            isConnected = false;
        }
    }

    #endregion

    /// <summary>
    /// Disables the banner and hides the RemoveADS object. CheckPurchase can call this several
    /// times in one pass, so it must tolerate repeated calls.
    /// </summary>
    private void NoADS()
    {
        Debug.Log("NOADS");
        AMEvents.Ad.Banner.DisableAd();
        RemoveADS.SetActive(false);
    }

    public void OpenShop()
    {
        CheckInternetConnection();
        // Starts a connectivity check while the panel tweens in; CloseShop plays the same tween in
        // reverse.
        GetComponent<TweenPosition>().PlayForward();
    }

    public void CloseShop()
    {
        GetComponent<TweenPosition>().PlayReverse();
    }
}

/// <summary>
/// Serializable so Unity can show and store these fields in the inspector.
/// </summary>
[System.Serializable]
public class InApp
{
    public GameObject but;
    public string id;
    public string discription;
}
