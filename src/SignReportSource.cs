/*
 * A table source over SignDutyLog records, one row each, that starts empty. SetData swaps in a new
 * array and treats null as an empty list. The table shows the new data only once it reloads.
 */
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// A row for each duty log: its time and its kind.
	/// </summary>
	class SignReportSource : UITableViewSource
	{
		static readonly NSString CellID = new NSString("SignReport");
		SignDutyLog[] _logs = new SignDutyLog[0];

		public void SetData(SignDutyLog[] logs)
		{
			_logs = logs ?? new SignDutyLog[0];
		}

		public override nint RowsInSection(UITableView tableview, nint section)
		{
			return _logs.Length;
		}

		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			var log = _logs[indexPath.Row];
			var cell = tableView.DequeueReusableCell(CellID) ?? new UITableViewCell(UITableViewCellStyle.Subtitle, CellID);
			// The time shows to the minute in 24-hour form; seconds are dropped.
			cell.TextLabel.Text = log.SignTime.ToString("yyyy/MM/dd HH:mm");
			cell.DetailTextLabel.Text = log.SignType;
			return cell;
		}
	}
}
