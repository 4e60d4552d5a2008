namespace PelsaVo
{
	/// <summary>
	/// A production batch in the phone's batch table.
	/// </summary>
	public class Batch
	{
		public string ProdCode { get; set; }
	}
}
