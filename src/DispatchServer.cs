using System;
using System.ComponentModel;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// All web service calls go through the one shared instance from Current. Results come back
	/// through the act callback, not through a return value.
	/// </summary>
	public class DispatchServer
	{
		private static DispatchServer _current = null;
		public static DispatchServer Current
		{
			get
			{
				// Every read takes the lock, so two threads calling Current at once cannot each
				// create an instance. The first call creates it lazily.
				lock (_lock)
				{
					if (_current == null)
						_current = new DispatchServer();
					return _current;
				}
			}
		}

		private DispatchService _service; 
		/// <summary>
		/// Being static readonly, the lock object exists before Current can first be read.
		/// </summary>
		private static readonly object _lock = new object();

		/// <summary>
		/// The private setters mean only this class can change login state and the current user.
		/// Callers can only observe them.
		/// </summary>
		public bool IsLogin { get; private set;}
		public BaseUser User { get; private set;}
		/// <summary>
		/// The Async methods report through act. The bool and string pairs seen across these
		/// signatures carry success and a message.
		/// </summary>
		public void LoginByMobileAsyn(string mobile, string deviceID, string bindUserID, string loginType, Action<MobileUserLoginInfo> act){}
		public void CheckSMSAsync(string mobile, string smsCode, Action<MobileUserLoginInfo> act){}
		public void UserLoginAsync(string userID, string password, Action<bool, string> act ){}
		private void ForgetPassword(){}
		public void ChangePasswrodAsync(string oldPassword, string newPassword, Action<bool, string > act){}
		public void ValidateUserIDAsync(string userID, string userName, string mobileNo, string idCard, Action<bool, string> act){}
		public void ResetPasswordAsync(string userID, string newPassword, Action<bool, string> act){}
		public void PostAdviceAsync(string advice, Action<bool, string> act){}
		public void PostDetailAdviceAsync(string advice, FileItem[] items, Action<bool, string> act){}
		public void GetDutyStateAsync(Action<bool, string> act){}
		public void OnDutyDetailAsync(Position position, Action<bool, string> act){}
		public void OffDutyDetailAsync(Position position, Action<bool, string> act){}
		public void GetDutyLogAsync(int dayBefore, Action<bool, string, SignDutyLog[]> act){}
		public void GetSplitItemsNumbersAsync(Action<bool, string, string[]> act){}
		public void GetPendingItemsAsync(Action<bool, string, string[]> act){}
		public void GetPendingItemInfosAsync(Action<bool, string, AssignItem[]> act){}
		public void GetReceivedItemsAsync(Action<bool, string, string[]> act){}
		public void GetReceivedItemInfosAsync(Action<bool, string, AssignItem[]> act){}
		public void GetCompletedItemInfosAsync(Action<bool, string, AssignItem[]> act){}
		public void GetItemInforAsync(string fullItemDisplay, Action<bool, string, AssignItem> act){}
		public void AcceptItemAsync(string fullItemDisplay,  Action<bool, string> act){}
		public void RefuseItemAsync(string fullItemDisplay, string remark, Action<bool, string> act){}
		public void ChangeItemAsync(string fullItemDisplay, string remark, Action<bool, string> act){}
		public void TestIOAsync(Action<bool, string> act){}
		public void SignUpDetalAsync(string itemFullDisplay, Position position, Action<bool, string> act){}
		public void DAQItemAsync(string itemFullDisplay, DataDetail detail, FileItem[] files, Action<bool, string> act){}
		public void DAQItemWithCodeAsync(string itemFullDisplay, DataDetail detail, FileItem[] files, Action<bool, string, string[]> act){}
		public void AddTestItemSync(Action<bool, string> act){}
		public void CompleteItemAsync(string itemFullDisplay, Action<bool, string> act){}
		public void HasMachineWordSync(Action<bool, string> act){}
		public void SendMessageAsyn(string itemFullDisplay, Action<bool, string, string, string> act){}
		public void CompleteItemBySmsAsync(string itemFullDisplay, string satisCode, Action<bool, string> act){}
		public void CancelItemDetailAsync(string detailID, Action<bool, string> act){}
		public void ReturnItemDetailAsync(string detailID, Action<bool, string> act){}
		public void UPdateMachinePasswordAsyn(string itemFullDisplay, string detailID, string password, Action<bool, string> act){}
		public void GetRepairTrouble(bool isxjd,Action<bool, string, CascadeItems> act){}
		public void GetRepairItem(bool isxjd,Action<bool, string, CascadeItems> act){}
		public void Version(Action<bool, string, bool, bool, string> act){}
		private void CheckVersion(AppVersion ver, Action<bool, string, bool, bool, string> act){}
		public void GetUserInfoAsync(Action<UserInfo> act){}
		/// <summary>
		/// These shared handlers turn a completed service result into the callback shape their
		/// callers expect, so each call does not repeat that work.
		/// </summary>
		private void HandlerItemArrayResult(AsyncCompletedEventArgs args, Action<bool, string, AssignItem[]> act){}
		private void HandlerArrayResult(AsyncCompletedEventArgs args, Action<bool, string, string[]> act){}
		private void HandlerStringResult(AsyncCompletedEventArgs args, Action<bool, string> act){}
		/// <summary>
		/// splitChar is passed in by the caller, so each call site chooses how the string result
		/// becomes the array given to act.
		/// </summary>
		private void HandlerSplitStringResult(AsyncCompletedEventArgs args, char splitChar, Action<bool, string, string[]> act){}
	}
}
