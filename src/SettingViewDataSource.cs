/*
 * A table source built from a UserInfoViewController. As shown, its constructor and row-selection
 * handler take no action and store nothing.
 */
using System;
using UIKit;
using Foundation;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	class SettingViewDataSource : UITableViewSource
	{
		public SettingViewDataSource(UserInfoViewController controller)
		{
		}

		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
		}

		private void RemoveFile(string path){}
		private static Action<bool, string> act;
		private static void deletepicexedone(bool success, string message){}
	}
}
