namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for IFile.
	/// </summary>
	public interface IFile {
		string Path			{get;set;}
		char[] ColumnSeparator {get; set;}
		ContactType GetData();
		bool CanImport();
	}
}
