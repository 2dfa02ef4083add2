/*
 * Drives the soldier upgrade list, with stats from parameMane and coin checks from mainParaMana.
 * setContentList caches each row's parts by slot index and wires the row press and release, three
 * level-up buttons and an on/off toggle. The level-up buttons call lvupXX, which repeats
 * parameMane.myLvUp and stops at the first failure. seigen then recomputes seigenID: rows up to it
 * draw normally, the row after it draws as a black silhouette, and the scroll limit follows it.
 * Pressing a row shows next-level deltas, and Update clears them about a second after release.
 * Update also checks affordability again every half second, and myTimeUpdate scales each row's
 * gauge from timer arrays passed in.
 */
using UnityEngine;
using UnityEngine.UI;
using Tween;

/// <summary>
/// 兵士強化リスト
/// </summary>
public class ListSoldierContentMane : ExtendsListContentMane
{

    public ParameMane parameMane;
    public MainParameMana mainParaMana;

	public HeroGraMane heroGraMane;

	/// <summary>
	/// Per-slot caches filled by setContentList and indexed by list slot; content IDs come from
	/// uiScrollC whenever data is needed.
	/// </summary>
	SoldierListContent_OnOff[] SLCOnOff;
	Button[] buttonLVUP;
	Button[] buttonLVUP10;
	Button[] buttonLVUP100;
	Button[] buttonOnOff;
	Image[] contentListGauge;
	Image[] imageIcon;
	Image[] bikkuriIcon;
	Text[] textLVUP10;
    Text[] textLVUP100;
    Text[] textName;
	Text[] textLV;
	Text[] textHP;
	Text[] textATK;
	Text[] textSPEED;
	Text[] textAddTime;
	Text[] textCost;
	Text[] textLvUpTitle;
	Text[] textPHP;
	Text[] textPATK;
	Text[] textPSPEED;
	Text[] textPAddTime;

	/// <summary>
	/// nextStatOn marks slots that currently show next-level deltas; nextStatOffTime holds the
	/// seconds left before they go back, and only buttonUp sets it.
	/// </summary>
	bool[] nextStatOn;
	float[] nextStatOffTime;

	/// <summary>
	/// Last unlocked content ID from parameMane.getOnLvMy; itemUpdate and lvUpButtonUpd2 compare
	/// rows against it and seigenID + 1.
	/// </summary>
	int seigenID;

	//リストコンテントの設定とリスナ設定
	public override void setContentList(GameObject[] contentList)
	{
		this.contentList = contentList;
		int num = contentList.Length; //リスト上に表示されているアイテムの数

		buttonLVUP = new Button[num];
		buttonLVUP10 = new Button[num];
        buttonLVUP100 = new Button[num];
        buttonOnOff = new Button[num];
		SLCOnOff = new SoldierListContent_OnOff[num];
		contentListGauge = new Image[num];
		imageIcon = new Image[num];
		bikkuriIcon = new Image[num];
		textLVUP10 = new Text[num];
        textLVUP100 = new Text[num];
        textName = new Text[num];
		textLV = new Text[num];
		textHP = new Text[num];
		textATK = new Text[num];
		textSPEED = new Text[num];
		textPHP = new Text[num];
		textPATK = new Text[num];
		textPSPEED = new Text[num];
		textAddTime = new Text[num];
		textPAddTime = new Text[num];
		textCost = new Text[num];
		textLvUpTitle = new Text[num];
		nextStatOn = new bool[num];
		nextStatOffTime = new float[num];


		for (int i = 0; i < num; i++)
		{
			var a = contentList[i];
			var lc = a.GetComponent<SoldierListContent>();

			//gameObjectsで取得
			buttonLVUP[i] = lc.buttonLVUP;
			buttonLVUP10[i] = lc.buttonLVUP10;
            buttonLVUP100[i] = lc.buttonLVUP100;
            buttonOnOff[i] = lc.buttonOnOff;

			SLCOnOff[i] = lc.SLCOnOff;

			contentListGauge[i] = lc.contentListGauge;

			imageIcon[i] = lc.imageIcon;

			bikkuriIcon[i] = lc.bikkuriIcon;

			//コンポーネント取得（パネル持ち）と設置
			//変数代入
			var bson = a.GetComponent<ButtonScriptUpDownExit>();

			bson.buttonId = i;

			bson.up = buttonUp;
			bson.down = buttonDown;


			var butsonLVUP = lc.buttonCLVUP;
			var butsonLVUP10 = lc.buttonCLVUP10;
            var butsonLVUP100 = lc.buttonCLVUP100;
            var butsonOnOff = lc.buttonCOnOff;

			// All four buttons report the same slot index; the on/off button gets no up or down
			// handler, so pressing it does not show deltas.
			butsonLVUP10.buttonId = butsonLVUP100.buttonId = butsonLVUP.buttonId = butsonOnOff.buttonId = i;
			butsonLVUP10.up = butsonLVUP100.up = butsonLVUP.up = buttonUp;
			butsonLVUP10.down = butsonLVUP100.down = butsonLVUP.down = lvUpButtonDown;
			butsonLVUP.click = buttonClick;
			butsonLVUP10.click = button10Click;
            butsonLVUP100.click = button100Click;
            butsonOnOff.click = buttonOnOffClick;

			//textObjectsで取得
			textLVUP10[i] = lc.textLVUP10;
            textLVUP100[i] = lc.textLVUP100;
            textName[i] = lc.textName;
			textLV[i] = lc.textLV;
			textHP[i] = lc.textHP;
			textATK[i] = lc.textATK;
			textSPEED[i] = lc.textSPEED;
			textAddTime[i] = lc.textAddTime;
			textPHP[i] = lc.textPHP;
			textPATK[i] = lc.textPATK;
			textPSPEED[i] = lc.textPSPEED;
			textPAddTime[i] = lc.textPAddTime;
			textCost[i] = lc.textCost;
			textLvUpTitle[i] = lc.textLvUpTitle;

		}

		// The item count given to the scroll controller is getMySyuTimeMax() minus one.
		uiScrollC.setItemTimes(parameMane.getMySyuTimeMax()- 1);

		seigen();
    }

