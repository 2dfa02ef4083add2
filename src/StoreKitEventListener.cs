/*
 * setLeft stores a float; trace prepends each message to a Text so the newest shows on top.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreKitEventListener : MonoBehaviour {

	float setLeftNum = 0;
	public Text text;
    public StoreIOSFunc storeIOSFunc;
    
	public void setLeft( float t ){
		setLeftNum = t;
	}

	public void trace( string str ){
        text.text = str + "\n" + text.text;
	}
}
