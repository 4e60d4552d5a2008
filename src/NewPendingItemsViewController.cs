using System;
using System.CodeDom.Compiler;
using PelsaVo.DispatchApi;
using Foundation;
using UIKit;
using System.IO;
using System.Linq;


namespace PelsaVo
{
    [Register("NewPendingItemsViewController")]
    class NewPendingItemsViewController : UIViewController
    {
        public NSString CellID {
            private set;
            get;
        }

        public AssignItem[] MyItems { get; private set; }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            Preferences.UpDataWork = false;
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
            this.TableView.Source = new NewRepairDataSource(this, MyItems);
            this.TableView.ReloadData();
        }

        public override void ViewDidLayoutSubviews()
        {
            base.ViewDidLayoutSubviews();
            LoadDataByInstallStatus(Preferences.CurrentInstallStatus);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            CellID = new NSString("PendingItem");
            var dbAdapter = new DbAdapter();
            MyItems = dbAdapter.Query_newRepair(Login.Code);
            GetLabelText(MyItems);
            TableView.Source = new NewRepairDataSource(this, MyItems);
            TableView.ReloadData();
        }

        void LoadData(bool success, String message, AssignItem[] result)
        {
            var alert = UIAlertController.Create(message, null, UIAlertControllerStyle.Alert);
            if (success)
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                GetLabelText(result);
                MyItems = result;
                TableView.Source = new NewRepairDataSource(this, MyItems);
                TableView.ReloadData();
            }
            else
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
            }

            PresentViewController(alert, true, null);
        }

        /// <summary>
        /// Counts the orders' activities by install status.
        /// </summary>
        void GetLabelText(AssignItem[] result)
        {
            var activities = result.SelectMany(item => item.Repair).SelectMany(repair => repair.Activity).ToArray();
            AppDelegate.DutyInfo.BaseNum = activities.Count(activity => activity.InstallStatus == InstallStatus.DEEM);
            AppDelegate.DutyInfo.BendNum = activities.Count(activity => activity.InstallStatus == InstallStatus.REC);
            lbSum.Text = "合计：" + (AppDelegate.DutyInfo.BaseNum + AppDelegate.DutyInfo.BendNum) + "单";
        }

        public void SetInstallStatus(InstallStatus installStatus)
        {
            Preferences.CurrentInstallStatus = installStatus;
        }

        public void LoadDataByInstallStatus(InstallStatus installStatus)
        {
            if (installStatus == InstallStatus.DEEM)
            {
                lbDetail.Text = "人为：" + AppDelegate.DutyInfo.BaseNum + "单";
            }
            else if (installStatus == InstallStatus.REC)
            {
                lbDetail.Text = "上门：" + AppDelegate.DutyInfo.BendNum + "单";
            }
        }

        public void CloseItem(String itemDisplay)
        {
            String[] parts = itemDisplay.Split(new string[] { "<shipTo>" }, StringSplitOptions.RemoveEmptyEntries);
            String itemCode = parts[0];
            String customerName = parts[1];

            Boolean isClosed = false;
            String closeMessage = "";
            for (int i = 0; i < MyItems.Length; i++)
            {
                if (itemCode == MyItems[i].ExternalCode)
                {

                    Repair[] repairs = MyItems[i].Repair;

                    for (int j = 0; j < repairs.Length; j++)
                    {

                        if (customerName == repairs[j].Customer.Name)
                        {

                            Activity[] activities = repairs[j].Activity;

                            for (int k = 0; k < activities.Length; k++)
                            {
                                if (Preferences.CurrentInstallStatus == activities[k].InstallStatus)
                                {
                                    activities[k].InstallStatus = InstallStatus.CLOSE;
                                    repairs[j].CheckinTime = null;

                                    if (Preferences.CurrentInstallStatus == InstallStatus.DEEM)
                                    {
                                        closeMessage = "该工单已关闭 ";
                                        AppDelegate.DutyInfo.BaseNum = AppDelegate.DutyInfo.BaseNum - 1;
                                        repairs[j].DataDetail.IsBase = false;
                                    }
                                    else
                                    {
                                        closeMessage = "该工单已完成 ";
                                        AppDelegate.DutyInfo.BendNum = AppDelegate.DutyInfo.BendNum - 1;
                                    }

                                    var dbAdapter = new DbAdapter();
                                    dbAdapter.Update_Repair(repairs[j], MyItems[i].NewtonID, MyItems[i].Code);

                                    isClosed = true;
                                    break;
                                }
                            }

                            if (isClosed)
                            {
                                closeMessage = closeMessage + " \n " + DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                            }
                            else
                            {
                                closeMessage = "该工单已关闭 ";
                                break;
                            }

                            var fileAdapter = new FileAdapter();
                            fileAdapter.Delete_File(repairs[j].Customer.CustomerID);
                            fileAdapter.DeleteTempFile("data_" + repairs[j].Customer.CustomerID);
                            fileAdapter.DeleteTempFile("perform_" + repairs[j].Customer.CustomerID);
                            fileAdapter.DeleteTempFile("dialog_" + repairs[j].Customer.CustomerID);
                            Preferences.IsCurrentPage = false;

                            var alert = UIAlertController.Create(closeMessage, null, UIAlertControllerStyle.Alert);
                            alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                            PresentViewController(alert, true, null);
                            break;
                        }

                    }
                    break;
                }
            }
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel lbDetail { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel lbSum { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView TableView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (lbDetail != null)
            {
                lbDetail.Dispose();
                lbDetail = null;
            }
            if (lbSum != null)
            {
                lbSum.Dispose();
                lbSum = null;
            }
            if (TableView != null)
            {
                TableView.Dispose();
                TableView = null;
            }
        }
    }

}
