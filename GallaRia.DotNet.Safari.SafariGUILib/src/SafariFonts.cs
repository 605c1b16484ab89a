/*
 * Groups fourteen named font settings into one object that XmlSerializer reads from and writes to
 * Fonts.xml in a given folder, as a Fonts root with one Font element per entry. The constructor
 * fills every slot with a default built on the Windows Forms default font family, so a new object
 * is complete before anything is loaded. deserializeObject returns a fresh object built from the
 * file rather than updating an existing one. serializeObject overwrites the file with whatever
 * array the object holds. After unloadFonts the object has no array left to use.
 */
using System;
using System.Text;
using System.IO;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
    /// <summary>
    /// Safari fonts persist class definition file.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Fonts")]
    public class SafariFonts
    {
        /// <summary>
        /// Fixes the length of the default array, whose slots 0 to 13 are assigned one by one
        /// below. Changing it without a matching change to those assignments leaves null slots or
        /// throws IndexOutOfRangeException.
        /// </summary>
        const int INT_SUPPORTED_FONTTYPES = 14; 

        /// <summary>
        /// Each entry becomes a Font element directly under the root, with no wrapping element. On
        /// reading, the serializer assigns a new array built from the elements in the file, so its
        /// length and order follow the file, not this constructor.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Font")]
        public PersistSafariFont[] m_sfntArrFonts;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SafariFonts()
        {
            m_sfntArrFonts = new PersistSafariFont[INT_SUPPORTED_FONTTYPES];

            // Only the family name comes from the Windows Forms default; the sizes are fixed here,
            // e.g. 12 points for "Default" and "Caption" and 7 points for "SubControl2". Every
            // style flag starts off.
            m_sfntArrFonts[0] = new PersistSafariFont("Default", System.Windows.Forms.Control.DefaultFont.Name, 12.0f);
            m_sfntArrFonts[1] = new PersistSafariFont("Control", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[2] = new PersistSafariFont("SubControl", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[3] = new PersistSafariFont("Message", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[4] = new PersistSafariFont("Caption", System.Windows.Forms.Control.DefaultFont.Name, 12.0f);
            m_sfntArrFonts[5] = new PersistSafariFont("Data", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[6] = new PersistSafariFont("Menu", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[7] = new PersistSafariFont("Grid", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[8] = new PersistSafariFont("SubToolBar", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[9] = new PersistSafariFont("SubMessage", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[10] = new PersistSafariFont("Message2", System.Windows.Forms.Control.DefaultFont.Name, 10.0f);
            m_sfntArrFonts[11] = new PersistSafariFont("Control2", System.Windows.Forms.Control.DefaultFont.Name, 9.0f);
            m_sfntArrFonts[12] = new PersistSafariFont("SubControl2", System.Windows.Forms.Control.DefaultFont.Name, 7.0f);
            m_sfntArrFonts[13] = new PersistSafariFont("ComboBox", System.Windows.Forms.Control.DefaultFont.Name, 9.0f);
        }

        /// <summary>
        /// Unloads all the fonts held in the m_sfntArrFonts class.
        /// </summary>
        public void unloadFonts()
        {
            // Clears every slot before dropping the array. The loop reads Length, so a second
            // call, or a call when the array is already null, throws NullReferenceException.
            for (int i = 0; i < m_sfntArrFonts.Length; i++)
            {
                m_sfntArrFonts[i] = null;
            }

            m_sfntArrFonts = null;
        }

        /// <summary>
        /// Deserializes the Fonts.xml file in the specified path to SafariFonts class.
        /// </summary>
        /// <param name="strPath">The path where the .XML file is located</param>
        /// <returns>The SafariFonts class</returns>
        internal static SafariFonts deserializeObject(string strPath)
        {         
                // Path.Combine appends the fixed file name to the folder, e.g. "Skin" gives
                // "Skin\Fonts.xml". A missing file or bad XML reaches the caller as an exception
                // from Deserialize.
                System.Xml.XmlTextReader objReader = new System.Xml.XmlTextReader(System.IO.Path.Combine(strPath, "Fonts.xml"));
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched.
                objReader.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer objConverter = new System.Xml.Serialization.XmlSerializer(typeof(SafariFonts));
                // The root must be a Fonts element. The serializer creates the object through the
                // parameterless constructor, then replaces its default array with the Font
                // elements read.
                SafariFonts sfsObj;
                try
                {
                    sfsObj = (SafariFonts)objConverter.Deserialize(objReader);
                }
                finally
                {
                    objReader.Close();
                }

                return sfsObj;
           
        }

        /// <summary>
        /// Serializes the specified SafariFonts obect into a .XML file.
        /// </summary>
        /// <param name="strPath">The path where the objects will be serialized</param>
        /// <param name="ss">The SafariFonts object</param>
        internal static void serializeObject(string strPath, SafariFonts ss)
        {
                // Creates the file, or overwrites an existing one, and writes it as UTF-8.
                System.Xml.XmlTextWriter objWriter = new System.Xml.XmlTextWriter(System.IO.Path.Combine(strPath, "Fonts.xml"), System.Text.Encoding.UTF8);
                System.Xml.Serialization.XmlSerializer objConverter = new System.Xml.Serialization.XmlSerializer(typeof(SafariFonts));
                // Writes the slots in array order, each one's public fields as attributes.
                objConverter.Serialize(objWriter, ss);
                objWriter.Close();
        }
    }
}
