/*
 * Fills Text components with localized strings once at Start, then disables itself; mode chooses
 * L.g, L.g_my or L.g_item for the single text.
 */
using UnityEngine;
using UnityEngine.UI;


public class FirstL : MonoBehaviour {

	public Text text;
	public string l = "";
	//0が normal
	//1がmy
	//2がitemInfo

	public int mode;
	public Text[] texts;
	public string[] ls;


	void Start () {
		if(ls != null){
			for (int i = 0, len1 = texts.Length; i < len1; i++) {
				texts[i].text = L.g(ls[i]);	
			}
		}
		if (l != "") {
			if(mode == 0){
				text.text = L.g (l);
			}else if(mode == 1){
				text.text = L.g_my (l);
			}else{
				text.text = L.g_item (l);
			}
		}

		enabled = false;
	}

}
