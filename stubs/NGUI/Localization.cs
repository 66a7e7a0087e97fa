// Stand-in for NGUI's Localization: reads the game's own localisation file
// (src/Assets/Resources/Localization.txt, copied beside the program: KEY,English,…) and returns
// the text of the chosen language, or the key where it has none.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static string[] languages;
	static Dictionary<string, string[]> rows;
	static string current = "English";

	public static string language
	{
		get { return current; }
		set { current = value; }
	}

	public static string Get(string key)
	{
		if (rows == null) Load();
		string[] row;
		int column = Array.IndexOf(languages, current);
		if (column < 1) column = 1;
		if (!rows.TryGetValue(key, out row) || column >= row.Length || row[column] == "") return key;
		return row[column];
	}

	static void Load()
	{
		rows = new Dictionary<string, string[]>();
		languages = new string[] { "KEY", "English" };
		string path = Path.Combine(AppContext.BaseDirectory, "Localization.txt");
		if (!File.Exists(path)) return;
		bool header = true;
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.Trim() == "") continue;
			string[] cells = Split(line);
			if (header) { languages = cells; header = false; }
			else rows[cells[0]] = cells;
		}
	}

	// One CSV line: cells split on commas, a quoted cell may hold commas and doubled quotes.
	static string[] Split(string line)
	{
		List<string> cells = new List<string>();
		System.Text.StringBuilder cell = new System.Text.StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
				else if (c == '"') quoted = false;
				else cell.Append(c);
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { cells.Add(cell.ToString()); cell.Length = 0; }
			else cell.Append(c);
		}
		cells.Add(cell.ToString());
		return cells.ToArray();
	}
}
