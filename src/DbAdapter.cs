/*
 * Each call opens a new SQLite connection through Open and disposes it before returning. Open also
 * creates both tables if they are missing. Command binds its values in order as @p0, @p1 and so
 * on. Query_newRepair rebuilds orders from RepairItem rows, and Update_Repair writes a repair's
 * status, check-in time and IsBase back to its row. Check_batch lists the product codes of
 * matching Batch rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// The phone's store (SQLite in the documents folder): the engineer's repair orders, a row an
	/// order, and the production batches. The sync that fills them is not part of this app.
	/// </summary>
	public class DbAdapter
	{
		public static string DbPath { get { return Path.Combine(FileOperation.Documents, "PelsaVo.db3"); } }

		SqliteConnection Open()
		{
			var connection = new SqliteConnection("Data Source=" + DbPath);
			connection.Open();
			var create = connection.CreateCommand();
			// This runs on every open, so a fresh install gets its schema. IF NOT EXISTS leaves
			// existing tables and rows untouched.
			create.CommandText =
				"CREATE TABLE IF NOT EXISTS RepairItem (NewtonID TEXT, Code TEXT, ExternalCode TEXT, CustomerID TEXT, CustomerName TEXT, InstallStatus TEXT, CheckinTime TEXT, IsBase INTEGER NOT NULL DEFAULT 0);" +
				"CREATE TABLE IF NOT EXISTS Batch (BatchNo TEXT, ProdCode TEXT, LineData TEXT, VoiceOper TEXT, GroupData TEXT, Code TEXT);";
			create.ExecuteNonQuery();
			return connection;
		}

		static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
		{
			var command = connection.CreateCommand();
			command.CommandText = sql;
			for (var i = 0; i < values.Length; i++)
			{
				// The SQL must name the first value @p0, the second @p1 and so on. A null value is
				// bound as DBNull, so it reaches SQLite as NULL.
				command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			}
			return command;
		}

		/// <summary>
		/// The engineer's orders, each with its repair, activity, customer and detail.
		/// </summary>
		public AssignItem[] Query_newRepair(string code)
		{
			var items = new List<AssignItem>();
			using (var connection = Open())
			using (var reader = Command(connection, "SELECT NewtonID, Code, ExternalCode, CustomerID, CustomerName, InstallStatus, CheckinTime, IsBase FROM RepairItem WHERE Code = @p0 ORDER BY rowid", code).ExecuteReader())
			{
				while (reader.Read())
				{
					var repair = new Repair
					{
						Customer = new Customer { CustomerID = reader.GetString(3), Name = reader.GetString(4) },
						Activity = new[] { new Activity { InstallStatus = (InstallStatus)Enum.Parse(typeof(InstallStatus), reader.GetString(5)) } },
						CheckinTime = reader.IsDBNull(6) ? null : reader.GetString(6),
						DataDetail = new DataDetail { IsBase = reader.GetBoolean(7) }
					};
					// Each row becomes its own AssignItem holding exactly one Repair, so two rows
					// for the same order give two items.
					items.Add(new AssignItem { NewtonID = reader.GetString(0), Code = reader.GetString(1), ExternalCode = reader.GetString(2), Repair = new[] { repair } });
				}
			}
			return items.ToArray();
		}

		public void Update_Repair(Repair repair, string newtonID, string code)
		{
			using (var connection = Open())
			{
				// Only the first activity's status is written. The row must match order, engineer
				// and customer together; if none does, nothing changes and no error is raised.
				Command(connection, "UPDATE RepairItem SET InstallStatus = @p0, CheckinTime = @p1, IsBase = @p2 WHERE NewtonID = @p3 AND Code = @p4 AND CustomerID = @p5",
					repair.Activity.First().InstallStatus.ToString(), repair.CheckinTime, repair.DataDetail.IsBase, newtonID, code, repair.Customer.CustomerID).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The batches of that number for this line, operation, group and engineer.
		/// </summary>
		public List<Batch> Check_batch(string batchNo, string line, string voice, string group, string code)
		{
			var batches = new List<Batch>();
			using (var connection = Open())
			using (var reader = Command(connection, "SELECT ProdCode FROM Batch WHERE BatchNo = @p0 AND LineData IS @p1 AND VoiceOper IS @p2 AND GroupData IS @p3 AND Code IS @p4", batchNo, line, voice, group, code).ExecuteReader())
			{
				while (reader.Read())
				{
					batches.Add(new Batch { ProdCode = reader.GetString(0) });
				}
			}
			return batches;
		}
	}
}
