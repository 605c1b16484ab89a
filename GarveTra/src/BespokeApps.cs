/*
 * A typed list of BespokeAppConfig entries, each holding a property name and whether it may
 * change. The collection is built on CollectionBase, and the config carries an XmlSerializer root
 * name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;

namespace GarveTra
{
    [Serializable()]
    [XmlRootAttribute("BespokeAppConfig")]
    public class BespokeAppConfig
    {
        public string strPropertyName;
        public bool blnCanChange;

        public BespokeAppConfig()
        {
            strPropertyName = "";
            blnCanChange = false;
        }
    }

    [Serializable()]
    public class BespokeApps : System.Collections.CollectionBase
    {
        public BespokeAppConfig this[int intIndex]
        {
            get
            {
                return ((BespokeAppConfig)List[intIndex]);
            }
            set
            {
                List[intIndex] = value;
            }
        }

        /// <summary>
        /// Returns the zero-based index at which the entry was stored.
        /// </summary>
        public int Add(BespokeAppConfig objApp)
        {
            return (List.Add(objApp));
        }
    }
}
