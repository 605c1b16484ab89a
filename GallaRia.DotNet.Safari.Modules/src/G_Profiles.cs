/*
 * Serializable data holders for connection profiles. SafariProfile is the abstract base for
 * profile classes; it keeps a name and a VPN type behind abstract properties. The other classes
 * each carry one group of settings: dial-up, IP, DNS, WINS, user credentials, WLAN network and
 * security, GPRS and quality of service. Each keeps private fields behind public read/write
 * properties, which are what XmlSerializer writes and reads. WLANSecurityInfo holds an
 * authentication object whose concrete class is one of the BaseAuthenticationType subclasses, told
 * apart in XML through XmlInclude.
 */
using System;
using System.Xml.Serialization;
using System.Net.NetworkInformation;

namespace GallaRia.DotNet.Safari.Modules
{
	/// <summary>
	/// SafariProfile - Abstract base class declaring the version independent members and function.
	/// Some members have been declared abstract and are overridden in derived classes.
	/// </summary>
	public abstract class SafariProfile
	{
		public const string STR_ERR_1 = "ProfErr_1";
		public const string STR_ERR_2 = "ProfErr_2";
		public const string STR_ERR_3 = "ProfErr_3";
		public const string STR_ERR_4 = "ProfErr_4";
		public const string STR_ERR_5 = "ProfErr_5";
		public const string STR_ERR_6 = "ProfErr_6";
		public const string STR_ERR_7 = "ProfErr_7";
		/// <summary>
		/// Backing fields for the abstract properties; each derived class decides whether its
		/// overrides use them.
		/// </summary>
		protected string m_strProfileName;
		protected VPNConnectionType m_enVPN;
		public abstract string ProfileName
		{
			get;
			set;
		}
		public abstract VPNConnectionType TypeOfVPN
		{
			get;
			set;
		}

		/// <summary>
		/// Every profile starts with no VPN until a derived class or caller sets one.
		/// </summary>
		protected SafariProfile()
		{
			m_enVPN = VPNConnectionType.None;
		}

		public static void validateProfile(SafariProfile objProfile)
		{
		}
	}

	/// <summary>
	/// Security details for VPN security option enabled
	/// </summary>
	[XmlRoot(ElementName="UserSecurityInformation")]
	[Serializable()]
	public class UserSecurity
	{
		string m_strUserName;
		string m_strPassword;
		/// <summary>
		/// The parameterless constructor, which XmlSerializer requires, sets empty strings, so a
		/// new object writes empty elements instead of omitting them as it would for nulls.
		/// </summary>
		public UserSecurity()
		{
			m_strUserName = "";
			m_strPassword = "";
		}
		/// <summary>
		/// Values are stored as given, null included, and a null member is left out of the XML.
		/// </summary>
		public UserSecurity(string strUserName, string strPassword)
		{
			m_strUserName = strUserName;
			m_strPassword = strPassword;
		}

		/// <summary>
		/// XmlSerializer writes only public read/write members, so each private field reaches the
		/// XML through its property.
		/// </summary>
		public string UserName
		{
			get
			{
				return m_strUserName;
			}
			set
			{
				m_strUserName = value;
			}
		}
		public string Password
		{
			get
			{
				return m_strPassword;
			}
			set
			{
				m_strPassword = value;
			}
		}
	}

// Version 1,2,3 Information Details
	/// <summary>
	/// Dialup informaton required for GPRS or CSD connection
	/// </summary>
	[XmlRoot(ElementName="DialupInformation")]
	[Serializable()]
	public class DialupInfo
	{
		string m_strPhone;
		string m_strDomain;

		/// <summary>
		/// Empty defaults here, as in the other setting classes, keep every element present when a
		/// new instance is serialized.
		/// </summary>
		public DialupInfo()
		{
			m_strPhone = "";
			m_strDomain = "";
		}
		public DialupInfo(string strPhone, string strDomain)
		{
			m_strPhone = strPhone;
			m_strDomain = strDomain;
		}
		public string Phone
		{
			get
			{
				return m_strPhone;
			}
			set
			{
				m_strPhone = value;
			}
		}
		public string Domain
		{
			get
			{
				return m_strDomain;
			}
			set
			{
				m_strDomain = value;
			}
		}
	}

