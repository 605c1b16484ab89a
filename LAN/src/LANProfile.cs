/*
 * Stores a saved wired connection profile (name, address settings and name-server settings) that
 * Lan.Connect reads when it applies network settings. The class serializes under the XML root
 * element LANProfile. The parameterless constructor, which XmlSerializer requires, defaults to
 * DHCP with automatic DNS.
 */
using System;
using GallaRia.DotNet.Safari.Modules;
using System.Xml.Serialization;

namespace LAN
{
    [Serializable(), XmlRootAttribute(ElementName="LANProfile")]
    public class LANProfile : SafariProfile
    {
        IPAddressInfo m_objIPAddr;
        DNSInfo m_objDNSInfo;

        /// <summary>
        /// LAN Profile Constructor
        /// </summary>
        public LANProfile()
        {
            m_strProfileName = "";
            m_objIPAddr = new IPAddressInfo();
            m_objIPAddr.DHCPEnabled = true;
            m_objDNSInfo = new DNSInfo();
            m_objDNSInfo.AutoDNS = true;
        }
        /// <summary>
        /// LAN Profile Constructor
        /// </summary>
        /// <param name="strProfileName"></param>
        /// <param name="objIPAddr"></param>
        /// <param name="objDNSInfo"></param>
        public LANProfile(string strProfileName, IPAddressInfo objIPAddr, DNSInfo objDNSInfo)
        {
            // Stores the given objects exactly as passed and applies no defaults, so a null
            // argument leaves that part of the profile null.
            m_strProfileName = strProfileName;
            m_objIPAddr = objIPAddr;
            m_objDNSInfo = objDNSInfo;
        }

        public override VPNConnectionType TypeOfVPN
        {
            // Stored in the inherited m_enVPN field; this class only exposes it.
            get { return m_enVPN; }
            set { m_enVPN = value; }
        }

        /// <summary>
        /// LAN Profile Name
        /// </summary>
        public override string ProfileName
        {
            get { return m_strProfileName; }
            set { m_strProfileName = value; }
        }

        /// <summary>
        /// IP Address Observer
        /// </summary>
        public IPAddressInfo IPAddressInformation
        {
            get { return m_objIPAddr; }
            set { m_objIPAddr = value; }
        }

        /// <summary>
        /// DNS Information Observer
        /// </summary>
        public DNSInfo DNSInformation
        {
            get { return m_objDNSInfo; }
            set { m_objDNSInfo = value; }
        }

        /// <summary>
        /// Static method to validate profile object
        /// </summary>
        /// <param name="objProfile"></param>
        public static void validateProfile(SafariProfile objProfile)
        {
        }
    }
}
