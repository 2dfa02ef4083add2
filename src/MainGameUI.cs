/*
 * Runs the main game screen's top bar and menu lists. Other code pushes values in through the set
 * methods, and Update eases the shown coin and crystal counts toward them. Update also polls the
 * two bikkuri objects every 1.1 seconds and runs two timed animations: keikokuText rising and
 * fading, and the takarabako button fading in. The four bottom-menu handlers each toggle one list
 * inside mainList and hide the others, and each way of closing a list goes through onListClose,
 * which counts closes, saves and may call adsMana.onInterShowFunc. Awake reads managers from
 * mainParaMana.mainC, so that reference must already be set.
 */
using UnityEngine;
using UnityEngine.UI;
using Tween;

public class MainGameUI : MonoBehaviour {
    public MainParameMana mainParaMana; 
    private EnemyFloorManager enemyFloorMane;
    private MyManager myMane;
    public ParameMane parameMane;
    public WindowUIMana windowUIMana;
    public RankS1Write rankS1Write;

    public Text Coin;
    public Text BestFloor;
    public Text HeroTimes;
    public Text SoldierTimes;
    public Text HuinTimes;
    public GameObject mainList;
    public GameObject heroBikkuri;
    public GameObject soldierBikkuri;

    public GameObject heroList;
    public ListSoldierContentMane listSoldierContentMana;
    public GameObject soldierList;
    public GameObject kakeraList;
    public GameObject shopList;

    public TakarabakoBounsButton takarabakoObjC;
    public TakarabakoBounsButton roguinBounasButtonC;
    public GameObject kuesutoButtonObj;

    public RectTransform topMainButtonUIRT;
    public Text keikokuText;
    [HideInInspector]
    private float gameStartTime;
    private float bikkuriUpadateTime;
    private float coinUpdateTime;
    /// <summary>
    /// Starts at -1 so the first setBestFloor call with any real floor is treated as a change.
    /// </summary>
    private int tBestFloor = -1;
    /// <summary>
    /// Target coin count set by setCoin, already floored; tcoindispley is the value actually shown,
    /// which Update moves toward it.
    /// </summary>
    private double tcoin;
    private intGALBETIA2 tcoinGALBETIA = new intGALBETIA2();
    private double tcoindispley;
    private intGALBETIA2 tcoindispleyGALBETIA = new intGALBETIA2();

    private bool keikokuOn;
    private float keikokuTime;

    public GameObject crystalBack;
    public Text crystalText;
    private int tCrystal;
    private float tCrystalDispley;

    private bool takarabakoObjOn;
    private float takarabakoObjTime;

    public Button bottomButton3;
    public Button bottomButton4;
    public AdsMana adsMana;
    /// <summary>
    /// Counts list closes. At 0 the first menu open triggers loadInter, since 0 % 77 is 0.
    /// </summary>
    private int listCloseTimes;
    private float interShowTime;

    /// <summary>
    /// Starts at -1 so the first setHuinTimes call always writes the text and refreshes the best
    /// floor.
    /// </summary>
    private int tempHuinTimes = -1;

    private void Awake()
    {
        mainList.SetActive(false);
        kuesutoButtonObj.SetActive(false);

        // Blanks the texts until the first set calls fill them; Start then puts coin text back
        // through L.Tani(0).
        Coin.text = HuinTimes.text = SoldierTimes.text = HeroTimes.text = BestFloor.text = "";
        enemyFloorMane = mainParaMana.mainC.enemyFloorMana;
        myMane = mainParaMana.mainC.myMana;
    }

    // Use this for initialization
    void Start () {

        string deviceModel = SystemInfo.deviceModel;
        if (deviceModel.IndexOf("SM-N920") != -1 || deviceModel.IndexOf("SM-G928") != -1) { //Galaxy Note5. Galaxy S6edge+
            Vector3 vec3 = topMainButtonUIRT.localPosition;
            vec3.y -= 53;
            topMainButtonUIRT.localPosition = vec3;
        }

        Coin.text = L.Tani(0);
        mainList.SetActive(false);
        keikokuText.enabled = false;
        takarabaOnOffCheck();
        roguinBounasButtonC.gameObject.SetActive(false);
    }

    public void gameReset() {
        mainList.SetActive(false);
        listSoldierContentMana.uiScrollC.reset();
        listSoldierContentMana.seigen();
    }

