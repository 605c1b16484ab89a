/*
 * Exposes the functions of GC75.dll, the driver of the Sony Ericsson GC75 card and of every maker
 * the other driver classes do not name, as static extern methods with the shapes of NokiaD211:
 * only those GPRS_API calls on this card. ANSI strings, four-byte BOOL, 0 means success.
 */
using System;
using System.Runtime.InteropServices;

namespace GPRS
{
	/// <summary>
	/// Being internal with only static members, this class is reachable only from its own assembly.
	/// The runtime resolves each entry point in GC75.dll by name on its first call, so a missing
	/// library surfaces as DllNotFoundException only then.
	/// </summary>
	class GC75
	{
		[DllImport("GC75.dll")]
		public static extern int AttachGPRS();
		[DllImport("GC75.dll")]
		public static extern int ChangePin(string strOldPin, string strNewPin);
		[DllImport("GC75.dll")]
		public static extern int ConfigureSMS();
		/// <summary>
		/// GPRSModem's connect path calls a Connect of this same shape with slot 1 and a multiple
		/// of 30, and its hang-up path makes the same call with false.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int Connect(uint uintProfileId, bool blnConnect, uint uintTimeoutMultiple);
		[DllImport("GC75.dll")]
		public static extern int DeInitializeModem();
		/// <summary>
		/// The int array is passed as a pointer to its first element, so intLen must equal the
		/// number of indexes sent. SaveLSUnreadMails passes the array and its Length.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int DeleteAllSMS(int[] intarrIndexes, int intLen);
		[DllImport("GC75.dll")]
		public static extern int DeleteSMS(uint uintNo);
		[DllImport("GC75.dll")]
		public static extern int EnableModem(bool blnEnable);
		[DllImport("GC75.dll")]
		public static extern int EnableSimLock(bool bllEnable, string strPin);
		[DllImport("GC75.dll")]
		public static extern int EnterPIN(string strPin1, string strPin2);
		[DllImport("GC75.dll")]
		public static extern int GetBand(ref uint uintBand);
		[DllImport("GC75.dll")]
		public static extern int GetCardInfo(InternalCardInformation objCardInfo);
		[DllImport("GC75.dll")]
		public static extern int GetCurrentEntriesCount(ref uint uintCount, ref uint uintTotal);
		/// <summary>
		/// The out pointer receives a contiguous native record array. The caller walks it by the
		/// managed record size and releases each record. uintCount holds the entries used and
		/// uintTotal the capacity.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int GetCurrentEntriesList(out IntPtr pbList, ref uint uintCount, ref uint uintTotal);
		[DllImport("GC75.dll")]
		public static extern int GetEntryStats(ref uint uintNumberLen, ref uint uintNameLen);
		/// <summary>
		/// Callers pass an empty string and read back the text. CheckSIMStatus and EnterPin parse
		/// the digits of that text as status codes.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int GetError(ref string strErrorCode);
		[DllImport("GC75.dll")]
		public static extern int GetNetSelMode(ref uint uintMode, ref string strOperator);
		[DllImport("GC75.dll")]
		public static extern int GetNetworkStatus(ref uint uintServiceStatus, ref uint uintServiceType, ref uint uintRoamingType, ref uint uintNetSelMode, string strCountry, string strNetwork, ref uint ulngMobCntryCode, ref uint ulngMobNetCode, ref uint ulngAreaCode, ref uint ulngCellID);
		[DllImport("GC75.dll")]
		public static extern int GetOperatingMode(ref uint uintMode);
		[DllImport("GC75.dll")]
		public static extern int GetRadioON(ref bool blnIsOn);
		[DllImport("GC75.dll")]
		public static extern int GetRcptNo(ref uint uintRecpt, ref string strPhoneNo);
		/// <summary>
		/// GPRSModem clamps the raw value to 7..31 before scaling it into signal bars.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int GetRssi(ref int lngRssi, ref int lngBer);
		[DllImport("GC75.dll")]
		public static extern int GetServiceCentreNumber(ref string strSCNo);
		[DllImport("GC75.dll")]
		public static extern int GetSimStatus();
		[DllImport("GC75.dll")]
		public static extern int GetSmsCount(ref uint uintCount, ref uint uintMax);
		/// <summary>
		/// uintMaxDataSize is the buffer size the caller requests, 1024 for per-message records and
		/// 4096 for a single listing record.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int GetUnreadList(out IntPtr ptrSMSList, uint uintMaxDataSize, ref uint uintCount);
		[DllImport("GC75.dll")]
		public static extern int InitializeModem();
		/// <summary>
		/// netList receives a pointer to the found networks, and intStructNeeded their count.
		/// getListOfNetworks uses that count even when the call fails.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int ListNetworks(out IntPtr netList, ref int intStructNeeded, uint uintTimeoutMultiple);
		[DllImport("GC75.dll")]
		public static extern int NeedSimPin(ref string strPinStatus);
		[DllImport("GC75.dll")]
		public static extern int ReadPhoneBookEntries(bool bllFromStart, ref string strPhoneNo, ref string strName, ref uint uintID);
		[DllImport("GC75.dll")]
		public static extern int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobNo, ref string strData);
		[DllImport("GC75.dll")]
		public static extern int ResetModem();
		/// <summary>
		/// A null network reaches this shape as 0 for both codes, with a 30 second multiple.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int SelectNetwork(uint uintMCC, uint uintMNC, uint uintTimeoutMultiple);
		[DllImport("GC75.dll")]
		public static extern int SendSMS(string strText, string strAddress, ref uint uintRefNo);
		/// <summary>
		/// The band code is one of the keys InitializeSIM puts in the band table.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int SetBand(uint uintBand);
		[DllImport("GC75.dll")]
		public static extern int SetCommPort(string strPortName);
		[DllImport("GC75.dll")]
		public static extern int SetOperatingMode(uint uintMode);
		[DllImport("GC75.dll")]
		public static extern int SetPhoneBookMemory(string strStorageName);
		/// <summary>
		/// The profile is passed by reference, so the library reads the caller's structure in
		/// place. uintPID is the slot that Connect later names.
		/// </summary>
		[DllImport("GC75.dll")]
		public static extern int SetProfile(ref InternalSafariProfile objProfile, uint uintPID);
		[DllImport("GC75.dll")]
		public static extern int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass);
		[DllImport("GC75.dll")]
		public static extern int SetServiceCentreNumber(string strSCNo);
		[DllImport("GC75.dll")]
		public static extern int WriteEntry(string strNumber, string strText, ref uint uintID);
	}
}
