/*
 * Runs a timed quest. kuesutoStartHantei rolls whether a quest is offered, and startKuesut builds
 * fifty rising milestone floors with crystal and item rewards. Update checks progress twice a
 * second through checkFloor, and endKuesto pays every reached milestone. Persistent values sit in
 * kuestState, saved under "kuesutoOn" (0 crystals earned, 1 quests started, 2 best quest floor, 3
 * active flag, 4 start time, 5 last clock check, 6 time limit, 7 current quest floor); the
 * milestone and reward arrays have their own keys. Start restores an active quest through
 * loadKuest.
 */
using UnityEngine;

public class KuesutoMana : MonoBehaviour {

	public MainGame mainC;
	public KuestHousyuBlock kuestHousyuBlock;
	public KuestHousyuBlock[] kuestHousyuBlockA;
	public KuestWindow kuestWindowC;

	/// <summary>
	/// Slots are touched only by index through setKuestState and getKuestState, and saveKuestState
	/// must follow for a change to persist.
	/// </summary>
	double[] kuestState;
	float checkTime;
	
	public bool kuestuStartMati;
	int kuestGetCrystal;
	int kuesutoBestFloor;//本編はfloor含むからカウントから+1が表示用
	int kuesutoBestFloorSum;
	
	bool kuesutoOn;
	double kuestStartTime;
	double kuesutoChTime;
	int kuestMaxTime;
	
	/// <summary>
	/// kuriaLine[n] is the floor needed for milestone n; the three reward arrays run parallel to it
	/// with the same index, each sized 50 by startKuesut.
	/// </summary>
	int[] kuriaLine;
	int[] housyuRedTkarabakoFloor;//報酬
	int[] housyuRedTkarabakoTimes;
	int[] housyuKurisutaru;

	int kueStartTimes;

	/// <summary>
	/// getFloorListID is the highest reached milestone index, -1 for none; tempGetFloorListID holds
	/// the index last drawn, so the reward rows are rebuilt only when the two differ.
	/// </summary>
	int tempGetFloorListID;
	int getFloorListID;
	
	// Use this for initialization
	void Start (){
		kuestState= ES2Load.LoadDoubleArray (12,"kuesutoOn");
		// A last slot of -1 marks the array as already in this layout. Otherwise every slot is set
		// to -1, slots 0–2 come from separately saved ints, slots 3–7 are zeroed (no active quest)
		// and the array is saved, so the next load takes the first branch.
		if (kuestState [kuestState.Length - 1] == -1) {
		} else {
			for(int i=0;i<kuestState.Length;i++) {
				kuestState [i] = -1;
			}
			
			kuestGetCrystal=ES2Load.LoadInt(0,"kuestGetCrystal");
			kuestState [0] = kuestGetCrystal;
			
			kueStartTimes=ES2Load.LoadInt(0,"kueStartTimes");
			kuestState [1] =kueStartTimes;
			
			kuesutoBestFloorSum=ES2Load.LoadInt(0,"kuesutoBestFloorSum2");
			kuestState [2] = kuesutoBestFloorSum;
			
			kuesutoOn=false;
			kuestState [3] = 0;
			kuestState [4] = 0;
			kuestState [5] = 0;
			kuestState [6] = 0;
			kuestState [7] = 0;
			saveKuestState();
		}
		
		kuestGetCrystal = (int)getKuestState (0);
		kueStartTimes = (int)getKuestState (1);
		kuesutoBestFloorSum = (int)getKuestState (2);
		if (getKuestState (3) > 0) {
						kuesutoOn = true;
				} else {
						kuesutoOn = false;
				}
		// The reward arrays are loaded only for an active quest; with none they stay unassigned
		// until startKuesut allocates them.
		if (kuesutoOn) {
						kuestStartTime = getKuestState (4);
						kuesutoChTime = getKuestState (5);
						kuestMaxTime = (int)getKuestState (6);
						kuriaLine = ES2Load.LoadIntArray (0, "kuriaLine");
						housyuRedTkarabakoFloor = ES2Load.LoadIntArray (0, "housyuRedTkarabakoFloor");
						housyuRedTkarabakoTimes = ES2Load.LoadIntArray (0, "housyuRedTkarabakoTimes");
						housyuKurisutaru = ES2Load.LoadIntArray (0, "housyuKurisutaru");
						kuesutoBestFloor = (int)getKuestState (7);
						loadKuest();
				} else {
				}

		//日本語
		if (L.getContry () == 1) {
			kuestHousyuBlock.housyu.fontSize-=2;		
		}
	}

