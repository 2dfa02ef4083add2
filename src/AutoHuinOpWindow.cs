using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The auto-seal options: how many floors below the best floor stay open, within skill 12's range.
/// The choice is kept in MyManager's bfo25 slot 6, which ParameMane reads, and applied at once.
/// </summary>
public class AutoHuinOpWindow : MonoBehaviour {

	public MainGame mainC;
	public WindowUIMana windowUIMana;
	public Text rangeText;
	public Text floorText;

	int floor;

	public void open(){
		gameObject.SetActive (true);
		int bfo25 = mainC.myMana.getBfo25 (6);
		floor = bfo25 == -1 ? (int)mainC.parameMane.getSkillParame (12).i1 : bfo25;
		setFloor (0);
	}

	//階数を増減（ボタンからは +1, -1, +10, -10）
	public void onClickHuinFloor(int sa){
		setFloor (sa);
	}

	void setFloor(int sa){
		SkillParame s = mainC.parameMane.getSkillParame (12);
		floor += sa;
		if (floor > (int)s.i2) {
			floor = (int)s.i2;
		}
		if (floor < (int)s.i1) {
			floor = (int)s.i1;
		}
		mainC.myMana.setSaveBfo25 (6, floor);
		mainC.enemyFloorMana.activeFloorMinAutoSet (floor);
		rangeText.text = L.g ("自動") + " : " + (int)s.i1 + " - " + (int)s.i2;
		floorText.text = floor + "";
	}

	public void close(){
		gameObject.SetActive (false);
		windowUIMana.autoHuinOptionClose ();
	}
}
