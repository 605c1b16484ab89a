/*
 * Declares user32 entry points by platform invoke for raising and restoring windows, reading and
 * setting window titles, and sending window messages. GUIFuncLib uses SetForegroundWindow to bring
 * a running mail client forward.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GallaRia.DotNet.Safari.GUI
{
    /// <summary>
    /// Import windows API functions.
    /// </summary>
    class WIN32_API
    {
        /// <summary>
        /// Returns false when Windows does not let the window come to the foreground.
        /// </summary>
        [DllImport("user32.Dll")]
        public static extern bool SetForegroundWindow(IntPtr ptrHandle);

        /// <summary>
        /// Restores a minimized window, given by its handle, to its previous size and position.
        /// </summary>
        [DllImport("user32.Dll")]
        public static extern bool OpenIcon(IntPtr ptrHandle);

        /// <summary>
        /// Set the title of the window represented by the handle.
        /// </summary>
        [DllImport("user32.Dll")]
        public static extern void SetWindowText(int intHandle, string strTitle);

        /// <summary>
        /// Copies at most count characters, including the terminating null, into text and returns
        /// the number copied. The builder needs a capacity of at least count.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetWindowText(int hWnd, StringBuilder text, int count);

        #region WinAPI Wrappers

        /// <summary>
        /// Sends a windows message to a windows hwnd and returns the result of the call.
        /// </summary>
        /// <param name="hWnd">The hwnd of the windows to handle the message.</param>
        /// <param name="Message">The win32 message to send to the windows.</param>
        /// <param name="wparam">wparam for the message</param>
        /// <param name="lparam">lparam for the message</param>
        /// <returns>The result of sending the message.</returns>
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int Message, int wparam, int lparam);

        #endregion
    }
}
