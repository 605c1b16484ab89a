/*
 * Declares managed copies of CryptoAPI certificate structures and an enumeration of
 * distinguished-name parts. The structures use sequential layout so they can be marshalled from
 * native memory. CERT_CONTEXT points to a CERT_INFO, which nests blobs, algorithm identifiers and
 * file times. Pointer fields stay as IntPtr and must be read separately.
 */
using System;
using System.Runtime.InteropServices;

namespace GallaRia.DotNet.Safari.Security
{
	public enum DNPart : int
	{
		/// <summary>
		/// Values count up from zero in declaration order, so State is 5 and StreetName is 8.
		/// </summary>
		CountryName = 0,
		Organization,
		CommonName,
		OrganizationUnitName,
		Email,

		State,
		LocalityName,
		StateProvinceName,
		StreetName
	};

	[StructLayout(LayoutKind.Sequential)]
	public struct CRYPTOAPI_BLOB 
	{
		/// <summary>
		/// Number of bytes at Bytes; only the pointer is marshalled, so the bytes themselves must
		/// be copied out separately.
		/// </summary>
		public Int32 Length;
		public IntPtr Bytes;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct FILETIME 
	{
		/// <summary>
		/// Low and high 32-bit halves of a Windows file time; the full value is ((long)HighDateTime
		/// &lt;&lt; 32) | (uint)LowDateTime.
		/// </summary>
		public Int32 LowDateTime;
		public Int32 HighDateTime;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CRYPT_ALGORITHM_IDENTIFIER
	{
		public IntPtr ObjectId;
		public CRYPTOAPI_BLOB Parameters;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_PUBLIC_KEY_INFO 
	{
		public CRYPT_ALGORITHM_IDENTIFIER Algorithm;
		public CRYPTOAPI_BLOB PublicKey;
		public Int32 PublicKeyUnusedBits;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct PCERT_EXTENSION 
	{
		public IntPtr ObjectId;
		public bool Critical;
		public CRYPTOAPI_BLOB Value;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_INFO 
	{
		public Int32 Version;
		public CRYPTOAPI_BLOB SerialNumber;
		public CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm;
		public CRYPTOAPI_BLOB Issuer;
		public FILETIME NotBefore;
		public FILETIME NotAfter;
		public CRYPTOAPI_BLOB Subject;
		public CERT_PUBLIC_KEY_INFO SubjectPublicKeyInfo;
		public CRYPTOAPI_BLOB IssuerUniqueId;
		public Int32 IssuerUniqueIdUnusedBits;
		public CRYPTOAPI_BLOB SubjectUniqueId;
		public Int32 SubjectUniqueIdUnusedBits;
		/// <summary>
		/// Number of extension records at rgExtension, each laid out as PCERT_EXTENSION.
		/// </summary>
		public Int32 cExtension;
		public IntPtr rgExtension;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_CONTEXT 
	{
		public Int32 CertEncodingType;
		public IntPtr PtrToEncodedCertificate;
		public Int32 SizeOfEncodedCertificate;
		public IntPtr PtrToCertInfo;
		public IntPtr HandleToCertStore;
	}
}
