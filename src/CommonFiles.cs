/*
 * Shared UIKit helpers: one walks a view tree and gives every text field and text view a delegate
 * that hides the keyboard, and the others put a background image behind a view or give it a gray
 * rounded border.
 */
using UIKit;
using Foundation;

namespace PelsaVo
{
	public class CommonFiles
	{
		private class TextFieldDele : UITextFieldDelegate
		{
			public override void EditingEnded (UITextField textField)
			{
				textField.ResignFirstResponder ();
			}

			public override bool ShouldReturn (UITextField textField)
			{
				// Returning the resign result lets the Return key end editing and hide the
				// keyboard.
				return textField.ResignFirstResponder ();
			}
		}
		private class TextViewDele : UITextViewDelegate 
		{
			public override void EditingEnded (UITextView textView)
			{
				textView.ResignFirstResponder ();
			}
		}
		/// <summary>
		/// Every text field and text view in the view's tree closes the keyboard when its editing ends.
		/// </summary>
		public static void AssignTextDelegateInView(UIView view)
		{
			foreach (var subview in view.Subviews)
			{
				if (subview is UITextField textField)
					textField.Delegate = new TextFieldDele ();
				else if (subview is UITextView textView)
					textView.Delegate = new TextViewDele ();
				// The recursive call reaches controls nested in container views; without it only
				// direct children would get a delegate.
				AssignTextDelegateInView (subview);
			}
		}

		public static void AddBackImg(UIView parentView, bool isPart)
		{
			var background = new UIImageView (UIImage.FromFile (isPart ? "Images/bg_part.png" : "Images/bg.png"));
			// Index 0 puts the image behind every existing subview.
			parentView.InsertSubview (background, 0);
		}

		public static void AddBackImg(UIView parentView)
		{
			AddBackImg (parentView, false);
		}

		public static void AddBorder(UIView view)
		{
			view.Layer.BorderColor = UIColor.Gray.CGColor;
			view.Layer.BorderWidth = 2.0f;
			view.Layer.CornerRadius = 5.0f;
		}
	}
}
