/*
 * Forwards the five EventSystem pointer callbacks (enter, exit, down, up, click) to optional
 * delegates, each called with this component's buttonId so one listener method can serve many
 * buttons. A delegate left null makes its event a no-op.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScript : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler {

	/// <summary>
	/// The only argument every delegate receives; distinct values let a shared listener tell
	/// buttons apart.
	/// </summary>
	public int buttonId;
	public delegate void enterFunc(int t);
	public enterFunc enter;
	public delegate void exitFunc(int t);
	public exitFunc exit;
	public delegate void downFunc(int t);
	public downFunc down;
	public delegate void upFunc(int t);
	public upFunc up;
	public delegate void clickFunc(int t);
	public clickFunc click;


	public void OnPointerEnter(PointerEventData e){
		if (enter != null) {
			enter (buttonId);
		}
	}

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

	public void OnPointerExit(PointerEventData e){
		if (exit != null) {
			exit (buttonId);
		}
	}

}
