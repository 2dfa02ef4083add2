/*
 * Runs a tower of numbered floors: it builds per-floor enemy stat tables, spawns and respawns
 * enemies across the active floor range, pays coins for kills, plans which floors drop items and
 * animates newly opened floors. firstInit sizes the per-floor arrays and firstInit2 fills them,
 * loads saved drop data and digit sprites; Start then rolls a drop plan if none is saved and
 * allocates the floor object arrays that gameStart and setFloor need. While the game is started
 * and not paused, Update ticks respawn timers, releases delayed coins and grows the next floor.
 * Kills come in through deleteEnemy and deadEnemyAndNotDeadMy, which raise activeFloorMax, while
 * activeFloorMinOn trims floors from below.
 */
using UnityEngine;

public class EnemyFloorManager : MonoBehaviour {

	public MainGame mainC;
	public MainGameUI mainGaUIC;
	public MainParameMana mainParaMana;
	public KakeraParameMane kakeraParaMana;
	public Camera gameCamera;
	public SE seC;

	[HideInInspector]
	public bool[] floorOnEnemy;

	/// <summary>
	/// Per floor and enemy slot, seconds counted toward a respawn; a slot spawns once this reaches
	/// 4.5, and makeEnemy resets it to a small random head start.
	/// </summary>
	float[][] enemyTime;
	/// <summary>
	/// True while the slot holds a live enemy; loops read enemyObj and enemyObjC only when this is
	/// set.
	/// </summary>
	bool[][] enemyObjOn;
	GameObject[][] enemyObj;
	Enemy[][] enemyObjC;
	
	public GameObject PEne;

	public GameObject PDropItem;

	GameObject enemyObjLayer;

	/// <summary>
	/// Persisted counters: index 0 counts kills and index 2 counts spawns in the current run, and
	/// gameReset adds them into indexes 1 and 3.
	/// </summary>
	[HideInInspector]
	public double[] eneD;

	[HideInInspector]
	public int[] enemyDropItemInfo;

	[HideInInspector]
	public int[] enemyDropItemGetInfo;

	[HideInInspector]
	public int enemyDropItemGetSum;

	/// <summary>
	/// Highest value passed to setBestDropGetFloor, persisted; enemyDropItemSet gives bigger drops
	/// on hundred-floors above it.
	/// </summary>
	int bestDropGetFloor;

	public DataFloor dataFloor;
	/// <summary>
	/// Enemy count per floor; it sizes each floor's slot arrays and picks the setPos row, so it
	/// must be 1 to 5.
	/// </summary>
	int[] floatEnemyTimes;
	double[] dataFloorBaseHP;
	double[] dataFloorBaseATK;
	double[] dataFloorBaseCoin;
	double[] dataFloorBaseHpSc;
	double[] dataFloorBaseAtkSc;
	/// <summary>
	/// Number of floors copied from dataFloor; floors from index 1300 on are generated in
	/// firstInit2.
	/// </summary>
	int floorMaxTimes_dataFloorCount;
	[HideInInspector]
	public int floorMaxTimes;

	[HideInInspector]
	public int activeFloorMax;
	[HideInInspector]
	public int activeFloorMin;
	/// <summary>
	/// Index of the next floor whose grow animation has not finished; Update animates while this
	/// differs from activeFloorMax.
	/// </summary>
	int activeFloorNotOn;
	/// <summary>
	/// Last activeFloorMax for which the floor-open sound was played, so the sound plays once per
	/// rise.
	/// </summary>
	int activeFloorNotOn2;
	/// <summary>
	/// Floors at or below this index animate 1.5 times faster and skip to stage 4.
	/// </summary>
	int activeFloorNotOnKousokuHantei;

	GameObject floorObjLayer;
	GameObject floorNumberObjLayer;
	GameObject[] floorA;
	GameObject[] floorNumA;
	public GameObject PFloor;
	public GameObject PFloorNum1;
	public GameObject PFloorNum2;
	public GameObject PFloorNum3;
	public GameObject PFloorNum4;
	public Sprite floor3Sp;
	/// <summary>
	/// Exclusive bound of floor indexes setFloor has already built.
	/// </summary>
	int makaedFloor;

	bool skillOugonka;
	double skillOugonkaBairitu;

	/// <summary>
	/// When above 0, activeFloorMin follows activeFloorMax minus this gap; otherwise
	/// setactiveFloorMin is used as a fixed target.
	/// </summary>
	private int setAutoActiveFloorMin;
	private int setactiveFloorMin;
	Sprite[] numSp= new Sprite[10];

	/// <summary>
	/// Multipliers set by updateItem, left at 1 until it runs.
	/// </summary>
	float item5Coin=1;
	float item18TakarabakoRitu=1;
	float item19TakarabakoCoin=1;
	float item20KaihukuDeley=1;
	float item27EnemyHpDown=1;
	float item28EnemyATKDown=1;

	/// <summary>
	/// Seconds of play since the last gameReset; enemies spawned in the first 2 seconds get a
	/// setData value of 8.5.
	/// </summary>
	float startTime;
	float seisanTime;
	float delayCoinUpdateTime;
	/// <summary>
	/// Up to 25 pending coin payouts; a slot is free when its delayCoinTime is 0.
	/// </summary>
	double[] delayCoin = new double[25]; 
	float[] delayCoinTime = new float[25]; 

	/// <summary>
	/// Row n-1 holds the x positions for a floor with n enemies, slot by slot; each row ends at 90,
	/// the slot that carries drops.
	/// </summary>
	int[][] setPos=new int[][]{
		new int[]{90},
		new int[]{0, 90},
		new int[]{-50, 20, 90},
		new int[]{-75, -20, 35, 90},
		new int[]{-90, -45, 0, 45, 90},
	};

	/// <summary>
	/// Progress from 0 to 1 within the current stage of the floor grow animation; floorAnimeMode is
	/// the stage, 0 to 15.
	/// </summary>
	float floorAnimeTime;
	float floorAnimeMode;

	/// <summary>
	/// Countdown started by setFloor; when it expires Update switches the floor number layer off
	/// and on again.
	/// </summary>
	float floorNumberBattingResetTime=-1f;

	public void updateItem(){
		// Each value from kakeraParaMana is read as a percentage; for example 20 for entry 27
		// gives 1-0.2 = 0.8, so enemy HP drops to 80%.
		item5Coin=1+kakeraParaMana.getPara(5,0)*0.01f;
		item18TakarabakoRitu=1+kakeraParaMana.getPara(18,0)*0.01f;
		item19TakarabakoCoin=1+kakeraParaMana.getPara(19,0)*0.01f;
		item20KaihukuDeley=1-kakeraParaMana.getPara(20,0)*0.01f;
		item27EnemyHpDown=1-kakeraParaMana.getPara(27,0)*0.01f;
		item28EnemyATKDown=1-kakeraParaMana.getPara(28,0)*0.01f;
	}

