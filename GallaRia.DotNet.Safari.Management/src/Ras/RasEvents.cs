/*
 * Events of a RasConnection: a failed dial or line (error code and text) and each step of a dial
 * (the state reached and the error code, 0 while all goes well).
 */
using System;

namespace GallaRia.DotNet.Safari.Management.Ras
{
	public delegate void RasErrorEventHandler(object sender, RasErrorEventArgs e);
	public delegate void RasDialNotify1EventHandler(object sender, RasDialNotify1EventArgs e);

	public class RasErrorEventArgs : EventArgs
	{
		public uint ErrorCode;
		public string ErrorMessage;

		public RasErrorEventArgs(uint uintErrorCode, string strErrorMessage)
		{
			ErrorCode = uintErrorCode;
			ErrorMessage = strErrorMessage;
		}
	}

	public class RasDialNotify1EventArgs : EventArgs
	{
		public RASCONNSTATE ConnectionState;
		public uint Error;

		public RasDialNotify1EventArgs(RASCONNSTATE enState, uint uintError)
		{
			ConnectionState = enState;
			Error = uintError;
		}
	}
}
