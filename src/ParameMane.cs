/*
 * Holds the levels of the hero's thirteen purchasable skills and of each ally, turns those levels
 * into combat stats and coin prices, and pushes the results to MyManager, EnemyFloorManager and
 * the active-skill manager. Skill entries come from getSkillParame and are cached twice per skill:
 * once at the current level and once at the next level, for previews. Ally stats come from
 * getMyLvUpStat. Hero stats come from getHeroLvUpStat, which reads skills 5 and 10 and the summed
 * ally attack, so allies must be refreshed before the hero. firstInit must run before Start (or
 * gameReset), because both index arrays that only firstInit and gameReset allocate. Purchases
 * deduct coins at once, while saving waits for a countdown in Update.
 */
using UnityEngine;
using System;

// ゲーム中のパラメーター管理//ヒーローと仲間の強さ//パラメーターのアップ

public class ParameMane : MonoBehaviour {

    // 勇者のスキルの数
    private const int contentIDMAX = 13;

    public MainGame mainC;
    public MainParameMana mainParaMana;
    public MyManager myMana;
    public EnemyFloorManager enemyFloorMane;
    public DataMy dataMy;// パラメーターのデータ登録場所

    /// <summary>
    /// Ally count, taken from dataMy.param.Count in Start; it stays 0 until then, so
    /// getMySyuTimeMax returns 0 if called earlier.
    /// </summary>
    private int mySyuTimesMax;// 主人公の数
    /// <summary>
    /// Indexed by skill content id; getSkillParame returns these entries without recomputing them
    /// while their level still matches.
    /// </summary>
    private SkillParame[] lvSkillParame;// 今ゲームパラメーター管理
    /// <summary>
    /// Same indexing, holding the entry one level above the current one; after a purchase the old
    /// next entry is picked up as the new current entry.
    /// </summary>
    private SkillParame[] lvNextSkillParame;// 次ゲームパラメーター管理
    private dataMyPrame lvHeroParame;// ヒーローパラメーター
    /// <summary>
    /// Per-ally stats at each ally's current level; setMyPrameStat replaces an entry on every call
    /// and getMyLvUpStat(int) returns it as is.
    /// </summary>
    private dataMyPrame[] lvMyParame;// 主人公の値のメモ用
    /// <summary>
    /// Sum of atk over allies whose level is non-zero; it is rebuilt only in setMyPrameStat when
    /// allAtkUp is true, and getHeroLvUpStat adds a fame percentage of it to the hero's attack.
    /// </summary>
    private double allatk;

    /// <summary>
    /// Index 0 is the hero level, which firstInit and gameReset never leave at 0; the other indexes
    /// are skill levels, where 0 means not yet bought.
    /// </summary>
    [HideInInspector]
    public int[] heroSkillLV;// パラメータータイプの合計LV
    /// <summary>
    /// A level of 0 means the ally is not yet recruited; getOnLvMy and soldierBikkuriyouKakunin
    /// look for the first such ally.
    /// </summary>
    [HideInInspector]
    public int[] lvMy;// 仲間のLv
    public KakeraParameMane kakeraParaMana;

    // 保存→コインは直接//HeroLVは2秒後//主人公のLVは1秒後
    private float lvHeroSaveTime = 0;
    /// <summary>
    /// Both timers count down in Update and save when they reach zero; each purchase resets its
    /// timer to 2, so a burst of purchases produces only one save, about 2 seconds after the last
    /// one.
    /// </summary>
    private float lvMySaveTime = 0;

    // 20進化
    [HideInInspector]
    public float item0BerserkerKakuritu = 1;// vコンビネーションカードのみ
    [HideInInspector]
    public float item8Skill1 = 1;
    [HideInInspector]
    public float item9Skill2 = 1;

    // パーティメンバーの表示変更
    private int tOnLvMy = 0;

    // アイテム変更時再計算
    public void updateItem() {

        // 仲間と勇者//全員に関係あるのは、こちらの変数で管理
        item0BerserkerKakuritu = 1 + kakeraParaMana.getPara(0) * 0.01f;
        // Each multiplier is 1 plus a percentage, so a getPara result of 25 gives 1.25; item0
        // scales skill 3, item8 scales skill 6 and item9 scales skill 7, which is why exactly
        // those three are recomputed.
        item8Skill1 = 1 + kakeraParaMana.getPara(8) * 0.01f;
        item9Skill2 = 1 + kakeraParaMana.getPara(9) * 0.01f;
        // Forced recomputation is needed because the cached entries keep the same level and would
        // otherwise be returned with the old multiplier applied.
        setSkillPrameStat(3, true);// 勇者バーサーカー
        setSkillPrameStat(6, true);// 兵力向上
        setSkillPrameStat(7, true);// 金の雨

        // Only the last ally passes true, so allatk is summed and the hero refreshed once, after
        // every ally has its new stats.
        for (int i = 0; i < mySyuTimesMax; i++) {
            setMyPrameStat(i, i == mySyuTimesMax - 1);
        }
        // Runs a second hero refresh after the ally loop; the last ally call already refreshed the
        // hero through setMyPrameStat.
        setHeroPrameStat(true);
    }

    // セーブファイル作る前の処理
    public void firstInit() {

        heroSkillLV = ES2Load.LoadIntArray(contentIDMAX, "heroSkillLV");// 保存しているパラメータータイプの合計LV取得
        // A stored hero level of 0, as in a fresh save, is raised to 1, so the hero always starts
        // at level 1 or higher.
        if (heroSkillLV[0] == 0) {
            heroSkillLV[0] = 1;// 勇者レベルはLV0→1にする
        }
        // Fresh caches force every entry to be rebuilt on first use, so no entry from another
        // level survives.
        lvSkillParame = new SkillParame[contentIDMAX];// 勇者の強さリセット
        lvNextSkillParame = new SkillParame[contentIDMAX];// 勇者の強さリセット
    }

    // 仲間の数だけ、各スキルパラメーターを計算//勇者のパラメーターを計算
    void Start() {

        // Start uses heroSkillLV, lvSkillParame and lvNextSkillParame, which must already have
        // been set by firstInit.
        mySyuTimesMax = dataMy.param.Count;

        // 保存しているパラメータータイプの合計LV取得
        lvMy = ES2Load.LoadIntArray(mySyuTimesMax, "lvMy");
        lvMyParame = new dataMyPrame[mySyuTimesMax];

        // Forced calls skip the cascades in setSkillPrameStat, so skills 0 and 10 do not refresh
        // the hero here and the other skills do not loop over allies; they still push their values
        // to the managers.
        for (int i = 0; i < contentIDMAX; i++) {
            setSkillPrameStat(i, true);
        }

        // 仲間も設定
        for (int i = 0; i < mySyuTimesMax - 1; i++) {
            setMyPrameStat(i, false);
        }
        // Computing the last ally with allAtkUp true sums allatk and computes the hero stats once,
        // after skills 5 and 10 are already cached.
        setMyPrameStat(mySyuTimesMax - 1, true);
    }

    // 開始時にすること
    public void gameStart() {
    }

