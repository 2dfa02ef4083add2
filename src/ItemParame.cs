/*
 * Plain data record for one item entry: the full constructor fills the numeric fields and
 * paraAfter, while the short one sets only itemID.
 */
using UnityEngine;

public class ItemParame {

	public  int itemID;
	public  int lv;
	public  int limitLine;
	public  int sort;
	public  float i1;
	public  float limitI1;
	public  float i2;

	public string name ;
	public string setumei ;
	public string prmae ;
	public string paraAfter ;

	/// <summary>
	/// limitLine arrives as a float and is truncated to int, so 2.9 is stored as 2.
	/// </summary>
	public ItemParame(int itemID, int lv,float i1, float i2 ,float limitI1, float limitLine, string paraAfter, int sort){
		this.itemID = itemID;
		this.lv = lv;
		this.i1 = i1;
		this.i2 = i2;
		this.limitI1 = limitI1;
		this.limitLine = (int)limitLine;
		this.paraAfter = paraAfter;
		this.sort = sort;
	}

	public ItemParame(int itemID){
		this.itemID = itemID;
	}
}