	/// <summary>
	/// Ends the delta view for a slot: setTextButtonUpdate rewrites the current stats and blanks
	/// the four delta texts.
	/// </summary>
	void currentStatOnFunc(int listID)
	{
		nextStatOn[listID] = false;
		int ii = uiScrollC.getContentIDFromListID(listID);
		var d = parameMane.getMyLvUpStat(ii);
		setTextButtonUpdate(listID, d);
	}

	void nextStatOnFunc(int listID)
	{
		int ii = uiScrollC.getContentIDFromListID(listID);
		var d = parameMane.getMyLvUpStat(ii);

		// Stats one level ahead; setTextButtonDown shows each value as this minus the current one.
		var d2 = parameMane.getMyLvUpStatPlus(ii,1);
		
		setTextButtonDown(listID, d,d2);
		nextStatOn[listID] = true;
	}

	//listscriptを押した時のイベント
	public void buttonUp(int listID)   //t バウンドをして元に戻ったボタンのリスト上のIDです
	{
		// On release the deltas are shown and a 1-second timer starts; buttonDown shows them with
		// no timer, so they stay while the press is held.
		uiScrollC.buttonUp();

		nextStatOnFunc(listID);
		nextStatOffTime[listID] = 1.0F;

	}

	public void buttonDown(int listID)     //t スクロールで移動した先のボタンのリスト上のIDです
	{
		uiScrollC.buttonDown();
		nextStatOnFunc(listID);

	}

	public void lvUpButtonDown(int listID)     //t ＬＶＵＰボタンが押されたときのリスト上のＩＤです
	{
		buttonDown(listID);
	}

	//ListButtonを押した時のイベント

	public void buttonClick(int listID)     //t ボタンが押されたときのリスト上のID
	{
		// Clicks on a non-interactable button are ignored; lvUpButtonUpd2 sets interactable from
		// the coin check every half second.
		if(!buttonLVUP[listID].interactable)
		{
			return;
		}
		
		lvupXX(listID,1);

        SE.buy();
    }

	public void button10Click(int listID)     //t ボタンが押されたときのリスト上のID
	{
		if (!buttonLVUP10[listID].interactable)
		{
			return;
		}

		int ii = uiScrollC.getContentIDFromListID(listID);

		var d = parameMane.getMyLvUpStat(ii);
		int lvv = d.lv;

		// Levels up to the next multiple of the step for the current tier (10, 100 or 1000). Level
		// 37 gets 3 and reaches 40, level 1234 gets 66 and reaches 1300, and level 2500 gets 500
		// and reaches 3000; a level already on a multiple gets the full step.
		if (lvv >= 2000)
		{
			int tx = 1000 - lvv % 1000;
			lvupXX(listID, tx);
		}
		else if (lvv >= 1000)
		{
			int tx = 100 - lvv % 100;
			lvupXX(listID, tx);
		}
		else
		{
			int tx =10 - lvv % 10;
			lvupXX(listID, tx);
		}

		SE.buy();
	}

