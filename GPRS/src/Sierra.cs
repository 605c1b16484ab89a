/*
 * Binds the exports of ZM006.dll as static extern methods, giving the dialer a direct native call
 * for each modem operation. The class stores nothing; port choice, session and card state all stay
 * inside the library between calls. Each method yields the library's int status, with 0 as success
 * per the summaries, and results flow back through ref or out parameters after the call returns.
 * With no CharSet or MarshalAs, strings travel as ANSI pointers and bool as a four-byte BOOL. The
 * library loads on the first call through any of these methods and remains loaded for the life of
 * the process.
 */
using System;
using System.Runtime.InteropServices;

namespace GPRS
{
    using uint32 = System.UInt32;
	using System.Windows.Forms;


    /// <summary>
    /// No fields are declared, so two callers share whatever state the library keeps; nothing here
    /// isolates them. Each method is bound by its own name because no EntryPoint is set, so a
    /// rename surfaces as EntryPointNotFoundException on first use. If ZM006.dll cannot be found,
    /// DllNotFoundException is thrown on that first call too.
    /// </summary>
    class Sierra
    {
        /// <summary>
        /// For each ref string the runtime sends a pointer to the string pointer. On return it
        /// copies whatever the library stored there into a fresh managed string and frees the
        /// native buffer with CoTaskMemFree, so the caller's date, number and text variables are
        /// replaced.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobNo, ref string strData);
        /// <summary>
        /// The count and maximum are written by the library into 32-bit unsigned slots that are
        /// copied back into the caller's variables.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int GetSmsCount(ref uint uintCount, ref uint uintMax);
        /// <summary>
        /// The SIM PIN state is delivered as a string through a ref parameter, so code must inspect
        /// that text rather than rely on the int return for it.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int NeedSimPin(ref string strPinStatus);
        /// <summary>
        /// Both PINs are by-value strings, converted to temporary ANSI buffers for the call; the
        /// library can read them, but no change it makes is visible to the caller.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int ChangePin(string strOldPin, string strNewPin);
        /// <summary>
        /// The bool is marshaled as a four-byte Win32 BOOL, 1 or 0, since no MarshalAs narrows it.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int EnableSimLock(bool bllEnable, string strPin);
        [DllImport("ZM006.dll")]
        public static extern int EnterPIN(string strPin1, string strPin2);
        /// <summary>
        /// The service centre number comes back through a ref string and overwrites the caller's
        /// variable with a newly built managed string.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int GetServiceCentreNumber(ref string strSCNo);
        [DllImport("ZM006.dll")]
        public static extern int SetServiceCentreNumber(string strSCNo);        
        /// <summary>
        /// Parameters bind by position, not by name, so this uint, bool, int sequence must stay
        /// aligned with the native signature; a reorder compiles yet delivers wrong values.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass);
        [DllImport("ZM006.dll")]
        public static extern int SetPhoneBookMemory(string strStorageName);
        [DllImport("ZM006.dll")]
        public static extern int GetCurrentEntriesCount(ref uint uintCount, ref uint uintTotal);
        /// <summary>
        /// pbList receives a bare native pointer that the runtime does not dereference or release.
        /// Reading entries means walking it with Marshal methods, guided by the returned count and
        /// the library's record layout.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int GetCurrentEntriesList(out IntPtr pbList, ref uint uintCount, ref uint uintTotal);
        [DllImport("ZM006.dll")]
        public static extern int GetEntryStats(ref uint uintNumberLen, ref uint uintNameLen);
        /// <summary>
        /// bllFromStart is the single input. The number, name and ID are outputs through ref
        /// parameters, and the strings are rebuilt after the call.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int ReadPhoneBookEntries(bool bllFromStart, ref string strPhoneNo, ref string strName, ref uint uintID);
        /// <summary>
        /// uintID is by reference so the library can store a value in it, while ModifyEntry and
        /// DeleteEntry accept a uint ID by value.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int WriteEntry(string strNumber, string strText, ref uint uintID);
        [DllImport("ZM006.dll")]
        public static extern int ModifyEntry(uint uintID,string strNumber, string strText);
        [DllImport("ZM006.dll")]
        public static extern int DeleteEntry(uint uintID);        
        /// <summary>
        /// The port name is converted to ANSI for the call, and characters outside the system code
        /// page do not survive that conversion.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int SetCommPort(string strPortName);
        [DllImport("ZM006.dll")]
        public static extern int InitializeModem();
        [DllImport("ZM006.dll")]
        public static extern int DeInitializeModem();
        [DllImport("ZM006.dll")]
        public static extern int EnableModem(bool blnEnable);
        [DllImport("ZM006.dll")]
        public static extern int EnableNotifications(bool blnEable);
        [DllImport("ZM006.dll")]
        public static extern int ResetModem();
        /// <summary>
        /// Every argument is an input, so only the int status returns; blnConnect is sent as a
        /// four-byte BOOL.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int Connect(uint uintProfileId, bool blnConnect,uint uintTimeoutMultiple);
        /// <summary>
        /// netList is an unmanaged pointer handed back untouched by the runtime. intStructNeeded
        /// travels both ways, sent with the caller's value and overwritten with the library's.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int ListNetworks(out IntPtr netList, ref int intStructNeeded, uint uintTimeoutMultiple);
        ///<summary>
        /// <para>Function            : SelectNetwork</para>
        /// <para>Prototype           : int SelectNetwork (int uintMCC, int uintMNC)   </para>
        /// <para>Optional parameters : int uintMCC   </para>
        /// <para>                      int uintMNC   </para> 
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success otherwise error code.</para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int SelectNetwork(uint uintMCC, uint uintMNC, uint uintTimeoutMultiple);
        ///<summary>
        /// <para>Function            : GetNetSelMode</para>
        /// <para>Prototype           : int GetNetSelMode (int pintMode, Byte pOperator) </para>
        /// <para>Optional parameters : int pintMode   </para>
        /// <para>                      Byte pOperator </para> 
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success</para>
        ///</summary>
        [DllImport("ZM006.dll")]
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
        [DllImport("ZM006.dll")]
        public static extern int GetNetworkStatus(ref uint uintServiceStatus, ref uint uintServiceType, ref uint uintRoamingType, ref uint uintNetSelMode, string strCountry, string strNetwork, ref uint ulngMobCntryCode, ref uint ulngMobNetCode, ref uint ulngAreaCode, ref uint ulngCellID);
        ///<summary>
        /// <para>Function            : GetRssi</para>
        /// <para>Prototype           : int GetRssi(int plngRssi, int plngBer) </para>
        /// <para>Optional parameters : int plngRssi </para>
        /// <para>                    : int plngBer</para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success </para>
        ///</summary>
        [DllImport("ZM006.dll")]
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
        [DllImport("ZM006.dll")]
        public static extern int GetSessionStatus(ref bool blnISActive, ref bool blnValidQOS, ref uint uintMeanThroughPut, ref uint uintPeakThroughPut, ref uint uintInactivityReason);
        ///<summary>
        /// <para>Function            : GetDataRate</para>
        /// <para>Prototype           : int GetDataRate(int puintDwnLnk,int puintUpLnk)</para>
        /// <para>Optional parameters : unsigned int puintDwnLnk  </para>
        /// <para>                    : unsigned int puintUpLnk</para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success   </para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int GetDataRate(ref uint uintDwnLnk, ref uint uintUpLnk);
        ///<summary>
        /// <para>Function            : SetProfile</para>
        /// <para>Prototype           : int SetProfile (int pintPID, boolpblnBlockedAddrValid, int puintBlockedAddr)                     </para>
        /// <para>Optional parameters : bool pblnIsBlockedAddrValid                   </para>
        /// <para>                    : unsigned int puintBlockedAddr                  </para>
        /// <para>Required parameters : unsigned int pintPID                           </para>
        /// <para>Return              : 0 = Success    </para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int SetProfile(ref InternalSafariProfile objProfile, uint uintPID);
        [DllImport("ZM006.dll")]
        public static extern int GetOperatingMode(ref uint uintMode);
        [DllImport("ZM006.dll")]
        public static extern int SetOperatingMode(uint uintMode);
        [DllImport("ZM006.dll")]
        public static extern int GetCardInfo(InternalCardInformation objCardInfo);
        [DllImport("ZM006.dll")]
        public static extern int GetRadioON(ref bool blnIsOn);
        [DllImport("ZM006.dll")]
        public static extern int GetBand(ref uint uintBand);
        [DllImport("ZM006.dll")]
        public static extern int SetBand(uint uintBand);
        /// <summary>
        /// The error code is returned as a ref string, apart from the int status each method gives.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int GetError(ref string strErrorCode);        
        [DllImport("ZM006.dll")]
        public static extern int ConfigureSMS();
        /// <summary>
        /// uintMaxDataSize goes in by value. ptrSMSList comes out as a raw pointer to read with
        /// Marshal methods, and uintCount is filled in by the library.
        /// </summary>
        [DllImport("ZM006.dll")]
        public static extern int GetUnreadList(out IntPtr ptrSMSList, uint uintMaxDataSize, ref uint uintCount);
        ///<summary>
        /// <para>Function            : SendSMS</para>
        /// <para>Prototype           : int SendSMS (string strText, string strAddress, int intRefNo)   </para>
        /// <para>Optional parameters : unsigned int intRefNo - Reference Number for SMS
        /// <para>Required parameters : string strText - SMS Text, string strAddress - SMS Receipent Number                             </para>
        /// <para>Return              : 0 = Success                                                         </para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int SendSMS(string strText, string strAddress, ref uint uintRefNo);
        ///<summary>
        /// <para>Function            : DeleteSMS</para>
        /// <para>Prototype           : int DeleteSMS (int uintNo)                                            </para>
        /// <para>Optional parameters : unsigned int uintNo - unique index number for SMS message </para>
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success                                                           </para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int DeleteSMS(uint uintNo);
        ///<summary>
        /// <para>Function            : GetRcptNo</para>
        /// <para>Prototype           : int GetRcptNo (int uintRecpt, Byte strPhoneNo)                                            </para>
        /// <para>Optional parameters : unsigned int uintRecpt - unique index number for SMS message </para>
        /// <para>                    : Byte pOperator </para> 
        /// <para>Required parameters : void </para>
        /// <para>Return              : 0 = Success      </para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int GetRcptNo(ref uint uintRecpt, ref string strPhoneNo);
        ///<summary>
        /// <para>Function            : GetSimStatus</para>
        /// <para>Prototype           : int GetSimStatus()</para>
        /// <para>Optional parameters : void</para>
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = SIM Inserted     1 = SIM Not Inserted </para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int GetSimStatus();
        ///<summary>
        /// <para>Function            : AttachGPRS</para>
        /// <para>Prototype           : int AttachGPRS()</para>
        /// <para>Optional parameters : void</para>
        /// <para>Required parameters : void</para>
        /// <para>Return              : 0 = Success </para>
        ///</summary>
        [DllImport("ZM006.dll")]
        public static extern int AttachGPRS();


    }
}