	void setKuestState(int set,double num){
		kuestState [set] = num;
	}
	void saveKuestState(){
		ES2Load.Save (kuestState, "kuesutoOn");
	}
	double getKuestState(int setnum){
		return kuestState [setnum];
	}

	// Update is called once per frame
	void Update (){

		if(kuesutoOn==false){return;}

		checkTime+=Time.deltaTime;
		// Runs every 0.5 s of frame time rather than every frame.
		if(checkTime>=0.5f){
			checkTime=0f;
			double nowTime = mainC.mainParaMana.getNowTime ();
			double sa = nowTime - kuestStartTime;
			// A clock reading earlier than the previous check ends the quest at once with argument
			// 1, before any remaining time is computed.
			if(nowTime-kuesutoChTime<0){
					endKuesto(1);
					return;
			}
			kuesutoChTime=nowTime;
			// Remaining seconds are truncated: a 600 s limit with 125.7 s elapsed gives 475, shown
			// as "7:55"; seconds are not zero-padded, so 605 shows as "10:5".
			int nokori=kuestMaxTime-(int)sa;
			kuestWindowC.numFloorText.text=kuesutoBestFloor+"";
			kuestWindowC.numTimeText.text=(nokori/60)+":"+(nokori%60);

			checkFloor();
			if(sa>kuestMaxTime){
				endKuesto(0);
			}
		}
	}

	public void save(){
		if (kuesutoOn) {
				// Only slots 5 and 7 change during a quest; startKuesut already wrote the others.
				setKuestState (5, kuesutoChTime);
				setKuestState (7,kuesutoBestFloor);
				saveKuestState();
		}
	}

	//ここで出現確率判定
	public bool kuesutoStartHantei(){

		if(kuesutoOn==true){return false;}

		if(mainC.mainParaMana.kakeraParaMana.getDataFromItemID(39).lv==0){return false;}

		bool kakuritu=false;
		// Item 39's parameter raises the chance: a parameter of 10 gives 0.085 + 0.075 = 0.16, and
		// since the roll spans 0 to 1.1 the offer appears about 14.5% of the time.
		float kuesuHantei=mainC.mainParaMana.kakeraParaMana.getPara(39,0)*0.01f*0.85f+0.075f;
		if(Random.Range(0f,1.1f)<kuesuHantei){kakuritu=true;}
		
		// The very first quest is always offered once item 39 has a level.
		if(kueStartTimes == 0 && mainC.mainParaMana.kakeraParaMana.getDataFromItemID(39).lv!=0){
						kakuritu=true;
		}
		if (kakuritu) {
			// Integer Random.Range excludes its upper bound, so this picks 8 to 11 minutes.
			kuestMaxTime = Random.Range(8,12)*60;
			if (kuestMaxTime == 660) {
					// An 11-minute draw gains 0–1 extra minutes, or 0–2 when the inner roll is 1,
					// so the limit reaches at most 13 minutes.
					kuestMaxTime += Random.Range(0, 2 + Random.Range(0, 2))*60;
			}
			if(kueStartTimes==0){kuestMaxTime=600;}
		}
		// MainGame ignores play-area taps while this stays true; startKuesut and endKuesto clear
		// it.
		kuestuStartMati = kakuritu;
		return kakuritu;
	}
	public void kuesutoWindowStart(){
		mainC.mainUIC.windowUIMana.kuesutoStartWindowStart (2,kuestMaxTime/60,null);
	}

