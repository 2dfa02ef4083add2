using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Floors, one row per floor from floor 1 (Data/DataFloor.csv, at least 1300 rows); EnemyTimes is
/// the floor's enemy count, 1 to 5.
/// </summary>
public class DataFloor : ScriptableObject {

	public List<Param> param = new List<Param> ();

	[System.Serializable]
	public class Param {
		public int EnemyTimes;
		public double BaseHP;
		public double BaseATK;
		public double BaseCoin;
		public double BaseHpSc;
		public double BaseAtkSc;
	}
}
