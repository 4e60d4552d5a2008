namespace PelsaVo
{
	/// <summary>
	/// The unit barcodes and product code of the detail last kept; IsExist is false when there is none.
	/// </summary>
	class DaqRef
	{
		public bool IsExist { get; set; }
		public string InnerUnitBarcode { get; set; }
		public string OutterUnitBarcode { get; set; }
		public string prodCode { get; set; }
	}
}
