/*
 * Holds the Inspector-assigned references for one hero list row: the hero, skill and option
 * sections, three level-up buttons both as Button components and as ButtonScriptUpDownClick
 * relays, and the images and texts for level, stats, cost, name, description and values. It has no
 * behaviour; other code fills and reads these fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroListContent : MonoBehaviour {

    public GameObject hero;
    public GameObject skill;
    public GameObject option;

    public ButtonScriptUpDownClick buttonCLVUP;
    public ButtonScriptUpDownClick buttonCLVUP10;
    public ButtonScriptUpDownClick buttonCLVUP100;

    public Image contentImage;

	public Image buttonLVUPImage;
	public Image kasenImage;

	public Button buttonLVUP;
	public Button buttonLVUP10;
	public Button buttonLVUP100;
	public Image imageLVUP;
	public Text textLVUP10;
	public Text textLVUP100;

	public Image imageBack;
	public Image imageIcon;
    public Image bikkuriIcon;

	public Text textLV;
	public Text textHP;
	public Text textATK;
	public Text textSPEED;
	public Text textCost;

	public Text textLvUpTitle;
	public Text textName;
	public Text textSetumei;
	public Text textZyouken;

	public Text textGenzai;
	public Text textAtai;
    public Text textPHP;
    public Text textPATK;
    public Text textPSPEED;
}
