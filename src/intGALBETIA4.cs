/*
 * Holds a large number as num × 10^zeroKETA, with num kept to at most 15 integer digits while
 * zeroKETA counts the dropped trailing zeros. Each arithmetic method scales its operand to the
 * current exponent, updates num and then renormalises. Extra digits move into zeroKETA, and when
 * num has room, zeros are folded back. The trace helpers render floor(num) followed by zeroKETA
 * zeros.
 */
using UnityEngine;

public class intGALBETIA4 {

	private const int activeLimit = 15;
	private const int keisanLimit = 50;
	public double num=0;
	public int zeroKETA=0;

	/// <summary>
	/// Holds 10^0 through 10^299; exponents index it directly, so they must stay below 300.
	/// </summary>
	public static double[] pow10=setpow10();

	public static double[] setpow10(){

		double[] r=new double[300];
		r [0] = 1;
		for (int i = 1; i < 300; i++) {
			r [i] = r [i - 1] * 10;
		}
		return r;
	}



	public void set(double p){

		num =p;
		// 1.23e20 has 21 digits, so zeroKETA becomes 6 and num 1.23e14.
		int keta=(num!=0?(int)System.Math.Log10(num)+1:0);
		zeroKETA = 0;
		int activeKeta = keta - activeLimit;

		if (activeKeta>0) {
			zeroKETA = activeKeta;
			num=num/pow10[zeroKETA];

		}

	}


	public void plu(double p ){

		if (zeroKETA >= 300) {
			return;
		}

		p/=pow10[zeroKETA];


		num+=p;

		// A zero result resets the exponent, so later additions are not scaled down.
		if (num == 0) {
			zeroKETA = 0;
			return;
		}

		int keta=(num!=0?(int)System.Math.Log10(num)+1:0);

		// Fifteen digits stay as they are; only 16 or more shift, so 17 digits move 2 into
		// zeroKETA.
		if (keta >= activeLimit) {
			int activeKeta = keta - activeLimit;

			if (activeKeta > 0) {


				num=num/pow10[activeKeta];

				zeroKETA += activeKeta;

			}


		} else if(zeroKETA>0){


			// Folds zeros back: with num 5e13 (14 digits) and zeroKETA 3, actZeroKETA is 2 and miT
			// 1, giving num 5e14 and zeroKETA 2. If all digits fit in 15, every zero is folded
			// back and zeroKETA becomes 0.
			int haedZ=zeroKETA;


			int actZeroKETA=keta+haedZ- activeLimit;

			if (actZeroKETA >= 0) {


				int miT=haedZ-actZeroKETA;
				if (miT > 0) {
					num=num*pow10[miT];
					haedZ-=miT;
					zeroKETA=haedZ;
				}
			}else{
				num = num * pow10[haedZ] ;
				zeroKETA=0;

			}

		}




	}


	public void plu(intGALBETIA4 p ){

		double pnum=p.num;

		// Difference in zero counts; an operand more than keisanLimit powers smaller is ignored
		// entirely rather than scaled, and one more than keisanLimit powers larger replaces this
		// value.
		int sa = p.zeroKETA - zeroKETA;

		if (sa >= 0) {


			if (sa > keisanLimit) {
				num = p.num;
				zeroKETA = p.zeroKETA;
				return;
			} else {
				pnum *= pow10[sa];
			}
		} else {


			if (sa < -keisanLimit) {
				return;
			} else {
				pnum /= pow10[-sa];
			}

		}

		num+=pnum;

		if (num == 0) {
			zeroKETA = 0;
			return;
		}

		int keta=(num!=0?(int)System.Math.Log10(num)+1:0);

		if (keta >= activeLimit) {
			int activeKeta = keta - activeLimit;

			if (activeKeta > 0) {


				num=num/pow10[activeKeta];

				zeroKETA += activeKeta;

			}

		} else if(zeroKETA>0){


			int haedZ=zeroKETA;


			int actZeroKETA=keta+haedZ- activeLimit;

			if (actZeroKETA >= 0) {


				int miT=haedZ-actZeroKETA;
				if (miT > 0) {
					num=num*pow10[miT];
					haedZ-=miT;
					zeroKETA=haedZ;
				}
			}else{
				num = num * pow10[haedZ] ;
				zeroKETA=0;

			}
		}
	}



	public void minus(intGALBETIA4 p ){

		double pnum=p.num;

		int sa = p.zeroKETA - zeroKETA;

		// Unlike plu, an operand more than keisanLimit powers away in either direction leaves this
		// value unchanged.
		if (sa >= 0) {
			if (sa > keisanLimit) {
				return;
			} else {
				pnum *= pow10[sa];
			}
		} else {

			if (sa < -keisanLimit) {
				return;
			} else {
				pnum /= pow10[-sa];
			}

		}

		num-=pnum;

		if (num == 0) {
			zeroKETA = 0;
			return;
		}

		int keta=(num!=0?(int)System.Math.Log10(num)+1:0);

		if (keta >= activeLimit) {
			int activeKeta = keta - activeLimit;

			if (activeKeta > 0) {


				num=num/pow10[activeKeta];

				zeroKETA += activeKeta;

			}


		} else if(zeroKETA>0){


			int haedZ=zeroKETA;


			int actZeroKETA=keta+haedZ- activeLimit;

			if (actZeroKETA >= 0) {


				int miT=haedZ-actZeroKETA;
				if (miT > 0) {
					num=num*pow10[miT];
					haedZ-=miT;
					zeroKETA=haedZ;
				}
			}else{
				num = num * pow10[haedZ] ;
				zeroKETA=0;

			}
		}



	}



	public void kakeru(double m){

		// m scales num only; zeroKETA changes only through the renormalising below.
		num *= m;

		if (num == 0) {
			zeroKETA = 0;
			return;
		}

		int keta=(num!=0?(int)System.Math.Log10(num)+1:0);

		if (keta >= activeLimit) {
			int activeKeta = keta - activeLimit;

			if (activeKeta > 0) {

				num=num/pow10[activeKeta];
				zeroKETA += activeKeta;
			}


		} else if(zeroKETA>0){


			int haedZ=zeroKETA;


			int actZeroKETA=keta+haedZ- activeLimit;

			if (actZeroKETA >= 0) {


				int miT=haedZ-actZeroKETA;
				if (miT > 0) {
					num=num*pow10[miT];
					haedZ-=miT;
					zeroKETA=haedZ;
				}
			}else{
				num = num * pow10[haedZ] ;
				zeroKETA=0;

			}
		}
	}



	public void trace(double s){
		Debug.Log (System.Math.Floor (s));
	}
	public void trace(double ss,string s){
		Debug.Log (System.Math.Floor (ss) + s);
	}
	public void trace(string s){
		Debug.Log (s);
	}

	public void trace(){

		string r= System.Math.Floor (num)+"";
		for (int i = 0; i < zeroKETA; i++) {
			r += "0";
		}

		trace (num+" zero:"+zeroKETA+"| R:"+r);

	}
	public string gettrace(){

		string r= System.Math.Floor (num)+"";
		for (int i = 0; i < zeroKETA; i++) {
			r += "0";
		}

		return num+" zero:"+zeroKETA+"| R:"+r;

	}
		


	public void traceR(){

		string r= System.Math.Floor (num)+"";
		for (int i = 0; i < zeroKETA; i++) {
			r += "0";
		}
		trace (r);
	}
	public string gettraceR(){

		string r= System.Math.Floor (num)+"";
		for (int i = 0; i < zeroKETA; i++) {
			r += "0";
		}
		return r;
	}

}
