/*
 * Sends session start and end records to a SOAP session-log service through the generated
 * SessionLogs proxy, using one shared client that is created on first use. Each call builds a new
 * proxy and sets the optional URL, the system proxy, default credentials and a two-minute timeout.
 * It then calls the service synchronously or asynchronously. The asynchronous begin call reports
 * back through a callback that raises SessionBeginningLogged with the session id or the error.
 * LastException keeps the latest failure seen by any call or callback.
 */
using System;
using System.Net;
using System.Threading;
using GallaRia.DotNet.Safari.Security.ZMSessionService;

namespace GallaRia.DotNet.Safari.Security
{
	/// <summary>
	/// Receives the new session id, or 0 together with the exception when the begin call failed.
	/// </summary>
	public delegate void SessionBeginLogHandler(int SessionId, Exception objExc);
	public class ZMSessionClient
	{
		#region Public constants
		/// <summary>
		/// Milliseconds slept before each begin call and after an asynchronous end call has been
		/// started.
		/// </summary>
		public const int INT_DELIBERATE_DELAY = 1000;
		#endregion

		#region Private Members
		private string m_strURL;
		private Exception m_objExc;
		private static ZMSessionClient objClient;
		#endregion Private Members

		#region Constructor
		private ZMSessionClient()
		{
			m_strURL = "";
		}
		#endregion Constructor

		#region Properties
		/// <summary>
		/// Creates the single instance on the first read and returns that same instance on every
		/// later read.
		/// </summary>
		public static ZMSessionClient SessionClient
		{
			get
			{
				if (objClient == null)
					objClient = new ZMSessionClient();
				return objClient;
			}
		}

		public string WebServiceURL
		{
			get { return m_strURL; }
			set { m_strURL = value; }
		}

		public Exception LastException
		{
			get { return m_objExc; }
		}
		#endregion Properties

		#region Events
		public event SessionBeginLogHandler SessionBeginningLogged;
		/// <summary>
		/// Number of delegates subscribed to SessionBeginningLogged, or 0 when there are none.
		/// </summary>
		public int EventHandlers
		{
			get
			{
				return ( SessionBeginningLogged == null ? 
					0 : 
					SessionBeginningLogged.GetInvocationList().Length );
			}
		}
		#endregion

		public static IWebProxy ProxySettings
		{
			get
			{
				return GlobalProxySelection.Select;
			}
		}
		#region Session Log callers
		public int NowBeginSessionData(SessionBeginData objData)
		{
			SessionLogs objSessionLogs;
			int intRetVal;
			try
			{
				intRetVal = 0;
				m_objExc = null;
				objSessionLogs = new SessionLogs();
				// An empty URL keeps the address built into the SessionLogs proxy.
				if(m_strURL!=string.Empty)
					objSessionLogs.Url = m_strURL;
				objSessionLogs.Proxy=ProxySettings;
				objSessionLogs.AllowAutoRedirect=true;
				objSessionLogs.PreAuthenticate = true;
				objSessionLogs.Credentials = CredentialCache.DefaultCredentials;
				// 120 * 1000 = 120000 ms, a two-minute limit on the web call.
				objSessionLogs.Timeout = 120 * 1000;
				Thread.Sleep(INT_DELIBERATE_DELAY);
				// Blocks until the service returns the session id; any failure is stored in
				// LastException and rethrown to the caller.
				intRetVal = objSessionLogs.BeginSessionLog(objData);
			}
			catch (Exception objExc)
			{
				m_objExc = objExc;
				throw;
			}
			return intRetVal;
		}

		public void NowEndSessionData(SessionEndData objData)
		{
			try
			{
				m_objExc = null;
				SessionLogs objSessionLogs = new SessionLogs();
				if(m_strURL!=string.Empty)
					objSessionLogs.Url = m_strURL;
				objSessionLogs.Proxy=ProxySettings;
				objSessionLogs.AllowAutoRedirect=true;
				objSessionLogs.PreAuthenticate = true;
				objSessionLogs.Credentials = CredentialCache.DefaultCredentials;
				objSessionLogs.Timeout = 120 * 1000;
				objSessionLogs.EndSessionLog(objData);
			}
			catch(Exception objExc)
			{
				m_objExc = objExc;
				throw;
			}
		}

