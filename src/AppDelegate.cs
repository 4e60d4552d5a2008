using System.Linq;
using System.Timers;
using Foundation;
using UIKit;
using CoreGraphics;
using PelsaVo.DispatchApi;


namespace PelsaVo
{
	/// <summary>
	/// This registered name is the string Main passes to UIApplication.Main, so renaming one
	/// without the other breaks launch.
	/// </summary>
	[Register("AppDelegate")]		
	public class AppDelegate : UIApplicationDelegate
	{
		/// <summary>
		/// UIKit reads and assigns this window itself, so the property must keep both a getter and
		/// a setter.
		/// </summary>
		public override UIWindow Window 
		{
			get;
			set;
		}

		/// <summary>
		/// The signed-in user; null when nobody is.
		/// </summary>
		public static BaseUser Login { get; set; }
		public static DutyInfo DutyInfo { get; set; } = new DutyInfo();
		public static CascadeItems ListRepairItems { get; set; }
		public static CascadeItems ListRepairTrouble { get; set; }
		public static CascadeItems ListRepairAssistance { get; set; }
		public static string LINE_DATA { get; set; }
		public static string VOICE_OPER { get; set; }
		public static string GROUP_DATA { get; set; }

		// This method is invoked when the application has loaded and is ready to run: it shows the
		// sign-in screen.
		public override bool FinishedLaunching (UIApplication application, NSDictionary launchOptions)
		{
			Window = new UIWindow (UIScreen.MainScreen.Bounds);
			Window.RootViewController = UIStoryboard.FromName ("Main", null).InstantiateViewController ("PelsaVoViewController");
			Window.MakeKeyAndVisible ();
			return true;
		}
		
		
		// This method is invoked when the application is about to move from active to inactive state. 
		// OpenGL applications should use this method to pause.
		public override void OnResignActivation (UIApplication application)
		{
		}

		// This method should be used to release shared resources and it should store the application state.
		// If your application supports background exection this method is called instead of WillTerminate
		// when the user quits.
		public override void DidEnterBackground (UIApplication application)
		{
		}

		// This method is called as part of the transiton from background to active state.
		public override void WillEnterForeground (UIApplication application)
		{
		}


		// This method is called when the application is about to terminate.
		public override void WillTerminate (UIApplication application)
		{
		}

		private void HandleLastJumpVC(UIViewController mainVc, string barcode, string password)
		{
		}
	}
}
