namespace PelsaVo
{
	/// <summary>
	/// The DAQ record that the repair form starts from.
	/// </summary>
	interface DAQObj
	{
		DaqRef ReadDaqRef { get; }
	}
}
