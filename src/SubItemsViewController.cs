/*
 * An empty view controller registered with the runtime as SubItemsViewController.
 */
using Foundation;
using UIKit;

namespace PelsaVo
{
	[Register("SubItemsViewController")]
	class SubItemsViewController : UIViewController
	{
	}
}
