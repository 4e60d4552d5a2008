/*
 * Wraps the barcodes and product code held in FileOperation.fileDataDetail into a fresh DaqRef on
 * each read.
 */
using Foundation;
using UIKit;

namespace PelsaVo
{
	[Register("AppBarcodeViewController")]
	class AppBarcodeViewController : UIViewController, DAQObj
	{
		public DaqRef ReadDaqRef
		{
			get
			{
				var detail = FileOperation.fileDataDetail;
				if (detail == null)
				{
					// With no stored detail, only IsExist is set, to false.
					return new DaqRef { IsExist = false };
				}
				return new DaqRef { IsExist = true, InnerUnitBarcode = detail.InnerUnitBarcode, OutterUnitBarcode = detail.OutterUnitBarcode, prodCode = detail.ProdCode };
			}
		}

		void ReleaseDesignerOutlets()
		{
		}
    }
}