	/// <summary>
	/// Keeps kuesutoBestFloor at least mainC.myMana.bestFloor, moves getFloorListID to the highest
	/// milestone reached, and redraws the five upcoming reward rows and totals only when that index
	/// changed.
	/// </summary>
	void checkFloor(){
		int max = 50; 
		int growON = 0;
		int bestFloor = mainC.myMana.bestFloor;
		if (bestFloor > kuesutoBestFloor) {
			kuesutoBestFloor=bestFloor;
		}
		if(kuesutoBestFloor>bestFloor){
			bestFloor=kuesutoBestFloor;
		}
		// Advances from the last reached milestone rather than from 0; the -1 start is clamped to
		// 0. The list holds 50 entries; rows past the last milestone are hidden below.
		for (int n=getFloorListID;n<max;n++) {
			if(n<0){n=0;}
			// kuriaLine strictly increases, so the first unreached milestone ends the scan.
			if(bestFloor>=kuriaLine[n]){
						getFloorListID=n;
			}else{
				break;
			}
		}
		if(tempGetFloorListID!=getFloorListID){
						growON=1;
						tempGetFloorListID=getFloorListID;
		}
		if (growON == 1) {
						max=kuestHousyuBlockA.Length;
						for (int n=0;n<max;n++) {
								// Shows the next five milestones after the reached one; a row
								// past the 50th is hidden.
								int listID=getFloorListID+n+1;
								if(listID>=kuriaLine.Length){kuestHousyuBlockA [n].gameObject.SetActive (false);continue;}
								kuestHousyuBlockA [n].Kai.text = L.g("[0]階").Replace ("[0]", kuriaLine[listID]+"");
								string housyuText = "";
								if (housyuKurisutaru [listID] != 0) {
										housyuText += L.g("クリスタル") + " x" + housyuKurisutaru [listID];
								}
								if (housyuRedTkarabakoTimes [listID] != 0) {
										if(housyuText!=""){housyuText+="\n";}
							housyuText += L.g("[0]階相当のアイテム").Replace("[0]",housyuRedTkarabakoFloor[listID]+"") + " x" + housyuRedTkarabakoTimes [listID];
								}
								kuestHousyuBlockA [n].housyu.text = housyuText;

								// Icons 0 and 1 mark a milestone with both rewards, icon 2
								// crystals only, icon 3 the rest.
								kuestHousyuBlockA [n].ico [0].enabled = false;
								kuestHousyuBlockA [n].ico [1].enabled = false;
								kuestHousyuBlockA [n].ico [2].enabled = false;
								kuestHousyuBlockA [n].ico [3].enabled = false;
								if (housyuKurisutaru [listID] != 0 && housyuRedTkarabakoTimes [listID] != 0) {
										kuestHousyuBlockA [n].ico [0].enabled = true;
										kuestHousyuBlockA [n].ico [1].enabled = true;
								} else {
										if (housyuKurisutaru [listID] != 0) {
												kuestHousyuBlockA [n].ico [2].enabled = true;
										} else {
												kuestHousyuBlockA [n].ico [3].enabled = true;
										}
								}

						}
						// Only the first two totals, crystals and item boxes, are displayed.
						int[] housyuTimes=getHousyuTimes();
						for (int n=0; n<2; n++) {
								kuestWindowC.getNum[n].text= "x"+housyuTimes[n];
						}
				}
	}

	int []getHousyuTimes(){
		int max = 50; 
		int bestFloor = mainC.myMana.bestFloor;
		if (kuesutoBestFloor > bestFloor) {
			bestFloor=kuesutoBestFloor;
		}
		int[] return_housyu=new int[4];
		for (int n=0;n<max;n++) {
			if(bestFloor>=kuriaLine[n]){
				return_housyu[0]+=housyuKurisutaru[n];
				return_housyu[1]+=housyuRedTkarabakoTimes[n];
			}else{
				break;
			}
		}
		return return_housyu;
	}

