/*
 * Windows message and power-broadcast values that the main window's WndProc tests; they are used
 * as case labels, so they are constants.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	public class GUIConstants
	{
		public const int WM_POWERBROADCAST = 0x218;
		public const int WM_DEVICECHANGE = 0x219;
		public const int PBT_APMQUERYSUSPEND = 0x0;
		public const int PBT_APMSUSPEND = 0x4;
		public const int PBT_APMRESUMECRITICAL = 0x6;
		public const int PBT_APMRESUMESUSPEND = 0x7;
		public const int PBT_APMOEMEVENT = 0xB;
		public const int PBT_APMRESUMEAUTOMATIC = 0x12;
		public const int BROADCAST_QUERY_DENY = 0x424D5144;
	}
}
