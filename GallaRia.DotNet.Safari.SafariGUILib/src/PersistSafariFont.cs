/*
 * Holds one saved font setting: a family name, a size and three style flags. XmlSerializer writes
 * these as attributes of one element, and toFont turns them back into a System.Drawing.Font. The
 * parameterless constructor is the one the serializer uses when reading, so any attribute missing
 * from the file keeps the value that constructor sets. toFont builds a new Font from the current
 * fields on every call.
 */
using System;
using System.Drawing;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
    /// <summary>
    /// This is the font persistent class. Used by persist user font selection.
    /// </summary>
    [Serializable]
    public class PersistSafariFont
    {
        /// <summary>
        /// Written as the Id attribute; the collection classes pass names such as "Caption" here to
        /// label each slot.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Id")]
        public string m_strId;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Name")]
        public string m_strName;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Bold", DataType="boolean")]
        public bool m_blnBold;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Italic", DataType = "boolean")]
        public bool m_blnItalic;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Underline", DataType = "boolean")]
        public bool m_blnUnderline;

        /// <summary>
        /// Passed to Font as the em size in points; zero or a negative value makes toFont throw
        /// ArgumentException.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Size", DataType = "float")]
        public float m_fltSize;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PersistSafariFont()
        {
            m_strId = "";
            m_strName = System.Windows.Forms.Control.DefaultFont.Name;
            m_fltSize = System.Windows.Forms.Control.DefaultFont.Size;

            m_blnBold = false;
            m_blnItalic = false;
            m_blnUnderline = false;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="strId">The font id</param>
        public PersistSafariFont(string strId, string strFontName, float fltSize)
        {
            m_strId = strId;
            m_strName = strFontName;
            m_fltSize = fltSize;

            m_blnBold = false;
            m_blnItalic = false;
            m_blnUnderline = false;
        }

        /// <summary>
        /// Converts the PersistSafariFont into .Net Font.
        /// </summary>
        /// <returns>A new Font object</returns>
        public Font toFont()
        {
            Font fnt;
            // new FontStyle() is 0, which is FontStyle.Regular, so with no flag set the font is
            // plain. Each true flag is OR-ed in, e.g. Bold and Underline give FontStyle.Bold |
            // FontStyle.Underline.
            FontStyle fs = new FontStyle();

            if (m_blnBold)
                fs = fs | FontStyle.Bold;

            if (m_blnItalic)
                fs = fs | FontStyle.Italic;

            if (m_blnUnderline)
                fs = fs | FontStyle.Underline;

            // Each call creates a new Font, which is IDisposable, and the caller owns it.
            fnt = new Font(m_strName, m_fltSize, fs);

            return fnt;
        }
    }


}
