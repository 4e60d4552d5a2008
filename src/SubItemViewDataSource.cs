/*
 * A table source built from a SubItemsViewController; it keeps no reference to it, and tapping a
 * row does nothing.
 */
using PelsaVo.DispatchApi;
using UIKit;
using Foundation;

namespace PelsaVo
{
	class SubItemViewDataSource : UITableViewSource
	{
		public SubItemViewDataSource(SubItemsViewController controller)
		{
		}

		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
		}
	}
}