    // Update is called once per frame
    void Update () {
		gameStartTime+=Time.deltaTime;
		coinUpdateTime+=Time.deltaTime;
		// Easing runs at most once per frame and only after more than 0.03 s has built up, so at
		// low frame rates it steps once per frame.
		if (coinUpdateTime>0.03f) {
			coinUpdateTime = 0;
			if (tcoindispley<tcoin) {
				// Closes 70% of the gap and then adds one. From 0 toward 100 it shows 71, 92.3,
				// 98.69, and then clamps to 100 on the fourth step instead of overshooting to
				// 100.607.
				tcoindispley -= (tcoindispley - tcoin)*0.7d;
				tcoindispley++;
				if (tcoindispley>tcoin) {
					tcoindispley =tcoin;
				}
				// Shows the eased value; once it equals tcoin neither branch runs and the text
				// stops being rewritten.
				Coin.text = L.Tani(tcoindispley);
			}else if(tcoindispley>tcoin) {
				tcoindispley -= (tcoindispley - tcoin)*0.7d;
				// Mirror of the rising case: closes 70% of the gap, subtracts one, and clamps at
				// the target so it never drops below it.
				tcoindispley--;
				if (tcoindispley<tcoin) {
					tcoindispley =tcoin;
				}
				Coin.text = L.Tani(tcoindispley);
			}
            if (tCrystalDispley < tCrystal)
            {
                // Crystals close only 25% of the gap per step, plus one. From 0 toward 10 the
                // steps are 3.5, 6.125, 8.09 and 9.57, then it clamps to 10; the text shows the
                // floor of each.
                tCrystalDispley -= (tCrystalDispley - tCrystal) * 0.25f;
                tCrystalDispley++;
                if (tCrystalDispley > tCrystal)
                {
                    tCrystalDispley = tCrystal;
                }
                crystalText.text = "" + System.Math.Floor(tCrystalDispley);
            }
            else if (tCrystalDispley > tCrystal)
            {
                tCrystalDispley -= (tCrystalDispley - tCrystal) * 0.25f;
                tCrystalDispley--;
                if (tCrystalDispley < tCrystal)
                {
                    tCrystalDispley = tCrystal;
                }
                crystalText.text = "" + System.Math.Floor(tCrystalDispley);
            }
        }

        bikkuriUpadateTime += Time.deltaTime;
        // Polls parameMane for both bikkuri flags about once every 1.1 seconds rather than each
        // frame.
        if (bikkuriUpadateTime >= 1.1f)
        {
            heroBikkuri.SetActive(parameMane.heroBikkuriyouKakunin());
            soldierBikkuri.SetActive(parameMane.soldierBikkuriyouKakunin());
            bikkuriUpadateTime = 0;
        }
        if (keikokuOn)
        {
            keikokuTime += Time.deltaTime;
            // Works out to a = 1 - 0.15·k⁴ with k = keikokuTime. The text stays visible while a >
            // 0.08, which lasts about 1.57 s.
            float t = 1.0f - keikokuTime * keikokuTime * keikokuTime * keikokuTime * 0.3f;
            float a = t * 0.5f+0.5f;
            if (a>0.08f)
            {
                Vector3 vec3 = keikokuText.transform.localPosition;
                // Height grows as 7.5·k⁴ + 15·k. At k = 1 the text sits 22.5 units above where
                // setKeikoku placed it.
                vec3.y = (1 - a) * 50 + keikokuTime * 15;
                keikokuText.transform.localPosition = vec3;
                // Alpha is left at 1 until a drops under 0.9, about 0.9 s in, so the text rises at
                // full opacity before it fades.
                if (a < 0.9f)
                {
                    Color color = keikokuText.color;
                    color.a = a;
                    keikokuText.color = color;
                }
            }
            else
            {
                keikokuText.enabled = false;
                keikokuOn = false;
            }
           
        }
        if (takarabakoObjOn)
        {
            // Scaled by 2.1, so each phase below lasts about 0.48 s and the whole fade about 0.95
            // s.
            takarabakoObjTime += Time.deltaTime*2.1f;
            if (takarabakoObjTime<=1)
            {
                // Phase one fades back and ico from transparent to opaque black while bikkuri
                // fades in as white.
                Color color = new Color(0, 0, 0, takarabakoObjTime / 1);
                takarabakoObjC.back.color = takarabakoObjC.ico.color = color;
                takarabakoObjC.bikkuri.color = new Color(1, 1, 1, takarabakoObjTime / 1);
            }
            else if(takarabakoObjTime<=2)
            {
                // Phase two brightens back and ico from black to white, and bikkuri stays as phase
                // one left it.
                float t = (takarabakoObjTime-1) / 1;
                Color color = new Color(t, t, t);
                takarabakoObjC.back.color = takarabakoObjC.ico.color = color;
            }
            else
            {
                takarabakoObjC.back.color = takarabakoObjC.ico.color = takarabakoObjC.bikkuri.color = Color.white;
                takarabakoObjOn = false;
            }
        }
    }