	public void firstInit(){
		// Must run before firstInit2, which writes into these arrays.
		floorMaxTimes_dataFloorCount=dataFloor.param.Count;
		floorMaxTimes_dataFloorCount=1300;//floorMaxTimesは固定　それ以上は後は適当に追加してに対応

		// 2705+100 gives 2805 floors.
		floorMaxTimes=2705+100;
		floatEnemyTimes=new int[floorMaxTimes];
		floorOnEnemy=new bool[floorMaxTimes];
		dataFloorBaseHP=new double[floorMaxTimes];
		dataFloorBaseATK=new double[floorMaxTimes];
		dataFloorBaseCoin=new double[floorMaxTimes];
		dataFloorBaseHpSc=new double[floorMaxTimes];
		dataFloorBaseAtkSc=new double[floorMaxTimes];
	}

	public void firstInit2(){
		enemyObjLayer = new GameObject ();
		enemyObjLayer.name="enemyObj";
		floorObjLayer = new GameObject ();
		floorObjLayer.name="floorObj";
		floorNumberObjLayer = new GameObject ();
		floorNumberObjLayer.name="floorNumberObj";

		enemyTime = new float[floorMaxTimes][];
		enemyObjOn = new bool[floorMaxTimes][];
		enemyObj = new GameObject[floorMaxTimes][];
		enemyObjC = new Enemy[floorMaxTimes][];

		// dataFloor.param must hold at least 1300 rows, since all of them are read.
		for (int i=0; i<floorMaxTimes_dataFloorCount; i++) {
			floatEnemyTimes[i]=dataFloor.param[i].EnemyTimes;
			dataFloorBaseHP[i]=dataFloor.param[i].BaseHP;
			dataFloorBaseATK[i]=dataFloor.param[i].BaseATK;
			dataFloorBaseCoin[i]=dataFloor.param[i].BaseCoin;
			dataFloorBaseHpSc[i]=dataFloor.param[i].BaseHpSc;
			dataFloorBaseAtkSc[i]=dataFloor.param[i].BaseAtkSc;
		}

		double initHpS=0.005025d;
		double initCS=0.000000000000000293d;
		// Each generated floor derives from the one below: the enemy count repeats the floor 50
		// below, and HP is the previous HP times about 1.152+0.71*hpA. hpA is a bonus built from
		// the floor number i+1, larger on multiples of 5, 10, 50, 100 and 500 and near the end of
		// each thousand. Example i=1300: hpA = 0.05825, plus 0.01 because 1301 is odd, giving
		// 0.06825, so HP grows about 20%.
		for (int i=1300; i<floorMaxTimes; i++) {
			floatEnemyTimes[i]=floatEnemyTimes[i-50];

			double a1=i-1300;
			int a2=(int)(a1/100);
			// a2 counts whole hundreds past 1300 and a3 whole five-hundreds past 1000; for example
			// i=2050 gives a1=750, a2=7, a3=2.
			int a3=(int)((i-1000)/500);

			double hpA=0.05825d+a2*0.005d+a3*0.0012d;
			if((i+1)%2==1){
				hpA+=0.01d;
			}
			if(i>=2000){
				hpA+=0.01d+0.005d*a3;
			}
			if(i>=2500){
				hpA+=0.01d+0.010d*a3;
			}
			if((i+1)%5==4){
				hpA+=0.01d;
			}
			if((i+1)%10==9){
				hpA+=0.015d;
			}


			if((i+1)%5==0){
				hpA+=0.99d+a1*0.000038d+a2*0.04d+a3*0.11d;
			}
			if((i+1)%10==0){
				hpA+=1.08d+a1*0.000038d+a2*0.041d+a3*0.11d;
			}
			if((i+1)%50==0){
				hpA+=3.45d+a1*0.0038d;
			}
			if((i+1)%100==0){
				hpA+=5.75d+a1*0.003d;
			}
			if((i+1)%500==0){
				hpA+=0.1d+a1*0.00002d;
			}
			if((i+1)%95==0){
				hpA+=0.5d;
			}

			if((i+1)%1000>=940){
				if((i+1)%1000==940){
					hpA+=0.8d;
				}
				if((i+1)%1000==960){
					hpA+=0.6d;
				}
				if((i+1)%1000==980){
					hpA+=0.6d;
				}
				if((i+1)%1000==990){
					hpA+=0.8d;
				}
				if((i+1)%1000==995){
					hpA+=0.6d;
				}
			}


			double hpB=dataFloorBaseHP[i]=dataFloorBaseHP[i-1]*(1.1519999504089355d+(hpA*0.71d));


			// ATK follows HP through the ratio initHpS, which shrinks 0.1% per floor below 2000
			// and 0.08% after, so ATK grows a little slower than HP.
			dataFloorBaseATK[i]=hpB*initHpS;

			if(i<2000){
				initHpS=initHpS*0.999d;
			}else{
				initHpS=initHpS*0.9992d;
			}

			// Every fifth floor number resets the coin reward from HP times initCS; the floors
			// between earn 11% more than the floor below.
			if((i+1)%5==0){
				dataFloorBaseCoin[i]=hpB*initCS;
			}else{
				dataFloorBaseCoin[i]=dataFloorBaseCoin[i-1]*1.11d;
			}


			if(i<2000){
				initCS=initCS*(0.985d-hpA*0.045d);
			}else if(i<2400){
				initCS=initCS*(0.980d-hpA*0.046d);
			}else{
				initCS=initCS*(0.980d-hpA*0.048d);
			}

			// makeEnemy multiplies base HP and ATK by these floor scales, so floors with a large
			// hpA are harder again.
			dataFloorBaseHpSc[i]=2.0d+hpA*0.3d;

			dataFloorBaseAtkSc[i]=1.0d+hpA*0.13d;

		}


		// Timers start at 4.4 to 4.45, so every slot spawns on the first 0.2-second tick after
		// play begins.
		for(int i1=0;i1<floorMaxTimes;i1++){
			int br=floatEnemyTimes[i1];
			enemyTime[i1]= new float[br];
			enemyObjOn[i1] = new bool[br];
			enemyObj[i1] = new GameObject[br];
			enemyObjC[i1] = new Enemy[br];
			for (int i2=0; i2<br; i2++) {
				enemyObjOn [i1] [i2] = false;//敵が出てるか出て
				enemyTime [i1] [i2] = Random.Range (4.4f, 4.45f);
			}
		}


		eneD = ES2Load.LoadDoubleArray (30,"eneD");

		enemyDropItemInfo= ES2Load.LoadIntArray (floorMaxTimes, "enemyDropItemInfo"); 
		enemyDropItemGetInfo = ES2Load.LoadIntArray (floorMaxTimes, "enemyDropItemGetInfo");
		// Marks drops as collected on floors up to the highest drop floor that deleteEnemy
		// recorded through setSaveBfo25, clamped to the array length, so drops taken before a
		// restart are not offered again.
		int ibfo25=mainC.myMana.getBfo25(1);
		int ibfot2=ibfo25+1;
		if(ibfot2>enemyDropItemGetInfo.Length){
			ibfot2=enemyDropItemGetInfo.Length;
		}
		for (int i1 = 0; i1 < ibfot2; i1++) {
				if (enemyDropItemInfo [i1] != 0) {
				enemyDropItemGetInfo [i1]=1;
			}
		}

		enemyDropItemGetSum=ES2Load.LoadInt(0 ,"enemyDropItemGetSum");

		bestDropGetFloor=ES2Load.LoadInt (0,"bestDropGetFloor");

		// Digit sprites 0 to 9 that setFloor uses for floor number labels.
		for(int iN=0; iN<10; iN++){
			numSp[iN]=GetSprite("SpritesPacker/","Num3_"+iN);
		}

	}


