using System;
using System.Globalization;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// The layer that the screens call: each task hands on to DispatchServer.Current.
	/// </summary>
	public class App
	{
		public static App Task { get; } = new App();

		public void DoLogin(string userID, string password, Action<bool, string> act)
		{
			DispatchServer.Current.UserLoginAsync(userID, password, act);
		}

		public void DoChangePassword(string userID, string oldPassword, string newPassword, Action<bool, string> act)
		{
			DispatchServer.Current.ChangePasswordAsync(oldPassword, newPassword, act);
		}

		public void DoValidateUser(string userID, string userName, string idCard, string mobileNo, Action<bool, string> act)
		{
			DispatchServer.Current.ValidateUserIDAsync(userID, userName, mobileNo, idCard, act);
		}

		public void DoResetPassword(string userID, string password, Action<bool, string> act)
		{
			DispatchServer.Current.ResetPasswordAsync(userID, password, act);
		}

		public void DoAddAdvice(AdvicePara data, Action<bool, string> act)
		{
			DispatchServer.Current.PostDetailAdviceAsync(data.Content, FileOperation.ReadFileItems(data.ImgPath), act);
		}

		/// <summary>
		/// The part list for GetRepairAssistance, else the repair items; kept where the repair form reads them.
		/// </summary>
		public void DoGetRepairItem(DataDetail data, Action<bool, string, CascadeItems> act)
		{
			var isAssistance = data.funcQuery == FuncQuery.GetRepairAssistance;
			DispatchServer.Current.GetRepairItem(isAssistance, (success, message, items) =>
			{
				if (success && isAssistance) AppDelegate.ListRepairAssistance = items;
				else if (success) AppDelegate.ListRepairItems = items;
				act(success, message, items);
			});
		}

		public void DoGetRepairTrouble(DataDetail data, Action<bool, string, CascadeItems> act)
		{
			DispatchServer.Current.GetRepairTrouble(false, (success, message, items) =>
			{
				if (success) AppDelegate.ListRepairTrouble = items;
				act(success, message, items);
			});
		}

		/// <summary>
		/// date is yyyyMMdd; the service takes the days before today.
		/// </summary>
		public void DoGetSignDutyLog(string userID, string date, Action<bool, string, SignDutyLog[]> act)
		{
			var from = DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);
			DispatchServer.Current.GetDutyLogAsync((DateTime.Today - from).Days, act);
		}
	}
}
