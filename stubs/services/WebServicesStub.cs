/*
 * Stand-in for the maker's three SOAP web services, which cannot be had: one small HTTP server on
 * 127.0.0.1 that answers the calls the code makes, told apart by their SOAPAction header.
 *  - Auto-update (008 Autoupdate.AutoUpdateWebService, namespace http://www.cyrezo.com):
 *    InitSession, GetAvailableUpdates (the folder's updates that the client's list lacks, by Id and
 *    Version) and GetUpdate (the bytes of one update), all from the updates folder it is given. That
 *    folder holds Updates.xml, <Updates><Update Id="1" FileName="x.dll" Version="2" Priority="1"
 *    ClientPath=""/>...</Updates>, and beside it each update's file named <Id>_<FileName>.
 *  - Session logs (015 ZMSessionService.SessionLogs): BeginSessionLog records the session's data
 *    in the log file and answers a new session id; EndSessionLog records the end data.
 *  - Product key (015 ZMKeyService.ProductKey): every call is refused with a SOAP fault.
 * Usage: WebServicesStub.exe <port> <updates folder> <session log file>
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace WebServicesStub
{
	class Program
	{
		const string NS_SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
		const string NS_UPDATE = "http://www.cyrezo.com";
		const string NS_UPDATE_LITERAL = "http://www.cyrezo.com/literalTypes";
		const string NS_VENDOR = "http://www.vendor.example";

		static string s_strUpdatesFolder;
		static string s_strLogFile;

		static int Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.Error.WriteLine("Usage: WebServicesStub.exe <port> <updates folder> <session log file>");
				return 1;
			}
			s_strUpdatesFolder = Path.GetFullPath(args[1]);
			s_strLogFile = Path.GetFullPath(args[2]);

			HttpListener objListener = new HttpListener();
			objListener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
			objListener.Start();
			Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/, updates from " + s_strUpdatesFolder + ", session logs to " + s_strLogFile);

			while (true)
			{
				HttpListenerContext objContext = objListener.GetContext();
				try
				{
					Answer(objContext);
				}
				catch (Exception exc)
				{
					Console.Error.WriteLine(exc);
					try { Reply(objContext, 500, Fault("soap:Server", exc.Message)); } catch (Exception) { }
				}
			}
		}

		static void Answer(HttpListenerContext objContext)
		{
			string strAction = (objContext.Request.Headers["SOAPAction"] ?? "").Trim('"');
			XmlDocument objRequest = new XmlDocument();
			objRequest.XmlResolver = null;
			objRequest.Load(objContext.Request.InputStream);
			XmlNamespaceManager objNs = new XmlNamespaceManager(objRequest.NameTable);
			objNs.AddNamespace("soap", NS_SOAP);
			XmlElement objCall = (XmlElement)objRequest.SelectSingleNode("/soap:Envelope/soap:Body/*", objNs);
			Console.WriteLine(DateTime.Now.ToString("s") + " " + strAction);

			switch (strAction)
			{
				case NS_UPDATE + "/InitSession":
					Reply(objContext, 200, Rpc("InitSessionResponse", ""));
					break;
				case NS_UPDATE + "/GetAvailableUpdates":
					Reply(objContext, 200, Body("<GetAvailableUpdatesResponse xmlns=\"" + NS_UPDATE_LITERAL + "\"><GetAvailableUpdatesResult><Updates xmlns=\"\">"
						+ AvailableUpdates(objCall) + "</Updates></GetAvailableUpdatesResult></GetAvailableUpdatesResponse>"));
					break;
				case NS_UPDATE + "/GetUpdate":
					Reply(objContext, 200, Rpc("GetUpdateResponse", "<GetUpdateResult xsi:type=\"xsd:base64Binary\">"
						+ Convert.ToBase64String(UpdateBytes(Child(objCall, "intUpdateId"))) + "</GetUpdateResult>"));
					break;
				case NS_VENDOR + "/BeginSessionLog":
					int intSessionId = Record("Begin", objCall);
					Reply(objContext, 200, Body("<BeginSessionLogResponse xmlns=\"" + NS_VENDOR + "\"><BeginSessionLogResult>"
						+ intSessionId + "</BeginSessionLogResult></BeginSessionLogResponse>"));
					break;
				case NS_VENDOR + "/EndSessionLog":
					Record("End", objCall);
					Reply(objContext, 200, Body("<EndSessionLogResponse xmlns=\"" + NS_VENDOR + "\" />"));
					break;
				case NS_VENDOR + "/ActivateProductKey":
				case NS_VENDOR + "/RegisterViaCD":
				case NS_VENDOR + "/UpgradeTrial":
					Reply(objContext, 500, Fault("soap:Client", "The product key is refused."));
					break;
				default:
					Reply(objContext, 500, Fault("soap:Client", "Unknown SOAPAction: " + strAction));
					break;
			}
		}

		/// <summary>Update elements of the folder's list that the client's list lacks with the same Id and Version.</summary>
		static string AvailableUpdates(XmlElement objCall)
		{
			StringBuilder objResult = new StringBuilder();
			XmlElement objClient = Child(objCall, "objXNodeClient");
			foreach (XmlElement objUpdate in FolderUpdates().SelectNodes("/Updates/Update"))
			{
				bool blnInstalled = false;
				if (objClient != null)
					foreach (XmlElement objInstalled in objClient.GetElementsByTagName("Update"))
						if (objInstalled.GetAttribute("Id") == objUpdate.GetAttribute("Id") && objInstalled.GetAttribute("Version") == objUpdate.GetAttribute("Version"))
							blnInstalled = true;
				if (!blnInstalled)
				{
					objResult.Append(objUpdate.CloneNode(false).OuterXml);
				}
			}
			return objResult.ToString();
		}

		static byte[] UpdateBytes(XmlElement objId)
		{
			int intId = int.Parse(objId.InnerText);
			XmlElement objUpdate = (XmlElement)FolderUpdates().SelectSingleNode("/Updates/Update[@Id='" + intId + "']");
			if (objUpdate == null)
				throw new ApplicationException("No update " + intId);
			return File.ReadAllBytes(Path.Combine(s_strUpdatesFolder, intId + "_" + Path.GetFileName(objUpdate.GetAttribute("FileName"))));
		}

		static XmlDocument FolderUpdates()
		{
			XmlDocument objList = new XmlDocument();
			objList.XmlResolver = null;
			string strList = Path.Combine(s_strUpdatesFolder, "Updates.xml");
			if (File.Exists(strList))
				objList.Load(strList);
			else
				objList.LoadXml("<Updates/>");
			return objList;
		}

		/// <summary>Appends one line per call to the log file; a Begin line gets the next session id.</summary>
		static int Record(string strKind, XmlElement objCall)
		{
			int intSessionId = 0;
			if (strKind == "Begin")
			{
				intSessionId = 1;
				if (File.Exists(s_strLogFile))
					foreach (string strLine in File.ReadAllLines(s_strLogFile))
						if (strLine.StartsWith("Begin "))
							intSessionId++;
			}
			File.AppendAllText(s_strLogFile, strKind + " " + DateTime.Now.ToString("s") + (intSessionId > 0 ? " SessionId=" + intSessionId : "")
				+ " " + objCall.InnerXml.Replace("\r", "").Replace("\n", "") + Environment.NewLine);
			return intSessionId;
		}

		static XmlElement Child(XmlElement objParent, string strName)
		{
			foreach (XmlNode objNode in objParent.ChildNodes)
				if (objNode is XmlElement && objNode.LocalName == strName)
					return (XmlElement)objNode;
			return null;
		}

		static string Body(string strContent)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + NS_SOAP
				+ "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
				+ strContent + "</soap:Body></soap:Envelope>";
		}

		static string Rpc(string strResponse, string strContent)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + NS_SOAP
				+ "\" xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
				+ "<soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><tns:" + strResponse + " xmlns:tns=\"" + NS_UPDATE + "\">"
				+ strContent + "</tns:" + strResponse + "></soap:Body></soap:Envelope>";
		}

		static string Fault(string strCode, string strMessage)
		{
			return Body("<soap:Fault><faultcode>" + strCode + "</faultcode><faultstring>" + System.Security.SecurityElement.Escape(strMessage) + "</faultstring><detail /></soap:Fault>");
		}

		static void Reply(HttpListenerContext objContext, int intStatus, string strXml)
		{
			byte[] bytarrBody = Encoding.UTF8.GetBytes(strXml);
			objContext.Response.StatusCode = intStatus;
			objContext.Response.ContentType = "text/xml; charset=utf-8";
			objContext.Response.ContentLength64 = bytarrBody.Length;
			objContext.Response.OutputStream.Write(bytarrBody, 0, bytarrBody.Length);
			objContext.Response.Close();
		}
	}
}
