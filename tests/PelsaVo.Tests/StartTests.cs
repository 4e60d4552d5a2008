/*
 * Checks that the app opens on the sign-in screen and that a screen stops a post when a required
 * field is empty.
 */
using Xunit;

namespace PelsaVo.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsOnSignInScreenAndScreensCheckTheirFields()
		{
			Phone.New();
			// The first "show" prints the empty sign-in screen, and posting an empty
			// change-password form raises the "old password may not be empty" alert.
			var output = Phone.Run("show", "open ChangePasswordViewController", "tap btPost");
			Assert.StartsWith("screen: PelsaVoViewController\nscreen: PelsaVoViewController\n  textUserID: \n  textPassword: \n", output);
			Assert.Contains("screen: ChangePasswordViewController\nalert: 提示 | 旧密码不可为空 | OK\n", output);
		}
	}
}
