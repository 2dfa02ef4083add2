using UnityEngine;

/// <summary>
/// The big number of intGALBETIA4 (num times ten to the power zeroKETA), with its value as a
/// double.
/// </summary>
public class intGALBETIA2 : intGALBETIA4 {

	public double getD(){
		return num * System.Math.Pow (10, zeroKETA);
	}
}
