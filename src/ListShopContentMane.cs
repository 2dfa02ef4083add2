/*
 * Drives the scrolling shop list, for rows backed by shopParameMane data. setContentList caches
 * each row's UI parts by slot index and wires the row's press and release events and its two buy
 * buttons to the handlers here. Each handler turns the slot index into a content ID through
 * uiScrollC and branches on that ID: IDs 0–2 spend crystals, ID 3 opens a window, and IDs 4 and up
 * either spend crystals or open a confirmation window that leads to a store purchase. itemUpdate,
 * lvUpButtonUpd and the purchase paths all redraw rows through setTextButtonUpdate.
 * kakinKankakuTime, counted down in Update, stops the second buy button from being used again
 * until it drops below zero.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Tween;

public class ListShopContentMane : ExtendsListContentMane
{

	public ShopParameMane shopParameMane;
	public MainParameMana mainParaMana;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;

	public StoreAndroidFunc storeAndroidFunc;
	public StoreIOSFunc storeIOSFunc;

	public MyManager myManaC;

	public MainGameUI mainUIC;

	/// <summary>
	/// Per-row caches indexed by list slot rather than content ID, all sized to contentList.Length
	/// by setContentList; the slot-to-content mapping comes from uiScrollC on each use.
	/// </summary>
	Button[] buttonLVUP;
	Button[] buttonKounyu2;
	Image[] buttonIcon;
	Image[] imageIcon;
	RectTransform[] imageIconRT;
	Text[] textName;
	Text[] textSetumei;
	Text[] textCost;
	Text[] textKounyu2Cost;
	Text[] textLvUpTitle;
	Text[] textKounyu2Title;
	GameObject[] buttonKounyu2Obj;

	int seigenID;
	/// <summary>
	/// Cooldown in seconds for the second buy button: lvup2 refuses while it is zero or above and
	/// sets it to 4, Update lowers it each frame, and lvup2No sets it back to -1 so cancelling
	/// allows an immediate retry.
	/// </summary>
	float kakinKankakuTime=-1;

	/// <summary>
	/// Item index (content ID minus 4) picked in lvup2, read by lvup2buy when the confirmation's
	/// Yes button fires.
	/// </summary>
	int lvup2ttttt=-1;

	void Update()
	{
		// Only the sign is tested, so letting it keep falling while idle does no harm.
		kakinKankakuTime -= Time.deltaTime;
	}

	//リストコンテントの設定とリスナ設定

	public override void setContentList(GameObject[] contentList)
	{
		this.contentList = contentList;
		int num = contentList.Length;

		buttonLVUP = new Button[num];

		buttonIcon = new Image[num];

		imageIcon = new Image[num];

		imageIconRT = new RectTransform[num];

		textName = new Text[num];
		textSetumei = new Text[num];
		textCost = new Text[num];
		textKounyu2Cost = new Text[num];
		textLvUpTitle = new Text[num];
		textKounyu2Title = new Text[num];
		buttonKounyu2Obj = new GameObject[num];


		for (int i = 0; i < num; i++)
		{
			var a = contentList[i];
			var lc = a.GetComponent<ShopListContent>();

			//gameObjectsで取得
			buttonLVUP[i] = lc.buttonLVUP;

			buttonIcon[i] = lc.buttonIcon;

			imageIcon[i] = lc.imageIcon;
			imageIconRT[i] = lc.imageIconRT;


			//コンポーネント取得（パネル持ち）と設置
			//変数代入
			var bson = a.GetComponent<ButtonScriptUpDownExit>();

			// buttonId is the slot index passed back to every handler; the handlers turn it into a
			// content ID with uiScrollC.getContentIDFromListID.
			bson.buttonId = i;

			bson.up = buttonUp;
			bson.down = buttonDown;


			var butsonLVUP = lc.buttonCLVUP;

			butsonLVUP.buttonId = i;

			butsonLVUP.up = buttonUp;
			// Pressing a buy button goes through lvUpButtonDown to buttonDown, so the scroll
			// controller sees the press the same way as a press on the row itself.
			butsonLVUP.down = lvUpButtonDown;
			butsonLVUP.click = buttonClick;


			var butsonLVUP2 = lc.buttonCKounyu2;

			butsonLVUP2.buttonId = i;

			butsonLVUP2.up = buttonUp;
			butsonLVUP2.down = lvUpButtonDown;
			butsonLVUP2.click = buttonClick2;


			textName[i] = lc.textName;
			textSetumei[i] = lc.textSetumei;
			textCost[i] = lc.textCost;
			textKounyu2Cost[i]=lc.textKounyu2Cost;
			textLvUpTitle[i] = lc.textLvUpTitle;
			textKounyu2Title[i] = lc.textKounyu2Title;
			buttonKounyu2Obj[i] = lc.buttonKounyuu2Obj;
		}

		uiScrollC.setItemTimes(7);

		seigen();
    }

    //listscriptを押した時のイベント
    public void buttonUp(int t)   //t バウンドをして元に戻ったボタンのリスト上のIDです
    {
        uiScrollC.buttonUp();
    }


    public void buttonDown(int t)     //t スクロールで移動した先のボタンのリスト上のIDです
    {
        uiScrollC.buttonDown();
    }

    public void lvUpButtonDown(int t)     //t ＬＶＵＰボタンが押されたときのリスト上のＩＤです
    {
        buttonDown(t);
    }
    //ListButtonを押した時のイベント

    public void buttonClick(int t)     //t ボタンが押されたときのリスト上のID
    {
        lvup(t);
        SE.ok();
    }

    public void buttonClick2(int t)     //t ボタンが押されたときのリスト上のID
    {
        lvup2(t);
        SE.ok();
    }

    public void seigen()
    {

    }

    private void lvup(int listID)
    {
        int ii = uiScrollC.getContentIDFromListID(listID);

        var d = shopParameMane.getData(ii);


        // Content IDs 0–2 are crystal purchases, ID 3 opens the option window at no cost, and
        // anything above 3 is a crystal purchase that also hides mainList.
        if (ii <= 2)
        {

            if (ii == 1)
            {
                // ID 1 is refused with a warning while isSkillDowahuOn reports true; ID 2 with a
                // daiyaCost of 0 returns with no redraw.
                if (myManaC.isSkillDowahuOn())
                {
                    mainUIC.setKeikoku(L.g("使用中です"));
                    return;
                }
            }else if(ii==2)
            {
                if (d.daiyaCost == 0)
                {
                    return;
                }
            }


            // The crystals are deducted only when crystalIsUP passes; setCrystalP takes a signed
            // change, so a cost of 50 is passed as -50.
            bool U = mainParaMana.crystalIsUP(d.daiyaCost);
            if (U)
            {
                // Gives the row a pop: after 0.1 s its scale runs from 1.035 back to 1 over 0.15
                // s.
                TweenSXY.Add(contentList[listID], 0.15f, 1f).From(1.035f).Delay(0.1f);
               
                mainParaMana.setCrystalP(-d.daiyaCost);
                shopParameMane.lvUP(ii);

            }

            // Runs whether or not the purchase went through, so every crystal-priced row is
            // checked again against the current crystal count.
            lvUpButtonUpd_daiyaKounyuUpd();


        }else if(ii<=3)
        {
            mainParaMana.windowUIMana.optionOuenFromShop();
        }else
        {
            bool uP = mainParaMana.crystalIsUP(d.daiyaCost);

            if (uP)
            {
                mainParaMana.setCrystalP(-d.daiyaCost);
                shopParameMane.lvUP(ii);

                // After a successful purchase for IDs 4 and up, the main list is closed and no
                // rows are redrawn.
                mainC.mainUIC.mainList.SetActive(false);
            }

        }



    }



    private void lvup2(int listID)
    {
        int ii = uiScrollC.getContentIDFromListID(listID);

        var d = shopParameMane.getData(ii);

        // Below ID 4 a click does nothing; itemUpdate also hides this button for those rows.
        if (ii >= 4)
        {
            // iii indexes fireSordTimes and is stored for lvup2buy; for example, content ID 5
            // gives 1.
            int iii =ii-4;

            if (kakinKankakuTime >= 0)
            {
                return;
            }

            // The cooldown starts before the cap check, so a refusal at the cap still blocks the
            // button for 4 seconds.
            kakinKankakuTime = 4;

            lvup2ttttt = iii;



            int mae = shopParameMane.fireSordTimes[iii];
            int nanndato = myManaC.kakeraParaMana.getDataFromItemID(46).lv;
            int now = (int)mainParaMana.getPto15(12);
            // ok adds the purchase count for this item to getPto15(12); a purchase is refused only
            // when ok reaches 9999 and getNowTime is also past the fixed value.
            int ok = mae + now;
            double nowTime = mainParaMana.getNowTime();

            if (ok >= 9999&& nowTime>1461250800)
            {
                mainC.windowUIMana.yesWindowStart("", L.g("これ以上購入できません。"), L.g("閉じる"), 320);
                return;
            }

            mainC.mainUIC.mainList.SetActive(false);

            string tx = L.g("[0] を購入しますか？");
            tx = tx + "\n   " + L.g("勇者と兵士の攻");
            // Shows the attack bonus from getPara(46, 0) next to getPara(46, mae), with the second
            // value in highlight colour.
            tx = tx + "\n   " + L.g("攻撃力") + " : +" + L.Tani((double)myManaC.kakeraParaMana.getPara(46, 0)) + " → <color=#66DDFF>+" + L.Tani((double)myManaC.kakeraParaMana.getPara(46, mae)) + "</color>";
            tx = tx + "\n\n\n<size=20>" + L.g("ゲームをある程度進めるとク") + "</size>";
            // The [0] placeholder is filled only after all parts are joined, with the item name
            // and the current count mae.
            tx = tx.Replace("[0]", " " + L.g("ファイアソード")+"x"+ mae + " ");

            // The Yes button is labelled with d.strCost; lvup2buy runs on Yes and lvup2No on
            // close.
            mainC.windowUIMana.onYesNoWindow(L.g("ファイアソード"), tx, " " + d.strCost + "  ", L.g("閉じる"),
                lvup2buy,lvup2No, true,430);
        }
    }

    void lvup2buy()
    {
        // Buys by the index saved in lvup2, and the cooldown keeps running.
        storeAndroidFunc.buy(lvup2ttttt);
    }

    void lvup2No()
    {
        kakinKankakuTime = -1;
    }


    public override void itemUpdate(GameObject content, int listID, int contentID)     //con 今回表示する内容が入っているリストのコンテントです
    {                                                        //num このコンテントのリスト上でのＩＤです
        // The sprite and scale are looked up by content ID but written to the slot's own cached
        // components.
        imageIcon[listID].sprite = skillTounokakeraGraMane.shop[contentID];

        float sc = skillTounokakeraGraMane.shopScale[contentID];
        imageIconRT[listID].localScale=new Vector3(sc,sc,1);

        var d = shopParameMane.getData(contentID);

        setTextButtonUpdate(listID,contentID,d);

        // Only rows for IDs 4 and up show the second buy button.
        if(contentID<4)
        {
            buttonKounyu2Obj[listID].SetActive(false);
        }else
        {
            buttonKounyu2Obj[listID].SetActive(true);
        }

    }

	public void OnEnable()
	{
		// Brings the rows up to date on every re-enable; lvUpButtonUpd itself returns early until
		// setContentList has run.
		lvUpButtonUpd();
	}

	/// <summary>
	/// 表示○ボタンにランク表示
	/// </summary>
	public void lvUpButtonUpd()
	{
		// contentList is null until setContentList runs; while the object is inactive the redraw
		// is skipped.
		if (contentList == null||!this.gameObject.activeInHierarchy)
		{
			return;
		}
		int num = contentList.Length;

		for (int i = 0; i < num; i++)
		{
			int ii = uiScrollC.getContentIDFromListID(i);

			var d = shopParameMane.getData(ii);

			setTextButtonUpdate(i, ii, d);
		}

	}

	public void lvUpButtonUpd_daiyaKounyuUpd()
	{
		if (contentList == null || !this.gameObject.activeInHierarchy)
		{
			return;
		}
		int num = contentList.Length;

		for (int i = 0; i < num; i++)
		{
			int ii = uiScrollC.getContentIDFromListID(i);

			// Only rows priced in crystals (all but row 3) change after a crystal purchase, so
			// row 3 is not rebuilt.
			if (ii != 3)
			{
				var d = shopParameMane.getData(ii);

				setTextButtonUpdate(i, ii, d);
			}
		}

	}


	private void lvUpButtonUpd2(int listID, ShopParame t)
	{
		
	}


	public void storeLoadStart()
	{

		// This flips the Button component's enabled flag rather than interactable, so
		// affordability set by setTextButtonUpdate is kept through a store load.
		int num = buttonLVUP.Length;

		for (int i = 0; i < num; i++)
		{
			buttonLVUP[i].enabled = false;

		}

	}

	public void startLoadEnd()
	{

		int num = buttonLVUP.Length;

		for (int i = 0; i < num; i++)
		{
			buttonLVUP[i].enabled = true;

		}

	}



	/// <summary>
	/// For IDs 0–2 and 4 and up, a cost the player cannot cover shows in #933b37 and makes the main
	/// button non-interactable; ID 3 is always interactable and shows no cost or icon.
	/// </summary>
	private void setTextButtonUpdate(int listID, int contentID, ShopParame t)
	{
		textName[listID].text = t.name;
		textSetumei[listID].text = t.setumei;

		if (contentID <= 2)
		{

			if (mainParaMana.crystalIsUP (t.daiyaCost))
			{
				buttonLVUP[listID].interactable = true;
				textCost[listID].text = t.daiyaCost + "";
			} else
			{
				textCost [listID].text = "<color=#933b37>" + t.daiyaCost + "</color>";
				buttonLVUP[listID].interactable = false;
			}
			buttonIcon[listID].enabled = true;
			textLvUpTitle[listID].text = L.g("購入");
		}else if(contentID==3)
		{
			buttonLVUP[listID].interactable = true;
			textCost[listID].text = "";
			buttonIcon[listID].enabled = false;
			textLvUpTitle[listID].text =L.g("応援");
        }
		else if(contentID>=4)
		{
			if (mainParaMana.crystalIsUP (t.daiyaCost))
			{
				buttonLVUP[listID].interactable = true;
				textCost[listID].text = t.daiyaCost + "";
			} else
			{
				textCost [listID].text = "<color=#933b37>" + t.daiyaCost + "</color>";
				buttonLVUP[listID].interactable = false;
			}

			// The second button's cost text is d.strCost, and its state here does not depend on
			// crystals.
			textKounyu2Cost[listID].text = t.strCost + "";
			buttonIcon[listID].enabled = true;
			textLvUpTitle[listID].text = L.g("購入");
			textKounyu2Title[listID].text = L.g("購入");
		}

		lvUpButtonUpd2(listID, t);

	}

}