    // 生まれ変わり
    public void gameReset() {

        // 勇者のステータスは実はあまり変わらない//最初のレベルが変わるくらい

        // 勇者パラメーター、毎回リセット
        heroSkillLV = new int[contentIDMAX];
        // Hero level restarts at 1 and every other skill restarts at 0; the array is saved at once
        // instead of through the timer.
        heroSkillLV[0] = 1;
        ES2.Save(heroSkillLV, "heroSkillLV");

        lvSkillParame = new SkillParame[contentIDMAX];
        lvNextSkillParame = new SkillParame[contentIDMAX];

        // 仲間のレベルはリセット
        lvMy = new int[mySyuTimesMax];
        // Ally levels all go back to 0 and are saved at once.
        ES2Load.Save(lvMy, "lvMy");

        lvMyParame = new dataMyPrame[mySyuTimesMax];

        // 勇者のパラメーター設定
        for (int i = 0; i < contentIDMAX; i++) {
            setSkillPrameStat(i, true);
        }

        // 仲間のパラメーター設定
        for (int i = 0; i < mySyuTimesMax - 1; i++) {
            setMyPrameStat(i, false);
        }
        // Follows the same order as Start: skills, then allies, with the last ally triggering the
        // allatk sum and the hero refresh.
        setMyPrameStat(mySyuTimesMax - 1, true);

        // パーティメンバー
        tOnLvMy = 0;

        // 誰かを装備し終わる
        myLvUpItem25Senyou();
    }

    /// <summary>
    /// True when some hero upgrade is affordable right now: the hero level while it is exactly 1,
    /// or any unbought skill except 11 whose condition holds and whose description is not blank.
    /// </summary>
    public bool heroBikkuriyouKakunin() {
        int len = contentIDMAX;

        // 勇者はコイン何枚なら溜めてる?//コインでびっくりの優先順位

        // コイン1枚ならOKにする
        SkillParame sp = getSkillParame(0);// 勇者のスキル情報
        // The hero-level purchase is checked only at level 1; at higher hero levels, only first
        // purchases of skills can make this true.
        if (sp.lv == 1) {
            double nextCoin = sp.coinNextCost;
            if (mainParaMana.coinIsUP(nextCoin)) {
                return true;
            }
        }

        // 勇者はスキル増えると現在コインの何枚並み?
        for (int i = 1; i < len; i++) {
            // Skill 11 is never counted by this check.
            if (i != 11) {// 別世界要素は排外

                // 最新スキル
                sp = getSkillParame(i);// 勇者のスキル情報
                if (sp.lv == 0) {
                    double nextCoin = sp.coinNextCost;
                    if (mainParaMana.coinIsUP(nextCoin)) {
                        if (skillZyouken(sp)) {
                            // setSkillStrData blanks the description while a skill is still hidden
                            // behind its prerequisite, so hidden skills are skipped even when
                            // affordable.
                            if (sp.setumei != string.Empty) {// 上限になってないか
                                return true;
                            }
                        }
                    }
                }

            }
        }

        // もう変更無し
        return false;
    }

