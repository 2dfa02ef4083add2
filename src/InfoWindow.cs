/*
 * Fills an info panel about the hero. infoStart reads hero stats through MyManager, shows hero,
 * basaka and mazin HP/ATK derived from them, and rebuilds a grid of kakera items by cloning a
 * template. infoUpdFunc refreshes the text readout from MainParameMana while the panel is active;
 * mainParaMana must be assigned before either runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindow : MonoBehaviour {
    
	/// <summary>
	/// Template's local position, captured on the first infoSetItem call; zero means not yet
	/// captured, and every clone is offset from it.
	/// </summary>
	Vector3 firstPos = Vector3.zero;
	Color basakaColor = new Color(0.882353F,0,0);
    public MainParameMana mainParaMana;
	private MyManager myManaC;
	public Text windowInfoText;
	public Text windowInfoAnsText;
    public GameObject infoItemObj;
    public GameObject infoItemMiniObj;
    public Text heroHP;
    public Text heroATK;
    public Text basakaHP;
    public Text basakaATK;
    public Text mazinHP;
    public Text mazinATK;
    public Image basakaIm;
    public Image mazinIm;

	/**
		更新メソッド
	*/
	public void infoUpdFunc(){
        if (this.gameObject.activeInHierarchy)
        {
            // The title is fetched only while the text is empty, so it is set once and kept; the
            // data text below is refreshed on every call.
            if (windowInfoText.text == string.Empty)
            {
				windowInfoText.text = mainParaMana.getInfoTitle();
            }
			windowInfoAnsText.text = mainParaMana.getInfoData();
        }
    }
    
	/**
		スタートメソッド
	*/
	public void infoStart(){
		myManaC = mainParaMana.mainC.myMana;
        infoSetItem();
        dataMyPrame herodate = myManaC.getLvMyHeroParame();
        double kakeraHP = herodate.hp;
        double kakeraATK = herodate.atk;

        heroHP.text = L.Tani(kakeraHP);
        heroATK.text = L.Tani(kakeraATK);

        // Basaka is the hero stat times 3 (HP) or 5 (ATK) times item7BaersakaNouryoku; HP 100 with
        // factor 1 gives 300.
        double basakaHPAns = kakeraHP * 3 * myManaC.item7BaersakaNouryoku;
        double basakaAtkAns = kakeraATK * 5 * myManaC.item7BaersakaNouryoku;

        // Mazin adds an unscaled term: HP 100 with factor 1 gives 100*18*1 + 100*14 = 3200.
        double mazinHPAns = (kakeraHP * 18 * myManaC.item7BaersakaNouryoku) + (kakeraHP * 14);
        double mazinAtkAns = (kakeraATK * 10 * myManaC.item7BaersakaNouryoku) + (kakeraATK * 5);

        basakaHP.text = L.Tani(basakaHPAns);
        basakaATK.text = L.Tani(basakaAtkAns);
        mazinHP.text = L.Tani(mazinHPAns);
        mazinATK.text = L.Tani(mazinAtkAns);

        int basakaMazinNum = myManaC.getHeroBsakaMazinNum();
        // 2 reveals both forms; 1 reveals basaka only and masks mazin in black with question
        // marks; any other value masks both.
        if (basakaMazinNum == 2)
        {
            basakaIm.color = basakaColor;
            mazinIm.color = Color.white;
        }
        else
        {
            if (basakaMazinNum == 1)
            {
                basakaIm.color = basakaColor;
                mazinIm.color = Color.black;
                mazinHP.text = mazinATK.text = "?  ?  ?  ?  ?";
            }
            else
            {
                basakaIm.color = Color.black;
                mazinIm.color = Color.black;
                basakaHP.text = basakaATK.text = mazinHP.text = mazinATK.text = "?  ?  ?  ?  ?";
            }
        }
    }

    public void infoSetItem()
    {
        infoItemObj.SetActive(false);
        infoItemMiniObj.SetActive(false);
        int kakeraNum = mainParaMana.kakeraParaMana.itemTimes;
        // Eleven items per row: 23 items give 23/11 + 1 = 3 rows.
        int line = (kakeraNum / 11) + 1;//何行か数える
        float zure = 68.55f;
        GameObject temp = infoItemObj;
        // From five rows on, the smaller template and a 63-unit row step are used.
        if (line >= 5)
        {
            zure = 63;
            temp = infoItemMiniObj;
        }
        // Container height per row count: 3 rows at 68.55 give 30 + 205.65 - 4.55 = 231.1.
        float height = (30) + (line* zure)-4.55f;

        RectTransform parRT = temp.transform.parent.gameObject.GetComponent<RectTransform>();
        //親の高さを行数分に変更
        parRT.sizeDelta = new Vector2(parRT.sizeDelta.x, height);
        
        Sprite[] item = mainParaMana.skillTounokakeraGraMane.item;
        temp.name = "moto";
        if (firstPos == Vector3.zero)
        {
            firstPos = temp.transform.localPosition;
        }
        // The template was just renamed to moto, so only the previous call's clones are destroyed
        // here.
        foreach (Transform child in temp.transform.parent)
        {
            if (child.name != "moto")
            {
                Destroy(child.gameObject);
            }
        }
        if (kakeraNum == 0)
        {
            temp.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            temp.transform.parent.gameObject.SetActive(true);
        }
        for (int i = 0; i < kakeraNum; i++)
        {
            int kakeraID = mainParaMana.kakeraParaMana.getItemID[i];
            // Negative IDs get no entry, but their index i still counts in the layout, leaving a
            // gap.
            if (kakeraID >= 0)
            {
                int kakeraLv = mainParaMana.kakeraParaMana.getItemLv(kakeraID);
                // Clones of the inactive template start inactive, hence the SetActive(true) after
                // filling.
                GameObject tempObj = (GameObject)Instantiate(temp, Vector3.one, Quaternion.identity);
                tempObj.transform.SetParent(temp.transform.parent);
                tempObj.transform.localScale = Vector3.one;
                // The column step is always 68.55 and the row step is zure: item 13 lands at
                // column 2, row 1, firstPos + (137.1, -zure).
                tempObj.transform.localPosition = firstPos + new Vector3(68.55f * (i % 11), -zure * (i / 11));
                InfoItem tempItemObj = tempObj.GetComponent<InfoItem>();
                tempItemObj.ico.sprite = item[kakeraID];
                tempItemObj.lv.text = "" + kakeraLv + "LV";
                tempObj.SetActive(true);
            }
        }
        temp.SetActive(false);
    }
}
