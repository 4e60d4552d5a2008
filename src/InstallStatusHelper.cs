/*
 * A class with only a parameterless constructor and no state.
 */
namespace PelsaVo
{
	public class InstallStatusHelper
	{
		public InstallStatusHelper(){}
	}
}
