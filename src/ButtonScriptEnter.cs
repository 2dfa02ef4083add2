/*
 * Hover-only relay: pointer enter and exit are forwarded to optional delegates with buttonId, and
 * a null delegate is skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public int buttonId;
	public delegate void enterFunc(int t);
	public enterFunc enter;
	public delegate void exitFunc(int t);
	public exitFunc exit;
	
	public void OnPointerEnter(PointerEventData e){
		if (enter != null) {
			enter (buttonId);
		}
	}

	public void OnPointerExit(PointerEventData e){
		if (exit != null) {
			exit (buttonId);
		}
	}
}
