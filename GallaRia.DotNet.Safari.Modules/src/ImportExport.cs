/*
 * Holds the shared state and persistence for the phone book. A ContactsList made of five category
 * sections is read from and written to PhoneBook.xml with XmlSerializer. DeserializeContacts must
 * run before AddContact, since it creates the objContactsList that AddContact writes into. On
 * first use it also creates the file with empty sections. The static counters and the static
 * folder path are shared by every instance.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.IO;
namespace GallaRia.DotNet.Safari.Modules
{
	public abstract class ImportExport
	{
		protected const string CONTACTLISTFILENAME = "PhoneBook.xml";		
		public static ContactType objSIMContact=null;		
		
		/// <summary>
		/// Runs before any constructor body, using whatever static folder is set at that moment.
		/// The path-taking constructor of the wizard class replaces the value.
		/// </summary>
		protected string strContactsXMLFilePath = strPhoneBookFilePath + CONTACTLISTFILENAME;
		
		protected System.Xml.XmlDocument xmldocContacts;
		protected ContactsList objContactsList;
		

		protected System.Xml.Serialization.XmlSerializer xmlsrlzContacts;	
		/// <summary>
		/// Set by DeserializeContacts to the sum of all five section lengths. Because it is static,
		/// the last load from any instance wins.
		/// </summary>
		public static int intTotalContacts;

		protected static string strPhoneBookFilePath;
		protected System.Collections.ArrayList arrlstlAllContacts;		



		public static uint uintTotalContactsSIMHas = 0;
		public static uint uintCurrentContactsSIMHas=0;
		public static uint uintContactMaxNameLengthSIMSupport=0;
		public static uint uintContactMaxPhoneLengthSIMSupport=0;


		protected bool IsContactsFileAvailable()
		{												
			if (System.IO.File.Exists(strContactsXMLFilePath))
				return true;
			else
				return false;
		}
		/// <summary>
		/// Requires xmldocContacts to exist; only the path-taking wizard constructor creates it.
		/// </summary>
		protected void LoadXML()
		{				
			xmldocContacts.Load(strContactsXMLFilePath);			
		}

		/// <summary>
		/// Two contacts match when company, name, email and phone are all equal after trimming. The
		/// comparison is ordinal and case-sensitive, so "Ann" and "ann" differ, and a null field
		/// throws.
		/// </summary>
		public bool CheckTwoObjects(Contact objContactSource, Contact objContactDestination)
		{
			if(objContactSource.Company_Name.Trim() == objContactDestination.Company_Name.Trim()
				&& objContactSource.Contact_Name.Trim() == objContactDestination.Contact_Name.Trim()
				&& objContactSource.Email.Trim() == objContactDestination.Email.Trim()
				&& objContactSource.Phone_Number.Trim() == objContactDestination.Phone_Number.Trim())
					return true;
			else
					return false;
		}
		/// <summary>
		/// Searches the sections in Outlook, file, SIM, user-defined, Outlook Express order and
		/// stops at the first match. Any exception, such as a null section or field, is swallowed
		/// and reported as not found.
		/// </summary>
		public bool ContactAlreadyExists(ContactsList objContactsList, Contact objContact)
		{
			try
			{
				foreach (Contact objFoundContact in objContactsList.objOUTLOOK.contacts)
					if(CheckTwoObjects(objFoundContact, objContact))
						return true;

				foreach (Contact objFoundContact in objContactsList.objFILE.contacts)
					if(CheckTwoObjects(objFoundContact, objContact))
						return true;

				foreach (Contact objFoundContact in objContactsList.objSIM.contacts)
					if(CheckTwoObjects(objFoundContact, objContact))
						return true;

				foreach (Contact objFoundContact in objContactsList.objUserDefined.contacts)
					if(CheckTwoObjects(objFoundContact, objContact))
						return true;

				foreach (Contact objFoundContact in objContactsList.objOutlookExpress.contacts)
					if(CheckTwoObjects(objFoundContact, objContact))
						return true;

				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Routes the new contact to the section for its category. A category with no case adds
		/// nothing, yet true is always returned.
		/// </summary>
		protected bool AddContact(string strContactName, string strPhone, string strEmail, string strCompany, ImportExportContactCategory intType)
		{
			
			switch (intType)
			{
				case ImportExportContactCategory.FROMFILE:					
					objContactsList.objFILE.AddContact(new Contact(strPhone, strEmail, strCompany, strContactName,intType));
					break;
				case ImportExportContactCategory.FROMOUTLOOK:					
					objContactsList.objOUTLOOK.AddContact(new Contact(strPhone, strEmail, strCompany, strContactName,intType));
					break;
				case ImportExportContactCategory.FROMSIM:					
					objContactsList.objSIM.AddContact(new Contact(strPhone, strEmail, strCompany, strContactName,intType));
					break;
				case ImportExportContactCategory.FROMUSERDEFINED:					
					objContactsList.objUserDefined.AddContact(new Contact(strPhone, strEmail, strCompany, strContactName,intType));
					break;
				case ImportExportContactCategory.FROMOUTLOOKEXPRESS:					
					objContactsList.objOutlookExpress.AddContact(new Contact(strPhone, strEmail, strCompany, strContactName,intType));
					break;
			}
			return true;
		}
		/// <summary>
		/// On first run no file exists, so five empty sections are written and intTotalContacts
		/// becomes 0. On later runs the file's contents are returned and counted.
		/// </summary>
		public ContactsList DeserializeContacts()
		{
			objContactsList = new ContactsList();
			if(IsContactsFileAvailable())
			{			
				xmlsrlzContacts = new XmlSerializer(typeof(ContactsList));
				System.Xml.XmlTextReader objXMLReader = new System.Xml.XmlTextReader(strContactsXMLFilePath);				
				try
				{
					objContactsList = (ContactsList)xmlsrlzContacts.Deserialize(objXMLReader);
				}
				finally
				{
					objXMLReader.Close();
				}
				xmlsrlzContacts = null;
			}
			else
			{
				
				SIM objSIM = new SIM();
				OUTLOOK objOutLook = new OUTLOOK();
				FILE objFile = new FILE();
				USERDEFINED objUserDefined = new USERDEFINED();
				OUTLOOKEXPRESS objOutlookExpress = new OUTLOOKEXPRESS();
				
				
				objContactsList.objFILE = objFile;
				objContactsList.objOUTLOOK = objOutLook;
				objContactsList.objSIM = objSIM;
				objContactsList.objUserDefined = objUserDefined;
				objContactsList.objOutlookExpress = objOutlookExpress;

				xmlsrlzContacts = new System.Xml.Serialization.XmlSerializer(typeof(ContactsList));
				System.Xml.XmlTextWriter objXML = new System.Xml.XmlTextWriter(strContactsXMLFilePath ,System.Text.Encoding.UTF8);
				xmlsrlzContacts.Serialize(objXML,objContactsList);
				objXML.Close();
				xmlsrlzContacts = null;
			}
			// Each section and its contacts array must be non-null here, or the sum throws.
			intTotalContacts = objContactsList.objFILE.contacts.Length 
							+ objContactsList.objOUTLOOK.contacts.Length 
							+ objContactsList.objSIM.contacts.Length 
							+ objContactsList.objUserDefined.contacts.Length
							+ objContactsList.objOutlookExpress.contacts.Length;
			return objContactsList;
		}

		/// <summary>
		/// StreamWriter truncates the existing file and writes UTF-8. Any failure is reported only
		/// as false.
		/// </summary>
		public bool SaveAllContacts(ContactsList objContactsList)
		{
			try
			{
				xmlsrlzContacts = new System.Xml.Serialization.XmlSerializer(typeof(ContactsList));
				TextWriter objSW = new StreamWriter(strContactsXMLFilePath);
				try
				{
					xmlsrlzContacts.Serialize(objSW,objContactsList);
				}
				finally
				{
					objSW.Close();
				}
				xmlsrlzContacts = null;
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

	}
}
