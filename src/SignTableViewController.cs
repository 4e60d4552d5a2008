using System.CodeDom.Compiler;
using Foundation;
using UIKit;

namespace PelsaVo
{
    [Register("SignTableViewController")]
    class SignTableViewController : UIViewController
    {
        public NSString CellID { get; private set; }
        public MainItem[] Items { get; private set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            CellID = new NSString("MainTable");
            this.NavigationItem.HidesBackButton = true;
            if (Login.IS_OFF_DUTY && Login.IS_ON_DUTY)
            {
               Items = new MainItem[]{
                new MainItem{Icon="电话按钮s.png",Title="我要报修",Link="RepairViewController",SegueType=SegueType.MODEL},
               };
            }
            else
            {
                Items = new MainItem[]{
                new MainItem{Icon="电话按钮s.png",Title="我要报修",Link="RepairViewController",SegueType=SegueType.MODEL},
            };
            }
            Reload();
        }
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            Login.Title = AppDelegate.Login.UserName + "(" + AppDelegate.Login.UserID + ")";
        }

        public void SetOffOn(bool isOffDuty, bool isOnDuty)
        {
            if (!isOffDuty && !isOnDuty)
            {
                Items = new MainItem[]{
                new MainItem{Icon="电话按钮s.png",Title="我要报修",Link="RepairViewController",SegueType=SegueType.MODEL}
                };
            }
            else
            {
                Items = new MainItem[]{
                new MainItem{Icon="电话按钮s.png",Title="我要报修",Link="RepairViewController",SegueType=SegueType.MODEL}
                };

            }
        }

        public void Reload(bool refreshOnDutyOrOffDuty)
        {
            myTable.Source = new MainItemDataSource(this);
            myTable.ReloadData();

            if (refreshOnDutyOrOffDuty)
            {
                BackIndex(refreshOnDutyOrOffDuty);
            }
        }

        public void Reload()
        {
            myTable.Source = new MainItemDataSource(this);
            myTable.ReloadData();
        }

        private void BackIndex(bool refreshOnDutyOrOffDuty)
        {
            if(refreshOnDutyOrOffDuty)
            {
                UIView.Transition(this.View, 1, UIViewAnimationOptions.CurveEaseInOut, () => { this.NavigationController.PopViewControllerAnimated(true); }, null);
            }
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView myTable { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (myTable != null)
            {
                myTable.Dispose();
                myTable = null;
            }
        }
    }
}
