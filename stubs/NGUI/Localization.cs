// Stand-in for NGUI's Localization (NGUI plug-in, not available here): reads the game's table
// Resources/Localization.csv (first line "KEY,<language>,<language>...", one row a key) beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
	private static string[] languages;
	private static Dictionary<string, string[]> table;
	private static string mLanguage;

	/// <summary>The language texts are given in; the table's first language until one is set.</summary>
	public static string language
	{
		get { Load(); return mLanguage ?? languages[0]; }
		set { mLanguage = value; }
	}

	/// <summary>The key's text in the current language (the first language when that one is not in the table); a missing key gives the key.</summary>
	public static string Get(string key)
	{
		Load();
		string[] row;
		if (!table.TryGetValue(key, out row)) return key;
		int col = Math.Max(Array.IndexOf(languages, mLanguage), 0);
		return col < row.Length ? row[col] : key;
	}

	private static void Load()
	{
		if (table != null) return;
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv"));
		string[] header = Split(lines[0]);
		languages = header[1..];
		table = new Dictionary<string, string[]>();
		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Length == 0) continue;
			string[] fields = Split(lines[i]);
			table[fields[0]] = fields[1..];
		}
	}

	/// <summary>One CSV line: fields split by commas; a field in quotes may hold commas, and "" in it is a quote.</summary>
	private static string[] Split(string line)
	{
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
			else field.Append(c);
		}
		fields.Add(field.ToString());
		return fields.ToArray();
	}
}