	// Use this for initialization
	void Start () {

		// If none of the first 152 floors has a planned drop, the saved plan is treated as
		// missing; a rolled plan always sets indexes 99 and 149, so it passes this check.
		bool isResetEnemyDropItem=true;
		for(int i=0;i<152;i++){
			if(enemyDropItemInfo[i]!=0){
				isResetEnemyDropItem=false;
				break;
			}
		}
		if(isResetEnemyDropItem){
			enemyDropItemSet();
		}

		// Allocated here, so setFloor and getFloor only work after Start.
		floorA=new GameObject[floorMaxTimes];
		floorNumA=new GameObject[floorMaxTimes];

		mainC.pouse=false;

	}



	public GameObject getFloor(int floor){
		setFloor (floor);
		return floorA [floor];
	}


	/// <summary>
	/// Builds floors lazily in batches. A request at or past makaedFloor builds from makaedFloor-1
	/// up to max+20, skipping floors that exist. Example: setFloor(40) from makaedFloor 0 builds
	/// indexes 0 to 59 and sets makaedFloor to 60, so getFloor(45) then returns at once.
	/// </summary>
	void setFloor(int max) {
		if (max < makaedFloor) {
			return;
		}
		int min = makaedFloor-1;
		if (min < 0) {
			min = 0;
		}
		max = max+20;

		makaedFloor = max;
		Transform fTra = floorObjLayer.transform;
		for (int i = min; i < max; i++) {
			if (floorA [i] == null) {
				// Floors are stacked 128 units apart.
				GameObject floorObj=Instantiate(PFloor, new Vector2(0.0f, 128*i), Quaternion.identity) as GameObject;
				Transform fTraObj = floorObj.transform;
				fTraObj.parent=fTra;
				floorA[i]=floorObj;

				// Stairs on odd floors move to x 129; enemy x positions are mirrored by floor
				// parity as well.
				if(i%2==1){
					Transform kaiTra=fTraObj.Find("Kaidan");
					Vector3 pos=kaiTra.position;
					pos.x=129;
					kaiTra.position=pos;
				}
				// Every fifth floor number gets a lighter wall and the floor3Sp sprite.
				if ((i+1) % 5 == 0) {
					SpriteRenderer floorSR = fTraObj.Find("kabe").GetComponent<SpriteRenderer >();
					Color color = floorSR.color;
					color.r = color.r + 0.3f;
					color.g = color.g + 0.3f;
					color.b = color.b + 0.3f;
					floorSR.color = color;
					floorSR.sprite=floor3Sp;
				}
				// The label prefab is chosen by digit count and each digit is split out by
				// division; for example 1234 gives 1, 2, 3, 4.
				int iP1=i+1;
				if(iP1>=1000){
					GameObject numObj=Instantiate(PFloorNum4, new Vector2(-15.0f, 128*i+70), Quaternion.identity) as GameObject;
					FloorNum fnum=numObj.GetComponent<FloorNum>();
					fnum.a1.sprite=numSp[iP1/1000];
					fnum.a2.sprite=numSp[(iP1%1000)/100];
					fnum.a3.sprite=numSp[(iP1%100)/10];
					fnum.a4.sprite=numSp[iP1%10];
					numObj.transform.parent=floorNumberObjLayer.transform;
					floorNumA[i]=numObj;
				}else if(iP1>=100){
					GameObject numObj=Instantiate(PFloorNum3, new Vector2(0.0f, 128*i+70), Quaternion.identity) as GameObject;
					FloorNum fnum=numObj.GetComponent<FloorNum>();
					fnum.a1.sprite=numSp[iP1/100];
					fnum.a2.sprite=numSp[(iP1%100)/10];
					fnum.a3.sprite=numSp[iP1%10];
					numObj.transform.parent=floorNumberObjLayer.transform;
					floorNumA[i]=numObj;
				}else if(iP1>=10){
					GameObject numObj=Instantiate(PFloorNum2, new Vector2(-15.0f, 128*i+70), Quaternion.identity) as GameObject;
					FloorNum fnum=numObj.GetComponent<FloorNum>();
					fnum.a1.sprite=numSp[iP1/10];
					fnum.a2.sprite=numSp[iP1%10];
					numObj.transform.parent=floorNumberObjLayer.transform;
					floorNumA[i]=numObj;
				}else{
					GameObject numObj=Instantiate(PFloorNum1, new Vector2(0.0f, 128*i+70), Quaternion.identity) as GameObject;
					FloorNum fnum=numObj.GetComponent<FloorNum>();
					fnum.a1.sprite=numSp[iP1%10];
					numObj.transform.parent=floorNumberObjLayer.transform;
					floorNumA[i]=numObj;
				}

				// Floors above activeFloorMax start with y scale 0 so Update's grow animation can
				// reveal them.
				if(activeFloorMax<i+1){
					Vector3 scale=fTraObj.localScale;
					scale.y=0;
					fTraObj.localScale=scale;
					floorNumA[i].transform.localScale=scale;
				}else{
					Vector3 scale=fTraObj.localScale;
					scale.y=1;
					fTraObj.localScale=scale;
					floorNumA[i].transform.localScale=scale;
				}
			}
		}
		floorNumberBattingResetTime=1f;

	}

