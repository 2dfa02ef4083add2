/*
 * Holds the window's description, floor and time texts plus arrays of icons and count texts; no
 * logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class KuestWindow : MonoBehaviour {

	public Text setumei;
	public Text numFloorText;
	public Text numTimeText;
	public Image[] getIco;
	public Text[] getNum;

}