	/// <summary>
	/// IP address information
	/// </summary>
	[XmlRoot(ElementName="IPAddressInformation")]
	[Serializable()]
	public class IPAddressInfo
	{
		bool m_blnDHCPEnabled;
		string m_strIPAddress;
		string m_strSubnetMask;
		string m_strDefaultGateway;

		/// <summary>
		/// DHCP starts off, so a new instance describes a static setup with empty address, mask and
		/// gateway; no format check is made on these strings.
		/// </summary>
		public IPAddressInfo()
		{
			m_blnDHCPEnabled = false;
			m_strIPAddress = "";
			m_strSubnetMask = "";
			m_strDefaultGateway = "";
		}
		public IPAddressInfo(bool blnDHCPEnabled, string strIPAddress, string strSubnetMask, string strDefaultGateway)
		{
			m_blnDHCPEnabled = blnDHCPEnabled;
			m_strIPAddress = strIPAddress;
			m_strSubnetMask = strSubnetMask;
			m_strDefaultGateway = strDefaultGateway;
		}
		/// <summary>
		/// Turning DHCP on leaves the address fields stored and serialized; nothing here clears
		/// them.
		/// </summary>
		public bool DHCPEnabled
		{
			get
			{
				return m_blnDHCPEnabled;
			}
			set
			{
				m_blnDHCPEnabled = value;
			}
		}
		public string IPAddress
		{
			get
			{
				return m_strIPAddress;
			}
			set
			{
				m_strIPAddress = value;
			}
		}
		public string SubnetMask
		{
			get
			{
				return m_strSubnetMask;
			}
			set
			{
				m_strSubnetMask = value;
			}
		}
		public string DefaultGateway
		{
			get
			{
				return m_strDefaultGateway;
			}
			set
			{
				m_strDefaultGateway = value;
			}
		}
	}

	/// <summary>
	/// DNS information
	/// </summary>
	[XmlRoot(ElementName="DNSInformation")]
	[Serializable()]
	public class DNSInfo
	{
		bool m_blnAutoDNS;
		string m_strPrimaryDNS;
		string m_strSecondaryDNS;

		/// <summary>
		/// Automatic DNS starts off, with both server addresses empty.
		/// </summary>
		public DNSInfo()
		{
			m_blnAutoDNS = false;
			m_strPrimaryDNS = "";
			m_strSecondaryDNS = "";
		}
		public DNSInfo(bool blnAutoDNS, string strPrimaryDNS, string strSecondaryDNS)
		{
			m_blnAutoDNS = blnAutoDNS;
			m_strPrimaryDNS = strPrimaryDNS;
			m_strSecondaryDNS = strSecondaryDNS;
		}
		public bool AutoDNS
		{
			get
			{
				return m_blnAutoDNS;
			}
			set
			{
				m_blnAutoDNS = value;
			}
		}
		public string PrimaryDNS
		{
			get
			{
				return m_strPrimaryDNS;
			}
			set
			{
				m_strPrimaryDNS = value;
			}
		}
		public string SecondaryDNS
		{
			get
			{
				return m_strSecondaryDNS;
			}
			set
			{
				m_strSecondaryDNS = value;
			}
		}
	}

	/// <summary>
	/// WINS required for VPN connection if user wants it.
	/// </summary>
	[XmlRoot(ElementName="WINSInformation")]
	[Serializable()]
	public class WINSInfo
	{
		string m_strPrimaryWINS;
		string m_strSecondaryWINS;

