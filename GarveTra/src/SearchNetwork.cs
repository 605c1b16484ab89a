/*
 * Keeps the network XML from the startup folder cached in one static document: LoadNetworkFile
 * reads it only while nothing is cached, and UnloadNetworkFile drops the cache so the next load
 * reads the file again.
 */
using System;
using System.Xml;


namespace GarveTra
{
	/// <summary>
	/// Summary description for SearchNetwork.
	/// </summary>
	public class SearchNetwork
	{
		private const string strNetworkFile="MNCMCC.xml";
		private static XmlDocument xmlDocNetwork;

		

		public static void LoadNetworkFile()
		{
			try
			{
				if(xmlDocNetwork==null)
				{
					xmlDocNetwork=new XmlDocument();
					xmlDocNetwork.Load(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,strNetworkFile));
				}
			}
			catch(Exception)
			{
				xmlDocNetwork=null;
				throw;
			}
		}

		public static void UnloadNetworkFile()
		{
			xmlDocNetwork=null;
		}


	}
}
