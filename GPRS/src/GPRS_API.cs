/*
 * Routes each modem operation (connecting, network choice, signal, SMS, phone book, PIN and SIM)
 * to one of several driver classes, picked by comparing the static DevManufacturer string against
 * fixed maker names. Each public static method mirrors a driver method of the same name and shape,
 * forwards its arguments and ref or out parameters unchanged, and returns the driver's int result.
 * DevManufacturer is the only state the dispatch reads, so it must be set before any call, and a
 * null or unmatched value sends every call to GC75 in the final else. The shared modem object is
 * read only when attaching, to check roaming before the driver call.
 */
using System;

namespace GPRS
{
    /// <summary>
    /// This class is a wrapper for all the GPRS functions for different modems.
    /// It checks Manufacturer of the modem and accordingly calls that function
    /// in corresponding dll
    /// </summary>

    internal class GPRS_API
    {
        // To store the manufacturer name of the modem if needed
        public static string DevManufacturer;

        /// <summary>
        /// Static modem object shared by every caller. It is reachable both as this public field
        /// and through ModemReference, and both touch the same slot. In this class only AttachGPRS
        /// reads it. There it is cast explicitly to IGPRSNetworkStats, so any object stored here
        /// must implement that interface, or the cast throws InvalidCastException.
        /// </summary>
        public static GPRSModem m_objModem;
        /// <summary>
        /// Plain accessor over m_objModem with no checks or side effects. Assigning null here makes
        /// AttachGPRS return -1 for the maker whose attach branch checks the modem reference,
        /// without calling the driver.
        /// </summary>
        public static GPRSModem ModemReference
        {
            get { return m_objModem; }
            set { m_objModem = value; }
        }

        /// <summary>
        /// This function switches the network GSM or EDGE
        /// </summary>
        /// <param name="intNetworkType"></param>
        /// <returns></returns>
        public static int SwitchNetwork(int intNetworkType)
        {
            // Only one maker name reaches a driver here. For every other value of DevManufacturer,
            // null included, nothing is sent to the device and 0 is returned.
            int res = 0;
            // C# string == is an ordinal, case-sensitive comparison, so the stored name must match
            // the literal exactly. A different letter case or a trailing space falls through, and
            // here that means no driver call at all.
            if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SwitchNetwork(intNetworkType);
            // res keeps its starting 0 unless the single matching branch overwrites it with the
            // driver's code.
            return res;
        }
        

        /// <summary>
        /// This function reads SMS at a particular index from the modem
        /// </summary>
        /// <param name="uintIndex"></param>
        /// <param name="strDateTime"></param>
        /// <param name="strMobNo"></param>
        /// <param name="strData"></param>
        /// <returns></returns>
        public static int ReadSMS(uint uintIndex, ref string strDateTime,
            ref string strMobNo, ref string strData)
        {
            // The three ref strings go straight to the driver, which fills them for the message at
            // uintIndex. If a driver leaves a string alone, the caller keeps whatever it passed
            // in.
            int res = 0;
            // The chain is tested top to bottom, and the first exact match wins. A null
            // DevManufacturer matches none of the literals, so the call takes the final else and
            // goes to GC75.ReadSMS.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.ReadSMS(uintIndex, ref strDateTime,
                    ref strMobNo, ref strData);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.ReadSMS(uintIndex, ref strDateTime, ref strMobNo,
                    ref strData);
            else if (DevManufacturer == "Nokia")
            {
            }
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.ReadSMS(uintIndex, ref strDateTime, ref strMobNo,
                    ref strData);
            else if(DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.ReadSMS(uintIndex, ref strDateTime, ref strMobNo, 
                    ref strData);
            else
                res = GC75.ReadSMS(uintIndex, ref strDateTime,
                    ref strMobNo, ref strData);

            // The driver's code is passed back untouched, and this layer never interprets or
            // translates it.
            return res;
        }


        /// <summary>
        /// This function reads the count and max no. of SMS on the modem
        /// </summary>
        /// <param name="uintCount"></param>
        /// <param name="uintMax"></param>
        /// <returns></returns>
        public static int GetSMSCount(ref uint uintCount, ref uint uintMax)
        {
            // uintCount and uintMax are ref, so the matching driver writes its values straight
            // into the caller's variables. The caller's own values stay only if the driver leaves
            // them alone.
            int res = 0;
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetSmsCount(ref uintCount, ref uintMax);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetSmsCount(ref uintCount, ref uintMax);
            else if (DevManufacturer == "Nokia")
            {
                res = NokiaD211.GetSmsCount(ref uintCount, ref uintMax);
                uintCount = 1;
            }
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetSmsCount(ref uintCount, ref uintMax);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetSmsCount(ref uintCount, ref uintMax);
            else
                res = GC75.GetSmsCount(ref uintCount, ref uintMax);

            // The caller receives the driver's int unchanged, alongside whatever the driver wrote
            // to the two counters.
            return res;
        }


        /// <summary>
        /// This function sets com port for communication
        /// </summary>
        /// <param name="strPortName"></param>
        /// <returns></returns>
        public static int SetCommPort(string strPortName)
        {
            // The port name is forwarded as is, with no null or format check. Every maker has a
            // branch, and an unknown name still reaches GC75, so no path skips the driver.
            int res = 0;
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SetCommPort(strPortName);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SetCommPort(strPortName);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SetCommPort(strPortName);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SetCommPort(strPortName);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SetCommPort(strPortName);
            else
                res = GC75.SetCommPort(strPortName);
            // There is no fallback or retry if the port cannot be set; the driver's code is the
            // whole answer.
            return res;
        }


