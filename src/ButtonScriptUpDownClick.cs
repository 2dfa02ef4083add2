/*
 * Press-only relay: pointer down, up and click are forwarded to optional delegates with buttonId,
 * and hover events are not handled. Null delegates are skipped, so a listener may subscribe to any
 * one of the three.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptUpDownClick : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

	public int buttonId;
	public delegate void downFunc(int t);
	public downFunc down;
	public delegate void upFunc(int t);
	public upFunc up;
	public delegate void clickFunc(int t);
	public clickFunc click;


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

	public void OnPointerClick(PointerEventData e){
		if (click != null) {
			click (buttonId);
		}
	}
}
