/*
 * Drives DispatchServer.Current directly, with no screens, through password and SMS sign-in, duty
 * sign-in and sign-out, order states, machine passwords, SMS completion and the version check.
 * Each test reads the values its callbacks captured as soon as the call returns, so it relies on
 * the callbacks having run by then. Phone.StartApp clears the server instance before each
 * scenario. The server's data in DispatchService.Data is what the expected names, numbers and URLs
 * are taken from.
 */
using System.Linq;
using System.Text.RegularExpressions;
using PelsaVo.DispatchApi;
using Xunit;

namespace PelsaVo.Tests
{
	/// <summary>Each call's result, as act gets it.</summary>
	public class DispatchServerTests
	{
		/// <summary>
		/// Reads DispatchServer.Current on every use rather than keeping it, so the tests follow
		/// whatever instance is current after Phone.StartApp clears the static _current field.
		/// </summary>
		static DispatchServer Server { get { return DispatchServer.Current; } }

		/// <summary>
		/// Turns a (success, message) callback into one string that an assertion can compare, e.g.
		/// success true with "签到成功" gives "ok: 签到成功". If the callback never runs, the result is
		/// null and the comparison fails.
		/// </summary>
		static string Call(System.Action<System.Action<bool, string>> call)
		{
			string answer = null;
			// Each invocation overwrites answer, so if the callback fires more than once, only its
			// last message is returned.
			call((success, message) => answer = (success ? "ok: " : "refused: ") + message);
			return answer;
		}

		/// <summary>
		/// Restarts the app and checks that the login reports the user's name as listed in the
		/// server data. First throws if userID is not among DispatchService.Data.Users.
		/// </summary>
		static void SignIn(string userID, string password)
		{
			Phone.StartApp();
			Assert.Equal("ok: " + DispatchService.Data.Users.First(u => u.UserID == userID).UserName, Call(act => Server.UserLoginAsync(userID, password, act)));
		}

		[Fact]
		public void SignInByPasswordOrSmsCode()
		{
			Phone.StartApp();
			// Before any login, a server call is refused with the "please sign in" message.
			Assert.Equal("refused: 请先登录", Call(act => Server.TestIOAsync(act)));
			Assert.Equal("refused: 用户名或密码错误", Call(act => Server.UserLoginAsync("u001", "654321", act)));
			Assert.False(Server.IsLogin);

			MobileUserLoginInfo info = null;
			// Capture collects the console output, which is where the text of the sent SMS can be
			// read.
			var sms = Phone.Capture(() => Server.LoginByMobileAsync("13800001111", "device", "", "sms", i => info = i));
			Assert.True(info.Success);
			var code = Regex.Match(sms, @"SMS to 13800001111: (\d{6})").Groups[1].Value;
			// Picks a code that cannot equal the real one: 111111 if the sent code happens to be
			// 000000, otherwise 000000.
			Server.CheckSMSAsync("13800001111", code == "000000" ? "111111" : "000000", i => info = i);
			Assert.Equal("验证码错误", info.Message);
			// The correct code signs in the user who owns this mobile number, u001.
			Server.CheckSMSAsync("13800001111", code, i => info = i);
			Assert.True(Server.IsLogin);
			Assert.Equal("u001", Server.User.UserID);
			UserInfo user = null;
			Server.GetUserInfoAsync(u => user = u);
			Assert.Equal("张三", user.UserName);
		}

		[Fact]
		public void DutyLogWrittenIsReadBack()
		{
			SignIn("u004", "000000");
			Assert.Equal("ok: 签到成功", Call(act => Server.OnDutyDetailAsync(new Position { Latitude = 39.9, Longitude = 116.4 }, act)));
			Assert.Equal("ok: 签到", Call(act => Server.GetDutyStateAsync(act)));
			Assert.Equal("ok: 签退成功", Call(act => Server.OffDutyDetailAsync(new Position(), act)));
			SignDutyLog[] logs = null;
			// Both entries come back in the order they were written, sign-in first.
			Server.GetDutyLogAsync(0, (success, message, result) => logs = result);
			Assert.Equal(new[] { "签到", "签退" }, logs.Select(l => l.SignType));
		}

