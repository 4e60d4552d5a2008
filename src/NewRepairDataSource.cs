using System;
using System.Linq;
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// A row for each repair of the orders on the phone: ExternalCode&lt;shipTo&gt;customer name, as
	/// CloseItem reads it back. A tap opens the repair form for that order.
	/// </summary>
	class NewRepairDataSource : UITableViewSource
	{
		NewPendingItemsViewController _controller;
		Tuple<AssignItem, Repair>[] _rows;

		public NewRepairDataSource(NewPendingItemsViewController controller, AssignItem[] items)
		{
			_controller = controller;
			_rows = items.SelectMany(item => item.Repair.Select(repair => Tuple.Create(item, repair))).ToArray();
		}

		public override nint RowsInSection(UITableView tableview, nint section)
		{
			return _rows.Length;
		}

		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			var row = _rows[indexPath.Row];
			var cell = tableView.DequeueReusableCell(_controller.CellID) ?? new UITableViewCell(UITableViewCellStyle.Default, _controller.CellID);
			cell.TextLabel.Text = row.Item1.ExternalCode + "<shipTo>" + row.Item2.Customer.Name;
			return cell;
		}

		public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
		{
			var view = _controller.Storyboard.InstantiateViewController("RepairViewController") as RepairViewController;
			view.SetItem(_rows[indexPath.Row].Item1);
			_controller.NavigationController.PushViewController(view, true);
		}
	}
}
