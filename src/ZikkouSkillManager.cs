using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the hero's active skills 6 to 9 (doping, gold rain, warp, ultimate summon) from their
/// buttons. A pressed skill runs for skillTime seconds with the values of
/// ParameMane.getSkillParame, then recovers for kaihukuTime seconds before it can be pressed again.
/// </summary>
public class ZikkouSkillManager : MonoBehaviour {

	public MainGame mainC;
	public ListShopContentMane listShopContentManeC;
	// One button and one time text per skill, in the order 6, 7, 8, 9.
	public GameObject[] skillButton;
	public Text[] skillTimeText;

	//実行時間と回復時間（秒）
	const float skillTime = 30f;
	const float kaihukuTime = 600f;
	const int skillIDStart = 6;
	const int skillNum = 4;

	float[] zikkouNokori = new float[skillNum];
	float[] kaihukuNokori = new float[skillNum];

	//開始時にすること
	public void gameStart(){
		double[] t = ES2Load.LoadDoubleArray (skillNum, "zsKaihuku");
		for (int i = 0; i < skillNum; i++) {
			kaihukuNokori [i] = (float)t [i];
		}
		settingActiveSkill ();
	}

	/// <summary>
	/// Saves the recovery left; a skill still running is saved as a full recovery, since its effect
	/// does not outlast the session.
	/// </summary>
	public void save(){
		double[] t = new double[skillNum];
		for (int i = 0; i < skillNum; i++) {
			t [i] = zikkouNokori [i] > 0 ? kaihukuTime : kaihukuNokori [i];
		}
		ES2Load.Save (t, "zsKaihuku");
	}

	//生まれ変わり
	public void gameReset(){
		for (int i = 0; i < skillNum; i++) {
			if (zikkouNokori [i] > 0) {
				skillOff (i);
			}
			zikkouNokori [i] = kaihukuNokori [i] = 0;
		}
		save ();
		settingActiveSkill ();
	}

	/// <summary>
	/// The items that strengthen skills (8 and 9) are read through ParameMane.getSkillParame when a
	/// skill is pressed, so nothing is kept here.
	/// </summary>
	public void updateItem(){
	}

	//スキルのボタンはLVがあるものだけ表示
	public void settingActiveSkill(){
		for (int i = 0; i < skillNum; i++) {
			skillButton [i].SetActive (mainC.parameMane.getSkillParame (skillIDStart + i).lv > 0);
		}
	}

	//起動時に離れていた時間だけ回復
	public void kidouziParentTimeSkillKaihuku(double seconds){
		for (int i = 0; i < skillNum; i++) {
			kaihukuNokori [i] -= (float)seconds;
			if (kaihukuNokori [i] < 0) {
				kaihukuNokori [i] = 0;
			}
		}
	}

	public void allSkillKaihuku(){
		for (int i = 0; i < skillNum; i++) {
			kaihukuNokori [i] = 0;
		}
	}

	//回復中のスキルの数
	public int useSkillTimes(){
		int r = 0;
		for (int i = 0; i < skillNum; i++) {
			if (kaihukuNokori [i] > 0) {
				r++;
			}
		}
		return r;
	}

	/// <summary>
	/// A skill's button, n = 0 to 3 for skills 6 to 9. A skill that runs or recovers cannot be
	/// pressed.
	/// </summary>
	public void onClickSkillButton(int n){
		if (zikkouNokori [n] > 0 || kaihukuNokori [n] > 0) {
			return;
		}
		SkillParame s = mainC.parameMane.getSkillParame (skillIDStart + n);
		if (s.lv == 0) {
			return;
		}
		if (n == 0) {
			mainC.myMana.skillDopingOn (1 + s.i1 * 0.01f, 1 + s.i2 * 0.01f);
		} else if (n == 1) {
			mainC.enemyFloorMana.skillOugonkaOnFunc (1 + s.i1 * 0.01);
		} else if (n == 2) {
			mainC.myMana.skillWapuOnFunc (s.i1 * 0.01f);
		} else {
			mainC.myMana.skillHeroMutekiOnFunc ((int)s.i1, 1f / s.i2);
		}
		zikkouNokori [n] = skillTime;
	}

	void skillOff(int n){
		if (n == 0) {
			mainC.myMana.skillDopingOff ();
		} else if (n == 1) {
			mainC.enemyFloorMana.skillOugonkaOffFunc ();
		} else if (n == 2) {
			mainC.myMana.skillWapuOffFunc ();
		} else {
			mainC.myMana.skillHeroMutekiOffFunc ();
		}
	}

	void Update () {
		for (int i = 0; i < skillNum; i++) {
			if (zikkouNokori [i] > 0) {
				zikkouNokori [i] -= Time.deltaTime;
				if (zikkouNokori [i] <= 0) {
					zikkouNokori [i] = 0;
					skillOff (i);
					kaihukuNokori [i] = kaihukuTime;
				}
				skillTimeText [i].text = Mathf.Floor (zikkouNokori [i]) + "";
			} else if (kaihukuNokori [i] > 0) {
				kaihukuNokori [i] -= Time.deltaTime;
				if (kaihukuNokori [i] < 0) {
					kaihukuNokori [i] = 0;
				}
				skillTimeText [i].text = Mathf.Floor (kaihukuNokori [i]) + "";
			} else {
				skillTimeText [i].text = "";
			}
		}
	}
}
