/*
 * Spawns, recycles, counts and saves the player's units across stacked floors that are 128 world
 * units tall. Update advances one timer per soldier type and calls makeMy(int) when a timer passes
 * its maximum, while makeMy(Vector3) places heroes on touch or during a skill, and makeMy_dowahu
 * adds small units during another skill. All three spawners draw from the shared poolMyC array and
 * parent units under myObjLayer, and deadMy and gameReset move them under myObjLayerDead. UI
 * counts come from myObjLayer's child count minus heroTimes. Progress lives in the bfo25 array and
 * the flat "m5ob" unit array, which Update restores once startDelay runs out.
 */
using UnityEngine;


public class MyManager : MonoBehaviour {
	/// <summary>
	/// Seconds the skill started by skillTibiYuusyaOnFunc keeps spawning before Update switches it
	/// off.
	/// </summary>
	const float skillTibiYuusyaTimeMax = 60f;

	/// <summary>
	/// Number of soldier types, read in Awake; it sizes timeMy, myTimeMax, myTimes and the loaded
	/// myONOFF array.
	/// </summary>
	int mySyuTimesMax;

	public MainGame mainC;
	public MainGameUI MainUIC;
	public Effect effectC;
	public SE seC;
	public ListSoldierContentMane listSoldierContentManeC;
	public EnemyFloorManager enemyFloorManager;
	public ParameMane parameMane;
	public KakeraParameMane kakeraParaMana;
	public Camera gameCamera;
	
	[HideInInspector]public int bestFloor = 0;
	/// <summary>
	/// Saved 25-int array under "bestFloor": slot 0 mirrors bestFloor, slot 5 holds heroMakeSum,
	/// and a -1 in the last slot tells firstInit the array is already in this layout.
	/// </summary>
	int[] bfo25;
	[HideInInspector]public int bestFloorSum = 0;
	/// <summary>
	/// Live hero count; subtracting it from myObjLayer's child count gives the soldier count shown
	/// in the UI.
	/// </summary>
	int heroTimes = 0;
	[HideInInspector]public int heroMakeSum = 0;
	/// <summary>
	/// Per soldier type, 0 means the timer runs; any other value means paused and holds the frozen
	/// timer in hundredths of a second, so 150 means 1.5 s.
	/// </summary>
	int[] myONOFF;
	
	/// <summary>
	/// Base hero cap; item33DouziSyoukan and, while skillHeroMutekiOn is set,
	/// skillHeroMutekiZoukaDouzisyoukansu are added to it wherever the cap is computed.
	/// </summary>
	int heroOkTimes;
	float berserkerKakuritu;
	float mazinKakuritu;

	[HideInInspector]public int item33DouziSyoukan = 0;
	[HideInInspector]public float item6KaitanSpeed = 1f;
	[HideInInspector]public int item41MazinMukouDame = 0;
	[HideInInspector]public double item7BaersakaNouryoku = 1;
	[HideInInspector]public float item45MazinSpeed = 0;
	[HideInInspector]public float item42Wapu = 0;
	[HideInInspector]public float item43WapuMazin = 0;
	/// <summary>
	/// Per-floor count of live units, cleared and rebuilt by ManaCollider2.
	/// </summary>
	[HideInInspector]public int[] myFloorTiems;
	
	float[] timeMy;
	float[] myTimeMax;
	/// <summary>
	/// Live soldiers per type, raised in makeMy(int) and lowered in deadMy.
	/// </summary>
	int[] myTimes;
	
	public GameObject PMy;
	[HideInInspector]public GameObject myObjLayer;
	/// <summary>
	/// Parent for units that died or were reset; their pool slots stay filled and are reused once
	/// the unit's on flag is false.
	/// </summary>
	GameObject myObjLayerDead;
	
	/// <summary>
	/// Slots are filled lazily; makeMy(int) scans the first 2500, makeMy(Vector3) 2750 and
	/// makeMy_dowahu 2800, so the last slots serve only the later spawners.
	/// </summary>
	My[] poolMyC;

	dataMyPrame tLvMyHeroParame;
	dataMyPrame[] tLvMyParame;
	
	/// <summary>
	/// While set, timer gain is multiplied by skillDopingAddTimeBairitu and units, including new
	/// spawns, get skillDopingSpeedBairitu.
	/// </summary>
	bool skillDoping;
	float skillDopingAddTimeBairitu;
	float skillDopingSpeedBairitu;
	
