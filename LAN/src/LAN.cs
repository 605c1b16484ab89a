/*
 * Wraps the single wired adapter as a device for the host connection manager. GetHardwareDevices
 * runs DetectDevices on a background thread and waits for it. Detection fills a one-element
 * m_arrDevices, caches the MAC address, selects index 0 and then disables the card, and the
 * outcome goes out through DeviceDetectSuccess or DeviceDetectError. Connect needs a LANProfile
 * set through Profile: it enables the card, applies the profile's address and name-server values,
 * and raises Connected only when both steps report success. Statistics, the network list and link
 * status are read on demand for the device at m_intSelDevIndex, so detection must run before them.
 */
using System;
using GallaRia.DotNet.Safari.Management;
using Microsoft.Win32;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Bugs;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Collections;
using System.Reflection;
using WLAN;

namespace LAN
{
	/// <summary>
	/// State is kept in instance fields shared by the detection thread and the caller:
	/// m_arrDevices, m_intSelDevIndex and m_strMacAddress are written by DetectDevices and read by
	/// most other members.
	/// </summary>
	public class Lan : Device, IConnection, INetworkSelection, ILANStats
	{
		#region Class variables and constants
		/// <summary>
		/// Bearer tag written into detected devices and into detection event arguments; the
		/// constructor sets the bearer field from STR_BEARER, which has the same text, so
		/// InitializeDevice can match the devices DetectDevices creates.
		/// </summary>
		const string	 STR_LAN_BEARER = "LAN";
		const string	STR_WLAN_BEARER = "WLAN";
        const string STR_DEVICENAME = "LANModem";
        const int SIGNALSTRENGTHFORMULAVALUE = 114;
        const int INT_MAX_SIGSTRENGTH = 100;

        /// <summary>
        /// Set only through the Profile property; Connect returns without doing anything while this
        /// is null.
        /// </summary>
        private LANProfile m_objProfile;
        private BugsHandler m_objBugHandler;
        Hashtable m_objListofDevices;
        LanBearerNetwork[] m_arrNetworks;
        ConnectionStats m_objStats;
        string[] arrstrDeviceList;
        string[] arrStoreAP;
        #endregion

        #region Public class variables
           
		/// <summary>
		/// Written by getNetworkStats from the card status and also exposed read-write through
		/// LanStatus.
		/// </summary>
		public LAN_Status			m_enLanStatus;
        /// <summary>
        /// Filled by DetectDevices from the same call that returns the hardware id;
        /// GetSelectedDevice fetches it again when it is blank.
        /// </summary>
        string						m_strMacAddress;
        /// <summary>
        /// True only while GetHardwareDevices runs; it is cleared in that method's finally block,
        /// so it resets even when detection throws.
        /// </summary>
        bool m_blnDetectingDevice;
        System.Management.ManagementObjectSearcher objCalcBytes;
        System.Management.ManagementObjectSearcher objNetworkName;
        /// <summary>
        /// Set to false at the start of each detection and to true once an adapter is found;
        /// EnableDevice and DisableDevice flip only this flag and never touch the hardware.
        /// </summary>
        bool m_blnDevEnabled = false;

        public override bool IsDeviceEnabled
        {
            get
            {
                return m_blnDevEnabled;
            }
        }
        
           
        #endregion

        #region IDevice Members

       /// <summary>
       /// A wired adapter has no SIM, so this always succeeds.
       /// </summary>
       public override bool InitializeSIM()
        {
            return true;
        }

        private string STR_BEARER = "LAN";
        HardwareDevice objHDev = null;
        bool blAPConnected = false;

        /// <summary>
        /// Points m_strPath at a Loaders folder next to the executing assembly; Connect passes that
        /// path to SetNetworkSettings.
        /// </summary>
        public Lan()
        {
            bearer = STR_BEARER;
            name = STR_DEVICENAME;
            m_objStats = new ConnectionStats();
            m_objProfile = null;
            m_objBugHandler = BugsHandler.getHandler();
            m_strPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Loaders");
            m_objBugHandler.Log("LAN Constructor", "Instance Created.");
        }

