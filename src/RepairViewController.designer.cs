using System.CodeDom.Compiler;
using Foundation;
using UIKit;

namespace PelsaVo
{
	/// <summary>
	/// The picker views under the repair form's combo boxes.
	/// </summary>
	partial class RepairViewController
	{
		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIPickerView viewItem { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIPickerView viewNewCode { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIPickerView viewOldCode { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIPickerView viewTrouble { get; set; }
	}
}
