/*
 * Stand-in for the part of WMI (System.Management) that the LAN plug-in calls, which Mono does not
 * implement. ManagementClass("Win32_NetworkAdapterConfiguration").GetInstances() answers from this
 * machine's real network adapters (System.Net.NetworkInformation), one object per adapter with the
 * properties LAN.cs reads: Caption ("[index] description"; on Linux an adapter's description is
 * its name), IPEnabled, IPAddress, IPSubnet, DefaultIPGateway, DHCPServer. Property names are
 * matched without regard to case, as WMI does. Other classes give no instances.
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
			return new ManagementObjectCollection(lstObjects);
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

	/// <summary>
	/// Declared by the plug-ins as a field type only.
	/// </summary>
	public class ManagementObjectSearcher
	{
	}
}
