/*
 * A one-button notice: setStart fills its three texts, sets the height (default 320) and shows it;
 * close hides it, and no callback is run.
 */
using UnityEngine;
using UnityEngine.UI;


public class YesWindow : MonoBehaviour {

	public Text   titleText;
	public Text   setumeiText;
	public Text   yesText;

	public RectTransform 	rectTF;

	public void setStart(string titleStr, string setimeiStr, string yesStr, float sizeH = 320) {
		titleText.text = titleStr;
		setumeiText.text = setimeiStr;
		yesText.text = yesStr;

		Vector3 sizeDelta = rectTF.sizeDelta;
		sizeDelta.y = sizeH;
		rectTF.sizeDelta = sizeDelta;

		gameObject.SetActive (true);
	}


	public void close() {
		gameObject.SetActive (false);
	}


}