	/// <summary>
	/// While set, a fresh soldier spawn warps with probability skillWapuKakuritu (0 to 1).
	/// </summary>
	bool skillWapu;
	float skillWapuKakuritu;
	
	/// <summary>
	/// While set, the hero cap rises and holding the mouse summons one hero every
	/// skillHeroMutekiItibyouSyoukansu seconds.
	/// </summary>
	bool skillHeroMutekiOn;
	float skillHeroMutekiItibyouSyoukansuTime;
	int skillHeroMutekiZoukaDouzisyoukansu;
	float skillHeroMutekiItibyouSyoukansu;
	
	float skillTibiYuusyaItibyouSyoukansuTime;
	float skillTibiYuusyaItibyouSyoukansu;
	float skillTibiYuusyaTime;
	bool skillTibiYuusyaiOn;
	
	/// <summary>
	/// Reads bfo25 and bestFloor, so firstInit must already have run; bestFloorSum is kept at least
	/// as high as bestFloor.
	/// </summary>
	void Awake(){
		mySyuTimesMax = parameMane.dataMy.param.Count;
		timeMy = new float[mySyuTimesMax];
		myTimeMax = new float[mySyuTimesMax];
		myTimes = new int[mySyuTimesMax];

		bestFloorSum	= ES2Load.LoadInt(1,"bestFloorSum");
		if(bestFloor > bestFloorSum)bestFloorSum = bestFloor;

		// Slot 5 is -1 right after firstInit rebuilds the array, so the total is then read from
		// the separate "heroMakeSum" key and copied into slot 5.
		heroMakeSum = getBfo25(5);
		if(heroMakeSum == -1){
			heroMakeSum	= ES2Load.LoadInt(0,"heroMakeSum");
			setSaveBfo25(5,heroMakeSum);
		}		
		
		myONOFF = ES2Load.LoadIntArray(mySyuTimesMax, "mOO");
		// Restores paused timers at their frozen value, e.g. a stored 150 puts that type's timer
		// at 1.5 s.
		for(int i=0;i<mySyuTimesMax;i++){
			if(myONOFF[i]!=0){
				timeMy[i] = myONOFF[i]*0.01f;
			}
		}
	}
	
	void Start () {	
		myObjLayer = new GameObject();
		myObjLayer.name = "myObj";
		myObjLayerDead = new GameObject();
		myObjLayerDead.name = "myDeadObj";
		
		heroTimes = 0;
		
		myFloorTiems = new int[mainC.enemyFloorMana.floorMaxTimes];
		
		poolMyC = new My[2801];
	}
	
	public void updateItem(){
		// Item values are percentages: getPara(6,0) of 20 gives a multiplier of 1.2, and
		// getPara(40,0) of 20 gives mazinKakuritu 0.2.
		item6KaitanSpeed	= 1+kakeraParaMana.getPara(6,0) * 0.01f;
		item7BaersakaNouryoku	= 1+kakeraParaMana.getPara(7,0) * 0.01f;
		
		item33DouziSyoukan	= (int)kakeraParaMana.getPara(33,0);
		
		mazinKakuritu 	= kakeraParaMana.getPara(40,0) * 0.01f;
		item41MazinMukouDame	= (int)kakeraParaMana.getPara(41,0);
		
		item42Wapu	= kakeraParaMana.getPara(42,0) * 0.01f;
		item43WapuMazin	= kakeraParaMana.getPara(43,0) * 0.01f;
		item45MazinSpeed	= kakeraParaMana.getPara(45,0);
	}

	public void firstInit(){
		bfo25 = ES2Load.LoadIntArray (25, "bestFloor");
		// A -1 in the last slot marks an array already in this layout; otherwise every slot is
		// reset to -1, bestFloor comes from the separate int key, and the rebuilt array is saved
		// at once.
		if (bfo25 [bfo25.Length - 1] == -1) {
			bestFloor = bfo25 [0];
		} else {
			for (int i = 0; i < bfo25.Length; i++) {
				bfo25 [i] = -1;
			}
			bestFloor = ES2Load.LoadInt (1, "bestFloor");
			bfo25[0] = bestFloor;
			saveBfo25 ();
		}
	}

	public void saveBfo25(){
		// Slot 0 is refreshed from bestFloor before each write so the saved array matches the live
		// value.
		bfo25 [0] = bestFloor;
		ES2Load.Save (bfo25, "bestFloor");
	}
	