        /// <summary>
        /// Builds a new LANHardwareDevice from the selected entry, or returns null while no device
        /// is selected (index -1). The driver version comes from GetCardVersionNumber, which yields
        /// an empty string on any failure. The manufacturer that call reports through
        /// strManufacturer is discarded, and the stored manufacturer is used instead.
        /// </summary>
        public override HardwareDevice GetSelectedDevice()
		{
			LANHardwareDevice objLanDevice = null;

            //Check selected device is not the default -1
            if (m_intSelDevIndex >= 0)
            {
                String strDeviceDesc = m_arrDevices[m_intSelDevIndex].DeviceDesc;
                String strCardHWId = m_arrDevices[m_intSelDevIndex].HardwareId;
                String strManufacturer = "";

                objLanDevice = new LANHardwareDevice();
                objLanDevice.Bearer = m_arrDevices[m_intSelDevIndex].Bearer;
                // A blank cached MAC address is filled from LAN_API and kept for later calls.
                if (m_strMacAddress.Trim() == "")
                    m_strMacAddress = LAN_API.GetMacAddress();

                objLanDevice.CardMacAddress = m_strMacAddress;
                objLanDevice.DeviceDesc = m_arrDevices[m_intSelDevIndex].DeviceDesc;
                objLanDevice.Driver = m_arrDevices[m_intSelDevIndex].Driver;
                objLanDevice.DriverVersion = GetCardVersionNumber(strDeviceDesc, ref strManufacturer);
                objLanDevice.Firmware = "";
                objLanDevice.HardwareId = m_arrDevices[m_intSelDevIndex].HardwareId;
                objLanDevice.HasVirtualPorts = m_arrDevices[m_intSelDevIndex].HasVirtualPorts;
                objLanDevice.Manufacturer = m_arrDevices[m_intSelDevIndex].Manufacturer;
                objLanDevice.Port = m_arrDevices[m_intSelDevIndex].Port; 
			}

			return objLanDevice;
		}

        public override void DeInitializeDevice()
        {
        }
		public override bool IsDetectingDevice
		{
			get 
			{
				return m_blnDetectingDevice;
			}
			
		}

        /// <summary>
        /// The outputs default to false and empty strings and keep those values when no device is
        /// selected; otherwise NIC_Adapter fills them using the selected adapter's description.
        /// </summary>
        public void getDHCPData(out bool blnDHCPEnabled, out string strDHCPServer, out string strIPAddress)
		{
			blnDHCPEnabled = false;
			strDHCPServer = strIPAddress = "";
			if (m_intSelDevIndex != -1)
				NIC_Adapter.getDHCPData(m_arrDevices[m_intSelDevIndex].DeviceDesc, out blnDHCPEnabled, out strDHCPServer, out strIPAddress);
		}

		/// <summary>
		/// To identify if a LAN device supports mulitple networks.
		/// </summary>
		public bool CanSwitchNetworks
		{
			// A wired card has only one network, so switching is never offered and ActiveNetwork
			// ignores writes.
			get { return false; }
		}

