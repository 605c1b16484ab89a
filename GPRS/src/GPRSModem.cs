/*
 * Wraps a native modem layer (GPRS_API, Poll and DeviceDetection) and Windows RAS behind the
 * device, connection, network, band, SIM, contact and SMS interfaces this class implements. Calls
 * run in a fixed order. GetHardwareDevices fills the device list. InitializeDevice chooses a
 * control port, opens the modem, turns the radio on and checks the SIM. InitializeSIM then sets up
 * SMS storage, fills the band table and waits for network registration before attaching the packet
 * service. Connect either uses the modem's own connect call or writes a temporary RAS phonebook
 * entry and dials it, and RAS events update the connected flag and re-raise this class's events.
 * Native failures mostly become log entries and return codes rather than exceptions.
 */
#region Using Directives
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.Collections;
using System.Runtime.InteropServices;

using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Management.Ras;
#endregion

namespace GPRS
{
	/// <summary>
	/// Summary description for GPRSModem.
	/// </summary>
	#region Class GPRSModem
	public class GPRSModem : Device, IConnection, INetworkSelection, IBandSelection, ISIM, IContacts, ISMS, IGPRSNetworkStats, IRemovableDevice
	{
		#region Class Members

		/// <summary>
		/// Bearer label given to devices that answer as packet-data capable. InitializeDevice and
		/// ReOpenDevice only auto-select devices carrying exactly this string. getNetworkStats also
		/// uses it as the fallback network name when the modem reports none.
		/// </summary>
		private const string	STR_BEARER = "GPRS";
		private const string	STR_DIALUP_BEARER = "DIALUP";
		private const string	STR_DEVICENAME = "GPRSModem";
		/// <summary>
		/// Bearer label for devices that were skipped, could not have their port opened, or
		/// reported no packet support; such devices are never auto-selected.
		/// </summary>
		private const string	STR_UNKNOWN_BEARER = "Unknown";
		/// <summary>
		/// Set only at the very end of InitializeSIM and never cleared here, so it records that a
		/// full SIM setup has completed at least once during this object's life.
		/// </summary>
		private bool			m_blnOnceInitialized;

		/// <summary>
		/// Number of network-status polls each waiting stage of InitializeSIM makes, two seconds
		/// apart, before it gives up waiting and tries a GPRS attach anyway; three polls means up
		/// to six seconds per stage.
		/// </summary>
		public const int		INT_RETRY_MAX = 3;
		/// <summary>
		/// Clamp range applied to the raw signal value from GetRssi before ConnectionStatistics
		/// scales it into the small bar count it stores.
		/// </summary>
		public const int		INT_MAX_SIG_STRENGTH = 31;
		public const int		INT_MIN_SIG_STRENGTH = 7;

		/// <summary>
		/// Last native status from the contact calls and SendSMS. Several methods share it, so it
		/// always holds the result of whichever of those ran last.
		/// </summary>
		private int				m_intStatus = 0;
		/// <summary>
		/// Typed copy of the profile assigned through Profile; Connect does nothing while it is
		/// null.
		/// </summary>
		private GPRSProfile		m_objProfile;
		private BugsHandler		m_objBugHandler;
		/// <summary>
		/// Networks from the most recent getListOfNetworks call. selectNetwork and
		/// getSelectedNetwork index into this array, and selectNetwork matches against these exact
		/// instances by reference.
		/// </summary>
		private GPRSNetwork[]	m_arrNetworks;
		/// <summary>
		/// True while a device enumeration runs; detectDevices sets and clears it under a lock on
		/// this instance, and the failure paths of GetHardwareDevices clear it too.
		/// </summary>
		private bool			m_blnDetectingDevice;
		/// <summary>
		/// Single RAS connection reused for every dial. Its event handlers are attached once in the
		/// constructor, so Connect only sets dial parameters before calling it.
		/// </summary>
		private RasConnection	m_objRASCon;
		/// <summary>
		/// One statistics object reused by ConnectionStatistics. Every read mutates and returns
		/// this same instance, so a caller holding it sees later updates.
		/// </summary>
		private ConnectionStats m_objStats;
		/// <summary>
		/// Set by OnConnect and cleared by OnDisconnect and OnError; RAS byte counters are read
		/// only while it is true.
		/// </summary>
		private bool			m_blnConnected;
		/// <summary>
		/// Gates every SMS operation. It is set at the end of InitializeSIM or by a successful
		/// ReOpenDevice, and cleared by DeInitializeDevice.
		/// </summary>
		private bool			m_blnDeviceFullyInitialized = false;
		/// <summary>
		/// InitializeSIM does its SMS and network work only when this is SIM_READY. CheckSIMStatus
		/// and RefreshSIMStatus write it, and SetSIMStatus lets callers override it.
		/// </summary>
		private SIMStatus       m_enSIMStatus;

		/// <summary>
		/// Band code to label table for the selected manufacturer. InitializeSIM clears and refills
		/// it, and getListOfBands hands out this same instance.
		/// </summary>
		Hashtable htBands = null;
		/// <summary>
		/// Radio state as last reported by GetRadioON or set by EnableDevice and DisableDevice;
		/// ConnectionStatistics skips every modem query while it is false.
		/// </summary>
		private bool m_blnDevEnabled;
		/// <summary>
		/// Set true at the end of InitializeSIM whatever the SMS configuration result was; the
		/// setter lets callers change it directly.
		/// </summary>
		private bool m_blnCanSendSMS = false;

		/// <summary>
		/// Operator name as reported by the modem, possibly wrapped in quote characters, which
		/// ActiveNetwork strips on read.
		/// </summary>
		private string m_strNetwork;
		/// <summary>
		/// Service status code from GetNetworkStatus. getNetworkStats maps 0 to an attach attempt,
		/// 11 to GSM_SEARCHING and 2 to GSM_NOT_AVAILABLE, and InitializeSIM waits on the same
		/// three values.
		/// </summary>
		private uint m_uintServiceStatus;
		/// <summary>
		/// Service type code; InitializeSIM attaches at once for 2 and polls before attaching for 1
		/// or 3.
		/// </summary>
		private uint m_uintServiceType;
		/// <summary>
		/// After an attach, 0 selects GPRS_AVAILABLE and 1 selects UMTS_AVAILABLE; getNetworkStats
		/// also uses 1 to pick UMTS as the fallback network name.
		/// </summary>
		private uint m_uintRoamingType;
		/// <summary>
		/// 0 or 1 as normalised by NetworkSelectionMode, or 2 when that query failed; selectNetwork
		/// and getNetworkStats store the raw native value instead.
		/// </summary>
		private uint m_uintNetSelMode;

		/// <summary>
		/// Network name copied from m_strNetwork after a successful selectNetwork and exposed
		/// through Network; other network queries leave it alone.
		/// </summary>
		private string m_strStatNetwork;
		private string m_strCountry;
		/// <summary>
		/// Cell location details filled by each GetNetworkStatus call and exposed through the
		/// properties at the end of the class.
		/// </summary>
		private ulong m_ulngMobCountryCode;
		private ulong m_ulngMobNetworkCode;
		private ulong m_ulngAreaCode;
		private ulong m_ulngCellID;
		/// <summary>
		/// GSM/GPRS attach state. InitializeDevice and ReOpenDevice reset it, and InitializeSIM,
		/// getNetworkStats and the attach methods advance it.
		/// </summary>
		private GSM_GPRS_Status m_enGPRSStatus;

		/// <summary>
		/// Set true when CheckSIMStatus meets a PIN, PUK or insert-SIM case or an empty status
		/// text, and changed by a successful EnableSimLock.
		/// </summary>
		private bool m_blnSimLockEnabled;

		/// <summary>
		/// Result of the last SMS and phonebook configuration attempt; InitializeDevice and
		/// ReOpenDevice reset it to false before probing.
		/// </summary>
		private bool m_blnSMSConfigured;
		/// <summary>
		/// Set true only by InitializeDevice for devices whose manufacturer matches its
		/// network-switch branch; nothing here resets it.
		/// </summary>
		private bool m_blnCanSwitchNetwork;

		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public GPRSModem() : base()
		{
			// Identifies this driver as the packet-data bearer; detection events are reported
			// under the same label.
			bearer = STR_BEARER;
			name = STR_DEVICENAME;

			// One shared log handler is used by every method for both traces and caught
			// exceptions.
			m_objBugHandler = BugsHandler.getHandler();

			// Points m_strPath at a Loaders folder next to this assembly's file.
			m_strPath = Path.Combine(
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				"Loaders");

			m_objProfile = null;
			// The RAS connection lives as long as this object, so events raised while dialling
			// always reach the same handlers.
			m_objRASCon = new RasConnection();
			// RAS error, connect, disconnect and dial-progress notifications go to OnError,
			// OnConnect, OnDisconnect and OnDialNotify1, which update m_blnConnected and re-raise
			// this class's own events.
			m_objRASCon.Error += new RasErrorEventHandler(OnError);
			m_objRASCon.Connected += new EventHandler(OnConnect);
			m_objRASCon.Disconnected += new EventHandler(OnDisconnect);
			m_objRASCon.DialNotify1 += new RasDialNotify1EventHandler(OnDialNotify1);
			m_objStats = new ConnectionStats();
			htBands = new Hashtable();

			// Strings start empty rather than null so ActiveNetwork's Replace and the many log
			// concatenations work before the first network query.
			m_strNetwork = "";
			m_uintNetSelMode = m_uintRoamingType = m_uintServiceType = m_uintServiceStatus = 0;

			m_strStatNetwork = m_strCountry = "";
			m_ulngMobCountryCode = m_ulngMobNetworkCode = m_ulngAreaCode = m_ulngCellID = 0;
			m_enGPRSStatus = GSM_GPRS_Status.Unknown;
            // InitializeDevice runs the SIM check whenever this is not SIM_READY, so starting at
            // STATUS_NOT_CHECKED forces a check on the first initialization.
            m_enSIMStatus = SIMStatus.SIM_STATUS_UNKNOWN;
			m_blnSimLockEnabled = false;
			m_blnCanSwitchNetwork = false;
			// Registers this instance with the static native wrapper; a later instance replaces it
			// there.
			GPRS_API.ModemReference = this;

			m_objBugHandler.Log("GPRSModem Constructor", "Instance created.");
		}
		#endregion
		
		#region Device Attribute Events

		public override event GallaRia.DotNet.Safari.Management.DeviceDetectEventHandler DeviceDetectError;
		public override event GallaRia.DotNet.Safari.Management.DeviceDetectEventHandler DeviceDetectSuccess;

