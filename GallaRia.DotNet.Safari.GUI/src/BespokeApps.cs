/*
 * Holds a list of add-on application entries (name, location, shortcut flag and mandatory flag)
 * and round-trips it through an XML file with XmlSerializer. saveBespokeConfig writes the whole
 * collection as UTF-8. loadBespokeConfig reads it back and returns null when the file cannot be
 * read or parsed, printing the error to debug output. A failed save is printed there too and
 * passed on to the caller.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// BespokeAppConfig - Config that will be serialized to file
	/// </summary>
	[XmlRoot("BespokeAppConfig")]
	[Serializable]
	public class BespokeAppConfig
	{
		/// <summary>
		/// These public fields are what XmlSerializer writes, one element each.
		/// </summary>
		public string strAppName;
		public string strLocation;
		public bool blnShortCut;
		public bool blnIsMandatory;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create entries while reading.
		/// </summary>
		public BespokeAppConfig()
		{
			strAppName = "";
			strLocation = "";
			blnShortCut = false;
			blnIsMandatory = false;
		}
		
		public BespokeAppConfig(bool blnMandatory)
		{
			strAppName = "";
			strLocation = "";
			blnShortCut = false;
			blnIsMandatory = blnMandatory;
		}

		public BespokeAppConfig(string strAppNameArg, string strLocationArg, bool blnShortCutArg, bool blnIsMandatoryArg)
		{
			strAppName = strAppNameArg;
			strLocation = strLocationArg;
			blnShortCut = blnShortCutArg;
			blnIsMandatory = blnIsMandatoryArg;
		}
	}

	/// <summary>
	/// BespokeApps - Collection to store Bespoke applications
	/// </summary>
	[Serializable]
	public class BespokeApps:CollectionBase
	{
		/// <summary>
		/// ItemList - generic indexer
		/// </summary>
		public BespokeAppConfig this[int intIndex] 
		{
			get 
			{  
				return (BespokeAppConfig)List[intIndex];
			}
			set
			{ 
				List[intIndex] = value;
			}
		}

		#region Add Method : Wrapper for Collection object Add method
		/// <summary>
		/// Add method : Wrapper for Collection object Add method
		/// </summary>
		/// <param name="objApp">object of BespokeAppConfig to add</param>
		/// <returns>index object got added on</returns>
		public int Add(BespokeAppConfig objApp)
		{
			// The typed Add and the int indexer are what XmlSerializer uses to treat this class as
			// a collection of BespokeAppConfig items.
			return (List.Add(objApp));
		}
		#endregion

		#region saveBespokeConfig
		/// <summary>
		/// saveBespokeConfig - Serialize BespokeApps collection to a file
		/// </summary>
		/// <param name="strPath">path to save bespoke config file</param>
		/// <param name="objApps">BespokeApps collection to be serialized</param>
		public static void saveBespokeConfig(string strPath,BespokeApps objApps)
		{
			XmlTextWriter objXtrWriter 					= null;
			XmlSerializer objXSerSerializer				= null;
			try
			{
				// Creates the file at strPath, or overwrites it if it exists.
				objXtrWriter 	= new XmlTextWriter(strPath, System.Text.Encoding.UTF8);
				objXSerSerializer					= new XmlSerializer(objApps.GetType());
				objXSerSerializer.Serialize(objXtrWriter, objApps);
				objXtrWriter.Close();
			}
			catch (Exception exp)
			{	 
				System.Diagnostics.Debug.WriteLine(exp.StackTrace);         
				throw;
			}
			finally
			{
				if (objXtrWriter != null) objXtrWriter.Close();
			}
		}
		#endregion

		#region loadBespokeConfig
		/// <summary>
		/// loadBesepokeConfig - Deserialize bespoke config file into a collection object
		/// </summary>
		/// <param name="strPath">path to bespoke config file</param>
		/// <returns>Collection of Bespoke apps</returns>
		public static BespokeApps loadBespokeConfig(string strPath)
		{
			XmlTextReader objXMLReader = null;
			BespokeApps objApps = null;
			XmlSerializer objXSerSerializer;
			try 
			{ 
				objXMLReader	= new XmlTextReader(strPath);
				// External resources are not resolved while reading.
				objXMLReader.XmlResolver = null;
				objXSerSerializer					= new XmlSerializer(typeof(BespokeApps));
				objApps = (BespokeApps)objXSerSerializer.Deserialize(objXMLReader);
				objXMLReader.Close();
				return objApps;
			}
			catch (Exception exp)
			{
				System.Diagnostics.Debug.WriteLine(exp.StackTrace);
				if (objXMLReader != null) objXMLReader.Close();
				// objApps is still null here unless the failure came after deserializing, so
				// callers must expect null.
				return objApps;
			}
		}
		#endregion
	}
}