		/// <summary>
		/// To get or set the active network of a LAN device.
		/// </summary>
		public string ActiveNetwork
		{
			get { return ""; }
			set {  }
		}


		
		public LAN_Status LanStatus
		{
			get {return m_enLanStatus;}
            set { m_enLanStatus = value;}
		}
		/// <summary>
		/// Runs only when nothing is selected yet and picks the first device whose Bearer equals
		/// this instance's bearer; an existing selection is kept. Failures are logged, and the
		/// method returns true in every case, even when nothing matches and the index stays -1.
		/// </summary>
		public override bool InitializeDevice()
		{

            try
            {
                if (m_intSelDevIndex == -1)
                {
                    for (int intIndex = 0; intIndex < m_arrDevices.Length; intIndex++)
                    {
                        // objHDev is a field, so after the loop it holds the last device examined.
                        objHDev = m_arrDevices[intIndex];
                        if (objHDev.Bearer == bearer)
                        {
                            m_intSelDevIndex = intIndex;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objBugHandler.Log(ex, false);
            }
			return true;
		}

        /// <summary>
        /// Return the information of whether the device is present or is it plugged out
        /// </summary>
        public override bool isPresent
        {
            get
            {
                // Always reports the adapter as present; removal is not tracked.
                return true;
            }
        }

        public override SafariProfile Profile
        {
            get
            {
                return m_objProfile;
            }
            set
            {
                // The cast throws InvalidCastException when a profile of another type is assigned;
                // ProfileType tells callers which type to create.
                m_objProfile = (LANProfile)value;
            }
        }

        public override Type ProfileType
        {
            get { return typeof(LANProfile); }
        }

        /// <summary>
        /// Returns the same ConnectionStats instance on every call, overwritten with the byte
        /// counts IfTable reports for the selected adapter's description. On any exception both
        /// counts are reset to 0, and the finally block still stores them, so callers always
        /// receive a populated object.
        /// </summary>
        public ConnectionStats ConnectionStatistics
        {
            get
            {
                long lngBytesRec, lngBytesSent;
                lngBytesRec = lngBytesSent = 0;
                try
                {
                    uint uiBytesSent, uiBytesRec;
                    string strDeviceName = "";
                    int intIndex = 0;
                    string strError = "";
                    if (m_arrDevices.Length > 0)
                        strDeviceName = m_arrDevices[m_intSelDevIndex].DeviceDesc;
                    m_objBugHandler.Log("LAN ConnectionStatistics", "Calling getIfTable for " + strDeviceName);

                     
                    uiBytesSent = uiBytesRec = 0;
                    IfTable.getIfTable(strDeviceName, out uiBytesSent, out uiBytesRec);

                    // The unsigned 32-bit counters are widened to long, so they never turn
                    // negative here: for example, a uint of 4294967295 becomes the long
                    // 4294967295, not -1.
                    lngBytesSent = uiBytesSent;
                    lngBytesRec = uiBytesRec;
                    m_objBugHandler.Log("LAN ConnectionStatistics", "s=" + lngBytesSent + " r=" + lngBytesRec);
                }
                catch (Exception ex)
                {
                    lngBytesRec = lngBytesSent = 0;
                    m_objBugHandler.Log(ex, false);
                }
                finally
                {
                    m_objStats.BytesReceived = lngBytesRec;
                    m_objStats.BytesSent = lngBytesSent;
                }
                return m_objStats;
            }
        }

        #endregion

        /// <summary>
        /// Raised by Disconnect only when disabling the card succeeds, and by PerformDisconnect
        /// without any condition.
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Raised through OnConnect, either by Connect after the settings are applied or by
        /// PerformConnect directly.
        /// </summary>
        public event EventHandler Connected;

        public event ConnectionStateChangeHandler StateChanged;

        public override event DeviceInitEventHandler DeviceInitializing;

        /// <summary>
        /// Raised by OnDeviceError with a numeric code and a message.
        /// </summary>
        public override event DeviceErrorEventHandler Error;

        /// <summary>
        /// Detection outcome events, both given the LAN bearer; the error event always carries a
        /// null device list.
        /// </summary>
        public override event DeviceDetectEventHandler DeviceDetectError;
        public override event DeviceDetectEventHandler DeviceDetectSuccess;
      

        public override void SetSessionProfileDetails(SafariProfile objProfile)
        {
        }

        public void SwitchToNetwork(NetworkType enType)
        {
        }


        public override bool ReOpenDevice()
        {
            return true;
        }
       
        /// <summary>
        /// Runs DetectDevices on a background thread and blocks until it finishes, so the call is
        /// synchronous for its caller. m_arrDevices and the selection are cleared first, so after
        /// a detection that finds no adapter the success event carries null and no device is
        /// selected. Abort, interrupt and other exceptions
        /// raised while starting or waiting for the thread are logged and reported through
        /// DeviceDetectError with a null list.
        /// </summary>
        public override void GetHardwareDevices()
        {
            try
            {
         
                Thread objThread;
                DeviceDetectEventArgs objArgs;

                try
                {
                    // Set before the thread starts, so IsDetectingDevice reports true for the
                    // whole wait.
                    m_blnDetectingDevice = true;
                    m_objBugHandler.Log("LAN GetHardwareDevices", "Initiating device detection...");
                    objThread = new Thread(new ThreadStart(DetectDevices));
                    objThread.IsBackground = true;
                    m_objBugHandler.Log("LAN GetHardwareDevices", "Detecting for devices...");
                    m_arrDevices = null;
                    m_intSelDevIndex = -1;
                    objThread.Start();

                    // Join returns only after DetectDevices has written m_arrDevices, so the event
                    // below sees its result.
                    objThread.Join();

					objArgs = new DeviceDetectEventArgs(m_arrDevices, STR_LAN_BEARER);
					if (DeviceDetectSuccess != null)
                        DeviceDetectSuccess(objArgs);


                }
                catch (ThreadAbortException threadEx)
                {
                    m_objBugHandler.Log(threadEx, false);
					objArgs = new DeviceDetectEventArgs(null, STR_LAN_BEARER);
					if (DeviceDetectError != null)
                        DeviceDetectError(objArgs);
                    
                }
                catch (ThreadInterruptedException threadIntEx)
                {
                    m_objBugHandler.Log(threadIntEx, false);
					objArgs = new DeviceDetectEventArgs(null, STR_LAN_BEARER);
					if (DeviceDetectError != null)
                        DeviceDetectError(objArgs);
                    
                }
                catch (Exception ex)
                {
                    m_objBugHandler.Log(ex, false);
					objArgs = new DeviceDetectEventArgs(null, STR_LAN_BEARER);
					if (DeviceDetectError != null)
                        DeviceDetectError(objArgs);
                    
                }
            }

            finally
            {
                m_blnDetectingDevice = false;
                m_objBugHandler.Log("LAN GetHardwareDevices", "Detection thread terminated.");
            }
			
		}
       



        /// <summary>
        /// Disables the first detected card whenever a device list exists.
        /// </summary>
        private void StopLANCards()
        {
            if (m_arrDevices != null)
                LAN_API.DisableLANCard(m_arrDevices[0].HardwareId);
        }

        /// <summary>
        /// Asks LAN_API for one wired card; a non-empty hardware id counts as found. A find creates
        /// a one-element device list, caches the MAC address and selects index 0. When nothing is
        /// found, m_arrDevices and the selection keep the null and -1 that GetHardwareDevices left. In both cases
        /// DisableCard is called afterwards, so Connect or StartCards has to enable the card again.
        /// </summary>
        private void DetectDevices()
        {
            int intIndex = 0;
            // At most one card is recorded; intCardCount sizes the array and is set to 0 when
            // nothing is found.
            int intCardCount = 1;

            string strDeviceDesc = "";
            string strGUID = "";
            string strManufacturer = "";
            string strLanMacAddress = "";

            // Reset before enumeration so that a detection which finds nothing leaves
            // IsDeviceEnabled false.
            m_blnDevEnabled = false;            

            m_objBugHandler.Log("LAN detectDevices", "Enumerating devices...");

            LAN_API.GetLanCard_HardwareID(ref strGUID, ref strDeviceDesc, ref strManufacturer, ref strLanMacAddress);
            if (strGUID != "")
            {
                m_arrDevices = new HardwareDevice[intCardCount];
                m_arrDevices[intIndex] = new HardwareDevice();
                m_arrDevices[intIndex].Bearer = STR_LAN_BEARER;
                m_arrDevices[intIndex].DeviceDesc = strDeviceDesc;
                m_arrDevices[intIndex].Driver = "";
                m_arrDevices[intIndex].HardwareId = strGUID;
                m_arrDevices[intIndex].HasVirtualPorts = 0;
                m_arrDevices[intIndex].Manufacturer = strManufacturer;
                m_arrDevices[intIndex].Port = "";
                
                
                m_strMacAddress = strLanMacAddress;
                m_intSelDevIndex = 0;
                
                m_blnDevEnabled = true;
            }
            else
                intCardCount = 0;


            m_objBugHandler.Log("LAN detectDevices", "Start Disconnecting...");
            DisableCard();
           
        }

        /// <summary>
        /// Returns the version LAN_API reports for the description, or an empty string when the
        /// call returns nonzero or throws; strManufacturer is passed through by reference.
        /// </summary>
        private string GetCardVersionNumber(string strHardwareDescription, ref string strManufacturer)
        {
            string strVersion = "";
            try
            {
                int intRetVal = LAN_API.WLANGetVersionNumber(strHardwareDescription, ref strVersion, ref strManufacturer);
                if (intRetVal != 0)
                    strVersion = "";
            }
            catch (Exception)
            {
                return "";
            }

            return strVersion;
        }

        /// <summary>
        /// Disables the first detected card and raises Disconnected only when the disable call
        /// returns true and there are subscribers. With no device list, nothing happens apart from
        /// logging. Exceptions are logged by message only and not rethrown, and the success line is
        /// logged even when the disable call returned false.
        /// </summary>
        public void Disconnect()
        {

            try
            {
                m_objBugHandler.Log("in LAN Disconnect", "Before checking array.");
                if (m_arrDevices != null && m_arrDevices.Length > 0)
                {
                    m_objBugHandler.Log("in LAN Disconnect", "array>0.");
                    if (LAN_API.DisableLANCard(m_arrDevices[0].HardwareId) && Disconnected != null)

                        Disconnected(this, new EventArgs());                        
                }

                m_objBugHandler.Log("LAN Disconnect", "Disconnected successfully."); 
            }
            catch (Exception ex)
            {
                m_objBugHandler.Log("LAN Disconnect Error", ex.Message.ToString());
            }
          
        }

        /// <summary>
        /// Performs the same disable step as Disconnect but raises no event; detection calls it at
        /// the end.
        /// </summary>
        private void DisableCard()
        {
            try
            {
                if (m_arrDevices != null && m_arrDevices.Length > 0)
                    LAN_API.DisableLANCard(m_arrDevices[0].HardwareId);

                m_objBugHandler.Log("LAN Disable Card", "Disabled Suuccessfully.");
            }
            catch (Exception ex)
            {
                m_objBugHandler.Log("LAN Disabled Error", ex.Message.ToString());
            }        
        }

        /// <summary>
        /// Enables the first detected card; any exception is swallowed without logging.
        /// </summary>
        public override void StartCards()
        {
            try
            {
                if (m_arrDevices != null && m_arrDevices.Length > 0)
                    LAN_API.EnableLANCard(m_arrDevices[0].HardwareId);
            }
            catch
            {
            }
            
        }
		
		/// <summary>
		/// Raises Connected without enabling the card or applying any profile.
		/// </summary>
		public void PerformConnect()
		{
			OnConnect(this, new EventArgs());
		}
		
		/// <summary>
		/// Raises Disconnected without touching the hardware; exceptions thrown by handlers are
		/// logged and swallowed.
		/// </summary>
		public void PerformDisconnect()
		{
			try
            {
				m_objBugHandler.Log("LAN Disconnect" , "Trying to disconnect...");
				if (Disconnected != null)
					Disconnected(this, new EventArgs());
				m_objBugHandler.Log("LAN Disconnect", "Disconnected successfully.");
			}
			catch(Exception ex)
			{
				m_objBugHandler.Log("LAN Disconnect Error", ex.Message.ToString());
			}
		}
		
		
		public void AbortConnect()
		{
			
		}

        /// <summary>
        /// Needs both a profile and a detected device. It reads every address and name-server value
        /// from the profile, enables the first card, then applies the values through
        /// SetNetworkSettings using the Loaders path. Connected is raised only when both calls
        /// return true; if either returns false, no event is raised. Error code 21 is raised only
        /// when no device was detected. Without a profile the method returns without raising any
        /// event.
        /// </summary>
        public void Connect()
        {            

            if (m_objProfile != null)
            {
                m_objBugHandler.Log("LAN Connect()", "Connecting to " + m_objProfile.IPAddressInformation.IPAddress.ToString());

                string strIPAddress = m_objProfile.IPAddressInformation.IPAddress.ToString();
                string strSubnetMask = m_objProfile.IPAddressInformation.SubnetMask.ToString();
                bool blDHCPEnabled = m_objProfile.IPAddressInformation.DHCPEnabled;
                string strGateway = m_objProfile.IPAddressInformation.DefaultGateway.ToString();
                bool blAutoDNS = m_objProfile.DNSInformation.AutoDNS;
                string strPrimaryDNS = m_objProfile.DNSInformation.PrimaryDNS;
                string strSecondaryDNS = m_objProfile.DNSInformation.SecondaryDNS;

                if (m_arrDevices != null && m_arrDevices.Length > 0)
                {
                    if (LAN_API.EnableLANCard(m_arrDevices[0].HardwareId))
                    {
                        if (LAN_API.SetNetworkSettings(m_strPath, m_arrDevices[0].HardwareId, m_arrDevices[0].DeviceDesc.ToString(), strIPAddress, strSubnetMask, strGateway, blDHCPEnabled, blAutoDNS, strPrimaryDNS, strSecondaryDNS))
                            OnConnect(this, new EventArgs());
                    }
                }
                else
                    OnDeviceError(21, "Failed to connect.");
            }                
        }

        /// <summary>
        /// Logs the code and message, then forwards both to Error subscribers.
        /// </summary>
        protected void OnDeviceError(int intErrorCode, string strMessage)
        {
            m_objBugHandler.Log("LAN OnError", "Error code: " + intErrorCode + ", Error message: " + strMessage);
            if (Error != null)
                Error(intErrorCode, strMessage);
        }

        /// <summary>
        /// Logs and raises Connected with the given arguments; with no subscribers only the first
        /// log line is written.
        /// </summary>
        protected void OnConnect(object sender, EventArgs e)
        {

            m_objBugHandler.Log("LAN OnConnect" , "LAN connection established.");
            if (Connected != null)
            {
                m_objBugHandler.Log("Lan onConnect", "Initialize Network");

                m_objBugHandler.Log("LAN OnConnect", "Before Event Fired.");
                Connected(this, e);
                m_objBugHandler.Log("LAN OnConnect", "After Event Fired.");
            }
            
        }

				
        #region IDevice Members

        //IF EnableNetworkDevice becomes false the applications and kernel all disconnects
        //This is not necessary here.
        public override void EnableDevice()
        {
            // Changes only the flag read by IsDeviceEnabled; the card's hardware state is handled
            // by StartCards, Connect and Disconnect.
            m_blnDevEnabled = true;
        }

        public override void DisableDevice()
        {
            m_blnDevEnabled = false;
        }

        public override void ResetDevice()
        {
        }

        /// <summary>
        /// Returns the entry at m_intSelNetIndex from the list built by getListOfNetworks, or null
        /// while that index is negative; call getListOfNetworks first, because it sets the index to
        /// 0 when it finds the adapter's network.
        /// </summary>
        public BearerNetwork getSelectedNetwork()
        {
            BearerNetwork objCurrentNetwork = null;

            if (m_intSelNetIndex > -1)
            {
                m_objBugHandler.Log("LAN selectedNetwork", m_intSelDevIndex.ToString());
                objCurrentNetwork = m_arrNetworks[m_intSelNetIndex];

            }
            return objCurrentNetwork;
        }
        /// <summary>
        /// Queries WMI Win32_NetworkAdapterConfiguration and takes the first instance whose Caption
        /// contains the selected adapter's description and whose IP is enabled. From that instance
        /// it builds a one-element network list holding the first IP address, the first subnet
        /// mask, the first default gateway and the DHCP server text. When no such instance exists,
        /// or any exception occurs, m_arrNetworks is set to null and returned, and no network is
        /// selected.
        /// </summary>
        public BearerNetwork[] getListOfNetworks()
        {

            string strDeviceName = "";            
            LanTCPIPInfo objTCPIPInfo = null;

            try
            {
                ManagementClass objPropClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection objPropCollection = objPropClass.GetInstances();

                m_objBugHandler.Log("LAN getnetworks", "Start Searching for Networks...");
                
                foreach (ManagementObject obj in objPropCollection)
                {
                    if (obj["Caption"] != null)
                    {
                        m_objBugHandler.Log("LAN getnetworks", obj["Caption"].ToString());
                        // Uses a substring match after trimming both sides; for example, a Caption
                        // of "[00000007] Example Adapter" matches the description "Example
                        // Adapter".
                        if (obj["Caption"].ToString().Trim().IndexOf(m_arrDevices[m_intSelDevIndex].DeviceDesc.Trim()) >= 0)
                        {
                            m_objBugHandler.Log("LAN getnetworks", "Lan Card Found.");
                            
                            if ((bool)obj["ipEnabled"] == true)
                            {
                                // The list and the selection index are created only once an
                                // IP-enabled match is found; otherwise objTCPIPInfo stays null and
                                // the null branch below applies.
                                m_arrNetworks = new LanBearerNetwork[1];
                                m_arrNetworks[0] = new LanBearerNetwork();
                                m_intSelNetIndex = 0;

                                m_objBugHandler.Log("LAN getnetworks", "IP Enabled true.");

                                objTCPIPInfo = new LanTCPIPInfo();
                                m_objBugHandler.Log("LAN getnetworks", "After Constructor");

                                if (obj["IPAddress"] != null)
                                {
                                    String[] arrAddress = (string[])obj["IPAddress"];

                                    // These WMI properties are arrays, and each loop breaks after
                                    // its first element, so only the first listed address, mask or
                                    // gateway is kept.
                                    foreach (string arrValue in arrAddress)
                                    {
                                        m_objBugHandler.Log("LAN getnetworks", "IP Address found:" + arrValue);
                                        objTCPIPInfo.IPAddress = arrValue;
                                        break;
                                    }
                                }

                                if (obj["IPSubnet"] != null)
                                {
                                    String[] arrAddress = (string[])obj["IPSubnet"];

                                    foreach (string arrValue in arrAddress)
                                    {
                                        m_objBugHandler.Log("LAN getnetworks", "Subnet Mask found:" + arrValue);
                                        objTCPIPInfo.SubnetMask = arrValue;
                                        break;
                                    }
                                }

                                if (obj["DefaultIPGateway"] != null)
                                {
                                    String[] arrAddress = (string[])obj["DefaultIPGateway"];

                                    foreach (string arrValue in arrAddress)
                                    {
                                        m_objBugHandler.Log("LAN getnetworks", "Gateway Found:" + arrValue);
                                        objTCPIPInfo.DefaultGateway = arrValue;
                                        break;
                                    }
                                }

								// DHCPServer is a single string, so a null value becomes an empty
								// string instead of throwing on ToString.
								objTCPIPInfo.DHCPServerAddress = (obj["DHCPServer"] == null) ? "" : obj["DHCPServer"].ToString();

                                m_objBugHandler.Log("LAN getnetworks", "Gateway Found:" + objTCPIPInfo.DHCPServerAddress.ToString());
                                // Stops at the first matching adapter configuration.
                                break;                        
                            }
                        }
                    }
                }

                if (objTCPIPInfo != null)
                {
                    m_arrNetworks[0].ShortName = m_arrDevices[m_intSelDevIndex].DeviceDesc;
                    m_arrNetworks[0].LongName = strDeviceName;
                    m_arrNetworks[0].objTCPIPInfo = objTCPIPInfo;
                }
                else
                {
                    m_arrNetworks = null;
                    m_intSelNetIndex = -1;
                }
            }
            catch(Exception ex)
            {
                m_objBugHandler.Log("LAN getnetworks", ex.Message);
                m_arrNetworks = null;
                m_intSelNetIndex = -1;
            }
            return m_arrNetworks;
        }

        public void selectNetwork(BearerNetwork objNetwork)
        {

        }

        #endregion

        #region INetworkSelection Members

        /// <summary>
        /// Selection is fixed to automatic, and writes are ignored.
        /// </summary>
        public NetworkSelMode NetworkSelectionMode
        {
            get { return NetworkSelMode.Automatic; }
            set { ; }
        }

        #endregion
        /// <summary>
        /// Strips a suffix from the selected description to build the name passed to
        /// WLANGetCardStatus: everything from the first "#" onward, or else from "- Packet
        /// Scheduler Miniport" onward. For example, "Adapter #2" gives IndexOf 8 and becomes
        /// "Adapter ", keeping the trailing space. No marker, or a marker at position 0, leaves the
        /// description unchanged.
        /// </summary>
        private string GetDeviceName()
        {
            int intDeviceIndex; int intLength;
            string strDeviceName = "";
            
            m_objBugHandler.Log("Lan GetDeviceName()", "Device Description:" + m_arrDevices[m_intSelDevIndex].DeviceDesc);
            intDeviceIndex = m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("#");

            if (intDeviceIndex < 0)
            {
                intDeviceIndex = m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("- Packet Scheduler Miniport");
                if (intDeviceIndex < 0)
                    intDeviceIndex = 0;
            }

            intLength = m_arrDevices[m_intSelDevIndex].DeviceDesc.Length;
            if (intDeviceIndex > 0)
                strDeviceName = m_arrDevices[m_intSelDevIndex].DeviceDesc.Remove(intDeviceIndex, intLength - intDeviceIndex);
            else
                strDeviceName = m_arrDevices[m_intSelDevIndex].DeviceDesc;

            m_objBugHandler.Log("Lan GetDeviceName()", "DeviceName:" + strDeviceName);
            return strDeviceName;
        }

        /// <summary>
        /// Reads the card status for the name GetDeviceName produces and maps it onto
        /// m_enLanStatus. An NDIS status of 0 with card status 0 gives CONNECTED, and with card
        /// status 1 gives DISCONNECTED; any other card status keeps the previous value. A nonzero
        /// NDIS status gives NOT_SET.
        /// </summary>
        public void getNetworkStats()
        {
            int intCardStatus = 0;
            long LngNdisStatus = 0;
            string strIP = "";
            string strMacAddress = "";
            int intRetVal = 0;
            bool bRetVal=false;

            m_objBugHandler.Log("Lan getNetworkStats()", "Fetching Network Status");
            intRetVal = LAN_API.WLANGetCardStatus(GetDeviceName(), ref LngNdisStatus, ref intCardStatus);
            m_objBugHandler.Log("Lan getNetworkStats()", "Card Status : " + intCardStatus + ":" + LngNdisStatus);
            
            if (LngNdisStatus == 0)
	        {
                switch (intCardStatus)
                {
                    case 0:
                        m_enLanStatus = LAN_Status.LAN_Plugged;
                        break;
                    case 1:
                        m_enLanStatus = LAN_Status.LAN_Disconnected;
                        break;
                }
	        }
            else
               m_enLanStatus = LAN_Status.Unknown;
            m_objBugHandler.Log("Lan getNetworkStats()", "Lan State : " + m_enLanStatus);
        }

        #region ILANStats Members
        #endregion
    }
}
