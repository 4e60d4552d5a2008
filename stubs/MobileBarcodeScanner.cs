// Stand-in for ZXing.Mobile's MobileBarcodeScanner, the camera barcode scanner (a device). Scan()
// puts "scanner: TOPTEXT" on the console and completes with the text of the next `scan TEXT`
// command, as the served ZXing.Net package's ZXing.Result.
using System.Threading.Tasks;
using UIKit;

namespace ZXing.Mobile
{
	public class MobileBarcodeScanner
	{
		public MobileBarcodeScanner(UIViewController delegateController) { }

		public bool UseCustomOverlay { get; set; }
		public string TopText { get; set; }

		public Task<Result> Scan()
		{
			var scanned = new TaskCompletionSource<Result>();
			Screen.Instance.OpenScanner(TopText, text => scanned.SetResult(new Result(text, null, null, BarcodeFormat.CODE_128)));
			return scanned.Task;
		}
	}
}
