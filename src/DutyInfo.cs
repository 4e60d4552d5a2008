namespace PelsaVo
{
	/// <summary>
	/// The counts of the engineer's orders on the phone, by install status.
	/// </summary>
	public class DutyInfo
	{
		public int BaseNum { get; set; }
		public int BendNum { get; set; }
	}
}
