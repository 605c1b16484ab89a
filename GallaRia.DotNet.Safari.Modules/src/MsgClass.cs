/*
 * SMS message classes 0 to 3, matching the two class bits DataCodingScheme reads.
 */
namespace GallaRia.DotNet.Safari.Modules {
	public enum MsgClass {
		ImmediateDisplay_0 = 0,
		MESpecific_1,
		SIMSpecific_2,
		TESpecific_3
	}
}