        /// <summary>
        /// This function initializes the modem
        /// </summary>
        /// <returns></returns>
        public static int InitializeModem()
        {
            // The maker is read at call time, not stored per driver. So DevManufacturer should
            // already hold its final value when this runs.
            int res = 0;

            // If DevManufacturer changes between this call and later ones, those later calls
            // dispatch to a different driver than the one initialised here. Example: initialise
            // under "WCM", then set the name to null, and the next ReadSMS goes to GC75.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.InitializeModem();
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.InitializeModem();
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.InitializeModem();
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.InitializeModem();
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.InitializeModem();
            else
                res = GC75.InitializeModem();

            // The driver's result is returned without any record of which driver ran or whether it
            // succeeded.
            return res;
        }


        /// <summary>
        /// This function Deinitializes the modem
        /// </summary>
        /// <returns></returns>
        public static int DeInitializeModem()
        {
            // This dispatches on the same DevManufacturer as InitializeModem. It reaches the same
            // driver only if the field has not been changed in between.
            int res = 0;
            // Every maker name has a real driver call here, and unknown or null names go to
            // GC75.DeInitializeModem.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.DeInitializeModem();
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.DeInitializeModem();
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.DeInitializeModem();
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.DeInitializeModem();
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.DeInitializeModem();
            else
                res = GC75.DeInitializeModem();
            // No state in this class is reset on deinitialisation. DevManufacturer and m_objModem
            // keep their values for any later calls.
            return res;
        }


        /// <summary>
        /// This function enables the modem
        /// </summary>
        /// <param name="blnEnable"></param>
        /// <returns></returns>
        public static int EnableModem(bool blnEnable)
        {
            // One driver method handles both directions: blnEnable is forwarded unchanged, so true
            // and false take the same branch.
            int res = 0;
            // Dispatch is identical to the other methods. Every name reaches a driver, and
            // unmatched ones reach GC75.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.EnableModem(blnEnable);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.EnableModem(blnEnable);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.EnableModem(blnEnable);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.EnableModem(blnEnable);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.EnableModem(blnEnable);
            else
                res = GC75.EnableModem(blnEnable);

            // The driver's code comes back as is.
            return res;
        }


        /// <summary>
        /// This function enables the notifications from the modem
        /// </summary>
        /// <param name="blnEable"></param>
        /// <returns></returns>
        public static int EnableNotifications(bool blnEable)
        {
            int res = 0;
            return res;
        }


        /// <summary>
        /// This funcion resets the modem
        /// </summary>
        /// <returns></returns>
        public static int ResetModem()
        {
            // Every maker name leads to a driver reset, and the result code is returned with no
            // follow-up such as reinitialising or re-reading state.
            int res = 0;
            // The matched driver alone decides what a reset does, and this layer keeps no record
            // of it.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.ResetModem();
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.ResetModem();
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.ResetModem();
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.ResetModem();
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.ResetModem();
            else
                res = GC75.ResetModem();
            // After a reset, DevManufacturer and the shared modem object are left exactly as they
            // were.
            return res;
        }


        /// <summary>
        /// This function connects or disconnects GPRS
        /// </summary>
        /// <param name="uintProfileId"></param>
        /// <param name="blnConnect"></param>
        /// <param name="uintTimeoutMultiple"></param>
        /// <returns></returns>
        public static int Connect(uint uintProfileId, bool blnConnect, uint uintTimeoutMultiple)
        {
            // The profile id, the connect or disconnect flag and the timeout multiple all go to
            // the driver unchanged. This layer adds no timing, retry or state tracking of its own.
            int res = 0;
            // The same call connects or disconnects depending on blnConnect, so one branch per
            // maker covers both actions.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.Connect(uintProfileId, blnConnect, uintTimeoutMultiple);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.Connect(uintProfileId, blnConnect, uintTimeoutMultiple);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.Connect(uintProfileId, blnConnect, uintTimeoutMultiple);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.Connect(uintProfileId, blnConnect, uintTimeoutMultiple);
            else if (DevManufacturer == "Novatel Wireless Inc")
            {
            }
            else
                res = GC75.Connect(uintProfileId, blnConnect, uintTimeoutMultiple);
            // res starts at 0 and keeps that value whenever the chosen branch assigns nothing.
            return res;
        }


        /// <summary>
        /// This function list all the networks available
        /// </summary>
        /// <param name="netList"></param>
        /// <param name="intStructNeeded"></param>
        /// <param name="uintTimeoutMultiple"></param>
        /// <returns></returns>
        public static int ListNetworks(out IntPtr netList, ref int intStructNeeded
            , uint uintTimeoutMultiple)
        {
            // netList is an out parameter, so C# requires it to be assigned on every path. That
            // holds because each branch, the final else included, calls a driver method that
            // itself takes netList as out.
            int res = 0;
            // intStructNeeded is ref: the caller's value goes in and the driver's value comes
            // back. The pointer in netList is produced by the driver, and this method neither
            // reads the memory behind it nor frees it.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.ListNetworks(out netList, ref intStructNeeded
                    , uintTimeoutMultiple);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.ListNetworks(out netList, ref intStructNeeded
                    , uintTimeoutMultiple);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.ListNetworks(out netList, ref intStructNeeded
                    , uintTimeoutMultiple);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.ListNetworks(out netList, ref intStructNeeded
                    , uintTimeoutMultiple);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.ListNetworks(out netList, ref intStructNeeded
                    , uintTimeoutMultiple);
            else
                res = GC75.ListNetworks(out netList, ref intStructNeeded
                    , uintTimeoutMultiple);

            // The returned code and the pointer are independent outputs. The caller gets both
            // exactly as the driver left them.
            return res;
        }


