namespace PelsaVo
{
	/// <summary>
	/// How a menu row shows its screen: pushed on the navigation stack, or presented modally.
	/// </summary>
	public enum SegueType
	{
		SEGUE,
		MODEL
	}
}
