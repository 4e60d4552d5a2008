/*
 * Checks two helpers: the coordinate shift from WGS-84 to GCJ-02, and the routine that gives text
 * delegates to every text input nested in a view.
 */
using UIKit;
using Xunit;

namespace PelsaVo.Tests
{
	public class HelperTests
	{
		[Fact]
		public void TransformMovesAWgs84PointInBeijingToGcj02()
		{
			double lat, lon;
			// For this Beijing point the shift is about +0.00139 in latitude and +0.00623 in
			// longitude, and both are checked to 9 decimal places.
			LocationFixed.transform(39.911954, 116.377817, out lat, out lon);
			Assert.Equal(39.91334545536069, lat, 9);
			Assert.Equal(116.38404722455657, lon, 9);
		}

		[Fact]
		public void AssignTextDelegateInViewReachesNestedFields()
		{
			var root = new UIView();
			var inner = new UIView();
			var field = new UITextField();
			var textView = new UITextView();
			root.AddSubview(inner);
			inner.AddSubview(field);
			inner.AddSubview(textView);
			// The field and text view sit two levels below root, so the helper must walk subviews
			// recursively to reach them.
			CommonFiles.AssignTextDelegateInView(root);
			Assert.True(field.Delegate.ShouldReturn(field));
			Assert.NotNull(textView.Delegate);
		}
	}
}
