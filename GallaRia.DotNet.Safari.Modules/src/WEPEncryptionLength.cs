namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for WEPEncryptionLength.
	/// </summary>
	public enum WEPEncryptionLength {
		bit64, // 64 bit
		bit128 // 128 bit
	}
}