	public void setSaveBfo25(int set,int num){
		bfo25 [0] = bestFloor;
		bfo25 [set] = num;
		ES2Load.Save (bfo25, "bestFloor");
	}
	
	/// <summary>
	/// Changes memory only; the value reaches storage with the next saveBfo25 or setSaveBfo25.
	/// </summary>
	public void setBfo25_notSave(int set,int num){
		bfo25 [set] = num;
	}
	
	public int getBfo25(int setnum){
		return bfo25[setnum];
	}
	
	/// <summary>
	/// Seconds Update waits before restoring saved units; gameStart re-arms it so a new game
	/// restores again.
	/// </summary>
	float startDelay = 0.26f;

	public void gameStart(){
		startDelay = 0.26f;
	}
	
		/// <summary>
		/// Saves up to 250 live units in child order as one flat array: vo[0] is the count, then
		/// five blocks of that length hold id, hp, atk, x and y. With 3 units the ids sit at 1..3,
		/// hp at 4..6, atk 7..9, x 10..12 and y 13..15.
		/// </summary>
		public void save(){
		setBfo25_notSave(5,heroMakeSum);
			saveBfo25 ();

			int count = myObjLayer.transform.childCount;
			if(count > 250)count = 250;
			double[] vo = new double[5*count+1];
			vo[0] = count;
			int t = 0;
			foreach(Transform sV in myObjLayer.transform){
				if(t < count){
					My my= sV.gameObject.GetComponent<My>();
					vo[1+t+count*0] = my.myID;	
					vo[1+t+count*1] = my.hp;	
					vo[1+t+count*2] = my.atk;	
					// x is stored shifted 10 units against the facing value muki, and y as the
					// floor's base height rather than the exact position.
					vo[1+t+count*3] = sV.position.x  - my.muki * 10f;	
					vo[1+t+count*4] = my.currentFloorNum * 128;
					
					t++;
				}else{
					break;
				}
			}

			ES2Load.Save(vo, "m5ob");
	}

	/// <summary>
	/// Returns every active pooled unit to the dead layer and writes a one-element "m5ob" whose
	/// count is 0, so the next restore spawns nothing; deleting the per-field keys empties the
	/// fallback restore path too.
	/// </summary>
	public void gameReset()
	{
		for(int i=0;i<2800;i++){
			if(poolMyC[i]!=null && poolMyC[i].on){
				My my = poolMyC[i];
				my.gameObject.SetActive(false);
				my.on = false;
				my.transform.parent = myObjLayerDead.transform;
			}
		}
		
		
			double[] vo = new double[1];
			ES2Load.Save(vo, "m5ob");
			
			ES2Load.Delete("myID");
			ES2Load.Delete("myHP");
			ES2Load.Delete("myATK");
			ES2Load.Delete("myX");
			ES2Load.Delete("myY");
		
		if(bestFloor > bestFloorSum) {
			bestFloorSum = bestFloor;
		}
		ES2Load.Save(bestFloorSum, "bestFloorSum");
		bestFloor = 1;
		
		heroTimes = 0;
		
		// Timers and per-type counts start from zero; myTimeMax and the paused states in myONOFF
		// are kept.
		timeMy = new float[mySyuTimesMax];
		myTimes = new int[mySyuTimesMax];
		
		listSoldierContentManeC.myTimeUpdate(timeMy,myTimeMax);
		
		int t = heroOkTimes + item33DouziSyoukan;
		if(skillHeroMutekiOn){t+=skillHeroMutekiZoukaDouzisyoukansu; }
		MainUIC.setHeroTimes(heroTimes, t);
		MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
	}
	
	public void deadMy(int myid,My c)
	{
		c.transform.parent = myObjLayerDead.transform;
		// Ids -5 to -1 are heroes and lower the hero count; ids 0 and up lower their type's count;
		// lower ids only refresh the soldier display.
		if(myid >= -5 && myid <= -1)
		{
			heroTimes--;
			int t = heroOkTimes + item33DouziSyoukan;
			if(skillHeroMutekiOn){t+=skillHeroMutekiZoukaDouzisyoukansu; }
			MainUIC.setHeroTimes(heroTimes, t);
		}else{
			if(myid >= 0)
			myTimes[myid]--;
			MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
		}

	}
	
