/*
 * Manages one VPN link, either a RAS VPN dialled from settings in AppData or an external program
 * started from a configured path. The constructor reads the RAS options and credentials and
 * subscribes to the RasConnection events. Connect writes a phonebook entry and dials, and the
 * results arrive at OnConnect, OnDisconnect, OnError and OnDialNotify1. Those handlers update the
 * connected and in-progress flags under a lock and pass each change on through this class's own
 * events. The external type raises no RAS events, so Connect and Disconnect call OnConnect and
 * OnDisconnect themselves.
 */
using System;
using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;
using System.Runtime.Remoting.Contexts;

namespace GallaRia.DotNet.Safari.GUI
{
	public class VPNManager
	{
		#region Private Members
	
		private GallaRia.DotNet.Safari.Management.Ras.RasConnection m_objRASCon;
		private bool m_blnConnected;
		private System.Diagnostics.Process m_objNewProcess;
		/// <summary>
		/// True from the start of a connect, disconnect or abort until a connected, disconnected or
		/// error state is set; it is written under lock(this) but read without it.
		/// </summary>
		private bool m_blnConActInProgress;
		#endregion
		#region Events

		public event EventHandler Disconnected;
		public event EventHandler Connected;
		public event GallaRia.DotNet.Safari.Management.DeviceErrorEventHandler Error;		
		public event GallaRia.DotNet.Safari.Management.ConnectionStateChangeHandler VPNStateChanged;		
		public event GallaRia.DotNet.Safari.Management.DeviceActivityStatEventHandler DeviceActivityOccurred;

		#endregion

		#region Public Properties

		public bool ConnectActivityInProgress
		{
			get{return m_blnConActInProgress;}
		}

		public bool IsConnected
		{
			get{return m_blnConnected;}
		}
		#endregion
		private GallaRia.DotNet.Safari.Management.Ras.VPNEntry objVPNParameter = new GallaRia.DotNet.Safari.Management.Ras.VPNEntry();
		private Bugs.BugsHandler m_objBugHandler;

		public VPNManager(VPNConnectionType objVPNConnectionType)
		{
			m_blnConActInProgress = m_blnConnected = false;
			m_objBugHandler = Bugs.BugsHandler.getHandler();

			m_objVPN = objVPNConnectionType;

			// A setting that int.Parse or bool.Parse cannot read makes the constructor throw. The
			// encryption type must be 0 to 3, and any other value sets none of the four encryption
			// flags.
			objVPNParameter.VPNStrategy = int.Parse(AppData.readKey("VPNType").ToString());
			//0 - noencryption,1- optional 2 - Require, 3- Maximum
			if (int.Parse(AppData.readKey("EncryptionType").ToString()) == 0)
				objVPNParameter.NoEncryption = true;
			else if (int.Parse(AppData.readKey("EncryptionType").ToString()) == 1)
				objVPNParameter.OptionalEncryption = true;
			else if (int.Parse(AppData.readKey("EncryptionType").ToString()) == 2)
				objVPNParameter.RequiredEncryption = true;
			else if (int.Parse(AppData.readKey("EncryptionType").ToString()) == 3)
				objVPNParameter.MaxEncryption = true;

			objVPNParameter.CHAP = bool.Parse(AppData.readKey("CHAPRequired").ToString());
			objVPNParameter.MSCHAP = bool.Parse(AppData.readKey("MSCHAPRequired").ToString());
			objVPNParameter.MSCHAPV2 = bool.Parse(AppData.readKey("MSCHAPv2Required").ToString());
			objVPNParameter.OlderMSCHAP = bool.Parse(AppData.readKey("olderMSCHAPRequired").ToString());
			objVPNParameter.PAP = bool.Parse(AppData.readKey("PAPRequired").ToString());
			objVPNParameter.SPAP = bool.Parse(AppData.readKey("SPAPRequired").ToString());
			objVPNParameter.UseLogonCredential = bool.Parse(AppData.readKey("UseWindowLogon").ToString());
			
			m_objRASCon = new GallaRia.DotNet.Safari.Management.Ras.RasConnection();
			m_objRASCon.IsVPN = true;
			// These subscriptions route every RAS result into this class's handlers, which is the
			// only way a RAS connect or disconnect finishes.
			m_objRASCon.Error += new GallaRia.DotNet.Safari.Management.Ras.RasErrorEventHandler(OnError);
			m_objRASCon.Connected += new EventHandler(OnConnect);
			m_objRASCon.Disconnected += new EventHandler(OnDisconnect);
			m_objRASCon.DialNotify1 += new GallaRia.DotNet.Safari.Management.Ras.RasDialNotify1EventHandler(OnDialNotify1);
			
			m_objBugHandler.Log("VPN Manager Constructor", "Instance created.");

			// Credentials are read only for the RAS type; for the external type they stay null and
			// are never used.
			if (objVPNConnectionType == VPNConnectionType.MicrosoftVPN)
			{
				strUserName = AppData.readKey("VPNUserName");
				strPhoneNumber = AppData.readKey("VPNaddress");
				strPassword = AppData.readKey("VPNPwd");
			}
		}

