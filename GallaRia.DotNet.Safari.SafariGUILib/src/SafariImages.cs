/*
 * Groups ninety-two named image settings into one object that XmlSerializer reads from and writes
 * to Images.xml in a given folder, as an Images root with one Image element per entry. The
 * constructor gives each slot an Id and an empty Src, so a new object names every image but points
 * at no file until Images.xml is loaded or Src values are set. deserializeObject returns a new
 * object whose array is taken from the file. serializeObject overwrites the file with the current
 * array. After unloadImages the object can no longer be indexed, saved or unloaded again.
 */
using System;
using System.Text;
using System.IO;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
    /// <summary>
    /// Marked for XML with an Images root; XmlSerializer needs the public parameterless constructor
    /// and the public array field below.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Images")]
    public class SafariImages
    {
        /// <summary>
        /// Fixes the length of the default array, whose slots 0 to 91 are each assigned below.
        /// Adding an Id means raising this by one and adding an assignment at the new last index;
        /// otherwise slots stay null or an IndexOutOfRangeException is thrown.
        /// </summary>
        const int INT_SUPPORTED_IMAGES = 92; 

        /// <summary>
        /// Each entry becomes an Image element directly under the root. When reading, the
        /// serializer assigns a new array built from the file, so a file with fewer or reordered
        /// elements changes the array's length and order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Image")]
        public PersistSafariImage[] m_simgArrImages;

        /// <summary>
        /// Runs on every new object, including each one XmlSerializer creates before filling it
        /// from a file. The defaults built here are therefore discarded whenever the file supplies
        /// the array.
        /// </summary>
        public SafariImages()
        {
            m_simgArrImages = new PersistSafariImage[INT_SUPPORTED_IMAGES];

            // Many Ids come in pairs of an Off and an On entry in adjacent slots, e.g.
            // "MinimizedOff" at 1 and "MinimizedOn" at 2. Each pair is still two independent
            // entries with its own Src.
            m_simgArrImages[0] = new PersistSafariImage("BackTitleBar");
            m_simgArrImages[1] = new PersistSafariImage("MinimizedOff");
            m_simgArrImages[2] = new PersistSafariImage("MinimizedOn");
            m_simgArrImages[3] = new PersistSafariImage("MaximizedOff1");
            m_simgArrImages[4] = new PersistSafariImage("MaximizedOn1");
            m_simgArrImages[5] = new PersistSafariImage("MaximizedOff2");
            m_simgArrImages[6] = new PersistSafariImage("MaximizedOn2");
            m_simgArrImages[7] = new PersistSafariImage("CloseOff");
            m_simgArrImages[8] = new PersistSafariImage("CloseOn");
            m_simgArrImages[9] = new PersistSafariImage("ResizeControl");
            m_simgArrImages[10] = new PersistSafariImage("ButtonOff");
            m_simgArrImages[11] = new PersistSafariImage("ButtonOn");
            m_simgArrImages[12] = new PersistSafariImage("BackSubToolBar");
            m_simgArrImages[13] = new PersistSafariImage("DialupOff");
            m_simgArrImages[14] = new PersistSafariImage("DialupOn");
            m_simgArrImages[15] = new PersistSafariImage("VPNOff");
            m_simgArrImages[16] = new PersistSafariImage("VPNOn");
            m_simgArrImages[17] = new PersistSafariImage("ConnectOff");
            m_simgArrImages[18] = new PersistSafariImage("ConnectOn");
            m_simgArrImages[19] = new PersistSafariImage("MessagingOff");
            m_simgArrImages[20] = new PersistSafariImage("MessagingOn");
            m_simgArrImages[21] = new PersistSafariImage("ApplicationsOff");
            m_simgArrImages[22] = new PersistSafariImage("ApplicationsOn");
            m_simgArrImages[23] = new PersistSafariImage("SupportOff");
            m_simgArrImages[24] = new PersistSafariImage("SupportOn");
            m_simgArrImages[25] = new PersistSafariImage("SmallLogo");
            // "BackForm" and "BackSubForm" are also Ids in SafariColors. The two sets live in
            // separate arrays and files, so the same name does not clash.
            m_simgArrImages[26] = new PersistSafariImage("BackForm");
            m_simgArrImages[27] = new PersistSafariImage("BackSubForm");
            m_simgArrImages[28] = new PersistSafariImage("BackStatusBar");
            m_simgArrImages[29] = new PersistSafariImage("Exclamation");
            m_simgArrImages[30] = new PersistSafariImage("Question");
            m_simgArrImages[31] = new PersistSafariImage("Splash");
            m_simgArrImages[32] = new PersistSafariImage("Icon");
            m_simgArrImages[33] = new PersistSafariImage("Information");
            m_simgArrImages[34] = new PersistSafariImage("Error");
            m_simgArrImages[35] = new PersistSafariImage("ReadMail");
            m_simgArrImages[36] = new PersistSafariImage("Inbox");
            m_simgArrImages[37] = new PersistSafariImage("Outbox");
            m_simgArrImages[38] = new PersistSafariImage("Draft");
            m_simgArrImages[39] = new PersistSafariImage("SentItem");
            m_simgArrImages[40] = new PersistSafariImage("DeleteItem");
            m_simgArrImages[41] = new PersistSafariImage("Updates");
            m_simgArrImages[42] = new PersistSafariImage("UnreadMail");
            m_simgArrImages[43] = new PersistSafariImage("SendSMS");
            m_simgArrImages[44] = new PersistSafariImage("Bubble");
            m_simgArrImages[45] = new PersistSafariImage("InitConnectionStatus");
            m_simgArrImages[46] = new PersistSafariImage("ShortCutBarBG");
            m_simgArrImages[47] = new PersistSafariImage("Collapse");
            m_simgArrImages[48] = new PersistSafariImage("Expand");
            m_simgArrImages[49] = new PersistSafariImage("SCDropDownOff");
            m_simgArrImages[50] = new PersistSafariImage("SCDropDownOn");
            m_simgArrImages[51] = new PersistSafariImage("HelpQuestion");
            m_simgArrImages[52] = new PersistSafariImage("CircleArrowOff");
            m_simgArrImages[53] = new PersistSafariImage("CircleArrowOn");
            m_simgArrImages[54] = new PersistSafariImage("Tower");
            m_simgArrImages[55] = new PersistSafariImage("DotOff1");
            m_simgArrImages[56] = new PersistSafariImage("DotOn1");
            m_simgArrImages[57] = new PersistSafariImage("DotOff2");
            m_simgArrImages[58] = new PersistSafariImage("DotOn2");
            // These Ids are assigned like any other slot; only their strings go into the file.
            m_simgArrImages[59] = new PersistSafariImage("Z00");
            m_simgArrImages[60] = new PersistSafariImage("Z01");
            m_simgArrImages[61] = new PersistSafariImage("Z02");
            m_simgArrImages[62] = new PersistSafariImage("Z03");
            m_simgArrImages[63] = new PersistSafariImage("Z04");
            m_simgArrImages[64] = new PersistSafariImage("Z05");
            m_simgArrImages[65] = new PersistSafariImage("AboutUs");
            m_simgArrImages[66] = new PersistSafariImage("ZMA1");
            m_simgArrImages[67] = new PersistSafariImage("ZMA2");
            m_simgArrImages[68] = new PersistSafariImage("ZMA3");
            // A separate pair from "ButtonOff" and "ButtonOn" at slots 10 and 11, with their own
            // Src values.
            m_simgArrImages[69] = new PersistSafariImage("ButtonOff2");
            m_simgArrImages[70] = new PersistSafariImage("ButtonOn2");
            m_simgArrImages[71] = new PersistSafariImage("FormBottom");
            m_simgArrImages[72] = new PersistSafariImage("LotusUpd");
            m_simgArrImages[73] = new PersistSafariImage("OutlookUpd");
            m_simgArrImages[74] = new PersistSafariImage("SIMUpd");
            m_simgArrImages[75] = new PersistSafariImage("WLAN");
            m_simgArrImages[76] = new PersistSafariImage("DIALUP");
            m_simgArrImages[77] = new PersistSafariImage("GPRS");
            m_simgArrImages[78] = new PersistSafariImage("LAN");
            m_simgArrImages[79] = new PersistSafariImage("SMS");
            m_simgArrImages[80] = new PersistSafariImage("NoSignal");
            m_simgArrImages[81] = new PersistSafariImage("AboutUsBG");
            m_simgArrImages[82] = new PersistSafariImage("LocHome");
            m_simgArrImages[83] = new PersistSafariImage("LocOffice");
            m_simgArrImages[84] = new PersistSafariImage("LocRoaming");
            m_simgArrImages[85] = new PersistSafariImage("OnlineSupportBG");
            m_simgArrImages[86] = new PersistSafariImage("SuppSendSMS");
            m_simgArrImages[87] = new PersistSafariImage("SuppCall");
            m_simgArrImages[88] = new PersistSafariImage("SuppOnline");
            m_simgArrImages[89] = new PersistSafariImage("SuppSendEmail");
            m_simgArrImages[90] = new PersistSafariImage("SMSPhonebook");
            // The last slot, index 91, is INT_SUPPORTED_IMAGES minus one.
            m_simgArrImages[91] = new PersistSafariImage("WLANWep");
        }

        /// <summary>
        /// Unloads all the images held in the m_simgArrImages class.
        /// </summary>
        public void unloadImages()
        {
            // Clears each slot, then drops the array. The loop reads Length, so a second call
            // throws NullReferenceException.
            for (int i = 0; i < m_simgArrImages.Length; i++)
            {
                m_simgArrImages[i] = null;
            }

            // From here on, serializeObject has no Image elements to write, and any index into the
            // array throws.
            m_simgArrImages = null;
        }


        /// <summary>
        /// Deserializes the Images.xml file in the specified path to SafariImages class.
        /// </summary>
        /// <param name="strPath">The path where the .XML file is located</param>
        /// <returns>The SafariImages class</returns>
        internal static SafariImages deserializeObject(string strPath)
        {
            // Path.Combine appends the fixed file name, e.g. "Skin" gives "Skin\Images.xml". A
            // missing file or bad XML reaches the caller as an exception from Deserialize.
            System.Xml.XmlTextReader objReader = new System.Xml.XmlTextReader(System.IO.Path.Combine(strPath, "Images.xml"));
            // With no resolver, DTDs and external entities referenced by the file are not fetched.
            objReader.XmlResolver = null;
            System.Xml.Serialization.XmlSerializer objConverter = new System.Xml.Serialization.XmlSerializer(typeof(SafariImages));
            // The root must be an Images element. Id and Src are taken from each element's
            // attributes, and an absent Src stays empty as the parameterless constructor set it.
            SafariImages sfsObj;
            try
            {
                sfsObj = (SafariImages)objConverter.Deserialize(objReader);
            }
            finally
            {
                objReader.Close();
            }

            return sfsObj;

        }

        /// <summary>
        /// Serializes the specified SafariImages obect into a .XML file.
        /// </summary>
        /// <param name="strPath">The path where the objects will be serialized</param>
        /// <param name="ss">The SafariImages object</param>
        internal static void serializeObject(string strPath, SafariImages ss)
        {
            // Creates the file, or overwrites an existing one, in UTF-8.
            System.Xml.XmlTextWriter objWriter = new System.Xml.XmlTextWriter(System.IO.Path.Combine(strPath, "Images.xml"), System.Text.Encoding.UTF8);
            System.Xml.Serialization.XmlSerializer objConverter = new System.Xml.Serialization.XmlSerializer(typeof(SafariImages));
            // Writes the slots in array order. An empty Src is still written, as an empty
            // attribute, since it is not null.
            objConverter.Serialize(objWriter, ss);
            objWriter.Close();
        }
    }
}
