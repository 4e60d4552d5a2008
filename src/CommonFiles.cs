using Mobile = Xamarin.Mobile;
using UIKit;
using Foundation;
using AVFoundation;
using MediaPlayer;

namespace PelsaVo
{
	public class CommonFiles
	{
		/// <summary>
		/// These delegates are nested and private, so only this class can attach them to text
		/// views.
		/// </summary>
		private class TextFieldDele : UITextFieldDelegate{}
		private class TextViewDele : UITextViewDelegate 
		{
			public override void EditingEnded (UITextView textView){}
		}
		public static void AssignTextDelegateInView(UIView view){}

		/// <summary>
		/// isPart selects a variant of the background. The one-argument overload below covers the
		/// common case.
		/// </summary>
		public static void AddBackImg(UIView parentView, bool isPart){}

		public static void AddBackImg(UIView parentView){}

		public static void AddBorder(UIView view){}
	}
}
