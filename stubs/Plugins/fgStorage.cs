// Stand-in for the fgStorage plugin: a key/value store kept in a file under
// Application.persistentDataPath; Set(..., true) writes the file, and a new load reads it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class fgStorage
{
	static fgStorage store;
	readonly Dictionary<string, string> values = new Dictionary<string, string>();
	readonly string file;

	public static fgStorage persistent
	{
		get
		{
			if (store == null || store.file != FilePath()) store = new fgStorage(FilePath());
			return store;
		}
	}

	// The host drops what is in memory, as a restart of the game would.
	internal static void Unload() { store = null; }

	static string FilePath() { return Path.Combine(Application.persistentDataPath, "fgStorage.txt"); }

	fgStorage(string file)
	{
		this.file = file;
		if (!File.Exists(file)) return;
		foreach (string line in File.ReadAllLines(file))
		{
			int tab = line.IndexOf('\t');
			if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
		}
	}

	void Write()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> kv in values)
			lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
		File.WriteAllLines(file, lines);
	}

	void Put(string key, string value, bool save)
	{
		values[key] = value;
		if (save) Write();
	}

	public void Set(string key, int value, bool save) { Put(key, value.ToString(CultureInfo.InvariantCulture), save); }
	public void Set(string key, float value, bool save) { Put(key, value.ToString("R", CultureInfo.InvariantCulture), save); }
	public void Set(string key, bool value, bool save) { Put(key, value ? "1" : "0", save); }
	public void Set(string key, string value, bool save) { Put(key, value, save); }

	string Raw(string key) { string v; return values.TryGetValue(key, out v) ? v : null; }

	public int GetInt(string key) { int v; return int.TryParse(Raw(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
	public float GetFloat(string key) { float v; return float.TryParse(Raw(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; }
	public bool GetBool(string key) { return Raw(key) == "1"; }
	public string GetString(string key) { return Raw(key); }
}
