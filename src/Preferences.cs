/*
 * Each setting is one entry in a JSON dictionary of strings. Every read loads and parses the whole
 * file; every write loads it, changes one key and rewrites the file. A missing file reads as
 * empty, so each property returns its default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// The app's settings, kept in a file in the documents folder so that they outlive a restart.
	/// </summary>
	public static class Preferences
	{
		static string FilePath { get { return Path.Combine(FileOperation.Documents, "Preferences.json"); } }

		static Dictionary<string, string> Load()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
		}

		static string Get(string key, string defaultValue)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		static void Set(string key, object value)
		{
			var all = Load();
			// Values are stored as their ToString text: booleans become "True" or "False" and the
			// enum becomes its member name. bool.Parse and Enum.Parse read these back, and other
			// text makes them throw.
			all[key] = value.ToString();
			File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
		}

		public static string UserID { get { return Get("UserID", ""); } set { Set("UserID", value); } }
		public static string advMes { get { return Get("advMes", ""); } set { Set("advMes", value); } }
		public static string advPath1 { get { return Get("advPath1", ""); } set { Set("advPath1", value); } }
		public static string advPath2 { get { return Get("advPath2", ""); } set { Set("advPath2", value); } }
		public static bool UpDataWork { get { return bool.Parse(Get("UpDataWork", "False")); } set { Set("UpDataWork", value); } }
		public static bool IsCurrentPage { get { return bool.Parse(Get("IsCurrentPage", "False")); } set { Set("IsCurrentPage", value); } }
		public static bool IsCurrentIndex { get { return bool.Parse(Get("IsCurrentIndex", "False")); } set { Set("IsCurrentIndex", value); } }
		public static bool EnableSave { get { return bool.Parse(Get("EnableSave", "False")); } set { Set("EnableSave", value); } }
		public static bool SaveDetail { get { return bool.Parse(Get("SaveDetail", "False")); } set { Set("SaveDetail", value); } }
		/// <summary>
		/// Saved under the key IscurrentIndex2, with DEEM as the default.
		/// </summary>
		public static InstallStatus CurrentInstallStatus { get { return (InstallStatus)Enum.Parse(typeof(InstallStatus), Get("IscurrentIndex2", "DEEM")); } set { Set("IscurrentIndex2", value); } }
	}
}