		[Fact]
		public void ItemMovesFromPendingToReceivedToCompleted()
		{
			SignIn("u004", "000000");
			AssignItem item = null;
			string message = null;
			Server.GetItemInforAsync("EXT999", (success, m, result) => message = m);
			Assert.Equal("工单不存在", message);
			// Completing EXT003 before it has been accepted is refused, so accepting must come
			// first.
			Assert.Equal("refused: 工单当前状态不可办理此项", Call(act => Server.CompleteItemAsync("EXT003", act)));

			Assert.Equal("ok: 接单成功", Call(act => Server.AcceptItemAsync("EXT003", act)));
			string[] received = null;
			Server.GetReceivedItemsAsync((success, m, result) => received = result);
			Assert.Contains("EXT003", received);
			Assert.Equal("ok: 工单已完成", Call(act => Server.CompleteItemAsync("EXT003", act)));
			AssignItem[] completed = null;
			Server.GetCompletedItemInfosAsync((success, m, result) => completed = result);
			item = completed.Single(i => i.ExternalCode == "EXT003");
			Assert.Equal("吴先生", item.Repair[0].Customer.Name);

			string added = null;
			// The new order's code arrives as the callback message, and that code is then looked
			// for among the pending orders.
			Server.AddTestItemAsync((success, m) => added = m);
			string[] pending = null;
			Server.GetPendingItemsAsync((success, m, result) => pending = result);
			Assert.Contains(added, pending);

			string[] numbers = null;
			Server.GetSplitItemsNumbersAsync((success, m, result) => numbers = result);
			Assert.Equal(3, numbers.Length);
		}

		[Fact]
		public void DetailPostedGetsMachinePasswordAndSmsCompletion()
		{
			SignIn("u004", "000000");
			string[] codes = null;
			// Posts a detail with no files, and the first returned code is passed on as the code
			// for the machine password update.
			Server.DAQItemWithCodeAsync("EXT004", new DataDetail { InnerUnitBarcode = "IN1" }, new FileItem[0], (success, m, result) => codes = result);
			Assert.Equal("ok: 机器密码已更新", Call(act => Server.UpdateMachinePasswordAsync("EXT004", codes[0], "1234", act)));
			// The answer comes back as the message text "True", and the same fact is also set on
			// GlobalData.Current.
			Assert.Equal("ok: True", Call(act => Server.HasMachineWordAsync(act)));
			Assert.True(GlobalData.Current.HasMachinePassword);

			string mobile = null, name = null;
			// The callback's third and fourth arguments are the order customer's mobile and name,
			// and the code is read from the captured SMS text.
			var sms = Phone.Capture(() => Server.SendMessageAsync("EXT004", (success, m, a, b) => { mobile = a; name = b; }));
			Assert.Equal("13900004444", mobile);
			Assert.Equal("郑女士", name);
			var code = Regex.Match(sms, @"SMS to 13900004444: (\d{6})").Groups[1].Value;
			Assert.Equal("refused: 验证码错误", Call(act => Server.CompleteItemBySmsAsync("EXT004", "x", act)));
			Assert.Equal("ok: 工单已完成", Call(act => Server.CompleteItemBySmsAsync("EXT004", code, act)));
		}

		[Fact]
		public void NewerServerVersionAsksForUpdate()
		{
			Phone.StartApp();
			bool needUpdate = false;
			// Besides the need flag in the callback, the call fills GlobalData.Current with the
			// remark and URL from the server's version data.
			Server.Version((success, message, need, force, url) => needUpdate = need);
			Assert.True(needUpdate);
			Assert.True(GlobalData.Current.NeedUpdate);
			Assert.Equal("修复已知问题", GlobalData.Current.VersionRemark);
			Assert.Equal(DispatchService.Data.Version.Url, GlobalData.Current.UpdateUrl);
		}
	}
}
