namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for WEPKeyType.
	/// </summary>
	public enum WEPKeyType {
		ASCII = 0,
		Hexadecimal
	}
}
