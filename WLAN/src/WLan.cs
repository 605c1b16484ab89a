/*
 * Implements the wireless device used by the connection manager, on top of the Device base class
 * and the native wrappers WLAN_API, NOKIA and INTEL_CALEXICO. GetHardwareDevices runs
 * DetectDevices on a worker thread and waits for it. DetectDevices first parks every card that
 * reports card status 1 by blanking its SSID in StopWLanCards, saving each old SSID in arrStoreAP
 * so StartCards can restore it. It then enumerates adapters into m_arrDevices and sets
 * m_intSelDevIndex. Connect, ConnectionStatistics, getListOfNetworks and the disconnect methods
 * all work on that selected entry and share the flags blAPConnected and m_enWLanStatus and the
 * static SSID. When m_blnIsIntelCalexico is set, most native calls are skipped and the status is
 * reported as connected.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;
using System.IO;

namespace WLAN
{
    /// <summary>
    /// Summary description for WLan.
    /// </summary>
    public class WLan : Device, IConnection, INetworkSelection, IWLan_Stats, ISwitchNetwork, IAutoScanForNetworks
    {
        /// <summary>
        /// Static, so every instance shares it. It is set to the joined SSID only after Connect
        /// confirms association, and every disconnect path that raises Disconnected clears it to
        /// empty.
        /// </summary>
        public static string SSID="";
        /// <summary>
        /// Static result of the last scan. getListOfNetworks sets it true after a scan that yields
        /// a list, and false when WLANGetAPList succeeds but reports a network count of -1.
        /// </summary>
        public static bool IsIntel21003BRadioOn = false;
        ///////////////////////////////////
        // CLASS MEMBERS
        ///////////////////////////////////
        private const string STR_LAN_BEARER = "LAN";
        /// <summary>
        /// Bearer tag written into HardwareDevice.Bearer for adapters accepted as wireless.
        /// InitializeDevice and DetectDevices both compare against this value, so changing it
        /// changes which entries count as selected.
        /// </summary>
        private const string STR_WLAN_BEARER = "WLAN";
        private const string STR_DEVICENAME = "WLANModem";
        /// <summary>
        /// Offset added to the raw signal reading before it is scaled in ConnectionStatistics. For
        /// example, a reading of -80 gives (-80 + 114) * 1.42 = 48.28, which becomes the percentage
        /// 48.
        /// </summary>
        private const int SIGNALSTRENGTHFORMULAVALUE = 114;
        /// <summary>
        /// Divisor that turns a percentage into the five-step SignalStrength value. For example, 48
        /// gives 5 * 48 / 100 = 2.4, which truncates to 2.
        /// </summary>
        private const int INT_MAX_SIGSTRENGTH = 100;

        /// <summary>
        /// Holds the profile last assigned through Profile. Connect does nothing at all while this
        /// is null.
        /// </summary>
        private WLANProfile m_objProfile;
        private GallaRia.DotNet.Safari.Bugs.BugsHandler m_objBugHandler;
        private System.Collections.Hashtable m_objListofDevices;
        private WLAN_STATUS objStatus;
        /// <summary>
        /// Result of the last successful scan from getListOfNetworks. A failed scan leaves it
        /// unchanged, and it stays null until the first successful scan.
        /// </summary>
        private WLanBearerNetwork[] m_arrNetworks; 
        private ConnectionStats m_objStats;
        /// <summary>
        /// Filled by StopWLanCards with one slot per enumerated adapter. A slot holds the hardware
        /// ID of a card that answered with card status 1, or an empty string otherwise. StartCards
        /// needs it non-null before it restores anything.
        /// </summary>
        private string[] arrstrDeviceList;
        /// <summary>
        /// Kept in the same order as arrstrDeviceList. A parked card whose SSID was read is stored
        /// as 'hardwareID|||SSID', a parked card without one as the bare ID, and a skipped card as
        /// an empty string. StartCards splits entries at the first '|||'.
        /// </summary>
        private string[] arrStoreAP;
        /// <summary>
        /// True only while GetHardwareDevices waits on the detection thread. The finally block
        /// there resets it on every exit.
        /// </summary>
        private bool m_blnDetectingDevice;
        System.Management.ManagementObjectSearcher objCalcBytes;
        /// <summary>
        /// DetectDevices clears it at the start and sets it again once an adapter is chosen, or
        /// always on the INTEL_CALEXICO path. EnableDevice and DisableDevice also set it directly.
        /// </summary>
        private bool m_blnDevEnabled;
        private bool m_blnIsAutoScanning;
        /// <summary>
        /// Gates ScanForNetworks. DetectDevices sets it true when enumeration ends, whether or not
        /// a card was found, and the CanAutoScan setter can overwrite it.
        /// </summary>
        private bool m_blnCanAutoScan;
        /// <summary>
        /// List from the most recent ScanForNetworks call, returned as-is by GetNetworksFromCache.
        /// It is null before any scan and after a scan that threw.
        /// </summary>
        private BearerNetwork[] m_arrNetworksCache;
        /// <summary>
        /// Chooses the INTEL_CALEXICO branch in almost every method. The constructor sets it false,
        /// and checkForIntelCalexico sets it true when an adapter description contains its
        /// hard-coded string.
        /// </summary>
        private bool m_blnIsIntelCalexico;
        
        public bool IsIntelCalexico { get { return m_blnIsIntelCalexico; } }

        /// <summary>
        /// Gets the flag indicating if device can switch networks.
        /// </summary>
        public bool CanSwitchNetworks { get { return false; } }
        
        /// <summary>
        /// Written as the SSID to break an association, with its own length passed to WLANSetSSId.
        /// StopWLanCards, Disconnect, PerformDisconnect and Connect all use it this way.
        /// </summary>
        private string BLANKSSID = "00";
        /// <summary>
        /// StopWLanCards sets this to the hardware ID of each adapter that did not answer with card
        /// status 1. The last such adapter in enumeration order therefore wins.
        /// </summary>
        private string m_strLanID = "";
        private string STR_BEARER = "WLAN";
        /// <summary>
        /// Scratch reference used while InitializeDevice walks m_arrDevices.
        /// </summary>
        private HardwareDevice objHDev = null;
        /// <summary>
        /// Records that a Connected event was raised without a matching disconnect. Disconnect and
        /// DisableDevice raise Disconnected only while it is true, so the event fires once per
        /// association.
        /// </summary>
        private bool blAPConnected = false;
        /// <summary>
        /// Cached connection status. GetLatestStatus and CheckConnectivity overwrite it from the
        /// card, the connect and disconnect paths set it, and WLanStatus exposes it.
        /// </summary>
        private WLAN_Status m_enWLanStatus = WLAN_Status.WLAN_Disconnected;

        public WLan()
        {
            // Only names, stats, logging and the loader path are set up here. No card is touched
            // until GetHardwareDevices runs detection.
            bearer = STR_BEARER;
            name = STR_DEVICENAME;
            m_objStats = new ConnectionStats();
            m_objProfile = null;
            m_objBugHandler = BugsHandler.getHandler();
            m_blnCanAutoScan = m_blnIsAutoScanning = false;
            m_arrNetworksCache = null;
            // Resolves a Loaders folder next to this assembly's file. For example, an assembly at
            // C:\App\WLAN.dll gives C:\App\Loaders.
            m_strPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Loaders");
            m_objBugHandler.Log("WLAN Constructor", "Instance Created.");
            m_blnIsIntelCalexico = false;
        }

        //////////////////////////////
        // HARDWARE DEVICE FUNCTIONS
        //////////////////////////////
        /// <summary>
        /// This will initalize and prepare the WLAN device for usage.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeDevice()
        {
            // Selects the first entry in m_arrDevices whose Bearer equals this device's bearer. If
            // none matches, m_intSelDevIndex keeps its earlier value. A null m_arrDevices throws
            // inside the try and is only logged, and the method returns true in every case.
            try
            {
                // Determine the index of the selected device.
                
                for (int intCtr = 0; intCtr < m_arrDevices.Length; intCtr++)
                {
                    objHDev = m_arrDevices[intCtr];
                    if (objHDev.Bearer == bearer)
                    {                        
                        m_intSelDevIndex = intCtr;
                        break;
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
        /// Returns true. There is no way to detect the removal of a WLAN card.
        /// </summary>
        public override bool isPresent
        {
            get { return true; }
        }

        public override SafariProfile Profile 
        { 
            get 
            { 
                return m_objProfile; 
            }
            set 
            {
                // The cast throws InvalidCastException for any profile that is not a WLANProfile.
                // ProfileType tells callers which type to supply.
                m_objProfile = (WLANProfile) value;
            }
        }

        public override Type ProfileType
        {
            get
            {
                return typeof(WLANProfile);
            }
        }

        public override bool IsDetectingDevice
        {
            get { return m_blnDetectingDevice; }
        }

        #region CONNECTIONSTATS IMPLEMENTATION

        private bool m_blnConnected = false;
        
        public ConnectionStats ConnectionStatistics
        {
            get
            {

                // Each read returns the same m_objStats instance, refilled in place. A caller
                // holding an earlier result sees it change.
                long bytesreceived;
                long bytessent;
                long signalstrength = 0;                
                string strDeviceName = "";
                string strCurrentStatus  = "";
                string strHardwareDescription = "";
                string strDeviceDescription = "";
                
                try
                {
                    bytessent = bytesreceived = 0;
                    uint u_bytessent = 0;
                    uint u_bytesreceived = 0;
                    int intSigStrength = 0;
                    // Byte counts are zeroed first, so a disconnected card or a failed signal read
                    // reports no traffic. SignalStrength and FullSignalStrength keep their
                    // previous values in those cases.
                    m_objStats.BytesReceived = 0;
                    m_objStats.BytesSent = 0;
                    // GetLatestStatus also refreshes m_enWLanStatus. On the INTEL_CALEXICO path it
                    // always reports Connected, so that path always queries the signal.
                    if (GetLatestStatus() == WLAN_Status.WLAN_Connected)
                    {
                        // A non-zero return skips all signal and traffic updates, leaving the byte
                        // counts at zero.
                        if (WLAN_API.WLANGetSignalStrength(ref intSigStrength) == 0)
                        {
                            // Readings above -40 are treated as 98 percent. For example, -30 gives
                            // 5 * 98 / 100 = 4.9, which truncates to SignalStrength 4.
                            if (intSigStrength > -40)
                                signalstrength = 98;

                            // For the adapter whose description contains this string, the raw
                            // reading is taken as the percentage itself and overrides the 98 cap.
                            // A non-positive raw value then falls through to the conversion below.
                            if (m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("Nokia D211") >= 0)
                                signalstrength = intSigStrength;

                            // Any positive percentage from the two cases above is scaled directly.
                            // Otherwise the raw reading is converted in the else branch.
                            if (signalstrength > 0)
                            {
                                m_objStats.FullSignalStrength = intSigStrength;
                                m_objStats.SignalStrength = (int)(5 * ((float)(signalstrength * 1.0) / INT_MAX_SIGSTRENGTH));
                            }
                            else
                            {   //(-65+114)*1.42
                                // Tracing -90: (-90 + 114) * 1.42 = 34.08, which gives 34, and 5 *
                                // 34 / 100 = 1.7, which truncates to SignalStrength 1. Readings at
                                // or below -114 give 0 or less. FullSignalStrength always keeps
                                // the raw reading.
                                signalstrength = (long)((intSigStrength + SIGNALSTRENGTHFORMULAVALUE) * 1.42);
                                m_objStats.FullSignalStrength = intSigStrength;
                                m_objStats.SignalStrength = (int)(5 * ((float)(signalstrength * 1.0) / INT_MAX_SIGSTRENGTH));
                            }

                            m_objBugHandler.TraceMessage("WLAN ConnectionStatistics", "Device Desription : " + m_arrDevices[m_intSelDevIndex].DeviceDesc );
                            
                            strDeviceDescription = m_arrDevices[m_intSelDevIndex].DeviceDesc;

                            u_bytesreceived = u_bytessent = 0;

                            // Traffic counters are looked up by the full adapter description. This
                            // includes any '#' or packet-scheduler suffix that GetDeviceName
                            // strips for the status query.
                            IfTable.getIfTable(strDeviceDescription, out u_bytessent, out u_bytesreceived);

                            // The unsigned counters widen to long here, so the stored byte counts
                            // are never negative.
                            bytessent = u_bytessent;
                            bytesreceived = u_bytesreceived;

                            m_objStats.BytesReceived = bytesreceived;
                            m_objStats.BytesSent = bytessent;

                        }
                    }
                    else
                    {
                        // If a connection was recorded but the card no longer reports one, the
                        // getter runs Disconnect itself. That raises Disconnected and blocks the
                        // reader for at least two seconds.
                        if (blAPConnected)
                        {
                          Disconnect();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions, including those from GetDeviceName when no device is selected,
                    // are logged. The stats gathered so far are still returned.
                    m_objBugHandler.Log(ex, false);
                }
                



                return m_objStats;
            }
        }
        #endregion

        public string LanID
        {
            // Value left in m_strLanID by StopWLanCards; it is empty until detection has run.
            get { return m_strLanID; }
        }

        public string ActiveNetwork
        {
            get { return ""; }
            set { }
        }


        #region WLAN TASKS
        
        /// <summary>
        /// Prepare event handler for disconnection event handler.
        /// </summary>
        public event EventHandler Disconnected;
        /// <summary>
        /// Prepare event handler for connection event handler.
        /// </summary>
        public event EventHandler Connected;
        /// <summary>
        /// Prepare event handler for connection state event.
        /// </summary>
        public event ConnectionStateChangeHandler StateChanged;

        /// <summary>
        /// Prepare event handler for freezing thread.
        /// </summary>
        public override event DeviceInitEventHandler DeviceInitializing;
        /// <summary>
        /// Prepare event handler for error handler.
        /// </summary>
        public override event DeviceErrorEventHandler Error;
        /// <summary>
        /// Prepare event handler for device detect error handler.
        /// </summary>
        public override event DeviceDetectEventHandler DeviceDetectError;                
        /// <summary>
        /// Prepare event handler for device detect success handler.
        /// </summary>
        public override event DeviceDetectEventHandler DeviceDetectSuccess;
        #region DETECT DEVICE
        /// <summary>
        /// Registers OnDeviceIndication as the callback WLAN_API calls for device change
        /// indications.
        /// </summary>
        private void BeginDeviceIndications()
        {
            // this just detects changes
            WLAN_API.DeviceIndication(new DeviceIndicationDelegate(OnDeviceIndication));
        }

        /// <summary>
        /// Only writes the indication code to the trace output; no field changes.
        /// </summary>
        private void OnDeviceIndication(int intIndication)
        {
            System.Diagnostics.Trace.WriteLine("Indication received: " + intIndication.ToString());
        }
        /// <summary>
        /// Gets the version of the wireless card in use.
        /// </summary>
        /// <param name="strHardwareDescription"></param>
        /// <param name="strManufacturer"></param>
        /// <returns></returns>
        private string GetCardVersionNumber(string strHardwareDescription, ref string strManufacturer)
        {
            // Returns an empty string on a non-success WLAN_API status or on any exception. On the
            // INTEL_CALEXICO branch the return value is not checked, so the result is whatever
            // GetVersionNumber wrote.
            string strRetValue = "";
            try
            {
                if (!m_blnIsIntelCalexico)
                {
                    WLAN_STATUS intRetValue = WLAN_API.WLANGetVersionNumber(strHardwareDescription, ref strRetValue, ref strManufacturer);
                    if (intRetValue != WLAN_STATUS.STATUS_SUCCESS)
                        strRetValue = "";
                }
                else
                    INTEL_CALEXICO.GetVersionNumber(strHardwareDescription, ref strRetValue, ref strManufacturer);
            }
            catch(Exception)
            {
                return "";
            }            
            return strRetValue;
        }

        private string GetCardMacAddress(string strHardwareID)
        {
            // A MAC address is read only on the WLAN_API branch. The INTEL_CALEXICO branch, a
            // failed status and an exception all yield an empty string.
            string strRetValue = "";
            try
            {
                if (!m_blnIsIntelCalexico)
                {
                    WLAN_STATUS intRetValue = WLAN_API.WLANGetMacAddr(strHardwareID, ref strRetValue);
                    if (intRetValue != WLAN_STATUS.STATUS_SUCCESS)
                        strRetValue = "";
                }
            }
            catch(Exception)
            {
                return "";
            }
            return strRetValue;
        }




        private void StopWLanCards()
        {

            // Works in two passes. The first enumerates adapters and records which ones answer
            // with card status 1. The second opens each recorded card, saves its current SSID into
            // arrStoreAP, writes BLANKSSID and network mode 1, closes it and re-inits the wrapper.
            // StartCards undoes this from arrStoreAP.
            string strNokoDeviceName = "";
            string strIntDeviceName = "";
            WLAN_STATUS intStatus;
            IntPtr intPtrBuffer;
            long lngCardStatus = 0;
            int intDevices = 0;
            string strHIDofSecuredCard = "";
            string strHardwareID = "";
            string strSSID = "";
            string strEncodedSSID = "";

            // Cleared first, so StartCards does nothing if enumeration throws before a new list is
            // built.
            arrstrDeviceList = null;
            try
            {

                m_objBugHandler.Log("WLAN StopWLANCards", "Stopping cards...");
                // Re-initialises the wrapper before enumerating. This status, like most in this
                // method, is overwritten without being checked.
                intStatus = WLAN_API.WLANInit();

                intStatus = WLAN_API.WLANEnumerateDevices(out intPtrBuffer, out intDevices);
                // Sized from the reported count before the status is checked. On failure the slots
                // stay null and the parking pass is skipped.
                arrstrDeviceList = new string[intDevices];

                if (intStatus == WLAN_STATUS.STATUS_SUCCESS)
                {
                    WRAPI_NDIS_DEVICE[] sDevices = new WRAPI_NDIS_DEVICE[intDevices];

                    m_objBugHandler.Log("WLAN detectDevices", "Start Getting Hardware IDs of " + intDevices + " devices...");

                    for (int intCtr = 0; intCtr < intDevices; intCtr++)
                    {

                        sDevices[intCtr] = new WRAPI_NDIS_DEVICE();
                        // Each native record is copied into its own WRAPI_NDIS_DEVICE, freed in
                        // the buffer, and the pointer is moved on by the structure size. The
                        // records must therefore sit back to back in the buffer.
                        Marshal.PtrToStructure(intPtrBuffer, sDevices[intCtr]);

                        strHardwareID = sDevices[intCtr].ptstrDeviceName.ToString();

                        lngCardStatus = 0;
                        int intConnectionStatus = 0;

                        // The card is queried by its description with any '#' or packet-scheduler
                        // suffix cut off by RetrieveDeviceDescription and then trimmed.
                        intStatus = WLAN_API.WLANGetCardStatus(RetrieveDeviceDescription(sDevices[intCtr].ptstrDeviceDescription).Trim(), ref lngCardStatus, ref intConnectionStatus);

                        m_objBugHandler.Log("WLAN StopWLANCards", "HID=" + strHardwareID + " WLANStatus=" + intStatus + " lngCardStatus=" + lngCardStatus);

                        // Only a successful query with card status 1 marks a card for parking. Any
                        // other adapter's hardware ID overwrites m_strLanID.
                        if (intStatus == WLAN_STATUS.STATUS_SUCCESS && lngCardStatus == 1)
                            arrstrDeviceList[intCtr] = strHardwareID;
                        else
                        {
                            m_strLanID = strHardwareID;
                            arrstrDeviceList[intCtr] = "";
                        }


                        // An adapter with exactly this description is also remembered, so
                        // StopNokiaCard can switch it to mode 3 after the general pass.
                        if (sDevices[intCtr].ptstrDeviceDescription.ToString().Trim() == "Nokia D211 radio card driver")
                            strNokoDeviceName = sDevices[intCtr].ptstrDeviceName.ToString().Trim();

                        Marshal.DestroyStructure(intPtrBuffer, typeof(WRAPI_NDIS_DEVICE));
                        intPtrBuffer = (IntPtr)(intPtrBuffer.ToInt64() + Marshal.SizeOf(sDevices[intCtr]));
                    }

                    m_objBugHandler.Log("WLAN detectDevices", "Getting Hardware IDs Done");
                    m_objBugHandler.Log("WLAN detectDevices", "Start Hardware ID Disabling of " + arrstrDeviceList.Length + " cards.");
                    // arrStoreAP matches arrstrDeviceList in length and order, and intCtr1 keeps
                    // the two aligned.
                    arrStoreAP = new string[arrstrDeviceList.Length];
                    int intCtr1 = 0;
                    string strBlankSSID = BLANKSSID;
                    int intSSIDLen = strBlankSSID.Length;
                    int intNetworkMode = 1;

                    foreach (string strDeviceIDs in arrstrDeviceList)
                    {
                        m_objBugHandler.Log("WLAN StopWLANCards", "OpenNDISDevice ID=" + strDeviceIDs);

                        // Unparked adapters still get an empty arrStoreAP slot, so StartCards sees
                        // one entry per enumerated adapter.
                        if (strDeviceIDs.Trim() != "")
                        {
                            m_objBugHandler.Log("WLAN StopWLANCards", "Start Opening Device...");
                            intStatus = WLAN_API.WLANOpenNdisDevice(strDeviceIDs);
                            m_objBugHandler.Log("WLAN StopWLANCards", "End Opening Device...");

                            // The SSID is saved before it is overwritten. A card on 'Office' with
                            // ID 'DEV1' stores 'DEV1|||Office'. A failed or blank read stores only
                            // 'DEV1', and StartCards then writes back an empty SSID.
                            if (WLAN_API.WLANGetSSId(ref strEncodedSSID) == WLAN_STATUS.STATUS_SUCCESS)
                            {
                                if (strEncodedSSID.Trim() != "")
                                    arrStoreAP[intCtr1] = strDeviceIDs + "|||" + strEncodedSSID;
                                else
                                    arrStoreAP[intCtr1] = strDeviceIDs;
                            }
                            else
                            {
                                arrStoreAP[intCtr1] = strDeviceIDs;
                            }


                            // Writing BLANKSSID breaks the card's association. Mode 1 is set, the
                            // handle closed, and WLANInit is called so the next card opens on a
                            // reset wrapper.
                            intStatus = WLAN_API.WLANSetSSId(ref strBlankSSID, ref intSSIDLen);
                            intStatus = WLAN_API.WLANSetNetworkMode(ref intNetworkMode);
                            intStatus = WLAN_API.WLANCloseDevHandle();
                            m_objBugHandler.Log("WLAN StopWLANCards", "Calling Init...");
                            intStatus = WLAN_API.WLANInit();
                            m_objBugHandler.Log("WLAN StopWLANCards", strDeviceIDs + " Disabled.");

                        }
                        else
                            arrStoreAP[intCtr1] = "";

                        intCtr1 += 1;
                    }

                }

                // Runs after all listed cards are parked, using the device name captured in the
                // first pass.
                if (strNokoDeviceName != "")
                    StopNokiaCard(strNokoDeviceName);

                if (strIntDeviceName != "")
                    StopIntel3BCard(strIntDeviceName);

                m_objBugHandler.Log("WLAN StopWLANCards", "Finished Stopping Cards");
            }
            catch (Exception ex)
            {
                m_objBugHandler.Log(ex, false);
            }

        }

        private void StopIntel3BCard(string strIntel3BHID)
        {
            try
            {
            }
            catch (Exception ex)
            {
                m_objBugHandler.Log("WLAN detectDevices Stop Nokia Card", ex.Message);

            }
        }
        private void StopNokiaCard(string strNokiaCardHID)
        {
            // Opens the card by its hardware name, sets mode 3 through the NOKIA wrapper, and
            // waits one second before closing the handle. Any failure is only logged.
            try
            {
                NOKIA.WLANOpenNdisDevice(strNokiaCardHID);
                NOKIA.WLANSetMode(3);
                Thread.Sleep(1000);
                NOKIA.WLANCloseDevHandle();
            }
            catch (Exception ex)
            {
                m_objBugHandler.Log("WLAN detectDevices Stop Nokia Card", ex.Message);

            }

        }

        private void checkForIntelCalexico()
        {
            IntPtr ptr;
            INTEL_ADAPTER_LIST adapterlist;
            INTEL_ADAPTER_LIST_ENTRY entry;
            int intLenOfEntry = 0;
            int intCtr;
            IntPtr pAdapterAddress;

            // Each adapter entry is read from its own address, with entries spaced by the entry
            // size starting at adapterlist.adapter.
            intLenOfEntry = Marshal.SizeOf(typeof(INTEL_ADAPTER_LIST_ENTRY));

            INTEL_CALEXICO.EnumerateDevices(out ptr);
            // A zero pointer means no list was returned, and m_arrDevices is left as it was.
            if (ptr != IntPtr.Zero)
            {
                adapterlist = (INTEL_ADAPTER_LIST)Marshal.PtrToStructure(ptr, typeof(INTEL_ADAPTER_LIST));
                System.Diagnostics.Trace.WriteLine("dev found=" + adapterlist.Count);
                if (adapterlist.Count > 0)
                {
                    pAdapterAddress = adapterlist.adapter;
                    // m_arrDevices is replaced even if no entry matches below, in which case the
                    // flag and the selected index keep their earlier values.
                    m_arrDevices = new HardwareDevice[adapterlist.Count];
                    for (intCtr = 0; intCtr < adapterlist.Count; intCtr++)
                    {
                        entry = (INTEL_ADAPTER_LIST_ENTRY)Marshal.PtrToStructure(pAdapterAddress, typeof(INTEL_ADAPTER_LIST_ENTRY));
                        m_arrDevices[intCtr] = new HardwareDevice();
                        m_arrDevices[intCtr].Bearer = STR_WLAN_BEARER;
                        m_arrDevices[intCtr].DeviceDesc = entry.szAdapterDescription;
                        m_arrDevices[intCtr].HardwareId = entry.szPnPId;
                        m_arrDevices[intCtr].HasVirtualPorts = 0;
                        m_arrDevices[intCtr].Manufacturer = entry.szAdapterName;
                        m_arrDevices[intCtr].Port = "";
                        // The entry whose description contains this string becomes the selected
                        // device and turns the class onto the INTEL_CALEXICO branch. If several
                        // match, the last one wins.
                        if (entry.szAdapterDescription.IndexOf("Intel(R) PRO/Wireless 2200BG Network Connection") >= 0)
                        {
                            m_blnIsIntelCalexico = true;
                            m_intSelDevIndex = intCtr;
                            m_blnDevEnabled = true;                            
                        }
                        pAdapterAddress = (IntPtr)(pAdapterAddress.ToInt32() + intLenOfEntry);
                    }
                }
            }
        }


        private void DetectDevices()
        {
            // Runs on the thread started by GetHardwareDevices. On the WLAN_API branch other cards
            // are parked before probing. On the INTEL_CALEXICO branch the list from
            // checkForIntelCalexico is kept.
            if (!m_blnIsIntelCalexico)
                StopWLanCards();

            // Reset so that the flag ends true only if an adapter is selected below, or
            // unconditionally on the INTEL_CALEXICO branch.
            m_blnDevEnabled = false;
            string strDesc = "";
            int intRecognizedCardPresent = 0;
            WLAN_STATUS intStatus;
            IntPtr intPtrBuffer;
            long lngCardStatus = 0;
            int intDevices;
            int intPresenceofWLANCards = 0;
            string strType = "";
            int i;

            m_objBugHandler.Log("WLAN DetectDevices", "Enumerating devices...");

            if (!m_blnIsIntelCalexico)
            {
                intStatus = WLAN_API.WLANInit();
                intStatus = WLAN_API.WLANEnumerateDevices(out intPtrBuffer, out intDevices);

                WRAPI_NDIS_DEVICE[] sDevices;
                // If enumeration fails, m_arrDevices is not rebuilt. After GetHardwareDevices it
                // therefore stays null and the success event carries null.
                if (intStatus == WLAN_STATUS.STATUS_SUCCESS)
                {
                    sDevices = new WRAPI_NDIS_DEVICE[intDevices];
                    m_arrDevices = new HardwareDevice[intDevices];
                    m_objBugHandler.Log("WLAN detectDevices", "Devices found: " + intDevices.ToString());
                    for (i = 0; i < intDevices; i++)
                    {
                        sDevices[i] = new WRAPI_NDIS_DEVICE();
                        Marshal.PtrToStructure(intPtrBuffer, sDevices[i]);
                        // Once one wireless card has been counted, later adapters are not probed
                        // and get an empty Bearer. The first match in enumeration order therefore
                        // wins.
                        if (intPresenceofWLANCards == 0)
                        {
                            strDesc = sDevices[i].ptstrDeviceDescription.Trim();

                            // The first pass accepts only adapters whose description contains one
                            // of these listed strings. Even then, ReturnBearer must confirm the
                            // card answers an SSID query.
                            if (strDesc.IndexOf("D-Link AirPlus DWL-650+ Wireless Cardbus Adapter") >= 0 ||
                                    strDesc.IndexOf("Wireless-B Notebook Adapter") >= 0 ||
                                    strDesc.IndexOf("Sony Ericsson 802.11b Wireless LAN Adapter") >= 0 ||
                                    strDesc.IndexOf("Cisco Systems 350 Series Wireless LAN Adapter") >= 0 ||
                                    strDesc.IndexOf("TI ACX100 WLAN Adapter") >= 0 ||
                                    strDesc.IndexOf("GPRS+Wireless LAN PCMCIA Adapter") >= 0 ||
                                    strDesc.IndexOf("NETGEAR MA401 Wireless PC Card") >= 0 ||
                                    strDesc.IndexOf("ACX100") >= 0 )
                            {
                                strType = ReturnBearer(sDevices[i].ptstrDeviceName);

                                if (strType == STR_WLAN_BEARER)
                                {
                                    m_objBugHandler.Log("WLAN DetectDevices", "WLAN FOUND RECOGNIZED CARD IS WLAN CARD and connection established to this card: " + strDesc);
                                    m_intSelDevIndex = i;
                                    m_blnDevEnabled = true;
                                    intRecognizedCardPresent = 1;
                                }
                            }
                            else if (strDesc.IndexOf("Nokia D211 radio card driver") >= 0)
                            {
                                // The first five characters of this card's description become
                                // WLAN_API.DevManufacturer. Connect, Disconnect, PerformDisconnect
                                // and getListOfNetworks compare that value to choose their
                                // NOKIA-specific steps. This card is accepted without a
                                // ReturnBearer probe.
                                WLAN_API.DevManufacturer = strDesc.Substring(0, 5);
                                WLAN_STATUS wlanStatus = WLAN_API.WLANOpenNdisDevice(sDevices[i].ptstrDeviceName);
                                strType = STR_WLAN_BEARER;

                                try
                                {
                                    // A failure to create the NOKIA profile is only logged; the
                                    // card stays selected and enabled.
                                    WLAN_STATUS intRetVal = NOKIA.WLANCreateNewProfile();
                                }
                                catch (Exception ex)
                                {
                                    m_objBugHandler.Log(ex, false);
                                }
                                m_objBugHandler.Log("WLAN DetectDevices", "WLAN FOUND RECOGNIZED CARD IS WLAN CARD and connection established to this card: " + strDesc);
                                m_intSelDevIndex = i;
                                m_blnDevEnabled = true;
                                intRecognizedCardPresent = 1;
                            }
                            else
                                strType = "";
                        }
                        else
                            strType = "";

                        if (strType == STR_WLAN_BEARER)
                            intPresenceofWLANCards += 1;

                        // Every adapter gets a HardwareDevice entry, wireless or not. This keeps
                        // m_arrDevices indexes equal to the native enumeration order that
                        // m_intSelDevIndex refers to.
                        m_arrDevices[i] = new HardwareDevice();
                        m_arrDevices[i].Bearer = strType.ToString();
                        m_arrDevices[i].DeviceDesc = sDevices[i].ptstrDeviceDescription;
                        m_arrDevices[i].Driver = "";
                        m_arrDevices[i].HardwareId = sDevices[i].ptstrDeviceName;

                        m_arrDevices[i].HasVirtualPorts = 0;
                        m_arrDevices[i].Manufacturer = "";
                        m_arrDevices[i].Port = "";

                        m_objBugHandler.Log("WLAN DetectDevices", "Device = " + m_arrDevices[i].DeviceDesc);

                        // The record is freed and the pointer moved on in the same way as in
                        // StopWLanCards.
                        Marshal.DestroyStructure(intPtrBuffer, typeof(WRAPI_NDIS_DEVICE));
                        intPtrBuffer = (IntPtr)(intPtrBuffer.ToInt64() + Marshal.SizeOf(sDevices[i]));
                    }
                    // This fallback runs when no listed card was found. It enumerates again and
                    // now probes only adapters that are not in the list, taking the first one
                    // ReturnBearer reports as WLAN.
                    if (intRecognizedCardPresent == 0)
                    {
                        m_objBugHandler.Log("WLAN DetectDevicds", "No recognized Cards available.");
                        intPresenceofWLANCards = 0;
                        // The second enumeration rebuilds the m_arrDevices entries index by index,
                        // replacing those made in the first pass.
                        intStatus = WLAN_API.WLANEnumerateDevices(out intPtrBuffer, out intDevices);
                        for (i = 0; i < intDevices; i++)
                        {

                            sDevices[i] = new WRAPI_NDIS_DEVICE();
                            Marshal.PtrToStructure(intPtrBuffer, sDevices[i]);
                            if (intPresenceofWLANCards == 0)
                            {

                                strDesc = sDevices[i].ptstrDeviceDescription.Trim();

                                if (strDesc.IndexOf("D-Link AirPlus DWL-650+ Wireless Cardbus Adapter") >= 0 ||
                                    strDesc.IndexOf("Wireless-B Notebook Adapter") >= 0 ||
                                    strDesc.IndexOf("Sony Ericsson 802.11b Wireless LAN Adapter") >= 0 ||
                                    strDesc.IndexOf("Cisco Systems 350 Series Wireless LAN Adapter") >= 0 ||
                                    strDesc.IndexOf("TI ACX100 WLAN Adapter") >= 0 ||
                                    strDesc.IndexOf("GPRS+Wireless LAN PCMCIA Adapter") >= 0 ||
                                    strDesc.IndexOf("NETGEAR MA401 Wireless PC Card") >= 0 ||
                                    strDesc.IndexOf("ACX100") >= 0)
                                    strType = "";
                                else
                                {
                                    strType = ReturnBearer(sDevices[i].ptstrDeviceName);

                                    // The selected index is set here. Because
                                    // intPresenceofWLANCards then becomes 1, no later adapter is
                                    // probed.
                                    if (strType.Trim() == STR_WLAN_BEARER)
                                        m_intSelDevIndex = i;
                                }
                            }
                            else
                                strType = "";

                            if (strType == STR_WLAN_BEARER)
                            {
                                m_objBugHandler.Log("WLAN DetectDevices", "WLAN Non RECOGNIZED CARD IS WLAN CARD and connection established to this card: " + strDesc);
                                m_blnDevEnabled = true;
                                intPresenceofWLANCards += 1;
                            }

                            m_arrDevices[i] = new HardwareDevice();
                            m_arrDevices[i].Bearer = strType.ToString();
                            m_arrDevices[i].DeviceDesc = sDevices[i].ptstrDeviceDescription;
                            m_arrDevices[i].Driver = "";
                            m_arrDevices[i].HardwareId = sDevices[i].ptstrDeviceName;
                            m_arrDevices[i].HasVirtualPorts = 0;
                            m_arrDevices[i].Manufacturer = "";
                            m_arrDevices[i].Port = "";

                            m_objBugHandler.Log("WLAN DetectDevices", "DeviceName=" + m_arrDevices[i].DeviceDesc);
                            Marshal.DestroyStructure(intPtrBuffer, typeof(WRAPI_NDIS_DEVICE));
                            intPtrBuffer = (IntPtr)(intPtrBuffer.ToInt64() + Marshal.SizeOf(sDevices[i]));
                        }
                    }
                }
            }
            else
                m_blnDevEnabled = true;
            
            m_objBugHandler.TraceMessage("WLAN DetectDevices", "Setting autoscan to true...");
            
            // Enables ScanForNetworks once detection ends, even if no adapter was selected.
            m_blnCanAutoScan = true;
        }
        
       

        
        /// <summary>
        /// Determines the WLAN hardware device which is active and must use WLAN_STR.
        /// </summary>
        /// <param name="strHardwareID"></param>
        /// <returns></returns>
        private string ReturnBearer(string strHardwareID)
        {
            // Opens the adapter by hardware name and waits one second before asking for its SSID.
            // A successful SSID read marks it as WLAN. A failed open, a failed SSID read (which
            // also re-inits the wrapper) or an exception yields an empty string. The returned SSID
            // text is not used.
            string strReturnVal = "";
            string strSSID = "";
            try
            {
                m_objBugHandler.Log("WLAN ReturnBearer", "Opening Device Handle of " + strHardwareID);
                WLAN_STATUS intRetValue = WLAN_API.WLANOpenNdisDevice(strHardwareID);
                m_objBugHandler.Log("WLAN ReturnBearer", "Return value OpenNDISDevice: " + intRetValue);
                if (intRetValue != WLAN_STATUS.STATUS_SUCCESS)
                    return strReturnVal;
                
                Thread.Sleep(1000);
                m_objBugHandler.Log("WLAN ReturnBearer", "Getting SSID....");
                if (WLAN_API.WLANGetSSId(ref strSSID) == WLAN_STATUS.STATUS_SUCCESS)
                    strReturnVal = STR_WLAN_BEARER;
                else
                {
                    m_objBugHandler.Log("WLAN ReturnBearer", "Reinitializing Card...");
                    WLAN_API.WLANInit();
                }
            }
            catch (Exception ex)
            {               
                m_objBugHandler.Log(ex, false);
            }
            return strReturnVal;
        }

        private string RetrieveDeviceDescription(string strDeviceName)
        {
            // Cuts the name at the first '#', or otherwise at the packet-scheduler suffix. 'Card
            // #2' becomes 'Card ' and 'Card - Packet Scheduler Miniport' becomes 'Card '. Names
            // with neither marker, or with the marker at index 0, come back whole, so callers trim
            // the result.
            int intStartComment, intEndComment;
            string strDescription = "";

            intStartComment = strDeviceName.IndexOf("#");

            if (intStartComment < 0)
            {
                intStartComment = strDeviceName.IndexOf("- Packet Scheduler Miniport");
                if (intStartComment < 0)
                    intStartComment = 0;
            }

            intEndComment = strDeviceName.Length;
            if (intStartComment > 0)
                strDescription = strDeviceName.Remove(intStartComment, (intEndComment - intStartComment));
            else
                strDescription = strDeviceName;
            return strDescription;
        }

        private WLAN_Status GetLatestStatus()
        {            
            // Queries the selected card by its trimmed description. Connection status 1 maps to
            // Connected; any other value or a failed call maps to Disconnected. The INTEL_CALEXICO
            // branch always reports Connected. There is no try block, so exceptions from
            // GetDeviceName reach the caller.
            int intStatus=0;
            long lngCardStatus = 0;
            int intConnectionStatus = 0;

            if (!m_blnIsIntelCalexico)
            {
                intStatus = (int)WLAN_API.WLANGetCardStatus(GetDeviceName().Trim(), ref lngCardStatus, ref intConnectionStatus);

                if (intStatus == (int)WLAN_STATUS.STATUS_SUCCESS)
                {
                    if (intConnectionStatus == 1)
                        m_enWLanStatus = WLAN_Status.WLAN_Connected;
                    else
                        m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                             
                }
                else
                    m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
            }
            else
                m_enWLanStatus = WLAN_Status.WLAN_Connected;
        
            return m_enWLanStatus; 

        }

        private string GetDeviceName()
        {
            // Applies the same trimming as RetrieveDeviceDescription to the selected m_arrDevices
            // entry. It throws when m_arrDevices is null or m_intSelDevIndex is -1.
            int intStartComment, intEndComment;
            string strDeviceDescription= "";
            intStartComment = m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("#");

            if (intStartComment < 0)
            {
                intStartComment = m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("- Packet Scheduler Miniport");
                if (intStartComment < 0)
                    intStartComment = 0;
            }

            intEndComment = m_arrDevices[m_intSelDevIndex].DeviceDesc.Length;
            if (intStartComment > 0)
                strDeviceDescription = m_arrDevices[m_intSelDevIndex].DeviceDesc.Remove(intStartComment, (intEndComment - intStartComment));
            else
                strDeviceDescription = m_arrDevices[m_intSelDevIndex].DeviceDesc;
            return strDeviceDescription;
        }

        private WLAN_Status CheckConnectivity()
        {

            // Works like GetLatestStatus but calls WLANGetCardStatus1 and logs the raw values. It
            // judges only the connection flag, ignoring the returned status, and turns any
            // exception into Disconnected. Connect uses it as its single check after setting the
            // SSID.
            int intConnected = 0;
            string strMacAddress = "";
            WLAN_STATUS intStatus = WLAN_STATUS.STATUS_SUCCESS;
            long lngCardStatus = 0;
            int intConnectionStatus = 0;
            try
            {
                if (!m_blnIsIntelCalexico)
                {
                    intStatus = WLAN_API.WLANGetCardStatus1(GetDeviceName().Trim(), ref lngCardStatus, ref intConnectionStatus);
                    m_objBugHandler.Log("WLAN CheckConnectivity", "intStatus=" + intStatus + " lngCardStatus=" + lngCardStatus + " intConnectionStatus=" + intConnectionStatus);

                    if (intConnectionStatus == 1)
                    {
                        m_enWLanStatus = WLAN_Status.WLAN_Connected;
                        intConnected = 1;
                    }

                    if (intConnected == 0)
                        m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                }
                else
                {
                    m_enWLanStatus = WLAN_Status.WLAN_Connected;
                    intConnected = 1;
                }
            }
            catch (Exception ex)
            {
                m_objBugHandler.Log("ConnectionStatistics", ex.Message);
                m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
            }

            return m_enWLanStatus;
        }

        
        private void EnumerateDevices()
        {
        }
        #endregion

        public void getDHCPData(out bool blnDHCPEnabled, out string strDHCPServer, out string strIPAddress)
        {
            // The outputs start as false and empty strings, which is what callers get when no
            // device is selected.
            blnDHCPEnabled = false;
            strDHCPServer = strIPAddress = "";
            if (m_intSelDevIndex != -1)
            NIC_Adapter.getDHCPData( m_arrDevices[m_intSelDevIndex].DeviceDesc, out blnDHCPEnabled, out strDHCPServer,
                out strIPAddress);
        }
        /// <summary>
        /// Sets session detail information for logging.
        /// </summary>
        /// <param name="objProfile">The WLAN profile containing the details to be used.</param>
        public override void SetSessionProfileDetails(SafariProfile objProfile)
        {
            try
            {
                // A null profile, another profile type or missing WLAN details throw here and are
                // swallowed, leaving SessionDetails.Network unchanged.
                SessionDetails.Network = ((WLANProfile) objProfile).WLANInformation.SSID;
            }
            catch (Exception)
            {
            }
        }
        #region INetworkSelection Members
        
        /// <summary>
        /// Switches the device's network mode.
        /// </summary>
        /// <param name="enType">The type of the network to switch to.</param>
        public void SwitchToNetwork (NetworkType enType)
        {

        }
        #endregion
        #region IDevice Members

        /// <summary>
        /// Reopens a handle to the HardwareDevice object.
        /// </summary>
        /// <returns>True if successful.</returns>
        public override bool ReOpenDevice()
        {
            return true;
        }
        

        #endregion


        #region HardwareDevice Delegates
        public override void GetHardwareDevices()
        {
            try
            {
                Thread detectionThread;

                try
                {
                    // Detection runs on a background thread, but this method blocks until the
                    // thread ends, so callers get the result synchronously. m_blnDetectingDevice
                    // stays true for the whole wait.
                    m_blnDetectingDevice = true;
                    m_objBugHandler.Log("WLAN GetHardwareDevices", "Initiating device detection...");
                    detectionThread = new Thread(new ThreadStart(DetectDevices));
                    detectionThread.IsBackground = true;
                    
                    m_objBugHandler.Log("WLAN GetHardwareDevices", "Detecting for devices...");
                    // Cleared before the thread starts, so a detection that cannot enumerate
                    // reports a null device list in the success event.
                    m_arrDevices = null;
                    detectionThread.Start();
                    
                    // After Join, m_arrDevices holds whatever DetectDevices built.
                    // DeviceDetectSuccess fires even when no adapter was selected.
                    detectionThread.Join();
                    DeviceDetectEventArgs objDetectEvent = new DeviceDetectEventArgs(m_arrDevices, STR_WLAN_BEARER);
                    if (DeviceDetectSuccess != null)
                        DeviceDetectSuccess(objDetectEvent);
                }
                catch (ThreadAbortException ex)
                {
                    m_objBugHandler.Log(ex, false);
                    DeviceDetectEventArgs objDetectEvent = new DeviceDetectEventArgs(null, STR_WLAN_BEARER);
                    if (DeviceDetectError != null)
                        DeviceDetectError(objDetectEvent);
                    return;
                }
                catch (ThreadInterruptedException ex)
                {
                    m_objBugHandler.Log(ex, false);
                    DeviceDetectEventArgs objDetectEvent = new DeviceDetectEventArgs(null, STR_WLAN_BEARER);
                    if (DeviceDetectError != null)
                        DeviceDetectError(objDetectEvent);
                    return;
                }
                catch (Exception ex)
                {
                    m_objBugHandler.Log(ex, false);
                    DeviceDetectEventArgs objDetectEvent = new DeviceDetectEventArgs(null, STR_WLAN_BEARER);
                    if (DeviceDetectError != null)
                        DeviceDetectError(objDetectEvent);
                    return;
                }

            }
            finally
            {
                m_blnDetectingDevice = false;
                m_objBugHandler.Log("WLAN GetHardwareDevices", "Detection thread terminated.");
            }
        }

        /// <summary>
        /// Disconnects the device.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                // Except when WLAN_API.DevManufacturer equals the tested string, the card is
                // disassociated by writing BLANKSSID and network mode 1. The method then blocks
                // two or four seconds before updating state.
                string strBlankSSID = BLANKSSID;
                int intSSIDLen = strBlankSSID.Length;
                int intNetworkMode = 1;

                
                m_objBugHandler.Log("WLAN Disconnect", "Trying to disconnect...");

                
                if(!m_blnIsIntelCalexico)
                {
                    if (WLAN_API.DevManufacturer != "Nokia")
                    {
                        WLAN_API.WLANSetSSId(ref strBlankSSID, ref intSSIDLen);
                        WLAN_API.WLANSetNetworkMode(ref intNetworkMode);
                    }                    


                  
                    // Adapters whose description lacks the matched string wait an extra two
                    // seconds. The fixed wait is therefore four seconds for them and two seconds
                    // otherwise.
                    if (m_intSelDevIndex != -1 && m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("Intel(R) PRO/Wireless LAN") < 0)
                        Thread.Sleep(2000);
                    Thread.Sleep(2000);

                    // For the tested manufacturer string, the card switches to its GPRS profile.
                    // When a StateChanged handler exists, two notifications are sent 8 and 10
                    // seconds apart, so the caller blocks about 20 seconds or more.
                    if (WLAN_API.DevManufacturer == "Nokia")
                    {
                        // Switch to GPRS on an intentional disconnection.
                        NOKIA.WLANSetGPRSProfile();
                        if (StateChanged != null)
                        {
                            StateChanged("SearchGPRSNokia", 0);
                            Thread.Sleep(8000);
                            StateChanged("ActivateGPRSNokia", 0);
                            Thread.Sleep(10000);
                        }
                    }
                    // Without a Disconnected subscriber, blAPConnected and the status are left
                    // unchanged. With one, the event fires only if a connection was recorded, and
                    // then both are reset.
                    if (Disconnected != null)
                    {
                        if (blAPConnected)
                        {
                            m_blnConnected = false;
                            m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                            SSID = "";
                            Disconnected(this, new EventArgs());
                        }
                        blAPConnected = false;
                        m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                    }
                }
                else
                {
                    // The INTEL_CALEXICO branch makes no card calls; it only updates state and
                    // raises the event when a device is selected.
                    if (m_intSelDevIndex != -1 && Disconnected != null)
                    {
                        if (blAPConnected)
                        {
                            m_blnConnected = false;
                            m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                            SSID = "";
                            Disconnected(this, new EventArgs());
                        }
                        blAPConnected = false;
                        m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                    }
                }
                m_objBugHandler.Log("WLAN Disconnect", "Disconnected successfully.");

             
            }
            catch (Exception ex)
            {
                // On an exception the connection is treated as gone, but Disconnected is not
                // raised and SSID is kept.
                blAPConnected = false;
                m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                m_objBugHandler.Log("WLAN Disconnect Error", ex.Message.ToString());
            }
        }

        public override void StartCards()
        {
            long lngCardStatus = 0;
            int intConnectionStatus = 0;
            WLAN_STATUS intStatus = WLAN_STATUS.STATUS_SUCCESS;
            string strDeviceID = "";
            try
            {
                // Restores the cards parked by StopWLanCards. For each non-empty arrStoreAP entry
                // it reopens the card, writes back the saved SSID (empty when none was saved),
                // sets network mode 1, closes it and re-inits. It runs only on the WLAN_API
                // branch, with a device selected and arrstrDeviceList built. Every exception is
                // logged.
                if (!m_blnIsIntelCalexico)
                {
                    if (m_intSelDevIndex != -1 && arrstrDeviceList != null)
                    {
                        intStatus = WLAN_API.WLANCloseDevHandle();
                        intStatus = WLAN_API.WLANInit();
                        string strBlankSSID;
                        int intSSIDLen;
                        string strEncodedSSID = "";
                        int intLen;
                        int intNetworkMode;


                        foreach (string strHID in arrStoreAP)
                        {
                            if (strHID != "")
                            {
                                // Splits at the first '|||'. 'DEV1|||Home' gives device 'DEV1' and
                                // SSID 'Home'. An entry that starts with the separator (index 0)
                                // is taken whole as the device ID.
                                intLen = strHID.IndexOf("|||");
                                if (intLen > 0)
                                {
                                    strDeviceID = strHID.Substring(0, intLen);
                                    strEncodedSSID = strHID.Substring(intLen + 3, strHID.Length - (intLen + 3));
                                }
                                else
                                {
                                    strDeviceID = strHID;
                                    strEncodedSSID = "";
                                }


                                lngCardStatus = 0;
                                intConnectionStatus = 0;
                                intNetworkMode = 1;

                                if (strEncodedSSID.Trim() == "")
                                    strBlankSSID = string.Empty;
                                else
                                    strBlankSSID = strEncodedSSID.Trim();

                                intSSIDLen = strBlankSSID.Length;

                                m_objBugHandler.Log("WLAN Startcards", "Starting card " + strDeviceID + " ...");
                                intStatus = WLAN_API.WLANOpenNdisDevice(strDeviceID);
                                intStatus = WLAN_API.WLANSetSSId(ref strBlankSSID, ref intSSIDLen);
                                intStatus = WLAN_API.WLANSetNetworkMode(ref intNetworkMode);
                                intStatus = WLAN_API.WLANCloseDevHandle();
                                intStatus = WLAN_API.WLANInit();
                            }
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                m_objBugHandler.Log(eX, false);
            }
        }

        public void PerformConnect()
        { 
            // Marks the device connected and raises Connected through OnConnect without any card
            // call.
            blAPConnected=true;
            m_blnConnected = true;
            m_enWLanStatus = WLAN_Status.WLAN_Connected;
            OnConnect(this, new EventArgs());
           
        }
        public void PerformDisconnect()
        {
            try
            {
                // Differs from Disconnect in three ways: there is no fixed two-second wait, there
                // is no GPRS switching, and on the WLAN_API branch Disconnected fires whenever a
                // subscriber exists, even if no connection was recorded. The INTEL_CALEXICO branch
                // behaves as in Disconnect.
                string strBlankSSID = BLANKSSID;
                int intSSIDLen = strBlankSSID.Length;
                int intNetworkMode = 1;


                m_objBugHandler.Log("WLAN Disconnect", "Trying to disconnect...");




                if (!m_blnIsIntelCalexico)
                {
                    if (WLAN_API.DevManufacturer != "Nokia")
                    {
                        WLAN_API.WLANSetSSId(ref strBlankSSID, ref intSSIDLen);
                        WLAN_API.WLANSetNetworkMode(ref intNetworkMode);
                    }

                    if (m_intSelDevIndex != -1 && m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("Intel(R) PRO/Wireless LAN") < 0)
                        Thread.Sleep(2000);
                  
                    blAPConnected = false;
                    m_blnConnected = false;
                    m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                    SSID = "";
                    if (Disconnected != null)                        
                        Disconnected(this, new EventArgs());                        
                    
                }
                else
                {
                    if (m_intSelDevIndex != -1 && Disconnected != null)
                    {
                        if (blAPConnected)
                        {
                            m_blnConnected = false;
                            m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                            SSID = "";
                            Disconnected(this, new EventArgs());
                        }
                        blAPConnected = false;
                        m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                    }
                }
                m_objBugHandler.Log("WLAN Disconnect", "Disconnected successfully.");


            }
            catch (Exception ex)
            {                
                // Unlike Disconnect's handler, this leaves blAPConnected and SSID as they were.
                m_enWLanStatus = WLAN_Status.WLAN_Disconnected;
                m_objBugHandler.Log("WLAN Disconnect Error", ex.Message.ToString());
            }
        }


        public void AbortConnect()
        {
         
        }
        /// <summary>
        /// Connects the device to the selected network.
        /// </summary>
        public void Connect()
        {
            WLAN_STATUS intStatus = WLAN_STATUS.STATUS_SUCCESS;
            string strEncodedSSID = "";
            string strBlankSSID = BLANKSSID;
            int intSSIDLen = strBlankSSID.Length;
            int intNetworkMode = 1;
            int intErrorRet = 0;
            
            bool blnWEPKeyActivated = false;
            int intAuthenticationMode = 0;
            int intKeyIndex = 0;
            string strWEPkeyvalue = "";
            m_objBugHandler.Log("WLAN Connect", "Trying to connect...");
           
            // On the WLAN_API branch the steps are: enable WEP status, blank the SSID to drop any
            // association, apply the profile's WEP key if enabled, set the profile SSID, wait,
            // then check once. Each failure calls OnDeviceError and returns without raising
            // Connected. The INTEL_CALEXICO branch only logs.
            if (m_objProfile != null)
            {
                m_objBugHandler.Log("WLAN Connect()", "Connecting to " + m_objProfile.WLANInformation.SSID.ToString());
                
                
                if (!m_blnIsIntelCalexico)
                {
                    strEncodedSSID = m_objProfile.WLANInformation.SSID.ToString();

                   
                    int intStrEncodedSSIDLen = strEncodedSSID.Length;
                    int intSwitch = 1;
                    // WLANSetWepStatus is called with 1 on every connect, whether or not the
                    // profile enables WEP. intStatus then holds the last call's result before the
                    // SSID step: this call, the blank-SSID write or the WEP write.
                    intStatus = WLAN_API.WLANSetWepStatus(ref intSwitch);
                    Thread.Sleep(1000);

                    m_objBugHandler.Log("WLAN Connect()", "Disconnecting ...");



                    // For the tested manufacturer string the blank SSID is not written, so
                    // intStatus still holds the WLANSetWepStatus result.
                    if (WLAN_API.DevManufacturer != "Nokia")
                    {
                        intStatus = WLAN_API.WLANSetSSId(ref strBlankSSID, ref intSSIDLen);
                        Thread.Sleep(1000);
                    }



                    if (m_objProfile.WLANSecurity.Enable)
                    {
                        m_objBugHandler.Log("WLAN Connect()", "WEP Enable");

                        if (m_intSelDevIndex != -1 && m_arrDevices[m_intSelDevIndex].DeviceDesc.IndexOf("Intel(R) PRO/Wireless LAN") < 0)
                            Thread.Sleep(2000);

                        // Profile enum values are passed as integers. A KeyType converting to
                        // non-zero sets the activated flag.
                        intKeyIndex = (int)m_objProfile.WLANSecurity.KeyIndex;
                        intAuthenticationMode = (int)m_objProfile.WLANSecurity.AuthenticationMode;
                        blnWEPKeyActivated = System.Convert.ToBoolean((int)m_objProfile.WLANSecurity.KeyType);
                        strWEPkeyvalue = m_objProfile.WLANSecurity.KeyValue.ToString();


                        // For the tested manufacturer string the key is not applied here but after
                        // the SSID below.
                        if (WLAN_API.DevManufacturer != "Nokia")
                            intStatus = WLAN_API.WLANSetWEP(strWEPkeyvalue, intKeyIndex, ref intAuthenticationMode, ref intErrorRet, blnWEPKeyActivated);

                        m_objBugHandler.Log("WLAN Connect()", "WEP SETWEP status:" + intStatus);
                        // intErrorRet is written only by WLANSetWEP, so on the deferred path it is
                        // still 0 here. A non-zero value reports error 55 and stops.
                        if (intErrorRet != 0)
                        {
                            OnDeviceError(55, "Failed to set WEP.");
                            return;
                        }

                    }

                    // STATUS_BUSY from the previous call is accepted as well as success. Any other
                    // status reports error 10.
                    if (intStatus == WLAN_STATUS.STATUS_SUCCESS || intStatus == WLAN_STATUS.STATUS_BUSY)
                    {
                        m_objBugHandler.Log("WLAN Connect()", "Setting SSID");

                        // An empty or whitespace SSID reports error 0, after the card has already
                        // been disassociated above.
                        if (strEncodedSSID.Trim() == "")
                        {
                            OnDeviceError(0, "Failed to connect.");
                            return;
                        }

                        intStatus = WLAN_API.WLANSetSSId(ref strEncodedSSID, ref intStrEncodedSSIDLen);

                        if (intStatus == WLAN_STATUS.STATUS_SUCCESS)
                        {
                            // On this path the WEP key goes in after the SSID and its result is
                            // not checked. Either way the code waits three seconds before
                            // checking.
                            if (WLAN_API.DevManufacturer == "Nokia" && m_objProfile.WLANSecurity.Enable)
                            {
                                intStatus = WLAN_API.WLANSetWEP(strWEPkeyvalue, intKeyIndex, ref intAuthenticationMode, ref intErrorRet, blnWEPKeyActivated);
                                Thread.Sleep(3000);
                            }
                            else
                                Thread.Sleep(3000);

                            string current_mac_address = "";

                            m_objBugHandler.Log("WLAN Connect()", "Check Connected or Not");
                            // A single CheckConnectivity poll decides the result. Failure reports
                            // error 11, and success records the SSID and raises Connected.
                            if (CheckConnectivity() == WLAN_Status.WLAN_Connected)
                            {
                                m_blnConnected = true;
                                SSID = strEncodedSSID;
                                OnConnect(this, new EventArgs());
                            }
                            else
                            {
                                m_objBugHandler.Log("WLAN Connect()", "Getting Mac Address fails");
                                OnDeviceError(11, "Failed to get the MAC Address.");
                            }
                        }
                        else
                        {
                            m_objBugHandler.Log("WLAN Connect()", "Setting SSID fails");
                            OnDeviceError(12, "Failed to Set SSID");
                        }
                    }
                    else
                    {
                        m_objBugHandler.Log("WLAN Connect()", "Disconnection fails");
                        OnDeviceError(10, "Failed to connect.");
                    }
                }
            }
        }

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Invoke to fire the Error event handler.
        /// </summary>
        /// <param name="intErrorCode">The error code to be passed.</param>
        /// <param name="strMessage">The error message to be passed.</param>
        protected void OnDeviceError(int intErrorCode, string strMessage)
        {
            // Logs first, so the error is recorded even with no Error subscriber.
            m_objBugHandler.Log("WLAN OnError", "Error code: " + intErrorCode + ", Error message: " + strMessage);

            if (Error != null)
                Error(intErrorCode, strMessage);
        }

        /// <summary>
        /// Invoke to fire the Connect event handler.
        /// </summary>
        /// <param name="sender">The Object that fired the event.</param>
        /// <param name="e">The EventArgs for this event.</param>
        protected void OnConnect(object sender, EventArgs e)
        {
            m_objBugHandler.Log("WLAN OnConnect", "WLan connection established.");

            // blAPConnected is set only when a Connected subscriber exists. Without one,
            // Disconnect and DisableDevice later skip raising Disconnected.
            if (Connected != null)
            {
                blAPConnected = true;
                Connected(this, e); 
            }
        }

        #endregion


        public override bool IsDeviceEnabled
        {
            get
            {
                return m_blnDevEnabled;
            }
        }

        
        /// <summary>
        /// Sets the device status to enabled.
        /// </summary>
        public override void EnableDevice()
        {
	        m_blnDevEnabled = true;
        }

        /// <summary>
        /// Disassociates the device and sets the device status to disabled.
        /// </summary>
        public override void DisableDevice()
        {
            // The WLAN_API branch disassociates and waits one second; the INTEL_CALEXICO branch
            // makes no card call. Both clear m_blnDevEnabled and raise Disconnected only for a
            // recorded connection with a subscriber. m_enWLanStatus and SSID are left unchanged.
            WLAN_STATUS intStatus=WLAN_STATUS.STATUS_SUCCESS;
	        try
	        {

                if (!m_blnIsIntelCalexico)
                {
                    intStatus = WLAN_API.WLANDisassociate();
                    Thread.Sleep(1000);
                    m_blnDevEnabled = false;
                    m_objBugHandler.TraceMessage("WLAN Disconnecting", "Disconnected");
                    if (Disconnected != null)
                    {
                        if (blAPConnected)
                            Disconnected(this, new EventArgs());
                        blAPConnected = false;
                    }
                }
                else
                {
                    m_blnDevEnabled = false;
                    m_objBugHandler.TraceMessage("WLAN Disconnecting", "Disconnected");
                    if (Disconnected != null)
                    {
                        if (blAPConnected)
                            Disconnected(this, new EventArgs());
                        blAPConnected = false;
                    }
                }
	        }
            catch (Exception ex)
	        {
		        m_objBugHandler.TraceMessage("WLAN Disconnecting", ex.Message);
	        }
        }


        /// <summary>
        /// Resest the device.
        /// </summary>
        public override void ResetDevice()
        {
        }

#region INHERITED FROM INetworkSelection
        
        /// <summary>
        /// Returns the name of the network which was previously selected by getlist or setnetwork.
        /// </summary>
        /// <returns>The BearerNetwork object.</returns>
        public BearerNetwork getSelectedNetwork()
        {
            // Indexes the last scan list with the base-class m_intSelNetIndex, and returns null
            // when that index is negative.
            BearerNetwork objRetVal = null;
            if (m_intSelNetIndex > -1)
                objRetVal = m_arrNetworks[m_intSelNetIndex];
            return objRetVal;
        }

        /// <summary>
        /// Retrieves all of the networks available to the device..
        /// </summary>
        /// <returns>BearerNetwork[] containing network information.</returns>
        public BearerNetwork[] getListOfNetworks()
        {
            // Scans through WLAN_API or INTEL_CALEXICO and replaces m_arrNetworks. A failed scan,
            // a -1 count or an empty INTEL_CALEXICO list returns the previous array unchanged,
            // which is null before the first scan.
            IntPtr ptrBuffer = IntPtr.Zero;
            int intNetCount = 0;
            WLAN_STATUS intStatus = WLAN_STATUS.STATUS_SUCCESS;

            if (!m_blnIsIntelCalexico)
            {
                // For the tested manufacturer string a new NOKIA profile is created, with a
                // two-second wait before the list is requested.
                if (WLAN_API.DevManufacturer == "Nokia")
                {
                    intStatus = NOKIA.WLANCreateNewProfile();
                    Thread.Sleep(2000);
                }

                intStatus = WLAN_API.WLANGetAPList(out ptrBuffer, out intNetCount);

                if (intStatus == WLAN_STATUS.STATUS_SUCCESS)
                {
                    // A count of -1 clears IsIntel21003BRadioOn and returns the previous list
                    // without reading the buffer.
                    if (intNetCount == -1)
                    {
                        IsIntel21003BRadioOn = false;
                        return m_arrNetworks;
                    }

                    APLIST[] siteAP = new APLIST[intNetCount];
                    m_arrNetworks = new WLanBearerNetwork[intNetCount];

                    m_objBugHandler.Log("WLAN getListOfNetworks", "Network Selection return code: " + intStatus + ". Total networks found: " + intNetCount.ToString());
                    for (int intCtr = 0; intCtr < intNetCount; intCtr++)
                    {
                        siteAP[intCtr] = new APLIST();
                        m_arrNetworks[intCtr] = new WLanBearerNetwork();

                        // Entries are read back to back from ptrBuffer. On this path LongName
                        // takes the MAC string, ShortName the SSID, and SSID and SignalStrength
                        // are not filled.
                        Marshal.PtrToStructure(ptrBuffer, siteAP[intCtr]);
                        m_arrNetworks[intCtr].LongName = siteAP[intCtr].strMac_Addr;
                        m_arrNetworks[intCtr].ShortName = siteAP[intCtr].strSSID;
                        m_arrNetworks[intCtr].WEPEnabled = siteAP[intCtr].uintWEPEnabled;
                        
                        Marshal.DestroyStructure(ptrBuffer, typeof(APLIST));
                        ptrBuffer = (IntPtr)(ptrBuffer.ToInt64() + Marshal.SizeOf(siteAP[intCtr]));
                    }
                    IsIntel21003BRadioOn = true;
                }
                else
                {
                    // The failure is logged with the status code, and m_arrNetworks keeps its
                    // earlier contents.
                    m_objBugHandler.Log(new ApplicationException("Error occurred: " + intStatus.ToString()), true);
                }
            }
            else
            {
                INTEL_CALEXICO.GetAPList(out ptrBuffer);
                if (ptrBuffer != IntPtr.Zero)
                {
                    INTEL_SCAN_LIST scanlist = (INTEL_SCAN_LIST)Marshal.PtrToStructure(ptrBuffer, typeof(INTEL_SCAN_LIST));
                    if (scanlist.Count > 0)
                    {
                        m_arrNetworks = new WLanBearerNetwork[scanlist.Count];
                        IntPtr ptrEntry = scanlist.network;
                        for (int intCtr = 0; intCtr < scanlist.Count; intCtr++)
                        {
                            INTEL_SCAN_LIST_ENTRY entry = (INTEL_SCAN_LIST_ENTRY)Marshal.PtrToStructure(ptrEntry, typeof(INTEL_SCAN_LIST_ENTRY));
                            m_arrNetworks[intCtr] = new WLanBearerNetwork();
                            // On this path SSID, LongName and ShortName all take the SSID text.
                            // ParseMACAddress formats the BSSID bytes, and SignalStrength takes
                            // the entry's RSSI as is.
                            m_arrNetworks[intCtr].SSID = entry.szSSID;
                            m_arrNetworks[intCtr].LongName = entry.szSSID;
                            m_arrNetworks[intCtr].RealMACAddress = INTEL_CALEXICO.ParseMACAddress(entry.btBSSID);
                            m_arrNetworks[intCtr].ShortName = entry.szSSID;
                            m_arrNetworks[intCtr].SignalStrength = entry.sRssi;
                            m_arrNetworks[intCtr].WEPEnabled = System.Convert.ToUInt32(entry.bEncrypted);
                            ptrEntry = (IntPtr)((int)ptrEntry + Marshal.SizeOf(entry));

                        }
                        IsIntel21003BRadioOn = true;
                    }
                }                
                
            }

            return m_arrNetworks;
        }
#endregion
#region INHERITED FROM SIM
        /// <summary>
        /// Will always return true as the WLan device does not support SIMs.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeSIM() { return true; }
#endregion

        #region INHERITED FROM HardwareDevice
        
        public override HardwareDevice GetSelectedDevice()
        {
            // The WLAN_API branch strips the packet-scheduler suffix from the description for the
            // version lookup and the device prefix from the hardware ID for the MAC lookup. For
            // example, '\DEVICE\ABC' becomes 'ABC'. The INTEL_CALEXICO branch copies stored fields
            // only. Both return null when no device is selected.
            WLANHardwareDevice objRetVal = null;
            if (!m_blnIsIntelCalexico)
            {
                if (m_intSelDevIndex >= 0)
                {
                    string strDeviceName = m_arrDevices[m_intSelDevIndex].DeviceDesc.Replace(" - Packet Scheduler Miniport", "");
                    string strHardwareID = m_arrDevices[m_intSelDevIndex].HardwareId.Replace(@"\DEVICE\", "");
                    string strManufacturer = "";
                    objRetVal = new WLANHardwareDevice();

                    objRetVal.Bearer = m_arrDevices[m_intSelDevIndex].Bearer;
                    objRetVal.CardMacAddress = GetCardMacAddress(strHardwareID);
                    objRetVal.DeviceDesc = m_arrDevices[m_intSelDevIndex].DeviceDesc;
                    objRetVal.Driver = m_arrDevices[m_intSelDevIndex].Driver;
                    objRetVal.DriverVersion = GetCardVersionNumber(strDeviceName, ref strManufacturer);
                    objRetVal.Firmware = "";
                    objRetVal.HardwareId = m_arrDevices[m_intSelDevIndex].HardwareId;
                    objRetVal.HasVirtualPorts = m_arrDevices[m_intSelDevIndex].HasVirtualPorts;
                    objRetVal.Manufacturer = strManufacturer;
                    objRetVal.Port = m_arrDevices[m_intSelDevIndex].Port;
                }
            }
            else
            {
                if (m_intSelDevIndex != -1)
                {
                    objRetVal = new WLANHardwareDevice();
                    objRetVal.Bearer = m_arrDevices[m_intSelDevIndex].Bearer;
                    objRetVal.DeviceDesc = m_arrDevices[m_intSelDevIndex].DeviceDesc;
                    objRetVal.Driver = m_arrDevices[m_intSelDevIndex].Driver;
                    objRetVal.HardwareId = m_arrDevices[m_intSelDevIndex].HardwareId;
                    objRetVal.HasVirtualPorts = m_arrDevices[m_intSelDevIndex].HasVirtualPorts;
                    objRetVal.Manufacturer = m_arrDevices[m_intSelDevIndex].Manufacturer;
                    objRetVal.Port = m_arrDevices[m_intSelDevIndex].Port;
                }
            }
            return objRetVal;
        }
        #endregion

        public override void DeInitializeDevice()
        {
        }

        #region INetworkSelection Members

        public void selectNetwork(BearerNetwork objNetwork) 
        {
        	
        }

        #endregion

        /// <summary>
        /// Gets or sets the network selection mode of the WLan device.
        /// </summary>
        public NetworkSelMode NetworkSelectionMode
        {
            get
            {
                return NetworkSelMode.Automatic;
            }
	        set
            {
                
            }
        }

        /// <summary>
        /// Gets or sets the status of the device.
        /// </summary>
        public WLAN_Status WLanStatus
        {
            get
            {
                return m_enWLanStatus;
            }
            set
            {
                // Overwrites the cached status only; the next GetLatestStatus or CheckConnectivity
                // call replaces it.
                m_enWLanStatus = value;
            }
        }
        
        /// <summary>
        /// Gets the current network statistics of the device.
        /// </summary>
        public void getNetworkStats()
        {
            // Only refreshes m_enWLanStatus from the card; the returned status is discarded.
            WLAN_Status enRetStatus = CheckConnectivity();
        }

        public void SwitchToGPRS()
        {
            // Uses the base-class accessors for the selected index and device list. Only the
            // adapter whose description contains the hard-coded string switches to its GPRS
            // profile; others are left alone.
            if (base.SelectedHDevIndex != -1)
            {
                if (base.DetectedDevices[base.SelectedHDevIndex].DeviceDesc.IndexOf("Nokia D211") >= 0)
                    NOKIA.WLANSetGPRSProfile();
            }
        }

        #region IAutoScanForNetworks Members
        
        /// <summary>
        /// Forces the device to scan for list of networks.
        /// </summary>
        public void ScanForNetworks()
        {
            try
            {
                try
                {
                    // Nothing happens until DetectDevices or the CanAutoScan setter has set
                    // m_blnCanAutoScan. A scan that throws sets the cache to null, while a failed
                    // scan status stores the previous list returned by getListOfNetworks.
                    if (m_blnCanAutoScan)
                    {
                        if (!IsAutoScanning)
                            m_blnIsAutoScanning = true;
                        m_arrNetworksCache = getListOfNetworks();
                    }
                }
                catch (Exception ex)
                {
                    m_objBugHandler.Log(ex, false);
                    m_arrNetworksCache = null; 
                }
            }
            finally
            {
                // Cleared on every exit, so IsAutoScanning reads true only while a scan is
                // running.
                if (IsAutoScanning)
                    m_blnIsAutoScanning = false;
            }
        }
        /// <summary>
        /// Gets the flag indicating if auto scanning has been active.
        /// </summary>
        public bool IsAutoScanning
        {
            get
            {
                return this.m_blnIsAutoScanning;
            }
        }
        /// <summary>
        /// Gets and sets the flag indicating if the device is ready to auto scan.
        /// </summary>
        public bool CanAutoScan
        {
            get { return false; }
            set { m_blnCanAutoScan = value; }
        }
        /// <summary>
        /// Gets the Network from cache.
        /// </summary>
        /// <returns></returns>
        public BearerNetwork[] GetNetworksFromCache()
        {
            // Triggers no scan; it returns null until ScanForNetworks has run successfully or
            // after a scan threw.
            return m_arrNetworksCache;
        }
        #endregion
    }

#endregion
}
