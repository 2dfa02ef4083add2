/*
 * Builds ShopParame entries for shop content IDs and grants purchases. getData fills the numeric
 * fields, which is only the coin amount for ID 0. setShopStrData then fills the name, localized
 * description, crystal cost and store price text by contentID. lvUP grants the chosen content. The
 * buyCrystal_ methods forward a fire sword count from a store index to mainParaMana. setStoreCost
 * must have been called before IDs 4–7 show a price string.
 */
using UnityEngine;

public class ShopParameMane : MonoBehaviour {
	public MainGame mainC;
	public MyManager myManaC;
	public MainParameMana mainParaMana;
	public EnemyFloorManager enemyFloorMane;
	public ZikkouSkillManager zikkouSkillManager;
	public ParameMane parameMana;
	public Effect effect;
	string[] storeCostStr;
	// ))課金ストア
	int[] crystalTimes = new int[4]{10,50,110,300};
	public int[] fireSordTimes = new int[4]{1,5,12,35};
	/// <summary>
	/// Read only by getCrystalTimes, which returns 0 for any index past the end.
	/// </summary>
	int[] crystalTimesB = new int[5]{10,65,140,400,600};
	void setShopStrData(ShopParame t){
		int cid = t.contentID;
		string n = string.Empty;
		string s = string.Empty;
		string c = string.Empty;
		int d = 0;
		if(cid == 0){
			n = L.g("究極コイン");
			s = L.g("[0]のコインを獲得する");
			// The [0] placeholder becomes t.i1, which getData sets only for ID 0.
			s = s.Replace("[0]",L.Tani(t.i1)+string.Empty);
			d = 10;
		}else if(cid == 1){
			n = L.g("妖精召喚");
			s = L.g("100秒間、妖精を最上階で大量に召喚する");
			dataMyPrame mPara = parameMana.getHeroLvUpStat();
			string w = s;
			// The attack value shown is mPara.atk times 6 plus 1000; for atk 500 that is 4000.
			s = w + "\nHP : " + 1 + ", " + L.g("攻撃力") + " : " + L.Tani(mPara.atk * 6f + 1000);
			d = 10;
		}else if(cid == 2){
			n = L.g("スキル回復");
			s = L.g("全スキルを回復する。");
			// The cost scales with the skill count: 3 from useSkillTimes gives 12.
			d = zikkouSkillManager.useSkillTimes() * 4;// ))1スキルを全て回復する
		}else if(cid == 3){
			n = L.g("応援");
			s = L.g("面白ければぜ");
		}else if(cid == 4){
		int sIndex = 0;
		n = L.g("ファイアソード");
		s = L.g("ファイアソードを[0]個購");
		s = s + "\n" + L.g("勇者と兵士の攻n");
		// The description compares the bonus at 0 swords with the bonus at this pack's count,
		// which is 1 for ID 4.
		s = s + "\n" + L.g("攻撃力") + " : " + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,0)) + " → <color=#66DDFF>" + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,fireSordTimes[sIndex])) + "</color>";
		s = s.Replace("[0]",fireSordTimes[sIndex]+"");
		// If setStoreCost was never called, c stays empty.
		if(storeCostStr != null)
		c = storeCostStr[sIndex];
		d = crystalTimes[sIndex];

	}else if(cid == 5){

		int sIndex = 1;
		n = L.g("ファイアソード") + " x[0]";
		n = n.Replace("[0]",fireSordTimes[sIndex]+"");
		s = L.g("ファイアソードを[0]個購");
		s = s + "\n" + L.g("勇者と兵士の攻n");
		s = s + "\n" + L.g("攻撃力") + " : " + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,0)) + " → <color=#66DDFF>" + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,fireSordTimes[sIndex])) + "</color>";
		s = s.Replace("[0]",fireSordTimes[sIndex]+"");
		if(storeCostStr != null)
		c = storeCostStr[sIndex];
		d = crystalTimes[sIndex];

	}else if(cid == 6){

		int sIndex = 2;
		n = L.g("ファイアソード") + " x[0]";
		n = n.Replace("[0]",fireSordTimes[sIndex]+"");
		s = L.g("ファイアソードを[0]個購");
		s = s + "\n" + L.g("勇者と兵士の攻n");
		s = s + "\n" + L.g("攻撃力") + " : " + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,0)) + " → <color=#66DDFF>" + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,fireSordTimes[sIndex])) + "</color>";
		s = s.Replace("[0]",fireSordTimes[sIndex]+"");
		if(storeCostStr != null)
		c = storeCostStr[sIndex];
		d = crystalTimes[sIndex];

	}else if(cid == 7){

		int sIndex = 3;
		n = L.g("ファイアソード") + " x[0]";
		n = n.Replace("[0]",fireSordTimes[sIndex]+"");
		s = L.g("ファイアソードを[0]個購");
		s = s + "\n" + L.g("勇者と兵士の攻n");
		s = s + "\n" + L.g("攻撃力") + " : " + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,0)) + " → <color=#66DDFF>" + "+"+L.Tani(myManaC.kakeraParaMana.getPara(46,fireSordTimes[sIndex])) + "</color>";
		s = s.Replace("[0]",fireSordTimes[sIndex]+"");
		if(storeCostStr != null)
		c = storeCostStr[sIndex];
		d = crystalTimes[sIndex];

	}

		t.name = n;
		t.setumei = s;
		t.daiyaCost = d;
		t.strCost = c;
	}
	public void setStoreCost(string[] str){
		storeCostStr = str;
	}
	public ShopParame getData(int contentID){
		ShopParame r = new ShopParame();
		r.contentID = contentID;
		if(contentID == 0){
			// The multiplier is 1 plus 0.0005 per point of para 19, clamped to 1..3. For example,
			// 2000 points gives 2, and 4000 or more caps at 3.
			double rr = 1 + mainParaMana.kakeraParaMana.getPara(19) * 0.0005f;
			if(rr < 1)rr = 1;
			if(rr > 3)rr = 3;
			r.i1 = enemyFloorMane.getCoin(myManaC.bestFloor) * 280 * rr + 100000;
		}
		setShopStrData(r);
		return r;
	}

	public void lvUP(int contentID){
		if(contentID == 0){
			effect.OnKyuukyokuGetCoin();
			// Calls getData(0) again, so the coins granted match the amount the entry shows.
			mainParaMana.setCoinP(getData(0).i1);
		}else if(contentID == 1){
			myManaC.skillTibiYuusyaOnFunc(0.1f);
		}else if(contentID == 2){
			zikkouSkillManager.allSkillKaihuku();
		}else if(contentID >= 4){
			int index = contentID - 4;
			mainParaMana.getItem46FromShop(fireSordTimes[index]);
		}
	}

	public void buyCrystal_Success(int storeIDNum){
		// Here storeIDNum indexes fireSordTimes directly, with no shift of 4.
		mainParaMana.getItem46FromStore_Success(fireSordTimes[storeIDNum]);
	}
	public void buyCrystal_Cheat(int storeIDNum){
		mainParaMana.getItem46FromStore_Cheat(fireSordTimes[storeIDNum]);
	}
	public void buyCrystal_CheckEnd(int storeIDNum){
		mainParaMana.getItem46FromStore_CheckEnd(fireSordTimes[storeIDNum]);
	}
	public int getCrystalTimes(int storeID){
		if(storeID >= crystalTimesB.Length)return 0;
		return crystalTimesB[storeID];
	}
}
