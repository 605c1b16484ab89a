/*
 * Stand-in for the maker's product-key validator (ZMKeyGen.KeyGen), which can't be had. It knows
 * no valid key, so it refuses every key: validateKey and genProdKeyInfo throw. The licence check
 * of the install wizard (FrmDetails) therefore stays in force.
 */
using System;

namespace ZMKeyGen
{
	/// <summary>
	/// What a product key encodes, as the installer reads it: the trial period code (0 to 4) and
	/// the distribution mode (1 for CD distribution).
	/// </summary>
	public struct ProductKeyInfo
	{
		public int TrialPeriod;
		public int DistMode;
	}

	public class KeyGen
	{
		/// <summary>
		/// Throws for every key: no key is valid to this stand-in.
		/// </summary>
		public static void validateKey(string strKey)
		{
			throw new ArgumentException("Invalid product key: " + strKey);
		}

		/// <summary>
		/// Throws for every key, as validateKey does: a refused key encodes nothing.
		/// </summary>
		public static ProductKeyInfo genProdKeyInfo(string strKey)
		{
			validateKey(strKey);
			return new ProductKeyInfo();
		}
	}
}
