using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Items, one row per item id 0-46 (Data/DataItem.csv); max 0 means no level cap.
/// </summary>
public class DataItem : ScriptableObject {

	public List<Param> param = new List<Param> ();

	[System.Serializable]
	public class Param {
		public int max;
		public float droprank;
		public float droprank2;
		public float plusPara;
		public float plusPara2;
		public float plusLimitPara;
		public float plusLimitLine;
		public string prameAfterStr;
		public int sort;
	}
}