        /// <summary>
        /// This function selects the network
        /// </summary>
        /// <param name="uintMCC"></param>
        /// <param name="uintMNC"></param>
        /// <param name="uintTimeoutMultiple"></param>
        /// <returns></returns>
        public static int SelectNetwork(uint uintMCC, uint uintMNC, uint uintTimeoutMultiple)
        {
            // The country and network codes travel as two separate unsigned values, with the
            // timeout multiple alongside. Nothing here validates or combines them.
            int res = 0;
            // Every maker has a branch, and unknown names reach GC75.SelectNetwork.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SelectNetwork(uintMCC, uintMNC, uintTimeoutMultiple);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SelectNetwork(uintMCC, uintMNC, uintTimeoutMultiple);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SelectNetwork(uintMCC, uintMNC, uintTimeoutMultiple);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SelectNetwork(uintMCC, uintMNC, uintTimeoutMultiple);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SelectNetwork(uintMCC, uintMNC, uintTimeoutMultiple);
            else
                res = GC75.SelectNetwork(uintMCC, uintMNC, uintTimeoutMultiple);
            // The driver's result is returned unchanged.
            return res;
        }


        /// <summary>
        /// This function gets whether a netwok is selected
        /// </summary>
        /// <param name="uintMode"></param>
        /// <param name="strOperator"></param>
        /// <returns></returns>
        public static int GetNetSelMode(ref uint uintMode, ref string strOperator)
        {
            // Both uintMode and strOperator are ref, so the driver can replace the caller's string
            // as well as set the mode number.
            int res = 0;
            // Same first-exact-match dispatch as the rest of the class, with GC75 as the fallback.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetNetSelMode(ref uintMode, ref strOperator);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetNetSelMode(ref uintMode, ref strOperator);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetNetSelMode(ref uintMode, ref strOperator);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetNetSelMode(ref uintMode, ref strOperator);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetNetSelMode(ref uintMode, ref strOperator);
            else
                res = GC75.GetNetSelMode(ref uintMode, ref strOperator);
            // The int returned is the driver's status code, separate from the mode value written
            // through the ref parameter.
            return res;
        }


