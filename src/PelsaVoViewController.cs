/*
 * The sign-in screen checks that both fields are filled in and then asks App.Task.DoLogin to sign
 * in. On success it copies the signed-in user into AppDelegate, Login and Preferences. It then
 * replaces the window's root with the tab bar controller.
 */
using System;
using Foundation;
using UIKit;

namespace PelsaVo
{
	/// <summary>
	/// The sign-in screen, shown at start.
	/// </summary>
	[Register("PelsaVoViewController")]
	class PelsaVoViewController : UIViewController
	{
		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			btLogin.TouchUpInside += (sender, e) =>
			{
				// A blank or whitespace-only field stops here with an alert and no request is
				// sent. The user ID is checked first, so at most one alert shows.
				if (String.IsNullOrWhiteSpace(textUserID.Text))
				{
					var alert = UIAlertController.Create("提示", "员工编号不可为空", UIAlertControllerStyle.Alert);
					alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
					PresentViewController(alert, true, null);
					return;
				}
				if (String.IsNullOrWhiteSpace(textPassword.Text))
				{
					var alert = UIAlertController.Create("提示", "密码不可为空", UIAlertControllerStyle.Alert);
					alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
					PresentViewController(alert, true, null);
					return;
				}
				App.Task.DoLogin(textUserID.Text, textPassword.Text, OnLogin);
			};
		}

		private void OnLogin(bool success, String message)
		{
			if (!success)
			{
				// The service's message becomes the alert title.
				var alert = UIAlertController.Create(message, null, UIAlertControllerStyle.Alert);
				alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
				PresentViewController(alert, true, null);
				return;
			}
			AppDelegate.Login = DispatchServer.Current.User;
			Login.Code = AppDelegate.Login.UserID;
			Preferences.UserID = AppDelegate.Login.UserID;
			// ChangeRoot without a second view only swaps the root, so this sign-in screen leaves
			// the window.
			ViewControllerUtil.ChangeRoot(UIStoryboard.FromName("Main", null).InstantiateViewController("IndexTabBarController"));
		}

		[Outlet]
		UITextField textUserID { get; set; }

		[Outlet]
		UITextField textPassword { get; set; }

		[Outlet]
		UIButton btLogin { get; set; }
	}
}