		/// <summary>
		/// Holds only addresses; unlike DNSInfo there is no automatic flag to switch them off.
		/// </summary>
		public WINSInfo()
		{
			m_strPrimaryWINS = "";
			m_strSecondaryWINS = "";
		}
		public WINSInfo(string strPrimaryWINS, string strSecondaryWINS)
		{
			m_strPrimaryWINS = strPrimaryWINS;
			m_strSecondaryWINS = strSecondaryWINS;
		}

		public string PrimaryWINS
		{
			get
			{
				return m_strPrimaryWINS;
			}
			set
			{
				m_strPrimaryWINS = value;
			}
		}
		public string SecondaryWINS
		{
			get
			{
				return m_strSecondaryWINS;
			}
			set
			{
				m_strSecondaryWINS = value;
			}
		}
	}


	#region Version 1 Infomation 

/// <summary>
	/// WLAN network information
	/// </summary>
	[XmlRoot(ElementName="WLANInformation")]
	[Serializable()]
	public class WLANInfo
	{
		string m_strSSID;
		WLANNetworkMode m_enNetworkMode;

		/// <summary>
		/// A new entry defaults to infrastructure mode with an empty SSID.
		/// </summary>
		public WLANInfo()
		{
			m_strSSID = "";
			m_enNetworkMode = WLANNetworkMode.Infrastructure;
		}
		public WLANInfo(string strSSID, string strAccessPoint, WLANNetworkMode enNetworkMode, int intChannel, int intTransmitRate)
		{
			m_strSSID = strSSID;
			m_enNetworkMode = enNetworkMode;
		}
		public string SSID
		{
			get
			{
				return m_strSSID;
			}
			set
			{
				m_strSSID = value;
			}
		}
		/// <summary>
		/// Serialized under the name NetworkMode, while WLANGeneralInfo stores the same enum as
		/// OperatingMode, so the two classes do not read each other's XML.
		/// </summary>
		public WLANNetworkMode NetworkMode
		{
			get
			{
				return m_enNetworkMode;
			}
			set
			{
				m_enNetworkMode = value;
			}
		}
	}

	/// <summary>
	/// WLAN security information
	/// </summary>
	[XmlRoot(ElementName="WLANSecurity")]
	[Serializable()]
	public class WLANSecurity
	{
		bool m_blnEnable;
		WEPEncryptionLength m_enEncryptionLength;
		WEPAuthenticationMode m_enAuthenticationMode;
		WEPKeyType m_enKeyType;
		WEPKeyIndex m_enKeyIndex;
		string m_strKeyValue;

		/// <summary>
		/// Security starts disabled, with a 64-bit length, open authentication, a hexadecimal key
		/// in slot ONE and an empty key value; these settings are kept even while Enable is false.
		/// </summary>
		public WLANSecurity()
		{
			m_blnEnable = false;
			m_enEncryptionLength = WEPEncryptionLength.bit64;
			m_enAuthenticationMode = WEPAuthenticationMode.Open;
			m_enKeyType = WEPKeyType.Hexadecimal;
			m_enKeyIndex = WEPKeyIndex.ONE;
			m_strKeyValue = "";
		}
		public WLANSecurity(bool bEnable, WEPEncryptionLength intEncLength, WEPAuthenticationMode strAuthMode, WEPKeyType strKeyType, WEPKeyIndex intKeyIndex, string strKeyValue)
		{
			m_blnEnable = bEnable;
			m_enEncryptionLength = intEncLength;
			m_enAuthenticationMode = strAuthMode;
			m_enKeyType = strKeyType;
			m_enKeyIndex = intKeyIndex;
			m_strKeyValue = strKeyValue;
		}
		public bool Enable
		{
			get
			{
				return m_blnEnable;
			}
			set
			{
				m_blnEnable = value;
			}
		}
		public WEPEncryptionLength EncryptionLength

