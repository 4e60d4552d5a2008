using Foundation;
using UIKit;

namespace PelsaVo
{
	public static class ViewControllerUtil
	{
		public static void ChangeRoot(UIViewController root)
		{
			ChangeRoot(root, null);
		}

		/// <summary>
		/// root becomes the window's root; view, when given, is shown over it.
		/// </summary>
		public static void ChangeRoot(UIViewController root, UIViewController view)
		{
			UIApplication.SharedApplication.KeyWindow.RootViewController = root;
			if (view != null)
			{
				root.PresentViewController(new UINavigationController(view), true, null);
			}
		}

		public static void SaveImage(UIImage img, string path)
		{
			NSError error;
			img.AsJPEG().Save(path, false, out error);
		}
	}
}
