// Stand-in for the iOS runtime (namespaces UIKit, Foundation, CoreGraphics). iOS does not run here,
// so this holds only the members that the app calls, and puts a text console in place of the touch
// screen: UIApplication.Main reads commands from standard input, one a line, and prints what comes
// up (screens, alerts, pickers, scanners). README.md lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CoreGraphics;
using Foundation;

namespace Foundation
{
	[AttributeUsage(AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public string Name { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class OutletAttribute : Attribute { }

	public class NSObject : IDisposable
	{
		public void BeginInvokeOnMainThread(Action action) { UIKit.Screen.Instance.Post(state => action(), null); }
		/// <summary>
		/// Does nothing here, while Xamarin.iOS's Dispose releases the native object's handle.
		/// </summary>
		public void Dispose() { }
	}

	public class NSString : NSObject
	{
		readonly string _value;
		public NSString(string value) { _value = value; }
		public override string ToString() { return _value; }
	}

	public class NSBundle : NSObject { }

	public class NSError : NSObject { }

	public class NSIndexPath : NSObject
	{
		public nint Row { get; private set; }
		public nint Section { get; private set; }
		public static NSIndexPath FromRowSection(nint row, nint section) { return new NSIndexPath { Row = row, Section = section }; }
	}

	public class NSDate : NSObject
	{
		DateTime _utc;
		public static explicit operator DateTime(NSDate date) { return date._utc; }
		public static explicit operator NSDate(DateTime date) { return new NSDate { _utc = date.ToUniversalTime() }; }
	}

	public class NSDictionary : NSObject
	{
		internal readonly Dictionary<NSObject, NSObject> Values = new Dictionary<NSObject, NSObject>();
		/// <summary>
		/// Keys match by reference here, because NSObject keeps the default Equals. Xamarin.iOS's
		/// NSDictionary compares keys with isEqual:, so here only the same NSString instance, such
		/// as OriginalImage, finds a value.
		/// </summary>
		public NSObject this[NSObject key] { get { NSObject value; Values.TryGetValue(key, out value); return value; } }
	}

	public class NSData : NSObject
	{
		internal byte[] Bytes;
		/// <summary>
		/// Ignores auxiliaryFile and always returns true with a null error. A failed write throws
		/// from File.WriteAllBytes, where iOS returns false and sets the error.
		/// </summary>
		public bool Save(string file, bool auxiliaryFile, out NSError error)
		{
			error = null;
			File.WriteAllBytes(file, Bytes);
			return true;
		}
	}
}

namespace CoreGraphics
{
	public class CGColor { }

	public struct CGRect { }
}

namespace UIKit
{
	public enum UIControlState { Normal }
	public enum UIControlEvent { TouchDown, TouchUpInside, ValueChanged }
	public enum UIAlertControllerStyle { Alert }
	public enum UIAlertActionStyle { Default, Cancel }
	public enum UIImagePickerControllerSourceType { PhotoLibrary, Camera, SavedPhotosAlbum }
	public enum UITableViewCellStyle { Default, Subtitle }
	public enum UIViewAnimationOptions { CurveEaseInOut }

	public class UIApplication : NSObject
	{
		public static UIApplication SharedApplication { get; private set; }
		public UIWindow KeyWindow { get; internal set; }

		public static void Main(string[] args, string principalClassName, string delegateClassName)
		{
			var screen = Screen.Instance = new Screen();
			SynchronizationContext.SetSynchronizationContext(screen);
			SharedApplication = new UIApplication();
			// The delegate is found by its Register name, and principalClassName is ignored.
			var type = typeof(UIApplication).Assembly.GetTypes().First(t => Screen.Registered(t) == delegateClassName);
			var appDelegate = (UIApplicationDelegate)Activator.CreateInstance(type);
			appDelegate.FinishedLaunching(SharedApplication, null);
			// Unlike iOS, where Main never returns, this returns once standard input ends.
			screen.Run(Console.In);
		}
	}

	public class UIResponder : NSObject
	{
		public virtual bool ResignFirstResponder() { return true; }
	}

	public class UIApplicationDelegate : UIResponder
	{
		public virtual UIWindow Window { get; set; }
		public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) { return true; }
		public virtual void OnResignActivation(UIApplication application) { }
		public virtual void DidEnterBackground(UIApplication application) { }
		public virtual void WillEnterForeground(UIApplication application) { }
		public virtual void WillTerminate(UIApplication application) { }
	}

	public class UIScreen : NSObject
	{
		public static UIScreen MainScreen { get; } = new UIScreen();
		public CGRect Bounds { get; private set; }
	}

	public class UIColor : NSObject
	{
		public static UIColor White { get; } = new UIColor();
		public static UIColor Gray { get; } = new UIColor();
		public CGColor CGColor { get; } = new CGColor();
	}

	public class CALayer : NSObject
	{
		public CGColor BorderColor { get; set; }
		public double BorderWidth { get; set; }
		public double CornerRadius { get; set; }
	}

	public class UIImage : NSObject
	{
		byte[] _bytes;

		/// <summary>A relative name is looked up in the app's bundle; a missing file gives null.</summary>
		public static UIImage FromFile(string filename)
		{
			var path = Path.Combine(AppContext.BaseDirectory, filename);
			return File.Exists(path) ? new UIImage { _bytes = File.ReadAllBytes(path) } : null;
		}

		/// <summary>
		/// Returns the loaded file's bytes unchanged, so nothing is encoded as JPEG, unlike UIKit.
		/// </summary>
		public NSData AsJPEG() { return new NSData { Bytes = _bytes }; }
	}

	public class UIView : UIResponder
	{
		readonly List<UIView> _subviews = new List<UIView>();
		public UIView[] Subviews { get { return _subviews.ToArray(); } }
		public void AddSubview(UIView view) { _subviews.Add(view); }
		public void InsertSubview(UIView view, nint atIndex) { _subviews.Insert((int)atIndex, view); }
		public UIColor BackgroundColor { get; set; }
		public bool Hidden { get; set; }
		public CALayer Layer { get; } = new CALayer();
		public bool EndEditing(bool force) { return true; }

		/// <summary>
		/// Runs the animation and then the completion at once on the calling thread, ignoring
		/// duration and options. UIKit calls the completion only after the transition ends.
		/// </summary>
		public static void Transition(UIView withView, double duration, UIViewAnimationOptions options, Action animation, Action completion)
		{
			if (animation != null) animation();
			if (completion != null) completion();
		}
	}

	public class UIWindow : UIView
	{
		public UIWindow(CGRect frame) { }
		public UIViewController RootViewController { get; set; }
		public void MakeKeyAndVisible() { UIApplication.SharedApplication.KeyWindow = this; }
	}

	public class UIImageView : UIView
	{
		public UIImageView() { }
		public UIImageView(UIImage image) { Image = image; }
		public UIImage Image { get; set; }
	}

	public class UILabel : UIView
	{
		public string Text { get; set; }
	}

	public class UIControl : UIView
	{
		public event EventHandler TouchDown;
		public event EventHandler TouchUpInside;
		public event EventHandler ValueChanged;

		public void SendActionForControlEvents(UIControlEvent events)
		{
			var handler = events == UIControlEvent.TouchDown ? TouchDown : events == UIControlEvent.TouchUpInside ? TouchUpInside : ValueChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}
	}

	public class UIButton : UIControl
	{
		internal string Title;
		/// <summary>
		/// Keeps one title for every state, where UIKit keeps a title per control state.
		/// </summary>
		public void SetTitle(string title, UIControlState forState) { Title = title; }
	}

	public class UITextField : UIControl
	{
		public string Text { get; set; } = "";
		public UITextFieldDelegate Delegate { get; set; }
	}

	public class UITextFieldDelegate : NSObject
	{
		public virtual void EditingEnded(UITextField textField) { }
		public virtual bool ShouldReturn(UITextField textField) { return true; }
	}

	public class UIScrollView : UIView { }

	public class UITextView : UIScrollView
	{
		public string Text { get; set; } = "";
		public UITextViewDelegate Delegate { get; set; }
	}

	public class UITextViewDelegate : NSObject
	{
		public virtual void EditingEnded(UITextView textView) { }
	}

	public class UIDatePicker : UIControl
	{
		public NSDate Date { get; set; }
	}

	public class UIPickerView : UIView
	{
		public UIPickerViewModel Model { get; set; }
	}

	public class UIPickerViewModel : NSObject
	{
		public virtual nint GetComponentCount(UIPickerView pickerView) { return 1; }
		public virtual nint GetRowsInComponent(UIPickerView pickerView, nint component) { return 0; }
		public virtual string GetTitle(UIPickerView pickerView, nint row, nint component) { return null; }
		public virtual void Selected(UIPickerView pickerView, nint row, nint component) { }
	}

	public class UITableView : UIScrollView
	{
		public UITableViewSource Source { get; set; }
		/// <summary>
		/// Does nothing here, unlike UIKit, which asks the source again for rows and cells. In this
		/// stub, cells are requested only when the show command lists the table.
		/// </summary>
		public void ReloadData() { }
		/// <summary>
		/// Always null, so callers always build new cells. UIKit returns a queued cell when one
		/// with that identifier is free.
		/// </summary>
		public UITableViewCell DequeueReusableCell(NSString identifier) { return null; }
	}

	public class UITableViewSource : NSObject
	{
		public virtual nint RowsInSection(UITableView tableview, nint section) { return 0; }
		public virtual UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) { return null; }
		public virtual void RowSelected(UITableView tableView, NSIndexPath indexPath) { }
	}

	public class UITableViewCell : UIView
	{
		public UITableViewCell(UITableViewCellStyle style, NSString reuseIdentifier) { }
		public UILabel TextLabel { get; } = new UILabel();
		public UILabel DetailTextLabel { get; } = new UILabel();
		public UIImageView ImageView { get; } = new UIImageView();
	}

	public class UINavigationItem : NSObject
	{
		public bool HidesBackButton { get; set; }
	}

	public class UIStoryboard : NSObject
	{
		/// <summary>
		/// Ignores the name and bundle, where UIKit throws for a storyboard that is not in the
		/// bundle.
		/// </summary>
		public static UIStoryboard FromName(string name, NSBundle storyboardBundleOrNil) { return new UIStoryboard(); }

		/// <summary>Creates the class registered under the identifier (a plain controller if none is)
		/// and fills each of its outlets with a new control of its type.</summary>
		public UIViewController InstantiateViewController(string identifier)
		{
			var type = typeof(UIStoryboard).Assembly.GetTypes().FirstOrDefault(t => Screen.Registered(t) == identifier && typeof(UIViewController).IsAssignableFrom(t));
			// UIKit throws for an identifier that its storyboard lacks. Here, outlets also get
			// fresh, empty controls instead of ones configured in a storyboard.
			var controller = type == null ? new UIViewController() : (UIViewController)Activator.CreateInstance(type, true);
			controller.Name = identifier;
			controller.Storyboard = this;
			foreach (var outlet in Screen.Outlets(controller.GetType()))
				outlet.SetValue(controller, Activator.CreateInstance(outlet.PropertyType));
			return controller;
		}
	}

	public class UIViewController : UIResponder
	{
		UIView _view;
		string _name;

		internal string Name { get { return _name ?? GetType().Name; } set { _name = value; } }

		/// <summary>Loads on first use: the outlets become its subviews, then ViewDidLoad runs.</summary>
		public UIView View
		{
			get
			{
				if (_view == null)
				{
					_view = new UIView();
					foreach (var outlet in Screen.Outlets(GetType()))
					{
						var subview = outlet.GetValue(this) as UIView;
						if (subview != null) _view.AddSubview(subview);
					}
					ViewDidLoad();
				}
				return _view;
			}
		}

		public UIStoryboard Storyboard { get; internal set; }
		public UINavigationItem NavigationItem { get; } = new UINavigationItem();
		public UINavigationController NavigationController { get; internal set; }
		public UIViewController PresentedViewController { get; private set; }
		public UIViewController PresentingViewController { get; private set; }

		public virtual void ViewDidLoad() { }
		public virtual void ViewWillAppear(bool animated) { }
		public virtual void ViewDidAppear(bool animated) { }
		public virtual void ViewDidLayoutSubviews() { }
		public virtual void DidReceiveMemoryWarning() { }

		public void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler)
		{
			var alert = viewControllerToPresent as UIAlertController;
			if (alert != null)
				Screen.Instance.ShowAlert(alert, alert.Title, alert.Message, alert.Actions.Select(a => a.Title));
			else
			{
				PresentedViewController = viewControllerToPresent;
				viewControllerToPresent.PresentingViewController = this;
			}
			// The completion runs at once, before anything is shown. UIKit calls it after the
			// presentation finishes.
			if (completionHandler != null) completionHandler();
		}

		public void PresentModalViewController(UIViewController modalViewController, bool animated) { PresentViewController(modalViewController, animated, null); }

		/// <summary>As in UIKit: dismisses what this presents, or else this itself.</summary>
		public void DismissModalViewController(bool animated)
		{
			var presenter = PresentedViewController != null ? this : (NavigationController ?? this).PresentingViewController;
			if (presenter == null) return;
			presenter.PresentedViewController.PresentingViewController = null;
			presenter.PresentedViewController = null;
		}
	}

