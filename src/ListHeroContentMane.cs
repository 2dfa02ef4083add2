using UnityEngine;
using UnityEngine.UI;
using Tween;

/// <summary>
/// 勇者強化リスト: the hero (0) and skills 1-12 in ParameMane's order. Levels are bought through
/// ParameMane.heroSkillLVUP while the coins pay and the skill's condition holds; skill 11 (another
/// world) is the rebirth, bought after a yes/no window.
/// </summary>
public class ListHeroContentMane : ExtendsListContentMane
{
	public ParameMane parameMane;
	public MainParameMana mainParaMana;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;

	// The list order: each skill follows the one that reveals it.
	static readonly int[] narabi = { 0, 1, 2, 12, 3, 4, 5, 10, 6, 7, 8, 9, 11 };
	const int betusekaiID = 11;

	HeroListContent[] lc;
	float updtime;

	public override void setContentList(GameObject[] contentList)
	{
		this.contentList = contentList;
		int num = contentList.Length;
		lc = new HeroListContent[num];
		for (int i = 0; i < num; i++)
		{
			lc[i] = contentList[i].GetComponent<HeroListContent>();

			var bson = contentList[i].GetComponent<ButtonScriptUpDownExit>();
			bson.buttonId = i;
			bson.up = buttonUp;
			bson.down = buttonDown;

			lc[i].buttonCLVUP.buttonId = lc[i].buttonCLVUP10.buttonId = lc[i].buttonCLVUP100.buttonId = i;
			lc[i].buttonCLVUP.down = lc[i].buttonCLVUP10.down = lc[i].buttonCLVUP100.down = buttonDown;
			lc[i].buttonCLVUP.up = lc[i].buttonCLVUP10.up = lc[i].buttonCLVUP100.up = buttonUp;
			lc[i].buttonCLVUP.click = buttonClick;
			lc[i].buttonCLVUP10.click = button10Click;
			lc[i].buttonCLVUP100.click = button100Click;
		}
		// UIScroll takes the last index, as the soldier list gives it.
		uiScrollC.setItemTimes(narabi.Length - 1);
	}

	int contentID(int listID)
	{
		return narabi[uiScrollC.getContentIDFromListID(listID)];
	}

	public void OnEnable()
	{
		if (contentList == null)
		{
			return;
		}
		for (int i = 0; i < contentList.Length; i++)
		{
			setText(i);
		}
	}

	public void buttonUp(int listID)
	{
		uiScrollC.buttonUp();
	}

	public void buttonDown(int listID)
	{
		uiScrollC.buttonDown();
		// The hero's row previews the next level's gains while pressed.
		if (contentID(listID) == 0)
		{
			dataMyPrame t = parameMane.getHeroLvUpStat();
			dataMyPrame t2 = parameMane.getHeroLvUpStat(t.lv + 1, true);
			lc[listID].textPHP.text = "<color=#66DDFF>+" + L.Tani(t2.hp - t.hp) + "</color>";
			lc[listID].textPATK.text = "<color=#66DDFF>+" + L.Tani(t2.atk - t.atk) + "</color>";
			lc[listID].textPSPEED.text = "<color=#66DDFF>+" + ((t2.speed - t.speed) / 100.0f).ToString("N2") + "</color>";
		}
	}

	public void buttonClick(int listID)
	{
		if (!lc[listID].buttonLVUP.interactable)
		{
			return;
		}
		// 別世界 asks first: buying it starts the run again.
		if (contentID(listID) == betusekaiID)
		{
			SkillParame sp = parameMane.getSkillParame(betusekaiID);
			mainC.windowUIMana.onYesNoWindow(sp.name, sp.setumei + "\n" + sp.zyouken, L.g("はい"), L.g("閉じる"), betusekai);
			return;
		}
		lvupXX(listID, 1);
		SE.buy();
	}

	public void button10Click(int listID)
	{
		if (lc[listID].buttonLVUP10.interactable)
		{
			lvupXX(listID, 10);
			SE.buy();
		}
	}

