/*
 * Result of one plug-in's hardware detection: the devices found (null on failure) and its bearer.
 */
using System;

namespace GallaRia.DotNet.Safari.Management
{
	public class DeviceDetectEventArgs : EventArgs
	{
		private HardwareDevice[] m_arrDevices;
		private string m_strBearer;

		public DeviceDetectEventArgs(HardwareDevice[] arrDevices, string strBearer)
		{
			m_arrDevices = arrDevices;
			m_strBearer = strBearer;
		}

		public HardwareDevice[] Devices
		{
			get { return m_arrDevices; }
		}

		public string Bearer
		{
			get { return m_strBearer; }
		}
	}
}
