/*
 * Reads the installer's startup settings once, in the constructor, from InStartup.XML through
 * AppDataXml's shared document, and exposes them as read-only properties. Numeric keys pick the
 * edition and the Encrypt or Decrypt subtype, and text keys set the optional component flags.
 * Parsing runs in a fixed order inside one try block, so the first missing or malformed key stops
 * it and every later value keeps its field default. The edition also selects localized install and
 * uninstall captions through GUIContext.ActiveLang.
 */
using System;
using System.IO;

namespace GarveTra
{
    public class DefaultValues
    {
		public enum InstallerEnumVersion: int
		{
			Professional = 0,
			Standard = 1,
			OEM = 2,
            Callabex = 3,
			Cloud = 4,
		}

        public enum InstallerEnumSubType : int
        {
            Encrypt = 0,
            Decrypt = 1,
        }
        
		private InstallerEnumVersion m_intVersion;
        private InstallerEnumSubType m_intInstallSubType;
		private int m_intInstallType;
        private int m_intDriverType;
        /// <summary>
        /// Component flags start false and stay false for any flag whose parse is never reached.
        /// </summary>
        private bool blnInstallSE=false;
        /// <summary>
        /// Stays true only when the constructor stops before both the version and the subtype have
        /// been parsed.
        /// </summary>
        private bool blnRemove=true;
        private bool blnInstallOption = false;
        private bool blnInstallNovatel = false;
        private bool blnInstallLS = false;
        private String strLanguageCulture = "en";

        public DefaultValues()
        {
            try
            {
                // The file is looked for in the application's base directory, not in the current
                // working directory.
                string strDoc = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InStartup.XML");

                // Loads the file into AppDataXml's shared document, which is still open when this
                // constructor returns. Absent keys come back as empty strings.
                AppDataXml.openDataFile(strDoc);
                string strVersion = AppDataXml.readKey("InstallerVersion");
                string strInstallSubType = AppDataXml.readKey("InstallerSubType");
                string strInstallOption = AppDataXml.readKey("InstallOption");
                string strInstallLS = AppDataXml.readKey("InstallLS");
                string strInstallSE = AppDataXml.readKey("InstallSE");
                string strInstallNovatel = AppDataXml.readKey("InstallNovatel");
                // Copied before any parsing, so the culture is kept even when the rest of the file
                // fails to parse.
                strLanguageCulture = InstallStart.strLanguageCulture;

                // A missing key yields an empty string, which int.Parse rejects; control jumps to
                // the catch with everything below at its default. A number outside 0 to 4, for
                // example 7, matches no branch, and the version stays Professional, the enum's
                // zero value.
                if (int.Parse(strVersion) == 0)
                {
                    m_intVersion = InstallerEnumVersion.Professional;
                }
                else if (int.Parse(strVersion) == 1)
                {
                    m_intVersion = InstallerEnumVersion.Standard;
                }
                else if (int.Parse(strVersion) == 2)
                {
                    m_intVersion = InstallerEnumVersion.OEM;
                }
                else if (int.Parse(strVersion) == 3)
                {
                    m_intVersion = InstallerEnumVersion.Callabex;
                }
				else if (int.Parse(strVersion) == 4)
				{
					m_intVersion = InstallerEnumVersion.Cloud;
				}

                // In the same way, an unmatched number leaves the subtype at Encrypt, its zero
                // value, and that makes AppDataXml encrypt the file whenever it saves.
                if (int.Parse(strInstallSubType) == 0)
                {
                    m_intInstallSubType = InstallerEnumSubType.Encrypt;
                }
                else if (int.Parse(strInstallSubType) == 1)
                {
                    m_intInstallSubType = InstallerEnumSubType.Decrypt;
                }

                // Default Flag to Remove Zafri
                blnRemove = false;

                // bool.Parse accepts True or False in any letter case. Anything else, such as 1,
                // throws and leaves this flag and the later ones false.
                blnInstallOption = bool.Parse(strInstallOption);
                blnInstallLS = bool.Parse(strInstallLS);
                blnInstallSE = bool.Parse(strInstallSE);
                blnInstallNovatel = bool.Parse(strInstallNovatel);
            }
            catch (Exception)
            {
                // InStartup file missing or corrupted
            }
        }

        public InstallerEnumVersion InstallerVersion
        {
            get
            {
                return (m_intVersion);
            }
		}

        /// <summary>
        /// AppDataXml.saveDataFile reads this through GUIContext.objDefaultValues to decide whether
        /// the saved file is encrypted.
        /// </summary>
        public InstallerEnumSubType InstallerSubType
        {
            get
            {
                return (m_intInstallSubType);
            }
        }

        public int InstallerType
        {
            get
            {
                return (m_intInstallType);
            }
        }

        // Display Version String
        public string InstallerVersionString
        {
            get
            {
                string strValue="";

                // Callabex and Cloud have no case of their own and fall to the default branch,
                // getting the Standard caption.
                switch (m_intVersion)
                {
                    case InstallerEnumVersion.Professional:
                        strValue = GUIContext.ActiveLang.getString("VersionProfessionalInstallCaption");
                        break;
                    case InstallerEnumVersion.Standard:
                        strValue = GUIContext.ActiveLang.getString("VersionStandardInstallCaption");
                        break;
                    case InstallerEnumVersion.OEM:
                        strValue = GUIContext.ActiveLang.getString("VersionOEMInstallCaption");
                        break;
                    default:
                        strValue = GUIContext.ActiveLang.getString("VersionStandardInstallCaption");
                        break;
                }
                return (strValue);
            }
        }

        // Display Uninstall Version String
        public string UnInstallerVersionString
        {
            get
            {
                string strValue = "";

                // Same edition mapping as InstallerVersionString, but using the uninstall caption
                // keys.
                switch (m_intVersion)
                {
                    case InstallerEnumVersion.Professional:
                        strValue = GUIContext.ActiveLang.getString("VersionProfessionalUnInstallCaption");
                        break;
                    case InstallerEnumVersion.Standard:
                        strValue = GUIContext.ActiveLang.getString("VersionStandardUnInstallCaption");
                        break;
                    case InstallerEnumVersion.OEM:
                        strValue = GUIContext.ActiveLang.getString("VersionOEMUnInstallCaption");
                        break;
                    default:
                        strValue = GUIContext.ActiveLang.getString("VersionStandardUnInstallCaption");
                        break;
                }
                return (strValue);
            }
        }

        public int InstallerDriver
        {
            get
            {
                return (m_intDriverType);
            }
        }

        public bool InstallSE
        {
            get
            {
                return (blnInstallSE);
            }
        }

        public bool InstallLS
        {
            get
            {
                return (blnInstallLS);
            }
        }

        public bool InstallNovatel
        {
            get
            {
                return (blnInstallNovatel);
            }
        }
        
        public bool InstallOption
        {
            get
            {
                return (blnInstallOption);
            }
        }

        /// <summary>
        /// True only when the constructor stopped before both the version and the subtype were
        /// parsed.
        /// </summary>
        public bool RemoveZafari
        {
            get
            {
                return (blnRemove);
            }
        }

        /// <summary>
        /// Holds the culture copied from InstallStart in the constructor; it remains en only if
        /// that step was never reached.
        /// </summary>
        public String LanguageCulture
        {
            get
            {
                return (strLanguageCulture);
            }
        }
	}
}
