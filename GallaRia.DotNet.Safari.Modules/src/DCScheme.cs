namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for DCScheme.
	/// </summary>
	public enum DCScheme {
		DefaultAlphabet = 0,
		EightBitData,
		UCS2,
		Reserved
	}
}
