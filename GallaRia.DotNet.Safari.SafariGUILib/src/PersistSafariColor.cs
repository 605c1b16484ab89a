/*
 * Holds one saved colour as an Id plus red, green and blue integers written as XML attributes, and
 * converts it to a System.Drawing.Color. Both constructors start at black (0, 0, 0). The
 * parameterless one, used when reading XML, leaves the Id null.
 */
using System;
using System.Drawing;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
    /// <summary>
    /// This is the color persistent class. Used by persist user color selection.
    /// </summary>
    [Serializable]
    public class PersistSafariColor
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Id")]
        public string m_strId;

        /// <summary>
        /// Nothing limits the channel values read from XML, but toColor needs each one in 0 to 255.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Red", DataType = "int")]
        public int m_intRed;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Green", DataType = "int")]
        public int m_intGreen;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Blue", DataType = "int")]
        public int m_intBlue;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PersistSafariColor()
        {
            m_intRed = 0;
            m_intGreen = 0;
            m_intBlue = 0;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="strId">The color id</param>        
        public PersistSafariColor(string strId)
        {
            m_strId = strId;
            m_intRed = 0;
            m_intGreen = 0;
            m_intBlue = 0;
        }

        /// <summary>
        /// Converts the PersistSafariColor into .Net Color.
        /// </summary>
        /// <returns>A new Color object</returns>
        public Color toColor()
        {
            // Alpha is always 255, so the result is opaque. A channel outside 0 to 255, e.g.
            // Red=300, makes FromArgb throw ArgumentException.
            return Color.FromArgb(m_intRed, m_intGreen, m_intBlue);
        }
    }


}