	public dataMyPrame getLvMyHeroParame(){
		return tLvMyHeroParame;
	}
	
	public int getHeroBsakaMazinNum(){
		
		// Returns 2 whenever mazinKakuritu is nonzero, even if berserkerKakuritu is too.
		if(mazinKakuritu != 0)
			return 2;
		if(berserkerKakuritu != 0)
			return 1;
		
		return 0;
	}

	public void setParame(dataMyPrame lvMyHeroParame){
		tLvMyHeroParame = lvMyHeroParame;
	}
	
	public void setParame(dataMyPrame[] lvMyParame,int id){
		// The whole array is stored on each call but only slot id gets its maximum, so each type
		// needs its own call before Update's timer loop reads it.
		tLvMyParame = lvMyParame;
		myTimeMax[id] = tLvMyParame[id].addTime;
		// A level-1 type starts close to its first spawn: with addTime 10 the timer begins between
		// 6.5 and 8 s.
		if(lvMyParame[id].lv == 1)timeMy[id] = myTimeMax[id]*0.8f - Random.Range(0f,1.5f);
		
		// A paused value past the new maximum is cut to half of it: a 4 s maximum and a stored 500
		// become 200.
		if(myONOFF[id]!=0 && myONOFF[id]*0.01f > myTimeMax[id])myONOFF[id] = (int)((myTimeMax[id]*0.5f) * 100);
	}
	
	public void setHeroOkTimes(int t)
	{
		heroOkTimes = t;
		
		int rt = heroOkTimes + item33DouziSyoukan;
		if(skillHeroMutekiOn){rt+=skillHeroMutekiZoukaDouzisyoukansu; }
		MainUIC.setHeroTimes(heroTimes, rt);
	}
	
	public void setBerserkerKakuritu(float t){
		berserkerKakuritu = t;
	}
	
	public void myOnOffFunc(int id){
		if(myONOFF[id]==0){
			// Freezes the current timer in hundredths plus 1 to 2, so a timer at 0 still stores a
			// nonzero value and reads as paused.
			myONOFF[id] = (int)((timeMy[id]+Random.Range(0.01f,0.02f))*100);
		}else{
			myONOFF[id] = 0;
		}
		// Saving waits 10 s of running game time; each toggle restarts the wait, so rapid toggles
		// cause one write.
		myONOFFSaveTime = 10;
	}
	public int getMyOnOff(int id){
		return myONOFF[id];
	}
	private void myONOFFSave(){ES2Load.Save(myONOFF, "mOO");}
	
	public void skillDopingOn(float skillDopingAddTimeBairitu,float skillDopingSpeedBairitu){
		this.skillDopingAddTimeBairitu = skillDopingAddTimeBairitu;
		this.skillDopingSpeedBairitu = skillDopingSpeedBairitu;
		skillDoping = true;
		foreach(Transform sV in myObjLayer.transform){
			My my= sV.gameObject.GetComponent<My>();
			my.skillDopingOn(skillDopingSpeedBairitu);
		}
	}
	public void skillDopingOff(){
		skillDoping = false;
		foreach(Transform sV in myObjLayer.transform){
			My my= sV.gameObject.GetComponent<My>();
			my.skillDopingOff();
		}
	}
	
	public void skillWapuOnFunc(float skillWapuKakuritu){
print("skillWapuOnFunc");
		this.skillWapuKakuritu = skillWapuKakuritu;
		skillWapu = true;
	}
	public void skillWapuOffFunc(){
		skillWapu = false;
	}
	
	public void skillHeroMutekiOnFunc(int skillHeroMutekiZoukaDouzisyoukansu,float skillHeroMutekiItibyouSyoukansu){
		this.skillHeroMutekiZoukaDouzisyoukansu = skillHeroMutekiZoukaDouzisyoukansu;
		this.skillHeroMutekiItibyouSyoukansu = skillHeroMutekiItibyouSyoukansu;
		skillHeroMutekiOn = true;
	}
	public void skillHeroMutekiOffFunc(){
		skillHeroMutekiOn = false;
	}
	
