/*
 * Holds one saved image setting as an Id and a Src string, both written as XML attributes. Both
 * constructors start Src empty, and the parameterless one, used when reading XML, also starts Id
 * empty.
 */
using System;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
    /// <summary>
    /// This is the image persistent class. Used by persist user image selection.
    /// </summary>
    [Serializable]
    public class PersistSafariImage
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Id")]
        public string m_strId;

        /// <summary>
        /// The string is stored as given; nothing here checks it or loads an image from it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Src")]
        public string m_strSrc;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PersistSafariImage()
        {
            m_strId = "";
            m_strSrc = "";
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="strId">The image id</param> 
        public PersistSafariImage(string strId)
        {
            m_strId = strId;
            m_strSrc = "";
        }   
    }
}
