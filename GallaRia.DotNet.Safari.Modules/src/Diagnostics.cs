/*
 * Builds a snapshot of the host environment plus device and service records for one bearer, then
 * writes it to an XML file. getDiagnostics picks the concrete device and service classes from a
 * bearer name and fills in the operating system and runtime version. Callers then set the
 * remaining public fields and pass the result to saveDiagnosticsInfo. The abstract bases carry
 * XmlInclude attributes, so a field typed as the base can hold any listed subclass and still
 * serialize, with the concrete type recorded in the output. Every public field becomes an XML
 * element, so renaming one changes the file format.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.Xml;

namespace GallaRia.DotNet.Safari.Modules
{
	/// <summary>
	/// Listing each subclass here is what lets XmlSerializer accept a WLAN, GPRS, LAN or dial-up
	/// object in DiagnosticsInfo.Device. A new device class must be added to this list, or
	/// serialization throws.
	/// </summary>
	[Serializable]	
	[XmlRoot(ElementName="DeviceInformation")]
	[XmlInclude(typeof(WLANDeviceInfo))]
	[XmlInclude(typeof(GPRSDeviceInfo))]
	[XmlInclude(typeof(LANDeviceInfo))]
	[XmlInclude(typeof(DialupDeviceInfo))]	
	public abstract class BaseDeviceInfo
	{
		protected BaseDeviceInfo()
		{
			
		}
	}

	/// <summary>
	/// Uses the same XmlInclude arrangement as the device base. Of the four subclasses only
	/// LanTCPIPInfo declares fields, so the other three serialize as empty elements.
	/// </summary>
	[Serializable]	
	[XmlRoot(ElementName="TCPIPInformation")]
	[XmlInclude(typeof(WLanTCPIPInfo))]
	[XmlInclude(typeof(GPRSTCPIPInfo))]
	[XmlInclude(typeof(LanTCPIPInfo))]
	[XmlInclude(typeof(DialupTCPIPInfo))]	
	public abstract class TCPIPInfo
	{
		protected TCPIPInfo()
		{

		}
	}

	[Serializable]
	public class WLanTCPIPInfo :TCPIPInfo
	{
		public WLanTCPIPInfo()
		{
		}
	}

	[Serializable]
	public class DialupTCPIPInfo :TCPIPInfo
	{		
		public DialupTCPIPInfo()
		{
		}		
	}

	[Serializable]
	public class GPRSTCPIPInfo :TCPIPInfo
	{		
		public GPRSTCPIPInfo()
		{
		}
		
	}

	[Serializable]
	public class LanTCPIPInfo :TCPIPInfo
	{		
		public string IPAddress;
		public string SubnetMask;
		public string DefaultGateway;		
		public string DHCPServerAddress;


		/// <summary>
		/// Defaulting to string.Empty makes XmlSerializer write an empty element for every field,
		/// whereas a null field would be left out of the output.
		/// </summary>
		public LanTCPIPInfo()
		{
			IPAddress = string.Empty;
			SubnetMask = string.Empty;
			DefaultGateway = string.Empty;			
			DHCPServerAddress = string.Empty;
		}

		public LanTCPIPInfo(string strIPAddress, string strSubnetMask, string strDefaultGateway,string strPrimaryDNS,string strSecondaryDNS,string strDHCPServerAddress)
		{
			IPAddress = strIPAddress;
			SubnetMask = strSubnetMask;
			DefaultGateway = strDefaultGateway;			
			DHCPServerAddress = strDHCPServerAddress;
		}
	}

	[Serializable]
	public class GPRSDeviceInfo : BaseDeviceInfo
	{
		public string DeviceType;
		public string IMEINo;
		public string SIMCardNo;
		public string TelephoneNo;
		public string DeviceDriverVer;
		public string FirmWare;


		/// <summary>
		/// Empty strings rather than nulls keep all six elements present in the XML even when the
		/// caller fills none of them.
		/// </summary>
		public GPRSDeviceInfo()
		{
			DeviceType = string.Empty;
			IMEINo = string.Empty;
			SIMCardNo = string.Empty;
			TelephoneNo = string.Empty;
			DeviceDriverVer = string.Empty;
			FirmWare = string.Empty;
		}

		public GPRSDeviceInfo(string strDeviceType, 
							string strIMEINo,
							string strSIMCardno, 
							string strTelephoneNo, 
							string strDeviceDriverVer, 
							string strFirmWare)
		{
			DeviceType = strDeviceType;
			IMEINo = strIMEINo;
			SIMCardNo = strSIMCardno;
			TelephoneNo = strTelephoneNo;
			DeviceDriverVer = strDeviceDriverVer;			
			FirmWare = strFirmWare;
		}
	}

	[Serializable]
	public class WLANDeviceInfo : BaseDeviceInfo
	{
		public string DeviceType;		
		public string DeviceDriverVer;
		public string MACAddress;

		public WLANDeviceInfo()
		{
			DeviceType = string.Empty;			
			DeviceDriverVer = string.Empty;			
			MACAddress = string.Empty;
		}

		public WLANDeviceInfo(string strDeviceType, 
			string strIMEINo,
			string strDeviceDriverVer, 
			string strMACAddress)
		{
			DeviceType = strDeviceType;
			DeviceDriverVer = strDeviceDriverVer;			
			MACAddress = strMACAddress;
		}
	}

	[Serializable]
	public class LANDeviceInfo : BaseDeviceInfo
	{
		public string DeviceType;		
		public string DeviceDriverVer;
		public string MACAddress;

		public LANDeviceInfo()
		{
			DeviceType = string.Empty;			
			DeviceDriverVer = string.Empty;			
			MACAddress = string.Empty;
		}

		public LANDeviceInfo(string strDeviceType, 
			string strIMEINo,
			string strDeviceDriverVer, 
			string strMACAddress)
		{
			DeviceType = strDeviceType;
			DeviceDriverVer = strDeviceDriverVer;			
			MACAddress = strMACAddress;
		}
	}

	[Serializable]
	public class DialupDeviceInfo : BaseDeviceInfo
	{
		public string DeviceType;		
		public string DeviceDriverVer;


		public DialupDeviceInfo()
		{
			DeviceType = string.Empty;			
			DeviceDriverVer = string.Empty;
		}

		public DialupDeviceInfo(string strDeviceType, string strDeviceDriverVer)
		{
			DeviceType = strDeviceType;
			DeviceDriverVer = strDeviceDriverVer;
		}
	}

	[Serializable]
	[XmlRoot(ElementName="ModuleInformation")]
	public class SafariModuleInfo 
	{
		public string ModuleName;
		public SafariModuleInfo()
		{
			ModuleName = string.Empty;
		}
		public SafariModuleInfo(string strModuleName)
		{
			ModuleName = strModuleName;
		}
	}


	/// <summary>
	/// Typed wrapper over CollectionBase. Add returns the new item's index, and the indexer casts
	/// on read, so an object of another type stored through the untyped IList interface throws
	/// InvalidCastException when read here.
	/// </summary>
	public class SafariModules : System.Collections.CollectionBase 
	{		
		public int Add(SafariModuleInfo objNew) 
		{
			return List.Add(objNew);
		}
		
		public SafariModuleInfo this[int intIndex]
		{
			get
			{ 
				return (SafariModuleInfo)List[intIndex];
			}
			set
			{ 
				List[intIndex] = value;
			}
		}
	}


	/// <summary>
	/// getDiagnostics fills only OperatingSystem and FrameWork. Browser and ZafariMobileVersion
	/// stay empty unless the caller sets them.
	/// </summary>
	[Serializable]
	[XmlRoot(ElementName="EnvironmentInformation")]
	public class EnvironInfo
	{
		public string OperatingSystem;
		public string FrameWork;
		public string Browser;
		public string ZafariMobileVersion;

		public EnvironInfo()
		{
			OperatingSystem = string.Empty;
			FrameWork = string.Empty;
			Browser = string.Empty;			
			ZafariMobileVersion = string.Empty;			
		}
		public EnvironInfo(string strOperatingSystem, 
							string strFrameWork, 
							string strBrowser, 							
							string strZafariMobileVersion
							)
		{
			OperatingSystem = strOperatingSystem;
			FrameWork = strFrameWork;
			Browser = strBrowser;			
			ZafariMobileVersion = strZafariMobileVersion;			
		}
	}
	
	[Serializable]	
	[XmlRoot(ElementName="ServiceInformation")]
	[XmlInclude(typeof(WLANServiceInfo))]
	[XmlInclude(typeof(GPRSServiceInfo))]
	[XmlInclude(typeof(LANServiceInfo))]
	[XmlInclude(typeof(DialupServiceInfo))]	
	public abstract class BaseServiceInfo
	{
		protected BaseServiceInfo()
		{
			
		}
	}

	[Serializable]
	public class GPRSServiceInfo : BaseServiceInfo
	{
		public string Profile;
		public string SMSCNo;

		public GPRSServiceInfo()
		{
			Profile = string.Empty;
			SMSCNo = string.Empty;			
		}
		public GPRSServiceInfo(string strProfile, string strSMSCNo)
		{
			Profile = strProfile;
			SMSCNo = strSMSCNo;
		}
	}

	public class DialupServiceInfo : BaseServiceInfo
	{
		public string Profile;		

		public DialupServiceInfo()
		{
			Profile = string.Empty;
		}
		public DialupServiceInfo(string strProfile)
		{
			Profile = strProfile;
		}
	}

	[Serializable]
	public class WLANServiceInfo : BaseServiceInfo
	{
		/// <summary>
		/// Stays 0 until the caller supplies a reading.
		/// </summary>
		public int SignalStrength;
		public string SSID;		
		public string Profile;

		public WLANServiceInfo()
		{
			SignalStrength = 0;
			SSID = string.Empty;						
			Profile = string.Empty;
		}
		public WLANServiceInfo(int intSignalStrength, string strSSID,string strProfile)
		{
			SignalStrength = intSignalStrength;
			SSID = strSSID;			
			Profile = strProfile;
		}
	}

	[Serializable]
	public class LANServiceInfo : BaseServiceInfo
	{
		public string Profile;
		
		public LANServiceInfo()
		{			
			Profile = string.Empty;
		}
		
		public LANServiceInfo(int intSignalStrength, string strSSID,string strProfile)
		{							
			Profile = strProfile;
		}
	}



	/// <summary>
	/// Both constructors leave Device and Services null. getDiagnostics assigns them, and a member
	/// left null is simply omitted when serialized.
	/// </summary>
	[Serializable]
	[XmlRoot(ElementName="DiagnosticsInformation")]
	public class DiagnosticsInfo 
	{		
		public BaseDeviceInfo Device;
		public EnvironInfo Environment;
		public BaseServiceInfo Services;		

		public DiagnosticsInfo()
		{
			Environment = new EnvironInfo();			
		}


		/// <summary>
		/// Stores the given object as is, so a null argument leaves Environment null and assigning
		/// its fields afterwards throws NullReferenceException.
		/// </summary>
		public DiagnosticsInfo( EnvironInfo objEnvInfo)
		{			
			Environment = objEnvInfo;						
		}		
	}

	/// <summary>
	/// Shares the DiagnosticsInformation root name with its base, so a LAN file has the same root
	/// element and gains one extra TCPIPSettings element from the public property.
	/// </summary>
	[Serializable]
	[XmlRoot(ElementName="DiagnosticsInformation")]
	public class TCPIPDiagnosticsInfo:DiagnosticsInfo
	{
		private LanTCPIPInfo m_objTCPIP;

		public TCPIPDiagnosticsInfo()
		{
			// Created eagerly, so TCPIPSettings is non-null unless a caller assigns null.
			this.m_objTCPIP = new LanTCPIPInfo();
		}
		
		public LanTCPIPInfo TCPIPSettings
		{
			get{return m_objTCPIP;}
			set{m_objTCPIP = value;}
		}
	}

	public class Diagnostics
	{		

		public Diagnostics()
		{
		}

		/// <summary>
		/// Returns a new object on every call; nothing is cached. For example, "GPRS" yields a
		/// plain DiagnosticsInfo with GPRSDeviceInfo and GPRSServiceInfo, while "LAN" yields a
		/// TCPIPDiagnosticsInfo with LAN device and service records. A null bearer passes the first
		/// test and then throws at ToUpper.
		/// </summary>
		public static DiagnosticsInfo getDiagnostics(string strBearer)
		{			
			DiagnosticsInfo objDagInfo;
			// This test ignores case, like the later ones that upper-case the bearer. So "lan"
			// gets LAN device and service records inside a TCPIPDiagnosticsInfo with its
			// TCPIPSettings element.
			if(string.Compare(strBearer, "LAN", true) == 0)
				objDagInfo = new TCPIPDiagnosticsInfo();
			else
				objDagInfo = new DiagnosticsInfo();

			// Major version 5 with minor 0 is reported as "Windows 2000", and any other minor as
			// "Windows XP". Every other major version falls back to the full OSVersion string.
			if(System.Environment.OSVersion.Version.Major == 5)
			{

				if(System.Environment.OSVersion.Version.Minor == 0)
				{
					objDagInfo.Environment.OperatingSystem = "Windows 2000";
				}
				else
				{
					objDagInfo.Environment.OperatingSystem = "Windows XP";
				}
			}		
			else
				objDagInfo.Environment.OperatingSystem = System.Environment.OSVersion.ToString();


			// Records the version of the running common language runtime, not of this assembly.
			objDagInfo.Environment.FrameWork = System.Environment.Version.ToString();
			if (strBearer.ToUpper() == "WLAN")
			{
				objDagInfo.Device = new WLANDeviceInfo();
				objDagInfo.Services = new WLANServiceInfo();
			}
			else if (strBearer.ToUpper() == "GPRS")
			{
				objDagInfo.Device = new GPRSDeviceInfo();
				objDagInfo.Services = new GPRSServiceInfo();
			}
			else if (strBearer.ToUpper() == "LAN")
			{
				objDagInfo.Device = new LANDeviceInfo();
				objDagInfo.Services = new LANServiceInfo();
			} 
			else
			{
				// Any bearer other than WLAN, GPRS or LAN, including an empty string, is treated
				// as dial-up.
				objDagInfo.Device = new DialupDeviceInfo();
				objDagInfo.Services = new DialupServiceInfo();
			}
			return objDagInfo;
		}
		public static void saveDiagnosticsInfo(string strPath, DiagnosticsInfo objDiagInfo)
		{
			// XmlTextWriter creates or overwrites the file at strPath and writes UTF-8. Close
			// flushes it and releases the file.
			XmlTextWriter objXL = new XmlTextWriter(strPath ,System.Text.Encoding.UTF8);
			
			// The serializer is built from the runtime type, so a TCPIPDiagnosticsInfo is written
			// with its TCPIPSettings element rather than as the base class.
			XmlSerializer objXMLSerl = new XmlSerializer(objDiagInfo.GetType());
			objXMLSerl.Serialize(objXL,objDiagInfo);
			objXL.Close();
		}
	}
}