	/// <summary>
	/// Only raises the record, saving it when it changes.
	/// </summary>
	public void setBestDropGetFloor(int t){
		if(bestDropGetFloor<t){
			bestDropGetFloor=t;
			ES2.Save(bestDropGetFloor, "bestDropGetFloor");
		}
	}





	/// <summary>
	/// Rolls the drop plan for a whole run. Index i-1 stands for floor i, and each value is the
	/// number of items. add raises the random-drop chance from kakera entry 23.
	/// </summary>
	void enemyDropItemSet(){

		float add=1f+kakeraParaMana.getPara(23,0)*0.01f;


		for (int i=0; i<floorMaxTimes; i++) {
			enemyDropItemInfo [i] = 0;
		}
		//drop始まり
		if(mainParaMana.resetTimes==0){
			enemyDropItemInfo[49]=1;
			enemyDropItemInfo[69]=1;
		}else if(mainParaMana.resetTimes==1){
			enemyDropItemInfo[19]=1;
			enemyDropItemInfo[39]=1;
			enemyDropItemInfo[69]=1;
		}else{
			int kakeraLv=kakeraParaMana.getDataFromItemID(2).lv;
			bool isItemDrop=true;
			// The checks are tried in turn, so the skip chances combine; at level 150 the early
			// drop is skipped with chance 0.28 + 0.72*0.34 ≈ 0.52.
			if((kakeraLv>=100 && Random.Range(0f,1f)<=0.28f)
				|| (kakeraLv>=150 && Random.Range(0f,1f)<=0.34f)
				|| (kakeraLv>=200 && Random.Range(0f,1f)<=0.38f)
				|| (kakeraLv>=250 && Random.Range(0f,1f)<=0.50f)
			){
				isItemDrop=false;
			}	
			if(isItemDrop){
				float r = Random.Range(0.0f,1.0f);
				// From 10 resets the chance is 0.5+0.035*resetTimes, which reaches certainty at 15
				// resets; then 20% give floor 80 and the rest give floor 70.
				if (mainParaMana.resetTimes >= 10 && r < 0.5f+mainParaMana.resetTimes*0.035f) {
					float r2 = Random.Range(0.0f,1.0f);
					if(r2<0.2f){
						enemyDropItemInfo[79]=1;
					}else{
						enemyDropItemInfo[69]=1;
					}
				}else{
					// Cumulative bands: below 0.045 gives floor 40, up to 0.255 floor 50, up to
					// 0.29 floors 40 and 70, up to 0.40 floors 50 and 70, up to 0.47 floors 50 and
					// 80, and otherwise floor 70.
					float randam=Random.Range(0f,1f);
					if(randam<0.045f){
						enemyDropItemInfo[39]=1;
					}else if(randam<0.255f){
						enemyDropItemInfo[49]=1;
					}else if(randam<0.29f){
						enemyDropItemInfo[39]=1;
						enemyDropItemInfo[69]=1;
					}else if(randam<0.40f){
						enemyDropItemInfo[49]=1;
						enemyDropItemInfo[69]=1;
					}else if(randam<0.47f){
						enemyDropItemInfo[49]=1;
						enemyDropItemInfo[79]=1;
					}else{
						enemyDropItemInfo[69]=1;
					}
				}
			}
		}

		enemyDropItemInfo[99]=1;
		// Integer Random.Range excludes its upper bound, so this picks floor 120 or 130, and the
		// next line picks floor 160, 170 or 180.
		enemyDropItemInfo[119+Random.Range(0,2)*10]=1;
		enemyDropItemInfo[149]=1;
		enemyDropItemInfo[159+Random.Range(0,3)*10]=1;
				

		if (mainC.mainParaMana.kakeraParaMana.getDataFromItemID (39).lv == 0) {
			enemyDropItemInfo [169] =1;
		}

		// From floor 200 every tenth floor rolls a chance that rises with height, is damped past
		// 0.2, 0.25 and 0.35, is scaled by add and is capped at 0.42. Example floor 1000 with add
		// 1: 0.383 becomes 0.347 and then 0.298.
		int dropCount=0;
		for (int i=200; i<floorMaxTimes; i+=10) {
			enemyDropItemInfo[i-1]=0;	
			float ri = 0.12f + (i / 3800f);
			if (ri > 0.2f) {
				ri = ri * 0.8f + 0.04f;
			}
			if (ri > 0.25f) {
				ri = ri * 0.5f + 0.125f;
			}
			if (ri > 0.35f) {
				ri = ri * 0.5f + 0.175f;
			}
			ri*=add;
			if (ri > 0.42f) {
				ri = 0.42f;
			}

			if (Random.Range (0f, 1f) < ri) {
				enemyDropItemInfo[i-1]=1;
				dropCount++;
			}


			// Multiples of 50 always drop. On multiples of 100 above bestDropGetFloor+1 they give
			// 2 items at floor 200, 4 on multiples of 500 and 3 otherwise; below that record they
			// get 2 items at 25% or, on multiples of 500, 3 items at 22%.
			if (i % 50 == 0) {
				enemyDropItemInfo [i - 1] =1;

				if (i % 100 == 0) {
					if(bestDropGetFloor+1<i){
						if(i==200){
							enemyDropItemInfo [i - 1]=2;
						}else if(i%500==0){
							enemyDropItemInfo [i - 1]=4;
						}else{
							enemyDropItemInfo [i - 1]=3;
						}
					}else if(Random.Range(0f,1f)<0.25f){
						enemyDropItemInfo[i-1]=2;
					}else if(Random.Range(0f,1f)<0.22f && i%500==0){
						enemyDropItemInfo[i-1]=3;
					}
				}
			}



			// Each hundred from 300 balances the random hits counted over its ten floors. None
			// adds two drops near floor i-50, one adds floor i-50, and more than five clears eight
			// of those floors before setting up to six random ones within 40 floors of i-50.
			if(i%100==0 && i>=300){
				if(dropCount==0){
					enemyDropItemInfo[i-1-50+Random.Range(1,3)*10]=1;
					enemyDropItemInfo[i-1-50-Random.Range(1,3)*10]=1;
				}else if(dropCount==1){
					enemyDropItemInfo[i-1-50]=1;
				}else if(dropCount>5){
					enemyDropItemInfo[i-1-90]=0;
					enemyDropItemInfo[i-1-80]=0;
					enemyDropItemInfo[i-1-70]=0;
					enemyDropItemInfo[i-1-60]=0;
					enemyDropItemInfo[i-1-40]=0;
					enemyDropItemInfo[i-1-30]=0;
					enemyDropItemInfo[i-1-20]=0;
					enemyDropItemInfo[i-1-10]=0;
					enemyDropItemInfo[i-1-50+Random.Range(1,5)*10]=1;
					enemyDropItemInfo[i-1-50-Random.Range(1,5)*10]=1;
					enemyDropItemInfo[i-1-50+Random.Range(1,5)*10]=1;
					enemyDropItemInfo[i-1-50-Random.Range(1,5)*10]=1;
					enemyDropItemInfo[i-1-50+Random.Range(1,5)*10]=1;
					enemyDropItemInfo[i-1-50-Random.Range(1,5)*10]=1;
				}
				dropCount=0;
			}

		}

		//drop終わり


		enemyDropItemGetInfo=new int[floorMaxTimes];
		ES2.Save(enemyDropItemGetInfo,"enemyDropItemGetInfo");
		ES2.Save(enemyDropItemInfo,"enemyDropItemInfo");
	}


