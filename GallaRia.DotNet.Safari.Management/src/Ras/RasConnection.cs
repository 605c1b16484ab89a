/*
 * One dial-up or VPN connection. Connect dials the entry EntryName of Phonebook (null for the
 * default phone book) with PhoneNumber, UserName, Password and Domain, without waiting: every step of the
 * dial raises DialNotify1, the end of it Connected, and a failure Error (the line is then hung
 * up). Disconnect hangs up a connection and raises Disconnected; AbortConnect hangs up a dial
 * still in progress. GetStats gives the statistics of the connection, null when there is none.
 */
using System;
using System.Runtime.InteropServices;

namespace GallaRia.DotNet.Safari.Management.Ras
{
	public class RasConnection
	{
		private const int NOTIFIER_RASDIALFUNC1 = 1;

		private IntPtr m_hRasConn = IntPtr.Zero;
		/// <summary>
		/// Kept in a field so the callback stays alive while RAS may still call it.
		/// </summary>
		private RasDialFunc1 m_objDialFunc;
		private bool m_blnIsVPN;
		private string m_strPhonebook;
		private string m_strEntryName = "";
		private string m_strDeviceDesc = "";
		private string m_strPhoneNumber = "";
		private string m_strUserName = "";
		private string m_strPassword = "";
		private string m_strDomain = "";

		public event RasErrorEventHandler Error;
		public event EventHandler Connected;
		public event EventHandler Disconnected;
		public event RasDialNotify1EventHandler DialNotify1;

		public RasConnection()
		{
			m_objDialFunc = new RasDialFunc1(OnDialEvent);
		}

		/// <summary>
		/// A connection that is already up, as RasEnumConnections lists it.
		/// </summary>
		public RasConnection(RASCONN objConn) : this()
		{
			m_hRasConn = objConn.hrasconn;
			m_strEntryName = objConn.szEntryName;
			m_strDeviceDesc = objConn.szDeviceName;
			m_strPhonebook = objConn.szPhonebook;
		}

		public bool IsVPN
		{
			get { return m_blnIsVPN; }
			set { m_blnIsVPN = value; }
		}

		public string Phonebook
		{
			get { return m_strPhonebook; }
			set { m_strPhonebook = value; }
		}

		public string EntryName
		{
			get { return m_strEntryName; }
			set { m_strEntryName = value; }
		}

		public string DeviceDesc
		{
			get { return m_strDeviceDesc; }
			set { m_strDeviceDesc = value; }
		}

		public string PhoneNumber
		{
			get { return m_strPhoneNumber; }
			set { m_strPhoneNumber = value; }
		}

		public string UserName
		{
			get { return m_strUserName; }
			set { m_strUserName = value; }
		}

		public string Password
		{
			get { return m_strPassword; }
			set { m_strPassword = value; }
		}

		public string Domain
		{
			get { return m_strDomain; }
			set { m_strDomain = value; }
		}

		public void Connect()
		{
			RASDIALPARAMS objParams = new RASDIALPARAMS();
			objParams.dwSize = Marshal.SizeOf(typeof(RASDIALPARAMS));
			objParams.szEntryName = m_strEntryName;
			objParams.szPhoneNumber = m_strPhoneNumber;
			objParams.szUserName = m_strUserName;
			objParams.szPassword = m_strPassword;
			objParams.szDomain = m_strDomain;

			IntPtr hRasConn;
			uint uintRet = Ras.RasDial(IntPtr.Zero, m_strPhonebook, ref objParams, NOTIFIER_RASDIALFUNC1, m_objDialFunc, out hRasConn);
			if (uintRet != 0)
			{
				if (hRasConn != IntPtr.Zero)
					Ras.RasHangUp(hRasConn);
				m_hRasConn = IntPtr.Zero;
				OnError(uintRet);
			}
			else
				m_hRasConn = hRasConn;
		}

		public void Disconnect()
		{
			IntPtr hRasConn = m_hRasConn;
			if (hRasConn == IntPtr.Zero)
				return;
			m_hRasConn = IntPtr.Zero;
			Ras.RasCheck(Ras.RasHangUp(hRasConn));
			if (Disconnected != null)
				Disconnected(this, EventArgs.Empty);
		}

		public void AbortConnect()
		{
			IntPtr hRasConn = m_hRasConn;
			if (hRasConn == IntPtr.Zero)
				return;
			m_hRasConn = IntPtr.Zero;
			Ras.RasCheck(Ras.RasHangUp(hRasConn));
		}

		public RasStats GetStats()
		{
			if (m_hRasConn == IntPtr.Zero)
				return null;
			RasStats objStats = new RasStats();
			Ras.RasCheck(Ras.RasGetConnectionStatistics(m_hRasConn, objStats));
			return objStats;
		}

		/// <summary>
		/// Called by RAS for each step of the dial, on a thread of its own.
		/// </summary>
		private void OnDialEvent(IntPtr hRasConn, uint unMsg, RASCONNSTATE enState, uint uintError, uint uintExtendedError)
		{
			if (DialNotify1 != null)
				DialNotify1(this, new RasDialNotify1EventArgs(enState, uintError));
			if (uintError != 0)
			{
				Ras.RasHangUp(hRasConn);
				m_hRasConn = IntPtr.Zero;
				OnError(uintError);
			}
			else if (enState == RASCONNSTATE.RASCS_Connected)
			{
				m_hRasConn = hRasConn;
				if (Connected != null)
					Connected(this, EventArgs.Empty);
			}
			else if (enState == RASCONNSTATE.RASCS_Disconnected)
			{
				m_hRasConn = IntPtr.Zero;
				if (Disconnected != null)
					Disconnected(this, EventArgs.Empty);
			}
		}

		private void OnError(uint uintError)
		{
			if (Error != null)
				Error(this, new RasErrorEventArgs(uintError, Ras.GetErrorString(uintError)));
		}
	}
}
