using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;
using System.IO;
namespace PelsaVo
{
	[Register("ResetPasswordViewController")]
	class ResetPasswordViewController : UIViewController
	{
		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();
			
			// Release any cached data, images, etc that aren't in use.
		}
        public string UserID { set; get; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            AssignEvent();
        }

        private void AssignEvent()
        {
            btPost.TouchUpInside += (sender, e) =>
            {
                var userId = UserID;
                var password = textPassword.Text;
                var confirmPassword = textConfirmPassword.Text;

                if (String.IsNullOrWhiteSpace(userId))
                {
                    var alert = UIAlertController.Create("提示", "员工编号不可为空", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }
                if (String.IsNullOrWhiteSpace(password))
                {
                    var alert = UIAlertController.Create("提示", "密码不可为空", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }
                if (!password.Equals(confirmPassword))
                {
                    var alert = UIAlertController.Create("提示", "密码与确认密码不一致", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }

                App.Task.DoResetPassword(userId, password, OnPasswordReset);
            };
            this.NavigationItem.HidesBackButton = true;
        }
        private void BackToMainView()
        {
            var sb = UIStoryboard.FromName("Main", null);
            var root = sb.InstantiateViewController("IndexTabBarController");
            ViewControllerUtil.ChangeRoot(root);
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btPost { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textConfirmPassword { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textPassword { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (btPost != null)
            {
                btPost.Dispose();
                btPost = null;
            }
            if (textConfirmPassword != null)
            {
                textConfirmPassword.Dispose();
                textConfirmPassword = null;
            }
            if (textPassword != null)
            {
                textPassword.Dispose();
                textPassword = null;
            }
        }

        private void OnResetConfirmed(object sender, EventArgs e)
        {
            BackToMainView();
        }
        private void OnPasswordReset(bool success,String message)
        {
            var alert = UIAlertController.Create(message,null,UIAlertControllerStyle.Alert);
            if (success)
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, action => OnResetConfirmed(action, EventArgs.Empty)));
                AppDelegate.Login = null;
            }
            else
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
            }
            PresentViewController(alert, true, null);
        }
	}
}
