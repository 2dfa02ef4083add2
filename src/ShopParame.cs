/*
 * Plain data record for one shop entry, with no behaviour.
 */
using UnityEngine;

public class ShopParame {
	public string name;
	public string setumei;

	public  int contentID;
	public  double i1;
	public  int daiyaCost;
	public string strCost;
}