    public void button100Click(int listID)     //t ボタンが押されたときのリスト上のID
    {
        if (!buttonLVUP100[listID].interactable)
        {
            return;
        }

        int ii = uiScrollC.getContentIDFromListID(listID);

        var d = parameMane.getMyLvUpStat(ii);
        int lvv = d.lv;

        // Same rounding with larger steps: level 37 gets 63 and reaches 100, level 1234 gets 766
        // and reaches 2000, and level 2500 gets 2500 and reaches 5000.
        if (lvv >= 2000)
        {
            int tx = 5000 - lvv % 5000;
            lvupXX(listID, tx);
        }
        else if (lvv >= 1000)
        {
            int tx = 1000 - lvv % 1000;
            lvupXX(listID, tx);
        }
        else
        {
            int tx = 100 - lvv % 100;
            lvupXX(listID, tx);
        }

        SE.buy();
    }

	public void buttonOnOffClick(int listID)     //t ボタンが押されたときのリスト上のID
	{
		SE.ok();
		

		int ii = uiScrollC.getContentIDFromListID(listID);

        


        // The toggle is stored by content ID, and lvUpButtonUpd then redraws the on/off state of
        // every visible slot.
        mainC.myMana.myOnOffFunc(ii);

        lvUpButtonUpd();
	}

	//表示上位置制限の設定
	public void seigen()
	{
		seigenID = parameMane.getOnLvMy();
		// The scroll controller gets one more than the last unlocked ID, so the next locked
		// soldier row can still be reached.
		uiScrollC.setSeigenTime(seigenID + 1);
    }

	private void lvupXX(int listID,int times)
	{
		int ii = uiScrollC.getContentIDFromListID(listID);
		bool renzoku = false;
		

		// At most `times` level-ups; the first failure, such as running out of coins, ends the
		// loop. renzoku records whether at least one succeeded.
		for (int i = 0; i < times; i++)
		{
			bool dd = parameMane.myLvUp(ii);
			if (dd)
			{
				renzoku = true;
			}
			else
			{
				break;
			}

		}

		if (renzoku)
		{
			// Runs only after at least one success: redraw the row, play the pop tween, and
			// recompute seigen because a new unlock can move the limit.
			currentStatOnFunc(listID);
			TweenSXY.Add(contentList[listID], 0.15f, 1f).From(1.035f).Delay(0.1f);
			seigen();
		}
		
	}




	//アイテム表示を更新のとき
	public void updateItem()
	{
	}



	//アイテム表示更新のための関数
	public override void itemUpdate(GameObject content, int listID, int myid)     //con 今回表示する内容が入っているリストのコンテントです
	{                                                        //num このコンテントのリスト上でのＩＤです

		dataMyPrame d = parameMane.getMyLvUpStat(myid);


		// The x10 and x100 labels follow the same level tiers that button10Click and
		// button100Click use to choose their step.
		if (myid <= seigenID)
		{
			textName[listID].text = d.name;
			imageIcon[listID].sprite = heroGraMane.getSoldier(myid,10);
			imageIcon[listID].color = Color.white;

			if (d.lv >= 2000)
			{
				textLVUP10[listID].text = "x1000";
				textLVUP100[listID].text = "x5000";
			}
			else if (d.lv >= 1000)
			{
				textLVUP10[listID].text = "x100";
				textLVUP100[listID].text = "x1000";
			}
			else
			{
				textLVUP10[listID].text = "x10";
				textLVUP100[listID].text = "x100";
			}

		}else if(myid==seigenID+1)
		{
			// The next locked soldier shows a black-tinted sprite with a hidden name.
			textName[listID].text = "? ? ? ?";
			imageIcon[listID].sprite = heroGraMane.getSoldier(myid, 10);
			imageIcon[listID].color = Color.black;
		}

		setTextButtonUpdate(listID, d);

	}


	public void OnEnable()
	{
		if (contentList == null)
		{
			return;
		}
		int num = contentList.Length;
		int[] conntentIDs = uiScrollC.getContentListID();

		for (int i = 0; i < num; i++)
		{
			// conntentIDs is indexed by slot and gives the content ID shown in that slot.
			dataMyPrame d = parameMane.getMyLvUpStat(conntentIDs[i]);

			setTextButtonUpdate(i, d);
		}
	}

