/*
 * Calls the product-key web service through the generated ProductKey proxy to activate a key,
 * register from CD data or upgrade a trial. Each static method builds a new proxy and replaces its
 * address only when WebServiceURL is set. It sends default credentials with pre-authentication and
 * a two-minute timeout, then makes one blocking call. Service errors reach the caller.
 */
using System.Net;
using GallaRia.DotNet.Safari.Security.ZMKeyService;

namespace GallaRia.DotNet.Safari.Security
{
	/// <summary>
	/// Melsatia Mobile WebService Client
	/// </summary>
	public class ZMWSClient
	{
		#region Private data members
		/// <summary>
		/// Shared by every caller; a null or empty value keeps the proxy's built-in address.
		/// </summary>
		private static string m_strURL;
		#endregion
		
		#region Public Properties
		public static string WebServiceURL
		{
			get { return m_strURL; }
			set { m_strURL = value; }
		}
		public static IWebProxy ProxySettings
		{
			get
			{
				return GlobalProxySelection.Select;
			}
		}
		#endregion Public Properties

		public static void ActivateProductKey(ActivationData objData)
		{
			ProductKey objClientKey = new ProductKey();
			if(m_strURL != null && m_strURL != string.Empty)
				objClientKey.Url = m_strURL;
			// Only the activation call turns on automatic redirects; the registration and upgrade
			// calls keep the proxy's default setting.
			objClientKey.AllowAutoRedirect=true;
			objClientKey.PreAuthenticate = true;
			objClientKey.Credentials = CredentialCache.DefaultCredentials;
			objClientKey.Timeout = 120 * 1000;
			objClientKey.ActivateProductKey(objData.ProductKey, objData.MachineHash, objData.OSVersion);
		}

		public static void RegisterViaCD(RegViaCDData objData)
		{
			ProductKey objClientKey = new ProductKey();
			if(m_strURL != null && m_strURL != string.Empty)
				objClientKey.Url = m_strURL;
			objClientKey.PreAuthenticate = true;
			objClientKey.Credentials = CredentialCache.DefaultCredentials;
			objClientKey.Timeout = 120 * 1000;
			// Passes every field of RegViaCDData as a positional argument in declaration order, so
			// a new field means changing both the structure and this call.
			objClientKey.RegisterViaCD
				(
				objData.strProductKey,
				objData.strFirstName,
				objData.strLastName,
				objData.strAddress1,
				objData.strAddress2,
				objData.strCity,
				objData.strPostCode,
				objData.strCountry,
				objData.strOffPhone,
				objData.strEmail,
				objData.strCompany,
				objData.strUserID,
				objData.strPassword,
				objData.strZMtype,
				objData.strZMVersion,
				objData.blnActivated,
				objData.blnRegistered,
				objData.intActivationType,
				objData.strCartId,
				objData.strDesc,
				objData.decAmount,
				objData.strCurrency,
				objData.strTransId,
				objData.dtTrans
				);
		}

		public static void UpgradeTrial(string strProductKey)
		{
			ProductKey objClientKey = new ProductKey();
			if(m_strURL != null && m_strURL != string.Empty)
				objClientKey.Url = m_strURL;
			objClientKey.PreAuthenticate = true;
			objClientKey.Credentials = CredentialCache.DefaultCredentials;
			objClientKey.Timeout = 120 * 1000;
			objClientKey.UpgradeTrial(strProductKey);
		}
	}
}
