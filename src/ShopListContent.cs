/*
 * Holds inspector references for one shop row; ListShopContentMane.setContentList copies them into
 * its per-slot arrays and wires both ButtonScriptUpDownClick handlers to its click events.
 */
using UnityEngine;
using UnityEngine.UI;
using Tween;

public class ShopListContent : MonoBehaviour
{
	public ButtonScriptUpDownClick buttonCLVUP;   //lvupボタン下のボタンスクリプト
	public ButtonScriptUpDownClick buttonCKounyu2;
	public Button buttonLVUP;//レベルアップ用ボタン
	public Button buttonKounyu2;
	public Image buttonIcon;

	public Image imageIcon;

	public Text textName;
	public Text textSetumei;
	public Text textCost;
	public Text textKounyu2Cost;

	public Text textLvUpTitle;
	public Text textKounyu2Title;
	public RectTransform imageIconRT;

	public GameObject buttonKounyuu2Obj;
}
