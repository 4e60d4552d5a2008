using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// What the repair form keeps on the phone between uses: the last detail and its two unit
	/// pictures, each in a file of the documents folder.
	/// </summary>
	public static class FileOperation
	{
		public static string Documents { get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create); } }

		static string Read(string name)
		{
			var path = Path.Combine(Documents, name);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		static void Write(string name, string value)
		{
			File.WriteAllText(Path.Combine(Documents, name), value);
		}

		public static string fileImageNum1 { get { return Read("fileImageNum1"); } set { Write("fileImageNum1", value); } }
		public static string fileImageNum2 { get { return Read("fileImageNum2"); } set { Write("fileImageNum2", value); } }

		public static DataDetail fileDataDetail
		{
			get
			{
				var json = Read("fileDataDetail.json");
				return json == null ? null : JsonSerializer.Deserialize<DataDetail>(json);
			}
			set { Write("fileDataDetail.json", JsonSerializer.Serialize(value)); }
		}

		/// <summary>
		/// The pictures at these paths, as the service takes them; an empty path is no picture.
		/// </summary>
		public static FileItem[] ReadFileItems(params string[] paths)
		{
			return paths.Where(p => !String.IsNullOrEmpty(p)).Select(p => new FileItem { FileName = Path.GetFileName(p), Content = File.ReadAllBytes(p) }).ToArray();
		}
	}
}
