/*
 * Spawns and recycles on-screen effects: floating number text, flying coins, item pickups and
 * paired warp and summon markers. firstInit2 must run first, since it creates the parent object
 * for spawned effects, the fixed-size coin and text pools and the two 40-sprite glyph tables.
 * Pools fill lazily: a slot is instantiated on first need and afterwards reused once its component
 * reports on as false. OnGetCoin ends by showing the coin amount through OnDamegeText.
 */
using UnityEngine;

public class Effect : MonoBehaviour {
	
	public GameObject PNum1;
	
	
	public GameObject PGetMoney;
	GameObject[] getMoneyObjA;
	GetCoin[] getMoneyObjC;

	public GameObject PGetItem;

	GameObject[] damageTextObjA;
	DamegeText[] damageTextObjC;

	public Syoukan syoukanC;
	public Syoukan syoukan2C;
	public Syoukan syoukanMiniC;
	public Syoukan eneWapusyoukanMiniC;
	int syoukan1Floor;
	int syoukan2Floor;

	public Wapu wapuC;
	public Wapu wapu2C;
	
	public Wapu eneWapuC;
	public Wapu eneWapu2C;
	
	int wapu1Floor;
	int wapu2Floor;
	
	public GameCamera gameCamera;
	
	GameObject effectObjLayer;

	private Color damageTextColorSyu0=new Color(1,0.3f,0.35f);

	bool eneWapuChange;
	
	/// <summary>
	/// Running averages of recent text positions for kinds 0 and 1, used to thin out crowded text.
	/// </summary>
	Vector3 textVtS0;
	Vector3 textVtS1;

	Sprite[] num1;
	Sprite[] num2;

	public void firstInit2 () {

		effectObjLayer=new GameObject();
		effectObjLayer.name="effectObj";

		getMoneyObjA = new GameObject[30];
		getMoneyObjC = new GetCoin[30];
		damageTextObjA = new GameObject[10];
		damageTextObjC = new DamegeText[10];
		
		num1= new Sprite[40];
		
		for(int i=0;i<10;i++){
			num1[i]=GetSprite("SpritesPacker/","Num1_"+i);
		}
		
		// Entries 10–13 come from one of two sprite sets depending on whether L.getContry()
		// returns 0; entries 14–39 are the e1–e26 sprites.
		if(L.getContry()==0){
			for(int i=0;i<4;i++){
				num1[i+10]=GetSprite("SpritesPacker/","Num1_j"+(i+1));
			}
		}else{
			num1[10]=GetSprite("SpritesPacker/","Num1_K");
			num1[11]=GetSprite("SpritesPacker/","Num1_M");
			num1[12]=GetSprite("SpritesPacker/","Num1_B");
			num1[13]=GetSprite("SpritesPacker/","Num1_T");
		}
		for(int i=0;i<26;i++){
			num1[i+14]=GetSprite("SpritesPacker/","Num1_e"+(i+1));
		}
		
		
		
		
		num2= new Sprite[40];
		
		for(int i=0;i<10;i++){
			num2[i]=GetSprite("SpritesPacker/","Num2_"+i);
		}
		
		if(L.getContry()==0){
			for(int i=0;i<4;i++){
				num2[i+10]=GetSprite("SpritesPacker/","Num2_j"+(i+1));
			}
		}else{
			num2[10]=GetSprite("SpritesPacker/","Num2_K");
			num2[11]=GetSprite("SpritesPacker/","Num2_M");
			num2[12]=GetSprite("SpritesPacker/","Num2_B");
			num2[13]=GetSprite("SpritesPacker/","Num2_T");
		}
		for(int i=0;i<26;i++){
			num2[i+14]=GetSprite("SpritesPacker/","Num2_e"+(i+1));
		}

	}

	public void OnWapu(Vector3 pos) {


		// Floor is the 128-unit band of y, so y=300 gives 2. A match with wapu1Floor uses wapuC.
		// Any other floor goes to wapu2C, moving wapu1Floor to it when it matches wapu2Floor, or
		// else recording it as wapu2Floor. Both floors start at 0, so band 0 uses wapuC. OnSyoukan
		// follows the same rule.
		int wapuFloor=(int)(pos.y/128);
		pos.y-=4;
		if(wapu1Floor==wapuFloor){
			wapuC.set(pos);
		}else if(wapu2Floor==wapuFloor){
			wapu1Floor=wapuFloor;
			wapu2C.set(pos);
		}else{
			wapu2Floor=wapuFloor;
			wapu2C.set(pos);
		}

	}
	
