using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Texts by key in the player's language, and big numbers written with units. The keys are the
/// Japanese source texts; the table (Data/texts.tsv: key, ja, en) gives Japanese for country 0 and
/// English for every other country.
/// </summary>
public static class L {

	/// <summary>The debug text the scene hands in.</summary>
	public static Text sde;

	public static string tableFile = System.IO.Path.Combine (System.AppContext.BaseDirectory, "Data", "texts.tsv");

	static Dictionary<string, string[]> table;

	// Units of the number font: 万/億/兆/京 or K/M/B/T, then e1 to e26.
	static readonly string[] taniJ = { "万", "億", "兆", "京" };
	static readonly string[] taniE = { "K", "M", "B", "T" };
	const int taniMax = 30;

	/// <summary>
	/// -1 until the table is loaded; then the index into {"ja","en","zh-CN","zh-TW","ko","sp","id"}
	/// for the system language, English for any other.
	/// </summary>
	public static int getContry(){
		if (table == null && !load ()) {
			return -1;
		}
		switch (Application.systemLanguage) {
		case SystemLanguage.Japanese: return 0;
		case SystemLanguage.Chinese:
		case SystemLanguage.ChineseSimplified: return 2;
		case SystemLanguage.ChineseTraditional: return 3;
		case SystemLanguage.Korean: return 4;
		case SystemLanguage.Spanish: return 5;
		case SystemLanguage.Indonesian: return 6;
		default: return 1;
		}
	}

	static bool load(){
		if (!System.IO.File.Exists (tableFile)) {
			return false;
		}
		var t = new Dictionary<string, string[]> ();
		foreach (string line in System.IO.File.ReadAllLines (tableFile)) {
			string[] c = line.Replace ("\\n", "\n").Split ('\t');
			if (c.Length >= 3) {
				t [c [0]] = new string[]{ c [1], c [2] };
			}
		}
		table = t;
		return true;
	}

	/// <summary>The text for the key in the player's language; an unknown key is returned as it is.</summary>
	public static string g(string key){
		string[] r;
		if (getContry () == -1 || !table.TryGetValue (key, out r)) {
			return key;
		}
		return getContry () == 0 ? r [0] : r [1];
	}

	public static string g_my(string key){
		return g (key);
	}

	public static string g_item(string key){
		return g (key);
	}

	/// <summary>
	/// Unit index of a whole number: 0 below the first unit, else 1 to 30, each unit 10^4 (Japanese)
	/// or 10^3 (other countries) times the one before.
	/// </summary>
	static int tani(double n, out double head){
		int step = getContry () == 0 ? 4 : 3;
		int u = n < System.Math.Pow (10, step) ? 0 : (int)(System.Math.Log10 (n) / step);
		if (u > taniMax) {
			u = taniMax;
		}
		head = System.Math.Floor (n / System.Math.Pow (10, step * u));
		if (head < 1 && u > 0) {
			u--;
			head = System.Math.Floor (n / System.Math.Pow (10, step * u));
		}
		return u;
	}

	/// <summary>The whole part of the number, with at most 4 (Japanese) or 3 digits before its unit.</summary>
	public static string Tani(double n){
		string sign = n < 0 ? "-" : "";
		double head;
		int u = tani (System.Math.Floor (System.Math.Abs (n)), out head);
		string unit = u == 0 ? "" : u <= 4 ? (getContry () == 0 ? taniJ : taniE) [u - 1] : "e" + (u - 4);
		return sign + head.ToString ("0") + unit;
	}

	public static string Tani(intGALBETIA2 n){
		return Tani (n.getD ());
	}

	/// <summary>
	/// The same number as indices into the 40-sprite number font (0-9 digits, 10-13 units, 14-39
	/// e1 to e26), rightmost symbol first, at most 10.
	/// </summary>
	public static int[] TaniA(double n){
		double head;
		int u = tani (System.Math.Floor (System.Math.Abs (n)), out head);
		var r = new List<int> ();
		if (u > 0) {
			r.Add (9 + u);
		}
		string digits = head.ToString ("0");
		for (int i = digits.Length - 1; i >= 0 && r.Count < 10; i--) {
			r.Add (digits [i] - '0');
		}
		return r.ToArray ();
	}
}
