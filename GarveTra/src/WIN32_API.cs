/*
 * Declares user32 window functions for bringing a window forward, restoring it from an icon,
 * sending it a message and reading or writing its title.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GarveTra
{
	/// <summary>
	/// Win32 API functions used for window handling.
	/// </summary>
	internal class WIN32_API
	{
		[DllImport("user32.Dll", EntryPoint = "SetForegroundWindow")]
		public static extern bool SetForegroundWindow(IntPtr ptrHandle);

		[DllImport("user32.Dll", EntryPoint = "OpenIcon")]
		public static extern bool OpenIcon(IntPtr ptrHandle);

		[DllImport("user32.Dll", EntryPoint = "SetWindowText")]
		public static extern void SetWindowText(int intHandle, string strTitle);

		/// <summary>
		/// Copies at most count - 1 characters of the title into text, so text needs that much
		/// capacity, and returns the number of characters copied.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowText")]
		public static extern int GetWindowText(int hWnd, StringBuilder text, int count);

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(int hWnd, int Message, int wparam, int lparam);

		public WIN32_API()
		{
		}
	}
}