	public void gameStart(){
		// The run resumes with every floor up to bestFloor open and no grow animation pending.
		activeFloorNotOn2=activeFloorNotOn=activeFloorMax=mainC.myMana.bestFloor;
		if(setAutoActiveFloorMin>0){
			activeFloorMinOn(activeFloorMax-setAutoActiveFloorMin);
		}else if(activeFloorMin!=setactiveFloorMin){
			activeFloorMinOn(setactiveFloorMin);
		}

		// Builds floors 0 to 59 and removes the outer walls of floor 0.
		setFloor(40);
		Destroy(floorA[0].transform.Find("rightKabe").gameObject);
		Destroy(floorA[0].transform.Find("bottomKabe").gameObject);

	}


	public void save(){
		ES2Load.Save (eneD, "eneD");
	}



	public void gameReset(){
		// Removes live enemies, clears pending delayed coins without paying them, and flattens
		// built floors from index 1.
		for (int i=0; i<activeFloorMax; i++) {
			int eneTi=floatEnemyTimes[i];
			for (int i2=0; i2<eneTi; i2++) {
				if (enemyObjOn [i] [i2]) {
					Destroy (enemyObj [i] [i2].gameObject);
					enemyObjOn [i] [i2] = false;
				}
			}
		}
		for (int i=0;i<activeFloorMin; i++) {
			floorOnEnemy[i]=false;
			int eneTi=floatEnemyTimes[i];
			for (int i2=0; i2<eneTi; i2++) {
				if (enemyObjOn [i] [i2]) {
					Destroy (enemyObj [i] [i2].gameObject);
					enemyObjOn [i] [i2] = false;
				}
			}
		}
		for (int i=0; i<25; i++) {
			delayCoin[i] = 0;
			delayCoinTime [i] = 0;
		}

		activeFloorNotOn2=activeFloorNotOn=activeFloorMax=mainC.myMana.bestFloor;
		activeFloorMin=0;
		mainGaUIC.setHuinTimes (activeFloorMin);
		for (int i=1; i<floorMaxTimes; i++) {
			if(floorA[i]==null){
				break;
			}
			Vector3 scale=floorA[i].transform.localScale;
			scale.y=0;
			floorA[i].transform.localScale=scale;
			floorNumA[i].transform.localScale=scale;
		}

		// enemyObj is replaced while enemyObjC keeps old references, which are only read behind
		// enemyObjOn.
		for(int i1=0;i1<floorMaxTimes;i1++){
			int br=floatEnemyTimes[i1];
			enemyObj[i1] = new GameObject[br];
			for (int i2=0; i2<br; i2++) {
				enemyObjOn [i1] [i2] = false;//敵が出てるか出て
				enemyTime [i1] [i2] = Random.Range (4.4f, 4.5f);
			}


			// Adds each floor's collected flag to the total before enemyDropItemSet replaces the
			// flags.
			enemyDropItemGetSum+=enemyDropItemGetInfo[i1];
		}

		// Clears the highest collected drop floor so firstInit2 will not mark the new plan as
		// collected.
		mainC.myMana.setSaveBfo25(1,0);

		// Folds this run's kill and spawn counts into the totals.
		eneD[1]+=eneD[0];
		eneD [0] = 0;
		eneD[3]+=eneD[2];
		eneD [2] = 0;

		enemyDropItemSet();


		startTime = 0;
		ES2Load.Save (eneD, "eneD");
		ES2Load.Save (enemyDropItemGetSum, "enemyDropItemGetSum");
	}

	/// <summary>
	/// Floors past the table use the last floor. Example: base coin 100, slot 2, item5Coin 1.1 and
	/// no skill gives floor(100*1.24*1.1) = 136; a treasure chest with item19 at 1 gives 1364.
	/// </summary>
	public double getCoin(int floor ,int eneNum=0,bool takarabako=false, bool itemBouns=true, bool skill=true){
		if (floor >= floorMaxTimes) {
			floor = floorMaxTimes - 1;
		}
		double cF = dataFloorBaseCoin[floor];
		double eneSc;
		if (eneNum == 0) {
			eneSc = 1;
		} else if (eneNum == 1) {
			eneSc = 1.1;
		} else if (eneNum == 2) {
			eneSc = 1.24;
		} else if (eneNum == 3) {
			eneSc = 1.38;
		} else {
			eneSc = 1.52;
		}
		double ougonkaSc = 1;
		if (skillOugonka && skill) {
			ougonkaSc = skillOugonkaBairitu;
		}
		double itemBonusSc=item5Coin;
		if(!itemBouns){
			itemBonusSc=1;
		}
		if(takarabako==false){
			return System.Math.Floor(cF*eneSc*ougonkaSc*itemBonusSc);
		}else{
			return System.Math.Floor(cF*eneSc*ougonkaSc*itemBonusSc*(10*item19TakarabakoCoin));
		}
	}

	/// <summary>
	/// Gives the position of slot 0: the x value from setPos, negated on even floors, and y at
	/// 128*floor-10. Example floor 0 with 3 enemies gives (50, -10).
	/// </summary>
	public Vector2 getEnemyFirstPos(int floor){
		int ft=floatEnemyTimes[floor];
		int mirror=1;
		if(floor%2==1){
			mirror=-1;
		}
		Vector2 firstPos = new Vector2 (setPos[ft-1][0], (128f * floor-10.0f));
		firstPos.x*=-mirror;
		return firstPos;
	}

