/*
 * Plain per-level stat record that MyManager reads for spawn timing and unit stats.
 */
using UnityEngine;

public class dataMyPrame{
	public int id;
	public int graID;
	public string name;
	public int lv;
	public double hp;
	public double atk;
	public float speed;
	public float addTime;
	public double coinNextCost;
}
