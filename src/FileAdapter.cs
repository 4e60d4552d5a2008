using System.IO;

namespace PelsaVo
{
	/// <summary>
	/// Removes what an order leaves on the phone: its pictures and its temp files.
	/// </summary>
	public class FileAdapter
	{
		public static string TempPath { get { return Path.Combine(FileOperation.Documents, "tmp"); } }

		/// <summary>
		/// Deletes the pictures folder that the name (the customer ID) gives under RepairTrade.
		/// </summary>
		public void Delete_File(string name)
		{
			var folder = enumImgPath.RepairTrade.GetDesc() + name;
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}

		public void DeleteTempFile(string name)
		{
			var path = Path.Combine(TempPath, name);
			if (File.Exists(path)) File.Delete(path);
		}
	}
}
