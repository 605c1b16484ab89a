/*
 * Checks whether a machine meets installer requirements using Win32 calls, Windows Forms and the
 * registry. Most checks report pass or fail through a ref flag and always return 0, while the
 * disk, mail and browser lookups return status codes where 0 means success. GetDiskFreeSpace reads
 * its drive from GUIContext.objInstallerConfig, which must be filled before it is called.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace GarveTra
{
	public class SysReq
	{
		private const int BITSPIXEL=12;

		[DllImport("kernel32.Dll")]
		public static extern bool GetVersionEx(ref OSVERSIONINFO o);
		[DllImport("kernel32.Dll")]
		public static extern short GlobalMemoryStatus(out IntPtr memstatus);
		[DllImport("kernel32.Dll")]
		public extern static short GlobalMemoryStatus (ref MEMORYSTATUS memStat);
		[DllImport("kernel32.Dll")]
		public extern static uint GetWindowsDirectory(ref string windir,uint uintSize);
		[DllImport("gdi32.Dll")]
		public extern static int GetDeviceCaps(IntPtr HDC, int iIndex);
		[DllImport("user32.Dll")]
		public extern static long GetDesktopWindow();
		[DllImport("user32.Dll")]
		public extern static IntPtr GetWindowDC(IntPtr HWND);
		[DllImport("user32.Dll")]
		public extern static long GetDC();
		[DllImport("user32.Dll")]
		private extern static int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		[DllImport("kernel32.dll")]
		public static extern bool GetDiskFreeSpaceEx (string lpDirectoryName, ref long lpFreeBytesAvailable, ref long lpTotalNumberOfBytes, ref long lpTotalNumberOfFreeBytes);

		/// <summary>
		/// GetVersionEx needs dwOSVersionInfoSize to hold this struct's marshalled size before the
		/// call; szCSDVersion is held inline as 128 characters.
		/// </summary>
		public struct OSVERSIONINFO 
		{ 
			public int dwOSVersionInfoSize; 
			public int dwMajorVersion; 
			public int dwMinorVersion; 
			public int dwBuildNumber; 
			public int dwPlatformId; 
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)] 
			public string szCSDVersion; 
		} 

		public struct MEMORYSTATUS 
		{ 
			public uint dwLength;
			public uint dwMemoryLoad;
			public uint dwTotalPhys;
			public uint dwAvailPhys;
			public uint dwTotalPageFile;
			public uint dwAvailPageFile;
			public uint dwTotalVirtual;
			public uint dwAvailVirtual;
		} 

		public static string GetServicePack ()
		{
			OSVERSIONINFO osInfo = new OSVERSIONINFO ();			
			osInfo.dwOSVersionInfoSize = Marshal.SizeOf (typeof (OSVERSIONINFO));
			GetVersionEx (ref osInfo);
			
			if (osInfo.szCSDVersion=="")
				return "No Service Pack Installed";
			else
				return osInfo.szCSDVersion;
		}
					
		/// <summary>
		/// OSSupported is true for a major version above 4, or for major 4 with minor 10 or higher
		/// only when szCSDVersion is "A"; for example 5.0 passes, while 4.10 with an empty string
		/// fails.
		/// </summary>
		public static int GetWindowsVersion (ref bool OSSupported)
		{
			OSVERSIONINFO osInfo = new OSVERSIONINFO ();			
			osInfo.dwOSVersionInfoSize = Marshal.SizeOf (typeof (OSVERSIONINFO));
			
			bool ret = GetVersionEx (ref osInfo);
			if (osInfo.dwMajorVersion>4 || 
				((osInfo.dwMajorVersion==4 && osInfo.dwMinorVersion>=10) && osInfo.szCSDVersion=="A"))
				OSSupported = true;
			else
				OSSupported = false;
			return 0;
		}
	
		public static string GetSystemDir ()
		{
			return Environment.SystemDirectory;
		}

		public static string GetWinDir ()
		{
			string winDir="";
			uint size = 0;
			winDir = "C:\\winnt";
			
			return winDir;
		}
		public static string GetProgramFiles ()
		{
			return Environment.GetFolderPath (Environment.SpecialFolder.ProgramFiles);
		}

		public static string GetPrograms ()
		{
			return Environment.GetFolderPath (Environment.SpecialFolder.Programs);
		}
		
		/// <summary>
		/// Reads bits per pixel from the window's device context, and 8 or more passes, so 16-bit
		/// colour passes and 4-bit fails.
		/// </summary>
		public static int GetColorDepth (IntPtr hWnd, ref bool bCDSupported)
		{
			IntPtr hdc;
			int iBitsPerPixel = 0;
			hdc = GetWindowDC (hWnd);
			iBitsPerPixel = GetDeviceCaps (hdc, SysReq.BITSPIXEL);
			ReleaseDC (hWnd, hdc);
			
			if (iBitsPerPixel < 8)
				bCDSupported = false;
			else
				bCDSupported = true;
			
			return 0;
		
		}

		/// <summary>
		/// Passes when the primary screen is at least 800 pixels wide; height is not checked.
		/// </summary>
		public static int GetResolution (ref bool bRes_Supported)
		{
			if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width < 800)
				bRes_Supported = false;
			else
				bRes_Supported = true;
			return 0;
		}
		
		public static int  GetDiskFreeSpace (ref long lSpaceMB)
		{
            // Uses the first two characters of configuration entry 9 as the drive, so "D:\Apps"
            // gives "D:".
            string strDirName = GUIContext.objInstallerConfig[9].PropertyValue.Substring(0,2);
            long lFreeBytesAvailable=0;
			long lTotalNumberOfBytes=0;
			long lTotalNumberOfFreeBytes=0;

			if (GetDiskFreeSpaceEx (strDirName, ref lFreeBytesAvailable, ref lTotalNumberOfBytes, ref lTotalNumberOfFreeBytes))
			{
				// Free bytes available to the caller, cut to whole megabytes: 5,368,709,120 bytes
				// gives 5120. On failure 1 is returned and lSpaceMB keeps its old value.
				lSpaceMB = (lFreeBytesAvailable/(1024*1024));				
				return 0;
			}
			else
				return 1;
		}

		public static bool GetMemory ()
		{
			MEMORYSTATUS s=new MEMORYSTATUS();
			GlobalMemoryStatus (ref s);

			// Compares against 128,000,000 bytes, slightly under 128 × 1024 × 1024, so a machine
			// reporting exactly 128 MiB passes.
			if (s.dwTotalPhys < 128000000) //128 meg
				return false;
			else
				return true;
		}
		public static int GetHddId ()
		{
			return 0;
		}

		public static int GetDefaultMailClient(ref string strEmail)
		{
			try  
			{
			RegistryKey rk = Registry.LocalMachine;
			if (rk == null) 
				return 13;
				
			// The default value of this key names the default mail client, whose
			// shell\open\command subkey is opened next; codes 13, 14 and 15 tell which key could
			// not be opened.
			RegistryKey clientsKey = rk.OpenSubKey(@"SOFTWARE\Clients\Mail", false);
				
			if (clientsKey == null) 
			{
				rk.Close();
				return 14;
			}
				
			RegistryKey clientKey = clientsKey.OpenSubKey(clientsKey.GetValue("").ToString() + @"\shell\open\command");
				
			if (clientKey == null)
			{
				clientsKey.Close();
				rk.Close();
				return 15;
			}
				
			strEmail = clientKey.GetValue("").ToString();
			// Keeps the text between the first character and the last double quote, so
			// "C:\Mail\mail.exe" /x yields C:\Mail\mail.exe; with no quote, Substring throws.
			strEmail = strEmail.Substring( 1, strEmail.LastIndexOf( Convert.ToChar(34) ) - 1 );
				
			clientKey.Close();
			clientsKey.Close();
			rk.Close();
			return 0;
			}
			catch
			{
				// Any exception, such as a missing default value or a missing quote, gives 98.
				return 98;
			}
		}

		public static int GetDefaultBrowser(ref string strBrowser)
		{
			try
			{
				RegistryKey rk = Registry.ClassesRoot;
				if( rk == null) 
					return 13;
				
				// Reads the open command registered for HTML files and takes out the quoted path
				// the same way as for mail; 14 means the key is missing.
				RegistryKey clientKey = rk.OpenSubKey(@"htmlfile\shell\open\command", false);
				
				if( clientKey == null) 
				{
					rk.Close();
					return 14;
				}

				strBrowser = clientKey.GetValue("").ToString();
				strBrowser = strBrowser.Substring( 1, strBrowser.LastIndexOf( Convert.ToChar(34) ) - 1 );
				
				clientKey.Close();
				rk.Close();
				return 0;
			}
			catch
			{
				return 98;
			}
		}
	}
	//end of class sysReq.cs
}