	void makeEnemy(int floor, int eneNum, bool firstMake=false){
		// Timers only advance while the slot is empty, so this head start sets the respawn delay
		// after a death: about 4.0 to 4.5 seconds from floor index 2 up, 2.9 to 3.3 on floor 1 and
		// 1.5 to 1.7 on floor 0.
		if (floor > 1) {
			enemyTime[floor][eneNum] = Random.Range(0f,0.5f);
		} else if (floor == 1) {
			enemyTime[floor][eneNum] = Random.Range(1.2f,1.6f);
		} else {
			enemyTime[floor][eneNum] = Random.Range(2.8f,3f);
		}
		eneD [2]++;

		int ft=floatEnemyTimes[floor];
		int mirror=1;
		if(floor%2==1){
			mirror=-1;
		}

		Vector2 firstPos = new Vector2 (setPos[ft-1][eneNum], (128f * floor-10.0f));
		firstPos.x*=-mirror;
		GameObject obj=Instantiate(PEne, firstPos, Quaternion.identity) as GameObject;
		obj.transform.parent=enemyObjLayer.transform;
		obj.name="enemy";
		enemyObj[floor][eneNum] = obj;

		bool isDropItem=false;
		// Only a floor's last slot carries its drop, and only until the drop is collected.
		if(enemyDropItemInfo[floor]!=0 && ft-1==eneNum && enemyDropItemGetInfo[floor]==0){
			isDropItem=true;
		}
		int dropTime=0;
		if(isDropItem){
			int drop=dropTime=enemyDropItemInfo[floor];

			// Spaces the drop icons. The gap and centring offset are 31 and 0 for one item, 21 and
			// 21 for two, 19 and 20 for three, and 13 and 21 for four. Example with three items:
			// offsets 6, 25 and 44, times -mirror.
			int size=13+(3-(drop-1))*6;
			int halfDistance=(drop-1)*((size)/2)+(drop-1);
			if(drop==2){
				size-=4;
				halfDistance+=8;
			}
			for(int i=0;i<drop;i++){
				Vector3 itemPos=firstPos;
				itemPos.x+=-(26+i*size-halfDistance)*mirror;
				GameObject itemObj=Instantiate(PDropItem, itemPos, Quaternion.identity) as GameObject;
				itemObj.transform.parent=obj.transform;
				// Once parented, each icon's local y is zeroed so it sits level with the enemy.
				itemPos=itemObj.transform.localPosition;
				itemPos.y=0;
				itemObj.transform.localPosition=itemPos;
			}

		}

		Enemy objC = obj.GetComponent<Enemy> ();

		// HP is base times floor scale times slot factor, with drop carriers at 1.3 times HP and
		// 1.15 times ATK, and then the item reductions.
		double baseHp=dataFloorBaseHP [floor]*dataFloorBaseHpSc [floor];
		double baseAtk=dataFloorBaseATK [floor]*dataFloorBaseAtkSc [floor];

		double enemyHpPer;
		double enemyAtkPer;
		if (eneNum == 0) {
			enemyHpPer = 1;
			enemyAtkPer = 1;
		} else if (eneNum == 1) {
			enemyHpPer=1.08;
			enemyAtkPer=1.02;
		} else if (eneNum == 2) {
			enemyHpPer=1.14;
			enemyAtkPer=1.06;
		} else if (eneNum == 3) {
			enemyHpPer=1.22;
			enemyAtkPer=1.1;
		} else {
			enemyHpPer=1.35;
			enemyAtkPer=1.20;
		}
		if (isDropItem) {
			enemyHpPer*=1.3d;
			enemyAtkPer*=1.15d;
		}
		enemyHpPer*=item27EnemyHpDown;
		enemyAtkPer*=item28EnemyATKDown;

		// With item18 at 1 the chest chance is 0.0025+0.0175 = 2%; it is never rolled on every
		// fifth floor number or below index 25.
		bool takarabakoOn=Random.Range(0f, 1f) < (0.0025f+0.0175f*item18TakarabakoRitu)?true:false;
		if((floor+1)%5==0 || floor<25){
			takarabakoOn=false;
		}

		// 8.5 in the first 2 seconds after a reset, 3 for the first spawns on a floor that is
		// still animating open, and 1 otherwise.
		float saisyoBunn=1;
		if(startTime < 2){
			saisyoBunn=8.5f;
		}else if(firstMake){
			saisyoBunn=3f;
		}
		objC.setData(floor, eneNum,((ft-1==eneNum)?true:false),Random.Range (0, 5), baseHp*enemyHpPer, baseAtk*enemyAtkPer,saisyoBunn,takarabakoOn,dropTime);

		// New spawns pick up an active skill that skillOugonkaOnFunc has already pushed to live
		// enemies.
		if (skillOugonka) {
			objC.skillOugonkaOn ();
		}
		enemyObjC [floor] [eneNum] = objC;
		enemyObjOn [floor] [eneNum] = true;

	}

	public void deleteEnemy(int floor, int eneNum, bool spriteROn, bool takarabako){
		// Freeing the slot lets its respawn timer run again.
		enemyObjOn [floor] [eneNum] = false;


		eneD [0]++;
		double coin=getCoin (floor, eneNum, takarabako);

		if(enemyDropItemInfo[floor]!=0){
			int ft=floatEnemyTimes[floor];
			// The first kill of a drop carrier marks the drop collected, reports one floor entry
			// per item, saves, and raises the highest-drop-floor record when this floor is higher.
			if(ft-1==eneNum && enemyDropItemGetInfo[floor]==0){
				enemyDropItemGetInfo[floor]=1;
				int dropTime=enemyDropItemInfo[floor];
				int[] floorT=new int[dropTime];
				for(int i=0;i<dropTime;i++){
					floorT[i]=floor;
				}
				mainParaMana.setNotGetItem(floorT,false);
				ES2.Save(enemyDropItemGetInfo,"enemyDropItemGetInfo");
				int dropFloorMax=mainC.myMana.getBfo25(1);
				if(dropFloorMax<floor){
					dropFloorMax=floor;
				}
				int dropFloorMaxBfo25=mainC.myMana.getBfo25(1);
				if(dropFloorMax!=dropFloorMaxBfo25){
					mainC.myMana.setSaveBfo25(1,dropFloorMax);
				}
			}
		}


		// When spriteROn is false, the coin is queued in the first free delay slot for 0.7 seconds
		// and paid by Update; if all 25 slots are busy, it is paid at once.
		if (spriteROn == false) {
			bool delayCoinOn = false;
			for (int i1 = 0; i1 < 25; i1++) {
				if (delayCoinTime [i1] == 0) {
					delayCoin [i1] = coin;
					delayCoinTime [i1] = 0.7f;
					delayCoinOn = true;
					break;
				}
			}
			if (!delayCoinOn) {
				mainParaMana.setCoinP(coin);
			}
		} else {
			mainParaMana.setCoinP(coin);
		}
	}


