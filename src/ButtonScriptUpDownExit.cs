/*
 * Forwards only pointer down and up to optional delegates with buttonId; no enter, exit or click
 * interface is implemented, and null delegates are skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptUpDownExit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public int buttonId;
    public delegate void downFunc(int t);
    public downFunc down;
    public delegate void upFunc(int t);
    public upFunc up;

	public void OnPointerDown(PointerEventData e){
		if (down != null) {
			down (buttonId);
		}
	}

	public void OnPointerUp(PointerEventData e){
		if (up != null) {
			up (buttonId);
		}
	}
}
