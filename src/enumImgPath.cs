using System;
using System.IO;

namespace PelsaVo
{
	/// <summary>
	/// The folders that pictures are kept in, under the documents folder.
	/// </summary>
	public enum enumImgPath
	{
		AdviceToday,
		RepairTrade
	}

	public static class enumImgPathExtensions
	{
		/// <summary>
		/// The folder's path, ending in a separator; today's advice pictures go in a folder of the day.
		/// </summary>
		public static string GetDesc(this enumImgPath path)
		{
			var folder = Path.Combine(FileOperation.Documents, path.ToString());
			if (path == enumImgPath.AdviceToday) folder = Path.Combine(folder, DateTime.Today.ToString("yyyyMMdd"));
			return folder + Path.DirectorySeparatorChar;
		}
	}
}
