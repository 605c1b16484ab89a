namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for WEPKeyIndex.
	/// </summary>
	public enum WEPKeyIndex {
		ONE = 0,
		TWO,
		THREE,
		FOUR
	}
}
