/*
 * Declares the contracts each bearer module implements: radio control, network and band selection,
 * the connection lifecycle with its events, device insertion and removal, and per-bearer
 * statistics for WLAN, LAN and GPRS. It also covers hardware identity and network auto-scanning,
 * along with the status enums these contracts use.
 */
using System;
using System.Collections;
using System.Management;

using GallaRia.DotNet.Safari.Modules;


namespace GallaRia.DotNet.Safari.Management
{
    #region Radio Management Interface
    /// <summary>
    /// RadioStrength is read-only, while RadioEnabled can be both read and switched.
    /// </summary>
    public interface IRadio
    {
        int RadioStrength
        {
            get;
        }
        bool RadioEnabled
        {
            get;
            set;
        }
    }

    #endregion

    #region Network Management
    /// <summary>
    /// Networks are offered and chosen as BearerNetwork objects. ActiveNetwork is a separate
    /// string, and SwitchToNetwork moves between bearer kinds by NetworkType.
    /// </summary>
    public interface INetworkSelection
    {
        
        BearerNetwork[] getListOfNetworks();
        void selectNetwork(BearerNetwork objNetwork);
        BearerNetwork getSelectedNetwork();
        NetworkSelMode NetworkSelectionMode{get;set;}
        string ActiveNetwork { get; set; }
        bool CanSwitchNetworks { get; }
        void SwitchToNetwork(NetworkType enType);
      
    }

    public interface IBandSelection
    {
        /// <summary>
        /// Bands come back in an untyped Hashtable, while getBand and setBand use an int.
        /// </summary>
        Hashtable getListOfBands();
        int getBand();
        void setBand(int intBand);
    }
    #endregion 

    #region Network Connection

    /// <summary>
    /// Passes both the state text and its numeric code, so handlers can match on either.
    /// </summary>
    public delegate void ConnectionStateChangeHandler(string strNewState, int intStateCode);
    /// <summary>
    /// Lifecycle changes are reported through the Connected, Disconnected and StateChanged events,
    /// not through return values; every method returns void.
    /// </summary>
    public interface IConnection
    {
        event EventHandler Connected;
        event EventHandler Disconnected;
        event ConnectionStateChangeHandler StateChanged;
        void Connect();
        void Disconnect();
        void PerformConnect();
        void PerformDisconnect();
        void AbortConnect();
        ConnectionStats ConnectionStatistics { get;}
        

    }
     #endregion


    #region Device Removable Interface
    /// <summary>
    /// Each check takes the two raw message parameters as IntPtr and returns the affected
    /// HardwareDevice.
    /// </summary>
    public interface IRemovableDevice
    {
        HardwareDevice IsDeviceRemoved( IntPtr ptrWParam, IntPtr ptrLParam );
        HardwareDevice IsDeviceInserted( IntPtr ptrWParam, IntPtr ptrLParam );
        bool RemoveDevice( HardwareDevice objHDev );
        bool AddDevice( HardwareDevice objHDev );
    }
    #endregion

    #region Network Stats
    #region WLan
    /// <summary>
    /// Numbering starts at 1, so default(WLAN_Status), which is 0, has no name.
    /// </summary>
    public enum WLAN_Status
    {
        WLAN_Connected = 1,
        WLAN_Disconnected = 2
    }

    public interface IWLan_Stats
    {
        void getNetworkStats();
        WLAN_Status WLanStatus
        {
            get;
            set;
        }

        /// <summary>
        /// All three values come back through out parameters.
        /// </summary>
        void getDHCPData(out bool blnDHCPEnabled, out string strDHCPServer, out string strIPAddress);
    }

    #endregion
    #region Lan
    /// <summary>
    /// Unknown is 0, so it is the default value of a LAN_Status field.
    /// </summary>
    public enum LAN_Status
    {
        Unknown = 0,
        LAN_Unplugged = 1,
        LAN_Plugged = 2,
        LAN_Disconnected = 3
    }
    public interface ILANStats
    {
        void getNetworkStats();
        LAN_Status LanStatus
        {
            get;
            set;
        }