	public void deadEnemyAndNotDeadMy(int floor, int eneNum){
		int ft=floatEnemyTimes[floor];
		// Killing the last slot on a floor within two of the top opens the next floor. Example
		// with activeFloorMax 10: floor 9 raises it to 11, while floor 8 leaves it at 10.
		if (activeFloorMax <= floor + 2 && ft - 1 == eneNum) {
			activeFloorMax = floor + 2;
			if(setAutoActiveFloorMin>0){
				activeFloorMinOn(activeFloorMax-setAutoActiveFloorMin);
			}else if(activeFloorMin!=setactiveFloorMin){
				activeFloorMinOn(setactiveFloorMin);
			}
		}
	}
	public void myKaidanOn(int floor){
		// Reaching the stairs opens the next floor whichever slot remains.
		if (activeFloorMax < floor + 2){
			activeFloorMax = floor + 2;
			if(setAutoActiveFloorMin>0){
				activeFloorMinOn(activeFloorMax-setAutoActiveFloorMin);
			}else if(activeFloorMin!=setactiveFloorMin){
				activeFloorMinOn(setactiveFloorMin);
			}
		}

	}

	public void setKousokuActiveFloor(int t){
		activeFloorNotOnKousokuHantei=t;
	}


	/// <summary>
	/// The multiplier is used by getCoin and pushed to live enemies in the active range.
	/// </summary>
	public void skillOugonkaOnFunc( double skillOugonkaBairitu){
		this.skillOugonkaBairitu = skillOugonkaBairitu;
		skillOugonka = true;
		for (int i=activeFloorMin; i<activeFloorMax; i++) {
			int eneTi=floatEnemyTimes[i];
			for (int i2=0; i2<eneTi; i2++) {
				if (enemyObjOn [i] [i2]) {
					enemyObjC [i] [i2].skillOugonkaOn();
				}
			}
		}
	}

	public void skillOugonkaOffFunc(){
		skillOugonka = false;
		for (int i=activeFloorMin; i<activeFloorMax; i++) {
			int eneTi=floatEnemyTimes[i];
			for (int i2=0; i2<eneTi; i2++) {
				if (enemyObjOn [i] [i2]) {
					enemyObjC [i] [i2].skillOugonkaOff();
				}
			}
		}
	}

	public void updateActiveFloorMinAutoSet(){
		if(setAutoActiveFloorMin>0){
			activeFloorMinOn(activeFloorMax-setAutoActiveFloorMin);
		}else if(activeFloorMin!=setactiveFloorMin){
			activeFloorMinOn(setactiveFloorMin);
		}
	}

	/// <summary>
	/// A value of 0 or less returns to the fixed target in setactiveFloorMin.
	/// </summary>
	public void activeFloorMinAutoSet(int sa){
		setAutoActiveFloorMin=sa;
		if(setAutoActiveFloorMin>0){
			activeFloorMinOn(activeFloorMax-setAutoActiveFloorMin);
		}else if(activeFloorMin!=setactiveFloorMin){
			activeFloorMinOn(setactiveFloorMin);
		}
	}



	/// <summary>
	/// Stores the requested target, then caps it at bestFloor-5 (not below 0). activeFloorMin only
	/// ever rises here, though the cap may lower it first. Example: bestFloor 30 and a request of
	/// 40 give 25.
	/// </summary>
	public void activeFloorMinOn(int min){
		setactiveFloorMin=min;

		int maxMaxMin=mainC.myMana.bestFloor-5;
		if(maxMaxMin<0){
			maxMaxMin=0;
		}

		if(min>maxMaxMin){
			min=maxMaxMin;
		}
		if(activeFloorMin>maxMaxMin){
			activeFloorMin=maxMaxMin;
		}

		if (min < activeFloorMin) {
			return;
		}
		activeFloorMin = min;
		mainGaUIC.setHuinTimes (min);
		for (int i=0;i<activeFloorMin; i++) {
			floorOnEnemy[i]=false;
			int eneTi=floatEnemyTimes[i];
			for (int i2=0; i2<eneTi; i2++) {
				if (enemyObjOn [i] [i2]) {
					// Enemies with spriteROn false are destroyed at once; the others play their
					// death animation before being dropped from the slot table.
					if (!enemyObjC[i][i2].spriteROn) {
						Destroy (enemyObj [i] [i2].gameObject);
						enemyObjOn [i] [i2] = false;
					} else {
						enemyObjC[i][i2].enabled=true;

						enemyObjC[i][i2].deadAnimeStartFromDead();
						enemyObjOn [i] [i2] = false;
						
					}
				}
			}
		}
	}
	/// <summary>
	/// Recomputes floorOnEnemy for the active range only.
	/// </summary>
	public void ManaCollider1(){
		for(int i1=activeFloorMin;i1<activeFloorMax;i1++){
			bool ff = false;
			int eneTi=floatEnemyTimes[i1];
			for(int i2=0;i2<eneTi;i2++){
				if (enemyObjOn [i1] [i2]) {
					ff=true;
					break;
				}
			}
			floorOnEnemy[i1]=ff;
		}
	}

	/// <summary>
	/// The array must cover indexes up to activeFloorMax-1; a 0 entry disables that floor's enemies
	/// and any other value enables them.
	/// </summary>
	public void ManaCollider3(int[] myFloorTiems){
		for(int i1=activeFloorMin;i1<activeFloorMax;i1++){
			int eneTi=floatEnemyTimes[i1];
			if(myFloorTiems[i1]==0){
				for(int i2=0;i2<eneTi;i2++){
					if (enemyObjOn [i1] [i2]) {
						enemyObjC [i1] [i2].setEnebleFlase ();
					}
				}
			}else{
				for(int i2=0;i2<eneTi;i2++){
					if (enemyObjOn [i1] [i2]) {
						enemyObjC [i1] [i2].setEnebleTrue();
					}
				}
			}
		}
	}

