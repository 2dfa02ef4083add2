/*
 * A Button whose raycast filter rejects every point, so it never receives pointer hits.
 */
using UnityEngine;
using UnityEngine.UI;




public class NoTouchHantei : Button,ICanvasRaycastFilter {


	//誰がつかっても、このボタンではレイキャストが反応しない
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{

		return false;
    }






}