	public void OnEneWapu(Vector3 pos1,Vector3 pos2) {
		
		pos1.y+=24;
		eneWapusyoukanMiniC.set(pos1);
		pos2.y-=35;
		// Alternates between the two markers, starting with eneWapu2C because the flag starts
		// false.
		if(eneWapuChange){
			eneWapuC.set(pos2);
		}else{
			eneWapu2C.set(pos2);
		}
		
		eneWapuChange=!eneWapuChange;
	}
	
	
	public void OnSyoukan(Vector3 pos) {
		int syoukanFloor=(int)(pos.y/128);
		pos.y+=16;
		if(syoukan1Floor==syoukanFloor){
			syoukanC.set(pos);
		}else if(syoukan2Floor==syoukanFloor){
			syoukan1Floor=syoukanFloor;
			syoukan2C.set(pos);
		}else{
			syoukan2Floor=syoukanFloor;
			syoukan2C.set(pos);
		}
		
	}


	public void OnMiniSyoukan(Vector3 pos) {
		
		pos.y+=16;
		syoukanMiniC.set(pos);
		
	}
	
	public void OnGetCoin(Vector3 pos, double coin,bool takarabako) {
		
		int counter=0;
		int kosu;
		// Integer Random.Range excludes its upper bound, so 10 or more gives 2 or 3 coins;
		// takarabako adds 6.
		if(coin>=10){
			kosu=Random.Range(2,4);
		}else if(coin>=3){
			kosu=2;
		}else{
			kosu=1;
		}
		if(takarabako){
			kosu+=6;
		}
		
		// Only the first 20 of the 30 slots are scanned, and if fewer than kosu are free, fewer
		// coins appear. A new instance starts itself in Awake, so it needs no onFunc call.
		for(int i=0;i<20;i++){
			
			if(getMoneyObjC[i]==null){
				getMoneyObjA[i]=Instantiate(PGetMoney, pos, Quaternion.identity) as GameObject ;
				getMoneyObjA[i].transform.parent=effectObjLayer.transform;
				getMoneyObjC[i]=getMoneyObjA[i].GetComponent<GetCoin>();

				counter++;
				
				if(counter>=kosu){
					break;
				}
				
			}else{
				if(!getMoneyObjC[i].on){
					getMoneyObjC[i].onFunc(pos);

					counter++;

					if(counter>=kosu){
						break;
					}
				}
			}
		}
		
		pos.y+=15;
		OnDamegeText(coin,pos,2);
		
	}
	
	
	public void OnKyuukyokuGetCoin() {
		
		int counter=0;
		int kosu=20;

		Vector3 pos=gameCamera.transform.position;
		Vector3 ltd=gameCamera.transform.position;
		// x is drawn from lt.x to -2.5*lt.x, and y is offset by -0.35*lt.y from the camera, with
		// new coins a further 1–100 units down. onFuncTimeTobasi starts each coin part-way through
		// its arc.
		float ltx=gameCamera.lt.x;
		ltd.y +=(-gameCamera.lt.y)*0.35f;
		
		
		for(int i=0;i<30;i++){
			
			if(getMoneyObjC[i]==null){
				pos.x=Random.Range(ltx,-ltx*2.5f);
				pos.y=ltd.y+Random.Range(-100,0);
				getMoneyObjA[i]=Instantiate(PGetMoney, pos, Quaternion.identity) as GameObject ;
				getMoneyObjA[i].transform.parent=effectObjLayer.transform;
				getMoneyObjC[i]=getMoneyObjA[i].GetComponent<GetCoin>();
				getMoneyObjC[i].onFuncTimeTobasi(pos);
				
				counter++;
				
				if(counter>=kosu){
					break;
				}
				
			}else{
				if(!getMoneyObjC[i].on){
					pos.x=Random.Range(ltx,-ltx*2.5f);
					pos.y=ltd.y;
					getMoneyObjC[i].onFuncTimeTobasi(pos);
					
					counter++;
					
					if(counter>=kosu){
						break;
					}
				}
			}
		}

	}


	public void OnGetItem(Vector3 pos, int getItemTimes) {
		
		for(int i=0;i<getItemTimes;i++){
			GameObject gotIObj=Instantiate(PGetItem, pos, Quaternion.identity) as GameObject ;
			gotIObj.transform.parent=effectObjLayer.transform;
			GetItem gotI=gotIObj.GetComponent<GetItem>();
			gotI.onFuncItem(pos,i);
		}
	}


