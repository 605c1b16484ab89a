/*
 * Bundles six public hashtables, all created empty by the constructor, so callers can fill any of
 * them without a null check.
 */
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace GallaRia.DotNet.Safari.GUI
{
	public class WiFiUniqueValuesType
		{

		/// <summary>
		/// The fields are public and writable, so callers may still replace any table.
		/// </summary>
		public Hashtable States;
		public Hashtable Locations;
		public Hashtable Cities;
		public Hashtable Countries;
		public Hashtable Providers;
		public Hashtable LocTypes;

			public WiFiUniqueValuesType()
		{
		 States = new Hashtable();
		 Locations = new Hashtable();
		 Cities = new Hashtable();
		 Countries = new Hashtable();
		 Providers = new Hashtable();
		 LocTypes = new Hashtable();
		}
	}
}
