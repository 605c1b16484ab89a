/*
 * The dial-up bearer for the host connection manager: this machine's dial-up modems as RAS lists
 * them (devices of type "modem"). GetHardwareDevices lists them and selects the first. Connect needs
 * a DialupProfile set through Profile: it writes a RAS phone-book entry for the selected modem and
 * the profile's phone number, and dials it with the profile's user name, password and domain; the
 * RAS events raise Connected, Disconnected and Error, and the entry is deleted again when the line
 * is hung up or the dial fails. ConnectionStatistics gives the RAS statistics of the connection.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Management.Ras;

namespace Dialup
{
	public class DialupModem : Device, IConnection
	{
		#region Class Members

		private const string	STR_BEARER = "DIALUP";
		private const string	STR_DEVICENAME = "DialupModem";
		/// <summary>
		/// RAS device type of a modem (RASDT_Modem).
		/// </summary>
		private const string	STR_RASDT_MODEM = "modem";
		private const string	STR_ENTRYNAME = "ZafariDialup";

		private DialupProfile	m_objProfile;
		private BugsHandler		m_objBugHandler;
		private RasConnection	m_objRASCon;
		private ConnectionStats m_objStats;
		private bool			m_blnConnected;
		private bool			m_blnDetectingDevice;
		private bool			m_blnDevEnabled;

		#endregion

		public DialupModem()
		{
			bearer = STR_BEARER;
			name = STR_DEVICENAME;
			m_objStats = new ConnectionStats();
			m_objBugHandler = BugsHandler.getHandler();
			m_strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			m_objRASCon = new RasConnection();
			m_objRASCon.Error += new RasErrorEventHandler(OnError);
			m_objRASCon.Connected += new EventHandler(OnConnect);
			m_objRASCon.Disconnected += new EventHandler(OnDisconnect);
			m_objRASCon.DialNotify1 += new RasDialNotify1EventHandler(OnDialNotify1);
			m_objBugHandler.Log("Dialup Constructor", "Instance Created.");
		}

		#region Events

		public event EventHandler Connected;
		public event EventHandler Disconnected;
		public event ConnectionStateChangeHandler StateChanged;
		public override event DeviceDetectEventHandler DeviceDetectError;
		public override event DeviceDetectEventHandler DeviceDetectSuccess;
		public override event DeviceErrorEventHandler Error;
		public override event DeviceInitEventHandler DeviceInitializing;

		#endregion

		#region Device Members

		public override bool IsDeviceEnabled
		{
			get { return m_blnDevEnabled; }
		}

		public override bool IsDetectingDevice
		{
			get { return m_blnDetectingDevice; }
		}

		public override bool isPresent
		{
			get { return true; }
		}

		public override SafariProfile Profile
		{
			get { return m_objProfile; }
			set { m_objProfile = (DialupProfile)value; }
		}

		public override Type ProfileType
		{
			get { return typeof(DialupProfile); }
		}

		public override void SetSessionProfileDetails(SafariProfile objProfile)
		{
			try
			{
				SessionDetails.Phone = ((DialupProfile)objProfile).DialupInformation.Phone;
				SessionDetails.Domain = ((DialupProfile)objProfile).DialupInformation.Domain;
			}
			catch(Exception){}
		}

		/// <summary>
		/// Lists the RAS modem devices and selects the first; the outcome goes out through
		/// DeviceDetectSuccess or, when RAS fails, DeviceDetectError.
		/// </summary>
		public override void GetHardwareDevices()
		{
			try
			{
				m_blnDetectingDevice = true;
				m_objBugHandler.Log("Dialup GetHardwareDevices", "Enumerating RAS devices...");
				ArrayList arrDevices = new ArrayList();
				foreach(DeviceInfo objInfo in DeviceInfo.GetDevices())
				{
					if(objInfo.DeviceType.ToLower() == STR_RASDT_MODEM)
					{
						HardwareDevice objHDev = new HardwareDevice();
						objHDev.Bearer = STR_BEARER;
						objHDev.DeviceDesc = objInfo.DeviceName;
						// the diagnostics window shows it as the device type
						objHDev.Manufacturer = objInfo.DeviceType;
						arrDevices.Add(objHDev);
					}
				}
				m_arrDevices = (HardwareDevice[])arrDevices.ToArray(typeof(HardwareDevice));
				m_intSelDevIndex = m_arrDevices.Length > 0 ? 0 : -1;
				m_blnDevEnabled = m_intSelDevIndex != -1;
				if(DeviceDetectSuccess != null)
					DeviceDetectSuccess(new DeviceDetectEventArgs(m_arrDevices, STR_BEARER));
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
				if(DeviceDetectError != null)
					DeviceDetectError(new DeviceDetectEventArgs(null, STR_BEARER));
			}
			finally
			{
				m_blnDetectingDevice = false;
			}
		}

		/// <summary>
		/// Keeps the selected modem, or selects the first one; false when there is none.
		/// </summary>
		public override bool InitializeDevice()
		{
			if(m_intSelDevIndex == -1 && m_arrDevices != null && m_arrDevices.Length > 0)
				m_intSelDevIndex = 0;
			m_blnDevInitialized = m_intSelDevIndex != -1;
			return m_blnDevInitialized;
		}

		public override HardwareDevice GetSelectedDevice()
		{
			return m_intSelDevIndex >= 0 ? m_arrDevices[m_intSelDevIndex] : null;
		}

		public override void DeInitializeDevice() {}
		public override bool ReOpenDevice() { return true; }
		public override bool InitializeSIM() { return true; }
		public override void StartCards() {}
		public override void EnableDevice() { m_blnDevEnabled = true; }
		public override void DisableDevice() { m_blnDevEnabled = false; }
		public override void ResetDevice() {}

		#endregion

		#region IConnection Members

		/// <summary>
		/// Dials the profile's phone number on the selected modem; without a profile nothing happens.
		/// </summary>
		public void Connect()
		{
			if(m_objProfile == null)
				return;
			try
			{
				m_objBugHandler.Log("Dialup Connect", "Setting phonebook entry...");
				RasEntry objRasEntry = new RasEntry(STR_ENTRYNAME, m_objProfile.DialupInformation.Phone, STR_RASDT_MODEM, m_arrDevices[m_intSelDevIndex].DeviceDesc, 1, 16);
				objRasEntry.NetProtocols = (int)NetProtocols.IP;
				RasEntry.SetEntry(null, objRasEntry);

				m_objRASCon.Phonebook = null;
				m_objRASCon.EntryName = STR_ENTRYNAME;
				m_objRASCon.DeviceDesc = m_arrDevices[m_intSelDevIndex].DeviceDesc;
				m_objRASCon.PhoneNumber = m_objProfile.DialupInformation.Phone;
				m_objRASCon.UserName = m_objProfile.UserSecurityInformation.UserName;
				m_objRASCon.Password = m_objProfile.UserSecurityInformation.Password;
				m_objRASCon.Domain = m_objProfile.DialupInformation.Domain;
				m_objBugHandler.Log("Dialup Connect", "Dialing " + m_objProfile.DialupInformation.Phone + " ...");
				m_objRASCon.Connect();
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
				deleteRASEntry();
				if(Error != null)
					Error(0, "Error occurred, while connecting.");
			}
		}

		public void Disconnect()
		{
			m_objBugHandler.Log("Dialup Disconnect", "Trying to disconnect...");
			m_objRASCon.Disconnect();
		}

		public void PerformConnect() { OnConnect(this, new EventArgs()); }
		public void PerformDisconnect() { OnDisconnect(this, new EventArgs()); }

		public void AbortConnect()
		{
			try
			{
				deleteRASEntry();
				m_objRASCon.AbortConnect();
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}
		}

		/// <summary>
		/// Bytes, duration and link speed of the connection; zero while not connected.
		/// </summary>
		public ConnectionStats ConnectionStatistics
		{
			get
			{
				m_objStats.BytesReceived = m_objStats.BytesSent = m_objStats.ConnectionDuration = 0;
				try
				{
					RasStats objRasStats = m_blnConnected ? m_objRASCon.GetStats() : null;
					if(objRasStats != null)
					{
						m_objStats.BytesReceived = objRasStats.dwBytesRcved;
						m_objStats.BytesSent = objRasStats.dwBytesXmited;
						m_objStats.ConnectionDuration = objRasStats.dwConnectDuration;
						m_objStats.LinkSpeed = objRasStats.dwBps;
					}
				}
				catch(Exception e)
				{
					m_objBugHandler.Log(e, false);
				}
				return m_objStats;
			}
		}

		#endregion

		#region RAS event handlers

		private void deleteRASEntry()
		{
			try
			{
				RasEntry.DeleteEntry(null, STR_ENTRYNAME);
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
		}

		protected void OnConnect(object sender, EventArgs e)
		{
			m_objBugHandler.Log("Dialup OnConnect", "Dial-up connection established.");
			m_blnConnected = true;
			if(Connected != null)
				Connected(this, e);
		}

		protected void OnDisconnect(object sender, EventArgs e)
		{
			m_objBugHandler.Log("Dialup OnDisconnect", "Dial-up connection disconnected.");
			m_blnConnected = false;
			deleteRASEntry();
			if(Disconnected != null)
				Disconnected(this, e);
		}

		protected void OnError(object sender, RasErrorEventArgs e)
		{
			m_objBugHandler.Log("Dialup OnError", "Error code: " + e.ErrorCode + ", Error message: " + e.ErrorMessage);
			m_blnConnected = false;
			deleteRASEntry();
			if(Error != null)
				Error((int)e.ErrorCode, e.ErrorMessage);
		}

		protected void OnDialNotify1(object sender, RasDialNotify1EventArgs e)
		{
			if(StateChanged != null)
				StateChanged(e.ConnectionState.ToString(), (int)e.Error);
		}

		#endregion
	}
}
