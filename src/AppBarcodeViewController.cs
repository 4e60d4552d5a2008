using Foundation;
using UIKit;

namespace PelsaVo
{
	/// <summary>
	/// Storyboard ID; RepairViewController instantiates this and casts it to DAQObj.
	/// </summary>
	[Register("AppBarcodeViewController")]
	class AppBarcodeViewController : UIViewController
	{
		void ReleaseDesignerOutlets()
		{
		}
    }
}