	public void skillTibiYuusyaOnFunc(float skillTibiYuusyaItibyouSyoukansu){
		this.skillTibiYuusyaItibyouSyoukansu = skillTibiYuusyaItibyouSyoukansu;
		skillTibiYuusyaiOn = true;
		// Restarts the 60 s window each time the skill is switched on.
		skillTibiYuusyaTime = 0; 
	}
	public void skillTibiYuusyaOffFunc(){
		skillTibiYuusyaiOn = false;
	}
	public bool isSkillDowahuOn(){
		return skillTibiYuusyaiOn;}
	
	void makeMy(int id,double hp = 0, double atk = 0, float x = 0, float y = 0){
		// Default spawn point; a caller's x and y replace it only when their sum is nonzero.
		Vector2 mPos = new Vector2(350,0);
		if(x + y !=0){
			mPos.x = x; mPos.y = y;
		}
		
		int floorNumm = 0;
		
		int mniActiveFloor = enemyFloorManager.activeFloorMin;
		bool wap = false;
		// Only fresh spawns (hp 0) move: a successful warp roll puts the unit on floor bestFloor-1
		// and later multiplies hp by 8 and atk by 1.5; otherwise a nonzero activeFloorMin places
		// it on that floor.
		if(hp == 0 && skillWapu && skillWapuKakuritu > Random.Range(0f,1f)){
			mPos.y = (bestFloor-1) * 128;
			floorNumm = (int)(mPos.y / 128);
			
			// Floors alternate sides: an even floor gives ki -1 and positive x, an odd floor
			// negative x; floor 2 lands between 95.5 and 134.5, then y is lifted 10 to 40 above
			// the floor base.
			int ki = (floorNumm % 2 == 0) ? -1 : 1;
			mPos.x = (115 + Random.Range(-19.5f,19.5f)) * -ki;
			effectC.OnWapu(mPos);
			mPos.y += Random.Range(10f,40f);
			wap = true;
		}else if(hp == 0 && mniActiveFloor != 0){
			mPos.y = mniActiveFloor * 128;
			floorNumm = (int)(mPos.y / 128);
			
			int ki = (floorNumm % 2 == 0) ? -1 : 1;
			mPos.x = (115 + Random.Range(-19.5f,19.5f)) * -ki;
			effectC.OnWapu(mPos);
			mPos.y += Random.Range(10f,40f);
		}else{
			floorNumm = (int)(mPos.y / 128);
		}

		if(id>=0){
			// Each soldier type is capped at 150 live units; the count rises only once a unit is
			// spawned, so a rejected spawn does not count.
			if(myTimes[id] >= 150)return;
		}
		
		if(floorNumm < 0 )return;

		// Negative floors and floors above bestFloor are refused.
		if(floorNumm > bestFloor)return;

		My my = null;
		
		// Takes the first empty slot, instantiating a new unit, or the first slot whose unit is
		// off; if all scanned slots hold active units nothing spawns.
		for(int i=0;i<2500;i++){
			if(poolMyC[i] == null){
				GameObject ii = (GameObject)Instantiate(PMy, mPos, Quaternion.identity);
				ii.name = "my";
				poolMyC[i] = my = ii.GetComponent<My>();
				break;
			}else{
				if(! poolMyC[i].on){
					my = poolMyC[i];
					break;
				}
			}
		}
		if(my == null)return;
		if(id>=0)myTimes[id]++;
		my.transform.parent = myObjLayer.transform;
		my.setData(mPos, floorNumm, tLvMyParame[id], false, false, false);
		
		// Restored stats can only lower the new unit's level stats, giving the smaller of saved
		// and current; NaN or infinite values are ignored.
		if(hp != 0){
			if(! double.IsNaN(hp) && !double.IsInfinity(hp) && hp < my.hp)my.hp = hp;
			if(! double.IsNaN(atk) && !double.IsInfinity(atk) && atk < my.atk)my.atk = atk;
		}
		
		if(wap){
			my.hp*=8;
			my.atk*=1.5f;
		}
		
		if(skillDoping){
			my.skillDopingOn(skillDopingSpeedBairitu);
		}
		MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
	}
	
