/*
 * Wraps two kernel32 calls from InSysInfo and returns their results as strings: a drive's volume
 * serial number and a processor code built from SYSTEM_INFO fields.
 */
using System.Text;

namespace GallaRia.DotNet.Safari.Security
{
	/// <summary>
	/// Description of SysInfo.
	/// </summary>
	public class SysInfo
	{
		#region These functions are used as a wrapper around the Win32 API.
		public static string getVolumeSerialNumber(string strDrive)
		{
			StringBuilder sbVolName, sbFileSysName;
			uint VolSerNum;
			uint MaxCompLength, FileSysFlags;
			string strRetVal = "";

			sbVolName = new StringBuilder(256);
			sbFileSysName = new StringBuilder(256);
			// The drive must be a root path such as C:\; if the call fails, the empty string is
			// returned and no error is raised.
			if (InSysInfo.GetVolumeInformation(strDrive, 
				sbVolName, sbVolName.Capacity, 
				out VolSerNum, out MaxCompLength, out FileSysFlags, 
				sbFileSysName, sbFileSysName.Capacity))
				strRetVal = VolSerNum.ToString();
			return strRetVal;
		}

		public static string getProcessorString()
		{
			string strRetVal = "";
			SYSTEM_INFO SysInfo = new SYSTEM_INFO();
			InSysInfo.GetSystemInfo(ref SysInfo);
			// The decimal values are joined with no separator, so type 586, revision 1 and level 6
			// give "58616".
			strRetVal = SysInfo.dwProcessorType.ToString() + SysInfo.dwProcessorRevision.ToString() + SysInfo.dwProcessorLevel.ToString();
			return strRetVal;
		}
		#endregion
	}
}
