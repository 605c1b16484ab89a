/*
 * Exposes the functions of ZM008.dll as static extern methods, so each modem action in the dialer
 * is one direct native call. No data is kept on the managed side; the library alone holds whatever
 * port, SIM and session state these calls create. Calls report through an int status, 0 meaning
 * success in the summaries, and hand results back through ref or out parameters once they return.
 * Default marshaling applies throughout: ANSI character pointers for strings and a four-byte BOOL
 * for bool. The runtime loads ZM008.dll on the first call made through this class and keeps it
 * loaded until the process ends.
 */
using System;
using System.Runtime.InteropServices;

namespace GPRS
{
    using uint32 = System.UInt32;
	using System.Windows.Forms;

    /// <summary>
    /// Without fields the class cannot track whether the modem is set up; any such state belongs to
    /// the library. Binding is by method name since EntryPoint is absent, so renaming a method
    /// yields EntryPointNotFoundException when it is first called. A missing ZM008.dll raises
    /// DllNotFoundException at that first call as well.
    /// </summary>
    class NokiaD211
    {
        /// <summary>
        /// Declaration order does not affect binding, because each method is matched to its export
        /// by name alone. Both counts are written as 32-bit unsigned values into the caller's
        /// variables.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int GetSmsCount(ref uint uintCount, ref uint uintMax);
        /// <summary>
        /// Each ref string passes a pointer to a string pointer. After return the runtime turns the
        /// pointer left there into a new managed string and frees the native copy with
        /// CoTaskMemFree, replacing all three caller variables.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobNo, ref string strData);
        /// <summary>
        /// The PIN state arrives only as text through the ref string, so the caller must check that
        /// string to learn it.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int NeedSimPin(ref string strPinStatus);
        /// <summary>
        /// The old and new PIN are copied into temporary ANSI buffers for the call, so nothing the
        /// library does to them reaches the caller's strings.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int ChangePin(string strOldPin, string strNewPin);
        /// <summary>
        /// bllEnable crosses as a four-byte Win32 BOOL holding 1 or 0, the default for bool without
        /// MarshalAs.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int EnableSimLock(bool bllEnable, string strPin);
        [DllImport("ZM008.dll")]
        public static extern int EnterPIN(string strPin1, string strPin2);
        /// <summary>
        /// The library's number replaces the caller's string through the ref parameter, rebuilt as
        /// a new managed string after the call.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int GetServiceCentreNumber(ref string strSCNo);
        [DllImport("ZM008.dll")]
        public static extern int SetServiceCentreNumber(string strSCNo);
        /// <summary>
        /// Positional binding means this uint, bool, int order must mirror the native prototype; a
        /// swap compiles silently and passes wrong values.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass);
        [DllImport("ZM008.dll")]
        public static extern int SetPhoneBookMemory(string strStorageName);
        [DllImport("ZM008.dll")]
        public static extern int GetCurrentEntriesCount(ref uint uintCount, ref uint uintTotal);
        /// <summary>
        /// The entries come back as a native pointer the runtime neither reads nor frees. The
        /// caller walks it with Marshal methods, using the returned count and the library's layout.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int GetCurrentEntriesList(out IntPtr pbList, ref uint uintCount, ref uint uintTotal);
        [DllImport("ZM008.dll")]
        public static extern int GetEntryStats(ref uint uintNumberLen, ref uint uintNameLen);
        /// <summary>
        /// Only bllFromStart is an input. Number, name and ID are returned through ref parameters,
        /// with the strings rebuilt after the call.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int ReadPhoneBookEntries(bool bllFromStart, ref string strPhoneNo, ref string strName, ref uint uintID);
        /// <summary>
        /// Taking the ID by reference lets the library fill it in; ModifyEntry and DeleteEntry take
        /// a uint ID by value.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int WriteEntry(string strNumber, string strText, ref uint uintID);
        [DllImport("ZM008.dll")]
        public static extern int ModifyEntry(uint uintID, string strNumber, string strText);
        [DllImport("ZM008.dll")]
        public static extern int DeleteEntry(uint uintID);
        /// <summary>
        /// The port name is sent as ANSI, so characters the system code page cannot represent are
        /// replaced.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int SetCommPort(string strPortName);
        [DllImport("ZM008.dll")]
        public static extern int InitializeModem();
        [DllImport("ZM008.dll")]
        public static extern int DeInitializeModem();
        [DllImport("ZM008.dll")]
        public static extern int EnableModem(bool blnEnable);
        [DllImport("ZM008.dll")]
        public static extern int EnableNotifications(bool blnEable);
        [DllImport("ZM008.dll")]
        public static extern int ResetModem();
        /// <summary>
        /// All three parameters are inputs, the bool as a four-byte BOOL, so the int status is the
        /// only result.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int Connect(uint uintProfileId, bool blnConnect, uint uintTimeoutMultiple);
        /// <summary>
        /// netList returns an unmanaged pointer left as is by the runtime. intStructNeeded is sent
        /// with the caller's value and then overwritten with the library's.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int ListNetworks(out IntPtr netList, ref int intStructNeeded, uint uintTimeoutMultiple);
        ///<summary>
        /// <para>Function            : SelectNetwork</para>
        /// <para>Prototype           : int SelectNetwork (int uintMCC, int uintMNC)   </para>
        /// <para>Optional parameters : int uintMCC   </para>
        /// <para>                      int uintMNC   </para> 
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success otherwise error code.</para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int SelectNetwork(uint uintMCC, uint uintMNC, uint uintTimeoutMultiple);
        ///<summary>
        /// <para>Function            : GetNetSelMode</para>
        /// <para>Prototype           : int GetNetSelMode (int pintMode, Byte pOperator) </para>
        /// <para>Optional parameters : int pintMode   </para>
        /// <para>                      Byte pOperator </para> 
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success</para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int GetNetSelMode(ref uint uintMode, ref string strOperator);
        ///<summary>
        /// <para>Function            : GetNetworkStatus</para>
        /// <para>Prototype           : int GetNetworkStatus (int pintStatus,              int pintServiceType,        int pintRoamingType,      int pintNetSelMode,</para>
        /// <para>                                            Byte pCountry,              Byte pNetwork,              int plngMobCntryCode,     int plngMobNetCode,</para>
        /// <para>                                            int plngAreaCode,           int plngCellID)             </para>
        /// <para>Optional Parameters : unsigned int pintStatus</para>
        /// <para>                      unsigned int pintServiceType</para>
        /// <para>                      unsigned int pintRoamingType</para>
        /// <para>                      unsigned int pintNetSelMode</para>
        /// <para>                      Byte pCountry                 </para>
        /// <para>                      Byte pNetwork</para>
        /// <para>                      long int plngMobCntryCode</para>
        /// <para>                      long int plngMobCntryCode</para>
        /// <para>                      long int plngMobNetCode</para>
        /// <para>                      long int plngAreaCode </para>
        /// <para>                      long int plngCellID </para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int GetNetworkStatus(ref uint uintServiceStatus, ref uint uintServiceType, ref uint uintRoamingType, ref uint uintNetSelMode, string strCountry, string strNetwork, ref uint ulngMobCntryCode, ref uint ulngMobNetCode, ref uint ulngAreaCode, ref uint ulngCellID);
        ///<summary>
        /// <para>Function            : GetRssi</para>
        /// <para>Prototype           : int GetRssi(int plngRssi, int plngBer) </para>
        /// <para>Optional parameters : int plngRssi </para>
        /// <para>                    : int plngBer</para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int GetRssi(ref int lngRssi, ref int lngBer);
        ///<summary>
        /// <para>Function            : GetSessionStatus</para>
        /// <para>Prototype           : int GetSessionStatus (boolPisActive, boolPvalidQOS, int puintMeanThroughPut, int puintPeakThroughPut, int puintInactivityReason)                    </para>
        /// <para>Optional parameters : bool pisActive</para>
        /// <para>                    : bool pvalidQOS </para>
        /// <para>                    : unsigned int puintMeanThroughPut </para>
        /// <para>                    : unsigned int puintPeakThroughPut </para>
        /// <para>                    : unsigned int puintInactivityReason </para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success   </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int GetSessionStatus(ref bool blnISActive, ref bool blnValidQOS, ref uint uintMeanThroughPut, ref uint uintPeakThroughPut, ref uint uintInactivityReason);
        ///<summary>
        /// <para>Function            : GetDataRate</para>
        /// <para>Prototype           : int GetDataRate(int puintDwnLnk,int puintUpLnk)</para>
        /// <para>Optional parameters : unsigned int puintDwnLnk  </para>
        /// <para>                    : unsigned int puintUpLnk</para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success   </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int GetDataRate(ref uint uintDwnLnk, ref uint uintUpLnk);
        ///<summary>
        /// <para>Function            : SetProfile</para>
        /// <para>Prototype           : int SetProfile (int pintPID, boolpblnBlockedAddrValid, int puintBlockedAddr)                     </para>
        /// <para>Optional parameters : bool pblnIsBlockedAddrValid                   </para>
        /// <para>                    : unsigned int puintBlockedAddr                  </para>
        /// <para>Required parameters : unsigned int pintPID                           </para>
        /// <para>Return              : 0 = Success    </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int SetProfile(ref InternalSafariProfile objProfile, uint uintPID);
        [DllImport("ZM008.dll")]
        public static extern int GetOperatingMode(ref uint uintMode);
        [DllImport("ZM008.dll")]
        public static extern int SetOperatingMode(uint uintMode);
        [DllImport("ZM008.dll")]
        public static extern int GetCardInfo(InternalCardInformation objCardInfo);
        [DllImport("ZM008.dll")]
        public static extern int GetRadioON(ref bool blnIsOn);
        [DllImport("ZM008.dll")]
        public static extern int GetBand(ref uint uintBand);
        [DllImport("ZM008.dll")]
        public static extern int SetBand(uint uintBand);
        /// <summary>
        /// The error code comes back as a string through the ref parameter, distinct from the int
        /// status.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int GetError(ref string strErrorCode);        
        [DllImport("ZM008.dll")]
        public static extern int ConfigureSMS();
        /// <summary>
        /// uintMaxDataSize is an input by value. ptrSMSList returns a raw pointer for Marshal-based
        /// reading, and uintCount is written by the library.
        /// </summary>
        [DllImport("ZM008.dll")]
        public static extern int GetUnreadList(out IntPtr ptrSMSList, uint uintMaxDataSize, ref uint uintCount);
        ///<summary>
        /// <para>Function            : SendSMS</para>
        /// <para>Prototype           : int SendSMS (string strText, string strAddress, int intRefNo)   </para>
        /// <para>Optional parameters : unsigned int intRefNo - Reference Number for SMS
        /// <para>Required parameters : string strText - SMS Text, string strAddress - SMS Receipent Number                             </para>
        /// <para>Return              : 0 = Success                                                         </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int SendSMS(string strText, string strAddress, ref uint uintRefNo);
        ///<summary>
        /// <para>Function            : DeleteSMS</para>
        /// <para>Prototype           : int DeleteSMS (int uintNo)                                            </para>
        /// <para>Optional parameters : unsigned int uintNo - unique index number for SMS message </para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success                                                           </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int DeleteSMS(uint uintNo);
        ///<summary>
        /// <para>Function            : GetRcptNo</para>
        /// <para>Prototype           : int GetRcptNo (int uintRecpt, Byte strPhoneNo)                                            </para>
        /// <para>Optional parameters : unsigned int uintRecpt - unique index number for SMS message </para>
        /// <para>                    : Byte pOperator </para> 
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success      </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int GetRcptNo(ref uint uintRecpt, ref string strPhoneNo);
        ///<summary>
        /// <para>Function            : GetSimStatus</para>
        /// <para>Prototype           : int GetSimStatus()</para>
        /// <para>Optional parameters : void</para>
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = SIM Inserted     1 = SIM Not Inserted </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int GetSimStatus();
        ///<summary>
        /// <para>Function            : AttachGPRS</para>
        /// <para>Prototype           : int AttachGPRS()</para>
        /// <para>Optional parameters : void</para>
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success </para>
        ///</summary>
        [DllImport("ZM008.dll")]
        public static extern int AttachGPRS();


    }
}