	/// <summary>
	/// hp 0 means a fresh hero summon from a touch or skill; nonzero hp restores a saved hero; t is
	/// the hero cap.
	/// </summary>
	public void makeMy(Vector3 mPos,double hp = 0, double atk = 0,bool se = false){
		int t = heroOkTimes + item33DouziSyoukan;
		if(skillHeroMutekiOn){t+=skillHeroMutekiZoukaDouzisyoukansu; }
		// A fresh touch more than 48 units above its floor base snaps to base+50: y 350 has
		// remainder 94 and drops by 44 to 306 on floor 2, while y 300 stays.
		float floorY = mPos.y % 128;
		if(floorY > 48 && hp == 0)
			mPos.y -= (mPos.y%128)-48-2;
		
		int floorNumm = (int)(mPos.y / 128);
		
		if(floorNumm < 0 )return;
		if(floorNumm >= bestFloor + 1)return;
		
		// Floors below activeFloorMin are refused with a warning, as is a summon once heroTimes
		// has reached the cap t.
		if(floorNumm < enemyFloorManager.activeFloorMin){//fuuin
			MainUIC.setKeikoku(L.g("封印した階には召喚できませ！"));
			return;
		}
		
		if(heroTimes > t-1){
			MainUIC.setKeikoku(L.g("召喚レベルがたりません！"));
			return;
		}
		
		if(hp == 0){
			// Fresh summons also need a floor below activeFloorMax, except floor 0.
			if(enemyFloorManager.activeFloorMax - 1 < floorNumm && floorNumm >= 1)return;
			
			// y jitters by up to 7 but not below the floor base; the integer Random.Range overload
			// gives whole x offsets from -15 to 14.
			mPos.y += Random.Range(-7f,7f);
			if(mPos.y < floorNumm*128)mPos.y = floorNumm*128;
			int ki = 1;
			if(floorNumm%2==0)ki = -1;
			
			mPos.x = (115 + Random.Range(-15,15)) * -ki;
			effectC.OnSyoukan(mPos);
		}
		
		My my = null;
		
		for(int i=0;i<2750;i++){
			if(poolMyC[i] == null){
				GameObject ii = (GameObject)Instantiate(PMy, mPos, Quaternion.identity);
				ii.name = "my";
				poolMyC[i] = my = ii.GetComponent<My>();
				break;
			}else{
				if(! poolMyC[i].on){
					my = poolMyC[i];
					break;
				}
			}
		}
		
		if(my == null)return;
		
		my.transform.parent = myObjLayer.transform;
		
		if(hp != 0)
		{
			my.setData(mPos, floorNumm, tLvMyHeroParame, false,false,false);
			if(! double.IsNaN(hp) && !double.IsInfinity(hp) && hp < my.hp)my.hp = hp;
			if(! double.IsNaN(atk) && !double.IsInfinity(atk) && atk < my.atk)my.atk = atk;
		}
		else
		{
			// The total counts fresh summons only, not restores or touches that spawn no hero.
			heroMakeSum++;
			if(se)seC.syoukan();
			// The rolls are sequential: with berserkerKakuritu 0.1 and mazinKakuritu 0.2, a
			// berserker comes 10% of the time and a mazin 0.9 × 0.2 = 18%.
			if(Random.Range(0f,1f) < berserkerKakuritu){
				my.setData(mPos, floorNumm, tLvMyHeroParame, false,true,false);
			}else if(Random.Range(0f,1f) < mazinKakuritu){
				my.setData(mPos, floorNumm, tLvMyHeroParame, false,false,true);
			}else{
				my.setData(mPos, floorNumm, tLvMyHeroParame, false,false,false);
			}
		}
		
		if(skillDoping){
			my.skillDopingOn(skillDopingSpeedBairitu);
		}
		
		// Counts restored and fresh heroes alike; deadMy lowers it again.
		heroTimes++;
		MainUIC.setHeroTimes(heroTimes, t);
	}

	/// <summary>
	/// Spawns a one-hp unit with five times the hero atk plus 1000 on the floor of mPos, whose x is
	/// overwritten; it changes neither heroTimes nor myTimes, so it appears in the soldier count.
	/// </summary>
	public void makeMy_dowahu(Vector3 mPos){
		int floorNumm = (int)(mPos.y / 128);
		
		if(floorNumm < 0 )return;
		if(floorNumm > bestFloor)return;
		
			// y jitters by up to 5 and is kept at least 1 above the floor base.
			mPos.y += Random.Range(-5f,5f);
			if(mPos.y < floorNumm*128+1)mPos.y = floorNumm*128+1;

			int ki = (floorNumm % 2 == 0) ? -1 : 1;

			mPos.x = (103.5f + Random.Range(-15,15)) * -ki;
			effectC.OnMiniSyoukan(mPos);
		
		My my = null;
		
		for(int i=0;i<2800;i++){
			if(poolMyC[i] == null){
				GameObject ii = (GameObject)Instantiate(PMy, mPos, Quaternion.identity);
				ii.name = "my";
				poolMyC[i] = my = ii.GetComponent<My>();
				break;
			}else{
				if(! poolMyC[i].on){
					my = poolMyC[i];
					break;
				}
			}
		}
		
		if(my == null)return;
		
		my.transform.parent = myObjLayer.transform;
		my.setData(mPos, floorNumm, tLvMyHeroParame, true,false,false);
		my.hp	= 1;
		my.atk	= tLvMyHeroParame.atk*5+1000;
		

		if(skillDoping){
			my.skillDopingOn(skillDopingSpeedBairitu);
		}

		MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
	}

