using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

[Serializable]
public class SaveHelper {

	private static string SAVE_FILE_NAME = "sgm.dat";
	private static string SAVE_PASSWORD = "bt3rAcerSgm";

	private static Dictionary<string, string> values;
	private static string loadedFrom;

	private static string getSavePath() {
		return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
	}

	private static Aes getCipher() {
		Aes aes = Aes.Create();
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(SAVE_PASSWORD));
		aes.Key = hash;
		aes.IV = MD5.HashData(hash);
		return aes;
	}

	// The saved values are read from the file on first use
	private static Dictionary<string, string> getValues() {
		string path = getSavePath();
		if (values == null || loadedFrom != path) {
			values = new Dictionary<string, string>();
			loadedFrom = path;
			if (File.Exists(path)) {
				using (Aes aes = getCipher()) {
					string text = Encoding.UTF8.GetString(aes.DecryptCbc(File.ReadAllBytes(path), aes.IV));
					foreach (string line in text.Split('\n')) {
						int sep = line.IndexOf('\t');
						if (sep > 0) {
							values[line.Substring(0, sep)] = line.Substring(sep + 1);
						}
					}
				}
			}
		}
		return values;
	}

	// Every saved value is written at once, as a game's preferences outlive a restart
	public static void WriteToDisc() {
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in getValues()) {
			text.Append(pair.Key).Append('\t').Append(pair.Value).Append('\n');
		}
		using (Aes aes = getCipher()) {
			File.WriteAllBytes(getSavePath(), aes.EncryptCbc(Encoding.UTF8.GetBytes(text.ToString()), aes.IV));
		}
	}

	public static void SaveInt(string key, int value) {
		getValues()[key] = value.ToString(CultureInfo.InvariantCulture);
		WriteToDisc();
	}

	public static void SaveBool(string key, bool value) {
		getValues()[key] = value ? "1" : "0";
		WriteToDisc();
	}

	public static void SaveFloat(string key, float value) {
		getValues()[key] = value.ToString("R", CultureInfo.InvariantCulture);
		WriteToDisc();
	}

	public static int LoadInt(string key, int defaultValue) {
		string value;
		return getValues().TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
	}

	public static bool LoadBool(string key, bool defaultValue) {
		string value;
		return getValues().TryGetValue(key, out value) ? value == "1" : defaultValue;
	}

	public static float LoadFloat(string key, float defaultValue) {
		string value;
		return getValues().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
	}
}