		{
			get
			{
				return m_enEncryptionLength;
			}
			set
			{
				m_enEncryptionLength = value;
			}
		}
		public WEPAuthenticationMode AuthenticationMode
		{
			get
			{
				return m_enAuthenticationMode;
			}
			set
			{
				m_enAuthenticationMode = value;
			}
		}
		public WEPKeyType KeyType
		{
			get
			{
				return m_enKeyType;
			}
			set
			{
				m_enKeyType = value;
			}
		}
		public WEPKeyIndex KeyIndex
		{
			get
			{
				return m_enKeyIndex;
			}
			set
			{
				m_enKeyIndex = value;
			}
		}
		public string KeyValue
		{
			get
			{
				return m_strKeyValue;
			}
			set
			{
				m_strKeyValue = value;
			}
		}
	}

	/// <summary>
	/// GPRS Related information
	/// </summary>
	[XmlRoot(ElementName="GPRSInformation")]
	[Serializable()]
	public class GPRSInfo
	{
		string m_strAPN;
		bool m_blnEnableDataCompression;
		bool m_blnEnableHeaderCompression;

		/// <summary>
		/// Both compressions default to off and the access point name is empty.
		/// </summary>
		public GPRSInfo()
		{
			m_strAPN = "";
			m_blnEnableDataCompression = false;
			m_blnEnableHeaderCompression = false;
		}
		public GPRSInfo(string strAccessPoint, bool blnEnableDataCompr, bool blnEnableHeadCompr)
		{
			m_strAPN = strAccessPoint;
			m_blnEnableDataCompression = blnEnableDataCompr;
			m_blnEnableHeaderCompression = blnEnableHeadCompr;
		}
		public string APN
		{
			get
			{
				return m_strAPN;
			}
			set
			{
				m_strAPN = value;
			}
		}
		public bool EnableDataCompression
		{
			get
			{
				return m_blnEnableDataCompression;
			}
			set
			{
				m_blnEnableDataCompression = value;
			}
		}
		public bool EnableHeaderCompression
		{
			get
			{
				return m_blnEnableHeaderCompression;
			}
			set
			{
				m_blnEnableHeaderCompression = value;
			}
		}
	}

	/// <summary>
	/// Quality of service settings: precedence, delay, reliability, peak and mean rate.
	/// </summary>
	[XmlRoot(ElementName="QualityOfService")]
	[Serializable()]
	public class QualityOfService
	{
		int m_intPrecedence;
		int m_intDelay;
		int m_intReliability;
		int m_intPeakRate;
		int m_intMeanRate;

		/// <summary>
		/// All five values default to zero; the setters accept any int without range checks.
		/// </summary>
		public QualityOfService()
		{
			m_intPrecedence = 0;
			m_intDelay = 0;
			m_intReliability = 0;
			m_intPeakRate = 0;
			m_intMeanRate = 0;
		}
		public QualityOfService(int intPrecedence, int intDelay, int intReliability, int intPeakRate, int intMeanRate)
		{
			m_intPrecedence = intPrecedence;
			m_intDelay = intDelay;
			m_intReliability = intReliability;
			m_intPeakRate = intPeakRate;
			m_intMeanRate = intMeanRate;
		}
		public int Precedence
		{
			get
			{
				return m_intPrecedence;
			}
			set
			{
				m_intPrecedence = value;
			}
		}
		public int Delay
		{
			get
			{
				return m_intDelay;
			}
			set
			{
				m_intDelay = value;
			}
		}
		public int Reliability
		{
			get
			{
				return m_intReliability;
			}
			set
			{
				m_intReliability = value;
			}
		}
		public int PeakRate
		{
			get
			{
				return m_intPeakRate;
			}
			set
			{
				m_intPeakRate = value;
			}
		}
		public int MeanRate
		{
			get
			{
				return m_intMeanRate;
			}
			set
			{
				m_intMeanRate = value;
			}

		}
	}

	#endregion
	#region Version 2 Infomation 

	/// <summary>
	/// WLAN network information
	/// </summary>
	[XmlRoot(ElementName="WLANGeneralInformation2")]
	[Serializable()]
	public class WLANGeneralInfo
	{
		string m_strSSID;
		WLANNetworkMode m_enOpMode;

