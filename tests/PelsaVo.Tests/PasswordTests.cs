/*
 * Covers sign-in, password change and identity-checked password reset as a user types them,
 * checking alerts, screens and where the signed-in ID is kept.
 */
using System.Linq;
using Xunit;

namespace PelsaVo.Tests
{
	public class PasswordTests
	{
		[Fact]
		public void SignInNamesTheUserOrAlertsTheRefusal()
		{
			Phone.New();
			// The first tap has an empty ID and is stopped with the "ID may not be empty" alert,
			// then a wrong password is refused, and then the right one reaches the tab bar.
			var output = Phone.Run("tap btLogin", "type textUserID u001", "type textPassword wrong", "tap btLogin", "type textPassword 123456", "tap btLogin");
			Assert.Contains("alert: 提示 | 员工编号不可为空 | OK\nalert: 用户名或密码错误 |  | OK\nscreen: IndexTabBarController\n", output);
			// A successful sign-in records the ID in three places: AppDelegate.Login, Login.Code
			// and the saved Preferences.
			Assert.Equal("u001", AppDelegate.Login.UserID);
			Assert.Equal("u001", Login.Code);
			Assert.Equal("u001", Preferences.UserID);
		}

		[Fact]
		public void ChangedPasswordReplacesTheOldOne()
		{
			Phone.New();
			// The first post has a confirmation that does not match and is refused, and the second
			// matches and succeeds.
			var output = Phone.Run(Phone.SignIn("u002", "654321").Concat(new[] {
				"open ChangePasswordViewController", "type textOldPassword 654321", "type textNewPassword n3w", "type textConfirmPassword other", "tap btPost",
				"type textConfirmPassword n3w", "tap btPost", "button 0" }).ToArray());
			Assert.Contains("alert: 提示 | 新密码与确认密码不一致 | OK\nalert: 密码修改成功 |  | OK\nscreen: IndexTabBarController\n", output);

			// After the change, the old password is refused and the new one signs in, in a single
			// run.
			output = Phone.Run(Phone.SignIn("u002", "654321").Concat(Phone.SignIn("u002", "n3w")).ToArray());
			Assert.Contains("alert: 用户名或密码错误 |  | OK\nscreen: PelsaVoViewController\nscreen: IndexTabBarController\n", output);
		}

		/// <summary>The ID card and mobile differ in their last six digits, so this fails if
		/// DoValidateUser hands them to the server in the wrong order.</summary>
		[Fact]
		public void ValidatedUserResetsThePasswordAndIsSignedOut()
		{
			Phone.New();
			// The first ID card value is rejected with "identity does not match", and the second
			// one passes and leads to the reset screen.
			var output = Phone.Run("open ValidateUserViewController", "type textUserID u003", "type textUserName 王五", "type textIdCard 123456", "type textMobileNo 003333", "tap btPost", "button 0",
				"type textIdCard 03901X", "tap btPost", "button 0", "type textPassword r3set", "type textConfirmPassword r3set", "tap btPost");
			Assert.Contains("alert: 提示信息 | 身份信息不符 | 确定\nalert: 提示信息 | 身份验证成功 | 确定\nscreen: ResetPasswordViewController\nalert: 密码重置成功 |  | OK\n", output);
			// A completed reset leaves nobody signed in.
			Assert.Null(AppDelegate.Login);

			output = Phone.Run(Phone.SignIn("u003", "r3set"));
			Assert.EndsWith("screen: IndexTabBarController\n", output);
		}
	}
}
