/*
 * Binds Poll.dll, which opens one serial port at a time ("\\.\COMx") and asks the device behind it
 * whether it offers packet data (IsGprs) or is a card's control port (IsCtrl). 0 means success.
 */
using System.Runtime.InteropServices;

namespace GPRS
{
	class Poll
	{
		[DllImport("Poll.dll")]
		public static extern int OpenPort(string strPortName);
		[DllImport("Poll.dll")]
		public static extern int IsGprs(ref bool blnIsGprs);
		[DllImport("Poll.dll")]
		public static extern int IsCtrl(ref bool blnIsCtrl);
		[DllImport("Poll.dll")]
		public static extern int ClosePort();
	}
}
