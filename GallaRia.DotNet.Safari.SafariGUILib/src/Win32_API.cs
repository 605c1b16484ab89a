/*
 * Collects Windows message and hit-test codes with two user32 imports, plus helpers that split a
 * packed message value into 16-bit halves.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class Win32_API
	{
		public const int INT_HITTEST_LEFT = 10;
		public const int INT_HITTEST_RIGHT = 11;
		public const int INT_HITTEST_TOP = 12;
		public const int INT_HITTEST_BOTTOM = 15;
		public const int INT_HITTEST_BOTTOM_LEFT = 16;
		public const int INT_HITTEST_BOTTOM_RIGHT = 17;
		public const int INT_HITTEST_TOP_LEFT = 13;
		public const int INT_HITTEST_TOP_RIGHT = 14;
		public const int INT_HITTEST_CAPTION = 2;
		public const int WM_NCLBUTTONDOWN = 161;
		public const int WM_ACTIVATE = 6;
		public const int WA_INTACTIVE = 0;
		public const int WA_ACTIVE = 1;
		public const int WA_CLICKACTIVE = 2;

		/// <summary>
		/// ReleaseCapture drops mouse capture from the calling thread's window; SendMessage
		/// delivers a message synchronously to hwnd.
		/// </summary>
		[DllImport("User32.Dll")] 
		public static extern bool ReleaseCapture(); 
		[DllImport("User32.Dll")] 
		public static extern IntPtr SendMessage(IntPtr hwnd, Int32 wMsg, Int32 wParam, IntPtr lParam); 

		/// <summary>
		/// Splits by arithmetic rather than by masking. For example, 196613 is 3 times 65536 plus
		/// 5, so the low word is 5 and getHighWord gives 3.
		/// </summary>
		public static long getLowWord(long lngValue)
		{
			return lngValue % 65536;
		}

		public static long getHighWord(long lngValue)
		{
			return ((int)(lngValue/65536))%65536;
		}
	}
}
