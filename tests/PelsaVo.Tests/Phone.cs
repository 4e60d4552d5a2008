using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelsaVo.Tests
{
	/// <summary>
	/// Runs the app as a user does: typed commands through Application.Main, on a phone whose
	/// documents folder starts empty. Each start is a new app process; the server behind it stays.
	/// </summary>
	static class Phone
	{
		public static string Documents { get { return FileOperation.Documents; } }

		public static void New()
		{
			Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("pelsavo-").FullName);
		}

		public static void StartApp()
		{
			typeof(DispatchServer).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		public static string Run(params string[] commands)
		{
			StartApp();
			Console.SetIn(new StringReader(string.Join("\n", commands)));
			return Capture(() => typeof(Application).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }));
		}

		public static string[] SignIn(string userID, string password)
		{
			return new[] { "open PelsaVoViewController", "type textUserID " + userID, "type textPassword " + password, "tap btLogin" };
		}

		/// <summary>What the action prints, standard error included.</summary>
		public static string Capture(Action action)
		{
			var output = new StringWriter();
			var stdout = Console.Out;
			var stderr = Console.Error;
			var context = SynchronizationContext.Current;
			Console.SetOut(output);
			Console.SetError(output);
			try { action(); }
			finally
			{
				Console.SetOut(stdout);
				Console.SetError(stderr);
				SynchronizationContext.SetSynchronizationContext(context);
			}
			return output.ToString();
		}

		/// <summary>Puts rows in the phone's store, as the sync would.</summary>
		public static void Sql(string sql)
		{
			new DbAdapter().Query_newRepair("");
			using (var connection = new SqliteConnection("Data Source=" + DbAdapter.DbPath))
			{
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = sql;
				command.ExecuteNonQuery();
			}
		}
	}
}