		/// <summary>
		/// Same defaults as WLANInfo: an empty SSID in infrastructure mode.
		/// </summary>
		public WLANGeneralInfo()
		{
			m_strSSID = "";
			m_enOpMode = WLANNetworkMode.Infrastructure;
		}
		public WLANGeneralInfo(string strSSID, WLANNetworkMode enOpMode)
		{
			m_strSSID = strSSID;
			m_enOpMode = enOpMode;
		}
		public string SSID
		{
			get
			{
				return m_strSSID;
			}
			set
			{
				m_strSSID = value;
			}
		}
		public WLANNetworkMode OperatingMode
		{
			get
			{
				return m_enOpMode;
			}
			set
			{
				m_enOpMode = value;
			}
		}
	}

	/// <summary>
	/// An XmlRoot name applies only when this object is the root being serialized; nested in
	/// another type, its element takes that member's name instead.
	/// </summary>
	[XmlRoot(ElementName="WLANSecurityInformation2")]
	[Serializable()]
	public class WLANSecurityInfo
	{
		WEPAuthenticationMode m_enNetAuth;
		WLANDataEncr m_enDataEncr;
		bool m_bln8021x;
		WLANAuthType m_enAuthType;
		BaseAuthenticationType m_objAuthType;

		/// <summary>
		/// Defaults to open authentication, no data encryption and 802.1x off, with no
		/// authentication details; the serializer omits the details element while it stays null.
		/// </summary>
		public WLANSecurityInfo()
		{
			m_enNetAuth = WEPAuthenticationMode.Open;
			m_enDataEncr = WLANDataEncr.None;
			m_bln8021x = false;
			m_enAuthType = WLANAuthType.None;
			m_objAuthType = null;
		}

		/// <summary>
		/// Nothing checks that enAuthType agrees with the concrete class of objAuthType; callers
		/// keep the two in step.
		/// </summary>
		public WLANSecurityInfo(WEPAuthenticationMode enNetAuth, WLANDataEncr enDataEncr, bool bln8021x, WLANAuthType enAuthType, BaseAuthenticationType objAuthType)
		{
			m_enNetAuth = enNetAuth;
			m_enDataEncr = enDataEncr;
			m_bln8021x = bln8021x;
			m_enAuthType = enAuthType;
			m_objAuthType = objAuthType;
		}
		public WEPAuthenticationMode NetworkAuthentication
		{
			get
			{
				return m_enNetAuth;
			}
			set
			{
				m_enNetAuth = value;
			}
		}
		public WLANDataEncr DataEncryption
		{
			get
			{
				return m_enDataEncr;
			}
			set
			{
				m_enDataEncr = value;
			}
		}
		/// <summary>
		/// An independent flag; setting it changes neither AuthenticationType nor
		/// AuthenticationDetails.
		/// </summary>
		public bool Is8021xEnabled
		{
			get
			{
				return m_bln8021x;
			}
			set
			{
				m_bln8021x = value;
			}
		}
		public WLANAuthType AuthenticationType
		{
			get
			{
				return m_enAuthType;
			}
			set
			{
				m_enAuthType = value;
			}
		}
		/// <summary>
		/// When serialized, this element carries an xsi:type naming the concrete subclass, which is
		/// how deserialization recreates the right class behind this base-typed property.
		/// </summary>
		public BaseAuthenticationType AuthenticationDetails
		{
			get
			{
				return m_objAuthType;
			}
			set
			{
				m_objAuthType = value;
			}
		}
	}

	[XmlRoot(ElementName="WLANEncryptionInformation2")]
	[Serializable()]
	public class WLANEncryptionInfo
	{
		WEPEncryptionLength m_enEncrLen;
		WEPKeyIndex m_enKeyIndex;
		WEPKeyType m_enKeyType;
		string m_strKey;

