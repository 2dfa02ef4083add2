/*
 * Holds sprite arrays for skills, items and shop entries, plus per-shop scales.
 */
using UnityEngine;

public class SkillTounokakeraGraMan : MonoBehaviour {
	public Sprite[] skill;
	public Sprite[] item;
	public Sprite[] shop;
	public float[] shopScale;
}
