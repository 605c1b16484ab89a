/*
 * Lists the system's RAS devices as DeviceInfo objects that expose each device's type and name.
 * GetDevices starts with a one-entry array and retries while the call reports the buffer too
 * small.
 */
namespace GallaRia.DotNet.Safari.Management.Ras
{
	public class DeviceInfo
	{
		private RASDEVINFO _DevInfo;

		public string DeviceType
		{
			get { return _DevInfo.szDeviceType; }
		}

		public string DeviceName
		{
			get { return _DevInfo.szDeviceName; }
		}

		private DeviceInfo(RASDEVINFO devInfo)
		{
			_DevInfo = devInfo;
		}

		public static DeviceInfo[] GetDevices()
		{
			DeviceInfo[] info = new DeviceInfo[0];

			int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(RASDEVINFO));
			int num = 1;

			while (true)
			{
				try
				{
					int buffSize = num*size;

					RASDEVINFO[] devInfo = new RASDEVINFO[num];

					for (int i = 0; i < devInfo.Length; i++)
						devInfo[i].dwSize = size;

					Ras.RasCheck(Ras.RasEnumDevices(devInfo, ref buffSize, out num));

					if (num > 0)
					{
						info = new DeviceInfo[num];
						for (int i = 0; i < info.Length; i++)
							info[i] = new DeviceInfo(devInfo[i]);
					}
				}
				catch(RasException e)
				{
					// Example: with three devices the first call fails, num becomes 3, and the
					// loop repeats with a three-entry array; other errors propagate.
					if(e.ErrorCode == Ras.ERROR_BUFFER_TOO_SMALL)
						continue;
					throw;
				}
				break;
			}
			return info;
		}
	}
}
