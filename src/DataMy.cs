using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Soldier types, one row each (Data/DataMy.csv); ID is the row index, Name a key of L's table,
/// Gra the number of its "$Actor" sprites.
/// </summary>
public class DataMy : ScriptableObject {

	public List<Param> param = new List<Param> ();

	[System.Serializable]
	public class Param {
		public int ID;
		public string Name;
		public int Gra;
		public double Hp;
		public double Atk;
		public double CoinP1;
		public double CoinP2;
		public float Speed;
		public float AddTime;
	}
}
