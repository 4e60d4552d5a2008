using System;
using System.Linq;
using System.Timers;
using UIKit;
using Foundation;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// Only the process entry point lives here. The string "AppDelegate" must match the Register
	/// name on the delegate class, or startup cannot find it.
	/// </summary>
	public class Application
	{
		// This is the main entry point of the application.
		static void Main (string[] args)
		{
			// if you want to use a different Application Delegate class from "AppDelegate"
			// you can specify it here.
			UIApplication.Main (args, null, "AppDelegate");
		}
	}
}
