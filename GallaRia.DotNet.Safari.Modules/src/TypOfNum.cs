namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for TypOfNum.
	/// </summary>
	public enum TypOfNum {
		Unknown = 0,
		InternationalNumber,
		National,
		NetworkSpecificNo,
		Alphanumeric = 5,
		AbbreviatedNo = 6,
		Reserved = 7
	}
}
