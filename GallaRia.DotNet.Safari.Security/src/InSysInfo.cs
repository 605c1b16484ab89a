using System.Runtime.InteropServices;
using System.Text;

namespace GallaRia.DotNet.Safari.Security
{
	/// <summary>
	/// Description of InSysInfo.
	/// </summary>
	internal class InSysInfo
	{
		#region Win32 System Code

		//This function returns the volume information about this drive.
		[DllImport("Kernel32.dll", EntryPoint = "GetVolumeInformation", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetVolumeInformation(
			string RootPathName, 
			StringBuilder VolumeNameBuffer, 
			int VolumeNameSize,
			out uint VolumeSerialNumber, 
			out uint MaximumComponentLength, 
			out uint FileSystemFlags, 
			StringBuilder FileSystemNameBuffer, 
			int nFileSystemNameSize);

		//This functions return the architecture dependent information about the processor.
		[DllImport("kernel32.dll", EntryPoint = "GetSystemInfo")]
		public static extern void GetSystemInfo(
			[MarshalAs(UnmanagedType.Struct)] ref SYSTEM_INFO lpSystemInfo);

		#endregion
	}
}
