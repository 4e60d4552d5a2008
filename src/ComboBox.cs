/*
 * Binds a text field to a single-column picker view. The constructor gives the picker a model over
 * the CascadeItems. ComboBoxShow and ComboBoxHide toggle the picker's Hidden flag and keep
 * showFlag in step with it. Picking a row writes that item's Name into the field and hides the
 * picker again.
 */
using UIKit;
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	/// <summary>
	/// A text field that takes its value from a picker view of CascadeItems: the picked name goes
	/// into the field.
	/// </summary>
	class ComboBox
	{
		UITextField _textField;
		UIPickerView _pickerView;

		public ComboBox(UITextField textField, UIPickerView pickerView, CascadeItems items)
		{
			_textField = textField;
			_pickerView = pickerView;
			// The model keeps a reference back to this ComboBox, so a selection can reach the
			// private text field and hide the picker.
			pickerView.Model = new ComboBoxModel(this, items);
		}

		public bool showFlag { get; private set; }

		public void ComboBoxShow()
		{
			_pickerView.Hidden = false;
			showFlag = true;
		}

		public void ComboBoxHide()
		{
			_pickerView.Hidden = true;
			showFlag = false;
		}

		class ComboBoxModel : UIPickerViewModel
		{
			ComboBox _comboBox;
			CascadeItems _items;

			public ComboBoxModel(ComboBox comboBox, CascadeItems items)
			{
				_comboBox = comboBox;
				_items = items;
			}

			public override nint GetComponentCount(UIPickerView pickerView)
			{
				return 1;
			}

			public override nint GetRowsInComponent(UIPickerView pickerView, nint component)
			{
				// Row n is Items[n], so Items must not be null.
				return _items.Items.Length;
			}

			public override string GetTitle(UIPickerView pickerView, nint row, nint component)
			{
				return _items.Items[row].Name;
			}

			public override void Selected(UIPickerView pickerView, nint row, nint component)
			{
				_comboBox._textField.Text = _items.Items[row].Name;
				_comboBox.ComboBoxHide();
			}
		}
	}
}
