/*
 * Holds inspector-assigned references to the buttons, images and texts that make up one soldier
 * list row. It has no behaviour, so anything that fills in or wires up the row works through these
 * public fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierListContent : MonoBehaviour {


	/// <summary>
	/// Companion that recolours this row for its on and off states and turns its button and
	/// haniScrIm on or off.
	/// </summary>
	public SoldierListContent_OnOff     SLCOnOff;
	public ButtonScriptUpDownClick      buttonCLVUP;
	public ButtonScriptUpDownClick      buttonCLVUP10;
	public ButtonScriptUpDownClick      buttonCLVUP100;
	public ButtonScriptUpDownClick      buttonCOnOff;
	public Button       buttonLVUP;
	public Button       buttonLVUP10;
	public Button       buttonLVUP100;
	public Button       buttonOnOff;
	public Image 	    contentIm;
	public Image 	    nameBack;
	public Image 	    contentListGauge;
	public Image 	    imageIcon;
	public Image 	    bikkuriIcon;
	public Text 	    textLVUP10;
	public Text 	    textLVUP100;
	public Text 	    textName;
	public Text 	    textLV;
	public Text 	    textHP;
	public Text 	    textATK;
	public Text 	    textSPEED;
	public Text 	    textAddTime;
	public Text 	    textCost;
	public Text 	    textLvUpTitle;
	public Text 	    textPHP;
	public Text 	    textPATK;
	public Text 	    textPSPEED;
	public Text 	    textPAddTime;

}
