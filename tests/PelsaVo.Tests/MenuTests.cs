/*
 * Replays user commands through the About menu and the sign-in table, then checks the printed
 * screens and alerts and what the server stored.
 */
using System.IO;
using System.Linq;
using PelsaVo.DispatchApi;
using Xunit;

namespace PelsaVo.Tests
{
	public class MenuTests
	{
		[Fact]
		public void AboutMenuOpensTheAdviceBoxThatPostsToTheServer()
		{
			Phone.New();
			var photo = Path.Combine(Phone.Documents, "photo.jpg");
			var album = Path.Combine(Phone.Documents, "album.jpg");
			// Both files start and end with the JPEG markers FF D8 and FF D9. Their third byte (1
			// or 2) tells them apart, and it is checked again after posting.
			File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 1, 0xFF, 0xD9 });
			File.WriteAllBytes(album, new byte[] { 0xFF, 0xD8, 2, 0xFF, 0xD9 });
			// The first image tap takes a photo and then cancels the picker. It is retried with a
			// real photo, and the second image comes from the album through button 1.
			var output = Phone.Run("open AboutViewController", "show", "row myTable 1", "tap btAdvice", "tap btImg1", "button 0", "cancel",
				"tap btImg1", "button 0", "photo " + photo, "tap btImg2", "button 1", "photo " + album, "type text 扫码页面太慢", "tap btAdvice", "button 0");
			Assert.Contains("  myTable:\n    0: 软件信息\n    1: 意见箱\n    2: 服务热线\n    3: 关于Contoso\nscreen: AdviceViewController\n", output);
			Assert.Contains("alert: 选择图片 |  | 拍照, 从相册选择, 取消\npicker: camera\nscreen: AdviceViewController\nalert: 选择图片 |  | 拍照, 从相册选择, 取消\npicker: camera\n", output);
			Assert.Contains("alert: 提示信息 | 意见已提交，谢谢 | 确定, 直接退出\nscreen: AboutViewController\n", output);
			Assert.Equal("扫码页面太慢", DispatchService.Data.Advices.Last().Text);
			Assert.Equal(new[] { 1, 2 }, DispatchService.Data.Advices.Last().Files.Select(f => (int)f.Content[2]));
			// Once the advice is posted, the saved draft text in Preferences.advMes is empty.
			Assert.Equal("", Preferences.advMes);
		}

		[Fact]
		public void SignTableNamesTheUserAndOpensTheRepairForm()
		{
			Phone.New();
			// After sign-in, row 0 of the sign table leads to the repair form, and the login title
			// reads "name(ID)".
			var output = Phone.Run(Phone.SignIn("u001", "123456").Concat(new[] { "open SignTableViewController", "row myTable 0" }).ToArray());
			Assert.Equal("张三(u001)", Login.Title);
			Assert.Contains("screen: SignTableViewController\nscreen: RepairViewController\n", output);
		}
	}
}
