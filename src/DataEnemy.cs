using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monsters (Data/DataEnemy.csv, at least 14 rows): a and b are the counts of their normal and
/// chest pictures, Mode is "b", "rb" or "big", Every and Kotei are floors (-1 for none).
/// </summary>
public class DataEnemy : ScriptableObject {

	public List<Param> param = new List<Param> ();

	[System.Serializable]
	public class Param {
		public int ID;
		public int a;
		public int b;
		public string Mode;
		public int Every1;
		public int Every2;
		public int Kotei1;
		public int Kotei2;
	}
}
