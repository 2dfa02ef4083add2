/*
 * Holds four inspector-assigned sprite renderers and has no behaviour of its own.
 */
using UnityEngine;

public class FloorNum : MonoBehaviour {

	public SpriteRenderer a1;
	public SpriteRenderer a2;
	public SpriteRenderer a3;
	public SpriteRenderer a4;
}
