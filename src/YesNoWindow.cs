/*
 * A two-button dialog: setStart fills the texts, stores the yes and no callbacks, sets the height
 * and shows the window. Either button runs its callback, hides the window and, if wallBackOn was
 * passed as true, tells windowUIMana it closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class YesNoWindow : MonoBehaviour {

	public WindowUIMana windowUIMana;

	private bool wallBackOn;

	public RectTransform 	rectTF;
	public Text   titleText;
	public Text   setumeiText;
	public Text   noText;
	public Text   yesText;
	public delegate void yesFunc();
	public yesFunc 	yes;
	public delegate void noFunc();
	public noFunc 	no;

	public void setStart(string titleStr, string setimeiStr, string yesStr, string noStr, yesFunc yes, noFunc no = null
		,float sizeH = 331,bool wallBackOn = false) {

		titleText.text = titleStr;
		setumeiText.text = setimeiStr;
		yesText.text = yesStr;
		noText.text = noStr;
		this.yes = yes;
		this.no = no;

		Vector3 sizeDelta = rectTF.sizeDelta;
		sizeDelta.y = sizeH;
		rectTF.sizeDelta = sizeDelta;

		this.wallBackOn = wallBackOn;
		gameObject.SetActive (true);
	}


	public void onYesFunc() {
		// Hiding comes after the callback, so if yes or no reopens this window, the window is
		// hidden again straight away.
		if(yes!=null)yes();
		gameObject.SetActive (false);
		if(wallBackOn)windowUIMana.yesNoWindowClose_wallBackOn();
	}
	public void onNoFunc() {
		if(no!=null)no();
		gameObject.SetActive (false);
		if(wallBackOn)windowUIMana.yesNoWindowClose_wallBackOn();
	}

}
