namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for ProfileAction.
	/// </summary>
	public enum ProfileAction {
		NewlyCreated = 0,
		Edited,
		Deleted
	}
}