        /// <summary>
        /// This function gets lot of network status information
        /// </summary>
        /// <param name="uintServiceStatus"></param>
        /// <param name="uintServiceType"></param>
        /// <param name="uintRoamingType"></param>
        /// <param name="uintNetSelMode"></param>
        /// <param name="strCountry"></param>
        /// <param name="strNetwork"></param>
        /// <param name="ulngMobCntryCode"></param>
        /// <param name="ulngMobNetCode"></param>
        /// <param name="ulngAreaCode"></param>
        /// <param name="ulngCellID"></param>
        /// <returns></returns>
        public static int GetNetworkStatus
            (ref uint uintServiceStatus, ref uint uintServiceType, ref uint uintRoamingType
            , ref uint uintNetSelMode, string strCountry,
            string strNetwork, ref ulong ulngMobCntryCode, ref ulong ulngMobNetCode,
            ref ulong ulngAreaCode, ref ulong ulngCellID)
        {
            // strCountry and strNetwork are passed by value. A string parameter can only be
            // reassigned locally, so nothing the driver assigns to them reaches the caller's
            // variables. The other eight values are ref and come back from the driver.
            int res = 0;
            uint uintMobCntryCode = 0, uintMobNetCode = 0, uintAreaCode = 0, uintCellID = 0;
            // Every branch forwards all ten arguments in the same order. A driver whose parameter
            // list was reordered would silently swap values, because the types repeat.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetNetworkStatus(ref uintServiceStatus, ref uintServiceType,
                    ref uintRoamingType, ref uintNetSelMode, strCountry, strNetwork,
                    ref uintMobCntryCode, ref uintMobNetCode, ref uintAreaCode, ref uintCellID);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetNetworkStatus(ref uintServiceStatus, ref uintServiceType,
                    ref uintRoamingType, ref uintNetSelMode, strCountry, strNetwork,
                    ref uintMobCntryCode, ref uintMobNetCode, ref uintAreaCode, ref uintCellID);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetNetworkStatus(ref uintServiceStatus, ref uintServiceType,
                    ref uintRoamingType, ref uintNetSelMode, strCountry, strNetwork,
                    ref uintMobCntryCode, ref uintMobNetCode, ref uintAreaCode, ref uintCellID);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetNetworkStatus(ref uintServiceStatus, ref uintServiceType,
                    ref uintRoamingType, ref uintNetSelMode, strCountry, strNetwork,
                    ref uintMobCntryCode, ref uintMobNetCode, ref uintAreaCode, ref uintCellID);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetNetworkStatus(ref uintServiceStatus, ref uintServiceType,
                    ref uintRoamingType, ref uintNetSelMode, strCountry, strNetwork,
                    ref uintMobCntryCode, ref uintMobNetCode, ref uintAreaCode, ref uintCellID);
            else
                res = GC75.GetNetworkStatus(ref uintServiceStatus, ref uintServiceType,
                    ref uintRoamingType, ref uintNetSelMode, strCountry, strNetwork,
                    ref uintMobCntryCode, ref uintMobNetCode, ref uintAreaCode, ref uintCellID);
            ulngMobCntryCode = uintMobCntryCode;
            ulngMobNetCode = uintMobNetCode;
            ulngAreaCode = uintAreaCode;
            ulngCellID = uintCellID;
            // The driver's int is returned unchanged, alongside the eight ref values it filled.
            return res;
        }


        /// <summary>
        /// This function gets signal strength
        /// </summary>
        /// <param name="lngRssi"></param>
        /// <param name="lngBer"></param>
        /// <returns></returns>
        public static int GetRssi(ref long lngRssi, ref long lngBer)
        {
            // res is declared with no starting value. This compiles because every path, ending
            // with the unconditional else, assigns it before the return.
            int res;
            int intRssi = 0, intBer = 0;
            
            // lngRssi and lngBer are ref. Their units and ranges are whatever the chosen driver
            // reports, with no scaling or clamping in this layer.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetRssi(ref intRssi, ref intBer);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetRssi(ref intRssi, ref intBer);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetRssi(ref intRssi, ref intBer);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetRssi(ref intRssi, ref intBer);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetRssi(ref intRssi, ref intBer);
            else
                res = GC75.GetRssi(ref intRssi, ref intBer);
            lngRssi = intRssi;
            lngBer = intBer;
            // Whatever the driver returned is handed back as is.
            return res;
        }

        /// <summary>
        /// This function gets session status and other data
        /// </summary>
        /// <param name="blnISActive"></param>
        /// <param name="blnValidQOS"></param>
        /// <param name="uintMeanThroughPut"></param>
        /// <param name="uintPeakThroughPut"></param>
        /// <param name="uintInactivityReason"></param>
        /// <returns></returns>
        public static int GetSessionStatus( ref bool blnISActive,ref bool blnValidQOS,
            ref uint uintMeanThroughPut, ref uint uintPeakThroughPut,
            ref uint uintInactivityReason)
        {
             int res = 0;
             return res;
        }
    
        /// <summary>
        /// This funtion gets datarate
        /// </summary>
        /// <param name="uintDwnLnk"></param>
        /// <param name="uintUpLnk"></param>
        /// <returns></returns>
        public static int GetDataRate(ref uint uintDwnLnk, ref uint uintUpLnk)
        {
            // Only four maker names call a driver here. Every other value, "WCM" and null among
            // them, takes the else branch: both rates are written as 0 and the method returns 0.
            int res = 0;
            // The chain starts one maker later than in the other methods, so "WCM" is not tested
            // at all and falls to the else.
            if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetDataRate(ref uintDwnLnk, ref uintUpLnk);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetDataRate(ref uintDwnLnk, ref uintUpLnk);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetDataRate(ref uintDwnLnk, ref uintUpLnk);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetDataRate(ref uintDwnLnk, ref uintUpLnk);
            else
            {
                uint uintTemp = 0;
                uintTemp = uintDwnLnk = 0;
                uintTemp = uintUpLnk = 0;
            }
            // On the else path res is still its starting 0, because no driver was called.
            return res;
        }

        /// <summary>
        /// This function sets the GPRS profile
        /// </summary>
        /// <param name="objProfile"></param>
        /// <param name="uintPID"></param>
        /// <returns></returns>
        public static int SetProfile(ref InternalSafariProfile objProfile, uint uintPID)
        {
            // objProfile is ref, so the driver may change the caller's profile or substitute a new
            // one. uintPID is passed by value.
            int res = 0;
            // Each maker has its own driver call, and unknown names go to GC75.SetProfile.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SetProfile(ref objProfile, uintPID);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SetProfile(ref objProfile, uintPID);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SetProfile(ref objProfile, uintPID);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SetProfile(ref objProfile, uintPID);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SetProfile(ref objProfile, uintPID);
            else
                res = GC75.SetProfile(ref objProfile, uintPID);
            // The driver's code comes back unchanged.
            return res;
        }


        /// <summary>
        /// This function gets the operating mode
        /// </summary>
        /// <param name="uintMode"></param>
        /// <returns></returns>
        public static int GetOperatingMode(ref uint uintMode)
        {
            // uintMode goes by ref to each driver, which fills it with the current mode.
            int res = 0;
            // Every maker has a branch, and the final else sends unknown or null names to GC75.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetOperatingMode(ref uintMode);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetOperatingMode(ref uintMode);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetOperatingMode(ref uintMode);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetOperatingMode(ref uintMode);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetOperatingMode(ref uintMode);
            else
                res = GC75.GetOperatingMode(ref uintMode);

            return res;
        }


        /// <summary>
        /// This function sets operating mode
        /// </summary>
        /// <param name="uintMode"></param>
        /// <returns></returns>
        public static int SetOperatingMode(uint uintMode)
        {
            // Uses the same dispatch as GetOperatingMode. The mode number is sent unchanged, with
            // no range check here.
            int res = 0;
            // There is no read-back after setting; a caller wanting to confirm the mode must make
            // a separate query.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SetOperatingMode(uintMode);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SetOperatingMode(uintMode);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SetOperatingMode(uintMode);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SetOperatingMode(uintMode);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SetOperatingMode(uintMode);
            else
                res = GC75.SetOperatingMode(uintMode);
            // The driver's result is returned as is.
            return res;
        }


        /// <summary>
        /// This function gets lot of card information
        /// </summary>
        /// <param name="objCardInfo"></param>
        /// <returns></returns>
        public static int GetCardInfo(InternalCardInformation objCardInfo)
        {
            // The same objCardInfo argument goes to whichever driver matches. This layer neither
            // inspects nor fills any of its contents.
            int res = 0;
            // Every maker name has a driver, with GC75 for unknown or null names.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetCardInfo(objCardInfo);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetCardInfo(objCardInfo);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetCardInfo(objCardInfo);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetCardInfo(objCardInfo);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetCardInfo(objCardInfo);
            else
                res = GC75.GetCardInfo(objCardInfo);

            // Only the driver's code is returned. Any card details are whatever the driver placed
            // in the object it was given.
            return res;
        }


        /// <summary>
        /// This function gets whether radio state is on
        /// </summary>
        /// <param name="blnIsOn"></param>
        /// <returns></returns>
        public static int GetRadioON(ref bool blnIsOn)
        {
            // blnIsOn is ref and is set by the driver for most makers.
            int res = 0;
            // Dispatch follows the usual order, with one maker answered without a driver call.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetRadioON(ref blnIsOn);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetRadioON(ref blnIsOn);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetRadioON(ref blnIsOn);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetRadioON(ref blnIsOn);
            else if (DevManufacturer == "Novatel Wireless Inc")
            {
                // For this maker the device is not queried: the radio is always reported as on and
                // 0 is returned.
                res = 0; blnIsOn = true;
            }
            else
                res = GC75.GetRadioON(ref blnIsOn);
            // res holds either the driver's code or the fixed 0 from the branch that answers
            // locally.
            return res;
        }


        /// <summary>
        /// This function gets band
        /// </summary>
        /// <param name="uintBand"></param>
        /// <returns></returns>
        public static int GetBand(ref uint uintBand)
        {
            // uintBand is ref, so the current band comes back through it. The numeric band codes
            // are the driver's and are not translated here.
            int res = 0;
            // Every maker has a driver call, and unknown names reach GC75.GetBand.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetBand(ref uintBand);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetBand(ref uintBand);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetBand(ref uintBand);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetBand(ref uintBand);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetBand(ref uintBand);
            else
                res = GC75.GetBand(ref uintBand);
            // The driver's result is returned unchanged.
            return res;
        }


        /// <summary>
        /// This function sets band
        /// </summary>
        /// <param name="uintBand"></param>
        /// <returns></returns>
        public static int SetBand(uint uintBand)
        {
            // The band code goes to the driver unchanged, with no range check in this layer.
            int res = 0;
            // Same maker chain as GetBand, so a set followed by a get reaches the same driver
            // while DevManufacturer is unchanged.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SetBand(uintBand);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SetBand(uintBand);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SetBand(uintBand);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SetBand(uintBand);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SetBand(uintBand);
            else
                res = GC75.SetBand(uintBand);
            // The driver's code is returned as is.
            return res;
        }


        /// <summary>
        /// This function gets error description
        /// </summary>
        /// <param name="strErrorCode"></param>
        /// <returns></returns>
        public static int GetError(ref string strErrorCode)
        {
            // strErrorCode is ref, so the driver can replace it with its own text. The int
            // returned is separate from that text.
            int res = 0;
            // Every maker has a driver call, with GC75 handling unknown or null names.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetError(ref strErrorCode);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetError(ref strErrorCode);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetError(ref strErrorCode);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetError(ref strErrorCode);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetError(ref strErrorCode);
            else
                res = GC75.GetError(ref strErrorCode);

            // Both the replaced string and the driver's int reach the caller.
            return res;
        }


        /// <summary>
        /// This function configures the modem for SMS
        /// </summary>
        /// <returns></returns>
        public static int ConfigureSMS()
        {
            // This takes no arguments. Whatever SMS setup is done lives entirely in the matched
            // driver.
            int res = 0;

            // Every maker name has a driver call here, so no name skips the setup.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.ConfigureSMS();
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.ConfigureSMS();
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.ConfigureSMS();
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.ConfigureSMS();
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.ConfigureSMS();
            else
                res = GC75.ConfigureSMS();

            // The driver's result is returned unchanged.
            return res;
        }


        /// <summary>
        /// This function deletes an SMS
        /// </summary>
        /// <param name="uintNo"></param>
        /// <returns></returns>
        public static int DeleteSMS(uint uintNo)
        {
            // uintNo is passed straight to the driver as the message to remove. It is not checked
            // here against the maximum reported by GetSMSCount.
            int res = 0;

            // Dispatch covers every maker, and unknown names go to GC75.DeleteSMS.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.DeleteSMS(uintNo);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.DeleteSMS(uintNo);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.DeleteSMS(uintNo);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.DeleteSMS(uintNo);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.DeleteSMS(uintNo);
            else
                res = GC75.DeleteSMS(uintNo);

            // The driver's code is returned as is.
            return res;
        }


        /// <summary>
        /// ptrSMSList is out and is assigned on every path, because each branch calls a driver that
        /// takes it as out. uintMaxDataSize goes in by value, and uintCount is ref in both
        /// directions. The memory behind the returned pointer comes from the driver and is not
        /// released here.
        /// </summary>
        public static int GetUnreadList(out IntPtr ptrSMSList, uint uintMaxDataSize,ref uint uintCount)

        {
            // res is overwritten in every branch, since every maker, the fallback included, calls
            // a driver.
            int res = 0;

            // The usual first-match chain applies, with GC75 as the fallback for unknown or null
            // names.
            if (DevManufacturer == "WCM")
               res = OptionGlobetrotter.GetUnreadList(out ptrSMSList, uintMaxDataSize, ref uintCount);
            else if (DevManufacturer == "Sierra Wireless Inc")
               res = Sierra.GetUnreadList(out ptrSMSList, uintMaxDataSize, ref uintCount);
            else if (DevManufacturer == "Nokia")
               res = NokiaD211.GetUnreadList(out ptrSMSList, uintMaxDataSize, ref uintCount);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
               res = LightSpeed.GetUnreadList(out ptrSMSList, uintMaxDataSize, ref uintCount);
            else if (DevManufacturer == "Novatel Wireless Inc")
               res = Novatel.GetUnreadList(out ptrSMSList, uintMaxDataSize,  ref uintCount);
            else
               res = GC75.GetUnreadList(out ptrSMSList, uintMaxDataSize, ref uintCount);

            // The pointer, the count and the code all come back exactly as the driver set them.
            return res;
        }


        /// <summary>
        /// This function sends an SMS
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="strAddress"></param>
        /// <param name="uintRefNo"></param>
        /// <returns></returns>
        public static int SendSMS(string strText, string strAddress, ref uint uintRefNo)
        {
            // res is always replaced by a driver call below, because every branch sends.
            int res = 0;
            // uintRefNo is cleared first. So the caller gets 0, rather than its own earlier value,
            // whenever the chosen driver does not assign it.
            uintRefNo = 0;
            // The "GPRS+Wireless_LAN" driver's SendSMS takes only the text and the reference
            // number, so strAddress is not forwarded on that path.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SendSMS(strText, strAddress, ref uintRefNo);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SendSMS(strText, strAddress, ref uintRefNo);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SendSMS(strText, strAddress, ref uintRefNo);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SendSMS(strText,  ref uintRefNo);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SendSMS(strText, strAddress, ref uintRefNo);
            else
                res = GC75.SendSMS(strText, strAddress, ref uintRefNo);

            // The driver's code is returned, and uintRefNo holds the driver's value or the 0 set
            // above.
            return res;
        }


        /// <summary>
        /// This function gets the recepion number
        /// </summary>
        /// <param name="uintRecpt"></param>
        /// <param name="strPhoneNo"></param>
        /// <returns></returns>
        public static int GetRcptNo(ref uint uintRecpt, ref string strPhoneNo)
        {
            // Every branch assigns res from a driver, so the starting 0 is always replaced.
            int res = 0;
            // uintRecpt is reset to 0 before dispatch, so a driver that never writes it still
            // yields 0. strPhoneNo keeps the caller's value unless the driver changes it.
            uintRecpt = 0;
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetRcptNo(ref uintRecpt, ref strPhoneNo);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetRcptNo(ref uintRecpt, ref strPhoneNo);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetRcptNo(ref uintRecpt, ref strPhoneNo);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetRcptNo(ref uintRecpt, ref strPhoneNo);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetRcptNo(ref uintRecpt, ref strPhoneNo);
            else
                res = GC75.GetRcptNo(ref uintRecpt, ref strPhoneNo);
            // Both ref values and the driver's int come back to the caller.
            return res;
        }


        /// <summary>
        /// This function gets sim status
        /// </summary>
        /// <returns></returns>
        public static int GetSimStatus()
        {
            // The SIM state is carried entirely in the returned int. There are no out parameters,
            // so its meaning comes from the driver's codes.
            int res = 0;
            // Every maker has a driver call, with GC75 for unknown names.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetSimStatus();
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetSimStatus();
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetSimStatus();
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetSimStatus();
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetSimStatus();
            else
                res = GC75.GetSimStatus();
            // The driver's value is returned without interpretation.
            return res;
        }


        /// <summary>
        /// This function checks whether any PIN is required
        /// </summary>
        /// <param name="strPinStatus"></param>
        /// <returns></returns>
        public static int NeedSimPin(ref string strPinStatus)
        {
            // strPinStatus is ref and receives the driver's status text. The int result is
            // forwarded separately.
            int res = 0;
            // Every maker name leads to a driver, with the usual GC75 fallback.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.NeedSimPin(ref strPinStatus);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.NeedSimPin(ref strPinStatus);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.NeedSimPin(ref strPinStatus);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.NeedSimPin(ref strPinStatus);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.NeedSimPin(ref strPinStatus);
            else
                res = GC75.NeedSimPin(ref strPinStatus);
            // The text and the code are independent outputs, both set by the driver.
            return res;
        }


        /// <summary>
        /// This function changes PIN
        /// </summary>
        /// <param name="strOldPin"></param>
        /// <param name="strNewPin"></param>
        /// <returns></returns>
        public static int ChangePin(string strOldPin, string strNewPin)
        {
            // Both PIN strings go to the driver as given, with no length or null check here.
            int res = 0;
            // The "GPRS+Wireless_LAN" name is tested before the third maker, unlike in the other
            // methods. The names are distinct exact strings, so this order changes nothing about
            // which driver is picked.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.ChangePin(strOldPin, strNewPin);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.ChangePin(strOldPin, strNewPin);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.ChangePin(strOldPin, strNewPin);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.ChangePin(strOldPin, strNewPin);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.ChangePin(strOldPin, strNewPin);
            else
                res = GC75.ChangePin(strOldPin, strNewPin);
            // The driver's result is returned unchanged.
            return res;
        }


        /// <summary>
        /// This function enables or disables sim lock
        /// </summary>
        /// <param name="blnEnable"></param>
        /// <param name="strPin"></param>
        /// <returns></returns>
        public static int EnableSimLock(bool blnEnable, string strPin)
        {
            // blnEnable chooses between locking and unlocking, and strPin is forwarded with it.
            // Neither value is checked here.
            int res = 0;
            // Every maker has a driver call, with GC75 as the fallback.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.EnableSimLock(blnEnable, strPin);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.EnableSimLock(blnEnable, strPin);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.EnableSimLock(blnEnable, strPin);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.EnableSimLock(blnEnable, strPin);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.EnableSimLock(blnEnable, strPin);
            else
                res = GC75.EnableSimLock(blnEnable, strPin);
            // The driver's code is returned as is.
            return res;
        }


        /// <summary>
        /// This function enters PIN
        /// </summary>
        /// <param name="strPin1"></param>
        /// <param name="strPin2"></param>
        /// <returns></returns>
        public static int EnterPin(string strPin1, string strPin2)
        {
            // The public name is EnterPin, but every driver exposes EnterPIN. Both strings are
            // forwarded in the same order, so whatever the caller puts in strPin2, null included,
            // reaches the driver as given.
            int res = 0;
            // The usual exact-match chain applies. Unknown names reach GC75.EnterPIN.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.EnterPIN(strPin1, strPin2);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.EnterPIN(strPin1, strPin2);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.EnterPIN(strPin1, strPin2);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.EnterPIN(strPin1, strPin2);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.EnterPIN(strPin1, strPin2);
            else
                res = GC75.EnterPIN(strPin1, strPin2);
            // The driver's code is returned unchanged.
            return res;
        }
        

        /// <summary>
        /// This function gets service centre number
        /// </summary>
        /// <param name="strSCNo"></param>
        /// <returns></returns>
        public static int GetServiceCentreNumber(ref string strSCNo)
        {
            // strSCNo is ref and comes back holding the driver's value. The caller's original
            // string remains if the driver does not assign it.
            int res = 0;
            // Every maker name has a driver call here.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetServiceCentreNumber(ref strSCNo);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetServiceCentreNumber(ref strSCNo);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetServiceCentreNumber(ref strSCNo);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetServiceCentreNumber(ref strSCNo);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetServiceCentreNumber(ref strSCNo);
            else
                res = GC75.GetServiceCentreNumber(ref strSCNo);
            // The driver's result is returned as is.
            return res;
        }


        /// <summary>
        /// This function sets service centre number
        /// </summary>
        /// <param name="strSCNo"></param>
        /// <returns></returns>
        public static int SetServiceCentreNumber(string strSCNo)
        {
            // The number string is passed by value, with no formatting or validation in this
            // layer.
            int res = 0;
            // Same maker chain as GetServiceCentreNumber, so reading after writing reaches the
            // same driver while DevManufacturer is unchanged.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SetServiceCentreNumber(strSCNo);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SetServiceCentreNumber(strSCNo);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SetServiceCentreNumber(strSCNo);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SetServiceCentreNumber(strSCNo);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SetServiceCentreNumber(strSCNo);
            else
                res = GC75.SetServiceCentreNumber(strSCNo);
            // The driver's code is returned unchanged.
            return res;
        }


        /// <summary>
        /// This function sets SMS validity
        /// </summary>
        /// <param name="uintValue"></param>
        /// <param name="blnReport"></param>
        /// <param name="intMessageClass"></param>
        /// <returns></returns>
        public static int SetSMSValidity(uint uintValue, bool blnReport,int intMessageClass)
        {
            // Three settings travel in one call: the validity value, the report flag and the
            // message class as a signed int. All go unchanged to the driver.
            int res = 0;
            // Every maker has a branch, with GC75 for unknown or null names.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SetSMSValidity(uintValue, blnReport,intMessageClass);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SetSMSValidity(uintValue, blnReport,intMessageClass);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SetSMSValidity(uintValue, blnReport,intMessageClass);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SetSMSValidity(uintValue, blnReport, intMessageClass);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SetSMSValidity(uintValue, blnReport, intMessageClass);
            else
                res = GC75.SetSMSValidity(uintValue, blnReport, intMessageClass);

            // The driver's result is returned as is.
            return res;
        }


        /// <summary>
        /// This function attaches GPRS
        /// </summary>
        /// <returns></returns>
        public static int AttachGPRS()
        {
            // res stays 0 only if a branch assigns nothing. Every path here either calls a driver
            // or sets -1.
            int res = 0;
            // In the branch with extra checks, each else binds to the nearest unmatched if. With
            // no modem reference, res is -1. With the reference's RoamingType equal to 2, res is
            // also -1. Only otherwise is the driver called. The outer else still pairs with the
            // maker test, so unknown names reach GC75. Example: modem set with RoamingType 0, the
            // driver attaches; RoamingType 2, -1 and no device call.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.AttachGPRS();
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.AttachGPRS();
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.AttachGPRS();
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.AttachGPRS();
            else if (DevManufacturer == "Novatel Wireless Inc")
                if(m_objModem != null)
                    if(((GallaRia.DotNet.Safari.Management.IGPRSNetworkStats)m_objModem).RoamingType != 2)
                        res = Novatel.AttachGPRS();
                    else
                        res = -1;
                else
                    res = -1;
            else
                res = GC75.AttachGPRS();
                
            // A -1 may be produced by this method itself rather than by a driver. This happens
            // only for the maker whose branch checks the modem reference and roaming type.
            return res;
        }


        /// <summary>
        /// This function sets the phone book memory
        /// </summary>
        /// <param name="strStorageName"></param>

        /// <returns></returns>
        public static int SetPhoneBookMemory(String strStorageName)
        {
            // The storage name is forwarded unchanged. The count, list, read and write phone-book
            // methods below dispatch on the same maker, so they reach the driver that received
            // this setting.
            int res = 0;
            // Every maker has a driver call, with GC75 as the fallback.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.SetPhoneBookMemory(strStorageName);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.SetPhoneBookMemory(strStorageName);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.SetPhoneBookMemory(strStorageName);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.SetPhoneBookMemory(strStorageName);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.SetPhoneBookMemory(strStorageName);
            else
                res = GC75.SetPhoneBookMemory(strStorageName);

            // The driver's code is returned as is.
            return res;
        }
       

        /// <summary>
        /// This function gets the current entries count in the phone book memory
        /// </summary>
        /// <param name="uintCount"></param>
        /// <param name="uintTotal"></param>
        /// <returns></returns>
        public static int GetCurrentEntriesCount(ref uint uintCount, ref uint uintTotal)
        {
            // Both counters are ref and are filled by the driver, overwriting whatever the caller
            // passed in.
            int res = 0;
            // The usual exact-match chain applies, ending at GC75.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetCurrentEntriesCount(ref uintCount, ref uintTotal);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetCurrentEntriesCount(ref uintCount, ref uintTotal);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetCurrentEntriesCount(ref uintCount, ref uintTotal);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetCurrentEntriesCount(ref uintCount, ref uintTotal);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetCurrentEntriesCount(ref uintCount, ref uintTotal);
            else
                res = GC75.GetCurrentEntriesCount(ref uintCount, ref uintTotal);

            // The driver's result is returned unchanged.
            return res;            
        }


        /// <summary>
        /// This function gets the current entries list in the phone book memory
        /// </summary>
        /// <param name="pbList"></param>
        /// <param name="uintCount"></param>
        /// <param name="uintTotal"></param>
        /// <returns></returns>
        public static int GetCurrentEntriesList(out IntPtr pbList ,ref uint uintCount,
            ref uint uintTotal)
        {
            // pbList is out and is assigned on every path through the driver call. uintCount and
            // uintTotal are ref and travel in both directions.
            int res = 0;
            // Every maker has a branch. The pointer's memory belongs to whatever the driver set
            // up, and nothing here frees it.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetCurrentEntriesList(out pbList, 
                    ref uintCount, ref uintTotal);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetCurrentEntriesList(out pbList, ref uintCount,
                    ref uintTotal);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetCurrentEntriesList(out pbList, ref uintCount,
                    ref uintTotal);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetCurrentEntriesList(out pbList, ref uintCount,
                    ref uintTotal);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetCurrentEntriesList(out pbList, ref uintCount,
                    ref uintTotal);
            else
                res = GC75.GetCurrentEntriesList(out pbList, ref uintCount,
                    ref uintTotal);

            // The pointer, the two counters and the code come back exactly as the driver left
            // them.
            return res;
        }


        /// <summary>
        /// This function gets the stats of the entry
        /// </summary>
        /// <param name="uintNumberLen"></param>
        /// 
        /// <param name="uintNameLen"></param>
        /// 
        /// <returns></returns>
        public static int GetEntryStats(ref uint uintNumberLen, ref uint uintNameLen)
        {
            // The two lengths are ref and are set by the driver. This layer does not combine them
            // or check their range.
            int res = 0;
            // Every maker name has a driver call, with GC75 for unknown names.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.GetEntryStats(ref uintNumberLen,
                    ref uintNameLen);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.GetEntryStats(ref uintNumberLen, ref uintNameLen);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.GetEntryStats(ref uintNumberLen, ref uintNameLen);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.GetEntryStats(ref uintNumberLen, ref uintNameLen);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.GetEntryStats(ref uintNumberLen, ref uintNameLen);
            else
                res = GC75.GetEntryStats(ref uintNumberLen, ref uintNameLen);

            // The driver's code is returned as is.
            return res;
        }
        

        /// <summary>
        /// This function reads the phone book entry
        /// </summary>
        /// <param name="bllFromStart"></param>
        /// <param name="strPhoneNo"></param>
        /// <param name="strName"></param>
        /// <param name="uintID"></param>
        /// <returns></returns>
        public static int ReadPhoneBookEntries(bool bllFromStart,ref string strPhoneNo,
             ref string strName, ref uint uintID)
        {
            // bllFromStart is forwarded by value, while the number, name and id come back through
            // ref parameters. Any position kept between calls lives in the driver, not in this
            // class.
            int res = 0;
            // Every maker has a driver call, and unknown names reach GC75.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.ReadPhoneBookEntries(bllFromStart, ref strPhoneNo,
        ref strName, ref uintID);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.ReadPhoneBookEntries(bllFromStart, ref strPhoneNo,
                     ref strName, ref uintID);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.ReadPhoneBookEntries(bllFromStart, ref strPhoneNo,
                     ref strName, ref uintID);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.ReadPhoneBookEntries(bllFromStart, ref strPhoneNo,
                     ref strName, ref uintID);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.ReadPhoneBookEntries(bllFromStart, ref strPhoneNo,
                     ref strName, ref uintID);
            else
                res = GC75.ReadPhoneBookEntries(bllFromStart, ref strPhoneNo,
           ref strName, ref uintID);
            // The driver's result is returned unchanged.
            return res;
            
        }


        /// <summary>
        /// This function writes an entry to the phone book
        /// </summary>
        /// <param name="strNumber"></param>
        /// <param name="strText"></param>
        /// <param name="uintID"></param>
        /// <returns></returns>
        public static int WriteEntry(string strNumber, string strText,
            ref uint uintID)
        {
            // uintID is ref, so the driver can report back the id it used for the written entry.
            int res = 0;
            // The same maker chain as the other phone-book methods is used, so writes reach the
            // same driver as the reads.
            if (DevManufacturer == "WCM")
                res = OptionGlobetrotter.WriteEntry(strNumber, strText, ref uintID);
            else if (DevManufacturer == "Sierra Wireless Inc")
                res = Sierra.WriteEntry(strNumber, strText, ref uintID);
            else if (DevManufacturer == "Nokia")
                res = NokiaD211.WriteEntry(strNumber, strText, ref uintID);
            else if (DevManufacturer == "GPRS+Wireless_LAN")
                res = LightSpeed.WriteEntry(strNumber, strText, ref uintID);
            else if (DevManufacturer == "Novatel Wireless Inc")
                res = Novatel.WriteEntry(strNumber, strText, ref uintID);
            else
                res = GC75.WriteEntry(strNumber, strText, ref uintID);

            // The driver's code is returned as is.
            return res;

        }

        /// <summary>
        /// Takes an array of message indexes plus a separate length. Both go to the driver as
        /// given, and only some maker names reach one.
        /// </summary>
        public static int DeleteAllSMS(int[] intarrIndexes, int intLen)
        {
            // res stays 0 on any path that makes no driver call.
            int res = 0;
            if (DevManufacturer == "WCM")
            {
            }
            else if (DevManufacturer == "Sierra Wireless Inc")
            {
            }
            else if (DevManufacturer == "Nokia")
            {
            }

            else if (DevManufacturer == "GPRS+Wireless_LAN")
            {
                // intarrIndexes and intLen are forwarded unchanged. This method does not compare
                // intLen with the array's Length.
                res = LightSpeed.DeleteAllSMS(intarrIndexes, intLen);
            }
            else if (DevManufacturer == "Novatel Wireless Inc")
            {
            }
            else
            {
                // Unknown or null maker names land here, and GC75 receives the same two arguments
                // unchanged.
                res = GC75.DeleteAllSMS(intarrIndexes, intLen);
            }

            // The returned value is the driver's code, or the starting 0 when no driver was
            // called.
            return res;
        }
    }
}