    public void setHeroTimes(int times, int syoukan) {
        HeroTimes.text = "" + times + "/" + syoukan;
    }
    public void setSoldierTimes(int times) {
        SoldierTimes.text = "" + times;
    }
    public void setBestFloor(int times) {
        // Repeating the same floor does nothing. A new floor updates the text, calls
        // rankS1Write.startFunc and refreshes enemyFloorMane's active floor.
        if (times != tBestFloor) {
            BestFloor.text = "" + times;
            tBestFloor = times;
            rankS1Write.startFunc(times);
            enemyFloorMane.updateActiveFloorMinAutoSet();
        }
    }
    public void setHuinTimes(int times) {
        if (tempHuinTimes != times) {
            HuinTimes.text = "" + times;
            tempHuinTimes = times;

            // Each change in huin times also pushes myMane.bestFloor through setBestFloor, which
            // only acts if that floor changed.
            setBestFloor(myMane.bestFloor);
        }
    }

    public void setCoin(double t) {
        // tcoin keeps only the floored value, and the Update easing moves the display toward it.
        tcoinGALBETIA.set(t);
        tcoin = System.Math.Floor(t);
    }

    public void setKeikoku(string str)
    {
        keikokuText.enabled = true;
        keikokuText.text = str;
        // Resets the timer, position and alpha so that a new message restarts the animation even
        // if an earlier one is still running.
        keikokuTime = 0;
        keikokuOn = true;
        Vector3 vec3 = keikokuText.transform.localPosition;
        vec3.y = 0;
        keikokuText.transform.localPosition = vec3;
        Color color = keikokuText.color;
        color.a = 1;
        keikokuText.color = color;
    }

    public void setCrystal(int t) {
        tCrystal = t;
    }

    private void takarabakoOnEnable() {
        // Before the game has started nothing is shown, and the button keeps whatever active state
        // it already had.
        if (!mainParaMana.mainC.gameStartOn)
        {
            return;
        }
        takarabakoObjC.gameObject.SetActive(true);
        takarabakoObjOn = true;
        takarabakoObjTime = 0;
        // Starts every part transparent so the Update fade begins from nothing; each call restarts
        // that fade.
        takarabakoObjC.back.color=takarabakoObjC.ico.color=new Color(0,0,0,0);
        takarabakoObjC.bikkuri.color = new Color(1, 1, 1, 0);
       
    }

    private void takarabakoOffEneable() {
        takarabakoObjC.gameObject.SetActive(false);
    }

    public void takarabaOnOffCheck() {
        // The button stays hidden while getNotGetItemTimes is zero and shows with a fade while any
        // remain.
        if (mainParaMana.getNotGetItemTimes() == 0)
        {
            takarabakoOffEneable();
        }
        else
        {
            takarabakoOnEnable();
        }
    }

    public void takarabakoOnButton() {
        if (!mainParaMana.mainC.gameStartOn)
        {
            return;
        }
        // Claims one item per press when any remain, then rechecks, which either hides the button
        // or replays its fade-in.
        if (mainParaMana.getNotGetItemTimes() != 0)  {
            mainParaMana.getOnGetItem();
        }
        takarabaOnOffCheck();
    }

    public void roguinBounasButtonOnEneable() {
        // Acts only while the button is hidden, so repeated calls don't restart its TweenSXY scale
        // animation.
        if (!roguinBounasButtonC.gameObject.activeInHierarchy)
        {
            roguinBounasButtonC.gameObject.SetActive(true);
            TweenSXY.Add(roguinBounasButtonC.gameObject, 0.18f, 1).From(0.5f).Delay(0.05f);
        }
    }

    public void roguinBounasuOnButton() {
        if (Application.internetReachability==NetworkReachability.NotReachable)
        {
            // With no network the callback runs at once with mode 0 and the button stays visible.
            // Otherwise getTIMEC calls back later and the button is hidden until
            // roguinBounasButtonOnEneable shows it again.
            roguinBounasGetCheck(0, 0);
        }
        else
        {
            mainParaMana.getTIMEC.startFunc(roguinBounasGetCheck);
            roguinBounasButtonC.gameObject.SetActive(false);
        }

    }
    //mode
    //getEERROR=0,
    //getSUCCESS=1
    private void roguinBounasGetCheck(int mode, double time) {
        if (mode==1)
        {
            int available_AKI = (int)mainParaMana.getPto15(14);
            // Divides time by 86400 and truncates, so 172800 gives 2. That day count is compared
            // with the stored getPto15(14) value.
            int today = (int)(time / 60 / 60 / 24);
            if (today > available_AKI)
            {
                // A day later than the stored one opens the window with today's and tomorrow's
                // amounts. The same or an earlier day passes zeros with the fourth flag set.
                windowUIMana.roguinBounasuKakutokuWindowStart(today, mainParaMana.getRoguinBounasKyou(), mainParaMana.getRoguinBounasAsita(), false, false);
            }
            else
            {
                windowUIMana.roguinBounasuKakutokuWindowStart(0, 0, mainParaMana.getRoguinBounasAsita(), true, false);
            }
        }
        else
        {
            // Any mode other than 1, including the offline path, opens the window with only the
            // last flag set.
            windowUIMana.roguinBounasuKakutokuWindowStart(0, 0, 0, false, true);
        }
    }


