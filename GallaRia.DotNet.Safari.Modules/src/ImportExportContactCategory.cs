namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for ImportExportContactCategory.
	/// </summary>
	public enum ImportExportContactCategory {
		FROMFILE = 1,
		FROMOUTLOOK = 2,
		FROMSIM = 3,
		FROMLOTUSNOTES = 4,
		FROMUSERDEFINED = 5,
		FROMOUTLOOKEXPRESS = 6
	}
}