	/// <summary>
	/// addTime gathers scaled frame time between timer ticks, and addMaxLimitTime measures the
	/// 0.075 s tick.
	/// </summary>
	float addTime = 0;
	float addMaxLimitTime = 0;
	/// <summary>
	/// Counts down a pending myONOFF save; negative means none is pending.
	/// </summary>
	float myONOFFSaveTime = -1f;
	
	void Update () {
		// Nothing runs before the game starts, while paused or while kuestuStartMati is set, so
		// timers, restores and skill spawns all wait.
		if(!mainC.gameStartOn)return;
		if(mainC.pouse)return;
		
		if(mainC.kuestMana.kuestuStartMati)return;
		
		if(myONOFFSaveTime > 0){
			myONOFFSaveTime -= Time.deltaTime;
			if(myONOFFSaveTime <= 0){
				myONOFFSave();
				myONOFFSaveTime = -10;
			}
		}
		
		// The restore runs once, on the frame the delay expires; that frame and the delay frames
		// skip the spawn timers.
		if(startDelay > 0){
			startDelay -= Time.deltaTime;
			if(startDelay <= 0){
				if( ES2.Exists("m5ob")){
					
					// Decodes the five blocks written by save; the new arrays start at zero, so +=
					// acts as assignment.
					double[] vo2 = ES2Load.LoadDoubleArray(0, "m5ob");
					
					int count = (int)vo2[0];
					int[] vomyID = new int[count];
					double[] vohp = new double[count];
					double[] voatk = new double[count];
					float[] voX = new float[count];
					float[] voY = new float[count];
					for(int i=0; i<count; i++){
						vomyID[i] += (int)vo2[1+i+count*0];
						vohp[i] += vo2[1+i+count*1];
						voatk[i] += vo2[1+i+count*2];
						voX[i] += (float)vo2[1+i+count*3];
						voY[i] += (float)vo2[1+i+count*4];
					}
					for(int j=vomyID.Length, i=0; i<j; i++){
						
						// Only positive-hp units return; ids -1 and below take the hero path, and
						// bestFloor rises to cover the highest restored floor, e.g. y 384 is floor
						// 3 and lifts bestFloor to at least 4.
						if(vohp[i] > 0){//傷ついたみんな
							float x = voY[i];
							if(vomyID[i] <= -1){
								makeMy(new Vector3(voX[i],x),vohp[i],voatk[i],false);
							}else{
								makeMy(vomyID[i],vohp[i],voatk[i], voX[i],x);
							}
							
							int floorNum = (int)(x / 128);
							if(floorNum+1 > bestFloor)bestFloor = floorNum+1;
						}
					}
					
					
				}else{
					// Reads data kept under separate per-field keys; here any nonzero hp is
					// restored.
					int[] voID = ES2Load.LoadIntArray(0, "myID");
					if(voID != null){
						double[] voHP = ES2Load.LoadDoubleArray(0, "myHP");
						double[] voATK = ES2Load.LoadDoubleArray(0, "myATK");
						float[] voX = ES2Load.LoadFloatArray(0, "myX");
						float[] voY = ES2Load.LoadFloatArray(0, "myY");
						
for(int i=voID.Length, j=0; j<i; j++){
	
	if(voHP[j] != 0){//傷ついたみんな
		float x = voY[j];
		if(voID[j] <= -1){
			makeMy(new Vector3(voX[j],x),voHP[j],voATK[j],false);
		}else{
			makeMy(voID[j],voHP[j],voATK[j], voX[j],x);
		}

		int floorNum = (int)(x / 128);
		if(floorNum+1 > bestFloor)bestFloor = floorNum+1;
	}
}

					}
				}
				
				int t = heroOkTimes + item33DouziSyoukan;
				if(skillHeroMutekiOn){t+=skillHeroMutekiZoukaDouzisyoukansu; }
				MainUIC.setHeroTimes(heroTimes, t);
				MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
			}
			return;
		}
		
		if(skillDoping){
			addTime += Time.deltaTime * skillDopingAddTimeBairitu;
		}else{
			addTime += Time.deltaTime;
		}
		
		addMaxLimitTime+=Time.deltaTime;
		// Every 0.075 s the gathered time goes to each unpaused type above level 0; a timer
		// passing its maximum restarts at 0 to 0.5 s and spawns one soldier. With a 3 s maximum,
		// 2.95 plus 0.08 gives 3.03 and a single spawn, however much time had gathered.
		if(addMaxLimitTime >= 0.075f){
			for(int i=0; i<mySyuTimesMax;i++){
				if(tLvMyParame[i].lv == 0)continue;
				if(myONOFF[i]!=0)continue;
				timeMy[i] += addTime;
				if(timeMy[i] > myTimeMax[i]){
					timeMy[i] = Random.Range(0,0.5f);
					makeMy(i);
				}
			}

			listSoldierContentManeC.myTimeUpdate(timeMy,myTimeMax);
			addTime = 0;
			addMaxLimitTime = 0;
		}
		

		// The interval accumulates only while the mouse is held; the mouse point is converted to
		// world space at depth 10 and summons only inside x -210 to 210 above y 0.
		if(skillHeroMutekiOn && mainC.mouseDown){
			skillHeroMutekiItibyouSyoukansuTime += Time.deltaTime;
			if(skillHeroMutekiItibyouSyoukansuTime > skillHeroMutekiItibyouSyoukansu){
				Vector3 pos = Input.mousePosition;
				pos.z = 10f;
				pos = gameCamera.ScreenToWorldPoint( pos );
				
				if(pos.x > -210 && pos.x < 210 && pos.y > 0)
					makeMy(pos,0,0,true);
				
				skillHeroMutekiItibyouSyoukansuTime = 0;
			}
			
		}
		
		// For 60 s after switching on, one small unit spawns at the base of floor bestFloor-1
		// every interval; then the skill switches itself off.
		if(skillTibiYuusyaiOn)
		{
			skillTibiYuusyaTime += Time.deltaTime;
			if( skillTibiYuusyaTime < skillTibiYuusyaTimeMax)
			{
				skillTibiYuusyaItibyouSyoukansuTime += Time.deltaTime;
				if(skillTibiYuusyaItibyouSyoukansuTime > skillTibiYuusyaItibyouSyoukansu){
					Vector3 pos = new Vector3();
					pos.y = (bestFloor-1) * 128;
					makeMy_dowahu(pos);
					
					skillTibiYuusyaItibyouSyoukansuTime = 0;
				}
			}
			else {skillTibiYuusyaiOn = false;}
		}

	}

