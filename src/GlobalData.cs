/*
 * A lazily created, lock-guarded singleton of app-wide state: password flags, device settings, and
 * update details that DispatchServer's version and machine-password callbacks write.
 */
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	public class GlobalData
	{
		private static GlobalData _current = null;
		private static readonly object _lock = new object();
		private bool _hasMachinePassword = false;
		private bool _hasMachinePasswordByJump = false;
		private DeviceVersion _device = DeviceVersion.iPhone5;
		private int _fixWidth = 0;

		private GlobalData()
		{
		}

		public static GlobalData Current
		{
			get
			{
				// The lock makes the null check and the creation one step, so calls racing on
				// first access still share one instance.
				lock (_lock)
				{
					if (_current == null)
						_current = new GlobalData();
					return _current;
				}
			}
		}

		public bool HasMachinePassword
		{
			get { return _hasMachinePassword; }
			set { _hasMachinePassword = value; }
		}

		/// <summary>
		/// This is kept apart from HasMachinePassword, so the two flags can differ and each must be
		/// set on its own.
		/// </summary>
		public bool HasMachinePasswordByJump
		{
			get { return _hasMachinePasswordByJump; }
			set { _hasMachinePasswordByJump = value; }
		}

		/// <summary>
		/// Device and FixWidth have no setters, and nothing shown assigns their fields, so they
		/// stay iPhone5 and 0.
		/// </summary>
		public DeviceVersion Device
		{
			get { return _device; }
		}

		public int FixWidth
		{
			get { return _fixWidth; }
		}

		public bool NeedUpdate { get; set; }
		public string VersionRemark { get; set; }
		public string UpdateUrl { get; set; }
		public string SourceUrl { get; set; }

		public string PhoneParam { get; set; }

		public string LastJumpViewController { get; set; }
	}
}
