namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for VPNConnectionType.
	/// </summary>
	public enum VPNConnectionType {
		None = 0,
		MicrosoftVPN = 1,
		ExternalVPN = 2
	}
}
