/*
 * Exposes the functions of LightSpeed.dll, the driver of the "GPRS+Wireless_LAN" card (GPRS and
 * wireless LAN on one card), as static extern methods with the shapes of NokiaD211: only those
 * GPRS_API calls on this card. ANSI strings, four-byte BOOL, 0 means success.
 */
using System;
using System.Runtime.InteropServices;

namespace GPRS
{
	/// <summary>
	/// With no access modifier the class is internal, so only code in this assembly can reach these
	/// entry points. All members are static and it keeps no state, so each call goes straight to
	/// the native library.
	/// </summary>
	class LightSpeed
	{
		/// <summary>
		/// LightSpeed.dll is loaded on the first call to any of these methods, not when the class
		/// is first used. A missing DLL throws DllNotFoundException at that call, and a function
		/// the DLL does not export throws EntryPointNotFoundException only when that method is
		/// called.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int AttachGPRS();
		[DllImport("LightSpeed.dll")]
		public static extern int ChangePin(string strOldPin, string strNewPin);
		[DllImport("LightSpeed.dll")]
		public static extern int ConfigureSMS();
		[DllImport("LightSpeed.dll")]
		public static extern int Connect(uint uintProfileId, bool blnConnect, uint uintTimeoutMultiple);
		[DllImport("LightSpeed.dll")]
		public static extern int DeInitializeModem();
		/// <summary>
		/// The array is passed as a pointer to its first element, so intLen must not exceed
		/// intarrIndexes.Length or the native side would read past its end.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int DeleteAllSMS(int[] intarrIndexes, int intLen);
		[DllImport("LightSpeed.dll")]
		public static extern int DeleteSMS(uint uintNo);
		[DllImport("LightSpeed.dll")]
		public static extern int EnableModem(bool blnEnable);
		[DllImport("LightSpeed.dll")]
		public static extern int EnableSimLock(bool bllEnable, string strPin);
		[DllImport("LightSpeed.dll")]
		public static extern int EnterPIN(string strPin1, string strPin2);
		[DllImport("LightSpeed.dll")]
		public static extern int GetBand(ref uint uintBand);
		[DllImport("LightSpeed.dll")]
		public static extern int GetCardInfo(InternalCardInformation objCardInfo);
		[DllImport("LightSpeed.dll")]
		public static extern int GetCurrentEntriesCount(ref uint uintCount, ref uint uintTotal);
		/// <summary>
		/// The list comes back as a raw pointer rather than as managed objects, so a caller has to
		/// walk it with Marshal, using the count written into uintCount to know how many entries it
		/// holds.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int GetCurrentEntriesList(out IntPtr pbList, ref uint uintCount, ref uint uintTotal);
		[DllImport("LightSpeed.dll")]
		public static extern int GetDataRate(ref uint uintDwnLnk, ref uint uintUpLnk);
		[DllImport("LightSpeed.dll")]
		public static extern int GetEntryStats(ref uint uintNumberLen, ref uint uintNameLen);
		/// <summary>
		/// With ref string the marshaler passes a pointer to an ANSI copy of the string and builds
		/// a new managed string from what the native side leaves there, so the caller's variable
		/// may be replaced after the call.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int GetError(ref string strErrorCode);
		[DllImport("LightSpeed.dll")]
		public static extern int GetNetSelMode(ref uint uintMode, ref string strOperator);
		[DllImport("LightSpeed.dll")]
		public static extern int GetNetworkStatus(ref uint uintServiceStatus, ref uint uintServiceType, ref uint uintRoamingType, ref uint uintNetSelMode, string strCountry, string strNetwork, ref uint ulngMobCntryCode, ref uint ulngMobNetCode, ref uint ulngAreaCode, ref uint ulngCellID);
		[DllImport("LightSpeed.dll")]
		public static extern int GetOperatingMode(ref uint uintMode);
		[DllImport("LightSpeed.dll")]
		public static extern int GetRadioON(ref bool blnIsOn);
		[DllImport("LightSpeed.dll")]
		public static extern int GetRcptNo(ref uint uintRecpt, ref string strPhoneNo);
		[DllImport("LightSpeed.dll")]
		public static extern int GetRssi(ref int lngRssi, ref int lngBer);
		[DllImport("LightSpeed.dll")]
		public static extern int GetServiceCentreNumber(ref string strSCNo);
		[DllImport("LightSpeed.dll")]
		public static extern int GetSimStatus();
		[DllImport("LightSpeed.dll")]
		public static extern int GetSmsCount(ref uint uintCount, ref uint uintMax);
		/// <summary>
		/// uintMaxDataSize goes in by value as a limit and uintCount comes back by reference. As
		/// with the other list calls, the messages are reached only through the returned pointer.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int GetUnreadList(out IntPtr ptrSMSList, uint uintMaxDataSize, ref uint uintCount);
		[DllImport("LightSpeed.dll")]
		public static extern int InitializeModem();
		/// <summary>
		/// intStructNeeded is a signed int here, unlike the uint counts of the other list calls,
		/// and it is read back after the call. netList is a native pointer in the same way as the
		/// other lists.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int ListNetworks(out IntPtr netList, ref int intStructNeeded, uint uintTimeoutMultiple);
		[DllImport("LightSpeed.dll")]
		public static extern int NeedSimPin(ref string strPinStatus);
		[DllImport("LightSpeed.dll")]
		public static extern int ReadPhoneBookEntries(bool bllFromStart, ref string strPhoneNo, ref string strName, ref uint uintID);
		[DllImport("LightSpeed.dll")]
		public static extern int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobNo, ref string strData);
		[DllImport("LightSpeed.dll")]
		public static extern int ResetModem();
		[DllImport("LightSpeed.dll")]
		public static extern int SelectNetwork(uint uintMCC, uint uintMNC, uint uintTimeoutMultiple);
		/// <summary>
		/// This card sends without an address.
		/// </summary>
		[DllImport("LightSpeed.dll", EntryPoint="LSSendSMS")]
		public static extern int SendSMS(string strText, ref uint uintRefNo);
		[DllImport("LightSpeed.dll")]
		public static extern int SetBand(uint uintBand);
		[DllImport("LightSpeed.dll")]
		public static extern int SetCommPort(string strPortName);
		[DllImport("LightSpeed.dll")]
		public static extern int SetOperatingMode(uint uintMode);
		[DllImport("LightSpeed.dll")]
		public static extern int SetPhoneBookMemory(string strStorageName);
		/// <summary>
		/// objProfile is passed by ref, so the native side receives an address, and any changes it
		/// makes are copied back into the caller's variable after the call.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int SetProfile(ref InternalSafariProfile objProfile, uint uintPID);
		[DllImport("LightSpeed.dll")]
		public static extern int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass);
		[DllImport("LightSpeed.dll")]
		public static extern int SetServiceCentreNumber(string strSCNo);
		/// <summary>
		/// uintID is passed by ref, so after the call it holds whatever ID the native side writes
		/// for the new entry.
		/// </summary>
		[DllImport("LightSpeed.dll")]
		public static extern int WriteEntry(string strNumber, string strText, ref uint uintID);
	}
}
