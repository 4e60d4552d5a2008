/*
 * Checks that the sign report lists the user's duty log entries from the date picked onward.
 */
using System.Linq;
using Xunit;

namespace PelsaVo.Tests
{
	public class SignReportTests
	{
		[Fact]
		public void ListsTheDutyLogSinceThePickedDate()
		{
			Phone.New();
			// Picking 12-05 lists the entries for that day and for 12-10, and picking 12-10 leaves
			// only that day's two entries.
			var output = Phone.Run(Phone.SignIn("u001", "123456").Concat(new[] {
				"open SignReportViewController", "date myPicker 2026-12-05", "tap btSearch", "show", "date myPicker 2026-12-10", "tap btSearch", "show" }).ToArray());
			Assert.Contains("  lbDate: 2026/12/05\n  myTable:\n    0: 2026/12/05 08:28 | 签到\n    1: 2026/12/10 08:41 | 签到\n    2: 2026/12/10 18:02 | 签退\n", output);
			Assert.EndsWith("  lbDate: 2026/12/10\n  myTable:\n    0: 2026/12/10 08:41 | 签到\n    1: 2026/12/10 18:02 | 签退\n", output);
		}
	}
}
