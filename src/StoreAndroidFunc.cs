/*
 * Sells five crystal products through the Prime31 GoogleIAB plugin. Update waits two seconds and
 * initializes billing, then, once the event listener reports initLoadOk == 1, waits two more
 * seconds and queries inventory once. A purchase runs buy, then buySuccess or buyFailed; the
 * loading flag blocks another purchase until that path ends, and with checkServer 0 the receipt
 * goes through shopWrite before buyCrystal_CheckEnd or buyCrystal_Cheat is called.
 */
using UnityEngine;
using Prime31;

public class StoreAndroidFunc : MonoBehaviour
{
    public GameObject loadBack;
    public GoogleIABEventListener gIABEventL;

    public ShopParameMane shopParameMane;
    public int checkServer;/* 0:オリジナル */
    public ListShopContentMane listShopContentManeC;

    float initTime=0;
    bool initOk = false;
    float storeLoadTime = 0;
    bool storeLoadOk = false;
    public bool loading = false;
    public string loadNowStoreID;
    /// <summary>
    /// An ID's index here is the product number used by buy, the price order and the shop
    /// callbacks.
    /// </summary>
    string[] storeIDData = new string[] { "crystal1f", "crystal2f", "crystal3f", "crystal4f", "crystal5f" };

	// Use this for initialization
	void init(){
        string key = "GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
        GoogleIAB.init(key);
        initOk = true;
	}

    /// <summary>
    /// Linear lookup; an ID not in the list returns 0, the same as crystal1f.
    /// </summary>
    int getStoreID(string storeID)
    {
        int num = storeIDData.Length;
        for (int i = 0; i < num; i++)
        {
            if (storeIDData[i] == storeID)
            {
                return i;
            }
        }
        return 0;
    }

    void storeLoad()
    {
        GoogleIAB.queryInventory(storeIDData);
        storeLoadOk = true;
    }

    /// <summary>
    /// Reorders prices into storeIDData order in place: with id {crystal3f, crystal1f}, price 0
    /// goes to slot 2 and price 1 to slot 0. The copy in s keeps originals from being overwritten
    /// mid-loop; id needs at least as many entries as costStr.
    /// </summary>
    public void storeLoadSuccess(string[] costStr, string[] id)
    {
        int num = costStr.Length;
        string[] s = new string[num];
        for (int i = 0; i < num; i++)
        {
            s[i] = costStr[i];
        }
        for (int i = 0; i < num; i++)
        {
            costStr[getStoreID(id[i])] = s[i];
        }
        shopParameMane.setStoreCost(costStr);
    }

    public void buy(int id)
    {
        // While a purchase is pending, further buy calls are ignored.
        if (!loading)
        {
            loading = true;
            // id indexes storeIDData directly and is remembered for buyFailed.
            loadNowStoreID = storeIDData[id];
            GoogleIAB.purchaseProduct(loadNowStoreID);
            loadBack.SetActive(true);
            listShopContentManeC.startLoadEnd();
        }
    }

    public void buySuccess(string storeID, string orderID,string packageName,string productId,string signature,string signatureData)
    {
        /* ●storeIDで識別する処理 */
        GoogleIAB.consumeProduct(storeID);
        // Crystals are credited here, before any server check; the check only chooses between
        // buyCrystal_CheckEnd and buyCrystal_Cheat.
        shopParameMane.buyCrystal_Success(getStoreID(storeID));
        if (checkServer == 0)
        {
            // loading stays true until buySuccess_checkEnd is called back with the result.
            shopParameMane.mainParaMana.shopWrite.checkSendAndroid(storeID, getStoreID(storeID), orderID, packageName, productId, signature, signatureData, buySuccess_checkEnd);
        }
        else
        {
            buySuccess_checkOK(storeID, orderID);
        }
    }

    void buySuccess_checkEnd(string storeID,string orderID,int ch)
    {
        // Only 1 counts as passed; any other result takes the NG path.
        if (ch == 1)
        {
            buySuccess_checkOK(storeID,orderID);
        }
        else
        {
            buySuccess_checkNG(storeID);
        }
    }

    void buySuccess_checkOK(string storeID,string orderID)
    {
        loading = false;
        loadNowStoreID = string.Empty;
        shopParameMane.buyCrystal_CheckEnd(getStoreID(storeID));
        loadBack.SetActive(false);
        listShopContentManeC.startLoadEnd(); 
    }

    void buySuccess_checkNG(string storeID)
    {
        shopParameMane.buyCrystal_Cheat(getStoreID(storeID));
        shopParameMane.mainC.windowUIMana.onMessegeWindow(L.g("エラー"), L.g("閉じる"));
        loading = false;
        loadBack.SetActive(false);
        listShopContentManeC.startLoadEnd();
    }

    public void buyFailed(int response)
    {
        // For response 7 the remembered product is consumed; every failure then clears loading and
        // hides the overlay.
        if (response == 7)
        {
            GoogleIAB.consumeProduct(loadNowStoreID);
        }
        loading = false;
        loadBack.SetActive(false);
        listShopContentManeC.startLoadEnd();
    }

    // Update is called once per frame
    void Update()
    {
        if (!initOk)
        {
            initTime += Time.deltaTime;
            if (initTime >= 2) init();
        }
        else if (!storeLoadOk && gIABEventL.initLoadOk == 1)
        {
            storeLoadTime += Time.deltaTime;
            if (storeLoadTime > 2) storeLoad();
        }
    }
}
