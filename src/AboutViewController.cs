using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
    [Register("AboutViewController")]
    class AboutViewController : UIViewController
    {
        public MainItem[] Items { get; private set; }
        public NSString CellID { get; private set; }

        public override void DidReceiveMemoryWarning()
        {
            // Releases the view if it doesn't have a superview.
            base.DidReceiveMemoryWarning();

            // Release any cached data, images, etc that aren't in use.
        }
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetData();
            myTable.Source = new MainItemDataSource(this);
        }

        private void SetData()
        {
            CellID = new NSString("MainTable");
            Items = new MainItem[]{
                new MainItem{Icon ="info.png",Title="软件信息",Link="VersionViewController",SegueType=SegueType.SEGUE},
                new MainItem{Icon ="advice.png",Title="意见箱",Link="AdviceViewController",SegueType=SegueType.SEGUE},
                new MainItem{Icon ="service.png",Title="服务热线",Link="ServiceViewController",SegueType=SegueType.SEGUE},
                new MainItem{Icon ="aboutmei2.png",Title="关于Contoso",Link = "PaymentViewController",SegueType=SegueType.SEGUE}
            };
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