		/// <summary>
		/// Defaults to an ASCII key in slot ONE at 64 bits, whereas WLANSecurity starts with a
		/// hexadecimal key, so the two classes begin with different key types.
		/// </summary>
		public WLANEncryptionInfo()
		{
			m_enEncrLen = WEPEncryptionLength.bit64;
			m_enKeyIndex = WEPKeyIndex.ONE;
			m_enKeyType = WEPKeyType.ASCII;
			m_strKey = "";
		}
		public WLANEncryptionInfo(WEPEncryptionLength enEncrLen, WEPKeyIndex enKeyIndex, WEPKeyType enKeyType, string strKey)
		{
			m_enEncrLen = enEncrLen;
			m_enKeyIndex = enKeyIndex;
			m_enKeyType = enKeyType;
			m_strKey = strKey;
		}
		/// <summary>
		/// Written under the name EncryptionBitSize, while WLANSecurity stores the same enum as
		/// EncryptionLength.
		/// </summary>
		public WEPEncryptionLength EncryptionBitSize
		{
			get
			{
				return m_enEncrLen;
			}
			set
			{
				m_enEncrLen = value;
			}
		}
		public WEPKeyIndex KeyIndex
		{
			get
			{
				return m_enKeyIndex;
			}
			set
			{
				m_enKeyIndex = value;
			}
		}
		public WEPKeyType KeyType
		{
			get
			{
				return m_enKeyType;
			}
			set
			{
				m_enKeyType = value;
			}
		}
		public string Key
		{
			get
			{
				return m_strKey;
			}
			set
			{
				m_strKey = value;
			}
		}
	}

	/// <summary>
	/// Each XmlInclude registers a subclass with XmlSerializer; serializing a subclass that has no
	/// entry here throws InvalidOperationException.
	/// </summary>
	[XmlRoot(ElementName="BaseAuthenticationType")]
	[XmlInclude(typeof(WLANAuthenticationMD5))]
	[XmlInclude(typeof(WLANAuthenticationEAPSIM))]
	[XmlInclude(typeof(WLANAuthenticationTLS))]
	[XmlInclude(typeof(WLANAuthenticationTTLS))]
	[XmlInclude(typeof(WLANAuthenticationPEAP))]
	[XmlInclude(typeof(WLANAuthenticationLEAP))]
	[XmlInclude(typeof(WLANAuthenticationEAPFAST))]
	[Serializable()]
	public abstract class BaseAuthenticationType
	{
		/// <summary>
		/// Protected, so only subclasses create instances; the subclasses add no members, so the
		/// chosen class is itself the whole authentication setting.
		/// </summary>
		protected BaseAuthenticationType()
		{
		}
	}

	[Serializable()]
	public class WLANAuthenticationMD5 : BaseAuthenticationType
	{
		/// <summary>
		/// Carries no data; XmlSerializer needs this public parameterless constructor to recreate
		/// the object.
		/// </summary>
		public WLANAuthenticationMD5() : base()
		{
		}
	}

	[Serializable()]
	public class WLANAuthenticationEAPSIM : BaseAuthenticationType
	{
		public WLANAuthenticationEAPSIM() : base()
		{
		}
	}

	[Serializable()]
	public class WLANAuthenticationTLS : BaseAuthenticationType
	{
		public WLANAuthenticationTLS() : base()
		{
		}
	}
			
	[Serializable()]
	public class WLANAuthenticationTTLS : BaseAuthenticationType
	{
		public WLANAuthenticationTTLS() : base()
		{
		}
	}

	[Serializable()]
	public class WLANAuthenticationPEAP : BaseAuthenticationType
	{
		public WLANAuthenticationPEAP() : base()
		{
		}
	}

	[Serializable()]
	public class WLANAuthenticationLEAP : BaseAuthenticationType
	{
		public WLANAuthenticationLEAP() : base()
		{
		}
	}

	[Serializable()]
	public class WLANAuthenticationEAPFAST : BaseAuthenticationType
	{
		/// <summary>
		/// Like the other subclasses, serializes as an empty element recognised only by its
		/// xsi:type.
		/// </summary>
		public WLANAuthenticationEAPFAST() : base()
		{
		}
	}

	#endregion

}
