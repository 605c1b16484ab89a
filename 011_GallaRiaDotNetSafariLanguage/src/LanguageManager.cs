/*
 * Holds one shared LanguageManager whose getString lazily opens the InstallStrings resource set in
 * the executing assembly and returns the entry for a key. SelectedCulture is only stored; lookups
 * use the current UI culture.
 */
using System.Reflection;
using System.Globalization;
using System.Resources;

namespace GallaRia.DotNet.Safari.Language
{
	public class LanguageManager : ILanguageManager
	{
		#region Globals
		private static LanguageManager		m_objLanguageManager;
		private static bool					m_bInstanceCreated;
		private ResourceManager				m_resMgr;
		private CultureInfo					m_objSelCulture;
		#endregion

		#region Constructor
		private LanguageManager(){}
		#endregion

		#region Functions
		public static LanguageManager getLanguageManager()
		{
			if(m_bInstanceCreated == false)
			{
				m_objLanguageManager = new LanguageManager();
				m_bInstanceCreated = true;
			}
			return m_objLanguageManager;
		}

		#endregion

		#region ILanguageManager Implementations
		public string getString(string strKey)
		{
			// Built on the first lookup from this class's namespace, so moving the class changes
			// the resource name searched. A missing key returns null.
			if(m_resMgr == null)
				m_resMgr = new ResourceManager(this.GetType().Namespace.ToString()+ ".Resources.InstallStrings" ,Assembly.GetExecutingAssembly());	

			return m_resMgr.GetString(strKey);
		}	

		public CultureInfo SelectedCulture
		{
			get 
			{
				return m_objSelCulture;
			}
			set 
			{
				m_objSelCulture = value;
			}
		}
		#endregion
	}
}