	/// <summary>
	/// Pays the getHousyuTimes totals, grants item boxes per reached milestone, records the best
	/// floor, clears the active flag and saves, then shows the result window with the same totals.
	/// </summary>
	public void endKuesto(int cheat){
		kuestuStartMati = false;
		int[] return_housyu_bakuhatu=getHousyuTimes ();
		

		mainC.mainParaMana.setCrystalP (return_housyu_bakuhatu [0], -1, string.Empty);
		kuestGetCrystal += return_housyu_bakuhatu [0];
		setKuestState (0, kuestGetCrystal);
		
		int max = 50; 
		int bestFloor = mainC.myMana.bestFloor;
		if (kuesutoBestFloor > bestFloor) {
						bestFloor=kuesutoBestFloor;
		}
		for (int n=0;n<max;n++) {
			if(bestFloor>=kuriaLine[n]){
				int tkarabakoKazu=housyuRedTkarabakoTimes[n];
				int[] houseki=new int[tkarabakoKazu];
				for(int i=0;i<tkarabakoKazu;i++){
					// Each milestone grants tkarabakoKazu entries, all its item floor minus 1, in
					// one setNotGetItem call.
					houseki[i]=housyuRedTkarabakoFloor[n]-1;
				}
				mainC.mainParaMana.setNotGetItem(houseki,true);
			}else{
				break;
			}
		}
		// Slot 2 keeps the largest quest floor ever reached, not a total; startKuesut scales
		// difficulty with it.
		if (kuesutoBestFloor > kuesutoBestFloorSum) {
						kuesutoBestFloorSum = kuesutoBestFloor;
				} 
		setKuestState (2, kuesutoBestFloorSum);

		kuesutoOn = false;
		setKuestState (3, kuesutoOn?1:0);
		saveKuestState();

		closeKuestWindow ();
		mainC.mainUIC.windowUIMana.kuesutoStartWindowStart (3,10,return_housyu_bakuhatu);
		mainC.mainUIC.kuesutoButtonObj.SetActive (false);
	}
	/// <summary>
	/// Builds a new quest from the kuestMaxTime set by kuesutoStartHantei: milestone gaps that
	/// widen with progress, a fixed opening reward pattern, random rewards after it, then starts
	/// the timer and saves everything.
	/// </summary>
	public void startKuesut(){
		kuestuStartMati=false;
		kueStartTimes++;
		
		int max=50;
		kuriaLine = new int[max];
		housyuRedTkarabakoFloor = new int[max];
		housyuRedTkarabakoTimes = new int[max];
		housyuKurisutaru = new int[max];
		
		int HituyouRed2kosu=0;
		// Limits of 11 minutes or more take the second layout below, with a higher first milestone
		// and the item reward one step earlier.
		if(kuestMaxTime>=11*60){
			HituyouRed2kosu=1;
		}
		
		
		// Each factor is multiplied by 10, truncated and rounded down to a multiple of 10:
		// bestFloorSum 1000 and best quest floor 200 give (1+450+150)/300 ≈ 2.0, plus a roll of
		// 0.1 gives 21, then 20, which is also the cap.
		float kansuu = (1+mainC.myMana.bestFloorSum*0.45f+kuesutoBestFloorSum*0.75f)/300f;
		kansuu += Random.Range (-0.2f,0.2f);
		int bairitu10 = (int)(kansuu*10);
		bairitu10 = bairitu10 - (bairitu10%10);
		if(bairitu10>20){bairitu10=20;}
		
		float kansuu2 = (1+mainC.myMana.bestFloorSum*0.45f+kuesutoBestFloorSum*0.75f)/300f;
		kansuu2 += Random.Range (-0.2f,0.2f);
		int bairitu10_2 = (int)(kansuu2*10);
		bairitu10_2 = bairitu10_2 - (bairitu10_2%10);
		if(bairitu10_2>10){bairitu10_2=10;}
		
		float kansuu3 = (1+mainC.myMana.bestFloorSum*0.45f+kuesutoBestFloorSum*0.75f)/500f;
		kansuu3 += Random.Range (-0.25f,0.25f);
		int bairitu10_3 = (int)(kansuu3*10);
		bairitu10_3 = bairitu10_3 - (bairitu10_3%10);
		
		// (1+kuesutoBestFloorSum)/170 is integer division, so best quest floors 0–168 give 0
		// before the ±0.25 roll; 200 gives 1, and a +0.1 roll makes bairitu10_4 = 11.
		float kansuu4 = (1+kuesutoBestFloorSum)/170;
		kansuu4 += Random.Range (-0.25f,0.25f);
		int bairitu10_4 = (int)(kansuu4*10);
		// Negative results become 1, while 0 stays 0.
		if(bairitu10_4<0){bairitu10_4=1;}
		
		
		int listID = 0;
		
		if (HituyouRed2kosu == 0) {
			// Every gap has a fixed base plus non-negative multiples of 10 from randm10, which
			// keeps the lines rising.
			kuriaLine [0] = 20 + randm10 (bairitu10) + randm10 (bairitu10_4 * 0.25f, bairitu10_4 * 0.8f);
			kuriaLine [1] = 
				kuriaLine [0] + 20 + randm10 (bairitu10_4 * 0.25f, bairitu10_4 * 0.8f);
			kuriaLine [2] = 
				kuriaLine [1] + 10 + bairitu10_2 + randm10 (bairitu10) + randm10 (bairitu10_4 * 0.45f, bairitu10_4 * 0.9f + 1);
			kuriaLine [3] = 
				kuriaLine [2] + 20 + randm10 (bairitu10 + 5) + randm10 (bairitu10_4 * 0.5f, bairitu10_4 * 0.9f + 1);
			kuriaLine [4] = 
				kuriaLine [3] + 30 + randm10 (bairitu10_3 + bairitu10_2 + 6) + randm10 (bairitu10_4 * 0.55f, bairitu10_4 + 2);
			kuriaLine [5] = 
				kuriaLine [4] + 50 + bairitu10_3 + randm10 (bairitu10_3 + bairitu10_2 + 7) + randm10 (bairitu10_4 * 0.6f, bairitu10_4 + 6);

			for (int n=6; n<max; n++) {
				// Gap bases: 80 with 20% chance, 60 with 30%, 50 with 15%, otherwise 90.
				float r = Random.Range (0f, 1f);
				int plusFloor = 90 + randm10 (bairitu10_3 + bairitu10_2) + randm10 (bairitu10_4 * 0.35f, bairitu10_4 * 0.7f);
				if (r < 0.2f) {
						plusFloor = 80 + randm10 (bairitu10_3 + bairitu10_2 + 4) + randm10 (bairitu10_4 * 0.35f, bairitu10_4 * 0.8f);
				} else if(r < 0.5f) {
					plusFloor = 60 + randm10 (bairitu10_3 + bairitu10_2+6) + randm10 (bairitu10_4 * 0.35f, bairitu10_4 * 0.8f);
				}else if(r < 0.65f) {
						plusFloor = 50 + randm10 (bairitu10_3 + bairitu10_2+8) + randm10 (bairitu10_4 * 0.35f, bairitu10_4 * 0.8f);
				}
				kuriaLine [n] = kuriaLine [n - 1] + plusFloor;
			}
			housyuKurisutaru [0] = 1;
			housyuKurisutaru [1] = 1;
			housyuKurisutaru [2] = 1;
			housyuRedTkarabakoTimes [3] = 1;
			// Limits of 9 minutes or less get two boxes with 60% chance; 8 minutes or less always
			// do.
			if (kuestMaxTime <= 9*60 && Random.Range (0f, 1f) < 0.6f) {
					housyuRedTkarabakoTimes [3] = 2;
			} else {
				if(kuestMaxTime<=8*60){
					housyuRedTkarabakoTimes [3] = 2;
				}
			}
			// With kuriaLine[3] = 100 the floor falls in 300–399 and is rounded down to 10, e.g.
			// 357 → 350.
			housyuRedTkarabakoFloor [3] = 120 + Random.Range (kuriaLine [3] + 80, kuriaLine [3] * 2 + 80);
			housyuRedTkarabakoFloor[3]=housyuRedTkarabakoFloor[3]-(housyuRedTkarabakoFloor[3]%10);
			listID = 4;
		} else {
			kuriaLine [0] = 30 + randm10 (bairitu10) + randm10 (bairitu10_4 * 0.2f, bairitu10_4 * 0.8f);
			kuriaLine [1] = 
				kuriaLine [0] + 20 + randm10 (bairitu10_4 * 0.25f, bairitu10_4 * 0.8f);
			kuriaLine [2] = 
				kuriaLine [1] + 10 + bairitu10_2 + randm10 (bairitu10) + randm10 (bairitu10_4 * 0.45f, bairitu10_4 * 0.9f + 1);
			kuriaLine [3] = 
				kuriaLine [2] + 40 + randm10 (bairitu10 + 5) + randm10 (bairitu10_4 * 0.5f, bairitu10_4 * 0.95f + 1);
			kuriaLine [4] = 
				kuriaLine [3] + 40 + bairitu10_3 + randm10 (bairitu10_3 + bairitu10_2 + 7) + randm10 (bairitu10_4 * 0.6f, bairitu10_4 + 6);
			
			// Same scheme from index 5, with bases 80, 70, 60 and otherwise 100.
			for (int n=5; n<max; n++) {
				float r = Random.Range (0f, 1f);
				int plusFloor = 100 + randm10 (bairitu10_3 + bairitu10_2) + randm10 (bairitu10_4 * 0.3f, bairitu10_4 * 0.6f);
				if (r < 0.2f) {
					plusFloor = 80 + randm10 (bairitu10_3 + bairitu10_2 + 4) + randm10 (bairitu10_4 * 0.35f, bairitu10_4 * 0.75f);
				} else if(r < 0.5f) {
					plusFloor = 70 + randm10 (bairitu10_3 + bairitu10_2+6) + randm10 (bairitu10_4 * 0.35f, bairitu10_4 * 0.8f);
				}else if(r < 0.65f) {
					plusFloor = 60 + randm10 (bairitu10_3 + bairitu10_2+7) + randm10 (bairitu10_4 * 0.35f, bairitu10_4 * 0.8f);
				}
				kuriaLine [n] = kuriaLine [n - 1] + plusFloor;
			}
			housyuKurisutaru [0] = 1;
			housyuKurisutaru [1] = 1;
			housyuRedTkarabakoTimes [2] = 1;
			housyuRedTkarabakoFloor [2] = 120 + Random.Range (kuriaLine [2] + 80, kuriaLine [2] * 2+80);
			housyuRedTkarabakoFloor[2]=housyuRedTkarabakoFloor[2]-(housyuRedTkarabakoFloor[2]%10);
			listID = 3;
		}
		
		for (int n=listID; n<max; n++) {
			
			// The roll's range grows 0.05 per index to 1 at index 6, so later milestones land more
			// often in the both-rewards band; at index 4 the range is 0.9 and crystals alone come
			// up 0.52/0.9 ≈ 58% of the time.
			float kakuritu=0.7f+(n*0.05f);
			if (kakuritu > 1) {
					kakuritu=1;
			}

			float r = Random.Range (0f, kakuritu);
			if (r < 0.52) {
				//クリスタル
				housyuKurisutaru [n] = 1 + (int)Random.Range (0, kuriaLine[n] * 0.0032f);
			} else if(r < 0.82) {
				housyuRedTkarabakoTimes [n] = 1+(int)Random.Range (0, kuriaLine[n] * 0.0065f);
			}else {
				housyuRedTkarabakoTimes [n] = 1+(int)Random.Range (0, kuriaLine[n] * 0.005f);
				housyuKurisutaru [n] = 1 + (int)Random.Range (0, kuriaLine[n] * 0.0024f);
			}
			
			if (housyuRedTkarabakoTimes [n] != 0) {
				// Item floor runs from kuriaLine[n] + 210 to about 1.4 × kuriaLine[n] + 319,
				// rounded down to 10, or to 50 when a second roll reaches 0.75 and the floor is at
				// least 200.
				housyuRedTkarabakoFloor [n] = 150+Random.Range (kuriaLine [n] + 60, (int)(kuriaLine [n] * 1.4 + 170));
				if(Random.Range(0f,kakuritu)<0.75 || housyuRedTkarabakoFloor[n]<200){
					housyuRedTkarabakoFloor [n] = housyuRedTkarabakoFloor [n] - (housyuRedTkarabakoFloor [n] % 10);
				}else{
					housyuRedTkarabakoFloor [n] = housyuRedTkarabakoFloor [n] - (housyuRedTkarabakoFloor [n] % 50);
				}
			}
			if(n<2){
				if(housyuKurisutaru [n]>1){
					housyuKurisutaru [n]=1;
				}
				if(housyuRedTkarabakoTimes [n]>1){
					housyuRedTkarabakoTimes [n]=1;
				}
			}else{
				if(housyuKurisutaru [n]>2){
					housyuKurisutaru [n]=2;
				}
				if(housyuRedTkarabakoTimes [n]>2){
					housyuRedTkarabakoTimes [n]=2;
				}
			}
		}
		kuestStartTime = mainC.mainParaMana.getNowTime ();
		kuesutoOn = true;
		// The differing -1 and -2 make checkFloor redraw the rows; it also raises kuesutoBestFloor
		// to the current best floor before slot 7 is stored.
		getFloorListID=-1;
		tempGetFloorListID=-2;
		kuesutoBestFloor=0;
		
		
		//載せる
		settingKuestWindow ();
		checkFloor ();

		setKuestState (7, kuesutoBestFloor);
		setKuestState (1, kueStartTimes);
		setKuestState (3, kuesutoOn?1:0);
		setKuestState (4, kuestStartTime);
		setKuestState (6, kuestMaxTime);
		saveKuestState ();
		ES2.Save<int>(kuriaLine, "kuriaLine");
		ES2.Save<int>(housyuRedTkarabakoFloor, "housyuRedTkarabakoFloor");
		ES2.Save<int>(housyuRedTkarabakoTimes, "housyuRedTkarabakoTimes");
		ES2.Save<int>(housyuKurisutaru, "housyuKurisutaru");

		mainC.mainUIC.kuesutoButtonObj.SetActive(true);
	}

	
	/// <summary>
	/// Returns a random multiple of 10 from 0 to max, rounding down: a draw of 23 gives 20; max+1
	/// makes max reachable, and since C# remainder keeps the sign a negative draw like -17 becomes
	/// -10, then 0.
	/// </summary>
	int randm10(int max){
		int n = Random.Range (0, max+1);
		n = n - (n % 10);
		if (n < 0) {
			return 0;		
		}
		return n;
	}
	int randm10(int min,int max){
		int n = Random.Range (min, max+1);
		n = n - (n % 10);
		if (n < 0) {
			return 0;		
		}
		return n;
	}
	
