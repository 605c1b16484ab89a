/*
 * Contract whose implementers validate a SafariProfile through validateProfile.
 */
namespace GallaRia.DotNet.Safari.Modules {
	public interface ISafariProfile {
		void validateProfile(SafariProfile objProfile);
	}
}
