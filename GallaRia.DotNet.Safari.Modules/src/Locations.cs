namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for Locations.
	/// </summary>
	public enum Locations {
		Home,
		Office,
		Roaming
	}
}
