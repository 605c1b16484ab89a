namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for PrefFrequency.
	/// </summary>
	public enum PrefFrequency {
		Daily=0,
		Weekly,
		Monthly
	}
}
