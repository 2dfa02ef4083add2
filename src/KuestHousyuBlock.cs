/*
 * Holds two texts, a main image and an icon array for one KuestHousyu block; no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class KuestHousyuBlock : MonoBehaviour {

	public Text Kai;
	public Text housyu;
	public Image mainImage;
	public Image[] ico;

}
