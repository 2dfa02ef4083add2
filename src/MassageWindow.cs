/*
 * Shows a message with a yes button and keeps an optional callback for it.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using System; using System.Reflection; using System.ComponentModel; using System.Linq; using System.Text; using UnityEngine.UI;

public class MassageWindow : MonoBehaviour {

	public Text setumeiText;
	public Text yesText;

	public delegate void yesFunc();
	public yesFunc yes = null;

	public void setStart(string setimeiStr, string yesStr, yesFunc yes = null)
	{
		setumeiText.text = setimeiStr;
		yesText.text = yesStr;
		this.yes = yes;

		gameObject.SetActive (true);
	}
	/// <summary>
	/// With a callback, runs it, leaves the window open and returns false; otherwise hides it and
	/// returns true.
	/// </summary>
	public bool onYesFunc()
	{
		if (yes != null) {
			yes ();
			return false;
		}
		gameObject.SetActive (false);
		return true;
	}
}
