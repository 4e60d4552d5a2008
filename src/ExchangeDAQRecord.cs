using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;
using CoreGraphics;

namespace PelsaVo
{
	[Register("ExchangeDAQRecord")]
	class ExchangeDAQRecord : UIViewController
	{

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();

            //Release any cached data, images, etc that aren't in use.
        }
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public void SetPassword(string barcode,string password)
        {

        }
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }

        public void SetItem(AssignItem item)
        {

        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView tableView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (tableView != null)
            {
                tableView.Dispose();
                tableView = null;
            }
        }
	}
}
