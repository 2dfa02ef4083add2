/*
 * Switches its own component off in Start and does nothing else.
 */
using UnityEngine;

public class Floor : MonoBehaviour {

	void Start () {


		enabled = false;
	}
}
