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
            String[] resultName = itemDisplay.Split(new string[] { "<shipTo>" }, StringSplitOptions.RemoveEmptyEntries);
            String itemCode = resultName[0];
            String doorman = resultName[1];

            Boolean isClosed = false;
            String closeMessage = "";
            for (int loop = 0; loop < MyItems.Length; loop++)
            {
                if (itemCode == MyItems[loop].ExternalCode)
                {

                    Repair[] myItem = MyItems[loop].Repair;

                    for (int loop2 = 0; loop2 < myItem.Length; loop2++)
                    {

                        if (doorman == myItem[loop2].Customer.Name)
                        {

                            Activity[] myActivity = myItem[loop2].Activity;

                            for (int loop3 = 0; loop3 < myActivity.Length; loop3++)
                            {
                                if (Preferences.CurrentInstallStatus == myActivity[loop3].InstallStatus)
                                {
                                    myActivity[loop3].InstallStatus = InstallStatus.CLOSE;
                                    myItem[loop2].CheckinTime = null;

                                    if (Preferences.CurrentInstallStatus == InstallStatus.DEEM)
                                    {
                                        closeMessage = "该工单已关闭 ";
                                        AppDelegate.DutyInfo.BaseNum = AppDelegate.DutyInfo.BaseNum - 1;
                                        myItem[loop2].DataDetail.IsBase = false;
                                    }
                                    else
                                    {
                                        closeMessage = "该工单已完成 ";
                                        AppDelegate.DutyInfo.BendNum = AppDelegate.DutyInfo.BendNum - 1;
                                    }

                                    var dbAdapter = new DbAdapter();
                                    dbAdapter.Update_Repair(myItem[loop2], MyItems[loop].NewtonID, MyItems[loop].Code);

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

                            String dataClose = "data_" + myItem[loop2].Customer.CustomerID;
                            String auditClose = "perform_" + myItem[loop2].Customer.CustomerID;
                            String perDiaClose = "dialog_" + myItem[loop2].Customer.CustomerID;
                            var fileAdapter = new FileAdapter();
                            fileAdapter.Delete_File(myItem[loop2].Customer.CustomerID);
                            fileAdapter.DeleteTempFile(dataClose);
                            fileAdapter.DeleteTempFile(auditClose);
                            fileAdapter.DeleteTempFile(perDiaClose);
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
