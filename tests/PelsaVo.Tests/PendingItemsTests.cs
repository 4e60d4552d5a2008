/*
 * Seeds orders into the phone's store and checks the pending-orders list and closing an order,
 * including which local files the close deletes.
 */
using System.IO;
using System.Linq;
using PelsaVo.DispatchApi;
using UIKit;
using Xunit;

namespace PelsaVo.Tests
{
	public class PendingItemsTests
	{
		/// <summary>
		/// Two of the orders belong to u001, one DEEM and one REC, and the third belongs to u002,
		/// so it must never show for u001.
		/// </summary>
		static void PutOrders()
		{
			Phone.Sql("INSERT INTO RepairItem (NewtonID, Code, ExternalCode, CustomerID, CustomerName, InstallStatus) VALUES " +
				"('N001', 'u001', 'EXT001', 'C001', '陈先生', 'DEEM'), ('N009', 'u001', 'EXT009', 'C009', '孙女士', 'REC'), ('N010', 'u002', 'EXT010', 'C010', '钱先生', 'DEEM')");
		}

		[Fact]
		public void ListsTheEngineersOrdersWithTheirCounts()
		{
			Phone.New();
			PutOrders();
			var output = Phone.Run(Phone.SignIn("u001", "123456").Concat(new[] { "open NewPendingItemsViewController", "show" }).ToArray());
			// Only u001's two orders are listed, as "ExternalCode<shipTo>CustomerName", with a
			// total of 2 of which lbDetail counts 1.
			Assert.EndsWith("  lbDetail: 人为：1单\n  lbSum: 合计：2单\n  TableView:\n    0: EXT001<shipTo>陈先生\n    1: EXT009<shipTo>孙女士\n", output);
		}

		[Fact]
		public void CloseItemClosesTheOrderAndDeletesItsFiles()
		{
			Phone.New();
			PutOrders();
			// The order's picture folder is the RepairTrade path followed by its customer ID.
			var pictures = enumImgPath.RepairTrade.GetDesc() + "C001";
			Directory.CreateDirectory(pictures);
			File.WriteAllText(Path.Combine(pictures, "rp1.jpg"), "jpg");
			Directory.CreateDirectory(FileAdapter.TempPath);
			// Three temp files carry C001's suffix and must go, while data_C009 belongs to another
			// order and must survive.
			foreach (var name in new[] { "data_C001", "perform_C001", "dialog_C001", "data_C009" })
				File.WriteAllText(Path.Combine(FileAdapter.TempPath, name), "temp");
			Phone.Run(Phone.SignIn("u001", "123456").Concat(new[] { "open NewPendingItemsViewController" }).ToArray());
			// Reaches the live screen through the key window's navigation controller so CloseItem
			// can be called directly.
			var screen = (NewPendingItemsViewController)((UINavigationController)UIApplication.SharedApplication.KeyWindow.RootViewController).TopViewController;

			var output = Phone.Capture(() => screen.CloseItem("EXT001<shipTo>陈先生"));

			Assert.StartsWith("alert: 该工单已关闭", output);
			Assert.False(Directory.Exists(pictures));
			Assert.Equal(new[] { "data_C009" }, Directory.GetFiles(FileAdapter.TempPath).Select(Path.GetFileName));
			Assert.Equal(0, AppDelegate.DutyInfo.BaseNum);
			// Both u001 orders are still stored after the close: the closed one now has CLOSE, and
			// the REC one is unchanged.
			var stored = new DbAdapter().Query_newRepair("u001");
			Assert.Equal(InstallStatus.CLOSE, stored[0].Repair[0].Activity[0].InstallStatus);
			Assert.Equal(InstallStatus.REC, stored[1].Repair[0].Activity[0].InstallStatus);
		}
	}
}
