// Stands in for NGUI 3's Localization: the English table Resources/Localization.csv (KEY,English).
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization {
	/// <summary>
	/// Changing language has no effect here, unlike NGUI, where it switches the table that Get
	/// reads.
	/// </summary>
	public static string language = "English";
	static Dictionary<string, string> table;

	public static string Get(string key) {
		if (table == null) {
			table = new Dictionary<string, string>();
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv");
			if (File.Exists(path))
				foreach (string line in File.ReadLines(path)) {
					int i = line.IndexOf(',');
					if (i < 0) continue;
					string v = line.Substring(i + 1);
					if (v.Length > 1 && v[0] == '"') v = v.Substring(1, v.Length - 2).Replace("\"\"", "\"");
					table[line.Substring(0, i)] = v;
				}
		}
		string s;
		return table.TryGetValue(key, out s) ? s : key;
	}
}
