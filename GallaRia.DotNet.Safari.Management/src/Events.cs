/*
 * Shared enums and delegates for device detection, GPRS device activity and initialization,
 * GSM/GPRS/UMTS status, network selection mode, and the application-wide Zafari events.
 */
namespace GallaRia.DotNet.Safari.Management
{
    #region Device Events
    #region DeviceDetectHandler
    // Summary:
    //
    //      Returns the device type of the event
    #region EnumDetectDeviceType
    public enum DetectDeviceType
    {
        OEM = 0x0,
        DeviceNode = 0x1,
        Volume = 0x2,
        Port = 0x3,
        Net = 0x4
    }
    #endregion
    #region Broadcast Header Data
    /// <summary>
    /// Three int-sized fields in declaration order, since an enum is int-based by default. The
    /// struct can therefore be read from unmanaged memory as three 32-bit values.
    /// </summary>
    public struct BroadcastHeader
    {
        public int	Size;
        public DetectDeviceType DevType;
        public int	Reserved;

    }
    #endregion

    #region DeviceDetectEvent Handlers
    /// <summary>
    /// Takes only the event data; there is no sender parameter.
    /// </summary>
    public delegate void DeviceDetectEventHandler(DeviceDetectEventArgs e);
    

    #endregion
    #endregion
    #region DeviceActivityStatus
    /// <summary>
    /// Ordered stages of bringing a GPRS device up, with None at 0.
    /// </summary>
    public enum GPRSDeviceActivityStatus
    {
        None = 0,
        InitializingPort = 1,
        CheckingSIM = 2,
        ConfiguringSIM = 3,
        ConfiguringGSM = 4,
        ConfiguringGPRS = 5,
        ReadingSIM = 6,
        AttachingToNetwork = 7
    }
    #endregion
    #region DeviceInitStatus
    public enum DeviceInitStatus
    {
        NONE = 0,
        GPRS_SIM_NOT_PRESENT = 1,
        GPRS_SIM_PIN_REQD = 2,
        GPRS_SIM_PUK_REQD = 3,
        GPRS_SEARCHING_GPRS = 4,
        GPRS_CONFIGURING_SMS = 5,
        GPRS_NOT_ALLOWED = 6
    }
    #endregion

    /// <summary>
    /// The handler can write blnCanContinue, passing a decision back to the code that raised the
    /// event.
    /// </summary>
    public delegate void DeviceInitEventHandler(DeviceInitStatus enInitStatus, ref bool blnCanContinue);
    public delegate void DeviceActivityStatEventHandler(GPRSDeviceActivityStatus enStatus);
    /// <summary>
    /// Passes a numeric code together with its message text.
    /// </summary>
    public delegate void DeviceErrorEventHandler(int ErrorCode, string ErrorMsg);

    #endregion
    #region Network Status
    /// <summary>
    /// Unknown is 0; the GSM, GPRS and UMTS states run from 1 to 7.
    /// </summary>
    public enum GSM_GPRS_Status
    {
        Unknown = 0,
        GSM_Not_Available = 0x01,
        GSM_Available = 0x02,
        GPRS_Attached = 0x03,
        Searching_For_GSM = 0x04,
        Searching_For_UMTS = 0x05,
        UMTS_Available = 0x06,
        UMTS_Attached = 0x07
    }
    #endregion
    #region NetworkSelectionMode
    public enum NetworkSelMode
    {
        Automatic = 0,
        Manual = 1,
        Unknown = 2
    }
    #endregion

    #region Safari Events
    /// <summary>
    /// Only the first delegate follows the sender-and-args pattern; the others pass bearer names,
    /// counts or signal values directly.
    /// </summary>
    public delegate void ZafariEventHandler(object sender, ZafariEventArgs e);
    public delegate void ZafariNetworkAutoScanHandler(string strBearer, int intFoundNetworks);
    public delegate void ZafariNetworkStateChangedEventHandler(object objNetworkState);
    public delegate void ZafariSpecificSignalStrengthHandler(string strBearer, long lngSignalStrength);
    #endregion
}
