/*
 * Base class of the bearer plug-ins (GPRS, LAN, WLAN) that ConnectionManager loads from the
 * plug-in folder: a public parameterless constructor in the subclass, Name as the key of the
 * device table, DepFilesPath as the folder of the plug-in's native libraries. The subclass finds
 * its hardware (GetHardwareDevices fills m_arrDevices and raises DeviceDetectSuccess), picks one
 * (m_intSelDevIndex) and brings it up (InitializeDevice). The hardware list and the chosen entry
 * are shown through DetectedDevices and SelectedHDevIndex; -1 means nothing chosen.
 */
using System;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.Management
{
	public abstract class Device
	{
		protected string name = "";
		protected string bearer = "";
		/// <summary>
		/// Folder of the plug-in's native libraries (the Loaders folder beside it).
		/// </summary>
		protected string m_strPath = "";
		protected HardwareDevice[] m_arrDevices;
		protected int m_intSelDevIndex = -1;
		protected int m_intSelNetIndex = -1;
		protected bool m_blnDevInitialized;
		private ProfileSessionDetails m_objSessionDetails = new ProfileSessionDetails();

		public string Name
		{
			get { return name; }
		}

		public string Bearer
		{
			get { return bearer; }
		}

		public string DepFilesPath
		{
			get { return m_strPath; }
		}

		public HardwareDevice[] DetectedDevices
		{
			get { return m_arrDevices; }
		}

		public int SelectedHDevIndex
		{
			get { return m_intSelDevIndex; }
		}

		public bool DeviceInitialized
		{
			get { return m_blnDevInitialized; }
		}

		/// <summary>
		/// Network, phone and domain of the profile in use, written by SetSessionProfileDetails.
		/// </summary>
		public ProfileSessionDetails SessionDetails
		{
			get { return m_objSessionDetails; }
		}

		public int getDetectedDevCount()
		{
			return m_arrDevices == null ? 0 : m_arrDevices.Length;
		}

		public bool isDetectedDevice(HardwareDevice objHDev)
		{
			return m_arrDevices != null && Array.IndexOf(m_arrDevices, objHDev) >= 0;
		}

		/// <summary>
		/// Makes one of the detected devices the chosen one; false when the device is not one of
		/// this plug-in's. No option is defined for intOption; the device list passes 0.
		/// </summary>
		public bool SelectDevice(HardwareDevice objHDev, int intOption)
		{
			if (!isDetectedDevice(objHDev))
				return false;
			m_intSelDevIndex = Array.IndexOf(m_arrDevices, objHDev);
			return true;
		}

		public abstract event DeviceDetectEventHandler DeviceDetectError;
		public abstract event DeviceDetectEventHandler DeviceDetectSuccess;
		public abstract event DeviceErrorEventHandler Error;
		public abstract event DeviceInitEventHandler DeviceInitializing;

		public abstract bool IsDeviceEnabled { get; }
		public abstract bool IsDetectingDevice { get; }
		public abstract bool isPresent { get; }
		public abstract SafariProfile Profile { get; set; }
		public abstract Type ProfileType { get; }

		public abstract void SetSessionProfileDetails(SafariProfile objProfile);
		public abstract void GetHardwareDevices();
		public abstract bool InitializeDevice();
		public abstract void DeInitializeDevice();
		public abstract bool ReOpenDevice();
		public abstract bool InitializeSIM();
		public abstract void StartCards();
		public abstract void EnableDevice();
		public abstract void DisableDevice();
		public abstract void ResetDevice();
		public abstract HardwareDevice GetSelectedDevice();
	}
}
