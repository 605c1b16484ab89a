/*
 * Turns a mobile network code into a network name, using an XML table shipped next to the
 * executable. The table is loaded once into a static XmlDocument, either on the first lookup or by
 * LoadNetworkFile. It stays loaded until UnloadNetworkFile drops it, and the next lookup then
 * loads it again. GetNetworkName splits the code into the MNC and MCC attributes, queries the
 * table, and falls back to the code itself when no entry matches.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Description of SearchNetwork.
	/// </summary>
	public class SearchNetwork
	{
		#region Constants
		const string strNetworkFile = "MNCMCC.xml";
		#endregion
		
		#region Static Variables
		private static XmlDocument xmlDocNetwork;
		#endregion
		
		#region Methods
		public static void LoadNetworkFile()
		{
			try
			{
				if (xmlDocNetwork == null)
				{
					xmlDocNetwork = new XmlDocument();
					// A null resolver stops the loader from fetching external DTDs or entities
					// that the file references.
					xmlDocNetwork.XmlResolver = null;
					xmlDocNetwork.Load(Path.Combine(Application.StartupPath, strNetworkFile));
				}
			}
			catch (Exception)
			{
				// Rethrown unchanged, so a missing or malformed file reaches the caller.
				// GetNetworkName catches it and returns the raw code.
				xmlDocNetwork = null;
				throw;
			}
		}
		
		public static void UnloadNetworkFile()
		{
			xmlDocNetwork = null;
		}
		
		public static string GetNetworkName(string strMNCMCC, bool bIncludeSpaces)
		{
			XmlNode objNode;
			string strPath = "";
			string strMNC = "";
			string strMCC = "";
			string strNetwork = "";
            // Quotes are stripped and surrounding spaces trimmed first. If the result is empty,
            // the localised GPRS text is returned instead of a lookup.
            strMNCMCC = strMNCMCC.Replace("\"", "").Trim();
            
            if (strMNCMCC != string.Empty)
			{
				try
				{
					if (xmlDocNetwork == null)
						LoadNetworkFile();
	
					// Up to three characters go whole into MNC with an empty MCC. Four or five
					// characters are split after the third, so 12345 gives MNC 123 and MCC 45.
					// Longer codes are used whole as MNC.
					if (strMNCMCC.Length > 0 && strMNCMCC.Length <= 3)
					{
						strMNC = strMNCMCC.Substring(0,strMNCMCC.Length);
						strMCC = "";
					}
					else if (strMNCMCC.Length >= 3 && strMNCMCC.Length <= 5)
					{
						strMNC = strMNCMCC.Substring(0,3);
						strMCC = strMNCMCC.Substring(3, strMNCMCC.Length - 3);
					}
					else if (strMNCMCC.Length > 0 && strMNCMCC.Length <= 2)
					{
						strMNC = "";
						strMCC = strMNCMCC.Substring(0,strMNCMCC.Length);
					}
                    else
                        strMNC = strMNCMCC;
					
					strPath = "//MNCMCC//Network[@MNC='" + strMNC + "' and @MCC='" + strMCC + "']";
					objNode = xmlDocNetwork.SelectSingleNode(strPath);
					// The name is the value of the matching Network element's first attribute.
					// With no match, the cleaned code is returned.
					if (objNode != null)
						strNetwork = objNode.Attributes[0].Value.ToString();
					else
						strNetwork = strMNCMCC;
				}
				catch (Exception ex)
				{
					GUIContext.AppBugsHandler.Log("GUIFuncLib GetNetworkName",
						"Exception: " + ex.Message);
					// On error, the cleaned code is returned at once, which skips both the spacing
					// and the output log.
					return strMNCMCC;
				}
			}
			else
				strNetwork = GUIContext.ActiveLang.getString(Language.Common.GPRS);
				
			// Inserts a space after every character and then adds four trailing spaces, so AB
			// becomes "A B" followed by five spaces.
			if (bIncludeSpaces)
				strNetwork = System.Text.RegularExpressions.Regex.Replace(strNetwork, @"(\w|\W)", "$1 ") + "    ";
				
			GUIContext.AppBugsHandler.Log("GUIFuncLib GetNetworkName",
				"Output is " + strNetwork);
			
			return strNetwork;
		}
		#endregion
	}
}
