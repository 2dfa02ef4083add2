/*
 * Holds inspector-assigned references for a soldier detail panel. It has the same level-up
 * buttons, icons and stat texts as a list row, but with buttonCSyousai and buttonSyousai in place
 * of the on/off pair, and it has no row background images or on/off companion. It has no logic of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SyousaiSoldier : MonoBehaviour {

	public ButtonScriptUpDownClick      buttonCLVUP;
	public ButtonScriptUpDownClick      buttonCLVUP10;
	public ButtonScriptUpDownClick      buttonCLVUP100;
	public ButtonScriptUpDownClick      buttonCSyousai;
	public Button 	    buttonLVUP;
	public Button 	    buttonLVUP10;
	public Button 	    buttonLVUP100;
	public Button 	    buttonSyousai;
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
