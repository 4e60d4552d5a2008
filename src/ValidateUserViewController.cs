using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using System.Threading.Tasks;

namespace PelsaVo
{
	[Register("ValidateUserViewController")]
	class ValidateUserViewController : UIViewController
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

            AssignEvent();
        }


        private void AssignEvent()
        {
            btPost.TouchUpInside += (sender, e) =>
            {
                if (String.IsNullOrWhiteSpace(textUserID.Text))
                {
                    var alert = UIAlertController.Create("提示", "工号不可为空,请输入", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }

                if (!String.IsNullOrWhiteSpace(textUserName.Text) && String.IsNullOrWhiteSpace(textIdCard.Text))
                {
                    var alert = UIAlertController.Create("提示", "身份证后六位不可为空", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }

                if (!String.IsNullOrWhiteSpace(textUserName.Text) && String.IsNullOrWhiteSpace(textMobileNo.Text))
                {
                    var alert = UIAlertController.Create("提示", "手机号后六位不可为空", UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    PresentViewController(alert, true, null);
                    return;
                }
                App.Task.DoValidateUser(textUserID.Text, textUserName.Text, textIdCard.Text, textMobileNo.Text, (success, message) =>
                {
                    var alert = new UIAlertView("提示信息", message, null, "确定");
                    alert.Clicked += (asender, ae) =>
                    {
                        if (success)
                        {
                            var sb = UIStoryboard.FromName("Main", null);
                            var view = sb.InstantiateViewController("ResetPasswordViewController") as ResetPasswordViewController;
                            view.UserID = textUserID.Text;
                            this.NavigationController.PushViewController(view, true);
                        }
                    };
                    alert.Show();
                });
            };
            this.NavigationItem.HidesBackButton = true;
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btPost { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textIdCard { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textMobileNo { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textUserID { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textUserName { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (btPost != null)
            {
                btPost.Dispose();
                btPost = null;
            }
            if (textIdCard != null)
            {
                textIdCard.Dispose();
                textIdCard = null;
            }
            if (textMobileNo != null)
            {
                textMobileNo.Dispose();
                textMobileNo = null;
            }
            if (textUserID != null)
            {
                textUserID.Dispose();
                textUserID = null;
            }
            if (textUserName != null)
            {
                textUserName.Dispose();
                textUserName = null;
            }
        }

        private void OnBackClicked(object sender, EventArgs e)
        {
            this.NavigationController.PopViewControllerAnimated(true);
        }
	}
}
