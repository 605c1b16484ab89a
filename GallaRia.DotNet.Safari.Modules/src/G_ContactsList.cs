/*
 * Keeps phone-book contacts in memory, grouped by the source they came from, and round-trips them
 * through XmlSerializer. ContactsList is the XML root and holds one ContactType-derived list per
 * source. Each list wraps an ArrayList and hands it to the serializer as a Contact array. Removal
 * and update find a contact by its generated ID, name lookup uses the trimmed phone number, and ID
 * lookup compares every field. Sort orders a list by contact name through SortContacts.
 */
using System;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;

namespace GallaRia.DotNet.Safari.Modules
{
	public class ContactType
	{
		/// <summary>
		/// Holds only Contact objects; every lookup below casts its items back to Contact.
		/// </summary>
		protected ArrayList arrlstContacts;
		
		public ContactType()
		{
			arrlstContacts = new ArrayList();
		}

		/// <summary>
		/// XmlSerializer fills the list through the setter on load and reads it through the getter
		/// on save. The getter builds a fresh array each call, so replacing slots in it leaves the
		/// list unchanged, though the Contact objects inside are shared.
		/// </summary>
		[XmlElement("Contact")]
		public Contact[] contacts
		{
			get
			{
				Contact[] objContacts = new Contact[arrlstContacts.Count];
				arrlstContacts.CopyTo(objContacts);
				return objContacts;
			}
			set
			{
				// A null array leaves the current contents in place rather than clearing them.
				if(value == null) return;
				Contact[] objContacts = (Contact[]) value;
				arrlstContacts.Clear();
				foreach(Contact objContact in objContacts) arrlstContacts.Add(objContact);
			}
		}

		public int AddContact(Contact objContact)
		{
			return arrlstContacts.Add(objContact);
		}