	public void button100Click(int listID)
	{
		if (lc[listID].buttonLVUP100.interactable)
		{
			lvupXX(listID, 100);
			SE.buy();
		}
	}

	void betusekai()
	{
		if (parameMane.heroSkillLVUP(betusekaiID) != -1)
		{
			mainParaMana.skillReset();
		}
	}

	// Levels up one at a time and stops at the maximum level, or at the first level that cannot be
	// paid or whose condition fails.
	void lvupXX(int listID, int times)
	{
		int id = contentID(listID);
		bool renzoku = false;
		for (int i = 0; i < times; i++)
		{
			SkillParame sp = parameMane.getSkillParame(id);
			if ((sp.maxlv != 0 && sp.lv >= sp.maxlv) || !parameMane.skillZyouken(sp) || parameMane.heroSkillLVUP(id) == -1)
			{
				break;
			}
			renzoku = true;
		}
		if (renzoku)
		{
			TweenSXY.Add(contentList[listID], 0.15f, 1f).From(1.035f).Delay(0.1f);
			OnEnable();
		}
	}

	public override void itemUpdate(GameObject content, int listID, int num)
	{
		setText(listID);
	}

	void setText(int listID)
	{
		int id = contentID(listID);
		HeroListContent c = lc[listID];
		SkillParame sp = parameMane.getSkillParame(id);

		c.hero.SetActive(id == 0);
		c.skill.SetActive(id != 0);
		// The auto-seal entry has its options window (WindowUIMana.onZitouHuinOption).
		c.option.SetActive(id == 12 && sp.lv > 0);
		c.imageIcon.sprite = skillTounokakeraGraMane.skill[id];
		c.textName.text = sp.name;
		c.textLV.text = sp.setumei == string.Empty && id != 0 ? "" : "LV " + sp.lv;
		if (id == 0)
		{
			dataMyPrame t = parameMane.getHeroLvUpStat();
			c.textHP.text = L.Tani(t.hp);
			c.textATK.text = L.Tani(t.atk);
			c.textSPEED.text = (t.speed / 100.0f).ToString("N2");
			c.textPHP.text = c.textPATK.text = c.textPSPEED.text = "";
		}
		else
		{
			c.textSetumei.text = sp.setumei;
			c.textZyouken.text = sp.zyouken == string.Empty || parameMane.skillZyouken(sp) ? sp.zyouken : "<color=#933b37>" + sp.zyouken + "</color>";
			c.textGenzai.text = sp.setumei == string.Empty ? "" : L.g("現在");
			c.textAtai.text = sp.prmae;
		}
		lvUpButtonUpd(listID, id, sp);
	}

	// A level is open when the skill is shown, its condition holds and the coins pay for it.
	void lvUpButtonUpd(int listID, int id, SkillParame sp)
	{
		HeroListContent c = lc[listID];
		bool mieru = id == 0 || sp.setumei != string.Empty;
		bool max = sp.maxlv != 0 && sp.lv >= sp.maxlv;
		bool kau = mieru && !max && parameMane.skillZyouken(sp) && mainParaMana.coinIsUP(sp.coinNextCost);
		c.buttonLVUP.interactable = kau;
		c.buttonLVUP10.interactable = c.buttonLVUP100.interactable = kau && id != betusekaiID;
		c.textLvUpTitle.text = !mieru || max ? "" : sp.lv == 0 ? L.g("獲得") : L.g("レベルアップ");
		c.textCost.text = !mieru || max ? "" : kau ? L.Tani(sp.coinNextCost) : "<color=#933b37>" + L.Tani(sp.coinNextCost) + "</color>";
		c.bikkuriIcon.enabled = kau && sp.lv == 0;
	}

	private void Update()
	{
		updtime += Time.deltaTime;
		// Affordability follows the coins every 0.5 seconds.
		if (updtime >= 0.5f && contentList != null)
		{
			updtime = 0;
			for (int i = 0; i < contentList.Length; i++)
			{
				int id = contentID(i);
				lvUpButtonUpd(i, id, parameMane.getSkillParame(id));
			}
		}
	}
}