		/// <summary>
		/// False when no device is selected (index -1); otherwise true only when the selected
		/// device's manufacturer string contains the vendor text tested here.
		/// </summary>
		public bool SupportsUMTS
		{
			get 
			{
				if(m_intSelDevIndex == -1)
					return false;
				else if (m_arrDevices[m_intSelDevIndex].Manufacturer.IndexOf("Novatel") >= 0)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Becomes true once InitializeDevice has run the network-switch step for a matching
		/// device; SwitchToNetwork tests the manufacturer itself rather than this flag.
		/// </summary>
		public bool CanSwitchNetworks
		{
			get { return m_blnCanSwitchNetwork; }
		}

		/// <summary>
		/// True after InitializeSIM finishes or ReOpenDevice succeeds; DeInitializeDevice clears
		/// it.
		/// </summary>
		public bool DeviceFullyInitialized
		{
			get { return m_blnDeviceFullyInitialized; }
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Specifies whether SMS is configured
		/// </summary>
		public bool SMSConfigured
		{
			get { return m_blnSMSConfigured; }
		}

		/// <summary>
		/// Specifies whether SIM Lock is enabled
		/// </summary>
		public bool SIMLockEnabled
		{
			get { return m_blnSimLockEnabled; }
		}

		/// <summary>
		/// Retrieves GPRS connection status
		/// </summary>
		public GSM_GPRS_Status GPRSStatus
		{
			// The setter lets the host override the attach state; later network queries overwrite
			// it again.
			get { return m_enGPRSStatus; }
			set { m_enGPRSStatus = value;}
		}

		/// <summary>
		/// Current Network Name
		/// </summary>
		public string ActiveNetwork
		{
			// Quote characters from the modem's operator reply are removed on every read, while
			// the stored value keeps them.
			get { return m_strNetwork.Replace("\"", ""); }
			set { m_strNetwork = value; }
		}

		/// <summary>
		/// indicates if sms sending is possible 
		/// </summary>
		public bool CanSendSMS
		{
			// Set true by InitializeSIM; the send path itself tests m_blnDeviceFullyInitialized,
			// not this flag.
			get { return m_blnCanSendSMS;}
			set { m_blnCanSendSMS = value; }
		}

		public override bool IsDeviceEnabled
		{
			get { return m_blnDevEnabled; }
		}

		/// <summary>
		/// Specifies whether modem is once initialized
		/// </summary>
		public bool OnceInitialized
		{
			get { return m_blnOnceInitialized; }
		} 

		public override bool IsDetectingDevice
		{
			get { return m_blnDetectingDevice; }
		}

		/// <summary>
		/// Always reports the device as present, whatever the detection result.
		/// </summary>
		public override bool isPresent
		{
			get { return true; }
		}

		/// <summary>
		/// Profile assigned for the GPRS modem.
		/// </summary>
		public override SafariProfile Profile
		{
			get { return m_objProfile; }
			// The cast runs on assignment, so assigning a profile that is not a GPRSProfile throws
			// InvalidCastException here.
			set { m_objProfile = (GPRSProfile)value; }
		}

		public override Type ProfileType
		{
			get { return typeof(GPRSProfile); }
		}

		/// <summary>
		/// Retrieves connection statistics.
		/// </summary>
		public ConnectionStats ConnectionStatistics
		{
			// Refreshes m_objStats from the modem and from RAS, then returns it. Any failure is
			// traced and the object comes back with whatever values it already held.
			get
			{
				long lngSignalStrength = 0, lngErrorRate;
				long lngBytesRcvd, lngBytesSent, lngLinkSpeed, lngConnDuration;
				uint uintSpeedIn = 0, uintSpeedOut = 0;

				lngBytesRcvd = lngBytesSent = lngLinkSpeed = lngConnDuration = 0;

				try
				{
					lngSignalStrength = lngErrorRate = 0;
					try
					{
						// Signal is queried only with the radio on and a service status other than
						// 2. With status 2 it is forced to 0, and with the radio off or a failed
						// GetRssi the previous value stays.
						if(m_blnDevEnabled)
							if(m_uintServiceStatus != 2)
							{
								if(GPRS_API.GetRssi(ref lngSignalStrength, ref lngErrorRate) == 0)
								{
									// Clamp to 7..31, then multiply by 0.15 and truncate. For
									// example 31 gives 4.65, so 4; 20 gives 3; 7 gives 1.05, so 1.
									// A live reading therefore always lands in 1..4.
									if(lngSignalStrength > INT_MAX_SIG_STRENGTH)
										lngSignalStrength = INT_MAX_SIG_STRENGTH;
									else if(lngSignalStrength < INT_MIN_SIG_STRENGTH)
										lngSignalStrength = INT_MIN_SIG_STRENGTH;
									
									m_objStats.SignalStrength = (int)(((lngSignalStrength * 3.0f / 100)*5));
								}
							}
							else
								m_objStats.SignalStrength = 0;
					}
					catch(Exception e)
					{
						m_objBugHandler.TraceException(e);
					}

					// Traffic values start at zero here, so a disabled radio or a link that is
					// down writes zeros into the shared object rather than leaving old counts.
					if(m_intSelDevIndex > -1)
					{
						if(m_blnDevEnabled)
							if(m_arrDevices[m_intSelDevIndex].Manufacturer == "Sierra Wireless Inc")
							{
								GPRS_API.GetDataRate(ref uintSpeedIn,ref uintSpeedOut);
								lngBytesRcvd = uintSpeedIn;
								lngBytesSent = uintSpeedOut;
							}
							else
								if(m_blnConnected)
									getBytes(m_arrDevices[m_intSelDevIndex].Port,
										ref lngBytesRcvd, ref lngBytesSent, ref lngConnDuration, ref lngLinkSpeed);

						m_objStats.BytesReceived = lngBytesRcvd;
						m_objStats.BytesSent = lngBytesSent;
						m_objStats.ConnectionDuration = lngConnDuration;
						m_objStats.LinkSpeed = lngLinkSpeed;
					}
				}
				catch(Exception e)
				{
					m_objBugHandler.TraceException(e);
				}

				// The same instance is returned on every read.
				return m_objStats;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Retrieve statistics infomation
		/// </summary>
		/// <param name="strPort">Port</param>
		/// <param name="lngRecd">Bytes Recd</param>
		/// <param name="lngSent">Bytes Sent</param>
		/// <param name="lngDuration">Connection duration</param>
		/// <param name="lngLinkSpeed">Link speed</param>
		private void getBytes(string strPort, ref long lngRecd, ref long lngSent, ref long lngDuration, ref long lngLinkSpeed)
		{
			// Fills the four outputs from the RAS connection's statistics. Received, sent and
			// duration start at 0. If GetStats throws, only the byte counts are reset and link
			// speed keeps the value the caller passed in.
			RasStats objRasStats;
			lngRecd = lngSent = lngDuration = 0;

			if(m_objRASCon != null)
			{
				try
				{
					objRasStats = m_objRASCon.GetStats();
					
					if(objRasStats != null)
					{
						lngRecd = objRasStats.dwBytesRcved;
						lngSent = objRasStats.dwBytesXmited;
						lngDuration = objRasStats.dwConnectDuration;
						lngLinkSpeed = objRasStats.dwBps;
					}
				}
				catch(Exception)
				{
					lngRecd = lngSent = 0;
				}
			}
		}
		#endregion
		
		#region IGPRSNetworkStats block goes here

		/// <summary>
		/// Network selection mode (Automatic/Manual)
		/// </summary>
		public NetworkSelMode NetworkSelectionMode
		{
			get 
			{
				uint uintNetSelMode = 0;
				int intReturn;
				string strErrorMsg;
				// Returned when the query fails, because the failure is thrown only to reach the
				// local catch.
				NetworkSelMode enNetSelMode = NetworkSelMode.Unknown;
				try 
				{
					// GetNetSelMode also refreshes m_strNetwork through its ref argument, so
					// reading this property can change ActiveNetwork.
					intReturn = GPRS_API.GetNetSelMode(ref uintNetSelMode, ref m_strNetwork);
					if(intReturn == 0)
					{
						// A raw 0 maps to ManualAutomatic and any other value to ManualUserSelect;
						// m_uintNetSelMode is normalised to 0 or 1 to match.
						if(uintNetSelMode == 0)
						{
							m_uintNetSelMode = 0;
							enNetSelMode = NetworkSelMode.Automatic;
						}
						else
						{
							m_uintNetSelMode = 1;
							enNetSelMode = NetworkSelMode.Manual;
						}
					}
					else
					{
						strErrorMsg = "";
						GPRS_API.GetError(ref strErrorMsg);
						// On failure the cached mode becomes 2 and the getter returns Unknown
						// after logging the native error text.
						m_uintNetSelMode = 2;
						throw new ApplicationException("Error in retreiving network selection mode. Error code: " + intReturn.ToString() + " Description: " + strErrorMsg);
					}
				}
				catch(Exception e)
				{
					m_objBugHandler.Log(e, true);
				}

				return enNetSelMode;
			}
			set{}
		}

		#endregion

		public event EventHandler Disconnected;
		public event EventHandler Connected;
		public override event DeviceErrorEventHandler Error;
		/// <summary>
		/// Raised from OnDialNotify1 with the RAS connection state name and error code on each
		/// dial-progress step.
		/// </summary>
		public event ConnectionStateChangeHandler StateChanged;
		/// <summary>
		/// Raised during device and SIM setup to ask the host for a PIN, a PUK or SIM insertion and
		/// to report SMS setup; handlers answer through the ref bool.
		/// </summary>
		public override event DeviceInitEventHandler DeviceInitializing;

		public event DeviceActivityStatEventHandler DeviceActivityOccurred;

		private void OnDeviceActivityOccurred(GPRSDeviceActivityStatus enStatus)
		{
			// BeginInvoke starts the handler on a thread-pool thread without waiting, so
			// initialization does not block on it, and handlers must not assume they run on the
			// caller's thread.
			if(DeviceActivityOccurred != null)
				DeviceActivityOccurred.BeginInvoke(enStatus, null, null);
		}
		/// <summary>
		/// Validate AT command response and retrieve only numeric value
		/// </summary>
		/// <param name="strValue">AT command response</param>
		/// <returns>The digits, or "0" for a response without any, which is no listed code.</returns>
		private string stripControlChars(string strValue)
		{ string strDigits = System.Text.RegularExpressions.Regex.Replace(strValue, @"[^\d]", ""); return strDigits.Length == 0 ? "0" : strDigits; }

		public override void SetSessionProfileDetails(SafariProfile objProfile)
		{
			// Copies APN, phone and domain from the profile into SessionDetails. If the cast or a
			// member access throws, the copy stops at that point without any report.
			try
			{
				SessionDetails.Network = ((GPRSProfile)objProfile).GPRSInformation.APN;
				SessionDetails.Phone = ((GPRSProfile)objProfile).DialupInformation.Phone;
				SessionDetails.Domain = ((GPRSProfile)objProfile).DialupInformation.Domain;
			}
			catch(Exception){}
		} 

		/// <summary>
		/// Configure SMS phone book and SMSC
		/// </summary>
		public void ConfigSMSPBook()
		{
			try
			{
				// Selects the SM phonebook storage first, then configures SMS; each failure logs
				// the native error text.
				int intRetVal = GPRS_API.SetPhoneBookMemory("SM");
				string strErrorMsg;
				if(intRetVal != 0)
				{
					m_blnSMSConfigured = false;
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log("GPRSModem ConfigSMSPBook", "Error in configuring phone book. Error code: " + intRetVal.ToString() + ". Description: " + strErrorMsg);
				}
				else
					m_blnSMSConfigured = true;

				// The flag is written again here, so after both steps it reflects only the SMS
				// configuration result.
				intRetVal = GPRS_API.ConfigureSMS();
				if(intRetVal != 0)
				{
					m_blnSMSConfigured = false;
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log("GPRSModem ConfigSMSPBook", "Error in configuring SMS. Error code: " + intRetVal.ToString() + ". Description: " + strErrorMsg);
				}
				else
					m_blnSMSConfigured = true;
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
		}

		/// <summary>
		/// Get list of devices for soft drivers.
		/// </summary>
		public override void GetHardwareDevices()
		{
			// Runs detectDevices on a named background thread and waits for it, so from the
			// caller's side the call is synchronous. Results land in m_arrDevices and are
			// announced through DeviceDetectSuccess.
			try
			{
				ThreadStart ts;
				DeviceDetectEventArgs evtArgs;
				Thread clsTh;

				try
				{
					m_objBugHandler.Log("GPRSModem GetHardwareDevices", "Initiating device detection...");
					ts = new ThreadStart(detectDevices);
					clsTh = new Thread(ts);
					clsTh.Name = "GPRS_DetectDevicesThread";
					clsTh.IsBackground = true;
					
					m_objBugHandler.Log("GPRSModem GetHardwareDevices", "Detecting for devices...");
					// Cleared before the thread starts, so when enumeration fails the success
					// event carries a null device array.
					m_arrDevices = null;
					clsTh.Start();
					// Join blocks until detectDevices has finished filling m_arrDevices; the
					// success event must not be raised before that.
					clsTh.Join();

					evtArgs = new DeviceDetectEventArgs(m_arrDevices, STR_BEARER);
					if(DeviceDetectSuccess != null)
						DeviceDetectSuccess(evtArgs);
				}
				catch(ThreadAbortException e)
				{
					// Each failure path clears the detecting flag, because detectDevices may not
					// have reached its own reset, and reports a null device list through
					// DeviceDetectError.
					m_blnDetectingDevice = false;
					m_objBugHandler.Log(e, false);
					evtArgs = new DeviceDetectEventArgs(null, STR_BEARER);
					if(DeviceDetectError != null)
						DeviceDetectError(evtArgs);
				}
				catch(ThreadInterruptedException e)
				{
					m_blnDetectingDevice = false;
					m_objBugHandler.Log(e, false);
					evtArgs = new DeviceDetectEventArgs(null, STR_BEARER);
					if(DeviceDetectError != null)
						DeviceDetectError(evtArgs);
				}
				catch(Exception e)
				{
					m_blnDetectingDevice = false;
					m_objBugHandler.Log(e, false);
					evtArgs = new DeviceDetectEventArgs(null, STR_BEARER);
					if(DeviceDetectError != null)
						DeviceDetectError(evtArgs);
				}
			}
			finally
			{
				m_objBugHandler.Log("GPRSModem GetHardwareDevices", "Detection thread terminated.");
			}
		}

		/// <summary>
		/// Spwan off a thread to detect for connected devices
		/// </summary>
		private void detectDevices()
		{
			IntPtr intPtrDevInfo;
			int intTotalDev, intStructSize;
			DeviceInfo[] arrDevInfo;
			int intRetVal, intIndex;
			DeviceDetectEventArgs evtArgs = null;
			
			lock(this)
			{
				m_blnDetectingDevice = true;
			}
			m_objBugHandler.Log("GPRSModem detectDevices", "Enumerating devices...");
			intStructSize = Marshal.SizeOf(typeof(DeviceInfo));
			intTotalDev = 0;
			// EnumDevices returns a pointer to a contiguous native array of DeviceInfo records and
			// the record count in intTotalDev; return codes 0 and 259 are both accepted as usable.
			intRetVal = DeviceDetection.EnumDevices(out intPtrDevInfo, true, 0, ref intTotalDev, "");
			m_objBugHandler.Log("GPRSModem detectDevices", "Return code:" + intRetVal + " Detected Device Count: " + intTotalDev);
			if(intRetVal == 0 || intRetVal == 259)
			{
				// Each record is copied into a managed DeviceInfo, turned into a HardwareDevice
				// and released, and the pointer then steps by one structure size to reach the next
				// record.
				arrDevInfo = new DeviceInfo[intTotalDev];
				m_arrDevices = new HardwareDevice[intTotalDev];
				m_objBugHandler.Log("GPRSModem GetHardwareDevices", "Retrieving detected devices...");
				for(intIndex = 0; intIndex < intTotalDev; intIndex++)
				{
					arrDevInfo[intIndex] = new DeviceInfo();
					Marshal.PtrToStructure(intPtrDevInfo, arrDevInfo[intIndex]);

					m_arrDevices[intIndex] = new  HardwareDevice();
					m_arrDevices[intIndex].DeviceDesc = Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strDeviceDesc);
					// The driver field holds the version read from the registry, or the raw
					// registry path when that lookup fails.
					m_arrDevices[intIndex].Driver = getDriverVersion(Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strDriver));
					m_arrDevices[intIndex].HardwareId = Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strHardwareID);
					m_arrDevices[intIndex].HasVirtualPorts = arrDevInfo[intIndex].HasVirtualPorts;
					m_arrDevices[intIndex].Manufacturer = Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strManufacturer);
					m_arrDevices[intIndex].Port = Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strPortName);
					// Descriptions containing TOOTH past the first character are marked Unknown
					// without probing, and two manufacturer strings are marked GPRS without
					// probing. Every other device has its port opened and queried by getDevBearer,
					// so enumeration takes longer as more devices are attached.
					if(m_arrDevices[intIndex].DeviceDesc.ToUpper().IndexOf("TOOTH") > 0)
						m_arrDevices[intIndex].Bearer = STR_UNKNOWN_BEARER;
					else if(m_arrDevices[intIndex].Manufacturer == "Nokia" || m_arrDevices[intIndex].Manufacturer == "GPRS+Wireless_LAN")					
						m_arrDevices[intIndex].Bearer = STR_BEARER;
					else
						m_arrDevices[intIndex].Bearer = getDevBearer(m_arrDevices[intIndex]);
					
					Marshal.DestroyStructure(intPtrDevInfo, typeof(DeviceInfo));
					intPtrDevInfo = (IntPtr)(intPtrDevInfo.ToInt64() + intStructSize);
				}
			}

			// Cleared even when enumeration failed, so a failed scan does not leave
			// IsDetectingDevice reporting true.
			lock(this)
			{
				m_blnDetectingDevice = false;
			}
		}

		/// <summary>
		/// Retrieve driver version
		/// </summary>
		/// <param name="strPath">Driver path in registry</param>
		/// <returns>Driver version</returns>
		private string getDriverVersion(string strPath)
		{
			Microsoft.Win32.RegistryKey key1, key2, key3, key4, key5, key6;
			string[] arrPath;
			string strVer;

			// Starts as the registry path itself, so any lookup failure returns the path rather
			// than a version.
			strVer = strPath;
			try
			{
				// The driver key has the form class\instance and is split at the first backslash;
				// for example A\0007 gives A and 0007. A path with no backslash makes Substring
				// throw, and the path is returned.
				arrPath = new string[2];
				arrPath[0] = strPath.Substring(0, strPath.IndexOf("\\"));
				arrPath[1] = strPath.Substring(strPath.IndexOf("\\") + 1);

				// Walks HKLM\System\CurrentControlSet\Control\Class\class\instance one key at a
				// time and reads its DriverVersion value; a missing key or value throws into the
				// empty catch.
				key1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System");
				key2 = key1.OpenSubKey("CurrentControlSet");
				key3 = key2.OpenSubKey("Control");
				key4 = key3.OpenSubKey("Class");
				key5 = key4.OpenSubKey(arrPath[0]);
				key6 = key5.OpenSubKey(arrPath[1]);

				strVer = key6.GetValue("DriverVersion").ToString();

				key6.Close();
				key5.Close();
				key4.Close();
				key3.Close();
				key2.Close();
				key1.Close();
			}
			catch(Exception){}

			return strVer;
		}

		/// <summary>
		/// Retrieve GPRS or Dialup support
		/// </summary>
		/// <param name="objHDev">Hardware Device</param>
		/// <returns></returns>
		private string getDevBearer(HardwareDevice objHDev)
		{
			int intRetVal;
			bool blnPortOpen, blnIsGPRS;
			// Starts as Unknown, so every path that fails to open or confirm the port leaves the
			// device out of auto-selection.
			string strBearer = STR_UNKNOWN_BEARER;

			blnPortOpen = blnIsGPRS = false;

			// Devices of this manufacturer are reported as GPRS without their port being opened.
			if(objHDev.Manufacturer.IndexOf("Novatel Wireless") >= 0)
			{
				m_objBugHandler.Log("GPRSModem getDevBearer", "Novatel detected, skipping port detection. Port " + objHDev.Port + " of " + objHDev.DeviceDesc);
				blnPortOpen = true;
				blnIsGPRS = true;
				strBearer = STR_BEARER;
			}
			else
			{
				m_objBugHandler.Log("GPRSModem getDevBearer", "Checking for port " + objHDev.Port + " of " + objHDev.DeviceDesc);
				// The \\.\ device-namespace prefix lets Win32 open port names such as COM10 that
				// the plain form cannot address.
				intRetVal = Poll.OpenPort("\\\\.\\" + objHDev.Port);
				if(intRetVal == 0)
				{
					blnPortOpen = true;
					m_objBugHandler.Log("GPRSModem getDevBearer", "Checking for GPRS Support by " + objHDev.DeviceDesc);
					// If the GPRS query call itself fails, it is asked once more, and blnIsGPRS
					// then holds whatever the second call left.
					intRetVal = Poll.IsGprs(ref blnIsGPRS);
					if(intRetVal != 0)
					{
						m_objBugHandler.Log("GPRSModem getDevBearer", "Checking for Novatel GPRS Once again Support by ");	
						intRetVal = Poll.IsGprs(ref blnIsGPRS);
					}
					m_objBugHandler.Log("GPRSModem getDevBearer", "Return code: " + intRetVal.ToString() + " GPRS=" + blnIsGPRS);
					// The port is closed on both outcomes, leaving it free for SetCommPort during
					// InitializeDevice.
					if(blnIsGPRS)
					{
						strBearer = STR_BEARER;
						Poll.ClosePort();			
					}
					else
					{
						strBearer = STR_UNKNOWN_BEARER;
						Poll.ClosePort();
					}
					m_objBugHandler.Log("GPRSModem getDevBearer", "Supported bearer " + objHDev.DeviceDesc);
				}
				else
				{
					blnPortOpen = false;
					m_objBugHandler.Log("GPRSModem getDevBearer", "Return code: " + intRetVal.ToString());
				}

				if (!blnPortOpen) strBearer = STR_UNKNOWN_BEARER;
			}

			return strBearer;
		}

		/// <summary>
		/// Delete default RAS entry.
		/// </summary>
		private void deleteRASEntry()
		{
			// On NT-family systems this deletes Connect's entry from the temporary phonebook file
			// under the common application data Pbk folder; elsewhere it deletes an entry from the
			// default phonebook. The connection's Phonebook is reset to null in both cases.
			if(Environment.OSVersion.Platform == PlatformID.Win32NT) //For Window NT
			{
				RasEntry.DeleteEntry(Path.Combine(
					Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Microsoft\Network\Connections\Pbk"),
					"ZafariTemp.pbk"),
					"ZafariGPRS"
					);
				m_objRASCon.Phonebook = null;

			}
			else		//For Window Other Versions
			{
				RasEntry.DeleteEntry(null, "ZafariTemp");
				m_objRASCon.Phonebook = null;
			}
		}

		/// <summary>
		/// Deinitialize GPRS modem.
		/// </summary>
		public override void DeInitializeDevice()
		{
			int intRetVal;
			string strErrorMsg;
			
			try
			{
				// Does nothing when no device is selected. The initialized flags are cleared only
				// after the native deinitialize succeeds, and failures are logged rather than
				// thrown, so the caller gets no signal either way.
				if(m_intSelDevIndex != -1)
				{
					intRetVal = GPRS_API.DeInitializeModem();
					if(intRetVal != 0)
					{
						strErrorMsg = "";
						GPRS_API.GetError(ref strErrorMsg);
						throw new ApplicationException("Error code: " + intRetVal.ToString() + " Description: " + strErrorMsg);
					}

					m_blnDevInitialized = m_blnDeviceFullyInitialized = false;
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
		}

		/// <summary>
		/// Initialize GPRS modem.
		/// </summary>
		/// <returns>true is initialized, else false.</returns>
		public override bool InitializeDevice()
		{
			// Returns at once after an earlier successful run; DeInitializeDevice must clear the
			// flag before the full sequence runs again.
			if(m_blnDevInitialized)
				return true;
			// Added to skip initialization everytime the test should be done again

			int intRetVal;
			bool blnControlPortOpen = false, blnPortOpen, blnCanContinue;
			HardwareDevice objHDev = null;
			bool blnFlag = false;

			string strErrorMsg, strPort, strPortOpened;
			uint uintNetworkMode;
			IntPtr intPtrPortInfo;
			int intSizePortDeviceInfo, intIndex, intRetDevDetect, intTotPorts;
			DeviceInfo[] arrDevInfo;

			uintNetworkMode = 0;
			intSizePortDeviceInfo = 0;
			DeviceInitStatus enStatus = DeviceInitStatus.NONE;

			// Network and SMS state are reset before probing, so a failed run leaves GPRSStatus at
			// NONE and SMSConfigured false.
			m_enGPRSStatus = GSM_GPRS_Status.Unknown;
			m_blnSMSConfigured = false;

			// With no device selected yet, the first enumerated device whose bearer is GPRS
			// becomes the selection.
			if(m_intSelDevIndex == -1)
			{
				for(intIndex = 0; intIndex < m_arrDevices.Length; intIndex++)
				{
					objHDev = m_arrDevices[intIndex];
					if(objHDev.Bearer == STR_BEARER)
					{
						m_intSelDevIndex = intIndex;
						break;
					}
				}
				if(m_intSelDevIndex == -1)
					objHDev = null;
			}
			else
				objHDev = m_arrDevices[m_intSelDevIndex];
			// With no device left, as after the last one is removed, or none with the GPRS bearer,
			// there is nothing to initialize.
			if(objHDev == null)
				return false;
			strPort = strPortOpened = "";

			// The native wrapper is given the manufacturer before SetCommPort and InitializeModem
			// run.
			GPRS_API.DevManufacturer = objHDev.Manufacturer;
			m_objBugHandler.Log("GPRSModem InitializeDevice", "Setting COM Port of " + objHDev.Manufacturer);
			// The control port is chosen by manufacturer. One uses a fixed named control channel,
			// one scans its virtual ports for a control port, and four use the enumerated port
			// directly. Any other manufacturer leaves strPort empty.
			if(objHDev.Manufacturer == "Sony Ericsson")
			{
				strPort = "\\\\.\\" + "GC75_CTRL0";
			}
			else if(objHDev.Manufacturer == "WCM")
			{
				blnPortOpen = blnControlPortOpen = false;
				// Only devices flagged with virtual ports are scanned; the ports this manufacturer
				// exposes are enumerated, and each native record is copied and then freed.
				if(objHDev.HasVirtualPorts == 1)
				{
					intSizePortDeviceInfo = Marshal.SizeOf(typeof(DeviceInfo));
					intTotPorts = 0;
					m_blnDetectingDevice = true;
					intRetDevDetect = DeviceDetection.EnumDevices(out intPtrPortInfo, true, 2 , ref intTotPorts , objHDev.Manufacturer);
					m_objBugHandler.Log("GPRSModem InitializeDevice", "No of Structs=" + intTotPorts);
					if(intRetDevDetect == 0 || intRetDevDetect == 259)
					{
						arrDevInfo = new DeviceInfo[intTotPorts];
						for(intIndex = 0; intIndex < intTotPorts; intIndex++)
						{
							arrDevInfo[intIndex] = new DeviceInfo();
							Marshal.PtrToStructure(intPtrPortInfo, arrDevInfo[intIndex]);
							Marshal.DestroyStructure(intPtrPortInfo, typeof(DeviceInfo));
							intPtrPortInfo = (IntPtr)(intPtrPortInfo.ToInt64() + intSizePortDeviceInfo);
						}
						m_objBugHandler.Log("GPRSModem InitializeDevice", "No. of Virtual Ports " + arrDevInfo.Length);

						// Each named port other than the device's data port is opened and asked
						// whether it is a control port. The first that answers yes ends the loop
						// with its port still open; the others are closed and the scan moves on.
						for(intIndex = 0; intIndex < arrDevInfo.Length; intIndex++)
						{
							if(Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strDeviceDesc).Length > 0)
							{
								m_objBugHandler.Log("GPRSModem InitializeDevice", "Checking " + objHDev.Port + " " + Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strPortName));
								strPortOpened = Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strPortName);
								if(strPortOpened != objHDev.Port )
								{
									m_objBugHandler.Log("GPRSModem InitializeDevice", "Opening port " + strPortOpened);
									intRetVal = Poll.OpenPort("\\\\.\\" + strPortOpened);
									if(intRetVal == 0)
									{
										blnControlPortOpen = true;
										m_objBugHandler.Log("GPRSModem InitializeDevice", "Checking Control port");
										intRetVal = Poll.IsCtrl(ref blnPortOpen);
										if(intRetVal == 0)
										{
											m_objBugHandler.Log("GPRSModem InitializeDevice", "BlnCtrl=" + blnPortOpen + ". Now closing port..." );
											if(blnPortOpen)
											{
												break;
											}
											else
											{
												intRetVal = Poll.ClosePort();
												if(intRetVal != 0)
												{
													strErrorMsg = "";
													GPRS_API.GetError(ref strErrorMsg);
													m_objBugHandler.Log("GPRSModem InitializeDevice", "Port close failed. Error code: " + intRetVal + " Description: " + strErrorMsg);
												}
												else
												{
													m_objBugHandler.Log("GPRSModem InitializeDevice", "Close success.");
													blnControlPortOpen = false;
												}
											}
										}
										else
										{
											strErrorMsg = "";
											GPRS_API.GetError(ref strErrorMsg);
											m_objBugHandler.Log("GPRSModem InitializeDevice", "Check control port failed. Error code: " + intRetVal + " Description: " + strErrorMsg);
											Poll.ClosePort();
										}
									}
									else
									{
										strErrorMsg = "";
										m_objBugHandler.Log("GPRSModem InitializeDevice", "Port open failed. Error code: " + intRetVal + " Description: " + strErrorMsg);
										blnControlPortOpen = false;
									}
								}
							}
						}
					}
				}

				// strPortOpened holds the last port examined, which is the control port when the
				// loop broke on a match.
				strPort = "\\\\.\\" + strPortOpened;
			}
			else if(objHDev.Manufacturer == "Nokia" || objHDev.Manufacturer == "Sierra Wireless Inc" || objHDev.Manufacturer == "GPRS+Wireless_LAN" ||
				objHDev.Manufacturer.IndexOf("Novatel Wireless") >= 0)
				strPort = "\\\\.\\" + objHDev.Port;
				
			// Any probe port left open by the scan is closed before the chosen port is handed to
			// SetCommPort.
			if(blnControlPortOpen)
				m_objBugHandler.Log("GPRSModem InitializeDevice", "Closing Port return code: " + Poll.ClosePort());


			m_objBugHandler.Log("GPRSModem InitializeDevice", "Port detected: " + strPort);
			// The steps run in order: set the port, initialize, then read the radio state. A
			// failure at any step logs the native error text and skips the later steps.
			intRetVal = GPRS_API.SetCommPort(strPort);
			if(intRetVal == 0)
			{
				m_objBugHandler.Log("GPRSModem InitializeDevice", "Initializing modem...");
				intRetVal = GPRS_API.InitializeModem();
				if(intRetVal == 0)
				{
					// GetRadioON writes straight into m_blnDevEnabled, so the field reflects the
					// modem before any enable attempt.
					intRetVal = GPRS_API.GetRadioON(ref m_blnDevEnabled);
					if(intRetVal == 0)
					{
						if(!m_blnDevEnabled)
						{
							m_objBugHandler.Log("GPRSModem InitializeDevice", "Enabling modem...");
							intRetVal = GPRS_API.EnableModem(true);
							// For these two manufacturers a failed enable may come from a locked
							// SIM. The SIM is checked first, which can prompt for a PIN, and only
							// if it becomes SIM_READY is the enable retried after two seconds.
							if(objHDev.Manufacturer == "GPRS+Wireless_LAN" || objHDev.Manufacturer == "Nokia")
							{
								if(intRetVal != 0)
								{
									CheckSIMStatus(ref intRetVal, ref blnFlag, objHDev.Manufacturer, ref enStatus);
									if(m_enSIMStatus == SIMStatus.SIM_OK)
									{
										Thread.Sleep(2000);
										intRetVal = GPRS_API.EnableModem(true);
									}
								}
							}
							if(intRetVal != 0)
							{
								strErrorMsg = "";
								GPRS_API.GetError(ref strErrorMsg);
								m_objBugHandler.Log(new ApplicationException("EnableModem error return code: " + intRetVal + ". Description: " + strErrorMsg), false);
							}
							else
							{
								// The radio state is read again to confirm the enable. If that
								// read fails with 5, 11 or 311 in its error text, the codes
								// CheckSIMStatus treats as PIN prompts, and the SIM is not yet
								// ready, the SIM check runs here.
								intRetVal = GPRS_API.GetRadioON(ref m_blnDevEnabled);
								if(intRetVal != 0)
								{
									strErrorMsg = "";
									GPRS_API.GetError(ref strErrorMsg);
									m_objBugHandler.Log(new ApplicationException("GetRadioOn error return code: " + intRetVal + ". Description: " + strErrorMsg), false);
									if(int.Parse(stripControlChars(strErrorMsg)) == 5 || int.Parse(stripControlChars(strErrorMsg)) == 11 || int.Parse(stripControlChars(strErrorMsg)) == 311)
									{
										if(m_enSIMStatus != SIMStatus.SIM_OK)
											CheckSIMStatus(ref intRetVal, ref blnFlag, objHDev.Manufacturer, ref enStatus);
									}
								}
							}

						}
						// The device counts as initialized once the radio is on, even if the SIM
						// still needs a PIN; the SIM check then runs unless it has already
						// reported ready.
						if(m_blnDevEnabled == true)
						{
							m_blnDevInitialized = true;
							if(m_enSIMStatus != SIMStatus.SIM_OK)
								CheckSIMStatus(ref intRetVal, ref blnFlag, objHDev.Manufacturer, ref enStatus);
						}
					}
					else
					{
						strErrorMsg = "";
						GPRS_API.GetError(ref strErrorMsg);
						m_objBugHandler.Log(new ApplicationException("GetRadioOn error return code: " + intRetVal + ". Description: " + strErrorMsg), false);
					}
				}
				else
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log(new ApplicationException("InitializeModem error return code: " + intRetVal + ". Description: " + strErrorMsg), false);
				}
			}

