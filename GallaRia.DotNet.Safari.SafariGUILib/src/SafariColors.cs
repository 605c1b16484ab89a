/*
 * Groups thirty named colour settings into one object that XmlSerializer reads from and writes to
 * Colors.xml in a given folder, as a Colors root with one Color element per entry.
 * PersistSafariColor(string) sets every channel to zero, so every default is black; other colours
 * come only from loading the file or setting the channels. Loading returns a new object whose
 * array comes from the file. Saving overwrites the file from the current array. After unloadColors
 * the object has no array left.
 */
using System;
using System.Text;
using System.IO;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
    /// <summary>
    /// Safari colors persist class definition file.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Colors")]
    public class SafariColors
    {
        /// <summary>
        /// Fixes the length of the default array, whose slots 0 to 29 are assigned one by one
        /// below. A change here needs a matching change to those assignments, or slots stay null or
        /// an IndexOutOfRangeException is thrown.
        /// </summary>
        const int INT_SUPPORTED_COLORTYPES = 30;

        /// <summary>
        /// Each entry becomes a Color element directly under the root. On reading, the serializer
        /// assigns a new array built from the file's elements, so its length and order follow the
        /// file, not this constructor.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Color")]
        public PersistSafariColor[] m_sclrArrColors;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SafariColors()
        {
            m_sclrArrColors = new PersistSafariColor[INT_SUPPORTED_COLORTYPES];

            // Only the Id string is written to the file, not the index. A file whose elements are
            // reordered or missing therefore loads as an array in that order and of that length.
            m_sclrArrColors[0] = new PersistSafariColor("ForeDefaultText");
            m_sclrArrColors[1] = new PersistSafariColor("ForeControlText");
            m_sclrArrColors[2] = new PersistSafariColor("ForeSubControlText");
            m_sclrArrColors[3] = new PersistSafariColor("ForeMessageText");
            m_sclrArrColors[4] = new PersistSafariColor("ForeCaptionText");
            m_sclrArrColors[5] = new PersistSafariColor("ForeDataText");
            m_sclrArrColors[6] = new PersistSafariColor("ForeMenuText");
            m_sclrArrColors[7] = new PersistSafariColor("BackListBoxItem");
            m_sclrArrColors[8] = new PersistSafariColor("BackListBoxSelected");
            m_sclrArrColors[9] = new PersistSafariColor("BackComboBoxItem");
            m_sclrArrColors[10] = new PersistSafariColor("BackComboBoxSelected");
            m_sclrArrColors[11] = new PersistSafariColor("BackComboBoxDropDown");
            m_sclrArrColors[12] = new PersistSafariColor("BackControl");
            m_sclrArrColors[13] = new PersistSafariColor("BackSubControl");
            m_sclrArrColors[14] = new PersistSafariColor("BackMenuSelectLeft");
            m_sclrArrColors[15] = new PersistSafariColor("BackMenuSelectRight");
            m_sclrArrColors[16] = new PersistSafariColor("BackMenuItem");
            m_sclrArrColors[17] = new PersistSafariColor("BorderForm");
            m_sclrArrColors[18] = new PersistSafariColor("BorderControl");
            m_sclrArrColors[19] = new PersistSafariColor("FillHexagon");
            m_sclrArrColors[20] = new PersistSafariColor("FillMenu");
            m_sclrArrColors[21] = new PersistSafariColor("FillComboBoxTri");
            m_sclrArrColors[22] = new PersistSafariColor("FillMenuLeftBar");
            m_sclrArrColors[23] = new PersistSafariColor("DrawHexagon");
            m_sclrArrColors[24] = new PersistSafariColor("BackForm");
            m_sclrArrColors[25] = new PersistSafariColor("BackSubForm");
            m_sclrArrColors[26] = new PersistSafariColor("BackGrid");
            m_sclrArrColors[27] = new PersistSafariColor("BackGridCaption");
            m_sclrArrColors[28] = new PersistSafariColor("ForeComboBoxSelected");
            m_sclrArrColors[29] = new PersistSafariColor("FillHexagonBar");
        }

        /// <summary>
        /// Unloads all the colors held in the m_sclrArrColors class.
        /// </summary>
        public void unloadColors()
        {
            // Clears every slot, then drops the array. Because the loop reads Length, calling this
            // again throws NullReferenceException.
            for (int i = 0; i < m_sclrArrColors.Length; i++)
            {
                m_sclrArrColors[i] = null;
            }

            m_sclrArrColors = null;
        }

        /// <summary>
        /// Deserializes the Colors.xml file in the specified path to SafariColors class.
        /// </summary>
        /// <param name="strPath">The path where the .XML file is located</param>
        /// <returns>The SafariColors class</returns>
        internal static SafariColors deserializeObject(string strPath)
        {
            // Path.Combine appends the fixed file name, e.g. "Skin" gives "Skin\Colors.xml". A
            // missing file or bad XML reaches the caller as an exception from Deserialize.
            System.Xml.XmlTextReader objReader = new System.Xml.XmlTextReader(System.IO.Path.Combine(strPath, "Colors.xml"));
            // With no resolver, DTDs and external entities referenced by the file are not fetched.
            objReader.XmlResolver = null;
            System.Xml.Serialization.XmlSerializer objConverter = new System.Xml.Serialization.XmlSerializer(typeof(SafariColors));
            // The root must be a Colors element. The object comes from the parameterless
            // constructor, then its array is replaced by what was read.
            SafariColors sfsObj;
            try
            {
                sfsObj = (SafariColors)objConverter.Deserialize(objReader);
            }
            finally
            {
                objReader.Close();
            }

            return sfsObj;

        }

        /// <summary>
        /// Serializes the specified SafariColors obect into a .XML file.
        /// </summary>
        /// <param name="strPath">The path where the objects will be serialized</param>
        /// <param name="ss">The SafariColors object</param>
        internal static void serializeObject(string strPath, SafariColors ss)
        {
            // Creates the file, or overwrites an existing one, in UTF-8.
            System.Xml.XmlTextWriter objWriter = new System.Xml.XmlTextWriter(System.IO.Path.Combine(strPath, "Colors.xml"), System.Text.Encoding.UTF8);
            System.Xml.Serialization.XmlSerializer objConverter = new System.Xml.Serialization.XmlSerializer(typeof(SafariColors));
            // Writes the slots in array order, each as Id, Red, Green and Blue attributes.
            objConverter.Serialize(objWriter, ss);
            objWriter.Close();
        }
    }
}
