/*
 * Signature for callbacks told the new dial-up connection state as a RASCONNSTATE value.
 */
using GallaRia.DotNet.Safari.Management.Ras;

namespace GPRS
{
	public delegate void RASConnectionStateChangeHandler(RASCONNSTATE enState);
}