	/// <summary>
	/// floorOnEnemy is indexed by floor number and must cover every floor a unit stands on; ena is
	/// the higher of activeFloorMax and bestFloor.
	/// </summary>
	public void ManaCollider2(bool[] floorOnEnemy){
		for(int j=myFloorTiems.Length, i=0; i<j; i++){
			myFloorTiems[i] = 0;
		}
		
		int ena = enemyFloorManager.activeFloorMax;
		if(bestFloor > ena)ena = bestFloor;

		foreach(Transform childO in myObjLayer.transform){
			My myto = childO.gameObject.GetComponent<My>();
			
			// Units with kaidan or dead set are neither counted nor switched.
			if(myto.kaidan || myto.dead)continue;
			
			int floorNum = myto.currentFloorNum;
			
			
			// A collider turns off only when its floor has no enemy and lies below floor ena-1;
			// with ena 5, an empty floor 2 turns off while floor 4 stays on.
			if(! floorOnEnemy[floorNum] && floorNum+1 < ena){
				myto.colliderOff();
			}else{
				myto.colliderOn();
			}
			
			myFloorTiems[floorNum]++;
			// bestFloor rises to one above the highest occupied floor before the UI shows it.
			if(floorNum+1 > bestFloor)bestFloor = floorNum+1;
		}

		MainUIC.setBestFloor(bestFloor);
	}

}
