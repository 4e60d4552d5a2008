/*
 * Plain data types that the dispatch service carries. They cover the user and session token
 * returned at sign-in, the credential header, orders with their repairs, customers and statuses,
 * duty logs, attached files, the picker lists and the app version.
 */
using System;

namespace PelsaVo.DispatchApi
{
	/// <summary>
	/// The data types of the dispatch web service, as its proxy carries them.
	/// </summary>
	public class BaseUser
	{
		public string UserID { get; set; }
		public string UserName { get; set; }
		public string Token { get; set; }
	}

	/// <summary>
	/// Pairs a UserID with the Token that BaseUser returns at sign-in, for calls made on behalf of
	/// a signed-in user.
	/// </summary>
	public class CredentialSoapHeader
	{
		public string UserID { get; set; }
		public string Token { get; set; }
	}

	public class MobileUserLoginInfo
	{
		public bool Success { get; set; }
		public string Message { get; set; }
		public BaseUser User { get; set; }
	}

	public class UserInfo
	{
		public string UserID { get; set; }
		public string UserName { get; set; }
		public string Mobile { get; set; }
	}

	public class FileItem
	{
		public string FileName { get; set; }
		/// <summary>
		/// FileOperation.ReadFileItems fills this with the whole file read from disk, and fills
		/// FileName with the bare file name.
		/// </summary>
		public byte[] Content { get; set; }
	}

	public class Position
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public class SignDutyLog
	{
		public DateTime SignTime { get; set; }
		public string SignType { get; set; }
	}

	public class AssignItem
	{
		public string NewtonID { get; set; }
		public string Code { get; set; }
		public string ExternalCode { get; set; }
		/// <summary>
		/// This is an array, but DbAdapter.Query_newRepair always builds one repair per order.
		/// NewRepairDataSource shows one row per repair.
		/// </summary>
		public Repair[] Repair { get; set; }
	}

	public class Repair
	{
		public Customer Customer { get; set; }
		public Activity[] Activity { get; set; }
		/// <summary>
		/// Kept as text, not as a DateTime. DbAdapter stores and returns it as given, with null for
		/// none.
		/// </summary>
		public string CheckinTime { get; set; }
		public DataDetail DataDetail { get; set; }
	}

	public class Customer
	{
		public string CustomerID { get; set; }
		public string Name { get; set; }
	}

	public class Activity
	{
		public InstallStatus InstallStatus { get; set; }
	}

	/// <summary>
	/// DbAdapter and Preferences store these by member name, so renaming a member stops saved
	/// values from parsing.
	/// </summary>
	public enum InstallStatus
	{
		DEEM,
		REC,
		CLOSE
	}

	public enum FuncQuery
	{
		GetRepairItems,
		GetRepairTrouble,
		/// <summary>
		/// App.DoGetRepairItem asks for the part list only for this value; both other values get
		/// the repair items.
		/// </summary>
		GetRepairAssistance
	}

	public class DataDetail
	{
		public FuncQuery funcQuery { get; set; }
		public AssignItem AssignItem { get; set; }
		/// <summary>
		/// Stored as an integer in the IsBase column of the RepairItem table.
		/// </summary>
		public bool IsBase { get; set; }
		public string InnerUnitBarcode { get; set; }
		public string OutterUnitBarcode { get; set; }
		public string ProdCode { get; set; }
		public string RepairItem { get; set; }
		public string Trouble { get; set; }
		public string OldCode { get; set; }
		public string NewCode { get; set; }
		public string OldCompressorCode { get; set; }
		public string NewCompressorCode { get; set; }
		public string Remark { get; set; }
	}

	public class CascadeItems
	{
		public CascadeItem[] Items { get; set; }
	}

	public class CascadeItem
	{
		public string Code { get; set; }
		/// <summary>
		/// The text that the picker shows and that ComboBox writes into its field.
		/// </summary>
		public string Name { get; set; }
	}

	public class AppVersion
	{
		public string Version { get; set; }
		public string Remark { get; set; }
		public string Url { get; set; }
		public bool IsForce { get; set; }
	}
}