    /// <summary>
    /// Checks whether the next unrecruited ally can be bought; it scans from two slots before
    /// tOnLvMy (clamped at 0) and stops at the first ally whose level is 0.
    /// </summary>
    public bool soldierBikkuriyouKakunin() {
        int len = mySyuTimesMax;
        // For example, tOnLvMy 5 starts the scan at index 3, and tOnLvMy 1 starts it at 0.
        int tOnLvMy2 = tOnLvMy - 2;
        if (tOnLvMy2 < 0) {
            tOnLvMy2 = 0;
        }

        // 兵士はonLvしてない次の兵士の値段//仲間は現在コインの何枚並み?
        for (int i = tOnLvMy2; i < len; i++) {

            // 最初のコスト
            if (lvMyParame[i].lv == 0) {
                double nextCoin = lvMyParame[i].coinNextCost;
                if (mainParaMana.coinIsUP(nextCoin)) {
                    return true;
                }
                // Only the first level-0 ally is priced; later unrecruited allies are never
                // considered.
                break;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the new level on success, or -1 when coins fall short; in that case nothing changes.
    /// </summary>
    public int heroSkillLVUP(int id) {
        double nextCoin = getSkillParame(id).coinNextCost;
        if (mainParaMana.coinIsUP(nextCoin)) {

            mainParaMana.setCoinP(-nextCoin);//お金減らす
            heroSkillLV[id]++;
            lvHeroSaveTime = 2;//2秒後セーブ

            // ステータス変更
            setSkillPrameStat(id, false);
            // Skill 12 is hidden until skill 2 passes level 4, so its entry and text are rebuilt
            // on each skill 2 purchase.
            if (id == 2) {
                setSkillPrameStat(12, false);// モンスター自動封印もアップ
            }

            // ステータスが変化して数字判定が変わる時
            if (heroSkillLV[id] == 1) {
                // On a first purchase, the skill whose text is hidden behind this one is rebuilt:
                // 5 reveals 10, 9 reveals 11, and otherwise id+1 is rebuilt, except for 12. This
                // call is not forced, so it reuses the cached entry and only rewrites its strings,
                // because setSkillStrData writes into that same object.
                if (id == 5) {
                    setSkillPrameStat(10);// 名声
                } else if (id == 9) {
                    setSkillPrameStat(11);// 別世界
                } else if (id != 12) {
                    setSkillPrameStat(id + 1);// 次のスキル
                }
            }

            // 今レベル
            return heroSkillLV[id];
        } else {
            // レベルアップできなかった
            return -1;
        }
    }

    /// <summary>
    /// Same flow as heroSkillLVUP for allies: check coins, deduct them, raise the level, start the
    /// save timer, then recompute this ally, allatk and the hero.
    /// </summary>
    public bool myLvUp(int id) {
        double nextCoin = lvMyParame[id].coinNextCost;
        if (mainParaMana.coinIsUP(nextCoin)) {
            mainParaMana.setCoinP(-nextCoin);//お金減らす
            lvMy[id]++;
            lvMySaveTime = 2;//2秒後セーブ

            // ステータス変更
            setMyPrameStat(id);
            return true;
        }
        return false;
    }

    // 装備で兵力LVUPEの人を増やす
    private void myLvUpItem25Senyou() {
        // The truncated getPara(25) value sets how many leading allies each get one free level
        // after a reset; for example, 3 raises allies 0, 1 and 2.
        int item25 = (int)kakeraParaMana.getPara(25);
        for (int i = 0; i < item25; i++) {
            lvMy[i]++;
            setMyPrameStat(i, true);
            lvMySaveTime = 1;
        }
    }

    // パーティメンバーのLV
    public int getOnLvMy() {

        // Advances tOnLvMy past consecutive allies with non-zero levels and returns the index of
        // the first level-0 ally. For lvMy [3,1,0,2] it returns 2. The position only moves forward
        // and is reset only by gameReset.
        while (tOnLvMy < mySyuTimesMax) {
            if (lvMy[tOnLvMy] == 0) {
                break;
            }
            tOnLvMy++;
        }
        return tOnLvMy;
    }

    /// <summary>
    /// Fills the display fields of t from its content id and values: [0] is replaced by i1, and [1]
    /// by i2 unless i2 is -1. A skill whose prerequisite has level 0 is shown as "? ? ? ?" with
    /// empty text. backColor is 0 for skills 0 to 5, 10 and 12, and 2 for skills 6 to 9 and 11.
    /// </summary>
    private void setSkillStrData(SkillParame t) {// 名前と説明文は別データからもらう。LvとパラメータからStrデータは作る。

        int colorID = 0;

        int contentID = t.contentID;
        string name = string.Empty;
        string setumei = string.Empty;
        string prame = string.Empty;
        string zyouken = string.Empty;
        if (contentID == 0) {
            name = L.g("勇者");
        } else if (contentID == 1) {
            colorID = 0;
            name = L.g("召喚");
            setumei = L.g("同時に") + "\n";
            prame = L.g("勇者の数") + " : [0]";
        } else if (contentID == 2) {
            colorID = 0;
            name = L.g("モンスター封印");
            setumei = L.g("封印した");
            prame = L.g("階数") + " : [0]";
            zyouken = L.g("条件") + " : " + L.g("最上階が[0]以上");

            // The prerequisite is read through getSkillParame, so the current entry of the other
            // skill decides whether this one is hidden.
            if (getSkillParame(1).lv == 0) {
                name = "? ? ? ?";
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 12) {
            colorID = 0;
            name = L.g("モンスター自動封印");
            setumei = L.g("最上階レベルに");
            prame = L.g("自動") + " : [0] - [1]";
            zyouken = L.g("条件") + " : " + L.g("最上階が[0]以上");

            // Skill 12 stays hidden while skill 2 is at level 4 or below, not merely at 0.
            if (getSkillParame(2).lv <= 4) {
                name = "? ? ? ?";
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 3) {
            colorID = 0;
            name = L.g("勇者バーサーカー");
            setumei = L.g("能力が大幅に");
            prame = L.g("出現確率") + " : [0]%";
            zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");

            if (getSkillParame(2).lv == 0) {
                name = "? ? ? ?";
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 4) {
            colorID = 0;
            name = L.g("育成速度");
            setumei = L.g("兵士の出現速度が増加") + "\n";
            prame = L.g("出現速度") + " : [0]%";
        } else if (contentID == 5) {
            colorID = 0;
            name = L.g("パワーアップ");
            setumei = L.g("勇者と兵士のHPと攻撃力が増加") + "\n";
            prame = "HP : [0]%, " + L.g("攻撃力") + " : [1]%";
            if (getSkillParame(4).lv == 0) {
                name = "? ? ? ?"; ;
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 10) {
            colorID = 0;
            name = L.g("名声");
            setumei = L.g("全兵士の攻撃力に") + "\n";
            prame = L.g("増加率") + " : [0]%";
            if (getSkillParame(5).lv == 0) {
                name = "? ? ? ?"; ;
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 6) {
            colorID = 2;
            name = L.g("スキル ドーピング");
            setumei = L.g("一定時間、兵士の出現速度と");
            prame = L.g("出現速度") + " : [0]%" + ", " + L.g("移動速度") + " : [1]%";
            zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
        } else if (contentID == 7) {
            colorID = 2;
            name = L.g("スキル 金の雨");
            setumei = L.g("一定時間、敵の落とす獲得コイン");
            prame = L.g("増加率") + " : [0]%";
            zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");

            if (getSkillParame(6).lv == 0) {
                name = "? ? ? ?"; ;
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 8) {
            colorID = 2;
            name = L.g("スキル ワープ");
            setumei = L.g("一定時間、兵士を最上階に");
            prame = L.g("ワープ確率") + " : [0]%";
            zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");

            if (getSkillParame(7).lv == 0) {
                name = "? ? ? ?"; ;
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 9) {
            colorID = 2;
            name = L.g("スキル 究極召喚");
            setumei = L.g("一定時間、兵士を最上階に");
            setumei = L.g("一定時間、同時に召喚できる数が");
            prame = L.g("増加同時召喚数") + " : [0]" + ", " + L.g("1秒毎の召喚数") + " : [1]";
            zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");

            if (getSkillParame(8).lv == 0) {
                name = "? ? ? ?"; ;
                zyouken = setumei = prame = string.Empty;
            }
        } else if (contentID == 11) {
            colorID = 2;
            name = L.g("別世界");
            setumei = L.g("装備アイテムを引き継ぎ");
            zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");

            if (getSkillParame(9).lv == 0) {
                name = "? ? ? ?"; ;
                zyouken = setumei = prame = string.Empty;
            }
        }
        // i1 and i2 are floats, so any fractional part appears in the text; for example, a skill 3
        // value of 4.5 shows as 4.5.
        prame = prame.Replace("[0]", t.i1 + string.Empty);
        if (t.i2 != -1) {
            prame = prame.Replace("[1]", t.i2 + string.Empty);
        }

        t.backColor = colorID;
        t.name = name;
        t.setumei = setumei;
        t.prmae = prame.Replace("[0]", t.i1 + string.Empty);
        // A zyoukeni1 of 0 means no condition, so the condition line is left empty.
        if (t.zyoukeni1 != 0) {
            t.zyouken = zyouken.Replace("[0]", t.zyoukeni1 + string.Empty);
        } else {
            t.zyouken = string.Empty;
        }
    }

    // パラメータ情報変更時
    private void setSkillPrameStat(int contenID, bool kyouseiUp_kaisizi = false) {

        // 今
        SkillParame plusLvSkill = getSkillParame(contenID, 0, kyouseiUp_kaisizi);// 勇者の強さ獲得
        // Both entries are decorated before they are cached, so every cached entry carries its
        // text.
        setSkillStrData(plusLvSkill);
        lvSkillParame[contenID] = plusLvSkill;// メモってく

        // 次
        SkillParame nextLvSkill = getSkillParame(contenID, 1, kyouseiUp_kaisizi);// 勇者の強さ獲得
        setSkillStrData(nextLvSkill);
        lvNextSkillParame[contenID] = nextLvSkill;// メモってく

        // 終了
        if (contenID == 0) {
            // Only an unforced hero-level change recomputes the hero here; forced callers refresh
            // the hero themselves later.
            if (!kyouseiUp_kaisizi) {
                setHeroPrameStat(true);
            }
        } else if (contenID == 1) {
            // The current i1 of skill 1 is 5 + 2·lv, so level 3 allows 11.
            myMana.setHeroOkTimes((int)plusLvSkill.i1);// 同時出現

        } else if (contenID == 2) {
            enemyFloorMane.activeFloorMinOn((int)plusLvSkill.i1);// モンスター封印

        } else if (contenID == 12) {
            // The auto-seal value is the one returned by getBfo25(6), clamped into [i1, i2]. For
            // level 2, where i1 is 15 and i2 is 22, a value of 30 becomes 22, 10 becomes 15, and
            // -1 falls back to 15. At level 0, i1 is 0, so 0 is sent.
            int sizi = 0;
            int sizi1 = (int)plusLvSkill.i1;
            if (sizi1 != 0) {
                sizi = sizi1;
                int sizi2 = (int)plusLvSkill.i2;
                int bfo25 = mainC.myMana.getBfo25(6);
                if (bfo25 != -1) {
                    sizi = bfo25;
                    if (sizi < sizi1) {
                        sizi = sizi1;
                    }
                    if (sizi > sizi2) {
                        sizi = sizi2;
                    }
                }
            }

            enemyFloorMane.activeFloorMinAutoSet(sizi);// AI上限設定

        } else if (contenID == 3) {
            // i1 is a percentage, so 4.5 is sent as 0.045.
            myMana.setBerserkerKakuritu(plusLvSkill.i1 * 0.01f);// バーサー確率

        } else if (contenID == 10) {// 名声

            if (!kyouseiUp_kaisizi) {
                setHeroPrameStat(true);
            }

        } else {

            // The remaining skills, 4 to 9 and 11, reach the allies: all of them are recomputed,
            // and the last one also refreshes allatk and the hero, which uses skill 5.
            if (!kyouseiUp_kaisizi) {
                // その他
                for (int i = 0; i < (mySyuTimesMax - 1); i++) {
                    setMyPrameStat(i, false);
                }
                setMyPrameStat(mySyuTimesMax - 1);
                // Only at level 1, a first purchase, is settingActiveSkill called for skills 6 to
                // 9.
                if (plusLvSkill.lv <= 1 && (contenID >= 6 && contenID <= 9)) {
                    mainC.zikkouSkillManeC.settingActiveSkill();
                }
            }
        }
    }
    /// <summary>
    /// Builds the entry for a skill at its stored level plus plusLv; plusLv 1 gives the preview of
    /// the next purchase. Unless kyouseiUp is set, a cached current or next entry is reused, and a
    /// fresh entry has no text until setSkillStrData runs on it.
    /// </summary>
    public SkillParame getSkillParame(int contenID, int plusLv = 0, bool kyouseiUp = false) {

        int lv = (heroSkillLV[contenID] + plusLv);// 勇者の強さを獲得

        // 今のステータスならメモから取り出す//取引画面で、どう変化するかをプレイヤーに教えてあげるとき使う
        if (!kyouseiUp) {
            if (lvSkillParame[contenID] != null) {
                SkillParame l = lvSkillParame[contenID];
                // A cached entry is reused when its level matches, or when it is itself at the
                // skill's max level and the requested level is at or past it, so levels beyond the
                // cap keep returning the capped entry.
                if (l.lv == lv || (l.maxlv != 0 && l.maxlv <= lv && l.maxlv <= l.lv)) {
                    return l;
                }
            }
            // The next-level cache is checked second, so right after a purchase the old preview
            // entry is returned as the current one.
            if (lvNextSkillParame[contenID] != null) {
                SkillParame l = lvNextSkillParame[contenID];
                if (l.lv == lv || (l.maxlv != 0 && l.maxlv <= lv && l.maxlv <= l.lv)) {
                    return l;
                }
            }
        }

        // 値段計算
        double lv1 = (lv + 1);
        // lv0 is the level minus 1, so formulas built on it give their base value at level 1; each
        // branch zeroes its values at level 0.
        int lv0 = (lv - 1);
        int zyouken = 0;
        int shigenLv = 0;
        double price = 0;// 値段

        float i1 = -1;
        float i2 = -1;

        if (contenID == 0) {// 勇者と兵士のレベル上限

            // The hero-level price is the coinNextCost of the hero stats at this level;
            // getHeroLvUpStat computes that cost from level lv+1.
            price = getHeroLvUpStat(lv).coinNextCost;
        } else if (contenID == 1) {// 同時出現数

            i1 = 5 + lv * 2;// 一時出現数

            // Level 2 gives 9.04³·500 − 16000 − 3000 ≈ 350,382 coins.
            price = Math.Pow(8 + lv * 0.5 + lv * lv * 0.01, lv1) * 500 - 4000 * lv * lv - 3000;
        } else if (contenID == 2) {// モンスター封印

            // Ten floors per level: level 4 gives 40.
            i1 = (int)(lv * 10);// 現在開放数
            if (lv == 0) {
                i1 = 0;
            }

            // 16 + 10·lv with a floor of 20, so levels 0 and 1 give 20 and 26.
            shigenLv = 16 + lv * 10;
            if (shigenLv < 20) {
                shigenLv = 20;
            }

            zyouken = 6;

            // The price is twelve times enemyFloorMane.getCoin of shigenLv.
            price = enemyFloorMane.getCoin(shigenLv) * 12;

        } else if (contenID == 12) {// モンスター自動封印

            // At level 1 the range is 16 to 18, and at level 3 it is 14 to 28; i1 falls and i2
            // widens with each level.
            i1 = 17 - lv;
            i2 = 16 + lv * 2 + (lv * (lv - 1));// 現在開放数
            if (lv == 0) {
                i1 = i2 = 0;
            }

            if (lv == 0) {
                shigenLv = 70;
            }

            zyouken = 9;

            // lv/2 is integer division; at level 3 the floor passed to getCoin is 58 + 36 + 21·9 =
            // 283.
            price = enemyFloorMane.getCoin(58 + lv * 12 + (((20 + lv / 2) * lv) * lv)) * 12;

        } else if (contenID == 3) {// 兵士バーサーカー

            // The rate rises by 0.5 per level up to level 5 (4.0), then by 0.2 up to level 15
            // (6.0), then by 0.1; for example, level 10 gives 5.0.
            if (lv <= 5) {
                i1 = 1.5f + lv * 0.5f;
            } else if (lv <= 15) {
                i1 = 4.0f + (lv - 5) * 0.2f;
            } else {
                i1 = 6.0f + (lv - 15) * 0.1f;
            }
            i1 *= item0BerserkerKakuritu;
            // Truncates the scaled rate to two decimals; at level 5 with a multiplier of 1 the
            // value stays 4.0.
            i1 = (int)(i1 * 100) * 0.01f;
            if (lv == 0) {
                i1 = 0;
            }

            price = Math.Pow(28, (lv1)) * 100 + 7200 + 490000;
            if (lv == 0) {
                shigenLv = 50;
            }
            zyouken = 31;

        } else if (contenID == 4) {//時間補正

            // This is the percent cut to ally spawn time used in getMyLvUpStat. Levels 3, 7 and 27
            // give 6, 10 and 20, and level 32 gives 21.
            if (lv <= 3) {
                i1 = lv * 2;
            } else if (lv <= 7) {
                i1 = 6 + (lv - 3) * 1;
            } else if (lv <= 27) {
                i1 = 10 + (lv - 7) * 0.5f;
            } else {
                i1 = 20 + (lv - 27) * 0.2f;
            }

            // A zyouken of 53 is handed to setPrame, but skillZyouken has no case for skill 4, so
            // it never blocks the purchase.
            price = Math.Pow(30, (lv1)) * 2000 - 10000;
            zyouken = 53;

        } else if (contenID == 5) {//アップ

            // HP and attack bonuses are percentages, so level 3 gives ×1.3 to both for the hero
            // and every ally.
            i1 = lv * 10;
            i2 = lv * 10;
            price = Math.Pow(24, (lv1)) * 1000 + 56000;

        } else if (contenID == 10) {// 名声

            // Level 1 gives 2%, and each further level adds 1% of the allies' summed attack to the
            // hero's attack.
            i1 = 1f + lv * 1;
            if (lv == 0) {
                i1 = 0;
            }

            price = Math.Pow(75, (lv1)) * 20000;

        } else if (contenID == 6) {// スキル ドーピング

            // Level 1 gives 50 and 30 before the item multiplier; each level adds 10 and 3.
            i1 = (50 + lv0 * 10) * item8Skill1;
            i2 = (30 + lv0 * 3) * item8Skill1;
            // The second value caps at 60, which level 11 reaches before the multiplier: 30 + 10·3
            // = 60.
            if (i2 > 60) {
                i2 = 60;
            }
            if (lv == 0) {
                i1 = i2 = 0;
            }

            price = Math.Pow((5 + lv) + (lv * (lv - 1) * 0.5), (lv1)) * 2000 + 10000;
            if (lv == 0) {
                shigenLv = 30;
            }
            zyouken = 21;

        } else if (contenID == 7) {// 金の雨

            // Level 1 gives 100 and each level adds 10, all scaled by item9Skill2.
            i1 = (100 + lv0 * 10) * item9Skill2;
            if (lv == 0) {
                i1 = 0;
            }

            price = Math.Pow(6 + lv, (lv1)) * 150000 + 100000;
            if (lv == 0) {
                shigenLv = 70;
            }

        } else if (contenID == 8) {// ワープ

            // Level 10 gives 67 and level 11 gives 70, so the step changes from 3 to 2 per level
            // after level 10.
            if (lv <= 10) {
                i1 = 40f + lv0 * 3f;
            } else {
                i1 = 70f + (lv0 - 10) * 2f;
            }
            if (lv == 0) {
                i1 = 0;
            }

            price = Math.Pow(12 + lv, (lv1)) * 50000000;
            if (lv == 0) {
                shigenLv = 100;
            }
            zyouken = 17;

        } else if (contenID == 9) {// 時空魔法

            // Level 1 gives 50 and 10; each level adds 5 and 1.
            i1 = 50 + lv0 * 5;
            i2 = 10 + lv0 * 1;
            if (lv == 0) {
                i1 = i2 = 0;
            }
            price = Math.Pow(8 + lv + (lv * lv * 0.3), (lv1)) * 50000000000;
            if (lv == 0) {
                shigenLv = 400;
            }

        } else if (contenID == 11) {// 兵力を引き継ぎ

            i1 = i2 = 0;
            // The price is the same at every level and no effect values are set.
            price = 10000000000000;
            if (lv == 0) {
                shigenLv = 500;
            }
        }

        // A fresh entry is returned unless it is cached by setSkillPrameStat.
        SkillParame s = new SkillParame();
        s.setPrame(contenID, lv, i1, i2, price, shigenLv, zyouken);

        return s;
    }


    /// <summary>
    /// For skills 2 and 12 the threshold is compared with myMana.bestFloor, and for skills 3, 6, 7,
    /// 8, 9 and 11 with the hero level; any other skill always passes.
    /// </summary>
    public bool skillZyouken(SkillParame t) {

        int zyouken = t.zyoukeni1;
        int contentID = t.contentID;

        if (contentID == 2) {
            if (zyouken > myMana.bestFloor) {
                return false;
            }
        } else if (contentID == 12) {
            if (zyouken > myMana.bestFloor) {
                return false;
            }
        } else if (contentID == 3) {
            if (zyouken > heroSkillLV[0]) {
                return false;
            }
        } else if (contentID == 6) {
            if (zyouken > heroSkillLV[0]) {
                return false;
            }
        } else if (contentID == 7) {
            if (zyouken > heroSkillLV[0]) {
                return false;
            }
        } else if (contentID == 8) {
            if (zyouken > heroSkillLV[0]) {
                return false;
            }
        } else if (contentID == 9) {
            if (zyouken > heroSkillLV[0]) {
                return false;
            }
        } else if (contentID == 11) {
            if (zyouken > heroSkillLV[0]) {
                return false;
            }
        }

        return true;
    }

    // 主人公パラメーター情報
    private void setHeroPrameStat(bool kyouseiUp = false) {

        // Caching lvHeroParame before pushing it lets the unforced getHeroLvUpStat return it
        // without recomputing.
        lvHeroParame = getHeroLvUpStat(heroSkillLV[0], kyouseiUp);
        myMana.setParame(lvHeroParame);
    }

    // 主人公パラメータ情報
    private void setMyPrameStat(int id, bool allAtkUp = true) {
        // The ally is always recomputed with forcing, so item and skill changes take effect even
        // when its level is unchanged.
        DataMy.Param spawnPrefu = dataMy.param[id];
        lvMyParame[id] = getMyLvUpStat(spawnPrefu, lvMy[id], true);
        myMana.setParame(lvMyParame, id);

        // 変化があった時

        if (allAtkUp) {
            // allatk is rebuilt from scratch; allies at level 0 add nothing, and the hero refresh
            // must come after this sum because hero attack reads it.
            allatk = 0;
            for (int i = 0; i < mySyuTimesMax; i++) {
                if (lvMyParame[i].lv != 0) {
                    allatk += lvMyParame[i].atk;
                }
            }
            setHeroPrameStat(true);
        }

    }

    // 主人公獲得値
    public dataMyPrame getMyLvUpStat(int id) {
        return lvMyParame[id];// メモを取り出す
    }

    // 主人公獲得値
    public dataMyPrame getMyLvUpStatPlus(int id, int plusLV) {

        DataMy.Param spawnPrefu = dataMy.param[id];
        // This is a preview from the cached level without forcing, so a plusLV of 0 returns the
        // cached entry itself.
        return getMyLvUpStat(spawnPrefu, lvMyParame[id].lv + plusLV);

    }

    // 勇者獲得値
    public dataMyPrame getHeroLvUpStat() {
        // The hero can be asked for before Start has built its stats, so they are computed on
        // first request.
        if (lvHeroParame == null) {
            setHeroPrameStat(true);// Start時、Heroから取りに行くことがある
        }
        return lvHeroParame;
    }

    // Start前に取りに行かれる//キャラクター数
    public int getMySyuTimeMax() {
        return mySyuTimesMax;
    }

    // 勇者&共通係数
    public dataMyPrame getHeroLvUpStat(int lv, bool kyouseiUp = false) {

        // レベルそのまま取得なら配列データ利用
        if ((lvHeroParame != null) && (!kyouseiUp)) {
            // The cache is used only for the same level without forcing; any other level is
            // computed fresh and is not stored here.
            if (lvHeroParame.lv == lv) {
                return lvHeroParame;
            }
        }

        // The id is -1, unlike allies, whose id matches their index in dataMy.
        dataMyPrame dp = new dataMyPrame();
        dp.id = -1;
        dp.lv = lv;

        // First pass at the level itself gives the HP (i1) and attack (i3) bases; a second pass at
        // lv+1 gives the next-level price.
        double addLv = lv;
        double lv2 = (lv + 1);
        double i1, i3, i4, i5;
        float i2;

        // 勇者
        double addLvHosei = addLv + addLv * lv2 * 0.5 * 0.45;
        // The quadratic term grows with the level; at level 1, addLvHosei is 1 + 1·2·0.5·0.45 =
        // 1.45, and the g terms add extra ramps past every 10 and 50 levels.
        addLvHosei += g(lv2, 10, 0.4) + g(lv2, 50, 0.4);


        // コインプラス
        double plusCoinRitu = (int)(addLv * 0.1) * 10;

        // 汎用
        double hosei = 1 + (int)(addLv * 0.001) * 0.5;

        // 最終
        double plusHosei = 1;// 共通※説明不能、ゲームで消滅する
        // Each factor starts a new ramp once lv2 passes a multiple of its step, so growth speeds
        // up at those steps; the extra factors below apply only when gameResetVarInt is 115 or
        // more.
        plusHosei *= (1 + g(lv2, 100, 1.5 + addLv * 0.007 + plusCoinRitu * 0.008, 0.5));
        plusHosei *= (1 + g(lv2, 500, 1.75 + addLv * 0.002, 0));
        plusHosei *= (1 + g(lv2, 1000, 0.0000001 * addLv * addLv * addLv, 100));
        plusHosei *= (1 + g(lv2, 2000, 0.0000010 * addLv * addLv * addLv, 1000));
        plusHosei *= (1 + g(lv2, 10000, 0.01 * addLv * addLv * addLv * addLv, 10000));
        if (mainParaMana.gameResetVarInt >= 115) {
            plusHosei *= (1 + g(lv2, 20000, 0.01 * addLv * addLv * addLv * 1, 1000));
            plusHosei *= (1 + g(lv2, 50000, 0.01 * addLv * addLv * addLv * addLv, 10000));
            plusHosei *= (1 + g(lv2, 100000, 0.01 * addLv * addLv * addLv * addLv * 1, 1000000));
            plusHosei *= (1 + g(lv2, 200000, 0.01 * addLv * addLv * addLv * 1, 10000));
            plusHosei *= (1 + g(lv2, 500000, 0.01 * addLv * addLv * addLv * addLv * 1, 1000000));
            plusHosei *= (1 + g(lv2, 1000000, 0.01 * addLv * addLv * addLv * addLv * 1, 100000000));
        }

        // At level 1, with hosei and plusHosei both 1, this gives 4.0276·1.667 − 2 ≈ 4.71 HP
        // before skill and item multipliers.
        i1 = ((3 + addLv * 0.0276 + hosei) * (1 + addLvHosei * plusHosei * 0.46) * hosei + addLv * 2 - 4);
        i3 = ((1 + addLv * 0.0252) * (1 + addLvHosei * plusHosei * 0.45) * hosei + addLv * 2 - 2);


        // %
        double hitLv = 0;
        // hitLv scales the price and moves linearly from r at rLv to r50 at grLv inside each level
        // band.
        if (lv <= 0) {
            hitLv = 1.0;
        } else {

            // 倍率
            double r = 1;
            double r50 = 1d;
            double rLv = 1;
            double grLv = 1;

            // The bands are contiguous integer ranges, so every positive level falls in exactly
            // one branch.
            if (lv <= 8) {
                r = 1f; r50 = 1.2; rLv = 1; grLv = 8;
            } else if (lv <= 19) {
                r = 1.3; r50 = 1.75; rLv = 9f; grLv = 19f;
            } else if (lv <= 98) {
                r = 1.77; r50 = 3f; rLv = 20; grLv = 98f;
            } else if (lv <= 105) {
                r = 5f; r50 = 2.6; rLv = 99; grLv = 105;
            } else if (lv <= 498) {
                r = 2.62; r50 = 3.6; rLv = 106; grLv = 498;
            } else if (lv <= 505) {
                r = 7f; r50 = 4.5; rLv = 499; grLv = 505;
            } else if (lv <= 998) {
                r = 4.5f; r50 = 7.5; rLv = 506; grLv = 998;
            } else if (lv > 998) {

                // Above 998, each thousand levels is its own band; for example, level 2500 gives s
                // = 1 and the band 1999 to 2998, while level 999 gives −1, which is clamped to 0.
                double s = (int)(lv / 1000) - 1;
                if (s < 0) {
                    s = 0;
                }
                if (mainParaMana.gameResetVarInt >= 115) {
                    r = 8 + s * 3.3; r50 = 11.5 + s * 3.3;
                } else {
                    r = 8 + s * 2f; r50 = 10.2 + s * 2;
                }
                rLv = 999 + s * 1000; grLv = 1998 + s * 1000;
            }

            // At level 50 in band 20 to 98 this gives 1.77 + (30/78)·1.23 ≈ 2.24.
            hitLv = r + ((lv - rLv) / (grLv - rLv) * (r50 - r));
        }
        // The same formulas are repeated at lv+1 only to price the next level.
        addLv = lv + 1;
        lv2 = (addLv + 1);

        addLvHosei = addLv + addLv * lv2 * 0.5 * 0.45;
        addLvHosei += g(lv2, 10, 0.4) + g(lv2, 50, 0.4);// 兵力向上スキル

        plusCoinRitu = (int)(addLv * 0.1) * 10;

        hosei = 1 + (int)(addLv * 0.001) * 0.5;

        plusHosei = 1;
        plusHosei *= (1 + g(lv2, 100, 1.5 + addLv * 0.007 + plusCoinRitu * 0.008, 0.5));
        plusHosei *= (1 + g(lv2, 500, 1.75 + addLv * 0.002, 0));
        plusHosei *= (1 + g(lv2, 1000, 0.0000001 * addLv * addLv * addLv, 100));
        plusHosei *= (1 + g(lv2, 2000, 0.0000010 * addLv * addLv * addLv, 1000));
        plusHosei *= (1 + g(lv2, 10000, 0.01 * addLv * addLv * addLv * addLv, 10000));
        if (mainParaMana.gameResetVarInt >= 115) {
            plusHosei *= (1 + g(lv2, 20000, 0.01 * addLv * addLv * addLv * 1, 1000));
            plusHosei *= (1 + g(lv2, 50000, 0.01 * addLv * addLv * addLv * addLv, 10000));
            plusHosei *= (1 + g(lv2, 100000, 0.01 * addLv * addLv * addLv * addLv * 1, 1000000));
            plusHosei *= (1 + g(lv2, 200000, 0.01 * addLv * addLv * addLv * 1, 10000));
            plusHosei *= (1 + g(lv2, 500000, 0.01 * addLv * addLv * addLv * addLv * 1, 1000000));
            plusHosei *= (1 + g(lv2, 1000000, 0.01 * addLv * addLv * addLv * addLv * 1, 100000000));
        }

        double hp2 = ((3 + addLv * 0.0276 + hosei) * (1 + addLvHosei * plusHosei * 0.46) * hosei + addLv * 2 - 4);
        i5 = ((1 + addLv * 0.0252) * (1 + addLvHosei * plusHosei * 0.45) * hosei + addLv * 2 - 2);

        // The cost blends 45% of the next-level HP with 55% of the next-level attack, then scales
        // by hitLv.
        i4 = (hp2 * 0.45 + i5 * 0.55);
        i5 = hitLv * i4 - 4;

        // 移動速度 LV1で1以上 キリ +1と+0.5
        i2 = 100 + lv / 10;
        // lv/10 is integer division. Each threshold halves the excess above it, so level 1000
        // gives 200, then 160, then 150, and the result is capped at 225.
        if (i2 > 120) {
            i2 = i2 * 0.5f + 60;
        }
        if (i2 > 140) {
            i2 = i2 * 0.5f + 70;
        }
        if (i2 > 160) {
            i2 = i2 * 0.5f + 80;
        }
        if (i2 > 180) {
            i2 = i2 * 0.5f + 90;
        }
        if (i2 > 200) {
            i2 = i2 * 0.5f + 100;
        }
        if (i2 > 210) {
            i2 = i2 * 0.5f + 105;
        }
        if (i2 > 220) {
            i2 = i2 * 0.5f + 110;
        }
        if (i2 > 225) {
            i2 = 225;
        }

        // Skill 5 supplies HP and attack percentages, and skill 10 the share of allatk; both come
        // from the skill cache.
        SkillParame s57 = getSkillParame(5);
        float i57 = 1 + s57.i1 * 0.01f;
        float i58 = 1 + s57.i2 * 0.01f;

        SkillParame s1010 = getSkillParame(10);

        // 装備引き継ぎ施策
        float hpItemSc = 1 + kakeraParaMana.getPara(1) * 0.01f + kakeraParaMana.getPara(21 + 8) * 0.01f + kakeraParaMana.getPara(21 + 10) * 0.01f;
        // The HP, attack and cost scales add item percentages, and item 46 is a flat attack bonus
        // added before the multipliers.
        float atkItemSc = 1 + kakeraParaMana.getPara(2) * 0.01f + kakeraParaMana.getPara(21 + 9) * 0.01f + kakeraParaMana.getPara(21 + 11) * 0.01f;
        float atkItemPlus = kakeraParaMana.getPara(46);
        float costItemSc = 1 - kakeraParaMana.getPara(21) * 0.01f;

        // 全体共通バフ
        float plus3 = 1 + kakeraParaMana.getPara(3) * 0.01f;

        dp.hp = i1 * i57 * hpItemSc;
        // Fame adds s1010.i1 percent of the summed ally attack, so allatk must be current when
        // this runs.
        dp.atk = (i3 + atkItemPlus) * i58 * atkItemSc + allatk * s1010.i1 * 0.01f;
        // The hero multiplies speed by 1 plus the item 3 percentage.
        dp.speed = i2 * plus3;
        // The cost is rounded down after the item 21 discount.
        dp.coinNextCost = Math.Floor(i5 * costItemSc);//据え置き

        return dp;
    }

    // 指定ステータス獲得//主人公関数から持ってきた
    public dataMyPrame getMyLvUpStat(DataMy.Param param, int lv, bool kyouseiUp = false) {

        // The ally's param.ID is used as the cache index, so it must match its position in
        // lvMyParame.
        int id = param.ID;

        // レベルそのまま取得なら配列データ利用
        if ((lvMyParame[id] != null) && (lvMyParame[id].lv == lv) && (!kyouseiUp)) {
            // A cached entry is reused only for the same level without forcing.
            return lvMyParame[id];
        }

        dataMyPrame dp = new dataMyPrame();
        dp.id = id;
        dp.name = L.g_my(param.Name);
        dp.lv = lv;
        dp.graID = param.Gra;

        // コイン値段用にのみ使う
        double hitLv = lv;
        // hitLv keeps the true level for the price band, while lv becomes max(lv,1) − 1, so levels
        // 0 and 1 produce the same HP and attack.
        if (lv == 0) {
            lv = 1;
        }
        lv--;



        double i1, i5, i8;
        float i3, i4;

        // 初期などの条件
        double addLv = lv;
        double lv1 = (addLv + 1);
        double lv2 = (addLv + 2);

        ///<新CostHP>係数は初期HPとアタック
        // HPとアタック共通
        // LVを1上げたときの影響度を判定
        // addLv　＋　addLv * LV　*　増加率 の形で、加算するとLvと増加率の2乗関数となる
        // 値段は LVの　増加率/3でよい

        double addLvHosei = addLv + addLv * lv1 * 0.5 * 0.025;
        // At levels 0 and 1, addLv is 0 and every g term and the quadratic part are 0, so only the
        // base values remain.
        addLvHosei += g(lv2, 10, 0.5, 0.2) + g(lv2, 50, 0.45, 0);

        // 汎用
        double hosei = 1 + (int)(addLv * 0.001) * 1;

        // 最終
        double plusHosei = 1;
        plusHosei *= (1 + g(lv2, 100, 5 + addLv * 0.0075, 0.5));
        plusHosei *= (1 + g(lv2, 500, 5 + addLv * 0.001, 0));
        plusHosei *= (1 + g(lv2, 1000, 0.00010 * addLv * addLv * addLv * addLv, 10000));
        plusHosei *= (1 + g(lv2, 2000, 0.0010 * addLv * addLv * addLv * addLv, 100000));
        plusHosei *= (1 + g(lv2, 10000, 0.0100 * addLv * addLv * addLv * addLv, 1000000));
        if (mainParaMana.gameResetVarInt >= 115) {
            plusHosei *= (1 + g(lv2, 20000, 0.01 * addLv * addLv * addLv * 1, 100000));
            plusHosei *= (1 + g(lv2, 50000, 0.01 * addLv * addLv * addLv * addLv, 1000000));
            plusHosei *= (1 + g(lv2, 100000, 0.01 * addLv * addLv * addLv * addLv, 100000000));
            plusHosei *= (1 + g(lv2, 200000, 0.01 * addLv * addLv * addLv * 1, 1000000));
            plusHosei *= (1 + g(lv2, 500000, 0.01 * addLv * addLv * addLv * addLv, 100000000));
            plusHosei *= (1 + g(lv2, 1000000, 0.01 * addLv * addLv * addLv * addLv, 10000000000));
        }


        // With addLv 0, HP is param.Hp + 4 + 16 = Hp + 20, and attack on the next line is Atk +
        // 15, before multipliers.
        i1 = ((param.Hp * hosei + addLv * 0.0082 + hosei * 4) * (1 + addLvHosei * plusHosei * 0.388) + addLv * 2 + 16);
        i5 = ((param.Atk * hosei + addLv * 0.006 + hosei * 4) * (1 + addLvHosei * plusHosei * 0.365) + addLv * 2 + 11);


        // %
        double hitLv2 = 0;
        // A level-0 ally uses a factor of 1.0 for its recruitment price.
        if (hitLv <= 0) {
            hitLv2 = 1.0;
        } else {

            // 倍率
            double r = 1;
            double r50 = 1d;
            double rLv = 1;
            double grLv = 1;

            // Same piecewise-linear interpolation as the hero's, but with ally bands; level 30 in
            // band 20 to 48 gives 1.71 + (10/28)·0.39 ≈ 1.85.
            if (hitLv <= 4) {
                r = 0.9; r50 = 1.05; rLv = 1; grLv = 4;
            } else if (hitLv <= 8) {
                r = 1.1; r50 = 1.2; rLv = 5; grLv = 8;
            } else if (hitLv <= 19) {
                r = 1.3; r50 = 1.7; rLv = 9; grLv = 19;
            } else if (hitLv <= 48) {
                r = 1.71; r50 = 2.1; rLv = 20; grLv = 48;
            } else if (hitLv <= 98) {
                r = 2.12; r50 = 2.50; rLv = 49; grLv = 98;
            } else if (hitLv <= 105) {
                r = 4f; r50 = 2.82; rLv = 99; grLv = 105;
            } else if (hitLv <= 139) {
                r = 2.8; r50 = 2.5; rLv = 106; grLv = 139;
            } else if (hitLv <= 598) {
                r = 2.5f; r50 = 3.0; rLv = 140; grLv = 598;
            } else if (hitLv <= 998) {
                r = 3.02; r50 = 4.2; rLv = 599; grLv = 998;
            } else if (hitLv > 998) {

                // Above 998 the band is per thousand levels, as in the hero's case, and a
                // gameResetVarInt of 115 or more uses the steeper slope.
                double s = (int)(hitLv / 1000) - 1;
                if (s < 0) {
                    s = 0;
                }
                if (mainParaMana.gameResetVarInt >= 115) {
                    r = 3.6 + s * 1.2; r50 = 5 + s * 1.2;//最初の値少し小さくした
                } else {
                    r = 3.6 + s * 0.8; r50 = 4.6 + s * 0.8;
                }
                rLv = 999 + s * 1000; grLv = 1998 + s * 1000;
            }

            hitLv2 = r + ((hitLv - rLv) / (grLv - rLv) * (r50 - r));
        }


        // Second pass at the next level, used only for the coin cost.
        addLv = lv + 1;
        lv1 = (addLv + 1);
        lv2 = (addLv + 2);

        addLvHosei = addLv + addLv * lv1 * 0.5 * 0.025;
        addLvHosei += g(lv2, 10, 0.5, 0.2) + g(lv2, 50, 0.45, 0);

        hosei = 1 + (int)(addLv * 0.001) * 1;

        plusHosei = 1;
        plusHosei *= (1 + g(lv2, 100, 5 + addLv * 0.0075, 0.5));
        plusHosei *= (1 + g(lv2, 500, 5 + addLv * 0.001, 0));
        plusHosei *= (1 + g(lv2, 1000, 0.0001 * addLv * addLv * addLv * addLv, 10000));
        plusHosei *= (1 + g(lv2, 2000, 0.0010 * addLv * addLv * addLv * addLv, 100000));
        plusHosei *= (1 + g(lv2, 10000, 0.0100 * addLv * addLv * addLv * addLv, 1000000));
        if (mainParaMana.gameResetVarInt >= 115) {
            plusHosei *= (1 + g(lv2, 20000, 0.01 * addLv * addLv * addLv * 1, 100000));
            plusHosei *= (1 + g(lv2, 50000, 0.01 * addLv * addLv * addLv * addLv, 1000000));
            plusHosei *= (1 + g(lv2, 100000, 0.01 * addLv * addLv * addLv * addLv, 100000000));
            plusHosei *= (1 + g(lv2, 200000, 0.01 * addLv * addLv * addLv * 1, 1000000));
            plusHosei *= (1 + g(lv2, 500000, 0.01 * addLv * addLv * addLv * addLv, 100000000));
            plusHosei *= (1 + g(lv2, 1000000, 0.01 * addLv * addLv * addLv * addLv, 10000000000));
        }


        double hp2 = (param.Hp * hosei + addLv * 0.0082 + hosei * 4) * (1 + addLvHosei * plusHosei * 0.388) + addLv * 2;
        double atk2 = (param.Atk * hosei + addLv * 0.006 + hosei * 4) * (1 + addLvHosei * plusHosei * 0.365) + addLv * 2;
        double hp3 = (hp2 * 0.45 + atk2 * 0.55);
        // The cost is CoinP1 × band factor × (0.45·HP + 0.55·attack at the next level) + CoinP2,
        // before the item 22 discount.
        i8 = (param.CoinP1 * hitLv2 * hp3 + param.CoinP2);

        // 移動速度 LV1で1以上 キリ +1と+0.5
        float lv1Plus = (lv + 1);
        // lv1Plus is max(original level, 1); level 20 gives floor(20/11 + 0.05) = 1, and level 100
        // gives floor(100/15 + 0.05) = 6.
        float lv1Plus2 = Mathf.Floor((lv1Plus) / (10f + lv1Plus * 0.05f) + 0.05f);
        i3 = param.Speed + lv1Plus2;
        // Speed above 180 grows at half rate.
        if (i3 >= 180) {
            i3 = i3 * 0.5f + 90;
        }
        // The gain is capped at 55 over the base speed, and the halving above 180 is applied again
        // to the capped value.
        if (i3 > param.Speed + 55) {
            i3 = param.Speed + 55;
            if (i3 >= 180) {
                i3 = i3 * 0.5f + 90;
            }
        }

        // %
        // 時間短縮
        // 0.5秒
        i4 = param.AddTime - lv1Plus2 * 0.1f;
        // The spawn interval falls by 0.1 per speed step but never below 75% of AddTime plus 0.5;
        // an AddTime of 4 stops at 3.5.
        if (i4 < (param.AddTime * 0.75f + 0.5f)) {
            i4 = (param.AddTime * 0.75f + 0.5f);
        }

        SkillParame s57 = getSkillParame(5);
        SkillParame s410 = getSkillParame(4);

        float i57 = 1 + s57.i1 * 0.01f;
        float i58 = 1 + s57.i2 * 0.01f;
        // Skill 4's percentage shortens the spawn interval; 20 gives ×0.8.
        float i410 = 1 - s410.i1 * 0.01f;

        // 装備引き継ぎ施策
        float hpItemSc = 1 + kakeraParaMana.getPara(1) * 0.01f + kakeraParaMana.getPara(21 + 8) * 0.01f + kakeraParaMana.getPara(21 + 10) * 0.01f;
        float atkItemSc = 1 + kakeraParaMana.getPara(2) * 0.01f + kakeraParaMana.getPara(21 + 9) * 0.01f + kakeraParaMana.getPara(21 + 11) * 0.01f;
        float atkItemPlus = kakeraParaMana.getPara(46);
        float hpItem34Sc = 1 + kakeraParaMana.getPara(34) * 0.01f;
        float atkItem35Sc = 1 + kakeraParaMana.getPara(35) * 0.01f;
        float hpItem37Sc = 1 + kakeraParaMana.getPara(37) * 0.01f;
        float atkItem38Sc = 1 + kakeraParaMana.getPara(38) * 0.01f;
        // These item boosts count only for allies whose next level is 1000 or more (items 34 and
        // 35) and 10000 or more (items 37 and 38).
        if(addLv < 1000) {
            hpItem34Sc = atkItem35Sc = 1;
        }
        if (addLv < 10000) {
            hpItem37Sc = atkItem38Sc = 1;
        }
        // Allies use item 22 for their cost discount, while the hero uses item 21.
        float costItemSc = 1 - kakeraParaMana.getPara(22) * 0.01f;

        // 全体共通バフ
        float plus3 = kakeraParaMana.getPara(3);
        // Item 3 is added directly to ally speed, and item 4 is a percent cut to the spawn
        // interval.
        float plus4 = 1 - kakeraParaMana.getPara(4) * 0.01f;

        dp.hp = i1 * i57 * hpItemSc * hpItem34Sc * hpItem37Sc;
        dp.atk = (i5 + atkItemPlus) * i58 * atkItemSc * atkItem35Sc * atkItem38Sc;
        dp.speed = i3 + plus3;
        // After skill 4 and item 4, the interval is kept at 0.5 or more.
        dp.addTime = i4 * i410 * plus4;
        if (dp.addTime < 0.5f) {
            dp.addTime = 0.5f;
        }
        // Rounded down after the discount, as for the hero.
        dp.coinNextCost = System.Math.Floor(i8 * costItemSc);

        return dp;
    }

    // 引数から入力値までのパラメーター獲得量の積分を計算//これ1つとlvParameMから全て算出
    private double g(double lv1, double n, double p = 1, double pp = 0) {
        // Returns p times the sum over every multiple k·n up to lv1 of (lv1 − k·n), plus pp for
        // each multiple n up to lv1 − 1. For example, g(25, 10, 0.4) = 0.4·((25−10) + (25−20)) =
        // 8, and values of lv1 below n give 0.
        double z0 = (int)((lv1 - 1) * (1 / n));
        double z1 = (int)((lv1) * (1 / n));
        return z1 * (lv1 - (z1 + 1) * 0.5 * n) * p + z0 * pp;
    }

    /// <summary>
    /// Each timer saves coins together with its own level array once it runs down; a zero timer
    /// does nothing.
    /// </summary>
    void Update() {

        // お金が増えた時1回だけセーブ
        if (lvHeroSaveTime > 0) {
            // Time.deltaTime ties the delay to frame time, so the save lands on the first frame
            // after the countdown passes zero.
            lvHeroSaveTime -= Time.deltaTime;
            if (lvHeroSaveTime <= 0) {
                lvHeroSaveTime = 0;

                // お金
                mainParaMana.saveCoin();

                // ヒーロー
                ES2.Save(heroSkillLV, "heroSkillLV");
            }
        }

        if (lvMySaveTime > 0) {
            lvMySaveTime -= Time.deltaTime;
            if (lvMySaveTime <= 0) {
                lvMySaveTime = 0;

                // お金
                mainParaMana.saveCoin();

                // 仲間
                ES2Load.Save(lvMy, "lvMy");
            }
        }


    }
}
