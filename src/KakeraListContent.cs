/*
 * Holds the icon, its RectTransform, and the name and description texts of one kakera list row.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakeraListContent : MonoBehaviour {

    public Image imageIcon;
    public Text textName;
    public Text textSetumei;
    public RectTransform imageIconRT;

}
