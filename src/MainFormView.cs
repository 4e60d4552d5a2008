using System.IO.Compression;
using System.Drawing;
using UIKit;
using Xamarin.Mobile;
using Foundation;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// One row of the main menu table: the text shown as title and subtitle, plus its image.
	/// </summary>
	class MainItem
	{
		
		public string Title{ get; set; }

		public string SubTitle{ get; set; }

		public UIImage Image{ get; set; }
	}
	
	class MainFormViewSource : UITableViewSource
	{
		int _height;

		/// <summary>
		/// The source is tied to the controller that owns the table it feeds.
		/// </summary>
		public MainFormViewSource(MainViewController controller)
		{
		}

		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
		}
	}
}