		public void BeginSessionData(SessionBeginData objData)
		{
			try
			{
				m_objExc = null;
				SessionLogs objSessionLogs = new SessionLogs();
				if(m_strURL!=string.Empty)
					objSessionLogs.Url = m_strURL;
				objSessionLogs.Proxy=ProxySettings;
				objSessionLogs.AllowAutoRedirect=true;
				objSessionLogs.PreAuthenticate = true;
				objSessionLogs.Credentials = CredentialCache.DefaultCredentials;
				objSessionLogs.Timeout = 120 * 1000;
				Thread.Sleep(INT_DELIBERATE_DELAY);
				// Returns at once; the proxy is passed as state so that the callback can finish
				// this same call.
				objSessionLogs.BeginBeginSessionLog(objData, new AsyncCallback(getBeginSessionLogResults), objSessionLogs);
			}
			catch(Exception objExc)
			{
				m_objExc = objExc;
				throw;
			}
		}

		private void getBeginSessionLogResults(IAsyncResult objResult)
		{
			int intSessionId = 0;
			Exception objError = null;
			try
			{
				m_objExc = null;
				SessionLogs objSessionLogs = (SessionLogs)objResult.AsyncState;
				// A returned id of 0 counts as a failure, so subscribers never get a zero id
				// without an exception.
				intSessionId = objSessionLogs.EndBeginSessionLog(objResult);
				if (intSessionId==0)
					throw new ApplicationException("Invalid session Id retrieved.");
			}
			catch(Exception objExc)
			{
				m_objExc = objExc;
				objError = objExc;
			}
			try
			{
				// Handler exceptions are caught and only stored in LastException, because no
				// caller is waiting on this callback to receive them.
				OnSessionBeginningLogged(intSessionId, objError);
			}
			catch(Exception objExc)
			{
				m_objExc = objExc;
			}
		}

		/// <summary>
		/// Finishes an asynchronous end call; a failure here is only recorded in LastException.
		/// </summary>
		private void getEndSessionLogResults(IAsyncResult objResult)
		{
			try
			{
				SessionLogs objSessionLogs = (SessionLogs)objResult.AsyncState;
				objSessionLogs.EndEndSessionLog(objResult);
			}
			catch(Exception objExc)
			{
				m_objExc = objExc;
			}
		}

		public void EndSessionData(SessionEndData objData, TypeOfNetwork enNetwork)
		{
			try
			{
				m_objExc = null;
				SessionLogs objSessionLogs = new SessionLogs();
				if(m_strURL!=string.Empty)
					objSessionLogs.Url = m_strURL;
				objSessionLogs.Proxy=ProxySettings;
				objSessionLogs.AllowAutoRedirect=true;
				objSessionLogs.PreAuthenticate = true;
				objSessionLogs.Credentials = CredentialCache.DefaultCredentials;
				objSessionLogs.Timeout = 120 * 1000;
				// Dial-up, GPRS and UMTS wait for a synchronous reply, LAN and WLAN start an
				// asynchronous call, and None or any other value sends nothing.
				switch(enNetwork)
				{
					case TypeOfNetwork.Dialup:
					case TypeOfNetwork.Gprs:
					case TypeOfNetwork.Umts:
					{
						// Can do a synchronous update
						objSessionLogs.EndSessionLog(objData);
						break;
					}
					case TypeOfNetwork.Wlan:
					case TypeOfNetwork.Lan:
					{
						// Can do an asynchronous Update with a small delay to force the thread over to the callback.
						objSessionLogs.BeginEndSessionLog(objData, new AsyncCallback(getEndSessionLogResults), objSessionLogs);
						Thread.Sleep(INT_DELIBERATE_DELAY);
						break;
					}
					default:
					{
						break;
					}
				}
			}
			catch(Exception objExc)
			{
				m_objExc = objExc;
				throw;
			}
		}
		private void OnSessionBeginningLogged(int intSessionId, Exception objExc)
		{
			try
			{
				// Raises the event only when there are subscribers; an exception from a handler
				// passes up to the caller.
				if (SessionBeginningLogged!=null)
					SessionBeginningLogged(intSessionId, objExc);
			}
			catch
			{
				throw;
			}
		}
		#endregion
	}
}
