/*
 * Serializes single profile objects to and from XML files and keeps two index documents under
 * ProfilesRootPath. LocationProfiles.xml has Location elements that hold Profile slots with PId,
 * Bearer, Path and IsDefault attributes, and StdProfiles.xml maps each bearer to one profile path.
 * Both documents are cached in static fields, so every instance works on the same copies. Getters
 * load them lazily, while updateLocProfiles, deleteFromLocationProfiles and IsSSIDPreDefined
 * reload the location file from disk first. Every save of the location document first runs
 * selectProfiles to settle which slot per bearer is the default, then encrypts the file when
 * Encrypt is on.
 */
#region Namespaces

using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;


using GallaRia.DotNet.Safari.Security;
using System.Text;
#endregion

namespace GallaRia.DotNet.Safari.Modules
{
    /// <summary>
    /// Singleton-style access point for the profile store; all data lives in static fields, so the
    /// object returned by getProfilesManager only gives access to the methods.
    /// </summary>
    public class ProfilesManager
    {
        /// <summary>
        /// Subfolder names under ProfilesRootPath that getBearerProfiles uses to choose the
        /// pre-defined or the user-defined tree of profile files.
        /// </summary>
        public const string STR_PREDEF_FOLDER   = "PreDefined";
        public const string STR_USERDEF_FOLDER  = "UserDefined";
        /// <summary>
        /// When true, loadLocationProfiles writes the location file back in encrypted form and
        /// saveLocationProfiles encrypts it after every save; the standard profiles file is never
        /// encrypted.
        /// </summary>
        static bool m_blnEncrypt = false;
        #region static methods

        public static bool Encrypt
        {
            get { return m_blnEncrypt; }
            set { m_blnEncrypt = value; }
        }
        private static bool m_blnInstance;
        private static ProfilesManager m_objMgr;
        private static string m_strPath;
        /// <summary>
        /// Cached LocationProfiles.xml; null until the first load, and replaced by a fresh document
        /// on every loadLocationProfiles call, so nodes obtained earlier belong to the old copy
        /// afterwards.
        /// </summary>
        private static XmlDocument m_xdocLocProfiles;
        /// <summary>
        /// Cached StdProfiles.xml, loaded lazily by getStandardProfilesDoc and replaced by a new
        /// document on each loadStandardProfiles call.
        /// </summary>
        private static XmlDocument m_xdocStdProfiles;

        //-----------------------------------------------------------------------------
        /// <summary>
        /// get or set the root path where all profile should be present.
        /// </summary>
        public static string ProfilesRootPath
        {
            // Root folder for both index files and the PreDefined and UserDefined trees; it is
            // static, so all callers share it, and it has to be set before any index method runs.
            get { return m_strPath; }
            set { m_strPath = value; }
        }