	public class UINavigationController : UIViewController
	{
		readonly List<UIViewController> _stack = new List<UIViewController>();
		public UINavigationController(UIViewController rootViewController) { PushViewController(rootViewController, false); }
		public UIViewController TopViewController { get { return _stack.LastOrDefault(); } }

		public void PushViewController(UIViewController viewController, bool animated)
		{
			viewController.NavigationController = this;
			_stack.Add(viewController);
		}

		public UIViewController PopViewControllerAnimated(bool animated)
		{
			if (_stack.Count < 2) return null;
			var top = TopViewController;
			_stack.Remove(top);
			return top;
		}
	}

	public class UIAlertAction : NSObject
	{
		internal string Title;
		internal Action<UIAlertAction> Handler;
		public static UIAlertAction Create(string title, UIAlertActionStyle style, Action<UIAlertAction> handler) { return new UIAlertAction { Title = title, Handler = handler }; }
	}

	public class UIAlertController : UIViewController, IAlert
	{
		internal string Title, Message;
		internal readonly List<UIAlertAction> Actions = new List<UIAlertAction>();
		public static UIAlertController Create(string title, string message, UIAlertControllerStyle preferredStyle) { return new UIAlertController { Title = title, Message = message }; }
		public void AddAction(UIAlertAction action) { Actions.Add(action); }

