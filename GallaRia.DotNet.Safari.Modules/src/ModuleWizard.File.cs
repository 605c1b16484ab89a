/*
 * Implements the import and export wizard on top of the phone-book base. It reads contacts from a
 * comma-separated file, from the desktop mail client's contacts folder tree through Outlook
 * interop, and from a native address-book export. It writes contacts back to a file or to an
 * Outlook subfolder. State set by one call feeds later ones: the path and separator drive the file
 * reader, and CanOutlookLogon opens the contacts folder that import, folder search and folder
 * creation need. IsFolderExists or CreateFolder then picks the folder that export writes to, while
 * IsImportSuccessfull saves the merged list and GetContactName looks up numbers across all
 * sections.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
namespace GallaRia.DotNet.Safari.Modules
{
	public class ImportExportWizard : ImportExport, IFile, IOutlook, IOutlookExpress
	{
		StreamReader srReadLine;
		
		/// <summary>
		/// Every accepted file row must split into exactly this many fields.
		/// </summary>
		private const int intNoofColumns = 4;

		
		private string strPath;
		private string strFolderName;

		/// <summary>
		/// Public members here answer calls made on the class type. Callers going through IFile or
		/// IOutlook reach the explicit implementations further down instead.
		/// </summary>
		public string NewFolderName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Through the class type, GetData reads the native address book rather than a file or
		/// Outlook.
		/// </summary>
		public ContactType GetData()
		{
			return RetrieveOutlookExpressData();
		}

		public bool IsFolderExists(string strFolderName)
		{
			return false;
		}

		public bool CreateFolder()
		{
			return false;
		}

		public bool CanImport()
		{
			return true;
		}

		public bool CanExport()
		{
			return false;
		}

		/// <summary>
		/// Reads the default value of a key under HKEY_LOCAL_MACHINE. A missing key makes
		/// OpenSubKey return null, the dereference throws, and the catch reports false.
		/// </summary>
		public bool IsOutlookExpressExists()
		{
			try
			{
				Microsoft.Win32.RegistryKey objRegkey;
				objRegkey = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey objRegSubKey;
				objRegSubKey = objRegkey.OpenSubKey("SOFTWARE\\MICROSOFT\\WAB\\DLLPATH");
				bool isAvailable = ((string)objRegSubKey.GetValue("") != "");
				return isAvailable;	
			}
			catch(Exception)
			{
				return false;
			}
		}
		private char[] chColumnSeparator;


		WizardType wzdtType;

		/// <summary>
		/// Validates only the first line of the file at strPath; later rows are checked one by one
		/// during import.
		/// </summary>
		bool IFile.CanImport()
		{
			return IsOpenFile();
		}

		ContactType IFile.GetData()
		{
			return RetrieveFileData();
		}

		string IFile.Path
		{
			get
			{
				return strPath;
			}
			set
			{
				strPath = value;
			}
		}

		char[] IFile.ColumnSeparator
		{
			get
			{
				return chColumnSeparator;
			}
			set
			{
				chColumnSeparator = value;
			}
		}
		
		public ImportExportWizard()
		{
		}
		/// <summary>
		/// The folder is joined directly to the file name, so it needs a trailing separator:
		/// "C:\Data" would give "C:\DataPhoneBook.xml". The XML document used by
		/// ReturnContactDetails is loaded only if the file exists.
		/// </summary>
		public ImportExportWizard(string strPhoneBookPath)
		{			
			strContactsXMLFilePath = strPhoneBookPath + CONTACTLISTFILENAME;
			xmldocContacts = new XmlDocument();
			if(IsContactsFileAvailable())
				LoadXML();			
		}
		
		public WizardType Type
		{
			get
			{
				return wzdtType;
			}
			set
			{	
				wzdtType = value;
			}
		}

		private string[] arrContactRow;
		/// <summary>
		/// Leaves the split fields in arrContactRow as a side effect, and RetrieveFileData reads
		/// them right after the call, so the two must stay paired. With a comma separator,
		/// "a,b,c,d" gives four fields and passes, "a,b,c" gives three and fails, and an empty line
		/// gives one.
		/// </summary>
		private bool CheckContactRowFormat(string strContactRow)
		{
			arrContactRow = strContactRow.Split(chColumnSeparator);
			int intSplitCount = arrContactRow.Length;
			if(intSplitCount != intNoofColumns)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Peek returns -1 for an empty file, which is rejected before any line is read. Any
		/// exception, such as a missing file or an unset path, yields false.
		/// </summary>
		bool IsOpenFile()
		{
			try
			{
				srReadLine = new StreamReader(System.IO.File.OpenRead(strPath));;
				srReadLine.BaseStream.Seek(0,SeekOrigin.Begin);
				if(srReadLine.Peek() <= 0)
				{
					srReadLine.Close();
					return false;
				}
				
				if(!CheckContactRowFormat(srReadLine.ReadLine()))
				{
					srReadLine.Close();
					srReadLine = null;
					return false;
				}
				srReadLine.Close();
				srReadLine = null;
				return true;

			}
			catch(Exception)
			{
				srReadLine = null;
				return false;				
			}			
		}

		/// <summary>
		/// Reads to the end of the file, keeping only rows with exactly four fields and trimming
		/// each field. Other rows are skipped without notice, and fields are passed to Contact in
		/// column order.
		/// </summary>
		ContactType RetrieveFileData()
		{
			ContactType objFileContactType = new ContactType();

			srReadLine = new StreamReader(System.IO.File.OpenRead(strPath));
			srReadLine.BaseStream.Seek(0,SeekOrigin.Begin);
			
			while(srReadLine.Peek() > -1)
			{	
			 string strContactRow1 = srReadLine.ReadLine();
                                                 
                                                if (CheckContactRowFormat(strContactRow1))
					objFileContactType.AddContact(new Contact(arrContactRow[0].Trim(),arrContactRow[1].Trim(),arrContactRow[2].Trim(),arrContactRow[3].Trim(), ImportExportContactCategory.FROMFILE));
            
			}
			srReadLine.Close();
			srReadLine = null;
			return objFileContactType;


		}





		
		//////////////////////////////////////////////////
		//
		//For Outlook Operations:
		//
		//////////////////////////////////////////////////
		Outlook.Application objOutlookApp;
		Outlook.NameSpace objOutlookNameSpace;
		Outlook.MAPIFolder objMapiFolder;
		private const string TYPE ="MAPI";
		private const string PROFILE ="Outlook";
		private const string OEXPDLL ="ZMOE.dll";

		private GallaRia.DotNet.Safari.Bugs.BugsHandler m_objBugHandler;

		/// <summary>
		/// Outlook item collections are 1-based, hence the loop runs from 1 to Count inclusive.
		/// Items that are not contacts fail the cast and are logged and skipped. Null fields become
		/// empty strings and the email is set to a single space. DisplayImportContacts fires once
		/// per imported contact. m_objBugHandler must already be set, as RetrieveOutlookData does.
		/// </summary>
		private void SaveContact(Outlook.MAPIFolder objMapiFolderCon, ContactType objContactType)
		{
			
			try
			{
				for(int i=1; i<=objMapiFolderCon.Items.Count;i++)
				{
					try
					{					
						Outlook.ContactItem objContactItem = (Outlook.ContactItem)(objMapiFolderCon.Items[i]);
						string strName,strMobNo,strEmail,strCompany;
						strName=(objContactItem.FullName == null)?"":objContactItem.FullName;
						strMobNo=(objContactItem.MobileTelephoneNumber == null)?"":objContactItem.MobileTelephoneNumber;
						strEmail = " ";
						strCompany=(objContactItem.CompanyName == null)?"":objContactItem.CompanyName;
					    objContactType.AddContact(new Contact(strEmail,strCompany,strName,strMobNo,ImportExportContactCategory.FROMOUTLOOK));
						if(DisplayImportContacts != null)
							DisplayImportContacts(this,new EventArgs());
					}
					catch(Exception exe)
					{

						m_objBugHandler.Log(exe, false);
					}
								
				}

			}
			catch(Exception exe)
			{
				m_objBugHandler.Log(exe, false);
			}
			
		}

		/// <summary>
		/// Depth-first walk: each subfolder is read before its own subfolders, so every folder
		/// below the starting one is visited exactly once.
		/// </summary>
		void GetOutlookSubFolders(Outlook.MAPIFolder objSubMapiFolder,ContactType objContactType)
		{
			foreach(Outlook.MAPIFolder objMapiFolder in objSubMapiFolder.Folders)
			{
				SaveContact(objMapiFolder,objContactType);
				GetOutlookSubFolders(objMapiFolder,objContactType);
			}
			
		}

		/// <summary>
		/// Needs objMapiFolder from a successful CanOutlookLogon. Reads the contacts folder itself,
		/// then each direct subfolder, and through the recursion every deeper one.
		/// </summary>
		ContactType RetrieveOutlookData()
		{
			this.m_objBugHandler = GallaRia.DotNet.Safari.Bugs.BugsHandler.getHandler();
			this.m_objBugHandler.Log("ContactBook Outlook START","Before Calling Save Contact()");
			ContactType objOutlookContactType = new ContactType();
			SaveContact(objMapiFolder, objOutlookContactType);

			foreach(Outlook.MAPIFolder objSubFolder in objMapiFolder.Folders)
			{
				SaveContact(objSubFolder, objOutlookContactType);
				GetOutlookSubFolders(objSubFolder,objOutlookContactType);
			}			
			return objOutlookContactType;
		}
		
		ContactType IOutlook.GetData()
		{
			return RetrieveOutlookData();
		}

		bool IOutlook.CanImport()
		{			
			return CanOutlookLogon();
		}

		bool IOutlook.CanExport()
		{			
			return CanOutlookLogon();
		}

		/// <summary>
		/// Creates an Outlook application object through COM, opens the MAPI namespace, and keeps
		/// the default contacts folder in objMapiFolder for later import, search and folder
		/// creation. Any failure is logged and reported as false.
		/// </summary>
		bool CanOutlookLogon()
		{
			try
			{

				this.m_objBugHandler = GallaRia.DotNet.Safari.Bugs.BugsHandler.getHandler();
				this.m_objBugHandler.Log("ContactBook CanOutlookLogon()","Before ApplicationClass()");
				objOutlookApp = new Outlook.ApplicationClass();
				this.m_objBugHandler.Log("ContactBook CanOutlookLogon()","After GetnameSpace()MAPI");
				objOutlookNameSpace = objOutlookApp.GetNamespace(TYPE);
				objMapiFolder = objOutlookNameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
				this.m_objBugHandler.Log("ContactBook CanOutlookLogon()","END");
			}
			catch(Exception exe)
			{
				this.m_objBugHandler.Log("ContactBook CanOutlookLogon()",exe.Message);
				return false;
			}
			return true;
		}
/////////////////////////////////////////////////////////////////////////
//  Wizard Details I/O Operations
////////////////////////////////////////////////////////////////////////
	
		
		Outlook.MAPIFolder objFolderTitle;

		[System.Runtime.InteropServices.DllImport("ZMOE.dll", EntryPoint="GetOutLookAddress", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)] 
		public static extern bool GetOutLookAddress(out IntPtr outArray, out int size); 
		/// <summary>
		/// Mirrors the native record: four inline strings of 255 characters each, laid out in
		/// order. With the default ANSI character set each string takes 255 bytes, so one record is
		/// 1020 bytes.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)] 
		internal class ADDRESS 
		{
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 255)]
			public string strDisplayName; 	
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 255)]
			public string strNickName; 	
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 255)]
			public string strEmail; 	
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 255)]
			public string strMobileNo; 	
		};

		/// <summary>
		/// When the native call succeeds, outArray points at intContactsCount records laid end to
		/// end. Each record is copied into a managed ADDRESS, added as a contact, passed to
		/// DestroyStructure, and the pointer is then advanced by the record size. With 1020-byte
		/// records the third one starts at outArray plus 2040. A failed call returns an empty list.
		/// </summary>
		private ContactType RetrieveOutlookExpressData()
		{			
			
			m_objBugHandler = GallaRia.DotNet.Safari.Bugs.BugsHandler.getHandler();
			m_objBugHandler.Log("ContactBook Outlook Express START","Before Calling Save Contact()");

			ContactType objOutlookContactType = new ContactType();

			int intContactsCount = 0;
			IntPtr outArray;
			ADDRESS [] addr;
			if(GetOutLookAddress(out outArray, out intContactsCount))
			{
			 addr = new ADDRESS[intContactsCount];
			 for(int i=0;i<intContactsCount;i++)
			 {
				addr[i] = new ADDRESS();
				System.Runtime.InteropServices.Marshal.PtrToStructure(outArray , addr[i]);
				objOutlookContactType.AddContact(new Contact(addr[i].strEmail.ToString(),"",addr[i].strDisplayName.ToString(),addr[i].strMobileNo.ToString(),ImportExportContactCategory.FROMOUTLOOKEXPRESS));
				System.Runtime.InteropServices.Marshal.DestroyStructure(outArray,typeof(ADDRESS));
				outArray = (IntPtr )(outArray.ToInt64() + System.Runtime.InteropServices.Marshal.SizeOf(addr[i]));
			 }
			}
			return objOutlookContactType;

		}

		/// <summary>
		/// File.CreateText overwrites strPath and writes one line per contact: email, company, name
		/// and phone joined by commas.
		/// </summary>
		private bool ExportContactstoFile( ContactType objContacType)
		{
			StreamWriter objStreamWriter = null;
			try
			{
				objStreamWriter = System.IO.File.CreateText(strPath);
				string strContactRow = "";				
				foreach(Contact objContact in objContacType.contacts)
				{
					strContactRow = objContact.Email+","+objContact.Company_Name+","+objContact.Contact_Name+","+objContact.Phone_Number;					
					objStreamWriter.WriteLine(strContactRow);
					objStreamWriter.Flush();
				}
				
				
				

			}
			catch(Exception)
			{
				return false;
			}
			objStreamWriter.Close();
			objStreamWriter = null;
			return true;
		}
		
		/// <summary>
		/// Writes into objFolderTitle, which IsFolderExists or CreateFolder must set first. Each
		/// contact is saved as soon as it is created, so a failure partway through leaves the
		/// earlier contacts in Outlook and returns false.
		/// </summary>
		private bool ExportContactstoOutlook(ContactType objContactType)
		{
			try
			{
				Outlook.ContactItem objNewContactItem;
				foreach(Contact objContact in objContactType.contacts)
				{
					objNewContactItem = (Outlook.ContactItem)objFolderTitle.Items.Add(Outlook.OlItemType.olContactItem);
					objNewContactItem.FullName = objContact.Contact_Name;
					objNewContactItem.MobileTelephoneNumber = objContact.Phone_Number;		
					objNewContactItem.Email1Address = objContact.Email;
					objNewContactItem.CompanyName = objContact.Company_Name;
					objNewContactItem.Save();
				}
			}
			catch(Exception)
			{
				return false;
			}
			return true;
			
		}
		/// <summary>
		/// Matches trimmed names only among direct subfolders of the default contacts folder, and
		/// remembers the match as the export target.
		/// </summary>
		bool IOutlook.IsFolderExists(string strFolderName)
		{
		
			foreach(Outlook.MAPIFolder objSubFolder in objMapiFolder.Folders)
			{
				if(objSubFolder.Name.ToString().Trim() == strFolderName.Trim())
				{
					objFolderTitle = objSubFolder;					
					return true;				
				}
			}
			return false;
		}

		string IOutlook.NewFolderName
		{
			get
			{
				return strFolderName;
			}
			set
			{
				strFolderName = value;
			}
		}



		/// <summary>
		/// Creates the folder named by NewFolderName under the default contacts folder and makes it
		/// the export target.
		/// </summary>
		bool IOutlook.CreateFolder()
		{			
			try
			{
				objFolderTitle = objMapiFolder.Folders.Add(strFolderName,strFolderName);
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Raised by SaveContact once per imported Outlook contact.
		/// </summary>
		public EventHandler DisplayImportContacts;
        public EventHandler CompareImportContacts;

		/// <summary>
		/// True when either of two Outlook.Application ProgID keys exists under HKEY_CLASSES_ROOT;
		/// only these two are checked.
		/// </summary>
		bool IOutlook.IsOutlookExists()
		{
			try
			{
				Microsoft.Win32.RegistryKey objRegkey;
				objRegkey = Microsoft.Win32.Registry.ClassesRoot;
				Microsoft.Win32.RegistryKey objRegSubKey11 = objRegkey.OpenSubKey("Outlook.Application.11");
				Microsoft.Win32.RegistryKey objRegSubKey09 = objRegkey.OpenSubKey("Outlook.Application.9");
				bool isAvailable = (objRegSubKey11 != null || objRegSubKey09 !=null);
				return isAvailable;	
			}
			catch(Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Sorts each section that exists, writes the whole list to PhoneBook.xml, and returns true
		/// even when the save reports false.
		/// </summary>
		public bool IsImportSuccessfull(ContactsList objContactsList)
		{
			if(objContactsList.objFILE!=null)
				objContactsList.objFILE.Sort();
			if(objContactsList.objOUTLOOK!=null)
				objContactsList.objOUTLOOK.Sort();
			if(objContactsList.objSIM!=null)
				objContactsList.objSIM.Sort();
			if(objContactsList.objUserDefined!=null)
				objContactsList.objUserDefined.Sort();

			if(objContactsList.objOutlookExpress!=null)
				objContactsList.objOutlookExpress.Sort();
			
			SaveAllContacts(objContactsList);

			return true;
		}
		/// <summary>
		/// Loads a fresh copy from disk on each call, so it reflects the last save. Returns null
		/// when no phone book exists.
		/// </summary>
		public XmlDocument GetContactsHierarchy()
		{
			XmlDocument objXmDoc = new XmlDocument();
			if(IsContactsFileAvailable())
				objXmDoc.Load(strContactsXMLFilePath);			
			else
				return null;
			return objXmDoc;			
		}
		/// <summary>
		/// Places the ID inside single quotes in an XPath query against the document loaded at
		/// construction. No match returns null, and so does any exception, including a malformed
		/// query or a document that was never loaded.
		/// </summary>
		public XmlNode ReturnContactDetails(string strID)
		{
			try
			{
				XmlNode objFoundNode;
				string strXPath = "//ContactsList//Contact[@ID='"+strID+"']";
				objFoundNode = xmldocContacts.SelectSingleNode(strXPath);
				if(objFoundNode == null)
					return null;
				else
					return objFoundNode;
			}
			catch(Exception)
			{
				return null;
			}
		}


		/// <summary>
		/// SIM and any other category do nothing and report true.
		/// </summary>
		public bool ExportContacts(ContactType objContactType, ImportExportContactCategory ieContCat)
		{
			switch (ieContCat)
			{
				case ImportExportContactCategory.FROMFILE:
					return ExportContactstoFile(objContactType);
				
				case ImportExportContactCategory.FROMOUTLOOK:
					return ExportContactstoOutlook(objContactType);
				
				case ImportExportContactCategory.FROMSIM:
					break;
			}
			return true;
		}


		/// <summary>
		/// Loads the phone book if this instance has none yet, then asks each section in file,
		/// Outlook, SIM, user-defined, Outlook Express order and returns the first non-empty name.
		/// Only when it loaded the list itself and found nothing does it save before returning an
		/// empty string.
		/// </summary>
		public string GetContactName(string strPhoneNumber)
		{
			string strContactName=string.Empty;
			int iTemp = 0;
			if (objContactsList == null)
			{
				objContactsList = DeserializeContacts();
				iTemp = 1;
			}

			if (objContactsList.objFILE != null)
			{
				strContactName = objContactsList.objFILE.ReturnContactName(strPhoneNumber);
				if (strContactName != "")
					return strContactName;
			}

			if (objContactsList.objOUTLOOK != null)
			{
				strContactName = objContactsList.objOUTLOOK.ReturnContactName(strPhoneNumber);
				if (strContactName != "")
					return strContactName;
			}

			if (objContactsList.objSIM != null)
			{
				strContactName = objContactsList.objSIM.ReturnContactName(strPhoneNumber);
				if (strContactName != "")
					return strContactName;
			}

			if (objContactsList.objUserDefined != null)
			{
				strContactName = objContactsList.objUserDefined.ReturnContactName(strPhoneNumber);
				if (strContactName != "")
					return strContactName;
			}
			if (objContactsList.objOutlookExpress != null)
			{
				strContactName = objContactsList.objOutlookExpress.ReturnContactName(strPhoneNumber);
				if (strContactName != "")
					return strContactName;
			}
			if (iTemp == 1)
				SaveAllContacts(objContactsList);
			return "";
		}
	}
}
