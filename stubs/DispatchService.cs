// Stand-in for the dispatch web service: its generated SOAP proxy (event-based async: XxxAsync and
// XxxCompleted, completed before XxxAsync returns) and the server behind it. The server's state is
// in memory, loaded at start from dispatch-data.json beside the app, or from the file that the
// environment variable DISPATCH_DATA names. A refusal comes back as args.Error, as a SOAP fault
// would. The SMS gateway is not here: a code "sent" is printed to standard error.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace PelsaVo.DispatchApi
{
	public class DispatchCompletedEventArgs<T> : AsyncCompletedEventArgs
	{
		readonly T _result;

		/// <summary>
		/// Cancelled is always false in this stub, which has no CancelAsync; a generated SOAP proxy
		/// offers CancelAsync and can report a cancelled call.
		/// </summary>
		public DispatchCompletedEventArgs(T result, Exception error, object userState) : base(error, false, userState)
		{
			_result = result;
		}

		public T Result
		{
			get
			{
				RaiseExceptionIfNecessary();
				return _result;
			}
		}
	}

	public class DispatchFault : Exception
	{
		public DispatchFault(string message) : base(message) { }
	}

	public class ServerUser
	{
		public string UserID { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public string Mobile { get; set; }
		public string IdCard { get; set; }
	}

	public class ServerDetail
	{
		public string DetailID { get; set; }
		public DataDetail Detail { get; set; }
		public FileItem[] Files { get; set; }
		public string State { get; set; }
		public string MachinePassword { get; set; }
	}

	public class ServerItem
	{
		public string ExternalCode { get; set; }
		public string NewtonID { get; set; }
		public string Code { get; set; }
		public string State { get; set; }
		public string Remark { get; set; }
		public string CustomerID { get; set; }
		public string CustomerName { get; set; }
		public string CustomerMobile { get; set; }
		public string SatisCode { get; set; }
		public Position SignUpPosition { get; set; }
		public List<ServerDetail> Details { get; set; } = new List<ServerDetail>();
	}

	public class ServerDutyLog
	{
		public string UserID { get; set; }
		public DateTime SignTime { get; set; }
		public string SignType { get; set; }
		public Position Position { get; set; }
	}

	public class ServerAdvice
	{
		public string UserID { get; set; }
		public string Text { get; set; }
		public FileItem[] Files { get; set; }
	}

	public class ServerData
	{
		public List<ServerUser> Users { get; set; }
		public List<ServerItem> Items { get; set; }
		public List<ServerDutyLog> DutyLogs { get; set; }
		public List<ServerAdvice> Advices { get; set; } = new List<ServerAdvice>();
		public CascadeItems RepairItems { get; set; }
		public CascadeItems RepairParts { get; set; }
		public CascadeItems RepairTroubles { get; set; }
		public AppVersion Version { get; set; }

		internal static ServerData Load()
		{
			var path = Environment.GetEnvironmentVariable("DISPATCH_DATA");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "dispatch-data.json");
			return JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path));
		}
	}

	public class DispatchService
	{
		/// <summary>One server behind every proxy.</summary>
		internal static readonly ServerData Data = ServerData.Load();
		static readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
		static readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();
		static readonly HashSet<string> Validated = new HashSet<string>();
		static readonly Random Codes = new Random();

		public CredentialSoapHeader CredentialSoapHeaderValue { get; set; }

		/// <summary>
		/// Only a DispatchFault becomes args.Error here. Any other exception, for example First
		/// finding no match, is thrown out of the XxxAsync call and the Completed handler is not
		/// raised. A generated proxy's event-based call instead reports a failed call through the
		/// Completed event's Error.
		/// </summary>
		void Run<T>(EventHandler<DispatchCompletedEventArgs<T>> completed, object userState, Func<T> work)
		{
			var result = default(T);
			Exception error = null;
			lock (Data)
			{
				try { result = work(); }
				catch (DispatchFault fault) { error = fault; }
			}
			if (completed != null) completed(this, new DispatchCompletedEventArgs<T>(result, error, userState));
		}

		static string NewCode() { return Codes.Next(100000, 1000000).ToString(); }

		static void SendSms(string mobile, string text) { Console.Error.WriteLine("SMS to " + mobile + ": " + text); }

		static string Last6(string text) { return text.Length > 6 ? text.Substring(text.Length - 6) : text; }

		static BaseUser SignIn(ServerUser user)
		{
			var token = Guid.NewGuid().ToString("N");
			Sessions[token] = user.UserID;
			return new BaseUser { UserID = user.UserID, UserName = user.UserName, Token = token };
		}

		/// <summary>The user that the credential header names; calls made for a user need it.</summary>
		ServerUser Caller()
		{
			string userID;
			var header = CredentialSoapHeaderValue;
			if (header == null || header.Token == null || !Sessions.TryGetValue(header.Token, out userID) || userID != header.UserID)
				throw new DispatchFault("请先登录");
			return Data.Users.First(u => u.UserID == userID);
		}

		ServerItem Item(string fullItemDisplay, params string[] states)
		{
			var caller = Caller();
			var item = Data.Items.FirstOrDefault(i => i.ExternalCode == fullItemDisplay && i.Code == caller.UserID);
			if (item == null) throw new DispatchFault("工单不存在");
			if (states.Length > 0 && !states.Contains(item.State)) throw new DispatchFault("工单当前状态不可办理此项");
			return item;
		}

		ServerDetail Detail(string detailID)
		{
			var caller = Caller();
			var detail = Data.Items.Where(i => i.Code == caller.UserID).SelectMany(i => i.Details).FirstOrDefault(d => d.DetailID == detailID);
			if (detail == null) throw new DispatchFault("记录不存在");
			return detail;
		}

		ServerItem[] ItemsIn(string state)
		{
			var caller = Caller();
			return Data.Items.Where(i => i.Code == caller.UserID && i.State == state).ToArray();
		}

		static AssignItem Info(ServerItem item)
		{
			var customer = new Customer { CustomerID = item.CustomerID, Name = item.CustomerName };
			return new AssignItem { ExternalCode = item.ExternalCode, NewtonID = item.NewtonID, Code = item.Code, Repair = new[] { new Repair { Customer = customer } } };
		}

		string AddDetail(string fullItemDisplay, DataDetail detail, FileItem[] files)
		{
			var item = Item(fullItemDisplay, "received");
			var posted = new ServerDetail { DetailID = "D" + (Data.Items.Sum(i => i.Details.Count) + 1), Detail = detail, Files = files ?? new FileItem[0], State = "posted" };
			item.Details.Add(posted);
			return posted.DetailID;
		}

		string AddDutyLog(string signType, Position position)
		{
			Data.DutyLogs.Add(new ServerDutyLog { UserID = Caller().UserID, SignTime = DateTime.Now, SignType = signType, Position = position });
			return signType + "成功";
		}

		public event EventHandler<DispatchCompletedEventArgs<MobileUserLoginInfo>> LoginByMobileCompleted;
		public void LoginByMobileAsync(string mobile, string deviceID, string bindUserID, string loginType, object userState)
		{
			Run(LoginByMobileCompleted, userState, () =>
			{
				if (!Data.Users.Any(u => u.Mobile == mobile)) throw new DispatchFault("该手机号未注册");
				SmsCodes[mobile] = NewCode();
				SendSms(mobile, SmsCodes[mobile]);
				return new MobileUserLoginInfo { Success = true, Message = "验证码已发送" };
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<MobileUserLoginInfo>> CheckSMSCompleted;
		public void CheckSMSAsync(string mobile, string smsCode, object userState)
		{
			Run(CheckSMSCompleted, userState, () =>
			{
				string code;
				if (!SmsCodes.TryGetValue(mobile, out code) || code != smsCode) throw new DispatchFault("验证码错误");
				SmsCodes.Remove(mobile);
				return new MobileUserLoginInfo { Success = true, Message = "登录成功", User = SignIn(Data.Users.First(u => u.Mobile == mobile)) };
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<BaseUser>> UserLoginCompleted;
		public void UserLoginAsync(string userID, string password, object userState)
		{
			Run(UserLoginCompleted, userState, () =>
			{
				var user = Data.Users.FirstOrDefault(u => u.UserID == userID);
				if (user == null || user.Password != password) throw new DispatchFault("用户名或密码错误");
				return SignIn(user);
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<UserInfo>> GetUserInfoCompleted;
		public void GetUserInfoAsync(object userState)
		{
			Run(GetUserInfoCompleted, userState, () =>
			{
				var user = Caller();
				return new UserInfo { UserID = user.UserID, UserName = user.UserName, Mobile = user.Mobile };
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> ChangePasswordCompleted;
		public void ChangePasswordAsync(string oldPassword, string newPassword, object userState)
		{
			Run(ChangePasswordCompleted, userState, () =>
			{
				var user = Caller();
				if (user.Password != oldPassword) throw new DispatchFault("旧密码错误");
				user.Password = newPassword;
				return "密码修改成功";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> ValidateUserIDCompleted;
		public void ValidateUserIDAsync(string userID, string userName, string mobileNo, string idCard, object userState)
		{
			Run(ValidateUserIDCompleted, userState, () =>
			{
				var user = Data.Users.FirstOrDefault(u => u.UserID == userID);
				if (user == null || (!string.IsNullOrEmpty(userName) && userName != user.UserName) || Last6(user.Mobile) != mobileNo || Last6(user.IdCard) != idCard)
					throw new DispatchFault("身份信息不符");
				Validated.Add(userID);
				return "身份验证成功";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> ResetPasswordCompleted;
		public void ResetPasswordAsync(string userID, string newPassword, object userState)
		{
			Run(ResetPasswordCompleted, userState, () =>
			{
				if (!Validated.Remove(userID)) throw new DispatchFault("请先验证身份");
				Data.Users.First(u => u.UserID == userID).Password = newPassword;
				return "密码重置成功";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> PostAdviceCompleted;
		public void PostAdviceAsync(string advice, object userState)
		{
			PostDetailAdvice(PostAdviceCompleted, advice, new FileItem[0], userState);
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> PostDetailAdviceCompleted;
		public void PostDetailAdviceAsync(string advice, FileItem[] items, object userState)
		{
			PostDetailAdvice(PostDetailAdviceCompleted, advice, items, userState);
		}

		void PostDetailAdvice(EventHandler<DispatchCompletedEventArgs<string>> completed, string advice, FileItem[] items, object userState)
		{
			Run(completed, userState, () =>
			{
				if (string.IsNullOrWhiteSpace(advice)) throw new DispatchFault("意见内容为空");
				Data.Advices.Add(new ServerAdvice { UserID = CredentialSoapHeaderValue == null ? null : CredentialSoapHeaderValue.UserID, Text = advice, Files = items });
				return "意见已提交，谢谢";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> GetDutyStateCompleted;
		public void GetDutyStateAsync(object userState)
		{
			Run(GetDutyStateCompleted, userState, () =>
			{
				var userID = Caller().UserID;
				var last = Data.DutyLogs.Where(l => l.UserID == userID && l.SignTime.Date == DateTime.Today).OrderBy(l => l.SignTime).LastOrDefault();
				return last == null ? "未签到" : last.SignType;
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> OnDutyDetailCompleted;
		public void OnDutyDetailAsync(Position position, object userState)
		{
			Run(OnDutyDetailCompleted, userState, () => AddDutyLog("签到", position));
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> OffDutyDetailCompleted;
		public void OffDutyDetailAsync(Position position, object userState)
		{
			Run(OffDutyDetailCompleted, userState, () => AddDutyLog("签退", position));
		}

		public event EventHandler<DispatchCompletedEventArgs<SignDutyLog[]>> GetDutyLogCompleted;
		public void GetDutyLogAsync(int dayBefore, object userState)
		{
			Run(GetDutyLogCompleted, userState, () =>
			{
				var userID = Caller().UserID;
				var from = DateTime.Today.AddDays(-dayBefore);
				return Data.DutyLogs.Where(l => l.UserID == userID && l.SignTime >= from).OrderBy(l => l.SignTime)
					.Select(l => new SignDutyLog { SignTime = l.SignTime, SignType = l.SignType }).ToArray();
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> GetSplitItemsNumbersCompleted;
		public void GetSplitItemsNumbersAsync(object userState)
		{
			Run(GetSplitItemsNumbersCompleted, userState, () => ItemsIn("pending").Length + "," + ItemsIn("received").Length + "," + ItemsIn("completed").Length);
		}

		public event EventHandler<DispatchCompletedEventArgs<string[]>> GetPendingItemsCompleted;
		public void GetPendingItemsAsync(object userState)
		{
			Run(GetPendingItemsCompleted, userState, () => ItemsIn("pending").Select(i => i.ExternalCode).ToArray());
		}

		public event EventHandler<DispatchCompletedEventArgs<AssignItem[]>> GetPendingItemInfosCompleted;
		public void GetPendingItemInfosAsync(object userState)
		{
			Run(GetPendingItemInfosCompleted, userState, () => ItemsIn("pending").Select(Info).ToArray());
		}

		public event EventHandler<DispatchCompletedEventArgs<string[]>> GetReceivedItemsCompleted;
		public void GetReceivedItemsAsync(object userState)
		{
			Run(GetReceivedItemsCompleted, userState, () => ItemsIn("received").Select(i => i.ExternalCode).ToArray());
		}

		public event EventHandler<DispatchCompletedEventArgs<AssignItem[]>> GetReceivedItemInfosCompleted;
		public void GetReceivedItemInfosAsync(object userState)
		{
			Run(GetReceivedItemInfosCompleted, userState, () => ItemsIn("received").Select(Info).ToArray());
		}

		public event EventHandler<DispatchCompletedEventArgs<AssignItem[]>> GetCompletedItemInfosCompleted;
		public void GetCompletedItemInfosAsync(object userState)
		{
			Run(GetCompletedItemInfosCompleted, userState, () => ItemsIn("completed").Select(Info).ToArray());
		}

		public event EventHandler<DispatchCompletedEventArgs<AssignItem>> GetItemInforCompleted;
		public void GetItemInforAsync(string fullItemDisplay, object userState)
		{
			Run(GetItemInforCompleted, userState, () => Info(Item(fullItemDisplay)));
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> AcceptItemCompleted;
		public void AcceptItemAsync(string fullItemDisplay, object userState)
		{
			Run(AcceptItemCompleted, userState, () =>
			{
				Item(fullItemDisplay, "pending").State = "received";
				return "接单成功";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> RefuseItemCompleted;
		public void RefuseItemAsync(string fullItemDisplay, string remark, object userState)
		{
			Run(RefuseItemCompleted, userState, () =>
			{
				var item = Item(fullItemDisplay, "pending");
				item.State = "refused";
				item.Remark = remark;
				return "已拒单";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> ChangeItemCompleted;
		public void ChangeItemAsync(string fullItemDisplay, string remark, object userState)
		{
			Run(ChangeItemCompleted, userState, () =>
			{
				var item = Item(fullItemDisplay, "pending", "received");
				item.State = "changed";
				item.Remark = remark;
				return "已申请改派";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> TestIOCompleted;
		public void TestIOAsync(object userState)
		{
			Run(TestIOCompleted, userState, () => "连接正常，" + Caller().UserName);
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> AddTestItemCompleted;
		public void AddTestItemAsync(object userState)
		{
			Run(AddTestItemCompleted, userState, () =>
			{
				var code = "TEST" + (Data.Items.Count + 1);
				Data.Items.Add(new ServerItem { ExternalCode = code, NewtonID = code, Code = Caller().UserID, State = "pending", CustomerID = code, CustomerName = "测试客户" });
				return code;
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> SignUpDetalCompleted;
		public void SignUpDetalAsync(string itemFullDisplay, Position position, object userState)
		{
			Run(SignUpDetalCompleted, userState, () =>
			{
				Item(itemFullDisplay, "received").SignUpPosition = position;
				return "到场签到成功";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> DAQItemCompleted;
		public void DAQItemAsync(string itemFullDisplay, DataDetail detail, FileItem[] files, object userState)
		{
			Run(DAQItemCompleted, userState, () =>
			{
				AddDetail(itemFullDisplay, detail, files);
				return "提交成功";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> DAQItemWithCodeCompleted;
		public void DAQItemWithCodeAsync(string itemFullDisplay, DataDetail detail, FileItem[] files, object userState)
		{
			Run(DAQItemWithCodeCompleted, userState, () => AddDetail(itemFullDisplay, detail, files));
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> CompleteItemCompleted;
		public void CompleteItemAsync(string itemFullDisplay, object userState)
		{
			Run(CompleteItemCompleted, userState, () =>
			{
				Item(itemFullDisplay, "received").State = "completed";
				return "工单已完成";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<bool>> HasMachineWordCompleted;
		public void HasMachineWordAsync(object userState)
		{
			Run(HasMachineWordCompleted, userState, () =>
			{
				var userID = Caller().UserID;
				return Data.Items.Where(i => i.Code == userID).SelectMany(i => i.Details).Any(d => !string.IsNullOrEmpty(d.MachinePassword));
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> SendMessageCompleted;
		public void SendMessageAsync(string itemFullDisplay, object userState)
		{
			Run(SendMessageCompleted, userState, () =>
			{
				var item = Item(itemFullDisplay, "received");
				item.SatisCode = NewCode();
				SendSms(item.CustomerMobile, item.SatisCode);
				return item.CustomerMobile + "," + item.CustomerName;
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> CompleteItemBySmsCompleted;
		public void CompleteItemBySmsAsync(string itemFullDisplay, string satisCode, object userState)
		{
			Run(CompleteItemBySmsCompleted, userState, () =>
			{
				var item = Item(itemFullDisplay, "received");
				if (item.SatisCode == null || item.SatisCode != satisCode) throw new DispatchFault("验证码错误");
				item.State = "completed";
				return "工单已完成";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> CancelItemDetailCompleted;
		public void CancelItemDetailAsync(string detailID, object userState)
		{
			Run(CancelItemDetailCompleted, userState, () =>
			{
				Detail(detailID).State = "cancelled";
				return "已撤销";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> ReturnItemDetailCompleted;
		public void ReturnItemDetailAsync(string detailID, object userState)
		{
			Run(ReturnItemDetailCompleted, userState, () =>
			{
				Detail(detailID).State = "returned";
				return "已退回";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<string>> UpdateMachinePasswordCompleted;
		public void UpdateMachinePasswordAsync(string itemFullDisplay, string detailID, string password, object userState)
		{
			Run(UpdateMachinePasswordCompleted, userState, () =>
			{
				var detail = Item(itemFullDisplay).Details.FirstOrDefault(d => d.DetailID == detailID);
				if (detail == null) throw new DispatchFault("记录不存在");
				detail.MachinePassword = password;
				return "机器密码已更新";
			});
		}

		public event EventHandler<DispatchCompletedEventArgs<CascadeItems>> GetRepairTroubleCompleted;
		public void GetRepairTroubleAsync(bool isxjd, object userState)
		{
			Run(GetRepairTroubleCompleted, userState, () => Data.RepairTroubles);
		}

		public event EventHandler<DispatchCompletedEventArgs<CascadeItems>> GetRepairItemCompleted;
		public void GetRepairItemAsync(bool isxjd, object userState)
		{
			Run(GetRepairItemCompleted, userState, () => isxjd ? Data.RepairParts : Data.RepairItems);
		}

		public event EventHandler<DispatchCompletedEventArgs<AppVersion>> GetVersionCompleted;
		public void GetVersionAsync(object userState)
		{
			Run(GetVersionCompleted, userState, () => Data.Version);
		}
	}
}
