/*
 * Exposes the functions of Novatel.dll, the driver of the Novatel Wireless card, as static extern
 * methods with the shapes of NokiaD211: only those GPRS_API calls on this card, with SwitchNetwork
 * (0 GPRS, 1 UMTS). ANSI strings, four-byte BOOL, 0 means success.
 */
using System;
using System.Runtime.InteropServices;

namespace GPRS
{
	/// <summary>
	/// Holds no state, and each call goes straight into Novatel.dll. The runtime loads the DLL on
	/// the first call, so a missing DLL only shows up as a DllNotFoundException when a method is
	/// first used.
	/// </summary>
	class Novatel
	{
		/// <summary>
		/// No EntryPoint is given, so each method's own name is the exported function looked up.
		/// With the default ANSI character set, the runtime also tries that name with an A suffix.
		/// </summary>
		[DllImport("Novatel.dll")]
		public static extern int AttachGPRS();
		[DllImport("Novatel.dll")]
		public static extern int ChangePin(string strOldPin, string strNewPin);
		[DllImport("Novatel.dll")]
		public static extern int ConfigureSMS();
		[DllImport("Novatel.dll")]
		public static extern int DeInitializeModem();
		[DllImport("Novatel.dll")]
		public static extern int DeleteSMS(uint uintNo);
		[DllImport("Novatel.dll")]
		public static extern int EnableModem(bool blnEnable);
		[DllImport("Novatel.dll")]
		public static extern int EnableSimLock(bool bllEnable, string strPin);
		[DllImport("Novatel.dll")]
		public static extern int EnterPIN(string strPin1, string strPin2);
		[DllImport("Novatel.dll")]
		public static extern int GetBand(ref uint uintBand);
		/// <summary>
		/// The formatted class goes in as a pointer to its fields. With only IntPtr fields it is
		/// blittable, so the library writes the revision and serial pointers straight into the
		/// caller's instance.
		/// </summary>
		[DllImport("Novatel.dll")]
		public static extern int GetCardInfo(InternalCardInformation objCardInfo);
		[DllImport("Novatel.dll")]
		public static extern int GetCurrentEntriesCount(ref uint uintCount, ref uint uintTotal);
		/// <summary>
		/// pbList receives a pointer to consecutive InternalPBList records, which the caller reads
		/// one by one with Marshal.PtrToStructure.
		/// </summary>
		[DllImport("Novatel.dll")]
		public static extern int GetCurrentEntriesList(out IntPtr pbList, ref uint uintCount, ref uint uintTotal);
		[DllImport("Novatel.dll")]
		public static extern int GetDataRate(ref uint uintDwnLnk, ref uint uintUpLnk);
		[DllImport("Novatel.dll")]
		public static extern int GetEntryStats(ref uint uintNumberLen, ref uint uintNameLen);
		/// <summary>
		/// A ref string goes in as a pointer to an ANSI string pointer. Whatever string pointer the
		/// library leaves there is copied back into a new managed string on return.
		/// </summary>
		[DllImport("Novatel.dll")]
		public static extern int GetError(ref string strErrorCode);
		[DllImport("Novatel.dll")]
		public static extern int GetNetSelMode(ref uint uintMode, ref string strOperator);
		[DllImport("Novatel.dll")]
		public static extern int GetNetworkStatus(ref uint uintServiceStatus, ref uint uintServiceType, ref uint uintRoamingType, ref uint uintNetSelMode, string strCountry, string strNetwork, ref uint ulngMobCntryCode, ref uint ulngMobNetCode, ref uint ulngAreaCode, ref uint ulngCellID);
		[DllImport("Novatel.dll")]
		public static extern int GetOperatingMode(ref uint uintMode);
		[DllImport("Novatel.dll")]
		public static extern int GetRcptNo(ref uint uintRecpt, ref string strPhoneNo);
		[DllImport("Novatel.dll")]
		public static extern int GetRssi(ref int lngRssi, ref int lngBer);
		[DllImport("Novatel.dll")]
		public static extern int GetServiceCentreNumber(ref string strSCNo);
		[DllImport("Novatel.dll")]
		public static extern int GetSimStatus();
		[DllImport("Novatel.dll")]
		public static extern int GetSmsCount(ref uint uintCount, ref uint uintMax);
		/// <summary>
		/// ptrSMSList receives a pointer to SMSList records for the caller to read with
		/// Marshal.PtrToStructure.
		/// </summary>
		[DllImport("Novatel.dll")]
		public static extern int GetUnreadList(out IntPtr ptrSMSList, uint uintMaxDataSize, ref uint uintCount);
		[DllImport("Novatel.dll")]
		public static extern int InitializeModem();
		/// <summary>
		/// netList receives a pointer to InternalNetSelection records. The record count comes back
		/// through a signed int, unlike the uint counts of the other list calls.
		/// </summary>
		[DllImport("Novatel.dll")]
		public static extern int ListNetworks(out IntPtr netList, ref int intStructNeeded, uint uintTimeoutMultiple);
		[DllImport("Novatel.dll")]
		public static extern int NeedSimPin(ref string strPinStatus);
		[DllImport("Novatel.dll")]
		public static extern int ReadPhoneBookEntries(bool bllFromStart, ref string strPhoneNo, ref string strName, ref uint uintID);
		[DllImport("Novatel.dll")]
		public static extern int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobNo, ref string strData);
		[DllImport("Novatel.dll")]
		public static extern int ResetModem();
		[DllImport("Novatel.dll")]
		public static extern int SelectNetwork(uint uintMCC, uint uintMNC, uint uintTimeoutMultiple);
		[DllImport("Novatel.dll")]
		public static extern int SendSMS(string strText, string strAddress, ref uint uintRefNo);
		[DllImport("Novatel.dll")]
		public static extern int SetBand(uint uintBand);
		[DllImport("Novatel.dll")]
		public static extern int SetCommPort(string strPortName);
		[DllImport("Novatel.dll")]
		public static extern int SetOperatingMode(uint uintMode);
		[DllImport("Novatel.dll")]
		public static extern int SetPhoneBookMemory(string strStorageName);
		[DllImport("Novatel.dll")]
		public static extern int SetProfile(ref InternalSafariProfile objProfile, uint uintPID);
		[DllImport("Novatel.dll")]
		public static extern int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass);
		[DllImport("Novatel.dll")]
		public static extern int SetServiceCentreNumber(string strSCNo);
		[DllImport("Novatel.dll")]
		public static extern int SwitchNetwork(int intNetworkType);
		/// <summary>
		/// A ref uint such as uintID is passed as a pointer, so a value the library writes there is
		/// seen by the caller once the call returns.
		/// </summary>
		[DllImport("Novatel.dll")]
		public static extern int WriteEntry(string strNumber, string strText, ref uint uintID);
	}
}
