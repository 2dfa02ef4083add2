/*
 * Builds a table at Start that maps each five-floor band to one row of dataEnemy.param, and
 * getSprite returns that monster's sprites. Treasure-chest (B) sprites and the chest sprite are
 * loaded at Start. Normal (A) sprites are loaded on first request through setSprite. The last
 * floor of each band uses B sprites for modes 0 and 1.
 */
using UnityEngine;

//敵の図面データ全般を持っている
//hennsuでunity画面からdataEnemyをいじれる
public class EnemyGraMane : MonoBehaviour {

	public DataEnemy dataEnemy;
	Sprite takarabako;

	/// <summary>
	/// Index is the position in dataEnemy.param; the value is that row's ID, which is used to build
	/// sprite names.
	/// </summary>
	int[] monIDFromListID;			//idからそのモンスターの本格的な番号を返す

	/// <summary>
	/// One slot per five floors, so 400 slots cover floor values 0 to 1999; each slot holds a
	/// dataEnemy.param index.
	/// </summary>
	int[] monListIDFromFloor;		//mf[idx]   何階目ならどのモンスターのリストからランダムしたものにすると良いか　int fromで始まるのはここで100階分のデータを作り配列を節約することに使った数値であるので注意 intで始まらない場合はそのままidを返す

//enemyGraData[モンスターの番号][which]で取得する
//ちなみにenemygradataAは通常画像、Bは宝箱画像になる nullだったら取得するようにするので注意する
	int[] modeFromFloor;			//0,b 1,rb 2,可変


	/// <summary>
	/// Per monster, the A sprite slots start null and are filled by setSprite.
	/// </summary>
	Sprite[][] enemyGraDataA;	//敵を入れた時の画像
	Sprite[][] enemyGraDataB;	//宝箱画像



	void Start () {

		int floorNum = 400;

		monListIDFromFloor = new int[floorNum];
		modeFromFloor = new int[floorNum];

		int monsLength = dataEnemy.param.Count;

		enemyGraDataA = new Sprite[monsLength][];
		enemyGraDataB = new Sprite[monsLength][];

		monIDFromListID = new int[monsLength];


		//ここで敵の画像を配列に設定、探索も行う
		//主に100階で変わる敵達の設定を行っている　ちなみに100階は必ず固定で　そのB画像が出現する

		for(int fi = 0; fi < 100; fi ++){
			monListIDFromFloor[fi] = 13;		//初期化
		}

		//まずはidを取得
		for (int monsPlus = 0; monsPlus < monsLength; monsPlus ++) {

			int id = dataEnemy.param[monsPlus].ID;
			monIDFromListID[monsPlus] = id;
			int imgNumA = dataEnemy.param[monsPlus].a;

			int imgNumB = dataEnemy.param[monsPlus].b;

			string modeS = dataEnemy.param[monsPlus].Mode;		//N/b/rb/big

			// Indexed by param position, not by floor; any other Mode string, such as N, keeps the
			// default 0.
			if(modeS == "b"){
				modeFromFloor[monsPlus] = 0;
			}else if(modeS == "rb"){
				modeFromFloor[monsPlus] = 1;
			}else if(modeS == "big"){
				modeFromFloor[monsPlus] = 2;
			}

			enemyGraDataA[monsPlus] = new Sprite[imgNumA];
			enemyGraDataB[monsPlus] = new Sprite[imgNumB];

			for(int fi = 0; fi < imgNumB; fi ++){
				// Names follow m<ID>_b<n>, with n counted from 1.
				string monsE = "m"+id+"_b"+(fi + 1);
				enemyGraDataB[monsPlus][fi] = GetSprite("SpritesPacker/", monsE);
			}

			int[] everyFloors = new int[2];
			everyFloors[0] = dataEnemy.param[monsPlus].Every1;
			everyFloors[1] = dataEnemy.param[monsPlus].Every2;
			for(int fo = 0; fo < 2; fo++){
				int every = everyFloors[fo];
				if(every == -1){
					break;
				}
				// Converts a floor number to a band slot: Every1 = 15 gives 15/5 - 1 = 2, so slots
				// 2, 22, 42 and 62 get this monster. A -1 in Every1 also skips Every2.
				every /= 5;
				every --;
				for(int fi = every; fi < 80; fi += 20){
					monListIDFromFloor[fi] = monsPlus;
				}
			}

		}

		//固定を適用させる
		for (int monsPlus = 0; monsPlus < monsLength; monsPlus ++) {

			// Fixed floors are applied after the repeating ones, so they overwrite them; Kotei2 is
			// read only when Kotei1 is not -1.
			int kotei = dataEnemy.param[monsPlus].Kotei1;
			if(kotei == -1){
				continue;
			}

			kotei /= 5;
			kotei --;
			monListIDFromFloor[kotei] = monsPlus;

			kotei = dataEnemy.param[monsPlus].Kotei2;
			if(kotei == -1){
				continue;
			}
			kotei /= 5;
			kotei --;
			monListIDFromFloor[kotei] = monsPlus;

		}

		// Slots 80 onward repeat slots 60 to 79: slot 85 copies slot 65 and slot 123 copies slot
		// 63.
		for(int fi = 80; fi < floorNum; fi ++){
			monListIDFromFloor[fi] = monListIDFromFloor[60 + fi % 20];
		}

		takarabako = GetSprite("SpritesPacker/", "mon_takarabako");

	}


	public void setSprite(int mlID, int r){			//敵の画像を設定する enemyGradataAの該当するところに入れる

		int mon = monIDFromListID[mlID];
		string monsE = "m" + mon + "_a" + (r + 1);

		enemyGraDataA[mlID][r] = GetSprite("SpritesPacker/", monsE);
	}

	//floorから敵の絵を返す
	public Sprite getSprite(int floor, int eneNum){		//floorはmyFloorからのステータスを貰う
		
		// Floor values 4, 9, 14 and so on, the last of each band, take this branch; floors 14 and
		// 12 both map to slot 2.
		if((floor + 1) % 5 == 0){
			
			floor /= 5;
			int monsI = monListIDFromFloor[floor];
			if(modeFromFloor[monsI] == 0){
				int a = enemyGraDataB[monsI].Length - 1;
				// eneNum counts back from the last B sprite, so eneNum 0 returns the last one.
				return enemyGraDataB[monsI][a - eneNum];
			}else if(modeFromFloor[monsI] == 1){
				int a = Random.Range(0,enemyGraDataB[monsI].Length);
				return enemyGraDataB[monsI][a];
			}else{
				// Random.Range with ints excludes the upper bound, so every A index can be picked.
				int a = Random.Range(0,enemyGraDataA[monsI].Length);
				if(enemyGraDataA[monsI][a] == null){
					setSprite(monsI,a);
				}
				return enemyGraDataA[monsI][a];
			}
		}
		floor /= 5;
		int mon = monListIDFromFloor[floor];

		int ran = Random.Range(0,enemyGraDataA[mon].Length);
		if(enemyGraDataA[mon][ran] == null){
			setSprite(mon, ran);
		}
		return enemyGraDataA[mon][ran];

	}

	public Sprite getTakarabakoSprite(){
		return takarabako;
	}


	/// <summary>
	/// Loads a prefab from a Resources path and returns the sprite of its SpriteRenderer.
	/// </summary>
	private Sprite GetSprite(string fileName, string spriteName){
		GameObject a = Resources.Load(fileName+spriteName) as GameObject;
		return a.GetComponent<SpriteRenderer>().sprite;
	}


}
