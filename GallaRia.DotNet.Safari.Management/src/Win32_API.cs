/*
 * Declares the Win32 entry points and flag constants the connection manager uses: Kernel32
 * SetEnvironmentVariable to extend the process PATH for plug-in dependencies, WinInet
 * InternetGetConnectedStateEx, and SensAPI IsNetworkAlive for the LAN/WLAN reachability fallback.
 */
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

using GallaRia.DotNet.Safari.Bugs;

namespace GallaRia.DotNet.Safari.Management
{
    internal class WIN32_API
    {
        /// <summary>
        /// The connection constants are distinct powers of two, so each can be tested as a bit in a
        /// combined flags value.
        /// </summary>
        internal const int INT_INTERNET_CONNECTION_MODEM = 1;
        internal const int INT_INTERNET_CONNECTION_LAN = 2;
        internal const int INT_INTERNET_CONNECTION_PROXY = 4;
        internal const int INT_INTERNET_CONNECTION_MODEM_BUSY = 8;
        internal const int INT_INTERNET_RAS_INSTALLED = 16;
        internal const int INT_INTERNET_CONNECTION_OFFLINE = 32;
        internal const int INT_INTERNET_CONNECTION_CONFIGURED = 64;

        internal const int INT_NETWORK_LAN = 0x01;
        internal const int INT_NETWORK_WAN = 0x02;
        internal const int INT_NETWORK_AOL = 0x04;

        [DllImport("Kernel32.dll")]
        public static extern bool SetEnvironmentVariable(string strName, string strValue);

        public static int InternetGetConnectedStateEx(out int intFlags, out string strConName,
        int intConNameLen, int intReserved)
        {
            StringBuilder sbConName = new StringBuilder(intConNameLen);
            int intResult = InternetGetConnectedStateExNative(out intFlags, sbConName, intConNameLen, intReserved);
            strConName = sbConName.ToString();
            return intResult;
        }

        [DllImport("WinInet.dll", EntryPoint = "InternetGetConnectedStateEx")]
        private static extern int InternetGetConnectedStateExNative(out int intFlags, StringBuilder sbConName,
        int intConNameLen, int intReserved);

        [DllImport("Sensapi.dll")]
        public static extern bool IsNetworkAlive(out int intFlags);
    }
}
