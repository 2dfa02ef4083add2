/*
 * Holds one skill entry's numbers and display text. setPrame fills the numeric fields and returns
 * the same object, so it can be chained after new.
 */
using UnityEngine;

public class SkillParame {
	public int contentID;
	public int lv;
	public int maxlv;
	public float i1;
	public float i2;
	public int zyoukeni1;
	public double coinNextCost;
	public int backColor;
	public string name,setumei,prmae,zyouken;
	public SkillParame(){}
	public SkillParame setPrame(int contentID,int lv,float i1,float i2 = -1,double coin = 0,int zyoukeni1 = 0,int maxlv = 0){
		this.contentID = contentID;
		this.lv = lv;
		this.i1 = i1;
		this.i2 = i2;
		this.zyoukeni1 = zyoukeni1;
		this.maxlv = maxlv;
		this.coinNextCost = coin;
		return this;
	}
}
