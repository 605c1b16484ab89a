/*
 * Same members as IOutlook, with IsOutlookExpressExists in place of IsOutlookExists, for Outlook
 * Express.
 */
namespace GallaRia.DotNet.Safari.Modules {
	public interface IOutlookExpress {
		string NewFolderName	{get;set;}
		ContactType GetData();
		bool IsFolderExists(string strFolderName);
		bool CreateFolder();
		bool CanImport();
		bool CanExport();
		bool IsOutlookExpressExists();
	}
}
