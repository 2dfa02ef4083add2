using UnityEngine;

/// <summary>
/// Static hit test against whichever instance is currently enabled; only one area is tracked at a
/// time.
/// </summary>
public class UIMouseOverHantei : MonoBehaviour {


	public RectTransform rt;

	public static RectTransform strt;
	public static UIMouseOverHantei instant;

	void Start() {
	
	}

	// Update is called once per frame
	void Update () {
	
	}


	void OnEnable() {
		instant = this;
		strt = rt;
	}
	/// <summary>
	/// Only the current area clears instant. strt keeps its last value here, but IsMouseOver checks
	/// instant first so a disabled area never reports a hit.
	/// </summary>
	void OnDisable() {
		if(instant == this)instant = null;
	}

	public static bool IsMouseOver(Vector3 mPos){
		if(instant==null)return false;

		// The test assumes the rect's pivot is at its bottom-left corner, since only positive
		// offsets up to the scaled size count as inside.
		mPos -= strt.position;

		Vector3 sizeDelta = strt.sizeDelta;
		sizeDelta.x *= strt.lossyScale.x;
		sizeDelta.y *= strt.lossyScale.y;
		sizeDelta.z *= strt.lossyScale.z;

		if(0 <= mPos.x&&
			0 <= mPos.y&&
			mPos.x <=  sizeDelta.x &&
			mPos.y <=  sizeDelta.y){
			return true;
		}
		return false;
	}


}