        void getDHCPData(out bool blnDHCPEnabled, out string strDHCPServer, out string strIPAddress);
    }
    #endregion
    #region Gprs
    /// <summary>
    /// Both codes are unsigned and settable.
    /// </summary>
    public interface IGPRSNetwork
    {
        uint MCC
        {
            get;
            set;
        }

        uint MNC
        {
            get;
            set;
        }
    }
    #endregion
    /// <summary>
    /// HasVirtualPorts is an int, not a bool.
    /// </summary>
    public interface IHardwareDevice
    {
        string Bearer { get; set;}
        string HardwareId {get; set;}
        string DeviceDesc {get; set;}
        string Manufacturer { get; set; }
        string Driver { get; set; }
        string Port { get; set; }
        int HasVirtualPorts { get; set; }
    }

    public interface IGPRSHardwareDevice
    {
        string Firmware {get; set;}
        string IMEINo { get; set; }
        string SIMCardNo { get; set; }
        string TelephoneNo { get; set; }
    }

    public interface ILANNetwork
    {
        string MacAddress
        {
            get;
        }

        /// <summary>
        /// Unlike the read-only MacAddress, the TCP/IP settings can be replaced by callers.
        /// </summary>
        LanTCPIPInfo objTCPIPInfo
        {
            get;
            set;
        }

    }
    /// <summary>
    /// MacAddress is read-only, while RealMACAddress is a separate settable value.
    /// </summary>
    public interface IWLANNetwork
    {
        string SSID
        {
            get;
            set;
        }

        int Channel
        {
            get;
            set;
        }

        uint TransmitRate
        {
            get;
            set;
        }

        int SignalStrength
        {
            get;
            set;
        }

        int NetworkMode
        {
            get;
            set;
        }

        string MacAddress
        {
            get;
        }

        string RealMACAddress
        {
            get;
            set;
        }

        uint WEPEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Returns success as a bool and may write back intAuthMode and intWepStatus through ref.
        /// </summary>
        bool SetWepKey(string strKey, int intKeyIndex, ref int intAuthMode, ref int intWepStatus, bool bKeyType);

        bool RemoveWepKey();

    }



    /// <summary>
    /// Ten contiguous states from 0 to 9, with NoService as the default.
    /// </summary>
    public enum NetworkStatus
    {
        NoService = 0,
        Normal = 1,
        Forbidden = 2,
        Registered = 3,
        Home = 4,
        Weak = 5,
        Searching = 6,
        Unknown = 7,
        Available = 8,
        Current = 9
    }

    /// <summary>
    /// ScanForNetworks starts a scan, and GetNetworksFromCache returns stored results without
    /// starting one.
    /// </summary>
    public interface IAutoScanForNetworks
    {
        void ScanForNetworks();
        BearerNetwork[] GetNetworksFromCache();
        bool IsAutoScanning { get; }
        bool CanAutoScan { get; set; }
    }

    /// <summary>
    /// Codes and identifiers are unsigned numbers, while Network and Country are strings.
    /// getNetworkStats returns nothing, and the readings are exposed as properties.
    /// </summary>
    public interface IGPRSNetworkStats
    {
        uint ServiceStatus
        {
            get;
            set;
        }

        uint ServiceType
        {
            get;
            set;
        }

        uint RoamingType
        {
            get;
            set;
        }

        uint NetSelMode
        {
            get;
            set;
        }

        string Network
        {
            get;
            set;
        }

        string Country
        {
            get;
            set;
        }

        ulong MobCountryCode
        {
            get;
            set;
        }

        ulong MobNetworkCode
        {
            get;
            set;
        }

        ulong AreaCode
        {
            get;
            set;
        }

        ulong CellID
        {
            get;
            set;
        }

        void getNetworkStats();

        void attachToGPRS();

        /// <summary>
        /// Uses GSM_GPRS_Status from the event definitions, which covers GSM, GPRS and UMTS stages.
        /// </summary>
        GSM_GPRS_Status GPRSStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only, so callers can test it before calling attachToUMTS.
        /// </summary>
        bool SupportsUMTS
        {
            get;
        }

        void attachToUMTS();
    }
    #endregion
}
