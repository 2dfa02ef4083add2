/*
 * Receives Unity EventSystem pointer events on its object and forwards enter, exit, down, up and
 * click to matching delegates, each called with buttonId; every event is also written to the log.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TestButtonScript : MonoBehaviour, IPointerClickHandler, IPointerDownHandler,IPointerEnterHandler,IPointerExitHandler,IPointerUpHandler  {

	/// <summary>
	/// Lets one handler serve several buttons and tell them apart.
	/// </summary>
	public int 			buttonId;


	/// <summary>
	/// Each delegate is a plain field: assigning replaces the old handler, and an unset one is
	/// skipped by the null checks below.
	/// </summary>
	public delegate void exitFunc(int t);
	public exitFunc 	exit;
	public delegate void enterFunc(int t);
	public enterFunc 	enter;
	public delegate void downFunc(int t);
	public downFunc 	down;
	public delegate void upFunc(int t);
	public upFunc 		up;
	public delegate void clickFunc(int t);
	public clickFunc 	click;


	public void OnPointerEnter (PointerEventData e) {
		Debug.Log("PointerEnter:"+e);
		if(enter!=null)enter(buttonId);
	}
	public void OnPointerDown (PointerEventData e) {
		Debug.Log("PointerDown:"+e);
		if(down!=null)down(buttonId);
	}
	public void OnPointerUp (PointerEventData e) {
		Debug.Log("PointerUp:"+e);
		if(up!=null)up(buttonId);
	}
	public void OnPointerClick (PointerEventData e) {
		Debug.Log("PointerClick:"+e);
		if(click!=null)click(buttonId);
	}
	public void OnPointerExit (PointerEventData e) {
		Debug.Log("PointerExit:"+e);
		if(exit!=null)exit(buttonId);
	}




}
