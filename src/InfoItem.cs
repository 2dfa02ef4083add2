/*
 * Holds the icon and level text of one entry cloned by InfoWindow.infoSetItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoItem : MonoBehaviour {

	public Image ico;
	public Text lv;

}
