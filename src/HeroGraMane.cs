/*
 * Keeps a per-soldier-id cache of 11-sprite arrays. Slots 0 to 3 come from inspector arrays, and
 * the rest are loaded lazily from prefabs named after the Gra value of that id's param entry.
 * Start sizes the cache to the param count, then preloads ids from 4 up to lvMy.Length - 1, but
 * only when lvMy[0] is nonzero. Because the loop tests element 0 on every pass, it loads all of
 * those ids or none. Both getSoldier overloads fill and read the same cache.
 */
using UnityEngine;

public class HeroGraMane : MonoBehaviour {

	public ParameMane parameManeC;
	[HideInInspector] 
	private Sprite[][] soldier;
	public Sprite[] hero;
	public Sprite[] hero2;
	public Sprite[] hero3;

	public Sprite[] soldier0In;
	public Sprite[] soldier1In;
	public Sprite[] soldier2In;
	public Sprite[] soldier3In;

	private void Start () {
		int dataLimit = parameManeC.dataMy.param.Count;
		// The cache length equals the param count, so any id at or above it throws, and slots 0 to
		// 3 require at least four entries.
		soldier = new Sprite[dataLimit][];
		// A null input array leaves its slot null, so getSoldier builds that slot by name on first
		// request.
		if (soldier0In != null) {
			soldier[0] = soldier0In;	
		}
		if (soldier1In != null) {
			soldier[1] = soldier1In;	
		}
		if (soldier2In != null) {
			soldier[2] = soldier2In;	
		}
		if (soldier3In != null) {
			soldier[3] = soldier3In;	
		}

		//全部の能力を開放していない予定
		for (int i = 4; i < parameManeC.lvMy.Length; i++) {
			if (parameManeC.lvMy[ 0 ] != 0 ) {
				getSoldier (i);
			} else {
				break;
			}
		}


	}
		
	public Sprite[] getSoldier(int myid){
		
		if (soldier [myid] != null) {
			return soldier [myid];
		}
		int genNum = myid;
		soldier [genNum] = new Sprite[11];
		// If Gra is 7, the base is "$Actor7_". Frames 0 to 5 load "$Actor7_3", "_4", "_5", "_9",
		// "_10" and "_11", frames 6 to 8 load "$Actor7_1_3" to "_1_5", frame 9 loads
		// "$Actor7_2_9", and frame 10 loads "$Actor7_2_0".
		string basName = "$Actor" + parameManeC.dataMy.param [genNum].Gra;
		basName += "_";

		soldier [genNum][0] = GetSprite ("SpritesPacker/", basName + "" + 3);
		soldier [genNum][1] = GetSprite ("SpritesPacker/", basName + "" + 4);
		soldier [genNum][2] = GetSprite ("SpritesPacker/", basName + "" + 5);
		soldier [genNum][3] = GetSprite ("SpritesPacker/", basName + "" + 9);
		soldier [genNum][4] = GetSprite ("SpritesPacker/", basName + "" + 10);
		soldier [genNum][5] = GetSprite ("SpritesPacker/", basName + "" + 11);
		soldier [genNum][6] = GetSprite ("SpritesPacker/", basName + "1_" + 3);
		soldier [genNum][7] = GetSprite ("SpritesPacker/", basName + "1_" + 4);
		soldier [genNum][8] = GetSprite ("SpritesPacker/", basName + "1_" + 5);
		soldier [genNum][9] = GetSprite ("SpritesPacker/", basName + "2_" + 9);
		soldier [genNum][10] = GetSprite ("SpritesPacker/", basName + "2_" + 0);

		return soldier [myid];
	}
	/// <summary>
	/// Returns one frame, with num in the range 0 to 10. It builds the slot exactly as the array
	/// overload does.
	/// </summary>
	public Sprite getSoldier(int myid,int num){

		if (soldier [myid] != null) {
			return soldier [myid][num];
		}
		int genNum = myid;
		soldier [genNum] = new Sprite[11];
		string basName = "$Actor" + parameManeC.dataMy.param [genNum].Gra;
		basName += "_";

		soldier [genNum][0] = GetSprite ("SpritesPacker/", basName + "" + 3);
		soldier [genNum][1] = GetSprite ("SpritesPacker/", basName + "" + 4);
		soldier [genNum][2] = GetSprite ("SpritesPacker/", basName + "" + 5);
		soldier [genNum][3] = GetSprite ("SpritesPacker/", basName + "" + 9);
		soldier [genNum][4] = GetSprite ("SpritesPacker/", basName + "" + 10);
		soldier [genNum][5] = GetSprite ("SpritesPacker/", basName + "" + 11);
		soldier [genNum][6] = GetSprite ("SpritesPacker/", basName + "1_" + 3);
		soldier [genNum][7] = GetSprite ("SpritesPacker/", basName + "1_" + 4);
		soldier [genNum][8] = GetSprite ("SpritesPacker/", basName + "1_" + 5);
		soldier [genNum][9] = GetSprite ("SpritesPacker/", basName + "2_" + 9);
		soldier [genNum][10] = GetSprite ("SpritesPacker/", basName + "2_" + 0);

		return soldier [myid][num];
	}

	private Sprite GetSprite(string fileName,string spriteName)
	{
		// Loads a prefab from Resources under the given prefix and returns its SpriteRenderer's
		// sprite. A missing prefab makes obj null, and the next line then throws.
		var obj = Resources.Load (fileName + spriteName) as GameObject;
		return obj.GetComponent<SpriteRenderer>().sprite;
	}
}
