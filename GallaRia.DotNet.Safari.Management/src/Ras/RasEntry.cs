/*
 * A phone-book entry: name, phone number (or VPN server), device, framing protocol, options
 * (RASEO_* flags), network protocols and entry type, and for a VPN the tunnel strategy, the
 * allowed authentication protocols and the encryption level of a VPNEntry. SetEntry writes it
 * into a phone book (null for the default one), DeleteEntry removes it; deleting an entry that is
 * not there does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace GallaRia.DotNet.Safari.Management.Ras
{
	public enum EntryTypes
	{
		Phone = 1,
		VPN = 2
	}

	public enum NetProtocols
	{
		NetBEUI = 0x1,
		Ipx = 0x2,
		IP = 0x4
	}

	public class RasEntry
	{
		private const int RASEO_UseLogonCredentials = 0x4000;
		private const int RASEO_RequirePAP = 0x40000;
		private const int RASEO_RequireSPAP = 0x80000;
		private const int RASEO_RequireCHAP = 0x8000000;
		private const int RASEO_RequireMsCHAP = 0x10000000;
		private const int RASEO_RequireMsCHAP2 = 0x20000000;
		private const int RASEO_RequireW95MSCHAP = 0x40000000;

		private RASENTRY m_objEntry;
		private string m_strName;

		public RasEntry(string strName, string strPhoneNumber, string strDeviceType, string strDeviceName,
			int intFramingProtocol, int intOptions)
		{
			m_strName = strName;
			m_objEntry = new RASENTRY();
			m_objEntry.dwSize = Marshal.SizeOf(typeof(RASENTRY));
			m_objEntry.szLocalPhoneNumber = strPhoneNumber;
			m_objEntry.szDeviceType = strDeviceType;
			m_objEntry.szDeviceName = strDeviceName;
			m_objEntry.dwFramingProtocol = intFramingProtocol;
			m_objEntry.dwfOptions = intOptions;
			m_objEntry.dwType = (int)EntryTypes.Phone;
		}

		public RasEntry(string strName, string strPhoneNumber, string strDeviceType, string strDeviceName,
			int intFramingProtocol, int intOptions, VPNEntry objVPN)
			: this(strName, strPhoneNumber, strDeviceType, strDeviceName, intFramingProtocol, intOptions)
		{
			m_objEntry.dwVpnStrategy = objVPN.VPNStrategy;
			if (objVPN.PAP) m_objEntry.dwfOptions |= RASEO_RequirePAP;
			if (objVPN.SPAP) m_objEntry.dwfOptions |= RASEO_RequireSPAP;
			if (objVPN.CHAP) m_objEntry.dwfOptions |= RASEO_RequireCHAP;
			if (objVPN.MSCHAP) m_objEntry.dwfOptions |= RASEO_RequireMsCHAP;
			if (objVPN.MSCHAPV2) m_objEntry.dwfOptions |= RASEO_RequireMsCHAP2;
			if (objVPN.OlderMSCHAP) m_objEntry.dwfOptions |= RASEO_RequireW95MSCHAP;
			if (objVPN.UseLogonCredential) m_objEntry.dwfOptions |= RASEO_UseLogonCredentials;
			if (objVPN.NoEncryption) m_objEntry.dwEncryptionType = (int)EncryptionTypes.ET_None;
			else if (objVPN.OptionalEncryption) m_objEntry.dwEncryptionType = (int)EncryptionTypes.ET_Optional;
			else if (objVPN.RequiredEncryption) m_objEntry.dwEncryptionType = (int)EncryptionTypes.ET_Require;
			else if (objVPN.MaxEncryption) m_objEntry.dwEncryptionType = (int)EncryptionTypes.ET_RequireMax;
		}

		public string Name
		{
			get { return m_strName; }
		}

		/// <summary>
		/// NetProtocols flags, e.g. NetProtocols.IP.
		/// </summary>
		public int NetProtocols
		{
			get { return m_objEntry.dwfNetProtocols; }
			set { m_objEntry.dwfNetProtocols = value; }
		}

		public EntryTypes Type
		{
			get { return (EntryTypes)m_objEntry.dwType; }
			set { m_objEntry.dwType = (int)value; }
		}

		public static void SetEntry(string strPhonebook, RasEntry objEntry)
		{
			Ras.RasCheck(Ras.RasSetEntryProperties(strPhonebook, objEntry.m_strName, ref objEntry.m_objEntry,
				objEntry.m_objEntry.dwSize, IntPtr.Zero, 0));
		}

		public static void DeleteEntry(string strPhonebook, string strName)
		{
			uint uintRet = Ras.RasDeleteEntry(strPhonebook, strName);
			if (uintRet != (uint)RasError.ERROR_CANNOT_FIND_PHONEBOOK_ENTRY)
				Ras.RasCheck(uintRet);
		}
	}
}