	/// <summary>
	/// 表示○ボタンにランク表示
	/// </summary>
	private void lvUpButtonUpd()
	{
		if(contentList==null)
		{
			return;
		}
		int num = contentList.Length;
		int[] conntentIDs = uiScrollC.getContentListID();

		for (int i = 0; i < num; i++)
		{
			dataMyPrame d = parameMane.getMyLvUpStat(conntentIDs[i]);

			lvUpButtonUpd2(i, d);
		}
	}

	private void lvUpButtonUpd2(int listID, dataMyPrame t)
	{
		double nextCost = t.coinNextCost;

		string cost = "";

		// The next locked row turns off all three level-up buttons, greys its cost and title, and
		// still shows the stored on/off state before returning.
		if (uiScrollC.getContentIDFromListID(listID) == seigenID + 1)
        {
            buttonLVUP[listID].interactable = false;

            cost = "<color=#333333BA>" + L.Tani(nextCost) + "</color>";
            textLvUpTitle[listID].text = "<color=#333333BA>" + L.g("獲得") + "</color>";

            buttonLVUP10[listID].targetGraphic.gameObject.SetActive(false);
            buttonLVUP10[listID].interactable = false;
            buttonLVUP100[listID].targetGraphic.gameObject.SetActive(false);
            buttonLVUP100[listID].interactable = false;

            bikkuriIcon[listID].enabled = false;
            
            SLCOnOff[listID].activeFlase();
            // A stored on/off value of 0 is drawn as on; any other value is drawn as off.
            if (mainC.myMana.getMyOnOff(t.id) == 0)
            {
                SLCOnOff[listID].on();
            }
            else
            {
                SLCOnOff[listID].off();
            }

            textCost[listID].text = cost;
            return;
		}

		if (mainC.myMana.getMyOnOff(t.id) == 0)
        {
            SLCOnOff[listID].on();
        }
        else
        {
            SLCOnOff[listID].off();
        }

        // One coin check on coinNextCost sets the interactable state of all three level-up
        // buttons.
        bool XLvUpEnable = mainParaMana.coinIsUP(nextCost);

		if (!XLvUpEnable)
		{
			cost = "<color=#933b37>" + L.Tani(nextCost) + "</color>";
			// The exclamation icon shows only when the row is affordable and still at level 0.
			bikkuriIcon[listID].enabled = false;
		}
		else
		{
			cost = L.Tani(nextCost);

			if(t.lv==0)
			{
				bikkuriIcon[listID].enabled = true;
			}else
			{
				bikkuriIcon[listID].enabled = false;
			}

        }

		// && binds tighter than ||, so the x10 button is hidden when (lv ≤ 10 and resetTimes < 30)
		// or lv ≤ 1; for example, level 5 with 30 resets shows it, while level 1 never does. The
		// x100 button uses 40 in the same way.
		if (t.lv <= 10&&mainParaMana.resetTimes<30 || t.lv <= 1)
		{
			buttonLVUP10[listID].targetGraphic.gameObject.SetActive(false);
			buttonLVUP10[listID].interactable = false;
        }
		else
		{
			buttonLVUP10[listID].targetGraphic.gameObject.SetActive(true);
            buttonLVUP10[listID].interactable = XLvUpEnable;
        }

        if (t.lv <= 40 && mainParaMana.resetTimes < 30 || t.lv <= 1)
        {
            buttonLVUP100[listID].targetGraphic.gameObject.SetActive(false);
            buttonLVUP100[listID].interactable = false;
        }
        else
        {
            buttonLVUP100[listID].targetGraphic.gameObject.SetActive(true);
            buttonLVUP100[listID].interactable = XLvUpEnable;
        }

        buttonLVUP[listID].interactable = XLvUpEnable;


		// At level 0 the title reads as an acquire action and the on/off toggle is hidden.
		if (t.lv == 0)
		{
			textLvUpTitle[listID].text = L.g("獲得");
			SLCOnOff[listID].activeFlase();
		}else
		{
			textLvUpTitle[listID].text = L.g("レベルアップ");
			SLCOnOff[listID].activeTrue();
		}


        textCost[listID].text = cost;
	}

