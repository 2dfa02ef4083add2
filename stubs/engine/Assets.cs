// Stand-in for Unity's asset loading of the game's data tables: what the inspector hands to a
// field of a ScriptableObject table type (a class with a `param` list of rows), read from the
// CSV files shipped with the game's code (src/Data).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityStandIn
{
	public static class Assets
	{
		public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");

		/// <summary>A table from Data/&lt;type name&gt;.csv: a header of field names, then one row a line.</summary>
		public static T LoadTable<T>() where T : new()
		{
			var table = new T();
			FieldInfo rowsField = typeof(T).GetField("param");
			var rows = (IList)rowsField.GetValue(table);
			Type rowType = rowsField.FieldType.GetGenericArguments()[0];
			string[] lines = File.ReadAllLines(Path.Combine(DataFolder, typeof(T).Name + ".csv"));
			string[] header = lines[0].Split(',');
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Length == 0) continue;
				string[] cells = lines[i].Split(',');
				object row = Activator.CreateInstance(rowType);
				for (int c = 0; c < header.Length; c++)
				{
					FieldInfo f = rowType.GetField(header[c]);
					f.SetValue(row, Convert.ChangeType(cells[c], f.FieldType, CultureInfo.InvariantCulture));
				}
				rows.Add(row);
			}
			return table;
		}
	}
}
