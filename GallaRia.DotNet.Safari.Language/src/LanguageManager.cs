/*
 * Keeps one shared object, from getLanguageManager, that holds the selected culture and a
 * ResourceManager over the Strings resources embedded in this assembly. getString builds that
 * manager on first use. It then sets the calling thread's UI culture to the selected one, so
 * GetString without a culture argument finds the key in that culture, falling back through parent
 * cultures. The thread keeps that culture after the call.
 */
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace GallaRia.DotNet.Safari.Language
{
	public class LanguageManager : ILanguageManager
	{
		private static LanguageManager m_objLanguageManager;		// Language object this object will be used by all projects to get the text for our strings.
		private static bool m_bInstanceCreated = false;
		private ResourceManager m_objResMgr;		
		private CultureInfo m_objSelCulture;
		
		/// <summary>
		/// Constructor of object.
		/// </summary>
		private LanguageManager()
		{
			// Sets the default culture (language) to the current culture i.e. culture of the thread this object
			// is created on. When you change the language (culture setting of a thread) at run time it will not
			// effect the language selected of this object.
			m_objSelCulture = Thread.CurrentThread.CurrentUICulture;
		}

		/// <summary>
		/// A new value applies from the next getString call, which copies it onto the calling
		/// thread.
		/// </summary>
		public CultureInfo SelectedCulture
		{
			set{m_objSelCulture = value;}
			get{return m_objSelCulture;}
		}
		
		/// <summary>
		/// Creates the language manager if it has not already been created. Use this to obtain an instance of the language manager object.
		/// </summary>
		public static LanguageManager getLanguageManager()
		{
			// Only the first call constructs; every later call returns that same object, so all
			// callers share one selected culture.
			if (m_bInstanceCreated == false)
			{
				m_objLanguageManager = new LanguageManager();
				m_bInstanceCreated = true;
			}

			return m_objLanguageManager;
		}

		/// <summary>
		/// Uses resource manager objects to get the resource from the assembles resources, which it is
		/// then returned for use by objects that require particular resource values.
		/// </summary>
		public string getString(string strKey)
		{
			// This resource manager has to get the resource from the correct resx file, which has to be 
			// specified. This goes in the first parameter below.
			if (m_objResMgr == null)
			{
				// The base name is this class's namespace plus ".Resources.Strings"; the manager
				// is built once and reused for every key.
				m_objResMgr= new ResourceManager(this.GetType().Namespace.ToString() + ".Resources.Strings",
								Assembly.GetExecutingAssembly());
				m_objResMgr.IgnoreCase = true;
			}

			// Set the current thread culture to the one selected.
			if (Thread.CurrentThread.CurrentUICulture != m_objSelCulture)
				Thread.CurrentThread.CurrentUICulture = m_objSelCulture; 

			// If the culture has not been changed the selected culture will be the culture this thread
			// currently has.
			return m_objResMgr.GetString(strKey);
		}
	}
}
