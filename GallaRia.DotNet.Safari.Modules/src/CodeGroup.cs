namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for CodeGroup.
	/// </summary>
	public enum CodeGroup {
		GeneralCoding = 0,
		GeneralCodingWithMsgClass,
		DiscardMsg = 12,
		StoreMsg,
		StoreMsgUCS2,
		DataCodingMsgClass
	}
}