	public void OnDamegeText(double damege, Vector3 v, int syu) {

		// The average moves halfway toward v before the distance test, so the 62 limit below means
		// v lies within 124 of the previous average.
		if(syu==0){
			textVtS0=textVtS0*0.5f+v*0.5f;
		}else if(syu==1){
			textVtS1=textVtS1*0.5f+v*0.5f;
		}

		// Slots 0–2 are always offered first, whatever the crowding.
		for(int i=0;i<3;i++){
			if(damageTextObjC[i]==null){
				damageTextObjA[i]=Instantiate(PNum1, v, Quaternion.identity) as GameObject ;
				damageTextObjA[i].transform.parent=effectObjLayer.transform;
				damageTextObjC[i]=damageTextObjA[i].GetComponent<DamegeText>();
				if(syu==0){
					damageTextObjC[i].SetCount(damege,num1,Color.white,0,1f);
				}else if(syu==1){
					damageTextObjC[i].SetCount(damege,num1,damageTextColorSyu0,0,1f);
				}else{
					// Other kinds use the second glyph set and layout and play at 0.55 speed.
					damageTextObjC[i].SetCount(damege,num2,Color.white,1,0.55f);
				}
				return;
			}
			if(!damageTextObjC[i].on){
				damageTextObjA[i].transform.position=v;
				if(syu==0){
					damageTextObjC[i].SetCount(damege,num1,Color.white,0,1f);
				}else if(syu==1){
					damageTextObjC[i].SetCount(damege,num1,damageTextColorSyu0,0,1f);
				}else{
					damageTextObjC[i].SetCount(damege,num2,Color.white,1,0.55f);
				}
				return;
			}
		}

		// With the first three busy, kinds 0 and 1 are dropped near their recent average; other
		// kinds always go on to slots 3–9.
		if(syu==0){
			if(Vector3.Distance(textVtS0,v)<62){
				return;
			}
		}else if(syu==1){
			if(Vector3.Distance(textVtS1,v)<62){
				return;
			}
		}

		for(int i=3;i<10;i++){
			if(damageTextObjC[i]==null){
				damageTextObjA[i]=Instantiate(PNum1, v, Quaternion.identity) as GameObject ;
				damageTextObjA[i].transform.parent=effectObjLayer.transform;
				damageTextObjC[i]=damageTextObjA[i].GetComponent<DamegeText>();
				if(syu==0){
					damageTextObjC[i].SetCount(damege,num1,Color.white,0,1f);
				}else if(syu==1){
					damageTextObjC[i].SetCount(damege,num1,damageTextColorSyu0,0,1f);
				}else{
					damageTextObjC[i].SetCount(damege,num2,Color.white,1,0.55f);
				}
				return;
			}
			if(!damageTextObjC[i].on){
				damageTextObjA[i].transform.position=v;
				if(syu==0){
					damageTextObjC[i].SetCount(damege,num1,Color.white,0,1f);
				}else if(syu==1){
					damageTextObjC[i].SetCount(damege,num1,damageTextColorSyu0,0,1f);
				}else{
					damageTextObjC[i].SetCount(damege,num2,Color.white,1,0.55f);
				}
				return;
			}
		}
		
		// Reaching here means all ten slots exist and are playing, so the slot at plTim%10 is
		// restarted with the new value.
		int plTim=Random.Range(0,10+1);
		for(int ii=0;ii<10;ii++){
			int i=(ii+plTim)%10;
			if(damageTextObjC[i]!=null){
				damageTextObjA[i].transform.position=v;
				if(syu==0){
					damageTextObjC[i].SetCount(damege,num1,Color.white,0,1f);
				}else if(syu==1){
					damageTextObjC[i].SetCount(damege,num1,damageTextColorSyu0,0,1f);
				}else{
					damageTextObjC[i].SetCount(damege,num2,Color.white,1,0.55f);
				}
				return ;
			}
		}

		
	}
	
	
	/// <summary>
	/// Expects a prefab under Resources at fileName+spriteName that carries a SpriteRenderer.
	/// </summary>
	Sprite GetSprite(string fileName ,string spriteName){
		GameObject obj=Resources.Load(fileName+spriteName) as GameObject;
		return obj.GetComponent<SpriteRenderer>().sprite;
	}
	
}
