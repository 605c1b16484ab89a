/*
 * Stand-in for the part of WMI (System.Management) that the LAN plug-in calls, which Mono does not
 * implement. ManagementClass("Win32_NetworkAdapterConfiguration").GetInstances() answers from this
 * machine's real network adapters (System.Net.NetworkInformation), one object per adapter with the
 * properties LAN.cs reads: Caption ("[index] description"; on Linux an adapter's description is
 * its name), IPEnabled, IPAddress, IPSubnet, DefaultIPGateway, DHCPServer. Property names are
 * matched without regard to case, as WMI does. The machine hash of 015 SecurityHandler asks, through
 * ManagementObjectSearcher, for Win32_Processor: one object per processor package of this machine
 * with its ProcessorId as WMI gives it (CPUID leaf 1: feature flags EDX, then signature EAX, in 16
 * hex digits), rebuilt from /proc/cpuinfo. Other classes give no instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace System.Management
{
	public class ManagementObject
	{
		readonly Dictionary<string, object> m_objProps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		internal ManagementObject(Dictionary<string, object> objProps)
		{
			foreach (KeyValuePair<string, object> kv in objProps)
				m_objProps[kv.Key] = kv.Value;
		}

		/// <summary>
		/// The property's value, null when the object has none.
		/// </summary>
		public object this[string strPropertyName]
		{
			get
			{
				object objValue;
				return m_objProps.TryGetValue(strPropertyName, out objValue) ? objValue : null;
			}
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		readonly List<ManagementObject> m_lstObjects;

		internal ManagementObjectCollection(List<ManagementObject> lstObjects)
		{
			m_lstObjects = lstObjects;
		}

		public IEnumerator GetEnumerator()
		{
			return m_lstObjects.GetEnumerator();
		}
	}

	public class ManagementClass
	{
		readonly string m_strClassName;

		public ManagementClass(string strClassName)
		{
			m_strClassName = strClassName;
		}

		public ManagementObjectCollection GetInstances()
		{
			List<ManagementObject> lstObjects = new List<ManagementObject>();
			if (string.Equals(m_strClassName, "Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
			{
				foreach (NetworkInterface objNic in NetworkInterface.GetAllNetworkInterfaces())
					lstObjects.Add(new ManagementObject(AdapterConfiguration(objNic)));
			}
			else if (string.Equals(m_strClassName, "Win32_Processor", StringComparison.OrdinalIgnoreCase))
			{
				foreach (Dictionary<string, string> objCpu in Processors())
					lstObjects.Add(new ManagementObject(new Dictionary<string, object> { { "ProcessorId", ProcessorId(objCpu) } }));
			}
			return new ManagementObjectCollection(lstObjects);
		}

		// The CPUID leaf 1 EDX bits by the names /proc/cpuinfo gives their flags.
		static readonly string[] EDX_FLAGS = { "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep",
			"mtrr", "pge", "mca", "cmov", "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss",
			"ht", "tm", "ia64", "pbe" };

		/// <summary>
		/// The first logical processor of each physical package in /proc/cpuinfo, as name/value pairs.
		/// </summary>
		static List<Dictionary<string, string>> Processors()
		{
			List<Dictionary<string, string>> lstCpus = new List<Dictionary<string, string>>();
			List<string> lstPackages = new List<string>();
			Dictionary<string, string> objCpu = null;
			foreach (string strLine in System.IO.File.ReadAllLines("/proc/cpuinfo"))
			{
				int intColon = strLine.IndexOf(':');
				if (intColon < 0)
				{
					objCpu = null;
					continue;
				}
				if (objCpu == null)
					objCpu = new Dictionary<string, string>();
				objCpu[strLine.Substring(0, intColon).Trim()] = strLine.Substring(intColon + 1).Trim();
				if (strLine.StartsWith("processor") || !objCpu.ContainsKey("flags"))
					continue;
				string strPackage;
				objCpu.TryGetValue("physical id", out strPackage);
				if (!lstPackages.Contains(strPackage ?? ""))
				{
					lstPackages.Add(strPackage ?? "");
					lstCpus.Add(objCpu);
				}
			}
			return lstCpus;
		}

		static string ProcessorId(Dictionary<string, string> objCpu)
		{
			string strValue;
			uint uintFamily = objCpu.TryGetValue("cpu family", out strValue) ? uint.Parse(strValue) : 0;
			uint uintModel = objCpu.TryGetValue("model", out strValue) ? uint.Parse(strValue) : 0;
			uint uintStepping = objCpu.TryGetValue("stepping", out strValue) ? uint.Parse(strValue) : 0;
			uint uintEax = uintStepping | (uintModel & 0xF) << 4 | (uintModel >> 4) << 16
				| (uintFamily < 15 ? uintFamily : 15) << 8 | (uintFamily < 15 ? 0 : uintFamily - 15) << 20;
			uint uintEdx = 0;
			List<string> lstFlags = new List<string>(objCpu["flags"].Split(' '));
			for (int i = 0; i < EDX_FLAGS.Length; i++)
				if (EDX_FLAGS[i] != "" && lstFlags.Contains(EDX_FLAGS[i]))
					uintEdx |= 1u << i;
			return uintEdx.ToString("X8") + uintEax.ToString("X8");
		}

		static Dictionary<string, object> AdapterConfiguration(NetworkInterface objNic)
		{
			Dictionary<string, object> objProps = new Dictionary<string, object>();
			IPInterfaceProperties objIP = objNic.GetIPProperties();
			List<string> lstAddresses = new List<string>(), lstMasks = new List<string>(), lstGateways = new List<string>();
			int intIndex = 0;

			// IPv4 addresses with their masks first, then IPv6 ones (Mono gives no prefix length).
			foreach (UnicastIPAddressInformation objAddr in objIP.UnicastAddresses)
				if (objAddr.Address.AddressFamily == AddressFamily.InterNetwork)
				{
					lstAddresses.Add(objAddr.Address.ToString());
					lstMasks.Add(objAddr.IPv4Mask == null ? "" : objAddr.IPv4Mask.ToString());
				}
			foreach (UnicastIPAddressInformation objAddr in objIP.UnicastAddresses)
				if (objAddr.Address.AddressFamily != AddressFamily.InterNetwork)
				{
					lstAddresses.Add(objAddr.Address.ToString());
					lstMasks.Add("");
				}
			foreach (GatewayIPAddressInformation objGw in objIP.GatewayAddresses)
				lstGateways.Add(objGw.Address.ToString());
			try { intIndex = objIP.GetIPv4Properties().Index; }
			catch (Exception) { }

			string strDhcp = null;
			try
			{
				if (objIP.DhcpServerAddresses.Count > 0)
					strDhcp = objIP.DhcpServerAddresses[0].ToString();
			}
			catch (Exception) { }

			objProps["Caption"] = string.Format("[{0:D8}] {1}", intIndex, objNic.Description);
			objProps["IPEnabled"] = objNic.OperationalStatus == OperationalStatus.Up && lstAddresses.Count > 0;
			objProps["IPAddress"] = lstAddresses.Count > 0 ? lstAddresses.ToArray() : null;
			objProps["IPSubnet"] = lstMasks.Count > 0 ? lstMasks.ToArray() : null;
			objProps["DefaultIPGateway"] = lstGateways.Count > 0 ? lstGateways.ToArray() : null;
			objProps["DHCPServer"] = strDhcp;
			return objProps;
		}
	}

	public class ObjectQuery
	{
		public ObjectQuery(string strQuery)
		{
			QueryString = strQuery;
		}

		public string QueryString { get; set; }
	}

	/// <summary>
	/// Answers a "SELECT * FROM class" query with the instances of that class.
	/// </summary>
	public class ManagementObjectSearcher
	{
		readonly ObjectQuery m_objQuery;

		public ManagementObjectSearcher(ObjectQuery objQuery)
		{
			m_objQuery = objQuery;
		}

		public ManagementObjectCollection Get()
		{
			string[] arrWords = m_objQuery.QueryString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			return new ManagementClass(arrWords[arrWords.Length - 1]).GetInstances();
		}
	}
}
