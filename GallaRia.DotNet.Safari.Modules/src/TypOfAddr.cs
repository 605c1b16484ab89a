using System;

namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Type-of-address octet of an SMS address field: bit 7 is always set, bits 6-4 give the type of number.
	/// </summary>
	public class TypOfAddr {
		public TypOfNum TypeOfNumber;

		public TypOfAddr(byte bytSource) {
			TypeOfNumber = (TypOfNum)((bytSource & 0x70) >> 4);
		}
	}
}