		#region Private methods
		private void setConnectActivity(bool blnValue)
		{
			lock(this)
			{
				m_blnConActInProgress = blnValue;
			}
		}

		/// <summary>
		/// A final state also ends the activity, so ConnectActivityInProgress clears whether the
		/// link came up, dropped or failed.
		/// </summary>
		private void setConnected(bool blnValue)
		{
			lock(this)
			{
				m_blnConnected = blnValue;
				m_blnConActInProgress = false;
			}
		}
		
		/// <summary>
		/// Function used specifically to delete RAS Entry
		/// </summary>
		private void deleteRASEntry()
		{
			try
			{
				// On NT-family systems the entry lives in a private phonebook file under the
				// common application data folder, and elsewhere in the default phonebook. This
				// path and entry name must match the ones Connect writes, or the entry is left
				// behind. Failures are only logged.
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					string strPBKPath = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
											"Microsoft\\Network\\Connections\\Pbk"), "ZafariVPNTemp.pbk");
						
					GallaRia.DotNet.Safari.Management.Ras.RasEntry.DeleteEntry(strPBKPath, "ZafariVPN");
					m_objRASCon.Phonebook = null;
				}
				else
				{
					GallaRia.DotNet.Safari.Management.Ras.RasEntry.DeleteEntry(null, "ZafariVPN");
					m_objRASCon.Phonebook = null;
				}
			}
			catch (Exception objException)
			{
				GUIContext.AppBugsHandler.Log(objException, false);
			}
		}

		#endregion

		#region Public methods
		/// <summary>
		/// Function to disconnect the VPN.
		/// </summary>
		public void Disconnect()
		{
 			try
			{
				setConnectActivity(true);
				// For RAS the in-progress flag stays set until the RasConnection raises
				// Disconnected and OnDisconnect clears it.
				if (m_objVPN == VPNConnectionType.MicrosoftVPN)
				{
					m_objBugHandler.Log("VPN Modem Disconnect", "Trying to disconnect...");
					m_objRASCon.Disconnect();
				} 
				else if (m_objVPN == VPNConnectionType.ExternalVPN)
				{
					setConnectActivity(false);
					try
					{
						// A failed kill is logged, including when no process was ever started, and
						// the disconnect still completes.
						m_objNewProcess.Kill();
					}
					catch (Exception objKillException)
					{
						GUIContext.AppBugsHandler.Log(objKillException, false);
					}
					OnDisconnect(null, EventArgs.Empty);
				}
			}
			catch (Exception objException)
			{
				setConnectActivity(false);
				GUIContext.AppBugsHandler.Log(objException, false);
			}
		}

		/// <summary>
		/// Raises the same state change and events as a real connect, with this manager as the
		/// sender.
		/// </summary>
		public void PerformConnect()
		{
			OnConnect(this, new EventArgs());
		}

		public void PerformDisconnect()
		{
			OnDisconnect(this, new EventArgs());
		}

		/// <summary>
		///  Function to dial up the VPN through RAS Engine.
		/// </summary>
		public void Connect()
		{
			try
			{
				// If no connection, Return.
				if((int)m_objVPN == 0)
					return;
				
				if (m_objVPN == VPNConnectionType.MicrosoftVPN)
				{
					int intRetCode = 0;

					setConnectActivity(true);

					m_objBugHandler.Log("VPN Connect", "Setting phonebook entry...");
					Management.Ras.RasEntry objRasEntry = new Management.Ras.RasEntry("ZafariVPN", strPhoneNumber, "vpn", "VPN Connection",
																		1, 0, objVPNParameter);

					objRasEntry.NetProtocols = 4;
					objRasEntry.Type = Management.Ras.EntryTypes.VPN;

					// Write out a phonebook entry
					if (Environment.OSVersion.Platform == PlatformID.Win32NT)
					{
						m_objBugHandler.Log("VPN Connect", "Inside Win32NT...");	
						
						// This is the same file deleteRASEntry removes from, and pointing the
						// connection at it makes the dial use this private phonebook.
						string strPBKPath = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
													"Microsoft\\Network\\Connections\\Pbk"), "ZafariVPNTemp.pbk");
						
						GallaRia.DotNet.Safari.Management.Ras.RasEntry.SetEntry(strPBKPath, objRasEntry);
						m_objRASCon.Phonebook = strPBKPath;
					}
					else
					{
						m_objBugHandler.Log("VPN Connect", "Inside Other Win OS...");
						GallaRia.DotNet.Safari.Management.Ras.RasEntry.SetEntry(null, objRasEntry);	
						m_objRASCon.Phonebook = null;
					}

					m_objRASCon.EntryName = "ZafariVPN";
					m_objBugHandler.Log("VPN Connect", "Dialing " + strPhoneNumber + " ...");
					m_objRASCon.DeviceDesc = "VPN Connection";
					m_objRASCon.PhoneNumber = strPhoneNumber;
					m_objRASCon.UserName = strUserName;
					m_objRASCon.Password = strPassword;
					m_objBugHandler.Log("VPN Connect", "Trying to connect using " + m_objRASCon.Phonebook);
					// Only starts the dial; progress, success and failure arrive later through the
					// subscribed RAS events.
					m_objRASCon.Connect();
				}
				else
				{
					setConnectActivity(true);
					string strFullPath = (string)AppData.readKey("CustomVPNExe");
					
					// An empty path or a missing file ends the attempt with the flag cleared and
					// no event raised.
					if(strFullPath.Trim().Length > 0 && System.IO.File.Exists(strFullPath)) 
					{
						// One Process object is kept and reused, so a later connect starts the
						// same instance with the current path.
						if (m_objNewProcess == null)
							m_objNewProcess = new System.Diagnostics.Process();

						m_objNewProcess.StartInfo.FileName = strFullPath;						
						m_objNewProcess.Start();
						
						// Starting the program counts as connected at once, because nothing
						// reports the external program's own link state.
						OnConnect(null, EventArgs.Empty);
					}
					else
						setConnectActivity(false);
				}
				
			}
			catch (Exception objException)
			{
				setConnectActivity(false);				
				m_objBugHandler.Log(objException, false);
			}
		}
		
		#endregion
		#region Event Handlers
		/// <summary>
		/// This function is invoked when a successful VPN connection is established.
		/// </summary>
		protected void OnConnect(object sender, EventArgs e)
		{
			//Write to Trace File
			m_objBugHandler.Log("VPN OnConnect", "VPN connection established.");
						
			setConnected(true);

			// BeginInvoke runs subscribers on a thread-pool thread, so handlers that touch forms
			// must marshal back to the UI thread.
			if (Connected != null)
				Connected.BeginInvoke(this, e, null, null);			
		}

		/// <summary>
		/// This function is invoked when a VPN connection has been lost.
		/// </summary>
		protected void OnDisconnect(object sender, EventArgs e)
		{
			//Write to Trace File
			m_objBugHandler.Log("VPN OnDisConnect", "VPN connection disconnected.");
			
			// State is updated first, then the RAS entry is removed, and only then are subscribers
			// told.
			setConnected(false);

			try
			{
				if (m_objVPN == VPNConnectionType.MicrosoftVPN)
					deleteRASEntry();
			}
			catch (Exception objException)
			{
				m_objBugHandler.Log(objException, false);				
			}

			if (Disconnected != null)					
				Disconnected.BeginInvoke(this, e, null, null);
		}

		/// <summary>
		/// This Function is invoked when the RAS Engine has experienced an error
		/// while establishing a VPN.
		/// </summary>
		protected void OnError(object sender, GallaRia.DotNet.Safari.Management.Ras.RasErrorEventArgs e)
		{
			//Write to Trace File
			m_objBugHandler.Log("VPN OnError", "Error code: " + e.ErrorCode + ", Error message: " + e.ErrorMessage);						

			// Unlike OnDisconnect, this leaves the phonebook entry in place.
			setConnected(false);
			
			if (Error != null)
				Error.BeginInvoke((int)e.ErrorCode, e.ErrorMessage, null, null);			
		}

		private void OnDeviceError(int intErrorCode, string strErrorMsg)
		{
			setConnected(false);
			
			if (Error != null)
			{
				if (m_objVPN == VPNConnectionType.MicrosoftVPN)
					deleteRASEntry();				
				
				Error.BeginInvoke(intErrorCode, strErrorMsg, null, null);					
			}
		}
		/// <summary>
		/// This function returns the latest error that has occurred during the VPN operation.
		/// </summary>
		public string GetError()
		{
			string strRetVal = "VPN Error";
				
			return strRetVal;
		}

		protected void OnDialNotify1(object sender, GallaRia.DotNet.Safari.Management.Ras.RasDialNotify1EventArgs e)
		{
			if (VPNStateChanged != null)
			{
				// Runs synchronously on the thread that delivered the RAS notification, passing
				// the state's name and the error code as an int.
				VPNStateChanged(e.ConnectionState.ToString(), (int)e.Error);
				System.Diagnostics.Trace.WriteLine(e.ConnectionState.ToString(), "VPN Manager");
			}
		}
		#endregion

		private string strPhoneNumber;
		private string strPassword;
		private string strUserName;

		private VPNConnectionType m_objVPN;
		public void AbortConnect()
		{
			try
			{
				// The entry is deleted before the dial is aborted, and the finally block clears
				// the in-progress flag whether or not the abort throws.
				setConnectActivity(true);
				deleteRASEntry();
				if (m_objRASCon != null)
					m_objRASCon.AbortConnect();
				
			}
			catch (Exception objException)
			{
				m_objBugHandler.Log(objException, true);
			}
			finally
			{
				setConnectActivity(false);
			}
		}

	}
}