        /// <summary>
        /// Private so that instances come only from getProfilesManager.
        /// </summary>
        private ProfilesManager()
        {
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To get the profile manager object.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the profile manager object.
        /// </returns>
        public static ProfilesManager getProfilesManager()
        {
            // The flag, not a null check, marks creation; once it is set, the same object is
            // returned for the rest of the process.
            if (!m_blnInstance)
            {
                m_objMgr = new ProfilesManager();
                m_blnInstance = true;
            }

            return m_objMgr;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To save the profile to a given location on the disk.
        /// </summary>
        /// 
        /// <param name="strPath">
        /// strPath is a string type parameter specifying the path to save the profile on the disk.
        /// </param>
        /// <param name="objProfile">
        /// objProfile is a SafariProfile type parameter specifying the profile object that needs to be saved.
        /// </param>
        /// <param name="blnIsNew">
        /// blnNew is a boolean type parameter specifying if the profile is saved to the custom path or the directory.
        /// </param>
        /// <exception cref="System.Exception">
        /// Thrown if any error occurs while saving the profile.
        /// </exception>
        public void saveProfile(string strPath, SafariProfile objProfile, bool blnIsNew)
        {
            try
            {
                XmlTextWriter xwriterStandardXml=null;
                
                // When blnIsNew is false, strPath is the full file name to overwrite; when true,
                // it is a folder and the file is named after the profile, e.g. folder WLAN and
                // ProfileName Home give WLAN\Home.xml inside that folder.
                if (!blnIsNew)
                    xwriterStandardXml = new XmlTextWriter(strPath, Encoding.UTF8); //default UTF-8
                else                                                    
                    xwriterStandardXml = new XmlTextWriter(Path.Combine(strPath,objProfile.ProfileName+".xml"), Encoding.UTF8);
                
                // The serializer is built from the runtime type, so a subclass of SafariProfile is
                // written with its own public members, and loadProfile has to be given that same
                // type to read it back.
                XmlSerializer xsLocationXML = new XmlSerializer(objProfile.GetType());
                
                try
                {
                    xsLocationXML.Serialize(xwriterStandardXml,objProfile);
                }
                finally
                {
                    xwriterStandardXml.Close();
                }
            }
            catch (Exception)
            {
                // The rethrow passes any IO or serialization error to the caller unchanged, with
                // its stack trace kept.
                throw;
            }
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To load the profile to a given location from the disk.
        /// </summary>
        /// 
        /// <param name="strPath">
        /// strPath is a string type parameter specifying the path to load the profile from the disk.
        /// </param>
        /// <param name="objType">
        /// objType is a Type type parameter specifying the profile object that needs to be loaded.
        /// </param>
        /// 
        /// <returns>
        /// Returns a SafariProfile type parameter specifying the profile object that needs to be loaded from the path given.
        /// </returns>
        public SafariProfile loadProfile(string strPath, Type objType)
        {
            XmlTextReader xreaderStandardXml;
            XmlSerializer xserLocation;
            SafariProfile objProfile = null;
            try
            {
                 xreaderStandardXml  = new XmlTextReader(strPath);
                 // Clearing the resolver keeps the reader from fetching external DTDs or entities
                 // that the file refers to.
                 xreaderStandardXml.XmlResolver = null;
                 xserLocation = new XmlSerializer(objType);
                 // objType must be SafariProfile or a subclass of it, otherwise the cast throws
                 // InvalidCastException; a root element that does not fit objType makes
                 // Deserialize throw InvalidOperationException.
                 try
                 {
                     objProfile = (SafariProfile)xserLocation.Deserialize(xreaderStandardXml);
                 }
                 finally
                 {
                     xreaderStandardXml.Close();
                 }
            }
            catch (Exception)
            {
                throw;
            }
            return objProfile;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To get the collection of pre-defined or user-defined Bearer profile.
        /// </summary>
        /// 
        /// <param name="strBearer">
        /// The bearer for which the profiles are needed.
        /// </param>
        /// <param name="blnIsUserDefined">
        /// Boolean saying if the requested bearer profiles are user defined.
        /// </param>
        /// 
        /// <returns>
        /// Returns a collection of profiles for a given bearer.
        /// </returns>
        public string[] getBearerProfiles(string strBearer, bool blnIsUserDefined)
        {
            string[] strarrProfileFiles = null;
            string strFolder;

            // Files are laid out as ProfilesRootPath, then UserDefined or PreDefined, then the
            // bearer name; for example bearer WLAN with blnIsUserDefined true lists every .xml
            // file in ProfilesRootPath\UserDefined\WLAN.
            if(blnIsUserDefined)
                strFolder=Path.Combine(ProfilesRootPath, STR_USERDEF_FOLDER);
            else    
                strFolder=Path.Combine(ProfilesRootPath, STR_PREDEF_FOLDER);
            
            if (Directory.Exists(Path.Combine(strFolder, strBearer)))
                strarrProfileFiles = Directory.GetFiles(Path.Combine(strFolder, strBearer), "*.xml");
           
            // Returns null, not an empty array, when the bearer folder does not exist, so callers
            // check for null before iterating; the entries are full file paths.
            return strarrProfileFiles;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To load the contents of the xml file containing all location profiles.
        /// </summary>
        public void loadLocationProfiles()
        {
            // Set when the plain XML load throws, which is taken to mean that the file is stored
            // encrypted.
            bool blnLoadSuccess = false;
            // The location index always lives at ProfilesRootPath\LocationProfiles.xml; a null
            // root path makes Path.Combine throw.
            string strLocProfile = Path.Combine(m_strPath,"LocationProfiles.xml");
            m_xdocLocProfiles = new XmlDocument();
            m_xdocLocProfiles.XmlResolver = null;

            try
            {
                m_xdocLocProfiles.Load(strLocProfile);
            }
            catch (Exception)
            {
                blnLoadSuccess = true;
            }

            if (blnLoadSuccess)
            {
                try
                {
                    // The file is passed to SecurityHandler.decryptFileWithRijndael with the
                    // shared key and initialization vector, and the load is retried on the same
                    // path; if this second attempt fails, as with a missing or malformed file, the
                    // exception reaches the caller.
                    SecurityHandler.decryptFileWithRijndael(strLocProfile, SecurityHandler.SecurityKey, SecurityHandler.InitializationVector);

                    m_xdocLocProfiles.Load(strLocProfile);
                }
                catch (Exception)
                {
                    throw;
                }
            }

            //Scenario 1: Unencrypted
            //Scenario 2: Encrypted with previous memory (no restart done. Therefore re-encryption of data in memory)
            //Scenario 3: Encrypted with restart (no setting change since then, no encryption required)
            //We don't take into account the scenario of restart - setting change(signifying user choice that he does not want our structure file to be encrypted anymore)

            if (m_blnEncrypt)
                //We have to write back the file in encrypted state
                saveLocationProfiles();

        }

        //-----------------------------------------------------------------------------

        private void selectLocProfiles(XmlDocument xdoc, Locations enLocation)
        {
            // Sets the IsDefault flags of one location so that each bearer ends with at most one
            // default slot; it edits xdoc in memory only and does not save.
            XmlNode xnLocId;
            XmlNodeList xnltmpLocProfiles;
            XmlNodeList xnlDefaults;

            // The Location element for enLocation must exist, and every child of it must be a
            // Profile with Bearer, PId, IsDefault and Path attributes, because the loop reads them
            // without checks.
            xnLocId = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']");
            xnltmpLocProfiles = xnLocId.ChildNodes;

            foreach (XmlNode xnode in xnltmpLocProfiles)
            {
                // Looks for another slot of the same bearer in this location that is already
                // default; the comparison with 'True' is case-sensitive and matches the
                // Boolean.TrueString written back below.
                xnlDefaults = xnLocId.SelectNodes("Profile[@Bearer='" + xnode.Attributes["Bearer"].Value + "' and @PId!='" + xnode.Attributes["PId"].Value + "' and @IsDefault='True']");

                if (xnlDefaults.Count == 0)
                {
                    // A slot that is the only one for its bearer and has a non-empty Path becomes
                    // the default, e.g. a lone WLAN slot with a path and IsDefault False is set to
                    // True; a lone slot with an empty Path keeps its flag.
                    if (xnLocId.SelectNodes("Profile[@Bearer='" + xnode.Attributes["Bearer"].Value + "' and @PId!='" + xnode.Attributes["PId"].Value + "']").Count == 0)
                    {
                        if (!Boolean.Parse(xnode.Attributes["IsDefault"].Value))
                        {
                            if (((XmlElement)xnode).Attributes["Path"].Value != "")
                                xnode.Attributes["IsDefault"].Value = Boolean.TrueString;
                        }
                    }
                }
                else
                {
                    // When another default exists, this slot gives up its flag. Nodes are visited
                    // in document order and later queries see earlier changes, so of two GPRS
                    // slots both marked True the first is cleared and the second, finding no other
                    // default left, keeps its flag: the last one wins.
                    if (Boolean.Parse(xnode.Attributes["IsDefault"].Value))
                        xnode.Attributes["IsDefault"].Value = Boolean.FalseString;
                }

                xnlDefaults = null;
            }
        }

        /// <summary>
        /// Runs selectLocProfiles on the Home, Office and Roaming locations of the cached document;
        /// all three Location elements must exist.
        /// </summary>
        public void selectProfiles()
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            selectLocProfiles(xdoc, Locations.Home);
            selectLocProfiles(xdoc, Locations.Office);
            selectLocProfiles(xdoc, Locations.Roaming);
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To save the contents of xml file containing all location profiles.
        /// </summary>
        public void saveLocationProfiles()
        {
            // Nothing is written when the location document has never been loaded.
            if (m_xdocLocProfiles != null)
            {
                string strFilePath = Path.Combine(m_strPath, "LocationProfiles.xml");

                // Default flags are settled before writing, so that at most one default per bearer
                // per location reaches the file, whatever the setters left in memory.
                selectProfiles();
                m_xdocLocProfiles.Save(strFilePath);

                // The plain file is written first and then handed to
                // SecurityHandler.encryptFileWithRijndael with the same key and vector used for
                // decryption.
                if (m_blnEncrypt)
                    SecurityHandler.encryptFileWithRijndael(strFilePath, SecurityHandler.SecurityKey, SecurityHandler.InitializationVector);

            }
        }

        //-----------------------------------------------------------------------------

        public bool IsProfileAvailable(string strBearer)
        {
            // Searches all locations and all slots, default or not; a slot blanked by a delete has
            // an empty Bearer and no longer counts.
            XmlDocument xdoc = getLocationProfilesDoc();
            bool check = false;
            if (xdoc.SelectNodes("//Profile[@Bearer='" + strBearer + "']").Count > 0)
                check = true;
            return check;
        }

        /// <summary>
        /// Builds an XPath string literal for the given text, including text with apostrophes.
        /// </summary>
        private static string toXPathLiteral(string strValue)
        {
            if (strValue == null || strValue.IndexOf('\'') < 0)
                return "'" + strValue + "'";
            if (strValue.IndexOf('"') < 0)
                return "\"" + strValue + "\"";
            return "concat('" + strValue.Replace("'", "',\"'\",'") + "')";
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To update  the Existing profile file name./Delete file name of profilefrom location profile..
        /// </summary>
        /// <param name="strOldPath">
        /// Old profile File name with Path.
        /// </param>
        /// <param name="strNewPath">
        /// New profile File name with Path.
        /// </param>
        /// <param name="enAction">
        ///  Action to be performed.
        /// </param>
        public bool updateLocProfiles(string strOldPath, string strNewPath,ProfileAction enAction)
        {

            XmlNodeList nodelist;
            bool blRes = false;

            // Reloads from disk, which drops any unsaved edits made through setLocationProfile,
            // before slots are matched by exact Path text.
            loadLocationProfiles();

            nodelist = m_xdocLocProfiles.SelectNodes("//Profile[@Path=" + toXPathLiteral(strOldPath) + "]");

            // Edited repoints every slot that referenced the old path; Deleted blanks Bearer and
            // Path and clears IsDefault but keeps the Profile element and its PId, so the slot
            // stays in place for reuse.
            if (enAction == ProfileAction.Edited)
            {
                if (nodelist != null)
                {
                    foreach (XmlNode xnode in nodelist)
                    {
                        xnode.Attributes["Path"].Value = strNewPath;
                    }
                    saveLocationProfiles();
                    // blRes reports that the action ran, not that a slot matched: an Edited call
                    // with an unknown old path still saves and returns true. Any other action
                    // value returns false without saving.
                    blRes = true;
                }
            }
            else if (enAction == ProfileAction.Deleted)
            {
                if (nodelist != null)
                {
                    foreach (XmlNode xnode in nodelist)
                    {
                        xnode.Attributes["Bearer"].Value = string.Empty;
                        xnode.Attributes["Path"].Value = string.Empty;
                        xnode.Attributes["IsDefault"].Value = bool.FalseString;
                    }

                    saveLocationProfiles();
                    blRes = true;
                }
            }
            return blRes;
        }


        //-----------------------------------------------------------------------------
        /// <summary>
        /// To check if the given ssid is pre-defined in either pre-defined-list 
        /// or pre-defined-loc-profile-list.
        /// </summary>
        /// 
        /// <param name="strSSID">
        /// The string containing SSID that users want to configure.
        /// </param>
        /// <param name="blnInLocProfiles">
        /// A boolean to specify whether defualt location profiles needs to be accessed or 
        /// pre-defined profiles.
        /// </param>
        /// 
        /// <returns>
        /// Return true when the given ssid is pre-defined.
        /// false otherwise.
        /// </returns>
        public bool IsSSIDPreDefined(string strSSID, bool blnInLocProfiles, Type typWLANProfile)
        {
            XmlDocument xmlDoc,xmlWlanDoc;
            bool blnResult = false;
            xmlDoc = null;

            if(blnInLocProfiles)
            {
                // In this branch only WLAN slots that are currently default in some location are
                // checked, and each one's profile file is read from disk.
                loadLocationProfiles();
                xmlDoc  = m_xdocLocProfiles;

                XmlNodeList xnlTmpProfiles = xmlDoc.SelectNodes("//Profile[@Bearer='WLAN' and @IsDefault='True']");

                for (int i = 0; i < xnlTmpProfiles.Count; i++)
                {
                    string strTmp = xnlTmpProfiles[i].Attributes["Path"].Value;
                    xmlWlanDoc = new XmlDocument();
                    xmlWlanDoc.XmlResolver = null;
                    // Each referenced file is parsed as plain XML and has to contain a
                    // WLANInformation/SSID element.
                    xmlWlanDoc.Load(strTmp);

                    string strProfileSSID = xmlWlanDoc.SelectSingleNode("//WLANInformation/SSID").InnerText;

                    // Only the stored SSID is upper-cased, so a match needs strSSID already in
                    // upper case: stored Office becomes OFFICE and matches OFFICE but not office.
                    if (strProfileSSID.ToUpper() == strSSID)
                    {
                        blnResult = true;
                        break;
                    }
                }
            }
            else
            {
                // In this branch StdProfiles.xml is reloaded from disk and every WLAN entry is
                // checked, because standard entries carry no default flag.
                loadStandardProfiles();
                xmlDoc = m_xdocStdProfiles;

                XmlNodeList xnlTmpProfiles = xmlDoc.SelectNodes("//Profile[@Bearer='WLAN']");

                for (int i=0; i<xnlTmpProfiles.Count; i++)
                {
                    string strTmp = xnlTmpProfiles[i].Attributes["Path"].Value;
                    xmlWlanDoc = new XmlDocument();
                    xmlWlanDoc.XmlResolver = null;
                    xmlWlanDoc.Load(strTmp);

                    string strProfileSSID = xmlWlanDoc.SelectSingleNode("//WLANInformation/SSID").InnerText;

                    if(strProfileSSID.ToUpper() == strSSID)
                    {
                        blnResult = true;
                        break;
                    }
                }
            }

            // The search stops at the first match; false means no referenced profile had that
            // SSID.
            return blnResult;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To check if the requested bearer profile is default.
        /// </summary>
        ///
        /// <param name="strBearer">
        /// The bearer for which the profile needs to be checked.
        /// </param>
        ///
        /// <returns>
        /// Returns if the profile is default.
        /// </returns>
        public bool IsProfileSelected(string strBearer)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            bool chkProfBearer = false;
            // True when any location has a default slot for this bearer.
            if (xdoc.SelectNodes("//Profile[@Bearer='" + strBearer + "' and @IsDefault='True']").Count > 0)
                chkProfBearer = true;
            return chkProfBearer;
        }


        //-----------------------------------------------------------------------------
        /// <summary>
        /// To check if the requested bearer profile is default.
        /// </summary>
        /// 
        /// <param name="strBearer">
        /// The bearer for which the profile needs to be checked.
        /// </param>
        /// <param name="strLocation">
        /// The location for which the profiles are needed.
        /// </param>
        /// 
        /// <returns>
        /// Returns if the profile is default.
        /// </returns>
        public bool IsProfileSelected(string strBearer, string strLocation)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            bool chkProfBearer = false;
            // strLocation is compared with LocId as text, so it has to be spelled the way
            // Locations.ToString writes it elsewhere, e.g. Home.
            if (xdoc.SelectNodes("//Location[@LocId='" + strLocation + "']/Profile[@Bearer='" + strBearer + "' and @IsDefault='True']").Count > 0)
                chkProfBearer = true;
            return chkProfBearer;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To delete the contents of xml file containing all location profiles.	
        /// </summary>
        public void deleteFromLocationProfiles(string strPath)
        {
            // Reloads from disk first, so unsaved edits in memory are dropped, then clears only
            // the first slot whose Path equals strPath, while updateLocProfiles with Deleted
            // clears all of them.
            loadLocationProfiles();
            XmlNode xmlLocationProfiles = m_xdocLocProfiles.DocumentElement;

            // The leading // makes the query search the whole document even though it is called on
            // the root element.
            XmlNodeList nodelist = xmlLocationProfiles.SelectNodes("//Profile");
            foreach (XmlNode xnode in nodelist)
            {
                if (((XmlElement)xnode).Attributes["Path"].Value != null && ((XmlElement)xnode).Attributes["Path"].Value == strPath)
                {
                    xnode.Attributes["Path"].Value = string.Empty;
                    xnode.Attributes["Bearer"].Value = string.Empty;
                    xnode.Attributes["IsDefault"].Value = bool.FalseString;
                    break;
                }
            }


            // Saves even when no slot matched, which also runs the default settling again.
            saveLocationProfiles();
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To return the reference of the location profiles document..
        /// </summary>
        ///
        /// <returns>
        /// Reference of the location profiles document.
        /// </returns>
        private XmlDocument getLocationProfilesDoc()
        {
            // Lazy load used by the getters; once a document is cached it is not read from disk
            // again here.
            if (m_xdocLocProfiles == null)
                loadLocationProfiles();
            return m_xdocLocProfiles;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// Get the profile path for the requested location with defined id.
        /// </summary>
        ///
        /// <param name="enLocation">
        /// The location for which the profiles are needed.
        /// </param>
        /// <param name="strId">
        /// Id of the profile for which path is needed.
        /// </param>
        ///
        /// <returns>
        /// Returns the path of the requested profile for the requested location.
        /// </returns>
        public string getLocationProfile(Locations enLocation, string strId)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            // Unlike the getters below, this one has no catch, so a location or PId that is not
            // found ends in an exception for the caller.
            return ((XmlElement)xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@PId='" + strId + "']")).Attributes.GetNamedItem("Path").Value.ToString();
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// Return the default profile path for the requested location.
        /// </summary>
        /// 
        /// <param name="enLocation">
        /// The location for which the profile is needed.
        /// </param>
        /// 
        /// <returns>
        /// Returns the path of default profile for the requested location.
        /// </returns>
        public string getDefaultLocationProfilePath(Locations enLocation)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            XmlNode xn;
            string strPath = "";
            try
            {
                // Takes the first default slot of any bearer in document order; the result is an
                // empty string when no slot is default or when the lookup throws, and the error
                // then goes only to the debug output.
                xn = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@IsDefault='True']");
                if (xn != null)
                    strPath = ((XmlElement)xn).Attributes.GetNamedItem("Path").Value;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return strPath;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// Return the default profile path for the specified location and bearer.
        /// </summary>
        ///
        /// <param name="enLocation">
        /// The location for which the profile is needed.
        /// </param>
        /// <param name="strBearer">
        /// Bearer of the profile.
        /// </param>
        ///
        /// <returns>
        /// Returns the path of default profile for the requested location and bearer.
        /// </returns>
        public string getDefaultLocationProfilePath(Locations enLocation, string strBearer)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            XmlNode xn;
            string strPath = "";

            try
            {
                // Like the overload above but limited to one bearer, which after the default
                // settling matches at most one slot.
                xn = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@Bearer='" + strBearer + "' and @IsDefault='True']");
                if (xn != null)
                    strPath = xn.Attributes.GetNamedItem("Path").Value;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return strPath;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// Checks if the given path is the default location profile path.
        /// </summary>
        /// 
        /// <param name="strPath">
        /// The location profile path.
        /// </param>
        /// 
        /// <returns>
        /// Returns a boolean stating the result.
        /// </returns>
        public bool isDefaultLocationProfilePath(Locations enLocation, string strPath)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            XmlNode xn;
            bool blnIsDefault = false;
            try
            {
                // The path has to match the stored Path attribute exactly, including letter case
                // and separators.
                xn = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@Path=" + toXPathLiteral(strPath) + " and @IsDefault='True']");
                if (xn != null)
                    blnIsDefault = true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return blnIsDefault;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// Get the profile path for the requested location with defined id.
        /// </summary>
        ///
        /// <param name="enLocation">
        /// The location for which the profiles are needed.
        /// </param>
        /// <param name="strId">
        /// Id of the profile for which path is needed.
        /// </param>
        ///
        /// <returns>
        /// Returns the path of the requested profile for the requested location.
        /// </returns>
        public string getLocationProfilePath(Locations enLocation, string strId, ref bool blnIsDefault)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            XmlNode xn;
            string strPath = "";
            // Reset first so that a missing slot gives an empty path and false.
            blnIsDefault = false;
            try
            {
                xn = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@PId='" + strId + "']");
                strPath = xn.Attributes.GetNamedItem("Path").Value;
                // If Path is read but IsDefault cannot be parsed, the path is still returned with
                // blnIsDefault false; Boolean.Parse accepts True or False in any letter case.
                blnIsDefault = Boolean.Parse(xn.Attributes.GetNamedItem("IsDefault").Value.ToString());
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return strPath;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// Get the profile bearer for the requested location with defined id.
        /// </summary>
        ///
        /// <param name="enLocation">
        /// The location for which the profiles are needed.
        /// </param>
        /// <param name="strId">
        /// Id of the profile for which bearer is needed.
        /// </param>
        ///
        /// <returns>
        /// Returns the bearer of the requested profile for the requested location.
        /// </returns>
        public string getLocationProfileBearer(Locations enLocation, string strId)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            XmlNode xn;
            string strPath = "";
            try
            {
                xn = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@PId='" + strId + "']");
                // Returns an empty string both for a missing slot and for a slot blanked by a
                // delete.
                strPath = xn.Attributes.GetNamedItem("Bearer").Value;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return strPath;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// Get the profile path for the requested location.
        /// </summary>
        /// 
        /// <param name="enLocation">
        /// The location for which the profiles are required.
        /// </param>
        /// <param name="blnWithBearer">
        /// Boolean stating if the bearer is put before each path.
        /// </param>
        /// <param name="strSeperator">
        /// Separator placed between the bearer and the path.
        /// </param>
        /// 
        /// <returns>
        /// Returns the collection of configured profile path of default bearer for a given location.
        /// </returns>
        public string[] getLocationProfiles(Locations enLocation, bool blnWithBearer, string strSeperator)
        {
            string[] sarPaths = null;

            XmlDocument xmldocProfiles = getLocationProfilesDoc();

            // The Location element must exist. One entry is produced per child in document order,
            // including blanked slots, which give empty paths.
            XmlNodeList xnlProfilesPath = xmldocProfiles.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']").ChildNodes;

            if (xnlProfilesPath != null)
            {
                sarPaths = new string[xnlProfilesPath.Count];

                for (int i = 0; i < xnlProfilesPath.Count; i++)
                {
                    XmlNode xn = xnlProfilesPath.Item(i);
                    // Example with strSeperator set to a semicolon: a slot with Bearer GPRS and
                    // Path P gives GPRS;P, and a blanked slot gives only the semicolon.
                    if (!blnWithBearer)
                        sarPaths[i] = ((XmlElement)xn).Attributes["Path"].Value;
                    else
                        sarPaths[i] = ((XmlElement)xn).Attributes["Bearer"].Value + strSeperator + ((XmlElement)xn).Attributes["Path"].Value;
                }
            }
            return sarPaths;
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// To set tthe profile path for the requested location with defined id.
        /// </summary>
        ///
        /// <param name="enLocation">
        /// The location for which the profiles needs to be set.
        /// </param>
        /// <param name="strId">
        /// Id of the profile for which path is needed.
        /// </param>
        /// <param name="strBearer">
        /// Bearer of the profile.
        /// </param>
        /// <param name="strProfile">
        /// The path of the profile that needs to be set.
        /// </param>
        /// <param name="blnIsDefault">
        /// Boolean stating if the profile is default.
        /// </param>
        public void setLocationProfile(Locations enLocation, string strId, string strBearer, string strProfile, bool blnIsDefault)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            XmlNode xn;
            // Changes only the document in memory; nothing is written until saveLocationProfiles
            // runs, which then also settles the defaults. An unknown PId is ignored and raises no
            // error.
            xn = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@PId='" + strId + "']");

            if (xn != null)
            {
                xn.Attributes["Bearer"].Value = strBearer;
                xn.Attributes["Path"].Value = strProfile;
                // bool.ToString gives True or False, the exact text that the IsDefault='True'
                // queries compare against.
                xn.Attributes["IsDefault"].Value = blnIsDefault.ToString();
            }
        }


        /// <summary>
        /// Sets one slot's default flag and, when setting it, clears the flag on every other
        /// slot of the same bearer in that location; the save after it always runs, even for an
        /// unknown PId, and its default settling handles any remaining duplicates.
        /// </summary>
        public void setDefaultLocationProfile(Locations enLocation, string strId, bool blnIsDefault)
        {
            XmlDocument xdoc = getLocationProfilesDoc();
            
            XmlNode xn;
            xn = xdoc.SelectSingleNode("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@PId='" + strId + "']");

            if (xn != null)
            {
                xn.Attributes["IsDefault"].Value = blnIsDefault.ToString();

                if (blnIsDefault == true)
                {
                    // The bearer in this query is read from the target slot, and every other
                    // slot of that bearer is cleared.
                    XmlNodeList xnlOthers = xdoc.SelectNodes("//Location[@LocId='" + enLocation.ToString() + "']/Profile[@PId!='" + strId + "' and @Bearer='" + xn.Attributes["Bearer"].Value + "']");
                    foreach (XmlNode xnOther in xnlOthers)
                        xnOther.Attributes["IsDefault"].Value = Boolean.FalseString;
                }
            }
            saveLocationProfiles();
        }
        #endregion

        #region Standard profiles management methods
        //-----------------------------------------------------------------------------
        public void loadStandardProfiles()
        {
                // Throws if StdProfiles.xml is missing or cannot be parsed; unlike the location
                // file, no decryption is tried.
                string strStdProfile = Path.Combine(m_strPath, "StdProfiles.xml");
                m_xdocStdProfiles = new XmlDocument();
                m_xdocStdProfiles.XmlResolver = null;
                m_xdocStdProfiles.Load(strStdProfile);
        }

        public void saveStandardProfiles()
        {
            // Written as plain XML whatever the Encrypt setting.
            if (m_xdocStdProfiles != null)
                m_xdocStdProfiles.Save(Path.Combine(m_strPath, "StdProfiles.xml"));
        }

        //-----------------------------------------------------------------------------
        public XmlDocument getStandardProfilesDoc()
        {
            // Lazy load; a cached document is not read again here.
            if (m_xdocStdProfiles == null)
                loadStandardProfiles();
            return m_xdocStdProfiles;
        }

        //-----------------------------------------------------------------------------
        public void setStdProfile(string strBearer, string strProfile)
        {
            XmlDocument xdoc = getStandardProfilesDoc();

            // The profile file has to exist on disk; otherwise the call returns without a change
            // or an error.
            if (!File.Exists(strProfile))
                return;

            try
            {
                // Keeps one entry per bearer: the first existing entry is repointed, otherwise a
                // new Profile element is appended under the root, and the file is saved in either
                // case.
                XmlNode xnProfile = xdoc.SelectSingleNode("//Profile[@Bearer='" + strBearer + "']");
                if (xnProfile != null)
                {
                    xnProfile.Attributes["Bearer"].Value = strBearer;
                    xnProfile.Attributes["Path"].Value = strProfile;
                    saveStandardProfiles();
                }
                else
                {
                    XmlElement xtmp = xdoc.CreateElement("Profile");
                    xtmp.SetAttribute("Bearer", strBearer);
                    xtmp.SetAttribute("Path", strProfile);
                    xdoc.DocumentElement.AppendChild(xtmp);
                    saveStandardProfiles();
                }
            }
            catch
            {
                throw;
            }
        }

        //-----------------------------------------------------------------------------
        public string getStdProfile(string strBearer)
        {
            // Returns an empty string when the bearer has no entry.
            string strProfile = "";
            XmlDocument xdoc = getStandardProfilesDoc();
            try
            {
                XmlNode xn = xdoc.SelectSingleNode("//Profile[@Bearer='" + strBearer + "']");
                if (xn != null)
                    strProfile = xn.Attributes["Path"].Value;
            }
            catch
            {
                throw;
            }
            return strProfile;
        }

        //-----------------------------------------------------------------------------
        public void deleteFromStdProfile(string strBearer)
        {
            string strProfile = "";
            XmlDocument xdoc = getStandardProfilesDoc();
            try
            {
                // Only the first entry for the bearer is removed; it has to be a direct child of
                // the root element, because RemoveChild is called on DocumentElement.
                XmlNode xn = xdoc.SelectSingleNode("//Profile[@Bearer='" + strBearer + "']");
                if (xn != null)
                {
                    ((XmlElement)xdoc.DocumentElement).RemoveChild(xn);
                    saveStandardProfiles();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion


    }
}