			// For manufacturer strings containing this text, the network switch call runs even if
			// initialization failed, its result replaces intRetVal, and CanSwitchNetworks becomes
			// true.
			if(objHDev.Manufacturer.IndexOf("Novatel") >= 0)
			{
				m_objBugHandler.Log("GPRSModem InitializeDevice", "Switching to auto mode...");
				intRetVal = GPRS_API.SwitchNetwork(0);// Auto
				if(intRetVal != 0)
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log(new ApplicationException("InitializeModem error return code: " + intRetVal + ". Description: " + strErrorMsg), false);
				}

				m_blnCanSwitchNetwork = true;
			}
			string strCheckSIM = "";
			// Returns true if the last native call succeeded, if the radio came on, or if the
			// error text has 11 in its second and third characters; otherwise false.
			if(intRetVal == 0)
				return true;
			else
				if(m_blnDevInitialized == true)
				return true;
			else
				if(GPRS_API.GetError(ref strCheckSIM) == 0 && strCheckSIM != "" && strCheckSIM.ToString().Substring(1,2) == "11")  //Because SIM Not Inserted
				return true;
			else
				return false;
		}

		/// <summary>
		/// Reinitialize GPRS device, if already initialzied
		/// </summary>
		/// <returns></returns>
		public override bool ReOpenDevice()
		{
			bool ret = false;

			// Shares InitializeDevice's port selection but always reselects the first GPRS device
			// and stops after InitializeModem, without reading the radio state or checking the
			// SIM.
			if(m_blnDevInitialized)
				return true;
			// Added to skip initialization everytime the test should be done again

			bool blnControlPortOpen, blnPortOpen;
			HardwareDevice objHDev = null;

			blnControlPortOpen = false;
			
			string strErrorMsg, strPort, strPortOpened;
			uint uintNetworkMode;
			IntPtr intPtrPortInfo;
			int intSizePortDeviceInfo, intIndex, intRetDevDetect, intTotPorts;
			int intRetVal;
			DeviceInfo[] arrDevInfo;

			uintNetworkMode = 0;
			intSizePortDeviceInfo = 0;
			DeviceInitStatus enStatus = DeviceInitStatus.NONE;

			m_enGPRSStatus = GSM_GPRS_Status.Unknown;
			m_blnSMSConfigured = false;

			// Unlike InitializeDevice, any existing selection is replaced by the first device with
			// the GPRS bearer.
			for(intIndex = 0; intIndex < m_arrDevices.Length; intIndex++)
			{
				objHDev = m_arrDevices[intIndex];
				if(objHDev.Bearer == STR_BEARER)
				{
					m_intSelDevIndex = intIndex;
					break;
				}
			}
			// With no device of the GPRS bearer left, there is nothing to reopen.
			if(objHDev == null || objHDev.Bearer != STR_BEARER)
				return false;
			strPort = strPortOpened = "";

			GPRS_API.DevManufacturer = objHDev.Manufacturer;
			m_objBugHandler.Log("GPRSModem InitializeDevice", "Setting COM Port of " + objHDev.Manufacturer);
			if(objHDev.Manufacturer == "Sony Ericsson")
			{
				m_objBugHandler.Log("GPRSModem InitializeDevice", "assign comm port");
				strPort = "\\\\.\\" + "GC75_CTRL0";
			}
			else if(objHDev.Manufacturer == "WCM")
			{
				blnPortOpen = blnControlPortOpen = false;
				if(objHDev.HasVirtualPorts == 1)
				{
					intSizePortDeviceInfo = Marshal.SizeOf(typeof(DeviceInfo));
					intTotPorts = 0;
					m_blnDetectingDevice = true;
					intRetDevDetect = DeviceDetection.EnumDevices(out intPtrPortInfo, true, 2 , ref intTotPorts , objHDev.Manufacturer);
					m_objBugHandler.Log("GPRSModem InitializeDevice", "No of Structs=" + intTotPorts);
					if(intRetDevDetect == 0 || intRetDevDetect == 259)
					{
						arrDevInfo = new DeviceInfo[intTotPorts];
						for(intIndex = 0; intIndex < intTotPorts; intIndex++)
						{
							arrDevInfo[intIndex] = new DeviceInfo();
							Marshal.PtrToStructure(intPtrPortInfo, arrDevInfo[intIndex]);
							Marshal.DestroyStructure(intPtrPortInfo, typeof(DeviceInfo));
							intPtrPortInfo = (IntPtr)(intPtrPortInfo.ToInt64() + intSizePortDeviceInfo);
						}
						m_objBugHandler.Log("GPRSModem InitializeDevice", "No. of Virtual Ports " + arrDevInfo.Length);

						for(intIndex = 0; intIndex < arrDevInfo.Length; intIndex++)
						{
							if(Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strDeviceDesc).Length > 0)
							{
								m_objBugHandler.Log("GPRSModem InitializeDevice", "Checking " + objHDev.Port + " " + Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strPortName));
								strPortOpened = Marshal.PtrToStringAnsi(arrDevInfo[intIndex].strPortName);
								if(strPortOpened != objHDev.Port )
								{
									m_objBugHandler.Log("GPRSModem InitializeDevice", "Opening port " + strPortOpened);
									intRetVal = Poll.OpenPort("\\\\.\\" + strPortOpened);
									if(intRetVal == 0)
									{
										blnControlPortOpen = true;
										m_objBugHandler.Log("GPRSModem InitializeDevice", "Checking Control port");
										intRetVal = Poll.IsCtrl(ref blnPortOpen);
										if(intRetVal == 0)
										{
											m_objBugHandler.Log("GPRSModem InitializeDevice", "BlnCtrl=" + blnPortOpen + ". Now closing port..." );
											if(blnPortOpen)
											{
												break;
											}
											else
											{
												intRetVal = Poll.ClosePort();
												if(intRetVal != 0)
												{
													strErrorMsg = "";
													GPRS_API.GetError(ref strErrorMsg);
													m_objBugHandler.Log("GPRSModem InitializeDevice", "Port close failed. Error code: " + intRetVal + " Description: " + strErrorMsg);
												}
												else
												{
													m_objBugHandler.Log("GPRSModem InitializeDevice", "Close success.");
													blnControlPortOpen = false;
												}
											}
										}
										else
										{
											strErrorMsg = "";
											GPRS_API.GetError(ref strErrorMsg);
											m_objBugHandler.Log("GPRSModem InitializeDevice", "Check control port failed. Error code: " + intRetVal + " Description: " + strErrorMsg);
											Poll.ClosePort();
										}
									}
									else
									{
										strErrorMsg = "";
										m_objBugHandler.Log("GPRSModem InitializeDevice", "Port open failed. Error code: " + intRetVal + " Description: " + strErrorMsg);
										blnControlPortOpen = false;
									}
								}
							}
						}
					}
				}

				strPort = "\\\\.\\" + strPortOpened;
			}
			else if(objHDev.Manufacturer == "Nokia" || objHDev.Manufacturer == "Sierra Wireless Inc" || objHDev.Manufacturer == "GPRS+Wireless_LAN" ||
				objHDev.Manufacturer.IndexOf("Novatel Wireless") >= 0)
				strPort = "\\\\.\\" + objHDev.Port;
				
			if(blnControlPortOpen)
				m_objBugHandler.Log("GPRSModem InitializeDevice", "Closing Port return code: " + Poll.ClosePort());


			m_objBugHandler.Log("GPRSModem InitializeDevice", "Port detected: " + strPort);
			intRetVal = GPRS_API.SetCommPort(strPort);
			if(intRetVal == 0)
			{
				m_objBugHandler.Log("GPRSModem InitializeDevice", "Initializing modem...");
				intRetVal = GPRS_API.InitializeModem();
				if(intRetVal != 0)
				{
					ret = false;

					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log(new ApplicationException("InitializeModem error return code: " + intRetVal + ". Description: " + strErrorMsg), false);
				}
				else
				{
					// Success sets the radio, initialized and fully-initialized flags and records
					// a ready SIM and available GPRS without querying the modem, so SMS calls are
					// allowed immediately.
					ret = m_blnDevEnabled = m_blnDevInitialized = m_blnDeviceFullyInitialized = true;
					m_enSIMStatus = SIMStatus.SIM_OK;
					m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
				}
			}
			else
			{ 
				// A SetCommPort failure resets everything to the unchecked state, while an
				// InitializeModem failure only makes the return value false and leaves the earlier
				// flags as they were.
				ret = m_blnDevEnabled = m_blnDevInitialized = m_blnDeviceFullyInitialized = false;
				m_enSIMStatus = SIMStatus.SIM_STATUS_UNKNOWN;
				m_enGPRSStatus = GSM_GPRS_Status.Unknown;
			}

			return ret;
		}

		/// <summary>
		/// Reads the SIM state, maps it onto m_enSIMStatus and, when a handler is attached, raises
		/// DeviceInitializing to prompt the host. The handler sets blnCanContinue true to report
		/// that the PIN or PUK was accepted; intReturn then becomes 0 and the SIM is marked ready.
		/// </summary>
		private void CheckSIMStatus(ref int intReturn, ref bool blnCanContinue, string strManufacturer, ref DeviceInitStatus enStatus)
		{
			string strData = "";
			int intSIMStatus = 0;
			OnDeviceActivityOccurred(GPRSDeviceActivityStatus.CheckingSIM);

			intReturn = GPRS_API.GetSimStatus();
			// For these two manufacturers a nonzero return code is itself the status. For all
			// others, and for a zero return, the status comes from the native error text.
			if(strManufacturer == "Sierra Wireless Inc" && intReturn != 0)
				strData = intReturn.ToString();
			else if(strManufacturer == "Nokia" && intReturn != 0)
				strData = intReturn.ToString();
			else
			{
				strData = "";
				GPRS_API.GetError(ref strData);
			}
			m_objBugHandler.Log("GPRSModem InitializeDevice", "Checking SIM status [" + strData + "]...");

			// Only the digits are kept before parsing, so text such as err 311 followed by a line
			// break becomes 311, and text without digits becomes 0, which no case lists. Empty
			// text means no error, and the SIM is treated as ready.
			if(strData != string.Empty)
				intSIMStatus = int.Parse(stripControlChars(strData));

			if(strData != string.Empty)
			{
				switch(intSIMStatus)
				{
					case 5:
						//SIM waiting for password, if any to be entered
					case 11:
						//SIM waiting for PIN
					case 311:
						// Without a handler there is nobody to ask, so the status only records
						// that a PIN is awaited.
						if(DeviceInitializing != null)
						{
							enStatus = DeviceInitStatus.GPRS_SIM_PIN_REQD;
							m_blnSimLockEnabled = true;
							blnCanContinue = false;
							m_objBugHandler.Log("GPRSModem InitializeDevice", "Prompting for SIM PIN...");
							DeviceInitializing(enStatus, ref blnCanContinue);
							if(blnCanContinue)
							{
								intReturn = 0;
								m_enSIMStatus = SIMStatus.SIM_OK;
							}
							else
							{
								m_enSIMStatus = SIMStatus.SIM_PIN_REQD;
							}
						}
						else
						{
							m_enSIMStatus = SIMStatus.SIM_PIN_REQD;
						}
						break;
			
					case 7:
						//enter PUK if sim blocked
					case 12:
						//enter Sim personalize 
					case 316:
						if(DeviceInitializing != null)
						{
							enStatus = DeviceInitStatus.GPRS_SIM_PUK_REQD;
							m_blnSimLockEnabled = true;
							blnCanContinue = false;
							m_objBugHandler.Log("GPRSModem InitializeDevice", "Prompting for SIM PUK...");
							DeviceInitializing(enStatus, ref blnCanContinue);
							if(blnCanContinue)
							{
								intReturn = 0;
								m_enSIMStatus = SIMStatus.SIM_OK;
							}
							else
							{
								m_enSIMStatus = SIMStatus.SIM_PUK_REQD;
							}
						}
						else
						{
							m_enSIMStatus = SIMStatus.SIM_PUK_REQD;
						}
						break;

					// For an absent SIM the status is SIM_ABSENT whatever the handler answers; a
					// true answer only sets intReturn to 0 so that setup can go on without a SIM.
					case 10:
						if(DeviceInitializing != null)
						{
							enStatus = DeviceInitStatus.GPRS_SIM_NOT_PRESENT;
							m_blnSimLockEnabled = true;
							blnCanContinue = false;
							m_objBugHandler.Log("GPRSModem InitializeDevice", "SIM not present...");
							DeviceInitializing(enStatus, ref blnCanContinue);
							if(blnCanContinue)
							{
								intReturn = 0;
								m_enSIMStatus = SIMStatus.SIM_NOT_PRESENT;
							}
							else
							{
								m_enSIMStatus = SIMStatus.SIM_NOT_PRESENT;
							}
						}
						else
						{
							m_enSIMStatus = SIMStatus.SIM_NOT_PRESENT;
						}
						break;

					// Any other code leaves the status unchecked and lets the caller continue.
					default:
						blnCanContinue = true;
						m_enSIMStatus = SIMStatus.SIM_STATUS_UNKNOWN;
						break;
				}
			}
			else
			{
				// An empty status text is read as a ready SIM, and the lock flag is set on this
				// path too.
				blnCanContinue = true;
				m_enSIMStatus = SIMStatus.SIM_OK;
				m_blnSimLockEnabled = true;
			}
		}

		/// <summary>
		/// Initialize SIM after device initialization.
		/// </summary>
		/// <returns>true if success, false if failed.</returns>
		public override bool InitializeSIM()
		{
			string strErrorMsg = "";
			int intReturn = 0;
			DeviceInitStatus enStatus;

			int i = 0;
			int intPhoneBookStatus = 0;
			int intSMSConfigStatus = 0;
			uint uintAltDest = 0;
			HardwareDevice objHDev = null;
			bool blnRetVal = true;

			// Needs a selected device; with index -1 this lookup throws.
			objHDev = m_arrDevices[m_intSelDevIndex];

			// All SMS and network work runs only with a ready SIM. Otherwise the native error is
			// logged, and the method still ends by marking the device fully initialized.
			if(blnRetVal && m_enSIMStatus == SIMStatus.SIM_OK)
			{
				// The host is told SMS setup is starting; its ref answer does not stop the
				// sequence.
				if(DeviceInitializing != null)
				{
					enStatus = DeviceInitStatus.GPRS_CONFIGURING_SMS;
					blnRetVal = true;
					DeviceInitializing(enStatus, ref blnRetVal);
				}

				OnDeviceActivityOccurred(GPRSDeviceActivityStatus.ConfiguringSIM);

				if(intPhoneBookStatus == 0)
				{
					m_objBugHandler.Log("GPRSModem InitializeDevice", "Setting phonebook memory...");
					intPhoneBookStatus = GPRS_API.SetPhoneBookMemory("SM");
					if(intPhoneBookStatus != 0)
					{
						m_blnSMSConfigured = false;
						GPRS_API.GetError(ref strErrorMsg);
						m_objBugHandler.Log(new ApplicationException("SetPhoneBookMemory error return code: " + intPhoneBookStatus + ". Description: " + strErrorMsg), false);
					}
					else
						m_blnSMSConfigured = true;
				}

				m_objBugHandler.Log("GPRSModem InitializeDevice", "Configuring SMS...");
				// ConfigureSMS gets one retry after half a second, and SMSConfigured ends true if
				// either attempt succeeds, whatever the phonebook step returned.
				intSMSConfigStatus = GPRS_API.ConfigureSMS();
				if(intSMSConfigStatus != 0)
				{
					Thread.Sleep(500);
					intSMSConfigStatus = GPRS_API.ConfigureSMS();
					if(intSMSConfigStatus != 0)
					{
						GPRS_API.GetError(ref strErrorMsg);
						m_blnSMSConfigured = false;
						m_objBugHandler.Log(new ApplicationException("ConfigureSMS error return code: " + intSMSConfigStatus + ". Description: " + strErrorMsg), false);
					}
					else
						m_blnSMSConfigured = true;
				}
				else
					m_blnSMSConfigured = true;
	
				OnDeviceActivityOccurred(GPRSDeviceActivityStatus.ConfiguringSIM);

				if(DeviceInitializing != null)
				{
					enStatus = DeviceInitStatus.GPRS_SEARCHING_GPRS;
					blnRetVal = true;
					DeviceInitializing(enStatus, ref blnRetVal);
				}

				// The band table is rebuilt for the selected manufacturer, and unlisted
				// manufacturers get an empty table. Keys are the codes setBand sends: picking the
				// entry keyed 0x04 for the first manufacturer sends 4.
				htBands.Clear();
				switch(objHDev.Manufacturer)
				{
					case "Sony Ericsson":
						htBands.Add(0x00, "GSM 900");
						htBands.Add(0x01, "DCS 1800");
						htBands.Add(0x02, "Dual band");
						htBands.Add(0x03, "PCS 1900");
						htBands.Add(0x04, "Auto");
						break;
					case "WCM":
						htBands.Add(0x01, "Single band EGSM");
						htBands.Add(0x02, "Single band DCS");
						htBands.Add(0x03, "Single band PCS");
						htBands.Add(0x04, "European 900/1800 MHz");
						htBands.Add(0x05, "USA 900/1900 MHz");
						break;
					case "Sierra Wireless Inc":
						htBands.Add(0x02, "EGSM 900");
						htBands.Add(0x05, "EGSM && DCS 900/1800");
						htBands.Add(0x06, "PCS 1900");
						htBands.Add(0x0FFFF, "Auto");
						break;
				}

				m_objBugHandler.Log("GPRSModem InitializeSIM", "Fetching network status...");
				// The rest is a three-stage wait driven by the service status. Status 2 waits for
				// 11, status 11 waits for 0, and status 0 attaches the packet service according to
				// the service type. Each wait polls up to three times, two seconds apart, and on
				// timeout tries an attach anyway.
				intReturn = GPRS_API.GetNetworkStatus(ref m_uintServiceStatus, ref m_uintServiceType, ref m_uintRoamingType, ref m_uintNetSelMode, m_strCountry, m_strNetwork, ref m_ulngMobCountryCode, ref m_ulngMobNetworkCode, ref m_ulngAreaCode, ref m_ulngCellID);
				if(intReturn == 0)
				{
					// From here blnRetVal means that a stage ended with a successful attach; that
					// lets the next stage run even when the status code no longer matches.
					blnRetVal = false;
					if(m_uintServiceStatus == 2)
					{
						m_enGPRSStatus = GSM_GPRS_Status.GSM_Not_Available;
						m_objBugHandler.Log("GPRSModem InitializeDevice", "GSM not available.");						

						for (i = 0; i < INT_RETRY_MAX; i ++)
						{
							Thread.Sleep(2000);
							intReturn = GPRS_API.GetNetworkStatus(ref m_uintServiceStatus, ref m_uintServiceType, ref m_uintRoamingType, ref m_uintNetSelMode, m_strCountry, m_strNetwork, ref m_ulngMobCountryCode, ref m_ulngMobNetworkCode, ref m_ulngAreaCode, ref m_ulngCellID);
							if(m_uintServiceStatus == 11)
							{
								break;
							}
						}

						// i reaches INT_RETRY_MAX only when no poll saw the awaited status; a
						// break leaves it smaller and skips the forced attach.
						if(i >= INT_RETRY_MAX)
						{
							m_objBugHandler.Log("GPRSModem InitializeDevice", "Trying to attach GPRS...");

							OnDeviceActivityOccurred(GPRSDeviceActivityStatus.AttachingToNetwork);
							intReturn = GPRS_API.AttachGPRS();
							if(intReturn == 0)
							{
								if(m_uintRoamingType == 0)
									m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
								else if(m_uintRoamingType  == 1)
									m_enGPRSStatus = GSM_GPRS_Status.UMTS_Attached;

								// After an attach the operator name is refreshed into
								// m_strNetwork. A failure there is only logged, and intReturn is
								// reset so it does not count as an attach failure.
								intReturn = GPRS_API.GetNetSelMode(ref uintAltDest, ref m_strNetwork);
								if(intReturn != 0)
								{
									strErrorMsg = "";
									GPRS_API.GetError(ref strErrorMsg);
									m_objBugHandler.Log(new ApplicationException("GetNetSelMode error return code: " + intReturn + ". Description: " + strErrorMsg), false);
								}
								intReturn = 0;
								blnRetVal = true;
							}
							else
							{
								strErrorMsg = "";
								GPRS_API.GetError(ref strErrorMsg);
								m_objBugHandler.Log(new ApplicationException("AttachGPRS error return code: " + intReturn + ". Description: " + strErrorMsg), false);
								// A failed attach reports CONTINUE_UNSUCCESSFUL to the host and
								// leaves blnRetVal false, so later stages run only if the status
								// code itself qualifies.
								if(DeviceInitializing != null)
								{
									enStatus = DeviceInitStatus.GPRS_NOT_ALLOWED;
									blnRetVal = false;
									DeviceInitializing(enStatus, ref blnRetVal);
								}
							}
						}
					}

					// Also entered after a successful first-stage attach, which sets GSM_SEARCHING
					// and polls again for status 0.
					if(blnRetVal || m_uintServiceStatus == 11)
					{
						blnRetVal = false;
						m_enGPRSStatus = GSM_GPRS_Status.Searching_For_GSM;
						m_objBugHandler.Log("GPRSModem InitializeDevice", "Searching for GSM/GPRS...");
						for (i = 0; i < INT_RETRY_MAX; i ++)
						{
							Thread.Sleep(2000);
							intReturn = GPRS_API.GetNetworkStatus(ref m_uintServiceStatus, ref m_uintServiceType, ref m_uintRoamingType, ref m_uintNetSelMode, m_strCountry, m_strNetwork, ref m_ulngMobCountryCode, ref m_ulngMobNetworkCode, ref m_ulngAreaCode, ref m_ulngCellID);
							if(m_uintServiceStatus == 0)
							{
								break;
							}
						}
						if(i >= INT_RETRY_MAX)
						{
							m_objBugHandler.Log("GPRSModem InitializeDevice", "Trying to attach GPRS...");

							OnDeviceActivityOccurred(GPRSDeviceActivityStatus.AttachingToNetwork);
							intReturn = GPRS_API.AttachGPRS();
							if(intReturn == 0)
							{
								if(m_uintRoamingType == 0)
									m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
								else if(m_uintRoamingType == 1)
									m_enGPRSStatus = GSM_GPRS_Status.UMTS_Attached;

								intReturn = GPRS_API.GetNetSelMode(ref uintAltDest, ref m_strNetwork);
								if(intReturn != 0)
								{
									strErrorMsg = "";
									GPRS_API.GetError(ref strErrorMsg);
									m_objBugHandler.Log(new ApplicationException("GetNetSelMode error return code: " + intReturn + ". Description: " + strErrorMsg), false);
								}
								intReturn = 0;
								blnRetVal = true;
							}
							else
							{
								strErrorMsg = "";
								GPRS_API.GetError(ref strErrorMsg);
								m_objBugHandler.Log(new ApplicationException("AttachGPRS error return code: " + intReturn + ". Description: " + strErrorMsg), false);

								if(DeviceInitializing != null)
								{
									enStatus = DeviceInitStatus.GPRS_NOT_ALLOWED;
									blnRetVal = false;
									DeviceInitializing(enStatus, ref blnRetVal);
								}
							}
						}
					}

					// With status 0, GSM is reported available. Service type 2 then attaches at
					// once, while types 1 and 3 poll for status 0 with type 1 before falling back
					// to a forced attach.
					if(blnRetVal || m_uintServiceStatus == 0)
					{
						OnDeviceActivityOccurred(GPRSDeviceActivityStatus.ConfiguringGSM);
						m_objBugHandler.Log("GPRSModem InitializeDevice", "GSM available.");
						m_enGPRSStatus = GSM_GPRS_Status.GSM_Available;
						if(m_uintServiceType == 2) //GSM + GPRS available
						{
							m_objBugHandler.Log("GPRSModem InitializeDevice", "Trying to attach GPRS...");

							OnDeviceActivityOccurred(GPRSDeviceActivityStatus.AttachingToNetwork);
							intReturn = GPRS_API.AttachGPRS();
							if(intReturn == 0)
							{
								if(m_uintRoamingType == 0)
									m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
								else if(m_uintRoamingType  == 1)
									m_enGPRSStatus = GSM_GPRS_Status.UMTS_Attached;

								intReturn = GPRS_API.GetNetSelMode(ref uintAltDest, ref m_strNetwork);
								if(intReturn != 0)
								{
									strErrorMsg = "";
									GPRS_API.GetError(ref strErrorMsg);
									m_objBugHandler.Log(new ApplicationException("GetNetSelMode error return code: " + intReturn + ". Description: " + strErrorMsg), false);
								}
								intReturn = 0;
								blnRetVal = true;
							}
							else
							{
								strErrorMsg = "";
								GPRS_API.GetError(ref strErrorMsg);
								m_objBugHandler.Log(new ApplicationException("AttachGPRS error return code: " + intReturn + ". Description: " + strErrorMsg), false);
								if(DeviceInitializing != null)
								{
									enStatus = DeviceInitStatus.GPRS_NOT_ALLOWED;
									blnRetVal = false;
									DeviceInitializing(enStatus, ref blnRetVal);
								}
							}
						}
						else if(m_uintServiceType == 1 || m_uintServiceType == 3) //GSM available
						{
							m_objBugHandler.Log("GPRSModem InitializeDevice", "Modem is searching...");
							for ( i = 0 ; i < INT_RETRY_MAX; i ++)
							{
								Thread.Sleep(2000);

								intReturn = GPRS_API.GetNetworkStatus(ref m_uintServiceStatus, ref m_uintServiceType, ref m_uintRoamingType, ref m_uintNetSelMode, m_strCountry, m_strNetwork, ref m_ulngMobCountryCode, ref m_ulngMobNetworkCode, ref m_ulngAreaCode, ref m_ulngCellID);
								if(m_uintServiceStatus == 0 && m_uintServiceType == 1)
								{
									break;
								}
							}
							if(i >= INT_RETRY_MAX)
							{
								m_objBugHandler.Log("GPRSModem InitializeDevice", "Trying to attach GPRS...");

								OnDeviceActivityOccurred(GPRSDeviceActivityStatus.AttachingToNetwork);
								intReturn = GPRS_API.AttachGPRS();
								if(intReturn != 0)
								{
									strErrorMsg = "";
									GPRS_API.GetError(ref strErrorMsg);
									m_objBugHandler.Log(new ApplicationException("AttachToGPRS error return code: " + intReturn + ". Description: " + strErrorMsg), false);
									if(DeviceInitializing != null)
									{
										enStatus = DeviceInitStatus.GPRS_NOT_ALLOWED;
										blnRetVal = false;
										DeviceInitializing(enStatus, ref blnRetVal);
									}
								}
								else
								{
									// In this branch any roaming type other than 0 records
									// UMTS_AVAILABLE, whereas the other branches record UMTS only
									// for 1.
									if(m_uintRoamingType == 0)
										m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
									else
										m_enGPRSStatus = GSM_GPRS_Status.UMTS_Attached;
									
									intReturn = GPRS_API.GetNetSelMode(ref uintAltDest, ref m_strNetwork);
									if(intReturn != 0)
									{
										strErrorMsg = "";
										GPRS_API.GetError(ref strErrorMsg);
										m_objBugHandler.Log(new ApplicationException("GetNetSelMode error return code: " + intReturn + ". Description: " + strErrorMsg), false);
									}
									intReturn = 0;
									m_objBugHandler.Log("GPRSModem InitializeDevice", "Device initialized.");
								}
							}
							else
							{
								// When a poll saw status 0 with type 1, no attach is made and the
								// status comes from the roaming type alone.
								if(m_uintRoamingType == 0)
									m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
								else if(m_uintRoamingType == 1)
									m_enGPRSStatus = GSM_GPRS_Status.UMTS_Attached;
								
								intReturn = GPRS_API.GetNetSelMode(ref uintAltDest, ref m_strNetwork);
								if(intReturn != 0)
								{
									strErrorMsg = "";
									GPRS_API.GetError(ref strErrorMsg);
									m_objBugHandler.Log(new ApplicationException("GetNetSelMode error return code: " + intReturn + ". Description: " + strErrorMsg), false);
								}
								intReturn = 0;
								m_objBugHandler.Log("GPRSModem InitializeDevice", "Device initialized.");
							}
						}
					}
				}
				else
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log(new ApplicationException("GetNetworkStatus error return code: " + intReturn + ". Description: " + strErrorMsg), false);
				}
			}
			else
			{
				strErrorMsg = "";
				GPRS_API.GetError(ref strErrorMsg);
				m_objBugHandler.Log(new ApplicationException("GetSIMStatus error return code: " + intReturn + ". Description: " + strErrorMsg), false);
			}

			// The activity indicator is cleared and SMS sending enabled whatever happened above.
			// The method always returns true, so callers read GPRSStatus and SMSConfigured for the
			// outcome.
			OnDeviceActivityOccurred(GPRSDeviceActivityStatus.None);
			m_blnCanSendSMS = true;
			m_blnDeviceFullyInitialized = true;
			m_blnOnceInitialized = true;

			return true;
		}

		/// <summary>
		/// Disconnect GPRS connection.
		/// </summary>
		public void Disconnect()
		{
			m_objBugHandler.Log("GPRSModem Disconnect", "Trying to disconnect...");
			// Devices of this manufacturer hang up through the modem's own connect call on profile
			// slot 1 and raise Disconnected directly, because their Connect path never dials RAS.
			// All others hang up through RAS, whose Disconnected event reaches OnDisconnect.
			if(m_arrDevices[m_intSelDevIndex].Manufacturer == "Sierra Wireless Inc")
			{
				GPRS_API.Connect(1, false, 30);
				if(Disconnected != null)
					Disconnected(this, new EventArgs());
			}
			else
				m_objRASCon.Disconnect();
		}

		public override void StartCards() {}
		/// <summary>
		/// Lets an outside caller drive the same flag change and events as a real connect or
		/// disconnect; PerformDisconnect also deletes the phonebook entry.
		/// </summary>
		public void PerformConnect() { OnConnect(this, new EventArgs()); }
		public void PerformDisconnect() { OnDisconnect(this, new EventArgs()); }

		/// <summary>
		/// Abort Connection
		/// </summary>
		public void AbortConnect()
		{
			try
			{
				// The phonebook entry is removed before the dial is aborted, and any failure is
				// logged rather than thrown.
				deleteRASEntry();
				if(m_objRASCon != null)
					m_objRASCon.AbortConnect();
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}
		}

		/// <summary>
		/// Connect to GPRS service provider.
		/// </summary>
		public void Connect()
		{
			int intRetVal;
			
			InternalSafariProfile objProf;

			m_objBugHandler.Log("GPRSModem Connect", "Profile not available is " + (m_objProfile == null));
			
			intRetVal = 0;
			// Without a profile nothing happens, and the caller gets no event.
			if(m_objProfile != null)
			{
				try
				{
					// There are two paths. This manufacturer connects through the modem API using
					// profile slot 1; every other device stores the APN in slot 1 and then dials
					// through RAS.
					if(m_arrDevices[m_intSelDevIndex].Manufacturer == "Sierra Wireless Inc")
					{
						objProf = new InternalSafariProfile();
						objProf.strLabel = m_objProfile.ProfileName;
						objProf.strAccessPoint = m_objProfile.GPRSInformation.APN;
						objProf.blnAutomaticIP = true;

						m_objBugHandler.Log("GPRSModem Connect", "Setting profile...");
						intRetVal = GPRS_API.SetProfile(ref objProf, 1);
						if(intRetVal == 0)
						{
							m_objBugHandler.Log("GPRSModem Connect", "Trying to establish connection...");
							// Uses slot 1 with a 30 second timeout, the slot SetProfile just
							// wrote. Success calls OnConnect directly, since no RAS event exists
							// for this path.
							intRetVal = GPRS_API.Connect(1, true, 30);
							if(intRetVal == 0)
								OnConnect(this, new EventArgs());
							else
							{
								m_objBugHandler.Log(new ApplicationException("Error occurred: " + intRetVal), false);
								OnDeviceError(intRetVal, "Error occurred in GPRS connection.");
							}
						}
						else
						{
							m_objBugHandler.Log(new ApplicationException("Error occurred: " + intRetVal), false);
							OnDeviceError(intRetVal, "Error occurred in setting profile.");
						}
					}
					else
					{
						objProf = new InternalSafariProfile();
						objProf.strAccessPoint = m_objProfile.GPRSInformation.APN;
						objProf.blnAutomaticIP = true;

						m_objBugHandler.Log("GPRSModem Connect", "Setting profile...");
						intRetVal = GPRS_API.SetProfile(ref objProf, 1);
						if(intRetVal == 0)
						{
							// For this manufacturer the modem is deinitialized before dialling,
							// which also clears the initialized flags so the next InitializeDevice
							// runs in full.
							if(m_intSelDevIndex != -1 && m_arrDevices[m_intSelDevIndex].Manufacturer == "GPRS+Wireless_LAN")
								DeInitializeDevice();

							m_objBugHandler.Log("GPRSModem Connect", "Setting phonebook entry...");
							// The RAS entry names the modem by its enumerated description and uses
							// IP as its only network protocol.
							RasEntry objRasEntry = new RasEntry("ZafariGPRS", m_objProfile.DialupInformation.Phone, "RASDT_Modem", m_arrDevices[m_intSelDevIndex].DeviceDesc, 1, 16);
							objRasEntry.NetProtocols = (int)NetProtocols.IP;

							// On NT-family systems the entry goes into a temporary phonebook file
							// in the common application data Pbk folder, and the connection is
							// pointed at that file; deleteRASEntry removes it from the same place.
							if(Environment.OSVersion.Platform == PlatformID.Win32NT) //For Window NT
							{
								m_objBugHandler.Log("GPRSModem Connect", "Inside Win32NT...");
								RasEntry.SetEntry(
									Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Microsoft\Network\Connections\Pbk"),
									"ZafariTemp.pbk"),   //Today onwards use temp under the pbk folder only
									objRasEntry
									);
		
								m_objRASCon.Phonebook = Path.Combine(
									Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Microsoft\Network\Connections\Pbk"),
									"ZafariTemp.pbk"
									);
							}
							else			//For Window Other Versions
							{
								m_objBugHandler.Log("GPRSModem Connect", "Inside Other Win OS...");
								RasEntry.SetEntry(null, objRasEntry);
								m_objRASCon.Phonebook = null;
							}

							// Dial parameters come from the profile, and the outcome arrives
							// through the RAS events attached in the constructor.
							m_objRASCon.EntryName = "ZafariGPRS";
							m_objBugHandler.Log("GPRSModem Connect", "Dialing " + m_objProfile.DialupInformation.Phone + " ...");
							m_objRASCon.DeviceDesc = m_arrDevices[m_intSelDevIndex].DeviceDesc;
							m_objRASCon.PhoneNumber = m_objProfile.DialupInformation.Phone;
							m_objRASCon.UserName = m_objProfile.UserSecurityInformation.UserName;
							m_objRASCon.Password = m_objProfile.UserSecurityInformation.Password;
							m_objBugHandler.Log("GPRSModem Connect", "Trying to connect using " + m_objRASCon.Phonebook);
							m_objRASCon.Connect();
						}
						else
						{
							string strErrorMsg = "";
							GPRS_API.GetError(ref strErrorMsg);
							m_objBugHandler.Log(new ApplicationException("Error occurred: " + intRetVal + ". Description: " + strErrorMsg), false);
							OnDeviceError(intRetVal, "Error occurred in setting profile.");
						}
					}
				}
				catch(Exception e)
				{
					// Exceptions are logged with the native error text and turned into an Error
					// event through OnDeviceError, carrying the last native return code.
					string strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log("GPRSModem Connect", "Error while connecting. Description: " + strErrorMsg);
					m_objBugHandler.Log(e, true);
					OnDeviceError(intRetVal, "Error occurred, while connecting.");
				}
			}
		}

		#region Events

		// Connect event raiser
		protected void OnConnect(object sender, EventArgs e)
		{
			m_objBugHandler.Log("GPRSModem OnConnect", "GPRS connection established.");
			// Marks the link up, so ConnectionStatistics starts reading RAS counters.
			m_blnConnected = true;
			if(Connected != null)
				Connected(this, e);
		}

		// Disconnect event raiser
		protected void OnDisconnect(object sender, EventArgs e)
		{
			m_objBugHandler.Log("GPRSModem OnDisConnect", "GPRS connection disconnected.");
			m_blnConnected = false;
			try
			{
				// The temporary phonebook entry is dropped on every disconnect; a failed delete is
				// only logged, so Disconnected is still raised.
				deleteRASEntry();
			}
			catch(Exception)
			{
				m_objBugHandler.Log("GPRSModem OnDisconnect", "Delete RAS entry failed.");
			}
			if(Disconnected != null)
				Disconnected(this, e);
		}

		// Error Event raiser
		protected void OnError(object sender, RasErrorEventArgs e)
		{
			m_objBugHandler.Log("GPRSModem OnError", "Error code: " + e.ErrorCode + ", Error message: " + e.ErrorMessage);
			// A RAS error counts as a lost connection, so byte counters stop being read.
			m_blnConnected = false;
			if(Error != null)
				Error((int)e.ErrorCode, e.ErrorMessage);
		}

		/// <summary>
		/// Raise device error event.
		/// </summary>
		/// <param name="intErrorCode">Error Code</param>
		/// <param name="strErrorMsg">Error Message</param>
		private void OnDeviceError(int intErrorCode, string strErrorMsg)
		{
			// The phonebook entry is deleted only when Error has a subscriber.
			if(Error != null)
			{
				deleteRASEntry();
				Error(intErrorCode, strErrorMsg);
			}
		}

		protected void OnDialNotify1(object sender, RasDialNotify1EventArgs e)
		{
			if(StateChanged != null)
				StateChanged(e.ConnectionState.ToString(), (int)e.Error);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Enable Device.
		/// </summary>
		public override void EnableDevice()
		{
			int intRetVal;
			string strErrorMsg;
			// Requires a selected device, because the array lookup throws otherwise.
			HardwareDevice objHDev = m_arrDevices[m_intSelDevIndex];
			intRetVal = GPRS_API.EnableModem(true);
			if(intRetVal == 0)
			{
				m_blnDevEnabled = true;
				m_objBugHandler.Log("GPRSModem EnableDevice", "Device enabled successfully.");

				// After enabling, this manufacturer is reset and then given a further second to
				// settle.
				if(objHDev.Manufacturer == "Sierra Wireless Inc")
				{
					Thread.Sleep(2000); //Thread Sleep added for Sierra A/T Command Port buffer may have garbage value. 
					m_objBugHandler.Log("GPRSModem EnableDevice", "Trying to Reset Device.");
					intRetVal = GPRS_API.ResetModem();
					if(intRetVal == 0)
					{
						Thread.Sleep(1000);
						m_objBugHandler.Log("GPRSModem EnableDevice", "Successfully Reset Device.");
					}
				}
			}
			else
			{
				strErrorMsg = "";
				GPRS_API.GetError(ref strErrorMsg);
				m_objBugHandler.Log(new ApplicationException("Enabling modem error. Code: " + intRetVal + " Description: " + strErrorMsg), true);
			}
		}

		/// <summary>
		/// Disable device.
		/// </summary>
		public override void DisableDevice()
		{
			int intRetVal;
			string strErrorMsg;

			// Switching the radio off makes ConnectionStatistics stop querying signal and data
			// rate.
			intRetVal = GPRS_API.EnableModem(false);
			if(intRetVal == 0)
			{
				m_blnDevEnabled = false;
				m_objBugHandler.Log("GPRSModem DisableDevice", "Device disabled successfully.");
			}
			else
			{
				strErrorMsg = "";
				GPRS_API.GetError(ref strErrorMsg);
				m_objBugHandler.Log(new ApplicationException("Disabling modem error. Code: " + intRetVal + " Description: " + strErrorMsg), true);
			}
		}
		 
		public override void ResetDevice()
		{}

		/// <summary>
		/// Retrieve selected (initialized) device information.
		/// </summary>
		/// <returns></returns>
		public override HardwareDevice GetSelectedDevice()
		{
			int intRetVal;
			string strErrorMsg;
			GPRSHardwareDevice objHD = null;
			InternalCardInformation objCardInfo = new InternalCardInformation();
		
			// Returns null when nothing is selected. Otherwise it returns a new GPRSHardwareDevice
			// copied from the selected entry, with firmware revision and IMEI from GetCardInfo
			// when both pointers are set.
			if(m_intSelDevIndex > -1)
			{
				objHD = new GPRSHardwareDevice();

				objHD.Bearer = m_arrDevices[m_intSelDevIndex].Bearer;
				objHD.DeviceDesc = m_arrDevices[m_intSelDevIndex].DeviceDesc;
				objHD.Driver = m_arrDevices[m_intSelDevIndex].Driver;
				objHD.HardwareId = m_arrDevices[m_intSelDevIndex].HardwareId;
				objHD.Manufacturer = m_arrDevices[m_intSelDevIndex].Manufacturer;
				objHD.Port = m_arrDevices[m_intSelDevIndex].Port;
				objHD.HasVirtualPorts = m_arrDevices[m_intSelDevIndex].HasVirtualPorts;

				intRetVal = GPRS_API.GetCardInfo(objCardInfo);
				if(intRetVal == 0)
				{
					m_objBugHandler.Log("GPRSModem GetSelectedDevice", "Device information fetched successfully.");
					if (objCardInfo.ptrRevisionId != IntPtr.Zero && objCardInfo.ptrSerialId != IntPtr.Zero)
					{
						objHD.Firmware = Marshal.PtrToStringAnsi(objCardInfo.ptrRevisionId);
						objHD.IMEINo = Marshal.PtrToStringAnsi(objCardInfo.ptrSerialId);
					}
				}
				else
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log("GPRSModem GetSelectedDevice", "Device information error code: " + intRetVal + " Description: " + strErrorMsg);
				}
			}

			return objHD;
		}

		/// <summary>
		/// Retrieve selected GPRS Network information
		/// </summary>
		/// <returns></returns>
		public BearerNetwork getSelectedNetwork()
		{
			GPRSNetwork objGN = null;
			// Null until selectNetwork has matched a network from the latest list.
			if(m_intSelNetIndex > -1)
				objGN = m_arrNetworks[m_intSelNetIndex];
			return objGN;
		}

		/// <summary>
		/// Switch between GPRS and UMTS network
		/// </summary>
		/// <param name="enType"></param>
		public void SwitchToNetwork(NetworkType enType)
		{
			int intRetVal = 0;
			string strErrMsg = "";
			// Throws when no device is selected; for manufacturers without the matching text the
			// call does nothing.
			if(m_intSelDevIndex == -1)
				throw new ApplicationException("Invalid device index.");
			if(m_arrDevices[m_intSelDevIndex].Manufacturer.IndexOf("Novatel") >= 0)
			{
				// Any NetworkType other than these two sends nothing and leaves intRetVal 0.
				if(enType == NetworkType.GPRS)
					intRetVal = GPRS_API.SwitchNetwork(0);//GPRS
				else if(enType == NetworkType.UMTS)
					intRetVal = GPRS_API.SwitchNetwork(1);//UMTS

				if(intRetVal != 0)
				{
					strErrMsg = "";
					GPRS_API.GetError(ref strErrMsg);
					m_objBugHandler.Log("GPRSModem SwitchToNetwork", "Error: " + intRetVal + " Description: " + strErrMsg);
				}
			}
		}

		/// <summary>
		/// Retrieves list of all available networks
		/// </summary>
		/// <returns></returns>
		public BearerNetwork[] getListOfNetworks()
		{
			m_objBugHandler.Log("GPRSModem getListOfNetworks", "Fetching list of networks...");

			IntPtr intPtrNetwork;
			int intNoOfNetwork, intStructSize;
			int intRetVal, intIndex;
			uint uintTimeOutSecs = 30;
			InternalNetSelection[] arrNetSel;

			intStructSize = Marshal.SizeOf(typeof(InternalNetSelection));
			intNoOfNetwork = 0;
			// The modem scan can take up to the 30 second timeout. A failure is logged, but the
			// returned count is still used, so a count left at 0 gives an empty list.
			intRetVal = GPRS_API.ListNetworks(out intPtrNetwork, ref intNoOfNetwork, uintTimeOutSecs);

			if(intRetVal != 0)
				m_objBugHandler.Log(new ApplicationException("Error occurred: " + intRetVal), true);
			// The network array is rebuilt and the selection cleared on every call, so network
			// instances from earlier lists no longer match in selectNetwork.
			arrNetSel = new InternalNetSelection[intNoOfNetwork];
			m_arrNetworks = new GPRSNetwork[intNoOfNetwork];
			m_intSelNetIndex = -1;

			m_objBugHandler.Log("GPRSModem getListOfNetworks", "Network Selection return code: " + intRetVal + ". Total networks found: " + intNoOfNetwork);
			for(intIndex = 0; intIndex < intNoOfNetwork; intIndex++)
			{
				arrNetSel[intIndex] = new InternalNetSelection();
				Marshal.PtrToStructure(intPtrNetwork, arrNetSel[intIndex]);

				m_arrNetworks[intIndex] = new GPRSNetwork();
				// Blank or null long names fall back to the MCC as text, and blank or null short
				// names fall back to the MNC.
				if(arrNetSel[intIndex].strName != null)
					if(arrNetSel[intIndex].strName.Length > 0)
						m_arrNetworks[intIndex].LongName = arrNetSel[intIndex].strName;
					else
						m_arrNetworks[intIndex].LongName = arrNetSel[intIndex].uintMCC.ToString();
				else
					m_arrNetworks[intIndex].LongName = arrNetSel[intIndex].uintMCC.ToString();
			
				if(arrNetSel[intIndex].strAbvPLMN != null)
					if(arrNetSel[intIndex].strAbvPLMN.Length > 0)
						m_arrNetworks[intIndex].ShortName = arrNetSel[intIndex].strAbvPLMN;
					else
						m_arrNetworks[intIndex].ShortName = arrNetSel[intIndex].uintMNC.ToString();
				else
					m_arrNetworks[intIndex].ShortName = arrNetSel[intIndex].uintMNC.ToString();

				m_objBugHandler.Log("GPRSModem getListOfNetworks", "Reg=" + arrNetSel[intIndex].blnRegistered.ToString() + " Forbidden=" + arrNetSel[intIndex].blnForbidden.ToString() + " Home=" + arrNetSel[intIndex].blnHome.ToString()  + " Weak=" + arrNetSel[intIndex].blnWeak.ToString());
				// For descriptions containing this text every network is marked ALLOWED_OUTGOING.
				// Otherwise the flags are checked in the order registered, forbidden, home, weak,
				// so a network that is both registered and forbidden shows HOME.
				if(m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("Nokia") >= 0)
				{
					m_arrNetworks[intIndex].Status = NetworkStatus.Available;
				}
				else
				{
					if(arrNetSel[intIndex].blnRegistered)
					{
						m_arrNetworks[intIndex].Status = NetworkStatus.Home;
					}
					else if(arrNetSel[intIndex].blnForbidden)
					{
						m_arrNetworks[intIndex].Status = NetworkStatus.Forbidden;
					}
					else if(arrNetSel[intIndex].blnHome)
					{
						m_arrNetworks[intIndex].Status = NetworkStatus.Home;
					}
					else if(arrNetSel[intIndex].blnWeak)
					{
						m_arrNetworks[intIndex].Status = NetworkStatus.Weak;
					}
					else
					{
						m_arrNetworks[intIndex].Status = NetworkStatus.Available;
					}
				}
				
				m_arrNetworks[intIndex].MCC = arrNetSel[intIndex].uintMCC;
				m_arrNetworks[intIndex].MNC = arrNetSel[intIndex].uintMNC;

				// Steps to the next native record by the managed size of InternalNetSelection.
				intPtrNetwork = (IntPtr)(intPtrNetwork.ToInt64() + intStructSize);
			}

			m_objBugHandler.Log("GPRSModem getListOfNetworks", "Fetching list of networks complete.");

			return m_arrNetworks;
		}

		/// <summary>
		/// Select a particular network
		/// </summary>
		/// <param name="objNetwork">Network to connect to</param>
		public void selectNetwork(BearerNetwork objNetwork)
		{
			int intRetVal;
			string strErrorMsg;
			
			// A null network passes 0 for both MCC and MNC; either way the modem gets a 30 second
			// timeout.
			if (objNetwork != null)
				intRetVal = GPRS_API.SelectNetwork(((IGPRSNetwork)objNetwork).MCC, ((IGPRSNetwork)objNetwork).MNC, 30);
			else
				intRetVal = GPRS_API.SelectNetwork(0, 0, 30);

			if (intRetVal == 0)
			{
				// The selection index is found by reference equality, so only instances from the
				// latest getListOfNetworks can match; for null or unknown networks the previous
				// index stays.
				for(int i = 0; i < m_arrNetworks.Length; i ++)
				{
					if(m_arrNetworks[i] == objNetwork)
					{
						m_intSelNetIndex = i;
						break;
					}
				}
				m_objBugHandler.Log("GPRSModem selectNetwork", "GPRS Network selected.");

				// The new mode and operator name are read back, and on success the name is copied
				// to Network.
				intRetVal = GPRS_API.GetNetSelMode(ref m_uintNetSelMode, ref m_strNetwork);
				if(intRetVal == 0)
					m_strStatNetwork = m_strNetwork;
				else
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log(new ApplicationException("Error code: " + intRetVal + ". Description: " + strErrorMsg), true);
				}
			}
			else
			{
				strErrorMsg = "";
				GPRS_API.GetError(ref strErrorMsg);
				m_objBugHandler.Log(new ApplicationException("Error code: " + intRetVal + ". Description: " + strErrorMsg), true);
			}
		}

		/// <summary>
		/// Get band.
		/// </summary>
		/// <returns>Bad code if return value is -1 if error.</returns>
		public int getBand()
		{
			int intRetVal, intBand;
			uint uintBand = 0;
			string strError;

			// Returns the raw band code, which matches a key of getListOfBands, or -1 when the
			// query fails.
			intBand = 0;
			intRetVal = GPRS_API.GetBand(ref uintBand);
			if(intRetVal == 0)
				intBand = (int)uintBand;
			else
			{
				strError = "";
				GPRS_API.GetError(ref strError);
				m_objBugHandler.Log(new ApplicationException("Error getting band: " + strError), false);
				intBand = -1;
			}
			return intBand;
		}

		/// <summary>
		/// Get supported band list
		/// </summary>
		/// <returns>Band list, if error returned list will be null.</returns>
		public Hashtable getListOfBands()
		{
			return htBands;
		}

		/// <summary>
		/// Set band.
		/// </summary>
		/// <param name="intBand">Band code</param>
		public void setBand(int intBand)
		{
			int intRetVal;
			uint uintBand;
			string strError;

			// The cast keeps the bits, so -1 becomes 4294967295; the code is not checked against
			// the band table.
			uintBand = (uint) intBand;
			intRetVal = GPRS_API.SetBand(uintBand);
			if(intRetVal != 0)
			{
				strError = "";
				GPRS_API.GetError(ref strError);
				m_objBugHandler.Log(new ApplicationException("Error setting band: " + strError), true);
			}
			else
				m_objBugHandler.Log("GPRSModem SetBand", "Band changed successfully.");
		}

		#region ISIM Block goes here

		/// <summary>
		/// Get Service Centre No
		/// </summary>
		/// <param name="strSCNo"></param>
		/// <returns>0 - Success</returns>
		public int GetServiceCentreNumber(ref string strSCNo)
		{
			int intRetVal = 0;
			string strError = "";
			try
			{
				// Each ISIM wrapper follows one pattern. A nonzero native code is paired with the
				// native error text, thrown to the local catch and logged, and the caller receives
				// the code.
				intRetVal = GPRS_API.GetServiceCentreNumber(ref strSCNo);
				if(intRetVal == 0)
					m_objBugHandler.Log("GPRSModem GetServiceCenterNumber", "Service Centre number retrieved successfully.");
				else
				{
					GPRS_API.GetError(ref strError);
					throw new ApplicationException("GetServiceCentreNo Error code: " + intRetVal + ". Description: " + strError);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}

			return intRetVal;
		}

		/// <summary>
		/// Enter SIM PIN
		/// </summary>
		/// <param name="strPinNum1">PIN 1</param>
		/// <param name="strPinNum2">PIN 2</param>
		/// <returns>0 - Success</returns>
		public int	EnterPin(string strPinNum1, string strPinNum2)
		{
			int intRetVal = 0;
			string strError = "";
			try
			{
				intRetVal = GPRS_API.EnterPin(strPinNum1, strPinNum2);
				// A zero return is still checked against the error text. If the text holds digits,
				// they become the return code; for example, text containing 16 makes the method
				// return 16.
				if(intRetVal == 0) //SIM PIN1 successfully entered
				{
					GPRS_API.GetError(ref strError);
					if(strError == string.Empty)
						m_objBugHandler.Log("GPRSModem EnterPin", "SIM PIN entered successfully.");
					else
					{
						strError = stripControlChars(strError);
						if (strError == string.Empty)
							m_objBugHandler.Log("GPRSModem EnterPin", "SIM PIN entered successfully.");
						else
						{
							intRetVal = int.Parse(strError);
							throw new ApplicationException("Enter PIN Error code: " + intRetVal + ". Description: " + strError);
						}
					}
				}
				else
				{
					GPRS_API.GetError(ref strError);
					throw new ApplicationException("Enter PIN Error code: " + intRetVal + ". Description: " + strError);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}

			return intRetVal;
		}

		/// <summary>
		/// Check whether SIM is locked.
		/// </summary>
		/// <param name="strPinStatus"></param>
		/// <returns>0 - Success</returns>
		public int NeedSimPin(ref string strPinStatus)
		{
			int intRetVal = 0;
			string strError = "";
			try
			{
				intRetVal = GPRS_API.NeedSimPin(ref strPinStatus);
				if(intRetVal == 0)
					m_objBugHandler.Log("GPRSModem NeedSimPin", "Successful.");
				else
				{
					GPRS_API.GetError(ref strError);
					throw new ApplicationException("NeedSIMPin Error code: " + intRetVal + ". Description: " + strError);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}

			return intRetVal;
		}

		/// <summary>
		/// Change PIN
		/// </summary>
		/// <param name="strOldPin">Old PIN</param>
		/// <param name="strNewPin">New PIN</param>
		/// <returns>0 - Success</returns>
		public int ChangePin(string strOldPin, string strNewPin)
		{
			int intRetVal = 0;
			string strError = "";
			try
			{
				intRetVal = GPRS_API.ChangePin(strOldPin, strNewPin);
				if(intRetVal == 0)
					m_objBugHandler.Log("GPRSModem ChangePin", "SIM PIN changed successfully.");
				else
				{
					GPRS_API.GetError(ref strError);
					throw new ApplicationException("ChangePin Errorcode: " + intRetVal + ". Description: " + strError);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}

			return intRetVal;
		}

		/// <summary>
		/// Set SMS validity
		/// </summary>
		/// <param name="uintValue"></param>
		/// <param name="blnReport"></param>
		/// <param name="intMessageClass"></param>
		/// <returns>0 - Success</returns>
		public int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass)
		{
			int intRetVal = 0;
			string strError = "";
			try
			{
				intRetVal = GPRS_API.SetSMSValidity(uintValue, blnReport, intMessageClass);
				if(intRetVal == 0)
					m_objBugHandler.Log("GPRSModem SetSMSValidity", "Setting SIM Validity successful.");
				else
				{
					GPRS_API.GetError(ref strError);
					throw new ApplicationException("SetSMSValidity Errorcode: " + intRetVal + ". Description: " + strError);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}

			return intRetVal;
		}

		/// <summary>
		/// Set service centre number
		/// </summary>
		/// <param name="strSCNo"></param>
		/// <returns>0 - Success</returns>
		public int SetServiceCentreNumber(string strSCNo)
		{
			int intRetVal = 0;
			string strError = "";
			try
			{
				intRetVal = GPRS_API.SetServiceCentreNumber(strSCNo);
				if(intRetVal == 0)
					m_objBugHandler.Log("GPRSModem SetServiceCenterNumber", "Setting Service Centre number successful.");
				else
				{
					GPRS_API.GetError(ref strError);
					throw new ApplicationException("SetServiceCentreNumber Errorcode: " + intRetVal + ". Description: " + strError);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}

			return intRetVal;
		}

		/// <summary>
		/// Enable SIM Lock
		/// </summary>
		/// <param name="blnEnable">True - Enable SIM Lock, False - Disable SIM Lock</param>
		/// <param name="strPin">Enter PIN</param>
		/// <returns>0 - Success</returns>
		public int EnableSimLock(bool blnEnable, string strPin)
		{
			int intRetVal = 0;
			string strError = "";
			try
			{
				intRetVal = GPRS_API.EnableSimLock(blnEnable, strPin);
				if(intRetVal == 0)
				{
					// The cached lock flag follows the request only when the modem accepted it.
					m_blnSimLockEnabled = blnEnable;
					m_objBugHandler.Log("GPRSModem SetServiceCenterNumber", "Enabling/Disabling SIM PIN successful.");
				}
				else
				{
					GPRS_API.GetError(ref strError);
					throw new ApplicationException("EnableSIMLock Error code: " + intRetVal + ". Description: " + strError);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}

			return intRetVal;
		}

		/// <summary>
		/// Get SIM status
		/// </summary>
		/// <returns></returns>
		public SIMStatus GetSIMStatus()
		{
			return m_enSIMStatus;
		}

		/// <summary>
		/// Set SIM Status
		/// </summary>
		/// <param name="enNewStatus"></param>
		public void SetSIMStatus(SIMStatus enNewStatus)
		{
			// Overrides the cached status directly, and InitializeDevice and InitializeSIM act on
			// whatever value is set here.
			m_enSIMStatus = enNewStatus;
		}

		/// <summary>
		/// Refresh SIM Status
		/// </summary>
		public void RefreshSIMStatus()
		{
			try
			{
				// Uses the same code grouping as CheckSIMStatus but without prompts or
				// manufacturer-specific return codes. The status always comes from the error text,
				// an empty text means ready, and codes outside the listed groups leave the cached
				// status unchanged.
				int intRetVal = GPRS_API.GetSimStatus();
				int intSIMStatus = 0;
				
				string strError = "";
		
				GPRS_API.GetError(ref strError);
				if(strError != string.Empty)
					intSIMStatus = int.Parse(stripControlChars(strError));

				if(strError != string.Empty)
				{
					switch(intSIMStatus)
					{
						case 5:
							//SIM waiting for password, if any to be entered
						case 11:
							//SIM waiting for PIN
						case 311:
							m_enSIMStatus = SIMStatus.SIM_PIN_REQD;

							break;
			
						case 7:
							//enter PUK if sim blocked
						case 12:
							//enter Sim personalize 
						case 316:
							m_enSIMStatus = SIMStatus.SIM_PUK_REQD;
							break;

						case 10:
							m_enSIMStatus = SIMStatus.SIM_NOT_PRESENT;
							break;
					}
				}
				else
					m_enSIMStatus = SIMStatus.SIM_OK;
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
		}

		/// <summary>
		/// Get error string
		/// </summary>
		/// <returns></returns>
		public string GetError()
		{
			string strError = "";
			GPRS_API.GetError(ref strError);
			return strError;
		}
		#endregion

		#region IContact Interface

		/// <summary>
		/// Get list of contacts from SIM card.
		/// </summary>
		/// <returns>0 - Success</returns>
		public int GetListofContacts()
		{
			try
			{
				IntPtr intPtrPbook;
				InternalPBList[] arrPBook;
				int intSizePB = Marshal.SizeOf(typeof(InternalPBList));
				m_objBugHandler.Log("Contact Book", "Struct Size" + intSizePB);
				ContactType objCT = null;
				uint uintTemp1 = 0;
				uint uintTemp2 = 0;
				m_objBugHandler.Log("Contact Book","Before");
				// The native call returns a pointer to a contiguous array of phonebook records,
				// the number of entries used in uintTemp1 and the SIM's capacity in uintTemp2.
				m_intStatus = GPRS_API.GetCurrentEntriesList(out intPtrPbook, ref uintTemp1, ref uintTemp2);
				m_objBugHandler.Log("Contact Book","After" + m_intStatus.ToString());
				if(m_intStatus == 0)
				{
					m_objBugHandler.Log("Contact Book","in");
					arrPBook = new InternalPBList[uintTemp1];
					objCT = new ContactType();
					for(int vIndex=0; vIndex < uintTemp1; vIndex++)
					{
						arrPBook[vIndex] = new InternalPBList();
						Marshal.PtrToStructure(intPtrPbook, arrPBook[vIndex]);

						// An entry whose name or number cannot be read is skipped without stopping
						// the loop.
						try
						{
							string strName = Marshal.PtrToStringAnsi(arrPBook[vIndex].ptrName).ToString();
							string strNumber = Marshal.PtrToStringAnsi(arrPBook[vIndex].ptrPhoneNo).ToString();
							objCT.AddContact(new Contact("",
								"",
								strName,
								strNumber,
								ImportExportContactCategory.FROMSIM));
						}
						catch{}

						Marshal.DestroyStructure(intPtrPbook, typeof(InternalPBList));
						intPtrPbook = (IntPtr)(intPtrPbook.ToInt64() + intSizePB);
					}
					// Results go out through static ImportExport fields rather than the return
					// value. The return value is the native status, or 1 after an exception.
					ImportExport.objSIMContact = objCT;
					ImportExport.uintCurrentContactsSIMHas = uintTemp1;
					ImportExport.uintTotalContactsSIMHas = uintTemp2;
					arrPBook = null;
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log("Exception Contact Book", e.Message);
				return 1;
			}
			return m_intStatus;
		}

		/// <summary>
		/// Gets the maximum limit of contacts can be stored in SIM card.
		/// </summary>
		/// <returns>0 - Success</returns>
		public int GetMaximumContactsLimit()
		{
			uint uintCurrentEntry;
			uint uintMaxSupportEntry;
			uintCurrentEntry = uintMaxSupportEntry = 0;
			m_intStatus = GPRS_API.GetCurrentEntriesCount(ref uintCurrentEntry, ref uintMaxSupportEntry);

			// The static counters are updated only on success and keep their earlier values after
			// a failure.
			if(m_intStatus == 0)
			{
				ImportExport.uintCurrentContactsSIMHas = uintCurrentEntry;
				ImportExport.uintTotalContactsSIMHas = uintMaxSupportEntry;
			}

			return m_intStatus;
		}

		/// <summary>
		/// Saves a contact into SIM card
		/// </summary>
		/// <param name="uintContactNumber">Phone Badge Number</param>
		/// <param name="strNumber">Number</param>
		/// <param name="strName">Name</param>
		/// <returns>0 - Success</returns>
		public int SaveContact(uint uintContactNumber, string strNumber, string strName)
		{
			// The entry number is passed by reference to the native call, but any update stays in
			// this method's copy.
			m_intStatus = GPRS_API.WriteEntry(strNumber, strName, ref uintContactNumber);
			return m_intStatus;
		}

		/// <summary>
		/// Set phone book memory before fetching count, updating, saving or deleting.
		/// </summary>
		/// <returns>0 - Success.</returns>
		public int	SetPhoneBookMemory(string strStorageName)
		{
			return GPRS_API.SetPhoneBookMemory(strStorageName);
		}
		/// <summary>
		/// Delete a particular contact from SIM card
		/// </summary>
		/// <param name="uintContactNumber">Phone Badge Number</param>
		/// <returns>0 - Success</returns>
		public int DeleteContact(uint uintContactNumber)
		{
			return m_intStatus;
		}

		/// <summary>
		/// Gets the maximum limit for the name and number when a contact is saved into SIM card.
		/// </summary>
		/// <returns>0 - Success</returns>
		public int GetContactsDescLimit()
		{
			uint uintMaxNameLength, uintMaxNumberLength;
			uintMaxNameLength= uintMaxNumberLength = 0;
			// The native argument order is number length first, then name length. The limits reach
			// the static fields only on success, and the method returns 0 either way.
			m_intStatus = GPRS_API.GetEntryStats(ref uintMaxNumberLength, ref uintMaxNameLength);

			if(m_intStatus == 0)
			{
				ImportExport.uintContactMaxNameLengthSIMSupport = uintMaxNameLength;
				ImportExport.uintContactMaxPhoneLengthSIMSupport = uintMaxNumberLength;
			}

			return 0;
		}
		#endregion

		#region ISMS Interface

		/// <summary>
		/// Configure SIM for SMS messages
		/// </summary>
		/// <returns>0 - Success</returns>
		public int ConfigureSMS()
		{
			int intStatus = 0;
			// Before full initialization this returns 0 without touching the modem.
			if(m_blnDeviceFullyInitialized)
			{
				intStatus = GPRS_API.ConfigureSMS();
			}
			return intStatus;
		}

		/// <summary>
		/// Send SMS
		/// </summary>
		/// <param name="strText">Message</param>
		/// <param name="strAddress">Phone Number</param>
		/// <param name="uintRefNo">Reference</param>
		/// <returns>0 - Success</returns>
		public int SendSMS(string strText, string strAddress, ref uint uintRefNo)
		{
			m_intStatus = 0;
			// Returns -1 before full initialization; otherwise it returns the native status, and
			// any error text is only logged.
			if(m_blnDeviceFullyInitialized)
			{
				string strStatus = "";
				m_objBugHandler.Log("Before Sending SMS","");
				m_intStatus = GPRS_API.SendSMS(strText, strAddress, ref uintRefNo);
				GPRS_API.GetError(ref strStatus );
				if(strStatus.Trim() != "")
				{
					m_objBugHandler.Log("Sending SMS", "Error: " + strStatus);
				}
				
				m_objBugHandler.Log("Sending SMS", "uintRefNo" + uintRefNo.ToString() + ",Status:" + m_intStatus.ToString());
			}
			else
				m_intStatus = -1;
			return m_intStatus;
		}

		/// <summary>
		/// Get SMS count
		/// </summary>
		/// <param name="uintCount">Number of SMS present</param>
		/// <param name="uintMax">Maximum Number of SMS</param>
		/// <returns>0 - Success</returns>
		public int GetSMSCount(ref uint uintCount, ref uint uintMax)
		{
			int intStatus = 0;
			try
			{
				// Before full initialization this returns 0 and leaves both counts as the caller
				// passed them.
				if(m_blnDeviceFullyInitialized)
				{
					intStatus = GPRS_API.GetSMSCount(ref uintCount, ref uintMax);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
			return intStatus;
		}

		/// <summary>
		/// Read SMS message into memory
		/// </summary>
		/// <param name="uintIndex">Index number</param>
		/// <param name="strDateTime">Date and time of SMS</param>
		/// <param name="strMobNo">Phone number</param>
		/// <param name="strData">Actual SMS messasge</param>
		/// <returns>0 - Success</returns>
		public int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobNo, ref string strData)
		{
			int intStatus = 0;
			try
			{
				// Before full initialization this returns 0 and leaves the output strings
				// unchanged.
				if(m_blnDeviceFullyInitialized)
				{
					intStatus = GPRS_API.ReadSMS(uintIndex, ref strDateTime, ref strMobNo, ref strData);
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
			return intStatus;
		}

		/// <summary>
		/// Delete SMS
		/// </summary>
		/// <param name="uintSMS">SMS Number</param>
		/// <returns></returns>
		public int DeleteSMS(uint uintSMS)
		{
			int intRetVal = 0;
			try
			{
				// Unlike the other SMS calls, this one is not gated by full initialization.
				intRetVal = GPRS_API.DeleteSMS(uintSMS);
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
			return intRetVal;
		}
		 
		/// <summary>
		/// Read SMS.
		/// </summary>
		/// <param name="intUnreadMails">Total messages read.</param>
		/// <param name="objShortMessage">Array storing SMS messages.</param>
		/// <returns>0 - Success</returns>
		public int SaveAcknowledgements(ref int intUnreadMails, ref ShortMessage[] objShortMessage)
		{
			int intRetVal = 0;
			try
			{
				if(m_blnDeviceFullyInitialized)
				{
					uint uintSMSNo = 0;
					string strAddress = "";
					
					// Asks the modem for a pending delivery receipt. When one exists with a
					// reference number above 0 and a non-blank address, a single synthetic inbox
					// message is built for it; otherwise both outputs stay as passed.
					intRetVal = GPRS_API.GetRcptNo(ref uintSMSNo, ref  strAddress );
					
					string strResult = "Message to " + strAddress + " delivered.";

					if(intRetVal == 0)
					{
						if (uintSMSNo > 0 && strAddress.Trim() != "")
						{
							intUnreadMails = 1;                  
							objShortMessage = new ShortMessage[intUnreadMails];
							objShortMessage[0] = new ShortMessage();
							objShortMessage[0].From = strAddress;
							objShortMessage[0].To = "";
							objShortMessage[0].SMSMessage = strResult;
							objShortMessage[0].Read = 0;
							// The receipt time is the local clock at the moment of reading,
							// formatted as hours, minutes and seconds, then day, month and year.
							string strDate = DateTime.Now.ToString("HH:mm:ss dd-MM-yyyy");
							objShortMessage[0].Recvd_Sent_Date = strDate;
							objShortMessage[0].MSGID = "";
							objShortMessage[0].Acknowledge = "1"; // 1 To identify Acknowledge Mail, which should not show in SIM apart from inbox.
						}
					}
				}
			}
			catch (Exception)
			{
				m_objBugHandler.Log("SMS Receiving Receipts Error","Writing to Inbox");
			}
			return intRetVal;
		}

		/// <summary>
		/// Extract LS Messages - Splitting and formatting them .....
		/// </summary>
		/// <param name="strData"></param>
		/// <returns></returns>
		private string[] ExtractLSMessages(string strData)
		{
			string[] strMsg = null;
			System.Collections.ArrayList arrTemp = null;

			try
			{
				// Empty input returns null. Otherwise the listing is split at each +CMGL: header
				// and blank pieces are dropped; for example, two listed messages give an empty
				// leading piece plus two records, so two strings are returned. Null comes back if
				// nothing remains or splitting throws.
				if(strData != "")
				{
					m_objBugHandler.Log("Extracting LS Messages: Data Before Extraction",strData);
					strMsg =  System.Text.RegularExpressions.Regex.Split(strData,"\\+CMGL:",System.Text.RegularExpressions.RegexOptions.Multiline);
					arrTemp = new System.Collections.ArrayList();

					for(int i = 0; i < strMsg.Length ; i++)
					{
						if(strMsg[i].Trim().Length > 0)
							arrTemp.Add(strMsg[i]);
					}

					strMsg = new string[arrTemp.Count];
					for(int i = 0; i < arrTemp.Count ; i++)
					{
						strMsg[i] = (string)arrTemp[i];
					}
					m_objBugHandler.Log("Extracting LS Messages: Extraction Successfull",strMsg.Length.ToString());
					if (strMsg.Length <= 0)
						strMsg = null;
				}
			}
			catch(Exception e)
			{
				
					m_objBugHandler.Log("Extracting Messages Error:",e.Message);
					strMsg = null;
			}
			return strMsg;
		}

		/// <summary>
		/// Format the LS Data into ShortMesage Format
		/// </summary>
		/// <param name="strData"></param>
		/// <param name="intIndex"></param>
		/// <param name="strPhone"></param>
		/// <param name="strMessage"></param>
		/// <param name="intReadStatus"></param>
		/// <param name="strMsgID"></param>
		/// <param name="strAcknowledge"></param>
		/// <returns></returns>
		private bool FormatLSMessage(string strData, ref int intIndex, ref string strPhone, ref string strMessage, ref int intReadStatus, ref string strMsgID, ref string strAcknowledge)
		{
			int intDestIndex = -1, intSplitIndex = -1, intEndIndex = -1;
			string strPDU = "";
			bool blnPass = true;
			SMSInfo objSMSInfo = null;

			try
			{
				// The record index is the text before the first comma. The PDU is the text between
				// the first line break and the next one, searched from three characters after the
				// first; without a second break the PDU runs to the end.
				intDestIndex = strData.IndexOf(",");
				intSplitIndex = strData.IndexOf("\r\n");
				intEndIndex = strData.IndexOf("\r\n",intSplitIndex+3);
				// For 3,1,,20 CRLF ABCD CRLF OK, the comma is at 1, so the index is 3; the first
				// break is at 7 and the next at 13, so the PDU is the four characters from 9,
				// ABCD.
				if(intDestIndex != -1)
					intIndex = int.Parse(strData.Substring(0,intDestIndex));
				else 
					blnPass = false;
				if(intSplitIndex != -1 && intEndIndex != -1)
					strPDU = strData.Substring(intSplitIndex + 2, intEndIndex - intSplitIndex - 2);
				else
					if(intSplitIndex != -1)
					strPDU = strData.Substring(intSplitIndex + 2);
				else
					blnPass = false;
				if(strPDU != "")
				{
					// SMSInfo decodes the PDU. A null result marks the record as failed, and phone
					// and text keep their previous values.
					objSMSInfo = SMSInfo.ConvertFromPDU(strPDU);
					if(objSMSInfo != null)
					{
					strPhone = objSMSInfo.PhoneNo.ToString();
					strMessage = objSMSInfo.Message.ToString();
					}
					else
						blnPass = false;
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log("Extracting Messages Error:", e.Message);
				blnPass = false;
			}

			return blnPass;
		}

		/// <summary>
		/// Saves LS unread mails, coverting them into ShortMessage.
		/// </summary>
		/// <param name="intUnreadMails"></param>
		/// <param name="objShortMessage"></param>
		/// <returns></returns>
		public int SaveLSUnreadMails(ref int intUnreadMails, ref ShortMessage[] objShortMessage)
		{
			int intRetVal = 0;
			IntPtr intPtrSMS;
			uint uintTotalSMS = 0;
			SMSList2[] arrSMS;
			int intSizeSMS = Marshal.SizeOf(typeof(SMSList2));
			// The output array is cleared before the initialization check, so callers get null
			// when the device is not ready or nothing is unread.
			objShortMessage = null;
			uint uintSMSNo = 0;

			string strMessage = "", strMobileNo = "",strReceiveTimeStamp = "",strData = "",strStatReport="";
			string[] strMsg = null;
			int[] intIndex = null;
			try
			{
				if(m_blnDeviceFullyInitialized)
				{
					intUnreadMails = 0;
					m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "Reading from SIM...");
					// This variant asks for a 4096 buffer. Only the first native record is read,
					// and its text holds the whole listing that ExtractLSMessages splits into
					// messages.
					intRetVal = GPRS_API.GetUnreadList(out intPtrSMS, 4096, ref uintTotalSMS);
					m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "Reading from SIM done.");
					m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "Actual SIM Messages: " + uintTotalSMS.ToString() +  ", Status : " + intRetVal);
					
					if(intRetVal == 0 && uintTotalSMS > 0)
					{
						arrSMS = new SMSList2[uintTotalSMS];
						arrSMS[0] = new SMSList2();
						Marshal.PtrToStructure(intPtrSMS, arrSMS[0]);
						m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "Data coming from Port: " + arrSMS[0].strData);
						strData = Marshal.PtrToStringAnsi(arrSMS[0].strData);
						m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "Trying to Extract....");
						strMsg = ExtractLSMessages(strData);
						m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "Extract Successfully");
						Marshal.DestroyStructure(intPtrSMS, typeof(SMSList2));
						intPtrSMS = (IntPtr)(intPtrSMS.ToInt64() + intSizeSMS);
						if(strMsg != null)
						{
							if (strMsg.Length > 0)
								intUnreadMails = strMsg.Length;

							// Each extracted piece gets one ShortMessage and one SIM index. A
							// piece FormatLSMessage cannot parse still yields a message with empty
							// sender or text, and its index stays 0.
							objShortMessage = new ShortMessage[intUnreadMails];
							intIndex = new int[intUnreadMails];
							
							for(int intctr = 0; intctr < intUnreadMails; intctr++)
							{
								int intStatus=0;
								strMobileNo  = strMessage = strData = strReceiveTimeStamp = strStatReport ="";
								if(strMsg[intctr].Trim() != "")
								{
									FormatLSMessage(strMsg[intctr].Trim(),ref intIndex[intctr],ref strMobileNo,ref strMessage,ref intStatus,ref strData,ref strStatReport);
									if(objShortMessage[intctr] == null)
										objShortMessage[intctr] = new ShortMessage();
									objShortMessage[intctr].From = (strMobileNo == null) ? "": strMobileNo.Trim();
									objShortMessage[intctr].To = "";
									objShortMessage[intctr].Read = 0;
									objShortMessage[intctr].SMSMessage = (strMessage == null) ? "": strMessage.Trim();
									strReceiveTimeStamp = DateTime.Now.ToString("HH:mm:ss dd-MM-yyyy");
									objShortMessage[intctr].Recvd_Sent_Date = strReceiveTimeStamp;
									objShortMessage[intctr].MSGID = "";
									objShortMessage[intctr].Acknowledge = "";
								}	
							}

							// All collected indexes go to DeleteAllSMS after reading, so messages
							// leave the SIM once copied. A failure here is logged, and the
							// messages already built are still returned.
							if (intIndex.Length > 0)
							{
								m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "GPRSModem Start Deleting Messages....");
								try
								{
									GPRS_API.DeleteAllSMS(intIndex,intIndex.Length);//Only Unread Messages will be deleted ...
									m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "Messages Successfully Deleted....");
								}
								catch(Exception e)
								{
									m_objBugHandler.Log(e,false);
								}
							}
						}
						m_objBugHandler.Log("GPRSModem SaveLSUnreadMails", "After saving messages.");
					}
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e,false);
			}
			return intRetVal;
		}

		/// <summary>
		/// Remove columns separated by comma and \r\n
		/// </summary>
		/// <param name="strMessage">Dirty message</param>
		/// <returns>Cleaned message</returns>
		private string GetMessageData(string strMessage)
		{
			string strRetVal = "";
			string[] arrStr;
			int intDCS = -1;

			try
			{
				// Expects a comma-separated record with at least twelve fields: field 8 is read as
				// the data coding scheme and field 11 holds the text after its line break. With
				// coding 8 the text is hex-decoded as UTF-16. Any parsing failure, including too
				// few fields, returns the input unchanged.
				if(strMessage != "")
				{
					arrStr = strMessage.Split(',');
				
					int intArrLen = arrStr.Length;
					if(intArrLen > 0 &&
						System.Text.RegularExpressions.Regex.Match(arrStr[11], @"\r\n").Success)
					{
						intDCS = System.Int32.Parse(arrStr[8]);
						int intIndex = arrStr[11].IndexOf("\r\n");
						strRetVal = arrStr[11].Substring(intIndex, arrStr[11].Length - intIndex).Replace("\r\n", "");
						if (intDCS == 8)
							strRetVal = getUnicodeString(strRetVal);
					}
				}
			}
			catch(Exception)
			{
				strRetVal = strMessage;
			}
			return strRetVal;
		}

		/// <summary>
		/// Convert hexadecimal string into unicode string.
		/// </summary>
		/// <param name="strHexaSource">Valid Hexa numbers without '0x' or spaces in between</param>
		/// <returns>Unicode string</returns>
		private string getUnicodeString(string strHexaSource)
		{
			int intIndex, intStart;
			byte[] arrHexaData;
			Decoder deCoder;
			char[] arrStr;

			// Input must be non-empty, free of spaces and a multiple of four hex digits, one
			// UTF-16 code unit per four digits; anything else throws ApplicationException.
			if(strHexaSource == string.Empty)
				throw new ApplicationException("Empty string.");

			if(strHexaSource.Length % 4 != 0)
				throw new ApplicationException("Invalid hexadecimal string.");

			if(strHexaSource.IndexOf(" ") >= 0)
				throw new ApplicationException("Invalid hexadecimal string.");

			// Each pair of hex digits becomes one byte, and the bytes are then decoded as
			// big-endian UTF-16, so 00410042 becomes AB.
			arrHexaData = new byte[strHexaSource.Length / 2];
			for(intIndex = 0, intStart = 0; intIndex < strHexaSource.Length; intIndex += 2, intStart ++)
				arrHexaData[intStart] = Convert.ToByte(strHexaSource.Substring(intIndex, 2),16);

			deCoder = new UnicodeEncoding(true, false).GetDecoder();
			arrStr = new char[deCoder.GetCharCount(arrHexaData, 0, arrHexaData.Length)];
			deCoder.GetChars(arrHexaData, 0, arrHexaData.Length, arrStr, 0);

			return new string(arrStr);
		}

		/// <summary>
		/// Read SMS.
		/// </summary>
		/// <param name="intUnreadMails">Total messages read.</param>
		/// <param name="objShortMessage">Array storing SMS messages.</param>
		/// <returns>0 - Success</returns>
		public int SaveUnreadMails(ref int intUnreadMails, ref ShortMessage[] objShortMessage)
		{
			int intRetVal = 0;
			try
			{
				if(m_blnDeviceFullyInitialized)
				{
					IntPtr intPtrSMS;
					uint uintTotalSMS = 0;
					SMSList[] arrSMS;
					int intSizeSMS = Marshal.SizeOf(typeof(SMSList));
					objShortMessage = null;
					uint uintSMSNo = 0;

					intUnreadMails = 0;
					m_objBugHandler.Log("GPRSModem SaveUnreadMails", "Reading from SIM...");
					// Requests the unread list with a 1024 buffer. Each native record already
					// carries sender and text separately, so no PDU decoding is needed here.
					intRetVal = GPRS_API.GetUnreadList(out intPtrSMS, 1024, ref uintTotalSMS);
					m_objBugHandler.Log("GPRSModem SaveUnreadMails", "Reading from SIM done.");
					m_objBugHandler.Log("GPRSModem SaveUnreadMails", "Actual SIM Messages: " + uintTotalSMS.ToString() +  ", Status : " + intRetVal);
					
					if(intRetVal == 0 && uintTotalSMS > 0)
					{
						objShortMessage = new ShortMessage[uintTotalSMS];
						arrSMS = new SMSList[uintTotalSMS];
						// The native count sizes both arrays and becomes the unread total.
						intUnreadMails = int.Parse(uintTotalSMS.ToString());

						for(int intIndex = 0; intIndex < uintTotalSMS; intIndex++)
						{
							arrSMS[intIndex] = new SMSList();
							Marshal.PtrToStructure(intPtrSMS, arrSMS[intIndex]);

							uintSMSNo = arrSMS[intIndex].uintSMSNo;

							objShortMessage[intIndex] = new ShortMessage();
							objShortMessage[intIndex].From = Marshal.PtrToStringAnsi(arrSMS[intIndex].strMobileNo);
							objShortMessage[intIndex].To = "";
							m_objBugHandler.Log("GPRSModem SaveUnreadMails", "Data: " + arrSMS[intIndex].strData);
							// Carriage returns are removed from the text, and the received time is
							// the local clock at reading, not a time taken from the message.
							objShortMessage[intIndex].SMSMessage = Marshal.PtrToStringAnsi(arrSMS[intIndex].strData).Replace("\r","");
							if(Marshal.PtrToStringAnsi(arrSMS[intIndex].strData).Replace("\r","").ToString().Trim() == "")
								m_objBugHandler.Log("GPRSModem SaveUnreadMails [Blank Message]", "" + Marshal.PtrToStringAnsi(arrSMS[intIndex].strMobileNo));

							objShortMessage[intIndex].Read = 0;

							string strData = Marshal.PtrToStringAnsi(arrSMS[intIndex].strData);
							string strDate = DateTime.Now.ToString("HH:mm:ss dd-MM-yyyy");
							objShortMessage[intIndex].Recvd_Sent_Date = strDate;
							objShortMessage[intIndex].MSGID = "";
							objShortMessage[intIndex].Acknowledge = "";

							// Each native record is released after copying, and the pointer steps
							// by the managed SMSList size.
							Marshal.DestroyStructure(intPtrSMS, typeof(SMSList));
							intPtrSMS = (IntPtr)(intPtrSMS.ToInt64() + intSizeSMS);

							m_objBugHandler.Log("GPRSModem SaveUnreadMails", "SMS Data: " + objShortMessage[intIndex].From + "," + objShortMessage[intIndex].SMSMessage);
						}
					}
				}
				m_objBugHandler.Log("GPRSModem SaveUnreadMails", "After saving messages.");
			}
			catch (Exception)
			{
				m_objBugHandler.Log("SMS Receiving Error","Writing to Inbox");
			}
			return intRetVal;
		}
		#endregion

		/// <summary>
		/// Occurs when any receipt received
		/// </summary>
		public event EventHandler SMSAcknowledgement;
		/// <summary>
		/// Occurs when any new SMS arrived
		/// </summary>
		public event EventHandler SMSArrived;

		/// <summary>
		/// Attach device to GPRS network.
		/// </summary>
		public void attachToGPRS()
		{
			int intRetVal = 0;
			string strErrorMsg = "";
			// Exceptions from the native attach are logged, not rethrown.
			try
			{
				intRetVal = GPRS_API.AttachGPRS();
				if(intRetVal != 0)
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log("GPRSModem attachToGPRS", "intErrorCode: " + intRetVal + " Description: " + strErrorMsg);
				}
				else
					m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
		}


		/// <summary>
		/// Attach device to UMTS network.
		/// </summary>
		public void attachToUMTS()
		{
			int intRetVal = 0;
			string strErrorMsg = "";
			try
			{
				// Uses the same native attach as attachToGPRS; only the status recorded on success
				// differs, UMTS_AVAILABLE here.
				intRetVal = GPRS_API.AttachGPRS();
				if(intRetVal != 0)
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					m_objBugHandler.Log("GPRSModem attachToUMTS", "intErrorCode: " + intRetVal + " Description: " + strErrorMsg);
				}
				else
					m_enGPRSStatus = GSM_GPRS_Status.UMTS_Attached;
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}
		}

		/// <summary>
		/// Get Network Stats
		/// </summary>
		public void getNetworkStats()
		{
			int intRetVal = 0;
			string strErrorMsg = "";
			string strSelection = "";

			try
			{
				// Refreshes every cached network field in one native call; the properties below
				// read these fields without querying the modem.
				intRetVal = GPRS_API.GetNetworkStatus(ref m_uintServiceStatus, ref m_uintServiceType, ref m_uintRoamingType, ref m_uintNetSelMode, m_strCountry, m_strNetwork, ref m_ulngMobCountryCode, ref m_ulngMobNetworkCode, ref m_ulngAreaCode, ref m_ulngCellID);
				if(intRetVal != 0)
				{
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					throw new ApplicationException("intErrorCode: " + intRetVal + " Description: " + strErrorMsg);
				}
				// Status 0 attaches the packet service unless GPRS or UMTS is already recorded. A
				// failed attach records GSM_NOT_AVAILABLE and ends the method through the catch,
				// leaving the network name unchanged.
				if(m_uintServiceStatus == 0)
				{
					if(m_enGPRSStatus != GSM_GPRS_Status.GPRS_Attached && m_enGPRSStatus != GSM_GPRS_Status.UMTS_Attached)
					{
						intRetVal = GPRS_API.AttachGPRS();
						if(intRetVal == 0)
						{
							if(m_uintRoamingType == 0)
								m_enGPRSStatus = GSM_GPRS_Status.GPRS_Attached;
							else if(m_uintRoamingType == 1)
								m_enGPRSStatus = GSM_GPRS_Status.UMTS_Attached;

							m_objBugHandler.Log("GPRSModem getNetworkStats", "GPRS attached.");
						}
						else
						{
							m_enGPRSStatus = GSM_GPRS_Status.GSM_Not_Available;
							strErrorMsg = "";
							GPRS_API.GetError(ref strErrorMsg);
							throw new ApplicationException("intErrorCode: " + intRetVal + " Description: " + strErrorMsg);
						}
					}
				}
				else if(m_uintServiceStatus == 11)
					m_enGPRSStatus = GSM_GPRS_Status.Searching_For_GSM;
				else if(m_uintServiceStatus == 2)
					m_enGPRSStatus = GSM_GPRS_Status.GSM_Not_Available;
				
				// The operator name read here becomes m_strNetwork. A blank name is replaced by a
				// label chosen from the roaming type, and a failed read clears the name before the
				// error is logged.
				intRetVal = GPRS_API.GetNetSelMode(ref m_uintNetSelMode, ref strSelection);
				if(intRetVal != 0)
				{
					m_strNetwork = "";
					strErrorMsg = "";
					GPRS_API.GetError(ref strErrorMsg);
					throw new ApplicationException("intErrorCode: " + intRetVal + " Description: " + strErrorMsg);
				}
			
				m_objBugHandler.TraceMessage("GPRSModem getNetworkStats", "Network name retrieved: " + m_strNetwork);
				if(strSelection.Trim() == "")
				{
					if(m_uintRoamingType == 0) //GPRS
						m_strNetwork = STR_BEARER;
					else if(m_uintRoamingType == 1) //UMTS
						m_strNetwork = "UMTS";
					else
						m_strNetwork = STR_BEARER;
				}
				else
					m_strNetwork = strSelection;
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, true);
			}
		}

		/// <summary>
		/// Network name
		/// </summary>
		public string Network
		{
			get { return m_strStatNetwork; }
			set { m_strStatNetwork = value; }
		}

		/// <summary>
		/// Area Code.
		/// </summary>
		public ulong AreaCode
		{
			// These setters change only this object's cached copy; the next getNetworkStats or
			// InitializeSIM call overwrites them.
			get { return m_ulngAreaCode; }
			set { m_ulngAreaCode = value; }
		}

		/// <summary>
		/// Mobile Country Code
		/// </summary>
		public ulong MobCountryCode
		{
			get { return m_ulngMobCountryCode; }
			set { m_ulngMobCountryCode = value; }
		}

		/// <summary>
		/// Mobile Network Code
		/// </summary>
		public ulong MobNetworkCode
		{
			get { return m_ulngMobNetworkCode; }
			set { m_ulngMobNetworkCode = value; }
		}

		/// <summary>
		/// Network Selection Mode code.
		/// </summary>
		public uint NetSelMode
		{
			get { return m_uintNetSelMode; }
			set { m_uintNetSelMode = value; }
		}

		/// <summary>
		/// Cell ID
		/// </summary>
		public ulong CellID
		{
			get { return m_ulngCellID; }
			set { m_ulngCellID = value; }
		}

		/// <summary>
		/// Country
		/// </summary>
		public string Country
		{
			get { return m_strCountry; }
			set { m_strCountry = value; }
		}

		/// <summary>
		/// Service Type code
		/// </summary>
		public uint ServiceType
		{
			get { return m_uintServiceType; }
			set { m_uintServiceType = value; }
		}

		/// <summary>
		/// Roaming Type code
		/// </summary>
		public uint RoamingType
		{
			get { return m_uintRoamingType; }
			set { m_uintRoamingType = value; }
		}

		/// <summary>
		/// Service Status Code
		/// </summary>
		public uint ServiceStatus
		{
			get { return m_uintServiceStatus; }
			set { m_uintServiceStatus = value; }
		}
		#endregion
		
		/// <summary>
		/// Detects whether device is removed
		/// </summary>
		/// <param name="ptrWParam">Type of Broadcast</param>
		/// <param name="ptrLParam">Event Information</param>
		/// <returns>Returns device object, if removed otherwise it will return null</returns>
		public HardwareDevice IsDeviceRemoved(IntPtr ptrWParam, IntPtr ptrLParam)
		{
			string strDevName;
			BroadcastPort objPort;
			HardwareDevice objHD = null;

			try
			{
				if(ptrWParam.ToInt32() == 0x8004) //Device removal complete
				{
					//Type of Device
					if(((BroadcastHeader)Marshal.PtrToStructure(ptrLParam, typeof(BroadcastHeader))).DevType ==
						DetectDeviceType.Port) //PORT is set
					{
						//Retrieve Device Port
						strDevName = "";
						objPort = new BroadcastPort();
						// The same buffer is read again as the port-specific structure to get the
						// device name. That name is compared with each known device's description
						// and port, and the first match is returned; an empty name returns null.
						objPort = (BroadcastPort)Marshal.PtrToStructure(ptrLParam, typeof(BroadcastPort));
						strDevName = new String(objPort.ptrDevName);
						if(strDevName.Length > 0)
						{
							for(int intIndex = 0; intIndex < m_arrDevices.Length; intIndex ++)
							{
								if(m_arrDevices[intIndex].DeviceDesc == strDevName ||
									m_arrDevices[intIndex].Port == strDevName)
								{
									objHD = m_arrDevices[intIndex];
									break;
								}
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				m_objBugHandler.Log(e, false);
			}

			return objHD;
		}

		public HardwareDevice IsDeviceInserted(IntPtr ptrWParam, IntPtr ptrLParam)
		{
			return null;
		}

		public bool RemoveDevice(HardwareDevice objHDev)
		{
			bool blnRemoved = false;

			if(objHDev != null)
			{
				int intIndex, intPosition;
				// The new array is one entry shorter than the old one. Removing the selected
				// device deinitializes it and clears the selection, so the InitializeDevice call
				// below picks the first remaining GPRS device; removing one before it moves the
				// selection down with it.
				HardwareDevice[] arrTempDev = new HardwareDevice[m_arrDevices.Length - 1];
				intIndex = 0;
				intPosition = 0;
				for(; intIndex < m_arrDevices.Length; intIndex ++)
				{
					try
					{
						if(m_arrDevices[intIndex] != objHDev)
						{
							arrTempDev[intPosition] = m_arrDevices[intIndex];
							intPosition ++;
						}
						else if(intIndex == m_intSelDevIndex)
						{
							DeInitializeDevice();
							m_intSelDevIndex = -1;
						}
						else if(intIndex < m_intSelDevIndex)
							m_intSelDevIndex --;
					}
					catch(Exception)
					{
					}
				}
				m_arrDevices = arrTempDev;
				// Initializes against the shortened list; the call returns at once if the device
				// is still flagged initialized.
				InitializeDevice();
				blnRemoved = true;
			}

			return blnRemoved;
		}

		public bool AddDevice(HardwareDevice objHDev)
		{
			bool blnAdded = false;

			return blnAdded;
		}
	}
	#endregion
}
