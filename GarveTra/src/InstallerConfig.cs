/*
 * Describes installer properties as XML-serializable records and gathers them in a typed list.
 * Each InstallerProperties starts with empty strings, false and 0, so no field is null unless a
 * caller sets one to null.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using GallaRia.DotNet.Safari.Security;

namespace GarveTra
{
	/// <summary>
	/// Managed Configuration for Installer.
	/// </summary>
	[Serializable()]
	[XmlRoot(ElementName="InstallerProperties")]
	public class InstallerProperties
	{
		public string PropertyName;
		public string PropertyValue;
		public bool CanChange;
		public	int intScreenNumber;
		public	InstallerProperties()
		{
			PropertyName="";
			PropertyValue="";
			CanChange=false;
			intScreenNumber=0;
		}
	}
	[Serializable()]
	public class InstallerConfig: CollectionBase
	{
		/// <summary>
		/// Indexer for the Collection 
		/// </summary>
		public InstallerProperties this[int intIndex]
		{
			get{ return (InstallerProperties)List[intIndex]; }
			set{ List[intIndex] = value; }
		}
		/// <summary>
		/// Returns the index at which the item was stored.
		/// </summary>
		public int Add(InstallerProperties objApp)
		{ return List.Add(objApp); }
	}
}
