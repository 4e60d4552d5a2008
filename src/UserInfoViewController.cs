/*
 * An empty view controller registered with the runtime as UserInfoViewController.
 */
using Foundation;
using UIKit;

namespace PelsaVo
{
	[Register("UserInfoViewController")]
	class UserInfoViewController : UIViewController
	{
	}
}
