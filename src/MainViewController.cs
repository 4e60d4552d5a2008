/*
 * An empty view controller registered with the runtime as MainViewController.
 */
using Foundation;
using UIKit;

namespace PelsaVo
{
	[Register("MainViewController")]
	class MainViewController : UIViewController
	{
	}
}