	private void setTextButtonUpdate(int listID, dataMyPrame t)
	{
		textLV[listID].text = t.lv + "";

		textHP[listID].text = L.Tani(t.hp) + "";
		textATK[listID].text = L.Tani(t.atk) + "";
		// Speed is kept in hundredths, so 250 shows as 2.50.
		textSPEED[listID].text = (t.speed/100.0f).ToString("N2") + "";
		textAddTime[listID].text = t.addTime.ToString("N1") + L.g("秒");


		// Blanking the delta texts here is what ends the delta view whenever current stats are
		// redrawn.
		textPHP[listID].text =
		textPATK[listID].text =
		textPSPEED[listID].text =
		textPAddTime[listID].text = "";

		lvUpButtonUpd2(listID, t);

	}
	private void setTextButtonDown(int listID, dataMyPrame t,dataMyPrame t2)
	{

		// When the next level is 1, nothing is written and the delta texts keep their current
		// content.
		if(t2.lv==1)
		{
			return;
		}

        string pHP = "+" + L.Tani(t2.hp - t.hp);

        // Changed values show in #66DDFF and unchanged ones in white, so a zero delta still
        // appears as "+0".
        if (t.hp != t2.hp)
        {
            pHP = "<color=#66DDFF>" + pHP + "</color>";
        }else
        {
            pHP = "<color=#FFFFFF>" + pHP + "</color>";
        }

        textPHP[listID].text = pHP;


        string atkUp = "+" + L.Tani(t2.atk - t.atk);

        if (t.atk != t2.atk)
        {
            atkUp = "<color=#66DDFF>" + atkUp + "</color>";
        }
        else
        {
            atkUp = "<color=#FFFFFF>" + atkUp + "</color>";
        }

        textPATK[listID].text = atkUp;



		string aa = "+" + ((t2.speed- t.speed) / 100.0f).ToString("N2") + "";

		if (t.speed != t2.speed)
		{
            aa = "<color=#66DDFF>" + aa + "</color>";
        }
		else
		{
            aa = "<color=#FFFFFF>" + aa + "</color>";
        }

        textPSPEED[listID].text = aa;

		// addTime goes down as levels rise, so the difference is negated and shown with a minus
		// sign: 3.0 to 2.5 shows as -0.5 plus the seconds unit.
		string ff = "-" + (-(t2.addTime - t.addTime)).ToString("N1") + L.g("秒");

		if (t.addTime != t2.addTime)
		{
			ff =  "<color=#66DDFF>" + ff + "</color>";
        }
		else
		{
			ff =  "<color=#FFFFFF>" + ff + "</color>";
        }

        textPAddTime[listID].text = ff+"";


	}

	public void myTimeUpdate(float[] myTime, float[] myTimeMax)
	{
		if (!uiScrollC.gameObject.activeInHierarchy || contentList == null)
		{
			return;
		}
		int[] conntentIDs = uiScrollC.getContentListID();

		int num = contentList.Length;
		for (int i = 0; i < num; i++)
		{
			int ii = conntentIDs[i];

			// Passing 0 gives the current level. A row at level 0 gets a 0.01 sliver; otherwise
			// the gauge width is myTime / myTimeMax for that content ID, so 1.5 of 3 gives 0.5.
			int aa = parameMane.getMyLvUpStatPlus(ii,0).lv;

			if (aa > 0)
			{
				var s = contentListGauge[i].rectTransform.localScale;
				s.x = myTime[ii] / myTimeMax[ii];
				contentListGauge[i].rectTransform.localScale = s;
            }
			else
			{
				var s = contentListGauge[i].rectTransform.localScale;
				s.x = 0.01f;
				contentListGauge[i].rectTransform.localScale = s;
			}

		}
	}
	/// <summary>
	/// Timer for the half-second affordability refresh done by lvUpButtonUpd in Update.
	/// </summary>
	float updtime;
	/// <summary>
	/// Batches the delta-timer checks into steps of just over 0.8 s; each step subtracts the whole
	/// batched time.
	/// </summary>
	float nextStatOnTime;

    private void Update()
    {
        updtime += Time.deltaTime;

        if (updtime >= 0.5f)
		{
			updtime = 0;
			lvUpButtonUpd();
		}

		nextStatOnTime += Time.deltaTime;

		if(nextStatOnTime>0.8f)
		{
			int num = contentList.Length;
			for (int i = 0; i < num; i++)
			{
				if (nextStatOn[i])
				{
					if (nextStatOffTime[i] > 0)
					{
						// Because whole batches are subtracted, deltas go back at a batch
						// boundary, a little after the 1-second mark rather than exactly on it.
						nextStatOffTime[i] -= nextStatOnTime;
						if (nextStatOffTime[i] <= 0)
						{
							currentStatOnFunc(i);
						}
					}
				}
			}
			nextStatOnTime = 0;
		}

    }

}