    public void onClickHeroButton() {
        // The menu ignores presses before the game starts and while the option, yes or wall-back
        // windows are open. The other three list handlers use the same guards.
        if (!mainParaMana.mainC.gameStartOn)
        {
            return;
        }
        if (windowUIMana.optionBack.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.yesWindowC.gameObject.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.wallBackObj.activeInHierarchy)
        {
            return;
        }
        // loadInter runs on the first open and then whenever the close count is a multiple of 77.
        if (listCloseTimes % 77 == 0)
        {
            adsMana.loadInter();
        }
        adsMana.aiHide();
        soldierList.SetActive(false);
        kakeraList.SetActive(false);
        shopList.SetActive(false);
        // Opening one list closes the other three. Pressing the button of the list already open
        // closes mainList and counts as a close.
        bool tf = !heroList.activeInHierarchy;
        mainList.SetActive(tf);
        heroList.SetActive(tf);
        crystalBack.SetActive(false);
        if (!tf)
        {
            onListClose();
        }
        SE.ok();
    }

    public void onClickSoldierButton() {
        if (!mainParaMana.mainC.gameStartOn)
        {
            return;
        }
        if (windowUIMana.optionBack.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.yesWindowC.gameObject.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.wallBackObj.activeInHierarchy)
        {
            return;
        }
        if (listCloseTimes % 77 == 0)
        {
            adsMana.loadInter();
        }
        adsMana.aiHide();
        heroList.SetActive(false);
        kakeraList.SetActive(false);
        shopList.SetActive(false);
        bool tf = !soldierList.activeInHierarchy;
        mainList.SetActive(tf);
        soldierList.SetActive(tf);
        crystalBack.SetActive(false);
        if (!tf)
        {
            onListClose();
        }
        SE.ok();
    }

    public void onClickTounokakeraButton() {
        if (!mainParaMana.mainC.gameStartOn)
        {
            return;
        }
        if (windowUIMana.optionBack.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.yesWindowC.gameObject.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.wallBackObj.activeInHierarchy)
        {
            return;
        }
        if (listCloseTimes % 77 == 0)
        {
            adsMana.loadInter();
        }
        adsMana.aiHide();
        heroList.SetActive(false);
        soldierList.SetActive(false);
        shopList.SetActive(false);
        bool tf = !kakeraList.activeInHierarchy;
        mainList.SetActive(tf);
        kakeraList.SetActive(tf);
        crystalBack.SetActive(false);
        if (!tf)
        {
            onListClose();
        }
        SE.ok();
    }
    public void onClickShopButton()
    {
        if (!mainParaMana.mainC.gameStartOn)
        {
            return;
        }
        if (windowUIMana.optionBack.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.yesWindowC.gameObject.activeInHierarchy)
        {
            return;
        }
        if (windowUIMana.wallBackObj.activeInHierarchy)
        {
            return;
        }
        if (listCloseTimes % 77 == 0)
        {
            adsMana.loadInter();
        }
        adsMana.aiHide();
        heroList.SetActive(false);
        soldierList.SetActive(false);
        kakeraList.SetActive(false);
        bool tf = !shopList.activeInHierarchy;
        mainList.SetActive(tf);
        shopList.SetActive(tf);
        // The crystal background shows only with the shop; every other list and a close hide it.
        crystalBack.SetActive(tf);
        if (!tf)
        {
            onListClose();
        }
        SE.ok();
    }


    public void onClickListClose() {
        // Closes everything and counts a close even when no list was open.
        heroList.SetActive(false);
        soldierList.SetActive(false);
        kakeraList.SetActive(false);
        shopList.SetActive(false);
        mainList.SetActive(false);
        crystalBack.SetActive(false);
        onListClose();
        SE.ok();
    }

    public void onListClose() {
        listCloseTimes++;
        // Every close saves through mainC before the ad check.
        mainParaMana.mainC.allSaveFromMenuCloseFunc();
        adsMana.aiShow();
        // An ad call needs all of these at once: no crystal purchases, a close count that is a
        // multiple of 80, bestFloorSum of at least 80, more than 900 s of play since the last
        // call, and a 40% roll. interShowTime starts at 0, so the first call needs over 900 s of
        // play.
        if (mainParaMana.crystalBuyTimes == 0 && listCloseTimes % 80 == 0 && mainParaMana.mainC.myMana.bestFloorSum >= 80 &&
            (gameStartTime - interShowTime > 900) && Random.Range(0f, 1) < 0.4f)
        {
            interShowTime = gameStartTime;
            adsMana.onInterShowFunc(1.0f);
        }
        
    }
}
