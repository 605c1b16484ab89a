/*
 * One piece of hardware a plug-in found, and the fuller records its GetSelectedDevice gives for
 * the diagnostics window.
 */
namespace GallaRia.DotNet.Safari.Management
{
	public class HardwareDevice : IHardwareDevice
	{
		public string Bearer { get; set; } = "";
		public string HardwareId { get; set; } = "";
		public string DeviceDesc { get; set; } = "";
		public string Manufacturer { get; set; } = "";
		public string Driver { get; set; } = "";
		public string Port { get; set; } = "";
		public int HasVirtualPorts { get; set; }

		/// <summary>
		/// The device list window shows each device by its description.
		/// </summary>
		public override string ToString()
		{
			return DeviceDesc;
		}
	}

	public class GPRSHardwareDevice : HardwareDevice, IGPRSHardwareDevice
	{
		public string Firmware { get; set; } = "";
		public string IMEINo { get; set; } = "";
		public string SIMCardNo { get; set; } = "";
		public string TelephoneNo { get; set; } = "";
	}

	public class LANHardwareDevice : HardwareDevice
	{
		public string CardMacAddress { get; set; } = "";
		public string DriverVersion { get; set; } = "";
		public string Firmware { get; set; } = "";
	}

	public class WLANHardwareDevice : HardwareDevice
	{
		public string CardMacAddress { get; set; } = "";
		public string DriverVersion { get; set; } = "";
		public string Firmware { get; set; } = "";
	}
}