		/// <summary>
		/// When no ID matches, SearchContactIndex gives -1, RemoveAt throws, and the catch turns
		/// that into false.
		/// </summary>
		public bool RemoveContact(Contact objContact)
		{
			try
			{
				arrlstContacts.RemoveAt(SearchContactIndex(objContact));
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies every field, ID included, onto the stored object, so existing references see the
		/// change; when no ID matches, nothing changes and true is still returned.
		/// </summary>
		public bool UpdateContact(Contact objSContact)
		{
			try
			{
				int intContactIndex = SearchContactIndex(objSContact);
				if(intContactIndex != -1)
				{
					Contact objContact = (Contact) arrlstContacts[intContactIndex];
					objContact.Company_Name = objSContact.Company_Name;
					objContact.Contact_Name = objSContact.Contact_Name;
					objContact.Email = objSContact.Email;
					objContact.ID = objSContact.ID;
					objContact.Phone_Number = objSContact.Phone_Number;
					objContact.Type = objSContact.Type;
				}
			}
			catch(Exception)
			{
				return false;
			}
			return true;			
		}

		public void Sort()
		{
			arrlstContacts.Sort(new SortContacts());
		}

		/// <summary>
		/// Both sides are trimmed, so " 5551234 " finds a contact stored as "5551234"; the first
		/// match wins and no match gives an empty string.
		/// </summary>
		public string ReturnContactName(string strPhoneNumber)
		{
			for(int i = 0; i < arrlstContacts.Count; i++)
			{
				Contact objContact = (Contact) arrlstContacts[i];
				if(objContact.Phone_Number.ToString().Trim() == strPhoneNumber.Trim()) return objContact.Contact_Name;
			}
			return "";
		}

		/// <summary>
		/// Gives the index of the first contact whose ID string equals the given one, or -1.
		/// </summary>
		private int SearchContactIndex(Contact objSContact)
		{
			for(int i = 0; i < arrlstContacts.Count; i++)
			{
				Contact objContact = (Contact) arrlstContacts[i];
				if(objContact.ID.ToString() == objSContact.ID.ToString()) return i;
			}
			return -1;
		}

		/// <summary>
		/// A stored contact matches only when all six fields agree; its ID is returned, or an empty
		/// string when none does.
		/// </summary>
		public string ReturnContactID(Contact objFindContact)
		{
			for(int i = 0; i < arrlstContacts.Count; i++)
			{
				Contact objContact = (Contact) arrlstContacts[i];
				if(objContact.Phone_Number.ToString().Trim() == objFindContact.Phone_Number.ToString().Trim() &&
					objContact.Company_Name.ToString().Trim() == objFindContact.Company_Name.ToString().Trim() &&
					objContact.Contact_Name.ToString().Trim() == objFindContact.Contact_Name.ToString().Trim() &&
					objContact.ID.ToString().Trim() == objFindContact.ID.ToString().Trim() &&
					objContact.Type.ToString().Trim() == objFindContact.Type.ToString().Trim() &&
					objContact.Email.ToString().Trim() == objFindContact.Email.ToString().Trim()) return objContact.ID;
			}
			return "";
		
		}

	}
	internal class SortContacts : IComparer
	{
		public SortContacts()
		{
		}

		public int Compare(object objContact1,
			object objContact2)
		{
			// Uses string.CompareTo, a culture-sensitive comparison, so name order follows the
			// current culture; both arguments must be Contact or the cast throws.
			return ((Contact)objContact1).Contact_Name.CompareTo(((Contact)objContact2).Contact_Name);
		}
	}

	/// <summary>
	/// Each source maps to its own child element; the constructor creates none of them, so a source
	/// missing from the file stays null after deserialization.
	/// </summary>
	[XmlRoot("Contacts")]
	public class ContactsList
	{
		[XmlElement("FILE")]
		public FILE objFILE;
		[XmlElement("OUTLOOK")]
		public OUTLOOK objOUTLOOK;
		[XmlElement("SIM")]
		public SIM objSIM;
		[XmlElement("USER-DEFINED")]
		public USERDEFINED objUserDefined; 
		[XmlElement("OUTLOOK-EXPRESS")]
		public OUTLOOKEXPRESS objOutlookExpress;

		public ContactsList()
		{
		}
	}

	public class SIM: ContactType
	{

		public SIM()
		{

		}

		
	}

	public class OUTLOOK: ContactType
	{
		public OUTLOOK()
		{
		}
	}

	public class FILE: ContactType
	{

		public FILE()
		{

		}
	}

	public class USERDEFINED: ContactType
	{
		public USERDEFINED()
		{
		}
	}

	public class OUTLOOKEXPRESS: ContactType
	{
		public OUTLOOKEXPRESS()
		{
		}
	}

	public class Contact
	{
		[XmlAttribute("Email")]
		public string Email;
		[XmlAttribute("Company")]
		public string Company_Name;
		[XmlAttribute("ContactName")]
		public string Contact_Name;
		[XmlAttribute("Phone")]
		public string Phone_Number;
		[XmlAttribute("Type")]
		public int Type;
		[XmlAttribute("ID")]
		public string ID;

		public Contact()
		{
			// The ID joins the hash code, the current date-time text and the tick count with
			// hyphens. XmlSerializer also runs this constructor, then overwrites the ID with the
			// attribute read from the file.
			this.ID = this.GetHashCode().ToString() + "-" + DateTime.Now.ToString() + "-" + DateTime.Now.Ticks.ToString();
		}

		public Contact(string strEmail, string strCompany, string strContactName, string strPhone, 
			ImportExportContactCategory enmType)
		{
			// Nulls become empty strings so the Trim calls in ContactType can run on these fields;
			// the ID appends strPhone as given, and a null there adds nothing after the last
			// hyphen.
			this.Phone_Number = strPhone == null ? "" : strPhone;
			this.Email = strEmail == null ? "" : strEmail;
			this.Company_Name = strCompany == null ? "" : strCompany;
			this.Contact_Name = strContactName == null ? "" : strContactName;
			// Stores the enum's integer value, so it serializes as a plain numeric attribute.
			this.Type = (int) enmType;
			this.ID = this.GetHashCode().ToString() + "-" + DateTime.Now.ToString() + "-" + DateTime.Now.Ticks.ToString() + "-" + strPhone;
		}
	}
}