		void IAlert.Press(int index)
		{
			var action = Actions[index];
			if (action.Handler != null) action.Handler(action);
		}
	}

	public class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs(nint buttonIndex) { ButtonIndex = buttonIndex; }
		public nint ButtonIndex { get; private set; }
	}

	public class UIAlertView : UIView, IAlert
	{
		readonly string _title, _message;
		readonly List<string> _buttons = new List<string>();

		/// <summary>The cancel button is button 0, the others follow in order.</summary>
		public UIAlertView(string title, string message, object del, string cancelButtonTitle, params string[] otherButtons)
		{
			_title = title;
			_message = message;
			_buttons.Add(cancelButtonTitle);
			_buttons.AddRange(otherButtons);
		}

		public event EventHandler<UIButtonEventArgs> Clicked;
		public nint AddButton(string title) { _buttons.Add(title); return _buttons.Count - 1; }
		public void Show() { Screen.Instance.ShowAlert(this, _title, _message, _buttons); }

		void IAlert.Press(int index)
		{
			if (Clicked != null) Clicked(this, new UIButtonEventArgs(index));
		}
	}

	public class UIImagePickerMediaPickedEventArgs : EventArgs
	{
		public UIImagePickerMediaPickedEventArgs(NSDictionary info) { Info = info; }
		public NSDictionary Info { get; private set; }
	}

	public class UIImagePickerController : UIViewController
	{
		public static NSString OriginalImage { get; } = new NSString("UIImagePickerControllerOriginalImage");
		/// <summary>
		/// Always gives only public.image, whatever the source, while UIKit returns null for a
		/// source the device lacks.
		/// </summary>
		public static string[] AvailableMediaTypes(UIImagePickerControllerSourceType sourceType) { return new[] { "public.image" }; }
		public UIImagePickerControllerSourceType SourceType { get; set; }
		public string[] MediaTypes { get; set; }
		public bool AllowsEditing { get; set; }
		public event EventHandler<UIImagePickerMediaPickedEventArgs> FinishedPickingMedia;
		public event EventHandler Canceled;

		internal void Pick(UIImage image)
		{
			var info = new NSDictionary();
			info.Values[OriginalImage] = image;
			if (FinishedPickingMedia != null) FinishedPickingMedia(this, new UIImagePickerMediaPickedEventArgs(info));
		}

		internal void Cancel()
		{
			if (Canceled != null) Canceled(this, EventArgs.Empty);
		}
	}

	interface IAlert
	{
		void Press(int index);
	}

	/// <summary>
	/// The console in place of the touch screen, and the main thread's SynchronizationContext: work
	/// posted to the main thread runs between commands, and while a command waits for something.
	/// </summary>
	class Screen : SynchronizationContext
	{
		internal static Screen Instance;
		readonly Queue<Action> _work = new Queue<Action>();
		readonly List<IAlert> _alerts = new List<IAlert>();
		Action<string> _scanner;
		UIViewController _shown;

		public override void Post(SendOrPostCallback d, object state) { lock (_work) _work.Enqueue(() => d(state)); }
		public override void Send(SendOrPostCallback d, object state) { d(state); }
		public override SynchronizationContext CreateCopy() { return this; }

		internal static string Registered(Type type)
		{
			var register = type.GetCustomAttribute<RegisterAttribute>();
			return register == null ? null : register.Name;
		}

		internal static IEnumerable<PropertyInfo> Outlets(Type type)
		{
			return type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(p => p.IsDefined(typeof(OutletAttribute)));
		}

		static void Print(string line) { Console.WriteLine(line); }

		internal void ShowAlert(IAlert alert, string title, string message, IEnumerable<string> buttons)
		{
			_alerts.Add(alert);
			Print("alert: " + title + " | " + message + " | " + string.Join(", ", buttons));
		}

		internal void OpenScanner(string topText, Action<string> scanned)
		{
			_scanner = scanned;
			Print("scanner: " + topText);
		}

		internal static UIViewController Top()
		{
			var window = UIApplication.SharedApplication.KeyWindow;
			var controller = window == null ? null : window.RootViewController;
			while (controller != null)
			{
				var navigation = controller as UINavigationController;
				if (controller.PresentedViewController != null) controller = controller.PresentedViewController;
				else if (navigation != null && navigation.TopViewController != null) controller = navigation.TopViewController;
				else return controller;
			}
			return null;
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Print("error: " + (e.InnerException ?? e).Message); }
		}

		void RunWork()
		{
			while (true)
			{
				Action next;
				lock (_work)
				{
					if (_work.Count == 0) return;
					next = _work.Dequeue();
				}
				Guard(next);
			}
		}

		/// <summary>Runs pending main-thread work, then shows the screen on top if it changed.</summary>
		void Settle()
		{
			for (var i = 0; i < 10; i++)
			{
				RunWork();
				var top = Top();
				if (top == _shown || top == null) return;
				_shown = top;
				var picker = top as UIImagePickerController;
				if (picker != null)
				{
					Print("picker: " + (picker.SourceType == UIImagePickerControllerSourceType.Camera ? "camera" : "album"));
					continue;
				}
				Print("screen: " + top.Name);
				Guard(() =>
				{
					var view = top.View;
					top.ViewWillAppear(false);
					top.ViewDidAppear(false);
					top.ViewDidLayoutSubviews();
				});
			}
		}

		bool WaitFor(Func<bool> ready)
		{
			var until = DateTime.Now.AddSeconds(5);
			while (true)
			{
				Settle();
				if (ready()) return true;
				if (DateTime.Now > until) return false;
				Thread.Sleep(20);
			}
		}

		internal void Run(TextReader input)
		{
			Settle();
			string line;
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0) continue;
				Guard(() => Command(line));
				Settle();
			}
		}

		static object Outlet(string name)
		{
			var top = Top();
			var outlet = Outlets(top.GetType()).FirstOrDefault(p => p.Name == name);
			if (outlet == null) throw new ArgumentException("no outlet " + name + " on " + top.Name);
			return outlet.GetValue(top);
		}

		void Command(string line)
		{
			var words = line.Split(new[] { ' ' }, 3);
			var rest = line.Substring(words[0].Length).Trim();
			var value = words.Length > 2 ? words[2] : "";
			switch (words[0])
			{
				case "open":
					UIApplication.SharedApplication.KeyWindow.RootViewController = new UINavigationController(UIStoryboard.FromName("Main", null).InstantiateViewController(rest));
					break;
				case "type":
					var outlet = Outlet(words[1]);
					var textField = outlet as UITextField;
					var textView = outlet as UITextView;
					if (textField != null)
					{
						textField.Text = value;
						if (textField.Delegate != null) textField.Delegate.EditingEnded(textField);
					}
					else
					{
						textView.Text = value;
						if (textView.Delegate != null) textView.Delegate.EditingEnded(textView);
					}
					break;
				case "tap":
					var control = (UIControl)Outlet(rest);
					control.SendActionForControlEvents(UIControlEvent.TouchDown);
					control.SendActionForControlEvents(UIControlEvent.TouchUpInside);
					break;
				case "date":
					var datePicker = (UIDatePicker)Outlet(words[1]);
					datePicker.Date = (NSDate)DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
					datePicker.SendActionForControlEvents(UIControlEvent.ValueChanged);
					break;
				case "pick":
					var pickerView = (UIPickerView)Outlet(words[1]);
					pickerView.Model.Selected(pickerView, int.Parse(value), 0);
					break;
				case "row":
					var table = (UITableView)Outlet(words[1]);
					table.Source.RowSelected(table, NSIndexPath.FromRowSection(int.Parse(value), 0));
					break;
				case "button":
					if (!WaitFor(() => _alerts.Count > 0)) { Print("no alert"); break; }
					var alert = _alerts[_alerts.Count - 1];
					_alerts.Remove(alert);
					alert.Press(int.Parse(rest));
					break;
				case "photo":
					if (!WaitFor(() => Top() is UIImagePickerController)) { Print("no picker"); break; }
					((UIImagePickerController)Top()).Pick(UIImage.FromFile(Path.GetFullPath(rest)));
					break;
				case "cancel":
					if (!WaitFor(() => Top() is UIImagePickerController)) { Print("no picker"); break; }
					((UIImagePickerController)Top()).Cancel();
					break;
				case "scan":
					if (!WaitFor(() => _scanner != null)) { Print("no scanner"); break; }
					var scanned = _scanner;
					_scanner = null;
					scanned(rest);
					break;
				case "show":
					Show();
					break;
				default:
					Print("unknown command: " + words[0]);
					break;
			}
		}

		static void Show()
		{
			var top = Top();
			Print("screen: " + top.Name);
			foreach (var outlet in Outlets(top.GetType()))
			{
				var value = outlet.GetValue(top);
				if (value is UILabel) Print("  " + outlet.Name + ": " + ((UILabel)value).Text);
				if (value is UITextField) Print("  " + outlet.Name + ": " + ((UITextField)value).Text);
				if (value is UITextView) Print("  " + outlet.Name + ": " + ((UITextView)value).Text);
				if (value is UIButton && ((UIButton)value).Title != null) Print("  " + outlet.Name + ": " + ((UIButton)value).Title);
				var table = value as UITableView;
				if (table != null && table.Source != null)
				{
					Print("  " + outlet.Name + ":");
					for (var row = 0; row < table.Source.RowsInSection(table, 0); row++)
					{
						var cell = table.Source.GetCell(table, NSIndexPath.FromRowSection(row, 0));
						Print("    " + row + ": " + cell.TextLabel.Text + (cell.DetailTextLabel.Text == null ? "" : " | " + cell.DetailTextLabel.Text));
					}
				}
				var picker = value as UIPickerView;
				if (picker != null && picker.Model != null && !picker.Hidden)
				{
					Print("  " + outlet.Name + ":");
					for (var row = 0; row < picker.Model.GetRowsInComponent(picker, 0); row++)
						Print("    " + row + ": " + picker.Model.GetTitle(picker, row, 0));
				}
			}
		}
	}
}
