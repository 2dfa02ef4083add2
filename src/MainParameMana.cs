/*
 * Keeps the player's long-lived counters: coins, crystals, unclaimed floor items, play time,
 * launch and reset counts, version history, player and MID IDs, and login-bonus days. Most numbers
 * sit in a 20-slot double array loaded from the "pto" key; a slot of -1 means it has not been
 * filled, and the reader then copies the value from an older ES2 key into it. setPto15notSave
 * changes only memory while setPto15Save writes the whole array, so one Save call persists every
 * earlier notSave change. firstInit loads the state the other methods read, Update drives the
 * timers for the crystal report, the login-bonus check and the MID retry, and skillReset rolls the
 * run counters into their totals.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainParameMana : MonoBehaviour {

	[HideInInspector]
public const string currentVar = "1.4.6";
	[HideInInspector]
	public const int currentVarInt = 146;

	public MainGame mainC;
	public ShopWrite shopWrite;
	public MainGameUI mainGaUIC;
	public WindowUIMana windowUIMana;
	public KakeraParameMane kakeraParaMana;
	public ParameMane parameMane;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;
	public ShopParameMane shopParameMane;
	public GetMID getMIDC;
	public GetTIME getTIMEC;
	public PlayerMIDWrite1 playerMIDWriteC;


	/// <summary>
	/// コイン保存
	/// </summary>
	public double coin = 0;
	/// <summary>
	/// コイン累計
	/// </summary>
	private double coinRuikei = 0;
	/// <summary>
	/// Coins earned in runs before the last reset; gameReset adds coinRuikei into it, and the info
	/// panel shows their sum.
	/// </summary>
	private double coinRuikeiSum = 0;

    /// <summary>
    /// 報酬の取得状態
    /// </summary>
	private int[] notGetItemData = null;

	/// <summary>
	/// ウィンドウでクリスタル使用した状態数
	/// </summary>
	private int useCrystal = 0;
	/// <summary>
	/// ウィンドウ以外で購入した未取得数
	/// </summary>
	private int notBuyGetCrystal = 0;
	/// <summary>
	/// クリスタル購入した状態数
	/// </summary>
	public int[] crystalBuyIDTimes = null;
	/// <summary>
	/// クリスタル購入した順番記述
	/// </summary>
	public string crystalBuyIDZyun = null;
	/// <summary>
	/// まほうのハコガード用
	/// </summary>
	public int crystalBuyTimes = 0;


	/// <summary>
	/// 初めて起動した時間
	/// </summary>
	private double startTime = 0;
	/// <summary>
	/// When positive, getParentTimeSa compares the local clock with it and returns 0 elapsed time
	/// if they differ by 5 hours or more.
	/// </summary>
	public double netStartTime = 0;

	/// <summary>
	/// 起動した回数
	/// </summary>
	private int kidouTimes = 0;

    /// <summary>
    /// バージョン記録
    /// </summary>
	private string[] versionStr;

    /// <summary>
    /// 待機しないプレイ時間
    /// </summary>
	private float playTime = 0;
	/// <summary>
	/// ゲームリセットのプレイ時間
	/// </summary>
	private float playTimeSum = 0;

	/// <summary>
	/// ゲームリセットした回数
	/// </summary>
	public int resetTimes = 0;

	/// <summary>
	/// sns出した回数
	/// </summary>
	private int[] snsTimes = null;

	public int adDougaTimes = 0;
	public int adCloseDougaTimes = 0;
	/// <summary>
	/// Dotless digits of the newest entry in versionStr, e.g. 146 for "1.4.6"; firstVarInt holds
	/// the oldest entry the same way.
	/// </summary>
	public int maxVarInt = 0;
	public int firstVarInt = 0;
	public int gameResetVarInt = 0;


	private bool tyutoriaruEnd;
	/// <summary>
	/// Seconds since the last login-bonus check; starting at 1796 makes the first check run about 4
	/// seconds after the tutorial ends, then every 1800 seconds.
	/// </summary>
	public float rouginBounasTime = 1796;
		
	/// <summary>
	/// Set at the end of firstInit; the player-MID write starts only after it, from getMID or
	/// getMID_setFunc.
	/// </summary>
	private bool firstInitOK = false;

	/// <summary>
	/// Countdown in seconds until shopWrite.useCrystalInf is sent; a negative value means nothing
	/// is scheduled.
	/// </summary>
	private float updateShopWriteUseCrystalInfo = -1f;
	/// <summary>
	/// Set once the crystal report is sent while the MID is known; after that a MID arrival no
	/// longer schedules another report.
	/// </summary>
	private bool MIDOn_UseCrystalOn = false;

	/// <summary>
	/// Seconds spent without a MID; Update sends the request again after 15.
	/// </summary>
	private float MIDNotGet_ReGetTime = 0f;
	private bool MIDGetOk = false;

	/// <summary>
	/// Keeps playerMIDWriteC.startFunc to a single run.
	/// </summary>
	private bool firestPlayerMIDWrite = false;

	private intGALBETIA2 coinGALBETIA = new intGALBETIA2();

	/// <summary>
	/// Returns one slot of the cached array, loading it from "pto" when the cache is empty or slot
	/// 0 is not -1. Slot 0 acts as the loaded marker: when the stored slot 0 reads 0, all 20 slots
	/// are set to -1, so each reader falls back to its older key. Index 0 is printed as a
	/// data-check error but still returned.
	/// </summary>
	public double getPto15(int setnum)
	{
		if (setnum == 0)
		{
			print ("エラーgetPto15 データチェック用 setnum: " + setnum);
		}



		if (pto15.Length < 2 || pto15[0] != -1) {
			pto15 = ES2Load.LoadDoubleArray (20, "pto");
			if (pto15[0] == 0)
			{
				for (int i = 0; i < 20; i++) {
					pto15[i] = -1;
				}
			}
		}
		return pto15 [setnum];
	}
	/// <summary>
	/// Starts empty so the first getPto15 call loads it; both setters index it directly and need
	/// that load first, which the first getPto15 call in firstInit provides.
	/// </summary>
	private double[] pto15 = new double[0];
	/// <summary>
	/// 1 プレイヤーID
	/// 2 MID
	/// 4 curtal時間
	/// 5 curtal時間累計
	/// 6 起動回数
	/// 7 ゲームリセット回数
	/// 9 前回のセーブした時間
	/// 10 ゲームリセットのバージョン値
	/// 11 累計アイテム回収可能な魔法のランプのレベル
	/// 12 ストアで購入したアイテムの持ち切れてない数
	/// 14 ログインボーナス取得一番最後に取得した日
	/// 15 ログインボーナスの何回目
	/// </summary>



	public void setPto15Save(int set, double num)
	{
		// Writes the whole array, so slots changed earlier with setPto15notSave are persisted here
		// too.
		pto15 [set] = num;
		ES2Load.Save (pto15, "pto");
	}
	/// <summary>
	/// Memory only; the change reaches disk with the next setPto15Save.
	/// </summary>
	public void setPto15notSave(int set, double num)
	{
		pto15 [set] = num;
	}


	/// <summary>
	/// Joins the recorded versions without dots, comma-separated, stopping at the first empty
	/// entry: ["1.4.5","1.4.6",""] gives "145,146".
	/// </summary>
	public string getVerStr()
	{
		string text = "";
		text += versionStr [0].Replace (".", "");
		for (int i = 1; i < versionStr.Length; i++) {
			string versionStr2 = versionStr [i].Replace (".", "");
			if (versionStr2 == "")
				break;
			text += "," + versionStr2;
		}
		return text;
	}

	public int getCurrentVarInt()
	{
		return currentVarInt;
	}


	public void tyutoriaruEndFunc(){
		tyutoriaruEnd = true;
	}

	public void firstInit()
	{
		// If the pending-item count kept in myMana slot 2 differs from the count in the loaded
		// array, every pending item is dropped; a slot of -1 is first seeded from the array so the
		// two match.
		notGetItemData = ES2Load.LoadIntArray (150, "notGetItemData");
		int not = mainC.myMana.getBfo25 (2);
		if (not == -1) {
			not = getNotGetItemTimes ();
			mainC.myMana.setSaveBfo25 (2, not);
		}
		if (not != getNotGetItemTimes ()) {
			for (int i = 0, max = notGetItemData.Length; i < max; i++) {
				notGetItemData [i] = 0;
			}
		}

		coinRuikei = ES2Load.LoadDouble (0, "coinRuikei");
		coinRuikeiSum = ES2Load.LoadDouble (0, "coinRuikeiSum");



		// Start replaces any coin at or below -99999 with five times the best floor's coin value.
		coin = ES2Load.LoadDouble (0, "coin", true, -999999);
		coinGALBETIA.set (coin);
		// The crystal balance lives in myMana slot 4; while that slot is -1 it is copied from the
		// older "crystal" key.
		int crystal = getSaveBfo25_4 ();
		if (crystal == -1)
		{
			crystal = ES2Load.LoadInt (0, "crystal");
			mainC.myMana.setSaveBfo25 (4, crystal);
		} else {
		}



		crystalBuyIDZyun = ES2Load.LoadString (string.Empty, "crystalBuyIDZyun");
		useCrystal = ES2Load.LoadInt (0, "useCrystal");
		notBuyGetCrystal = ES2Load.LoadInt (0, "notBuyGetCrystal");
		crystalBuyIDTimes = ES2Load.LoadIntArray (10, "crystalBuyIDTimes");
		// Total crystals bought: each of the purchase IDs adds its crystal amount times its
		// purchase count, e.g. an ID worth 50 bought twice adds 100.
		crystalBuyTimes = 0;
		for (int i = 0; i < crystalBuyIDTimes.Length; i++) {
			crystalBuyTimes += shopParameMane.getCrystalTimes (i) * crystalBuyIDTimes [i];
		}




		startTime = ES2Load.LoadDouble (0, "startTime");
		// startTime is written only here, as Unix seconds, when no value was saved.
		if (startTime == 0) {
			startTime = toUnixTime (DateTime.Now);
			ES2.Save (startTime, "startTime");
		}
		// Each counter takes its pto slot, or the older key while the slot is -1; these notSave
		// writes reach disk with the setPto15Save at the end.
		playTime = (float)getPto15 (4);
		if (playTime == -1) {
			playTime = ES2Load.LoadFloat (0, "playTime");
			setPto15notSave (4, playTime);
		}
		playTimeSum = (float)getPto15 (5);
		if (playTimeSum == -1) {
			playTimeSum = ES2Load.LoadFloat (0, "playTimeSum");
			setPto15notSave (5, playTimeSum);
		}

		kidouTimes = (int)getPto15 (6);
		if (kidouTimes == -1) {
			kidouTimes = ES2Load.LoadInt (0, "kidouTimes");
		}
		// Counts this launch, so the first launch stores 1.
		kidouTimes++;
		setPto15notSave (6, kidouTimes);

		snsTimes = ES2Load.LoadIntArray (4, "snsTimes");


		adDougaTimes = ES2Load.LoadInt (0, "adDougaTimes");
		adCloseDougaTimes = ES2Load.LoadInt (0, "adCloseDougaTimes");


		resetTimes = (int)getPto15 (7);
		if (resetTimes == -1) {
			resetTimes = ES2Load.LoadInt (0, "resetTimes");
		}
		setPto15notSave (7, resetTimes);




		// Only when entry 249 is null are null entries turned into empty strings, which the loops
		// below test for.
		versionStr = ES2Load.LoadStringArray (250, "versionStr");
		if (versionStr [249] == null) {
			for (int i = 0; i < 250; i++) {
				if (versionStr [i] == null)
				{
					versionStr [i] = string.Empty;
				}
			}
		}
		// Appends currentVar at the first empty entry unless it is already the last entry:
		// ["1.4.5",""] becomes ["1.4.5","1.4.6"] and is saved, and the next launch stops at index
		// 1.
		for (int i = 0; i < 250; i++) {
			if (versionStr [i] == currentVar && versionStr [i + 1] == string.Empty)
				break;
			if (versionStr [i] == string.Empty) {
				versionStr [i] = currentVar;
				ES2.Save (versionStr, "versionStr");
				break;
			}
		}
		for (int i = 0; i < 250 - 1; i++) {
			if (versionStr [i + 1] == string.Empty) {
				maxVarInt = int.Parse (versionStr [i].Replace (".", ""));
				break;
			}
		}
		// The leading 0 keeps the parse valid when entry 0 is empty, giving 0.
		firstVarInt = int.Parse (0 + versionStr [0].Replace (".", ""));


		
		gameResetVarInt = (int)getPto15 (10);
		if (gameResetVarInt == -1) {
			gameResetVarInt = ES2Load.LoadInt (0, "gameResetVarInt");
		}
		// This save also writes slots 4 to 7 changed above.
		setPto15Save (10, gameResetVarInt);

		firstInitOK = true;

		// Starts the MID request if none is stored; the answer arrives through getMID_setFunc.
		getMID ();
	}



	void Start () {
		if (this.coin <= -99999)
		{
			coin = mainC.enemyFloorMana.getCoin (mainC.myMana.bestFloor, 0, false, true, true) * 5;
		}

		mainGaUIC.setCoin (coin);

		int crystal = getSaveBfo25_4 ();
		mainGaUIC.setCrystal (crystal);




		updateShopWriteUseCrystalInfo = -1f;
		// Schedules the crystal report 5 seconds after start only when crystals were used or
		// bought.
		if (useCrystal + crystalBuyTimes != 0)
		{
			updateShopWriteUseCrystalInfo = 5f;
		}


	}
	void Update()
	{
		// Grows only while frames run, so time with the app closed is not counted.
		playTime += Time.deltaTime;


		// The report is sent on the frame the timer crosses 0; the negative value then stops
		// further calls.
		if (updateShopWriteUseCrystalInfo >= 0f) {
			updateShopWriteUseCrystalInfo -= Time.deltaTime;
			if (updateShopWriteUseCrystalInfo <= 0f) {
				if (MIDGetOk) {
					MIDOn_UseCrystalOn = true;
				}
				shopWrite.useCrystalInf (useCrystal, crystalBuyTimes);
			}
		}


		if (tyutoriaruEnd) {
			rouginBounasTime += Time.deltaTime;
			if (rouginBounasTime > 1800) {
				roguinBounasCheck ();
				rouginBounasTime = 0;
			}
		}


		if (!MIDGetOk) {
			MIDNotGet_ReGetTime += Time.deltaTime;
			if (MIDNotGet_ReGetTime > 15)
			{
				// A request that got no answer, or a -2 that a save of all slots kept, is sent
				// again.
				if (getPto15 (2) == -2) setPto15notSave (2, -1);
				getMID ();
				MIDNotGet_ReGetTime = 0;
			}
		}
	}
	/// <summary>
	/// Persists only the coin; coinRuikei is written by save2.
	/// </summary>
	public void save()
	{
		ES2Load.Save (coin, "coin");
	}
	public void save2()
	{
		// Slot 9 gets the current Unix time, which getParentTimeSa reads as the last save time;
		// that save also writes slot 4.
		setPto15notSave (4, playTime);
		setPto15Save (9, toUnixTime (DateTime.Now));
		ES2.Save (coinRuikei, "coinRuikei");
	}

	int getSaveBfo25_4()
	{
		return mainC.myMana.getBfo25 (4);
	}

	public string getOutID()
	{
		double id = getID ();
		double mid = getMID ();
		double id2 = id;
		if (id2 < 0) {
			id2 *= -1;
		}
		id2 = id2 / 100;
		id2 += 7;
		id2 *= 3;
		id2 += 8;
		id2 *= 7;
		id2 += 3;
		id2 = id2 % 1000;
		if (id2 >= 0 && id2 < 1000) {
			id2 = 628;
		}

		string ketaStr = ((int)id2).ToString ();
		// A pending (-2) or zero MID gives an empty string; otherwise the result is "ID ", the
		// MID, "-" and the suffix.
		if (mid <= 0)
			return string.Empty;
		return "ID " + mid + "-" + ketaStr;
	}
		

	public double getMID()
	{
		double mid = getPto15 (2);
		// -1 means never requested. It is set to -2 in memory before the async request starts, so
		// later calls do not send another request until the 15-second retry in Update sets it back
		// to -1; the callback stores the real ID.
		if (mid == -1) {
			mid = -2;
			setPto15notSave (2, mid);
			getMIDC.startFunc (getMID_setFunc, getID ());
		}
		// The first valid MID seen after firstInit starts the player-MID write.
		if (firstInitOK && !firestPlayerMIDWrite && mid >= 0) {
			firestPlayerMIDWrite = true;
			playerMIDWriteC.startFunc ();
		}


		// When the MID first becomes known and no report has gone out with it, the crystal report
		// is rescheduled for 1 second.
		if (mid >= 0) {
			if (!MIDGetOk && !MIDOn_UseCrystalOn) {
				updateShopWriteUseCrystalInfo = 1f;
			}
			MIDGetOk = true;
		}


		return mid;
	}
	/// <summary>
	/// Callback from getMIDC with the received MID; saves it to slot 2 and repeats getMID's
	/// valid-MID bookkeeping.
	/// </summary>
	public void getMID_setFunc(double mid)
	{
		setPto15Save (2, mid);
		if (!MIDGetOk && !MIDOn_UseCrystalOn) {
			updateShopWriteUseCrystalInfo = 1f;
		}
		MIDGetOk = true;
		if (firstInitOK && !firestPlayerMIDWrite) {
			firestPlayerMIDWrite = true;
			playerMIDWriteC.startFunc ();
		}

	}

	/// <summary>
	/// Cache for getID; -1 means not yet resolved.
	/// </summary>
	double tempPlayerID = -1;
	public double getID()
	{
		if (tempPlayerID != -1)
			return tempPlayerID;

		double id = getPto15 (1);
		bool save = false;
		if (id == -1) {
			id = ES2Load.LoadDouble (0, "playerID");
			save = true;
		}

		if (id == 0) {
			// New IDs combine seconds since 2012-01-01 UTC and a random part: 100,000,000 seconds
			// gives 100,000,000,000,000 plus 0 to 999,998, well within the integers a double holds
			// exactly.
			id = IDtoUnixTime (System.DateTime.Now) * 1000000 + UnityEngine.Random.Range (0, 999999);
			save = true;
		}




		// A loaded or new ID moves into slot 1 and the older "playerID" key is deleted.
		if (save) {
			ES2.Delete ("playerID");
			setPto15Save (1, id);
		}

		// getMID calls getID for its request argument; because getMID marks slot 2 as -2 before
		// that call, the nested getMID finds the request pending and the recursion ends after one
		// level.
		getMID ();
		tempPlayerID = id;
		return id;
	}
	System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	/// <summary>
	/// Seconds since 2012-01-01 UTC, floored; a clock set before 2012 gives seconds since 1970
	/// instead.
	/// </summary>
	double IDtoUnixTime(System.DateTime dateTime)
	{
		dateTime = dateTime.ToUniversalTime();
		double num = System.Math.Floor(dateTime.Subtract(new System.DateTime (2012, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
		if (num < 0)
		{
			num = System.Math.Floor(dateTime.Subtract(UnixEpoch).TotalSeconds);
		}
		return num;
	}


	double toUnixTime(System.DateTime dateTime)
	{
		dateTime = dateTime.ToUniversalTime();
		return System.Math.Floor(dateTime.Subtract(UnixEpoch).TotalSeconds);
	}
	public double getNowTime()
	{
		return toUnixTime (DateTime.Now);
	}
	/// <summary>
	/// 3725 seconds gives "1:2:5"; fields are not zero-padded.
	/// </summary>
	string timeStringFromSec(int time){
		int sec = time % 60;
		int min = ((time / 60) % 60);
		int hour = (int)(time / 60 / 60);
		return hour + ":" + min + ":" + sec;
	}

	/// <summary>
	/// Returns seconds since the last recorded save and then records now, so a second call right
	/// after returns about 0. No saved time (0) gives 0, as does a local clock 18000 seconds or
	/// more away from netStartTime.
	/// </summary>
	public double getParentTimeSa()
	{
		double parentTime = getPto15(9);
		if (parentTime == -1) {
			parentTime = ES2Load.LoadDouble (0, "saveTime");
		}

		double nowTime = getNowTime ();
		double result = nowTime - parentTime;

		if (parentTime == 0)
			result = 0;



		//ネットの時間を取得していたら
		if (netStartTime > 0) {
			double net_sa = nowTime - netStartTime;
			if (net_sa <= -60 * 60 * 5 || net_sa >= 60 * 60 * 5) {
				result = 0;
			}
		}

		setPto15Save (9, nowTime);

		return result;
	}

	public int getKidouTimes()
	{
		return kidouTimes;
	}


	//デイリーボーナスのチェック
	void roguinBounasCheck()
	{
		// getTIMEC answers through roguinBounasGetNetTime.
		getTIMEC.startFunc (roguinBounasGetNetTime);
	}

	//ネットから日にちが帰ってきた
	void roguinBounasGetNetTime(int mode, double time) //0 現実時間 1 ネットタイム
	{
		// Mode 1 uses the received time, any other mode the local clock; both become whole days
		// since 1970 and enable the button when later than slot 14, which includes slot 14 still
		// at -1.
		if (mode == 1) {
			int nowDayInt = (int)(time/(60*60*24));
			int lastDayInt = (int)getPto15 (14);
			if (nowDayInt > lastDayInt) {
				mainGaUIC.roguinBounasButtonOnEneable ();
			}
		} else {
			double net_time = getNowTime ();
			int nowDayInt = (int)(net_time/(60*60*24));
			int lastDayInt = (int)getPto15 (14);
			if (nowDayInt > lastDayInt) {
				mainGaUIC.roguinBounasButtonOnEneable ();
			}
		}
	}
	/// <summary>
	/// Base 8 for claim count c: c=0 gives 8, c=1 gives 10, multiples of 30 add 12, other multiples
	/// of 10 add 7, other multiples of 5 add 2, so c=5 gives 10, c=20 gives 15 and c=60 gives 20.
	/// </summary>
	int getRoguinBounasNum(int c)
	{
		int num = 8;
		if (c == 0) {
			return num;
		}
		if (c == 1) {
			num += 2;
		}

		if (c % 30 == 0) {
			num += 12;
		} else if (c % 10 == 0) {
			num += 7;
		} else if (c % 5 == 0) {
			num += 2;
		}

		return num;
	}
	//ログインボーナスの日数本日
	public int getRoguinBounasKyou()
	{
		int lastDayInt = (int)getPto15 (15);
		if (lastDayInt == -1)
			lastDayInt = 0;
		return getRoguinBounasNum(lastDayInt);
	}
	//ログインボーナスの日数明日
	public int getRoguinBounasAsita()
	{
		int lastDayInt = (int)getPto15 (15);
		if (lastDayInt == -1)
			lastDayInt = 0;
		// Tomorrow uses the next claim count: 4 claims so far gives c=5 and an amount of 10.
		lastDayInt++;
		return getRoguinBounasNum(lastDayInt);
	}
	//デイリーボーナスが取得された日
	public void roguinBounasUpdateLastDay(int day)
	{
		// The last claimed day only moves forward, but the claim counter in slot 15 always goes up
		// by one. A slot 15 of -1 (no claim yet) counts as 0, as getRoguinBounasKyou/Asita read it.
		int lastDayInt = (int)getPto15 (14);
		if (day > lastDayInt) {
			lastDayInt = day;
			setPto15notSave (14, lastDayInt);
		}

		lastDayInt = (int)getPto15 (15);
		if (lastDayInt == -1)
			lastDayInt = 0;
		lastDayInt++;
		setPto15Save (15, lastDayInt);
	}

	/// <summary>
	/// コイン保存
	/// </summary>
	public void saveCoin()
	{
		ES2.Save (coin, "coin");
	}

	/// <summary>
	/// Changes the coin in memory only; positive amounts also raise the run total, while spending
	/// does not lower it.
	/// </summary>
	public void setCoinP(double t)
	{
		coin += t;
		if (t > 0) {
			coinRuikei += t;
		}
		mainGaUIC.setCoin (coin);
	}
	public bool coinIsUP(double t)
	{
		if (coin >= t) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// 取得してないアイテムを取得可能にする
	/// </summary>
	/// <param name="floor">Floor.</param>
	public void setNotGetItem(int floor, bool kuest_mahouRanpu = false)
	{
		// Puts the floor into the first free (0) slot, so a floor of 0 would not count as pending;
		// when no slot is free the floor is dropped, but the count and save below still run.
		for (int i = 0, max = notGetItemData.Length; i < max; i++) {
			if (notGetItemData [i] == 0) {
				notGetItemData [i] = floor;
				// kuest_mahouRanpu true skips the best drop floor update.
				if (!kuest_mahouRanpu) {
					mainC.enemyFloorMana.setBestDropGetFloor (floor);
				}
				break;
			}
		}
		// myMana slot 2 mirrors the pending count so firstInit can detect a mismatch.
		int not = getNotGetItemTimes ();
		mainC.myMana.setSaveBfo25 (2, not);
		ES2.Save (notGetItemData, "notGetItemData");



		//宝箱のオンオフチェック
		mainGaUIC.takarabaOnOffCheck();
	}
	/// <summary>
	/// Each floor takes the next free slot, scanning from the start each time.
	/// </summary>
	public void setNotGetItem(int[] floor, bool kuest_mahouRanpu = false)
	{
		int max = notGetItemData.Length;
		for (int i2 = 0, max2 = floor.Length; i2 < max2; i2++) {
			for (int i = 0; i < max; i++) {
				if (notGetItemData [i] == 0) {
					notGetItemData [i] = floor[i2];
					if (!kuest_mahouRanpu) {
						mainC.enemyFloorMana.setBestDropGetFloor (floor[i2]);
					}
					break;
				}
			}
		}
		int not = getNotGetItemTimes ();
		mainC.myMana.setSaveBfo25 (2, not);
		ES2.Save (notGetItemData, "notGetItemData");



		//宝箱のオンオフチェック
		mainGaUIC.takarabaOnOffCheck();
	}
	public int getNotGetItemTimes()
	{
		int times = 0;
		for (int i = 0, max = notGetItemData.Length; i < max; i++) {
			if (notGetItemData [i] != 0) {
				times++;
			}
		}
		return times;
	}

	/// <summary>
	/// 未取得アイテムを１個取得する
	/// </summary>
	public void getOnGetItem()
	{
		int max = notGetItemData.Length;
		// Takes the highest-index pending item, clears it and shows it; when no item matches the
		// floor it returns before the count and save below.
		for (int i = max - 1; i >= 0; i--) {
			if (notGetItemData [i] != 0) {
				ItemParame item = kakeraParaMana.getItemIDFromFloorLevel (notGetItemData [i]);
				notGetItemData [i] = 0;
				if (item == null) {
					return;
				}
				windowUIMana.onTakarabakoWindow (L.g ("アイテムを獲得しました！"), item.name, item.setumei + "\n" + item.prmae, skillTounokakeraGraMane.item [item.itemID]);
				break;
			}
		}
		int not = getNotGetItemTimes ();
		mainC.myMana.setSaveBfo25 (2, not);
		ES2.Save (notGetItemData, "notGetItemData");
	}

	/// <summary>
	/// 魔法のランプガチャやすい版
	/// </summary>
	/// <param name="itemTimes">Item times.</param>
	public void getItem46FromShop(int itemTimes)
	{
		ItemParame item = null;
		// itemTimes-1 silent draws run first and only the last draw is shown: itemTimes 3 gives
		// two silent draws and one window, and 0 or 1 gives only the shown draw.
		for (int i = 0; i < itemTimes - 1; i++) {
			kakeraParaMana.getItemIDFromItemID (46, false, true);
		}
		item = kakeraParaMana.getItemIDFromItemID (46, true);



		if (item != null) {


			//最高回収レベルの更新
			int rebuyTimesBest = (int)getPto15 (11);
			// Slot 11 keeps the highest level reached.
			if (item.lv > rebuyTimesBest) {
				setPto15Save (11, item.lv);
			}






			windowUIMana.onTakarabakoWindow (L.g ("アイテムを獲得しました！"), item.name, item.setumei + "\n" + item.prmae, skillTounokakeraGraMane.item [item.itemID]);
		}
	}

	/// <summary>
	/// アイテム４６回収を一括でやってもらう１回目
	/// </summary>
	/// <param name="itemTimes">Item times.</param>
	public void getItem46FromStore_Success(int itemTimes)
	{
		ItemParame item = null;
		for (int i = 0; i < itemTimes - 1; i++) {
			kakeraParaMana.getItemIDFromItemID (46, false, true);
		}
		item = kakeraParaMana.getItemIDFromItemID (46, true, false);

		if (item != null) {
			//最高回収レベルの更新
			int rebuyTimesBest = (int)getPto15 (11);
			if (item.lv > rebuyTimesBest) {
				setPto15notSave (11, item.lv);
			}

			//未取得数の記録
			int itemNotGetTimes = (int)getPto15 (12);
			if (itemNotGetTimes < 0)
				itemNotGetTimes = 0;
			itemNotGetTimes += itemTimes;
			setPto15Save (12, itemNotGetTimes);
		}
	}
	public void getItem46FromStore_Cheat(int itemTimes)
	{
		ItemParame item = null;
		for (int i = 0; i < itemTimes - 1; i++) {
			kakeraParaMana.notGetItemIDFromItemID (46, false, true);
		}
		item = kakeraParaMana.notGetItemIDFromItemID (46, true, false);

		if (item != null) {
			//最高回収レベルの更新
			int rebuyTimesBest = (int)getPto15 (11);
				setPto15notSave (11, item.lv);

			//未取得数の記録
			int itemNotGetTimes = (int)getPto15 (12);
			if (itemNotGetTimes < 0)
				itemNotGetTimes = 0;
			// With slot 12 at 5 and itemTimes 5 the result is 0.
			itemNotGetTimes -= itemTimes;
			setPto15Save (12, itemNotGetTimes);
		}
	}
	public void getItem46FromStore_CheckEnd(int itemTimes)
	{
		ItemParame item = kakeraParaMana.getDataFromItemID (46);
		if (item != null) {
			windowUIMana.onTakarabakoWindow (L.g ("アイテムを獲得しました！"), item.name, item.setumei + "\n" + item.prmae, skillTounokakeraGraMane.item[item.itemID]);
		}

	}

	/// <summary>
	/// The new balance is slot 4 plus t. Spending without a storeID adds to useCrystal and
	/// schedules the report in 5 seconds; any amount without a storeID also goes into
	/// notBuyGetCrystal, so t=-30 gives useCrystal +30 and notBuyGetCrystal -30.
	/// </summary>
	public void setCrystalP(int t, int storeID = -1, string orderID_iosReceipt = "")
	{
		int crystal = getSaveBfo25_4 ();
		crystal += t;
		if (t < 0 && storeID == -1) {
			useCrystal -= t;
			ES2.Save (useCrystal, "useCrystal");
			updateShopWriteUseCrystalInfo = 5;
		}
		mainGaUIC.setCrystal (crystal);

		mainC.myMana.setSaveBfo25 (4, crystal);
		// The older "crystal" key stays 0, since the balance is read from slot 4 and firstInit
		// copies the key only while slot 4 is -1.
		ES2Load.Save (0, "crystal");
		if (storeID != -1) {
		} else {
			notBuyGetCrystal += t;
			ES2.Save (notBuyGetCrystal, "notBuyGetCrystal");
		}
	}
	public bool crystalIsUP(int t)
	{
		int crystal = getSaveBfo25_4 ();
		if (crystal >= t) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Each line here pairs with the line at the same position in getInfoData, so both must change
	/// together.
	/// </summary>
	public string getInfoTitle()
	{
		string text = "";
		text += L.g("現在") + "\n";
		text += "　" + L.g("コイン") + "\n";
		text += "　" + L.g("プレイ時間") + "\n";
		text += "　" + L.g("最上階") + "\n";
		text += "　+" + L.g("攻撃力") + "\n";
		text += "\n";
		text += L.g("累積") + "\n";
		text += "　" + L.g("コイン") + "\n";
		text += "　" + L.g("プレイ時間") + "\n";
		text += "　" + L.g("勇者召喚数") + "\n";
		text += "　" + L.g("最上階") + "\n";
		text += "　" + L.g("獲得アイテム") + "\n";
		text += "　" + L.g("別世界") + "\n";
		return text;
	}
	public string getInfoData()
	{
		string text = "";
		// These blank lines match the section headers and the empty line in getInfoTitle.
		text += "\n";
		text += L.Tani (coin) + "\n";
		text += timeStringFromSec((int)playTime) + "\n";
		text += mainC.myMana.bestFloor + "\n";
		text += L.Tani(kakeraParaMana.getPara (2) + kakeraParaMana.getPara (30) + kakeraParaMana.getPara (32)) + "%\n";
		text += "\n";
		text += "\n";
		text += L.Tani (coinRuikei + coinRuikeiSum) + "\n";
		text += timeStringFromSec((int)(playTime + playTimeSum)) + "\n";
		text += L.Tani(mainC.myMana.heroMakeSum) + "\n";
		text += mainC.myMana.bestFloorSum + "\n";
		text += kakeraParaMana.itemTimes + "\n";
		text += mainC.mainParaMana.resetTimes + "\n";

		return text;
	}

	/// <param name="sns">snsの番号</param>
	///  1 ツイッター 2 フェイスブック 3 レビュー 4 レビュー　お知らせ用
	public void setSNS(int sns)
	{
		// sns is 1-based: 1 to 4 map to indexes 0 to 3 of the 4-entry array, and other values
		// throw.
		sns--;
		snsTimes[sns]++;
		ES2.Save (snsTimes, "snsTimes");
	}


	/// <summary>
	/// Total play time across resets, in whole seconds.
	/// </summary>
	public int getPlayTime()
	{
		return (int)(playTime + playTimeSum);
	}


	void gameReset()
	{
		// Coins restart at the floor of parameter 36; the run's coins and play time then move into
		// their totals, and the final slot 10 save also writes slots 4, 5 and 7.
		coin = System.Math.Floor(kakeraParaMana.getPara (36));
		mainGaUIC.setCoin (coin);



		coinRuikeiSum += coinRuikei;
		coinRuikei = 0;
		ES2.Save (coinRuikei, "coinRuikei");


		ES2.Save (coinRuikeiSum, "coinRuikeiSum");


		playTimeSum += playTime;
		playTime = 0;
		setPto15notSave (4, playTime);
		setPto15notSave (5, playTimeSum);


		resetTimes++;
		setPto15notSave (7, resetTimes);
		gameResetVarInt = currentVarInt;
		setPto15Save (10, gameResetVarInt);
	}
		
	public void skillReset()
	{
		print ("skillReset");

		mainC.gameCameraC.girudoBousi_startAnime ();
		mainC.gameCameraC.mahouRanpu_startAnime ();


		// This object's counters reset before the other managers', and mainC.gameReset runs last.
		gameReset();



		mainC.parameMane.gameReset ();
		mainC.myMana.gameReset ();
		mainC.enemyFloorMana.gameReset ();
		mainC.zikkouSkillManeC.gameReset ();
		mainC.mainUIC.gameReset ();


		mainC.gameReset ();
	}
}
