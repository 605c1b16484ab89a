namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for PowerMgmtPrefs.
	/// </summary>
	public enum PowerMgmtPrefs {
		AllowHibernateStandby = 0,
		PreventHibernateStandby
	}
}
