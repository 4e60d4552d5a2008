/*
 * Wraps the DispatchService SOAP client in one shared instance so the app makes its calls and gets
 * its callbacks in one place. Each public method starts the matching asynchronous call and passes
 * the caller's callback as the user state. The constructor subscribes once to every completion
 * event, casts that state back to the callback type, and reports success, a message and a result
 * through small shared helpers. The sign-in completions record the user and set the credential
 * header on the client. The version and machine-password completions also write their answers into
 * GlobalData.
 */
using System;
using System.ComponentModel;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	public class DispatchServer
	{
		private static DispatchServer _current = null;
		/// <summary>
		/// The instance is created on first access under the lock, so every caller shares one
		/// client, one set of event handlers and one sign-in state.
		/// </summary>
		public static DispatchServer Current
		{
			get
			{
				lock (_lock)
				{
					if (_current == null)
						_current = new DispatchServer();
					return _current;
				}
			}
		}

		/// <summary>
		/// One client for the app's lifetime, so the credential header that SignIn sets on it stays
		/// on it for later calls.
		/// </summary>
		private DispatchService _service; 

		/// <summary>
		/// Handlers are attached only here, and the constructor runs only once, so each completion
		/// event has exactly one handler.
		/// </summary>
		private DispatchServer()
		{
			_service = new DispatchService();
			// Mobile login does not sign in. On error the callback still gets an object, with only
			// Message set to the error text.
			_service.LoginByMobileCompleted += (s, e) => ((Action<MobileUserLoginInfo>)e.UserState)(e.Error != null ? new MobileUserLoginInfo { Message = e.Error.Message } : e.Result);
			_service.CheckSMSCompleted += (s, e) =>
			{
				// SignIn runs before the callback, so IsLogin, User and the header are already set
				// when the caller learns of success.
				if (e.Error == null) SignIn(e.Result.User);
				((Action<MobileUserLoginInfo>)e.UserState)(e.Error != null ? new MobileUserLoginInfo { Message = e.Error.Message } : e.Result);
			};
			_service.UserLoginCompleted += (s, e) =>
			{
				// On success the message slot carries the user's UserName, not an error; the bool
				// tells the callback which it is.
				if (e.Error == null) SignIn(e.Result);
				((Action<bool, string>)e.UserState)(e.Error == null, e.Error != null ? e.Error.Message : e.Result.UserName);
			};
			// This callback gets only the result, and null stands for any failure; the error text
			// is dropped.
			_service.GetUserInfoCompleted += (s, e) => ((Action<UserInfo>)e.UserState)(e.Error != null ? null : e.Result);
			// For these plain string results, the server's string itself becomes the message on
			// success.
			_service.ChangePasswordCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.ValidateUserIDCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.ResetPasswordCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.PostAdviceCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.PostDetailAdviceCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.GetDutyStateCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.OnDutyDetailCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.OffDutyDetailCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			// The cast must match the delegate type the public method was given, here Action<bool,
			// string, SignDutyLog[]>; any other type throws InvalidCastException.
			_service.GetDutyLogCompleted += (s, e) => HandlerResult(e, (Action<bool, string, SignDutyLog[]>)e.UserState);
			// The server returns one comma-separated string, so "12,7" reaches the callback as
			// {"12", "7"}.
			_service.GetSplitItemsNumbersCompleted += (s, e) => HandlerSplitStringResult(e, ',', (Action<bool, string, string[]>)e.UserState);
			_service.GetPendingItemsCompleted += (s, e) => HandlerArrayResult(e, (Action<bool, string, string[]>)e.UserState);
			_service.GetPendingItemInfosCompleted += (s, e) => HandlerItemArrayResult(e, (Action<bool, string, AssignItem[]>)e.UserState);
			_service.GetReceivedItemsCompleted += (s, e) => HandlerArrayResult(e, (Action<bool, string, string[]>)e.UserState);
			_service.GetReceivedItemInfosCompleted += (s, e) => HandlerItemArrayResult(e, (Action<bool, string, AssignItem[]>)e.UserState);
			_service.GetCompletedItemInfosCompleted += (s, e) => HandlerItemArrayResult(e, (Action<bool, string, AssignItem[]>)e.UserState);
			_service.GetItemInforCompleted += (s, e) => HandlerResult(e, (Action<bool, string, AssignItem>)e.UserState);
			_service.AcceptItemCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.RefuseItemCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.ChangeItemCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.TestIOCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.SignUpDetalCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.DAQItemCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.DAQItemWithCodeCompleted += (s, e) => HandlerSplitStringResult(e, ',', (Action<bool, string, string[]>)e.UserState);
			_service.AddTestItemCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.CompleteItemCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.HasMachineWordCompleted += (s, e) =>
			{
				// The flag is stored before the callback runs, so the callback can already read
				// it; the message is the bool as text, "True" or "False".
				if (e.Error == null) GlobalData.Current.HasMachinePassword = e.Result;
				((Action<bool, string>)e.UserState)(e.Error == null, e.Error != null ? e.Error.Message : e.Result.ToString());
			};
			// The split result is unpacked into two strings, so "a,b" gives the callback a and b;
			// on failure both are null.
			_service.SendMessageCompleted += (s, e) => HandlerSplitStringResult(e, ',', (success, message, result) =>
				((Action<bool, string, string, string>)e.UserState)(success, message, success ? result[0] : null, success ? result[1] : null));
			_service.CompleteItemBySmsCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.CancelItemDetailCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.ReturnItemDetailCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.UpdateMachinePasswordCompleted += (s, e) => HandlerStringResult(e, (Action<bool, string>)e.UserState);
			_service.GetRepairTroubleCompleted += (s, e) => HandlerResult(e, (Action<bool, string, CascadeItems>)e.UserState);
			_service.GetRepairItemCompleted += (s, e) => HandlerResult(e, (Action<bool, string, CascadeItems>)e.UserState);
			_service.GetVersionCompleted += (s, e) =>
			{
				// The callback gets success, message, whether an update is needed, whether it is
				// forced, and the URL; on error both flags are false.
				var act = (Action<bool, string, bool, bool, string>)e.UserState;
				if (e.Error != null) act(false, e.Error.Message, false, false, null);
				else CheckVersion(e.Result, act);
			};
		}

		/// <summary>
		/// Only the sign-in calls come here: the signed-in user is named in the SOAP header of every
		/// call after.
		/// </summary>
		private void SignIn(BaseUser user)
		{
			IsLogin = true;
			User = user;
			_service.CredentialSoapHeaderValue = new CredentialSoapHeader { UserID = user.UserID, Token = user.Token };
		}
		private static readonly object _lock = new object();

		/// <summary>
		/// These two change only through SignIn; nothing here clears them.
		/// </summary>
		public bool IsLogin { get; private set;}
		public BaseUser User { get; private set;}
		/// <summary>
		/// Each method returns at once; act runs later, when the matching handler in the
		/// constructor casts the user state back to it.
		/// </summary>
		public void LoginByMobileAsync(string mobile, string deviceID, string bindUserID, string loginType, Action<MobileUserLoginInfo> act){ _service.LoginByMobileAsync(mobile, deviceID, bindUserID, loginType, act); }
		public void CheckSMSAsync(string mobile, string smsCode, Action<MobileUserLoginInfo> act){ _service.CheckSMSAsync(mobile, smsCode, act); }
		public void UserLoginAsync(string userID, string password, Action<bool, string> act ){ _service.UserLoginAsync(userID, password, act); }
		private void ForgetPassword(){}
		public void ChangePasswordAsync(string oldPassword, string newPassword, Action<bool, string > act){ _service.ChangePasswordAsync(oldPassword, newPassword, act); }
		public void ValidateUserIDAsync(string userID, string userName, string mobileNo, string idCard, Action<bool, string> act){ _service.ValidateUserIDAsync(userID, userName, mobileNo, idCard, act); }
		public void ResetPasswordAsync(string userID, string newPassword, Action<bool, string> act){ _service.ResetPasswordAsync(userID, newPassword, act); }
		public void PostAdviceAsync(string advice, Action<bool, string> act){ _service.PostAdviceAsync(advice, act); }
		public void PostDetailAdviceAsync(string advice, FileItem[] items, Action<bool, string> act){ _service.PostDetailAdviceAsync(advice, items, act); }
		public void GetDutyStateAsync(Action<bool, string> act){ _service.GetDutyStateAsync(act); }
		public void OnDutyDetailAsync(Position position, Action<bool, string> act){ _service.OnDutyDetailAsync(position, act); }
		public void OffDutyDetailAsync(Position position, Action<bool, string> act){ _service.OffDutyDetailAsync(position, act); }
		public void GetDutyLogAsync(int dayBefore, Action<bool, string, SignDutyLog[]> act){ _service.GetDutyLogAsync(dayBefore, act); }
		public void GetSplitItemsNumbersAsync(Action<bool, string, string[]> act){ _service.GetSplitItemsNumbersAsync(act); }
		public void GetPendingItemsAsync(Action<bool, string, string[]> act){ _service.GetPendingItemsAsync(act); }
		public void GetPendingItemInfosAsync(Action<bool, string, AssignItem[]> act){ _service.GetPendingItemInfosAsync(act); }
		public void GetReceivedItemsAsync(Action<bool, string, string[]> act){ _service.GetReceivedItemsAsync(act); }
		public void GetReceivedItemInfosAsync(Action<bool, string, AssignItem[]> act){ _service.GetReceivedItemInfosAsync(act); }
		public void GetCompletedItemInfosAsync(Action<bool, string, AssignItem[]> act){ _service.GetCompletedItemInfosAsync(act); }
		public void GetItemInforAsync(string fullItemDisplay, Action<bool, string, AssignItem> act){ _service.GetItemInforAsync(fullItemDisplay, act); }
		public void AcceptItemAsync(string fullItemDisplay,  Action<bool, string> act){ _service.AcceptItemAsync(fullItemDisplay, act); }
		public void RefuseItemAsync(string fullItemDisplay, string remark, Action<bool, string> act){ _service.RefuseItemAsync(fullItemDisplay, remark, act); }
		public void ChangeItemAsync(string fullItemDisplay, string remark, Action<bool, string> act){ _service.ChangeItemAsync(fullItemDisplay, remark, act); }
		public void TestIOAsync(Action<bool, string> act){ _service.TestIOAsync(act); }
		public void SignUpDetalAsync(string itemFullDisplay, Position position, Action<bool, string> act){ _service.SignUpDetalAsync(itemFullDisplay, position, act); }
		public void DAQItemAsync(string itemFullDisplay, DataDetail detail, FileItem[] files, Action<bool, string> act){ _service.DAQItemAsync(itemFullDisplay, detail, files, act); }
		public void DAQItemWithCodeAsync(string itemFullDisplay, DataDetail detail, FileItem[] files, Action<bool, string, string[]> act){ _service.DAQItemWithCodeAsync(itemFullDisplay, detail, files, act); }
		public void AddTestItemAsync(Action<bool, string> act){ _service.AddTestItemAsync(act); }
		public void CompleteItemAsync(string itemFullDisplay, Action<bool, string> act){ _service.CompleteItemAsync(itemFullDisplay, act); }
		public void HasMachineWordAsync(Action<bool, string> act){ _service.HasMachineWordAsync(act); }
		public void SendMessageAsync(string itemFullDisplay, Action<bool, string, string, string> act){ _service.SendMessageAsync(itemFullDisplay, act); }
		public void CompleteItemBySmsAsync(string itemFullDisplay, string satisCode, Action<bool, string> act){ _service.CompleteItemBySmsAsync(itemFullDisplay, satisCode, act); }
		public void CancelItemDetailAsync(string detailID, Action<bool, string> act){ _service.CancelItemDetailAsync(detailID, act); }
		public void ReturnItemDetailAsync(string detailID, Action<bool, string> act){ _service.ReturnItemDetailAsync(detailID, act); }
		public void UpdateMachinePasswordAsync(string itemFullDisplay, string detailID, string password, Action<bool, string> act){ _service.UpdateMachinePasswordAsync(itemFullDisplay, detailID, password, act); }
		/// <summary>
		/// These two and Version also start asynchronous calls; the answer arrives only through the
		/// callback.
		/// </summary>
		public void GetRepairTrouble(bool isxjd,Action<bool, string, CascadeItems> act){ _service.GetRepairTroubleAsync(isxjd, act); }
		public void GetRepairItem(bool isxjd,Action<bool, string, CascadeItems> act){ _service.GetRepairItemAsync(isxjd, act); }
		public void Version(Action<bool, string, bool, bool, string> act){ _service.GetVersionAsync(act); }
		/// <summary>
		/// Compares the server's version with the app's own and keeps the answer in GlobalData.
		/// </summary>
		private void CheckVersion(AppVersion ver, Action<bool, string, bool, bool, string> act)
		{
			var needUpdate = new System.Version(ver.Version) > typeof(DispatchServer).Assembly.GetName().Version;
			// These are stored before the callback runs, so GlobalData already holds the answer
			// when it fires.
			GlobalData.Current.NeedUpdate = needUpdate;
			GlobalData.Current.VersionRemark = ver.Remark;
			GlobalData.Current.UpdateUrl = ver.Url;
			act(true, ver.Remark, needUpdate, ver.IsForce, ver.Url);
		}
		public void GetUserInfoAsync(Action<UserInfo> act){ _service.GetUserInfoAsync(act); }
		/// <summary>
		/// These typed wrappers only forward; their fixed delegate types let T be inferred for
		/// HandlerResult.
		/// </summary>
		private void HandlerItemArrayResult(AsyncCompletedEventArgs args, Action<bool, string, AssignItem[]> act){ HandlerResult(args, act); }
		private void HandlerArrayResult(AsyncCompletedEventArgs args, Action<bool, string, string[]> act){ HandlerResult(args, act); }
		/// <summary>
		/// The message slot carries either the error text or the server's string result.
		/// </summary>
		private void HandlerStringResult(AsyncCompletedEventArgs args, Action<bool, string> act)
		{
			if (args.Error != null) act(false, args.Error.Message);
			else act(true, ((DispatchCompletedEventArgs<string>)args).Result);
		}
		/// <summary>
		/// On failure the result is default(T), which is null for the array results, and the
		/// message is the error text; on success the message is empty.
		/// </summary>
		private void HandlerResult<T>(AsyncCompletedEventArgs args, Action<bool, string, T> act)
		{
			if (args.Error != null) act(false, args.Error.Message, default(T));
			else act(true, "", ((DispatchCompletedEventArgs<T>)args).Result);
		}
		/// <summary>
		/// A successful empty string splits into {""}, one element and not an empty array; on
		/// failure the array is null.
		/// </summary>
		private void HandlerSplitStringResult(AsyncCompletedEventArgs args, char splitChar, Action<bool, string, string[]> act)
		{
			if (args.Error != null) act(false, args.Error.Message, null);
			else act(true, "", ((DispatchCompletedEventArgs<string>)args).Result.Split(splitChar));
		}
	}
}