	void Update () {
		if (mainC.gameStartOn==false || mainC.pouse) {
			return;
		}

		startTime += Time.deltaTime;

		//drop時の時間ずらし用
		delayCoinUpdateTime+=Time.deltaTime;
		// Steps in chunks of just over 0.1 seconds, so a 0.7-second delay pays out after roughly
		// 0.7 to 0.8 seconds.
		if(delayCoinUpdateTime>0.1f){
			for(int i=0;i<25;i++){
				if(delayCoinTime[i]!=0){
					delayCoinTime[i]-=delayCoinUpdateTime;
					if(delayCoinTime[i]<=0){
						delayCoinTime[i]=0;
						mainParaMana.setCoinP(delayCoin[i]);
					}
				}
			}
			delayCoinUpdateTime=0;
		}

		seisanTime+=Time.deltaTime;
		// Ticks just over every 0.2 seconds. Empty slots gain the elapsed time toward a respawn,
		// and live enemies get it scaled by item20; for example 0.9 at level 10.
		if (seisanTime >0.2f) {
			for(int i1=activeFloorMin;i1<activeFloorMax;i1++){
				int eneTi=floatEnemyTimes[i1];
				for(int i2=0;i2<eneTi;i2++){
					if (enemyObjOn [i1] [i2] == false) {
						enemyTime [i1] [i2] += seisanTime;

					} else {
						enemyObjC[i1][i2].kaihukuTimeFunc(seisanTime*item20KaihukuDeley);
					}
					if (enemyTime [i1] [i2] >= 4.5f) {
						// Spawns on the newest floor while its grow animation is still pending
						// count as first makes.
						if (i1 == activeFloorMax - 1 && activeFloorNotOn != activeFloorMax) {
							makeEnemy (i1, i2,true);
						} else {
							makeEnemy (i1, i2);
						}
					}
				}
			}
			seisanTime = 0;
		}

		if (floorNumberBattingResetTime > 0) {
			floorNumberBattingResetTime -= Time.deltaTime;
			if (floorNumberBattingResetTime <= 0) {
				floorNumberObjLayer.SetActive(false);
				floorNumberObjLayer.SetActive(true);
			}
		}


		// Grows one floor at a time, activeFloorNotOn, until it catches up with activeFloorMax;
		// the sound plays once for each new maximum.
		if(activeFloorNotOn!=activeFloorMax){
			if(activeFloorNotOn2!=activeFloorMax){
				seC.touZouka ();
				activeFloorNotOn2=activeFloorMax;
			}
			// A stage lasts takasa/(9.5*add) seconds; stage 0 takes 0.2/(9.5*1.3) ≈ 0.016 seconds.
			float updateSc=Time.deltaTime*9.5f;
			if(activeFloorNotOn<=activeFloorNotOnKousokuHantei){
				updateSc*=1.5f;
				if(floorAnimeMode<4){
					floorAnimeMode=4;
				}
			}

			Transform flTra = floorA[activeFloorNotOn].transform;
			Transform num1Tra = floorNumA[activeFloorNotOn].transform;
			Vector3 scale=flTra.localScale;
			float add=-1;
			float scaleDir=1f;
			float scaleBase=0;
			float takasa=0;
			// Stage targets rise to 1.2 through stages 0 to 8, sink to 0.85 through stages 9 to
			// 12, then settle at 1 through stages 13 to 15; every value is clamped to 0..1.2.
			if(floorAnimeMode==0){
				add=1.3f;
				scaleDir=1;
				scaleBase=0;
				takasa=0.2f;
			}else if(floorAnimeMode==1){
				add=1.1f;
				scaleDir=1;
				scaleBase=0.2f;
				takasa=0.2f;
			}else if(floorAnimeMode==2){
				add=0.95f;
				scaleDir=1;
				scaleBase=0.4f;
				takasa=0.2f;
			}else if(floorAnimeMode==3){
				add=0.80f;
				scaleDir=1;
				scaleBase=0.6f;
				takasa=0.2f;
			}else if(floorAnimeMode==4){
				add=0.70f;
				scaleDir=1;
				scaleBase=0.8f;
				takasa=0.1f;
			}else if(floorAnimeMode==5){
				add=0.6f;
				scaleDir=1;
				scaleBase=0.9f;
				takasa=0.1f;
			}else if(floorAnimeMode==6){
				add=0.58f;
				scaleDir=1;
				scaleBase=1f;
				takasa=0.15f;
			}else if(floorAnimeMode==7){
				add=0.5f;
				scaleDir=1;
				scaleBase=1.15f;
				takasa=0.15f;
			}else if(floorAnimeMode==8){
				add=0.3f;
				scaleDir=1;
				scaleBase=1.4f;
				takasa=0.1f;
			}else if(floorAnimeMode==9){
				add=0.5f;
				scaleDir=-1;
				scaleBase=1.3f;
				takasa=0.15f;
			}else if(floorAnimeMode==10){
				add=0.65f;
				scaleDir=-1;
				scaleBase=1.15f;
				takasa=0.15f;
			}else if(floorAnimeMode==11){
				add=0.55f;
				scaleDir=-1;
				scaleBase=1f;
				takasa=0.1f;
			}else if(floorAnimeMode==12){
				add=0.4f;
				scaleDir=-1;
				scaleBase=0.9f;
				takasa=0.05f;
			}else if(floorAnimeMode==13){
				add=0.5f;
				scaleDir=1;
				scaleBase=0.85f;
				takasa=0.15f;
			}else if(floorAnimeMode==14){
				add=0.5f;
				scaleDir=1;
				scaleBase=1f;
				takasa=0.05f;
			}else if(floorAnimeMode==15){
				add=0.4f;
				scaleDir=-1;
				scaleBase=1.05f;
				takasa=0.05f;
			}else{
				// After stage 15 the floor is fixed at full height, and the next floor starts at
				// stage 0.
				scale.y=1;
				floorAnimeTime=floorAnimeMode=0;
				activeFloorNotOn++;
			}
			if(add!=-1){
				// Each stage runs until floorAnimeTime reaches 1, changing y scale from scaleBase by
				// takasa, up or down as scaleDir says, clamped to 0..1.2.
				floorAnimeTime+=updateSc*(add/takasa);
				scale.y=scaleBase+scaleDir*floorAnimeTime*takasa;
				if(scale.y>1.2f){
					scale.y=1.2f;
				}
				if(scale.y<0){
					scale.y=0;
				}
				if(floorAnimeTime>=1){
					floorAnimeTime=0;
					floorAnimeMode++;
				}
			}
			flTra.localScale=scale;
			// The floor number label scales along with its floor.
			num1Tra.localScale=scale;

		}


	}

	/// <summary>
	/// Loads the prefab at folder plus name from Resources and returns the sprite on its
	/// SpriteRenderer.
	/// </summary>
	private Sprite GetSprite(string fileName,string spriteName){
		
		GameObject fab= Resources.Load(fileName+spriteName) as GameObject;
		
		return fab.GetComponent<SpriteRenderer>().sprite;
	}

}
