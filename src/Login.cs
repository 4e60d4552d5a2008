namespace PelsaVo
{
	/// <summary>
	/// The signed-in engineer's session values that the screens share.
	/// </summary>
	public static class Login
	{
		public static string Code { get; set; }
		public static string Title { get; set; }
		public static bool IS_ON_DUTY { get; set; }
		public static bool IS_OFF_DUTY { get; set; }
	}
}
