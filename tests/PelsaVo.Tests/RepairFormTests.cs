/*
 * Runs the repair form from order list to post, checking barcode scans against the Batch table,
 * the picture capture and the combo-box pickers.
 */
using System.IO;
using System.Linq;
using PelsaVo.DispatchApi;
using Xunit;

namespace PelsaVo.Tests
{
	public class RepairFormTests
	{
		/// <summary>
		/// Command prefix that signs u001 in and opens the repair form from the sign table's first
		/// row.
		/// </summary>
		static string[] OpenForm()
		{
			return Phone.SignIn("u001", "123456").Concat(new[] { "open SignTableViewController", "row myTable 0" }).ToArray();
		}

		[Fact]
		public void PostsTheFormWithItsPicturesForTheOrder()
		{
			Phone.New();
			Phone.Sql("INSERT INTO RepairItem (NewtonID, Code, ExternalCode, CustomerID, CustomerName, InstallStatus) VALUES ('N001', 'u001', 'EXT001', 'C001', '陈先生', 'DEEM');" +
				"INSERT INTO Batch (BatchNo, ProdCode, Code) VALUES ('B2026A', 'KFR-35GW', 'u001')");
			var picture = Path.Combine(Phone.Documents, "unit.jpg");
			File.WriteAllBytes(picture, new byte[] { 0xFF, 0xD8, 1, 2, 0xFF, 0xD9 });
			// Both scanned barcodes end in batch B2026A. The first repair image is cancelled, so
			// only the outer and inner photos are taken.
			var output = Phone.Run(Phone.SignIn("u001", "123456").Concat(new[] {
				"open NewPendingItemsViewController", "row TableView 0", "tap btScan1", "scan 12345678B2026A", "tap btScan2", "scan 87654321B2026A",
				"tap imgRepair1", "cancel", "tap imgOutter", "photo " + picture, "tap imgInner", "photo " + picture, "tap btPost", "button 0", "row TableView 0", "show" }).ToArray());

			Assert.Contains("alert: 提交成功 |  | OK\nscreen: NewPendingItemsViewController\n", output);
			var posted = DispatchService.Data.Items.First(i => i.ExternalCode == "EXT001").Details.Last();
			Assert.Equal("87654321B2026A", posted.Detail.OutterUnitBarcode);
			// Two files are posted, because the cancelled image adds none.
			Assert.Equal(2, posted.Files.Length);
			Assert.All(posted.Files, f => Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2, 0xFF, 0xD9 }, f.Content));
			Assert.StartsWith(enumImgPath.RepairTrade.GetDesc() + "u001", FileOperation.fileImageNum1);
			// Reopening the order after the post shows the inner barcode again, with the item code
			// taken from the batch's ProdCode.
			Assert.Contains("  textInnerBarcode: 12345678B2026A\n  textItem: \n  textItemCode: KFR-35GW\n", output.Substring(output.LastIndexOf("screen: RepairViewController")));
		}

		[Fact]
		public void ScanAcceptsOnlyABatchOfThePhonesTable()
		{
			Phone.New();
			// B2026B is in the table but belongs to u002, so scanning it as u001 is refused.
			Phone.Sql("INSERT INTO Batch (BatchNo, ProdCode, Code) VALUES ('B2026A', 'KFR-35GW', 'u001'), ('B2026B', 'KFR-50LW', 'u002')");
			var output = Phone.Run(OpenForm().Concat(new[] { "tap btScan1", "scan 12345678B2026A", "tap btScan2", "scan 87654321B2026B", "show" }).ToArray());
			Assert.Contains("scanner: 请扫描设备条码\nalert: 提示信息 | 生产批次  非法录入 | 确定\n", output);
			Assert.Contains("  textInnerBarcode: 12345678B2026A\n  textItem: \n  textItemCode: KFR-35GW\n", output);
			// A refused scan leaves the outer barcode field empty.
			Assert.Contains("  textOutterBarcode: \n", output);
		}

		[Fact]
		public void ComboBoxPutsThePickedNameInItsField()
		{
			Phone.New();
			// Tapping the field shows the viewNewCode picker, and picking row 1 puts its name,
			// 主控板, into textNewCode.
			var output = Phone.Run(OpenForm().Concat(new[] { "tap textNewCode", "show", "pick viewNewCode 1", "show" }).ToArray());
			Assert.Contains("  viewNewCode:\n    0: 压缩机\n    1: 主控板\n    2: 风扇电机\n", output);
			Assert.EndsWith("  textNewCode: 主控板\n  textNewCompressorCode: \n  textOldCode: \n  textOldCompressorCode: \n  textOutterBarcode: \n  textRemark: \n  textTrouble: \n", output);
		}
	}
}