	/// <summary>
	/// Float bounds are truncated first, so 0.25 × 11 = 2.75 becomes 2.
	/// </summary>
	int randm10(float minf,float maxf){
		int min = (int)minf;
		int max = (int)maxf;
		int n = Random.Range (min, max+1);
		n = n - (n % 10);
		if (n < 0) {
			return 0;		
		}
		return n;
	}


	void loadKuest(){
		// The -1/-2 pair makes checkFloor redraw the rows of a quest restored from save.
		getFloorListID=-1;
		tempGetFloorListID=-2;
		
		settingKuestWindow ();
		checkFloor ();
		mainC.mainUIC.kuesutoButtonObj.SetActive(true);
	}

	//ゲーム再開時も
	void settingKuestWindow(){
		kuestWindowC.setumei.text=L.g("新ダンジョンから10分後、n").Replace("[0]",(kuestMaxTime/60)+"");

		GameObject blockObj = kuestHousyuBlock.gameObject;
		// The template stays hidden; only its copies show.
		blockObj.SetActive (false);
		Vector3 gofirsttpos = blockObj.transform.localPosition;
		// The rows of an earlier quest are replaced.
		foreach (KuestHousyuBlock old in kuestHousyuBlockA) {Destroy (old.gameObject);}
		kuestHousyuBlockA = new KuestHousyuBlock[5];
		for (int n=0; n<5; n++) {
			GameObject kumo = Instantiate (blockObj, Vector3.zero, Quaternion.identity) as GameObject;
			kumo.SetActive (true);
			kumo.transform.SetParent (blockObj.transform.parent);
			kumo.transform.localPosition = gofirsttpos;
			kumo.transform.localScale = Vector3.one;
			// Rows stack 92 units apart downward from the template's position, one per upcoming
			// milestone that checkFloor draws.
			gofirsttpos.y -= 92;
			kuestHousyuBlockA [n] = kumo.GetComponent<KuestHousyuBlock> ();
		}
	}
	public void openKuestWindow(){
		// With no active quest another animation plays instead of opening the window.
		if (!kuesutoOn) {
				mainC.gameCameraC.girudoBousi_startAnime();
				return;
		}
		kuestWindowC.gameObject.SetActive (true);
		mainC.mainUIC.adsMana.aiHide ();
	}
	public void closeKuestWindow(){
		kuestWindowC.gameObject.SetActive (false);
		mainC.mainUIC.adsMana.aiShow ();
	}

}
