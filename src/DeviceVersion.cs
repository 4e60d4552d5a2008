/*
 * An enum of device models whose only member is iPhone5.
 */
namespace PelsaVo
{
	public enum DeviceVersion
	{
		iPhone5
	}
}
