/*
 * Backs a table of MainItem rows, each showing a title, subtitle and icon file. Tapping a row
 * instantiates the storyboard screen named by its Link and shows it as its SegueType says.
 */
using System.IO.Compression;
using System.Drawing;
using UIKit;
using Foundation;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	class MainItem
	{
		
		public string Title{ get; set; }

		public string SubTitle{ get; set; }

		public UIImage Image{ get; set; }

		public string Icon{ get; set; }

		/// <summary>
		/// The storyboard ID of the screen that the row opens, and how it is shown.
		/// </summary>
		public string Link{ get; set; }

		public SegueType SegueType{ get; set; }
	}
	
	class MainItemDataSource : UITableViewSource
	{
		int _height;
		UIViewController _controller;
		MainItem[] _items;
		NSString _cellID;

		/// <summary>
		/// A MainViewController gets an empty item list and no cell ID, so its table shows zero
		/// rows.
		/// </summary>
		public MainItemDataSource(MainViewController controller) : this(controller, new MainItem[0], null)
		{
		}

		public MainItemDataSource(AboutViewController controller) : this(controller, controller.Items, controller.CellID)
		{
		}

		public MainItemDataSource(SignTableViewController controller) : this(controller, controller.Items, controller.CellID)
		{
		}

		MainItemDataSource(UIViewController controller, MainItem[] items, NSString cellID)
		{
			_controller = controller;
			_items = items;
			_cellID = cellID;
		}

		public override nint RowsInSection (UITableView tableview, nint section)
		{
			return _items.Length;
		}

		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			var item = _items[indexPath.Row];
			// A cell with this ID is reused when one is free; otherwise a Subtitle-style cell is
			// made, which provides the detail label set below.
			var cell = tableView.DequeueReusableCell(_cellID) ?? new UITableViewCell(UITableViewCellStyle.Subtitle, _cellID);
			cell.TextLabel.Text = item.Title;
			cell.DetailTextLabel.Text = item.SubTitle;
			cell.ImageView.Image = UIImage.FromFile(item.Icon);
			return cell;
		}

		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
			var item = _items[indexPath.Row];
			var view = _controller.Storyboard.InstantiateViewController(item.Link);
			// MODEL shows the screen modally; any other value pushes it, which needs the
			// controller to sit in a navigation controller.
			if (item.SegueType == SegueType.MODEL)
				_controller.PresentViewController(view, true, null);
			else
				_controller.NavigationController.PushViewController(view, true);
		}
	}
}
