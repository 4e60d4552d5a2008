/*
 * A table source for a PelsaVoViewController; it stores nothing, and row selection takes no
 * action.
 */
using UIKit;
using Foundation;

namespace PelsaVo
{
	class PopUpDataSource : UITableViewSource
	{
		
		public PopUpDataSource(PelsaVoViewController controller)
		{
		}

		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
		}
	}
}
