/*
 * Wraps the Windows CryptoAPI certificate store functions and supplies the constants and result
 * types used with them. Each ZMCryptoAPI method opens a system store by name through P/Invoke,
 * then either finds the first certificate that matches a search value or walks every certificate
 * context in turn. It turns what it needs into managed objects and closes the store in a finally
 * block, so handles are released even when a call throws. getDNPart works on its own, pulling one
 * attribute value out of a distinguished-name string, and the typed collections wrap
 * CollectionBase to give typed Add and indexer access.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace GallaRia.DotNet.Safari.Security
{
	/// <summary>
	/// List of Certificate Store Names
	/// </summary>
	public class CertStore
	{
		/// <summary>
		/// Store names passed to CertOpenSystemStore as strStoreName, which opens them in the
		/// current user's location.
		/// </summary>
		public const string STR_CERTSTORE_MY = "MY";
		public const string STR_CERTSTORE_CA = "CA";
		public const string STR_CERTSTORE_TRUST = "TRUST";
		public const string STR_CERTSTORE_ROOT = "ROOT";
		public const string STR_CERTSTORE_USERDS = "USERDS";
	}

	/// <summary>
	/// List of Certificate encoding constants
	/// </summary>
	public class CertEncoding
	{
		/// <summary>
		/// Encoding types for the uintEncoding argument of FindInCertificates; the CRYPT and X509
		/// values are equal, and the ASN and PKCS_7 forms sit in separate bits so they can be OR-ed
		/// into one argument, for example 0x00010001.
		/// </summary>
		public const uint UINT_CRYPT_ASN_ENCODING = 0x00000001;
		public const uint UINT_CRYPT_NDR_ENCODING = 0x00000002;
		public const uint UINT_X509_ASN_ENCODING = 0x00000001;
		public const uint UINT_X509_NDR_ENCODING = 0x00000002;
		public const uint UINT_PKCS_7_ASN_ENCODING = 0x00010000;
		public const uint UINT_PKCS_7_NDR_ENCODING = 0x00020000;
	}

	/// <summary>
	/// List of Certificate Information constants
	/// </summary>
	public class CertInfo
	{
		// Certificate information flags
		public const int INT_CERT_INFO_VERSION_FLAG                  = 1;
		/// <summary>
		/// Field identifiers that CertCompare ORs into the low 16 bits of a find type to say which
		/// certificate field is compared; 4 is the issuer and 7 the subject.
		/// </summary>
		public const int INT_CERT_INFO_SERIAL_NUMBER_FLAG            = 2;
		public const int INT_CERT_INFO_SIGNATURE_ALGORITHM_FLAG      = 3;
		public const int INT_CERT_INFO_ISSUER_FLAG                   = 4;
		public const int INT_CERT_INFO_NOT_BEFORE_FLAG               = 5;
		public const int INT_CERT_INFO_NOT_AFTER_FLAG                = 6;
		public const int INT_CERT_INFO_SUBJECT_FLAG                  = 7;
		public const int INT_CERT_INFO_SUBJECT_PUBLIC_KEY_INFO_FLAG  = 8;
		public const int INT_CERT_INFO_ISSUER_UNIQUE_ID_FLAG         = 9;
		public const int INT_CERT_INFO_SUBJECT_UNIQUE_ID_FLAG        = 10;
		public const int INT_CERT_INFO_EXTENSION_FLAG                = 11;
	}

	/// <summary>
	/// List of Certificate Compare constants
	/// </summary>
	public class CertCompare
	{
		/// <summary>
		/// The low 16 bits of a find type hold the CertInfo field, and the bits above
		/// INT_CERT_COMPARE_SHIFT hold the kind of comparison.
		/// </summary>
		public const int INT_CERT_COMPARE_MASK                       = 0xFFFF;
		public const int INT_CERT_COMPARE_SHIFT                      = 16;
		public const int INT_CERT_COMPARE_ANY                        = 0;
		public const int INT_CERT_COMPARE_SHA1_HASH                  = 1;
		public const int INT_CERT_COMPARE_NAME                       = 2;
		public const int INT_CERT_COMPARE_ATTR                       = 3;
		public const int INT_CERT_COMPARE_MD5_HASH                   = 4;
		public const int INT_CERT_COMPARE_PROPERTY                   = 5;
		public const int INT_CERT_COMPARE_PUBLIC_KEY                 = 6;
		public const int INT_CERT_COMPARE_HASH                       = INT_CERT_COMPARE_SHA1_HASH;
		public const int INT_CERT_COMPARE_NAME_STR_A                 = 7;
		public const int INT_CERT_COMPARE_NAME_STR_W                 = 8;
		public const int INT_CERT_COMPARE_KEY_SPEC                   = 9;
		public const int INT_CERT_COMPARE_ENHKEY_USAGE               = 10;
		public const int INT_CERT_COMPARE_CTL_USAGE                  = INT_CERT_COMPARE_ENHKEY_USAGE;
		/// <summary>
		/// Find types put a comparison kind shifted left by 16 together with an optional field
		/// identifier.
		/// </summary>
		public const int INT_CERT_FIND_ANY                           = (INT_CERT_COMPARE_ANY << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_SHA1_HASH                     = (INT_CERT_COMPARE_SHA1_HASH << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_MD5_HASH                      = (INT_CERT_COMPARE_MD5_HASH << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_HASH                          = INT_CERT_FIND_SHA1_HASH;
		public const int INT_CERT_FIND_PROPERTY                      = (INT_CERT_COMPARE_PROPERTY << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_PUBLIC_KEY                    = (INT_CERT_COMPARE_PUBLIC_KEY << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_SUBJECT_NAME                  = ((INT_CERT_COMPARE_NAME << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		public const int INT_CERT_FIND_SUBJECT_ATTR                  = ((INT_CERT_COMPARE_ATTR << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		public const int INT_CERT_FIND_ISSUER_NAME                   = ((INT_CERT_COMPARE_NAME << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_ISSUER_ATTR                   = ((INT_CERT_COMPARE_ATTR << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_SUBJECT_STR_A                 = ((INT_CERT_COMPARE_NAME_STR_A << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		/// <summary>
		/// Example: NAME_STR_W is 8, so 8 &lt;&lt; 16 gives 524288, and OR-ing the subject flag 7
		/// gives 524295; this wide-string subject search is the kind that fits the string
		/// FindInCertificates passes.
		/// </summary>
		public const int INT_CERT_FIND_SUBJECT_STR_W                 = ((INT_CERT_COMPARE_NAME_STR_W << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_SUBJECT_FLAG);
		/// <summary>
		/// The unsuffixed string forms alias the wide versions, matching the UTF-16 find string
		/// used by FindInCertificates.
		/// </summary>
		public const int INT_CERT_FIND_SUBJECT_STR                   = INT_CERT_FIND_SUBJECT_STR_W;
		public const int INT_CERT_FIND_ISSUER_STR_A                  = ((INT_CERT_COMPARE_NAME_STR_A << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_ISSUER_STR_W                  = ((INT_CERT_COMPARE_NAME_STR_W << INT_CERT_COMPARE_SHIFT) | CertInfo.INT_CERT_INFO_ISSUER_FLAG);
		public const int INT_CERT_FIND_ISSUER_STR                    = INT_CERT_FIND_ISSUER_STR_W;
		public const int INT_CERT_FIND_KEY_SPEC                      = (INT_CERT_COMPARE_KEY_SPEC << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_ENHKEY_USAGE                  = (INT_CERT_COMPARE_ENHKEY_USAGE << INT_CERT_COMPARE_SHIFT);
		public const int INT_CERT_FIND_CTL_USAGE                     = INT_CERT_FIND_ENHKEY_USAGE;
	}

	/// <summary>
	/// List of common certificate name constants
	/// </summary>
	public class CertName
	{
		// Certificate name constants
		public const int INT_CERT_NAME_EMAIL_TYPE                    = 1;
		/// <summary>
		/// Name types for CertGetNameString; EnumerateCAs uses SIMPLE_DISPLAY, 4, together with the
		/// issuer flag below.
		/// </summary>
		public const int INT_CERT_NAME_RDN_TYPE                      = 2;
		public const int INT_CERT_NAME_ATTR_TYPE                     = 3;
		public const int INT_CERT_NAME_SIMPLE_DISPLAY_TYPE           = 4;
		public const int INT_CERT_NAME_FRIENDLY_DISPLAY_TYPE         = 5;
		public const int INT_CERT_NAME_DNS_TYPE                      = 6;
		public const int INT_CERT_NAME_URL_TYPE                      = 7;
		public const int INT_CERT_NAME_UPN_TYPE                      = 8;

		// Certificate name flags
		public const int INT_CERT_NAME_ISSUER_FLAG                   = 1;
		public const int INT_CERT_NAME_DISABLE_IE4_UTF8_FLAG         = 0x00010000;
	}

	/// <summary>
	/// Custom X509 certificate properties
	/// </summary>
	public class CustomX509Certificate
	{
		public string           IssuedTo;
		public string           IssuedBy;
		public DateTime         ExpiryOn;
		public string           FriendlyName;

		/// <summary>
		/// The defaults of empty strings and DateTime.MinValue mean an unset field reads as empty
		/// or minimum rather than null.
		/// </summary>
		public CustomX509Certificate()
		{
			IssuedTo = IssuedBy = FriendlyName = "";
			ExpiryOn = DateTime.MinValue;
		}
	}

	/// <summary>
	/// Collection of custom X509 certificates
	/// </summary>
	public class CustomX509CertificatesCollection : CollectionBase
	{
		/// <summary>
		/// Returns the index at which the item was stored, as IList.Add does.
		/// </summary>
		public int Add (CustomX509Certificate objNew)
		{
			return List.Add (objNew);
		}

		public CustomX509Certificate this[int intIndex]
		{
			get
			{
				// The cast throws InvalidCastException if another object type reached the list
				// through the untyped IList interface; an out-of-range index throws
				// ArgumentOutOfRangeException.
				return (CustomX509Certificate)List[intIndex];
			}
			set
			{
				List[intIndex] = value;
			}
		}
	}

	/// <summary>
	/// X509 issuer properties
	/// </summary>
	public class X509Issuer
	{
		public string IssuerName;
		public string IssuerUniqueId;

		public X509Issuer()
		{
			// Both fields start as empty strings, so readers need no null checks.
			IssuerName = IssuerUniqueId = "";
		}
	}

	/// <summary>
	/// Collection of X509 issuers
	/// </summary>
	public class X509IssuersCollection : CollectionBase
	{
		/// <summary>
		/// Typed front for CollectionBase storage, like CustomX509CertificatesCollection: Add
		/// returns the new index and the indexer casts on read.
		/// </summary>
		public int Add (X509Issuer objNew)
		{
			return List.Add (objNew);
		}

		public X509Issuer this[int intIndex]
		{
			get
			{
				return (X509Issuer)List[intIndex];
			}
			set
			{
				List[intIndex] = value;
			}
		}
	}

	/// <summary>
	/// P/Invoke methods for Certification using Win32 Crypto API
	/// </summary>
	internal class Win32CryptoAPI
	{
		// CertOpenSystemStore
		[DllImport("crypt32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern IntPtr			CertOpenSystemStore					(IntPtr ptrCryptProv, string strStoreName);

		// CertCloseStore
		[DllImport("crypt32.dll", SetLastError=true)]
		public static extern bool			CertCloseStore						(IntPtr ptrCertStore, uint uintFlags);

		// CertEnumCertificatesInStore
		[DllImport("crypt32.dll", SetLastError=true)]
		public static extern IntPtr			CertEnumCertificatesInStore			(IntPtr ptrCertStore, IntPtr ptrPrevStore);

		// CertFindCertificateInStore
		[DllImport("crypt32.dll", SetLastError=true)]
		public static extern IntPtr			CertFindCertificateInStore			(IntPtr ptrCertStore, uint uintCertEncodingType, int intFindFlags, int uintFindType, [In, MarshalAs(UnmanagedType.LPWStr)]string strFindString, IntPtr ptrPrevCertCntxt);
	
		// CertFreeCertificateContext
		[DllImport("crypt32.dll", SetLastError=true)]
		public static extern bool			CertFreeCertificateContext			(IntPtr ptrCertStore);

		// CertGetNameString
		[DllImport("crypt32.dll", SetLastError=true)]
		public static extern int			CertGetNameString					(IntPtr ptrCertContext, int intType, int intFlags, IntPtr ptrTypeParam, StringBuilder strName, int intSizeOfNameString);

		// FileTimeToSystemTime
		[DllImport("kernel32.dll", SetLastError=true)]
		public static extern bool			FileTimeToSystemTime				([In] ref FILETIME lpFileTime, out SYSTEMTIME lpSystemTime);
	}

	/// <summary>
	/// Our crypto API wrapper
	/// </summary>
	public class ZMCryptoAPI
	{

		#region Distinguished Name functions

		private static int findDNKey(string strDNSource, string strKey)
		{
			int intPos = strDNSource.IndexOf (strKey);
			while(intPos > 0 && Char.IsLetter (strDNSource[intPos - 1]))
				intPos = strDNSource.IndexOf (strKey, intPos + 1);
			return intPos;
		}

		/// <summary>
		/// Returns one attribute value from a distinguished-name string, or an empty string when
		/// its key is absent. For each part it finds the first occurrence of the key and its equals
		/// sign (for the country, not the end of a longer key such as DC=), takes everything after
		/// it up to the next comma (for a quoted organization, the next after its closing quote),
		/// or to the end when no comma follows, and then strips backslashes and double quotes.
		/// </summary>
		public static string getDNPart(string strDNSource, DNPart enPart)
		{
			int 			intPos, intEndPos;
			string			strResult = "";

			// An enPart value that has no case here leaves the result empty without reading
			// strDNSource.
			switch(enPart)
			{
				case DNPart.CountryName:
				{
					// Example with "CN=Test User, O=Example Org, C=AU": the first "C=" is at index
					// 29, no comma follows it, so the else branch returns the rest, "AU".
					if((intPos = findDNKey (strDNSource, "C=")) >= 0)
					{
						// IndexOf returns -1 when no comma follows, which fails the comparison and
						// sends control to the else branch; a comma directly after the equals sign
						// yields an empty value.
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 2)
							strResult = strDNSource.Substring (intPos + 2, intEndPos - (intPos + 2));
						else
							strResult = strDNSource.Substring (intPos + 2);
					}
					break;
				}

				case DNPart.CommonName:
				{
					// CommonName on the same string: "CN=" is at 0 and the first comma at 12, so
					// Substring(3, 9) gives "Test User".
					if((intPos = strDNSource.IndexOf ("CN=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 3)
							strResult = strDNSource.Substring (intPos + 3, intEndPos - (intPos + 3));
						else
							strResult = strDNSource.Substring (intPos + 3);
					}
					break;
				}

				case DNPart.Email:
				{
					if((intPos = strDNSource.IndexOf ("E=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 2)
							strResult = strDNSource.Substring (intPos + 2, intEndPos - (intPos + 2));
						else
							strResult = strDNSource.Substring (intPos + 2);
					}
					break;
				}

				case DNPart.LocalityName:
				{
					if((intPos = strDNSource.IndexOf ("L=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 2)
							strResult = strDNSource.Substring (intPos + 2, intEndPos - (intPos + 2));
						else
							strResult = strDNSource.Substring (intPos + 2);
					}
					break;
				}

				case DNPart.Organization:
				{
					// Organization on the same string: "O=" at 14 and the next comma at 27 give
					// Substring(16, 11), which is "Example Org".
					if((intPos = strDNSource.IndexOf ("O=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", (intPos + 2 < strDNSource.Length && strDNSource[intPos + 2] == '"') ? Math.Max (strDNSource.IndexOf ("\"", intPos + 3), intPos) : intPos)) >= intPos + 2)
							strResult = strDNSource.Substring (intPos + 2, intEndPos - (intPos + 2));
						else
							strResult = strDNSource.Substring (intPos + 2);
					}
					break;
				}

				case DNPart.OrganizationUnitName:
				{
					if((intPos = strDNSource.IndexOf ("OU=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 3)
							strResult = strDNSource.Substring (intPos + 3, intEndPos - (intPos + 3));
						else
							strResult = strDNSource.Substring (intPos + 3);
					}
					break;
				}

				case DNPart.StateProvinceName:
				{
					if((intPos = strDNSource.IndexOf ("ST=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 3)
							strResult = strDNSource.Substring (intPos + 3, intEndPos - (intPos + 3));
						else
							strResult = strDNSource.Substring (intPos + 3);
					}
					break;
				}

				case DNPart.State:
				{
					if((intPos = strDNSource.IndexOf ("S=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 2)
							strResult = strDNSource.Substring (intPos + 2, intEndPos - (intPos + 2));
						else
							strResult = strDNSource.Substring (intPos + 2);
					}
					break;
				}

				// The seven-character key "STREET=" moves the offsets to 7 instead of 2 or 3.
				case DNPart.StreetName:
				{
					if((intPos = strDNSource.IndexOf ("STREET=")) >= 0)
					{
						if((intEndPos = strDNSource.IndexOf (",", intPos)) >= intPos + 7)
							strResult = strDNSource.Substring (intPos + 7, intEndPos - (intPos + 7));
						else
							strResult = strDNSource.Substring (intPos + 7);
					}
					break;
				}
			}

			// Every backslash and double quote is removed, so an escaped or quoted value comes
			// back as plain text.
			return strResult.Replace ("\\", "").Replace ("\"", "");
		}

		#endregion

		#region Finding certificates

		/// <summary>
		/// Searches for a certificate in a given store name.
		/// </summary>
		/// <param name="strSearchString">String to search for in a certificate</param>
		/// <param name="strStoreName">Name of the certificate store</param>
		/// <param name="uintEncoding">Encoding method, e.g. PKCS7, X509, CRYPT.</param>
		/// <param name="intFindType">Search flags</param>
		/// <returns>X509Certificate if found; Null otherwise.</returns>
		public static X509Certificate FindInCertificates(string strSearchString, string strStoreName, uint uintEncoding, int intFindType)
		{
			// Both handles start at zero so the finally block can tell what was actually opened.
			IntPtr			ptrCertStore = IntPtr.Zero;
			IntPtr			ptrFoundCert = IntPtr.Zero;
			X509Certificate	x509Found = null;

			try
			{
				// IntPtr.Zero selects the default provider; a zero return means the store could
				// not be opened, and the method then returns null without throwing, just as it
				// does when nothing matches.
				ptrCertStore = Win32CryptoAPI.CertOpenSystemStore (IntPtr.Zero, strStoreName);

				if(ptrCertStore != IntPtr.Zero)
				{
					// Flags are 0 and the previous context is IntPtr.Zero, so the search starts at
					// the beginning of the store and only the first match is taken;
					// strSearchString is marshalled as a wide string, which fits the STR_W find
					// types such as INT_CERT_FIND_SUBJECT_STR.
					ptrFoundCert = Win32CryptoAPI.CertFindCertificateInStore (ptrCertStore, uintEncoding, 0, intFindType, strSearchString, IntPtr.Zero);

					if(ptrFoundCert != IntPtr.Zero)
						x509Found = new X509Certificate (ptrFoundCert);
				}
			}
			finally
			{
				// The found context and the store are released here whether or not building the
				// X509Certificate succeeded.
				if(ptrFoundCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext (ptrFoundCert);
				if(ptrCertStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore (ptrCertStore, 0);
			}

			return x509Found;
		}

		#endregion

		#region Methods for Trusted Publishers CA

		/// <summary>
		/// Enumerates CA's in the given certificate store.
		/// </summary>
		/// <param name="strStoreName">Certificate store name</param>
		/// <returns>ArrayList containing list of CAs.</returns>
		public static ArrayList EnumerateCAs(string strStoreName)
		{
			ArrayList		arrCAs;
			IntPtr			ptrCertStore;
			IntPtr			ptrCert;
			StringBuilder	strIssuedTo;

			arrCAs = new ArrayList ();
			strIssuedTo = new StringBuilder (128);
			ptrCert = IntPtr.Zero;
			ptrCertStore = IntPtr.Zero;

			try
			{
				ptrCertStore = Win32CryptoAPI.CertOpenSystemStore (IntPtr.Zero, strStoreName);

				if(ptrCertStore != IntPtr.Zero)
				{
					// CertEnumCertificatesInStore frees the context passed in as the previous one
					// and returns the next, so feeding ptrCert back walks the store one
					// certificate at a time; it returns zero after the last certificate, which
					// ends the loop with ptrCert already zero.
					while((ptrCert = Win32CryptoAPI.CertEnumCertificatesInStore (ptrCertStore, ptrCert)) != IntPtr.Zero)
					{
						if(ptrCert != IntPtr.Zero)
						{
							// A fresh 128-character buffer for each certificate keeps one name
							// from carrying into the next; longer names are cut to fit.
							strIssuedTo = new StringBuilder (128);

							// The simple display type with the issuer flag reads the issuer's name
							// rather than the subject's, so every certificate in the store adds
							// its issuer, and the same issuer can appear more than once.
							int intResult = Win32CryptoAPI.CertGetNameString (ptrCert, CertName.INT_CERT_NAME_SIMPLE_DISPLAY_TYPE, CertName.INT_CERT_NAME_ISSUER_FLAG, IntPtr.Zero, strIssuedTo, 128);

							// The returned count includes the terminating null, so only a count
							// above one is taken as a name.
							if(intResult > 1)
								arrCAs.Add (strIssuedTo.ToString ());
						}
					}
				}
			}
			finally
			{
				// Non-zero only when an exception left the loop midway, since a finished walk ends
				// with a zero context; that context is freed here.
				if(ptrCert != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext (ptrCert);
				if(ptrCertStore != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore (ptrCertStore, 0);
			}

			// Names come back in store enumeration order; an empty list means the store did not
			// open or yielded no names.
			return arrCAs;
		}

		#endregion

		#region Methods for Certificates

		/// <summary>
		/// Enumerates all certificates in a given certificate store and returns it as a collection.
		/// </summary>
		/// <param name="strStoreName">Certificate store name</param>
		/// <returns>X509CertificatesCollection containing found certificates.</returns>
		public static X509CertificateCollection EnumerateCertificates(string strStoreName)
		{
			X509CertificateCollection Certificates;
			IntPtr hStoreHandle;
			IntPtr pCertContext;
			X509Certificate x509;

			Certificates = new X509CertificateCollection();
			pCertContext = IntPtr.Zero;
			hStoreHandle = IntPtr.Zero;

			try
			{
				hStoreHandle = Win32CryptoAPI.CertOpenSystemStore (IntPtr.Zero, strStoreName);

				if(hStoreHandle != IntPtr.Zero)
				{
					// Same walk as EnumerateCAs: each call releases the previous context and
					// returns the next, and a zero return ends the loop.
					while((pCertContext = Win32CryptoAPI.CertEnumCertificatesInStore (hStoreHandle, pCertContext)) != IntPtr.Zero)
					{
						if(pCertContext != IntPtr.Zero)
						{
							// Each context is wrapped as soon as it is reached, before the next
							// enumeration call releases it.
							x509 = new X509Certificate(pCertContext);
							if(x509 != null)
								Certificates.Add(x509);
						}
					}
				}
			}
			finally
			{
				// Freed here only if an exception stopped the walk before the enumeration returned
				// zero.
				if(pCertContext != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext (pCertContext);
				if(hStoreHandle != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore (hStoreHandle, 0);
			}

			// An empty collection means the store did not open or held no certificates.
			return Certificates;
		}

		/// <summary>
		/// Enumerates the certificates of a store as CustomX509Certificate entries: subject and
		/// issuer simple display names, friendly name and expiry date.
		/// </summary>
		public static CustomX509CertificatesCollection EnumerateCustomCertificates(string strStoreName)
		{
			CustomX509CertificatesCollection Certificates = new CustomX509CertificatesCollection();
			IntPtr hStoreHandle = IntPtr.Zero;
			IntPtr pCertContext = IntPtr.Zero;

			try
			{
				hStoreHandle = Win32CryptoAPI.CertOpenSystemStore (IntPtr.Zero, strStoreName);

				if(hStoreHandle != IntPtr.Zero)
				{
					// Same walk as EnumerateCAs.
					while((pCertContext = Win32CryptoAPI.CertEnumCertificatesInStore (hStoreHandle, pCertContext)) != IntPtr.Zero)
					{
						CustomX509Certificate cert = new CustomX509Certificate();
						cert.IssuedTo = getNameString(pCertContext, CertName.INT_CERT_NAME_SIMPLE_DISPLAY_TYPE, 0);
						cert.IssuedBy = getNameString(pCertContext, CertName.INT_CERT_NAME_SIMPLE_DISPLAY_TYPE, CertName.INT_CERT_NAME_ISSUER_FLAG);
						cert.FriendlyName = getNameString(pCertContext, CertName.INT_CERT_NAME_FRIENDLY_DISPLAY_TYPE, 0);
						// From the context's encoded bytes (CERT_CONTEXT pbCertEncoded, cbCertEncoded):
						// Mono builds no certificate from a context handle.
						byte[] bytarrCert = new byte[Marshal.ReadInt32(pCertContext, 2 * IntPtr.Size)];
						Marshal.Copy(Marshal.ReadIntPtr(pCertContext, IntPtr.Size), bytarrCert, 0, bytarrCert.Length);
						cert.ExpiryOn = new X509Certificate2(bytarrCert).NotAfter;
						Certificates.Add(cert);
					}
				}
			}
			finally
			{
				if(pCertContext != IntPtr.Zero)
					Win32CryptoAPI.CertFreeCertificateContext (pCertContext);
				if(hStoreHandle != IntPtr.Zero)
					Win32CryptoAPI.CertCloseStore (hStoreHandle, 0);
			}
			return Certificates;
		}

		private static string getNameString(IntPtr pCertContext, int intType, int intFlags)
		{
			StringBuilder strName = new StringBuilder (128);
			return Win32CryptoAPI.CertGetNameString (pCertContext, intType, intFlags, IntPtr.Zero, strName, 128) > 0 ? strName.ToString () : "";
		}
		#endregion
	}
}
