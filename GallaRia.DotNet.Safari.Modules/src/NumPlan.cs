namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for NumPlan.
	/// </summary>
	public enum NumPlan {
		Unknown = 0,
		ISDN_Telephone = 1,
		Data_Numbering_X_121 = 3,
		Telex = 4,
		National = 8,
		Private,
		ERMES,
		Reserved = 15
	}
}
