/*
 * Holds three inspector-assigned UI images and has no behaviour of its own.
 */
using UnityEngine;

public class TakarabakoBounsButton : MonoBehaviour {

	public UnityEngine.UI.Image back;
	public UnityEngine.UI.Image ico;
	public UnityEngine.UI.Image bikkuri;
}
