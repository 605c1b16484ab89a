using System.Globalization;

namespace GallaRia.DotNet.Safari.Language
{
	/// <summary>
	/// What every language manager offers: the text of a key in the selected culture.
	/// </summary>
	public interface ILanguageManager
	{
		string getString(string strKey);
		CultureInfo SelectedCulture { get; set; }
	}
}
