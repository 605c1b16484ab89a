namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for VPFormat.
	/// </summary>
	public enum VPFormat {
		VPNotPresent = 0,
		VPPresent_Enhanced,
		VPPresent_Relative,
		VPPresent_Absolute
	}
}
