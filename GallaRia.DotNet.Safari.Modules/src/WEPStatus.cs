namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for WEPStatus.
	/// </summary>
	public enum WEPStatus {
		Enable = 0,
		Disable,
		KeyAbsent,
		WEPNotSupported
	}
}
