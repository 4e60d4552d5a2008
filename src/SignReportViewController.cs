using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
    [Register("SignReportViewController")]
    class SignReportViewController : UIViewController
    {
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            myTable.Source = new SignReportSource();
            AssignEvent();
        }

        private void AssignEvent()
        {
            btSearch.TouchUpInside += (sender, e) => GetNewData();
            myPicker.ValueChanged += (sender, e) =>
            {
                var date = ((DateTime)myPicker.Date).ToLocalTime();
                lbDate.Text = date.Year + "/" + (date.Month < 10 ? ("0" + date.Month) : date.Month + "") + "/" + (date.Day < 10 ? ("0" + date.Day) : date.Day + "");
            };
            btText.TouchUpInside += (sender, e) =>
            {
                if (myPicker.Hidden)
                {
                    myPicker.Hidden = false;
                    btText.SetTitle("关闭", UIControlState.Normal);
                }
                else
                {
                    myPicker.Hidden = true;
                    btText.SetTitle("月份", UIControlState.Normal);
                }
            };
        }

        void GetNewData()
        {
            App.Task.DoGetSignDutyLog(Preferences.UserID, lbDate.Text.Replace("/", ""), OnSignDutyLogLoaded);
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btSearch { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btText { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel lbDate { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIDatePicker myPicker { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView myTable { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (btSearch != null)
            {
                btSearch.Dispose();
                btSearch = null;
            }
            if (btText != null)
            {
                btText.Dispose();
                btText = null;
            }
            if (lbDate != null)
            {
                lbDate.Dispose();
                lbDate = null;
            }
            if (myPicker != null)
            {
                myPicker.Dispose();
                myPicker = null;
            }
            if (myTable != null)
            {
                myTable.Dispose();
                myTable = null;
            }
        }

        void OnSearchConfirmed(object sender, EventArgs e)
        {
            myTable.Source = new SignReportSource();
            myTable.ReloadData();
        }

        void OnSearchCanceled(object sender, EventArgs e)
        {
            myTable.Source = new SignReportSource();
            myTable.ReloadData();
        }

        void OnSignDutyLogLoaded(bool success, string message, SignDutyLog[] dutyLog)
        {
            var alert = UIAlertController.Create(message, null, UIAlertControllerStyle.Alert);
            if (success)
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                var signReport = myTable.Source as SignReportSource;
                signReport.SetData(dutyLog);
                myTable.ReloadData();
            }
            else
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                var signReport = myTable.Source as SignReportSource;
                signReport.SetData(dutyLog);
                myTable.ReloadData();

            }
            PresentViewController(alert, true, null);
        }
    }
}
