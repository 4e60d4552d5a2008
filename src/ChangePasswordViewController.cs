using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;
using System.IO;

namespace PelsaVo
{
	[Register("ChangePasswordViewController")]
	class ChangePasswordViewController : UIViewController
	{
		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();
			
			// Release any cached data, images, etc that aren't in use.
		}
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            initializeData();
            assignEvent();
        }

        private void initializeData()
        {
            textUserID.Text = Preferences.UserID;

            textUserID.Delegate = new myTextDelegate();
            textOldPassword.Delegate = new myTextDelegate();
            textNewPassword.Delegate = new myTextDelegate();
            textConfirmPassword.Delegate = new myTextDelegate();
        }
        private void assignEvent()
        {
            btPost.TouchUpInside += (sender, e) =>
            {
                var oldPassword = textOldPassword.Text;
                var newPassword = textNewPassword.Text;
                var confirmPassword = textConfirmPassword.Text;

                if (String.IsNullOrWhiteSpace(oldPassword))
                {
                    var alert = UIAlertController.Create("提示", "旧密码不可为空", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }

                if (String.IsNullOrWhiteSpace(newPassword))
                {
                    var alert = UIAlertController.Create("提示", "新密码不可为空", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }
                if (!newPassword.Equals(confirmPassword))
                {
                    var alert = UIAlertController.Create("提示", "新密码与确认密码不一致", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }

                App.Task.DoChangePassword(Preferences.UserID, oldPassword, newPassword, OnPasswordChanged);
            };
            btCancel.TouchUpInside += (sender, e) =>
            {
                BackToMainView();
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
        UIButton btCancel { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btPost { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textConfirmPassword { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textNewPassword { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textOldPassword { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textUserID { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (btCancel != null)
            {
                btCancel.Dispose();
                btCancel = null;
            }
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
            if (textNewPassword != null)
            {
                textNewPassword.Dispose();
                textNewPassword = null;
            }
            if (textOldPassword != null)
            {
                textOldPassword.Dispose();
                textOldPassword = null;
            }
            if (textUserID != null)
            {
                textUserID.Dispose();
                textUserID = null;
            }
        }

        private void OnSuccessConfirmed(object sender, EventArgs e)
        {
            BackToMainView();
        }

        private void OnFailureConfirmed(object sender, EventArgs e)
        {
            BackToMainView();
        }
        private void OnPasswordChanged(bool success, String message)
        {
            var alert = UIAlertController.Create(message, null, UIAlertControllerStyle.Alert);
            if (success)
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, action => OnSuccessConfirmed(action, EventArgs.Empty)));
            }
            else
            { 
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, action => OnFailureConfirmed(action, EventArgs.Empty)));
            }
            PresentViewController(alert, true, null);
        }

        class myTextDelegate : UITextFieldDelegate
        {
            public myTextDelegate()
            {
            }
        }
    }
}
