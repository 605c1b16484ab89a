/*
 * Declares the entry points of one card's driver library as static extern methods, so the dialer
 * can call them directly. Each call crosses into native code, which holds all modem state; the
 * class itself keeps none. Every method returns the library's int status, and the summaries give 0
 * as success. Outputs come back through ref or out parameters, which are copied back after the
 * call. Strings cross as ANSI character pointers and bool as a four-byte value, the
 * platform-invoke defaults since no CharSet or MarshalAs is given. ZM004.dll is loaded on the
 * first call through any method and then stays loaded for the process.
 */
using System;
using System.Runtime.InteropServices;

namespace GPRS
{
    using uint32 = System.UInt32;
	using System.Windows.Forms;

    /// <summary>
    /// The class has no fields, so it keeps no port, handle or session of its own, and whatever
    /// these calls set up persists only inside the library between calls. No EntryPoint is given,
    /// so each method binds to the export with its own name: renaming one causes
    /// EntryPointNotFoundException on its first call. A missing ZM004.dll causes
    /// DllNotFoundException at that same point, not at startup.
    /// </summary>
    class OptionGlobetrotter
    {
        /// <summary>
        /// With ref string the runtime passes a pointer to each string's pointer. After the call it
        /// builds new managed strings from whatever pointers the library left there and frees those
        /// native buffers with CoTaskMemFree. The caller reads all three results from its own
        /// variables once the call returns.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobNo, ref string strData);
        /// <summary>
        /// Both values go as pointers to 32-bit unsigned integers, and the caller's variables hold
        /// whatever the library wrote once the call returns.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int GetSmsCount(ref uint uintCount, ref uint uintMax);
        /// <summary>
        /// The PIN state comes back as text through a ref string rather than as a number, so
        /// callers act on that string, not on the int return alone.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int NeedSimPin(ref string strPinStatus);
        /// <summary>
        /// Strings passed by value are copied into temporary ANSI buffers for the call, so the
        /// library can read the old and new PIN, but any change it makes to them never reaches the
        /// caller.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int ChangePin(string strOldPin, string strNewPin);
        /// <summary>
        /// A C# bool with no MarshalAs is sent as a four-byte Win32 BOOL, 1 for true and 0 for
        /// false, and the native side receives it at that width.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int EnableSimLock(bool bllEnable, string strPin);
        [DllImport("ZM004.dll")]
        public static extern int EnterPIN(string strPin1, string strPin2);
        /// <summary>
        /// The number is returned through a ref string and rebuilt as a new managed string after
        /// the call, replacing whatever the caller passed in.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int GetServiceCentreNumber(ref string strSCNo);
        [DllImport("ZM004.dll")]
        public static extern int SetServiceCentreNumber(string strSCNo);
        /// <summary>
        /// Arguments are matched by position, so this uint, bool, int order must match the native
        /// prototype exactly; swapping two here still compiles but hands the library wrong values.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass);
        [DllImport("ZM004.dll")]
        public static extern int SetPhoneBookMemory(string strStorageName);
        [DllImport("ZM004.dll")]
        public static extern int GetCurrentEntriesCount(ref uint uintCount, ref uint uintTotal);
        /// <summary>
        /// The list arrives as a raw native pointer that the runtime neither reads nor frees. The
        /// caller must walk it with Marshal methods, using the returned count and the library's own
        /// record layout.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int GetCurrentEntriesList(out IntPtr pbList, ref uint uintCount, ref uint uintTotal);
        [DllImport("ZM004.dll")]
        public static extern int GetEntryStats(ref uint uintNumberLen, ref uint uintNameLen);
        /// <summary>
        /// Only the bool is an input. Phone number, name and ID all come back through ref
        /// parameters, and the strings are rebuilt as new managed strings after the call.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int ReadPhoneBookEntries(bool bllFromStart, ref string strPhoneNo, ref string strName, ref uint uintID);
        /// <summary>
        /// The ID is passed by reference so the library can write into it; ModifyEntry and
        /// DeleteEntry take an ID of the same uint type by value.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int WriteEntry(string strNumber, string strText, ref uint uintID);
        [DllImport("ZM004.dll")]
        public static extern int ModifyEntry(uint uintID, string strNumber, string strText);
        [DllImport("ZM004.dll")]
        public static extern int DeleteEntry(uint uintID);
        /// <summary>
        /// The port name crosses as an ANSI string, so characters outside the system code page are
        /// replaced during conversion.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int SetCommPort(string strPortName);
        [DllImport("ZM004.dll")]
        public static extern int InitializeModem();
        [DllImport("ZM004.dll")]
        public static extern int DeInitializeModem();
        [DllImport("ZM004.dll")]
        public static extern int EnableModem(bool blnEnable);
        [DllImport("ZM004.dll")]
        public static extern int EnableNotifications(bool blnEable);
        [DllImport("ZM004.dll")]
        public static extern int ResetModem();
        /// <summary>
        /// All three arguments are inputs only, so the int status is the one result; the bool goes
        /// as a four-byte BOOL.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int Connect(uint uintProfileId, bool blnConnect,uint uintTimeoutMultiple);
        /// <summary>
        /// netList returns an unmanaged pointer the runtime leaves untouched. intStructNeeded is
        /// both in and out: the caller's value is sent and then replaced by what the library
        /// writes.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int ListNetworks(out IntPtr netList, ref int intStructNeeded, uint uintTimeoutMultiple);
        ///<summary>
        /// <para>Function            : SelectNetwork</para>
        /// <para>Prototype           : int SelectNetwork (int uintMCC, int uintMNC)   </para>
        /// <para>Optional parameters : int uintMCC   </para>
        /// <para>                      int uintMNC   </para> 
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success otherwise error code.</para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int SelectNetwork(uint uintMCC, uint uintMNC, uint uintTimeoutMultiple);
        ///<summary>
        /// <para>Function            : GetNetSelMode</para>
        /// <para>Prototype           : int GetNetSelMode (int pintMode, Byte pOperator) </para>
        /// <para>Optional parameters : int pintMode   </para>
        /// <para>                      Byte pOperator </para> 
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success</para>
        ///</summary>
        [DllImport("ZM004.dll")]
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
        [DllImport("ZM004.dll")]
        public static extern int GetNetworkStatus(ref uint uintServiceStatus, ref uint uintServiceType, ref uint uintRoamingType, ref uint uintNetSelMode, string strCountry, string strNetwork, ref uint ulngMobCntryCode, ref uint ulngMobNetCode, ref uint ulngAreaCode, ref uint ulngCellID);
        ///<summary>
        /// <para>Function            : GetRssi</para>
        /// <para>Prototype           : int GetRssi(int plngRssi, int plngBer) </para>
        /// <para>Optional parameters : int plngRssi </para>
        /// <para>                    : int plngBer</para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success </para>
        ///</summary>
        [DllImport("ZM004.dll")]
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
        [DllImport("ZM004.dll")]
        public static extern int GetSessionStatus(ref bool blnISActive, ref bool blnValidQOS, ref uint uintMeanThroughPut, ref uint uintPeakThroughPut, ref uint uintInactivityReason);
        ///<summary>
        /// <para>Function            : GetDataRate</para>
        /// <para>Prototype           : int GetDataRate(int puintDwnLnk,int puintUpLnk)</para>
        /// <para>Optional parameters : unsigned int puintDwnLnk  </para>
        /// <para>                    : unsigned int puintUpLnk</para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success   </para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int GetDataRate(ref uint uintDwnLnk, ref uint uintUpLnk);
        ///<summary>
        /// <para>Function            : SetProfile</para>
        /// <para>Prototype           : int SetProfile (int pintPID, boolpblnBlockedAddrValid, int puintBlockedAddr)                     </para>
        /// <para>Optional parameters : bool pblnIsBlockedAddrValid                   </para>
        /// <para>                    : unsigned int puintBlockedAddr                  </para>
        /// <para>Required parameters : unsigned int pintPID                           </para>
        /// <para>Return              : 0 = Success    </para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int SetProfile(ref InternalSafariProfile objProfile, uint uintPID);
        [DllImport("ZM004.dll")]
        public static extern int GetOperatingMode(ref uint uintMode);
        [DllImport("ZM004.dll")]
        public static extern int SetOperatingMode(uint uintMode);
        [DllImport("ZM004.dll")]
        public static extern int GetCardInfo(InternalCardInformation objCardInfo);
        [DllImport("ZM004.dll")]
        public static extern int GetRadioON(ref bool blnIsOn);
        [DllImport("ZM004.dll")]
        public static extern int GetBand(ref uint uintBand);
        [DllImport("ZM004.dll")]
        public static extern int SetBand(uint uintBand);
        /// <summary>
        /// The error code returns as text through a ref string, separate from the int status that
        /// every method here returns.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int GetError(ref string strErrorCode);        
        [DllImport("ZM004.dll")]
        public static extern int ConfigureSMS();
        /// <summary>
        /// uintMaxDataSize is sent by value as an input. ptrSMSList returns an unmanaged pointer to
        /// be read with Marshal methods, and uintCount is written back by the library.
        /// </summary>
        [DllImport("ZM004.dll")]
        public static extern int GetUnreadList(out IntPtr ptrSMSList, uint uintMaxDataSize, ref uint uintCount);
        ///<summary>
        /// <para>Function            : SendSMS</para>
        /// <para>Prototype           : int SendSMS (string strText, string strAddress, int intRefNo)   </para>
        /// <para>Optional parameters : unsigned int intRefNo - Reference Number for SMS
        /// <para>Required parameters : string strText - SMS Text, string strAddress - SMS Receipent Number                             </para>
        /// <para>Return              : 0 = Success                                                         </para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int SendSMS(string strText, string strAddress, ref uint uintRefNo);
        ///<summary>
        /// <para>Function            : DeleteSMS</para>
        /// <para>Prototype           : int DeleteSMS (int uintNo)                                            </para>
        /// <para>Optional parameters : unsigned int uintNo - unique index number for SMS message </para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success                                                           </para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int DeleteSMS(uint uintNo);
        ///<summary>
        /// <para>Function            : GetRcptNo</para>
        /// <para>Prototype           : int GetRcptNo (int uintRecpt, Byte strPhoneNo)                                            </para>
        /// <para>Optional parameters : unsigned int uintRecpt - unique index number for SMS message </para>
        /// <para>                    : Byte pOperator </para> 
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success      </para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int GetRcptNo(ref uint uintRecpt, ref string strPhoneNo);
        ///<summary>
        /// <para>Function            : GetSimStatus</para>
        /// <para>Prototype           : int GetSimStatus()</para>
        /// <para>Optional parameters : void</para>
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = SIM Inserted     1 = SIM Not Inserted </para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int GetSimStatus();
        ///<summary>
        /// <para>Function            : AttachGPRS</para>
        /// <para>Prototype           : int AttachGPRS()</para>
        /// <para>Optional parameters : void</para>
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success </para>
        ///</summary>
        [DllImport("ZM004.dll")]
        public static extern int AttachGPRS();


    }
}
