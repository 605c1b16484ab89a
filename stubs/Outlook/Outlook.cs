/*
 * Stand-in for the Outlook automation interop (namespace Outlook) that the phone-book import and
 * export of 012 (ModuleWizard.File.cs) call; Outlook itself cannot be had here. Only the members
 * that code calls. The contacts folder, its subfolders and their contacts are kept in a plain text
 * file: the path comes from the environment variable ZAFARI_OUTLOOK_FILE, by default
 * OutlookContacts.txt beside this library. One line per folder or contact, fields split by tabs:
 *   F <tab> folder path
 *   C <tab> folder path <tab> full name <tab> mobile number <tab> company <tab> e-mail
 * The default contacts folder has the path "Contacts"; a subfolder is "Contacts/Name".
 */
using System;
using System.Collections;
using System.IO;

namespace Outlook
{
	public enum OlDefaultFolders { olFolderContacts = 10 }

	public enum OlItemType { olContactItem = 2 }

	public interface Application
	{
		NameSpace GetNamespace(string Type);
	}

	public class ApplicationClass : Application
	{
		public NameSpace GetNamespace(string Type)
		{
			if (Type != "MAPI")
				throw new ArgumentException("Unknown namespace type: " + Type);
			return new NameSpace();
		}
	}

	public class NameSpace
	{
		public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
		{
			if (FolderType != OlDefaultFolders.olFolderContacts)
				throw new ArgumentException("Only the contacts folder is kept: " + FolderType);
			return new MAPIFolder(ContactStore.ROOT);
		}
	}

	public class MAPIFolder
	{
		private readonly string m_strPath;

		internal MAPIFolder(string strPath)
		{
			m_strPath = strPath;
		}

		public string Name
		{
			get { return m_strPath.Substring(m_strPath.LastIndexOf('/') + 1); }
		}

		public Items Items
		{
			get { return new Items(m_strPath); }
		}

		public Folders Folders
		{
			get { return new Folders(m_strPath); }
		}
	}

	/// <summary>Contacts of one folder; 1-based as in Outlook.</summary>
	public class Items
	{
		private readonly string m_strFolder;

		internal Items(string strFolder)
		{
			m_strFolder = strFolder;
		}

		public int Count
		{
			get { return ContactStore.ContactsOf(m_strFolder).Count; }
		}

		public object this[object Index]
		{
			get { return ContactStore.ContactsOf(m_strFolder)[Convert.ToInt32(Index) - 1]; }
		}

		/// <summary>A new contact of this folder; it is written to the file by its Save().</summary>
		public object Add(object Type)
		{
			if (!(Type is OlItemType) || (OlItemType)Type != OlItemType.olContactItem)
				throw new ArgumentException("Only contact items are kept");
			return new ContactItem(m_strFolder);
		}
	}

	/// <summary>Direct subfolders of one folder.</summary>
	public class Folders : IEnumerable
	{
		private readonly string m_strParent;

		internal Folders(string strParent)
		{
			m_strParent = strParent;
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList arrFolders = new ArrayList();
			foreach (string strPath in ContactStore.SubFolders(m_strParent))
				arrFolders.Add(new MAPIFolder(strPath));
			return arrFolders.GetEnumerator();
		}

		public MAPIFolder Add(string Name, object Type)
		{
			string strPath = m_strParent + "/" + Name;
			ContactStore.AddFolder(strPath);
			return new MAPIFolder(strPath);
		}
	}

	public class ContactItem
	{
		internal string Folder;
		private bool m_blnSaved;

		public string FullName;
		public string MobileTelephoneNumber;
		public string CompanyName;
		public string Email1Address;

		internal ContactItem(string strFolder)
		{
			Folder = strFolder;
		}

		internal ContactItem(string strFolder, bool blnSaved) : this(strFolder)
		{
			m_blnSaved = blnSaved;
		}

		/// <summary>Writes a new contact into the file; a contact read from the file is kept as it is.</summary>
		public void Save()
		{
			if (!m_blnSaved)
				ContactStore.AddContact(this);
			m_blnSaved = true;
		}
	}

	/// <summary>The plain file behind the folders and contacts, read again on every call and written after every change.</summary>
	internal static class ContactStore
	{
		internal const string ROOT = "Contacts";
		private static readonly object s_objLock = new object();
		private static ArrayList s_arrFolders;
		private static ArrayList s_arrContacts;

		private static string FilePath
		{
			get
			{
				string strPath = Environment.GetEnvironmentVariable("ZAFARI_OUTLOOK_FILE");
				if (strPath == null || strPath.Trim() == "")
					strPath = Path.Combine(Path.GetDirectoryName(typeof(ContactStore).Assembly.Location), "OutlookContacts.txt");
				return strPath;
			}
		}

		private static void Read()
		{
			s_arrFolders = new ArrayList();
			s_arrContacts = new ArrayList();
			s_arrFolders.Add(ROOT);
			if (!File.Exists(FilePath))
				return;
			foreach (string strLine in File.ReadAllLines(FilePath))
			{
				string[] arrFields = strLine.Split('\t');
				if (arrFields[0] == "F" && arrFields.Length >= 2 && !s_arrFolders.Contains(arrFields[1]))
					s_arrFolders.Add(arrFields[1]);
				else if (arrFields[0] == "C" && arrFields.Length >= 6)
				{
					ContactItem objItem = new ContactItem(arrFields[1], true);
					objItem.FullName = arrFields[2];
					objItem.MobileTelephoneNumber = arrFields[3];
					objItem.CompanyName = arrFields[4];
					objItem.Email1Address = arrFields[5];
					s_arrContacts.Add(objItem);
				}
			}
		}

		private static void Write()
		{
			ArrayList arrLines = new ArrayList();
			foreach (string strFolder in s_arrFolders)
				if (strFolder != ROOT)
					arrLines.Add("F\t" + strFolder);
			foreach (ContactItem objItem in s_arrContacts)
				arrLines.Add("C\t" + objItem.Folder + "\t" + Clean(objItem.FullName) + "\t" + Clean(objItem.MobileTelephoneNumber) +
					"\t" + Clean(objItem.CompanyName) + "\t" + Clean(objItem.Email1Address));
			File.WriteAllLines(FilePath, (string[])arrLines.ToArray(typeof(string)));
		}

		private static string Clean(string strValue)
		{
			return strValue == null ? "" : strValue.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
		}

		internal static ArrayList ContactsOf(string strFolder)
		{
			lock (s_objLock)
			{
				Read();
				ArrayList arrResult = new ArrayList();
				foreach (ContactItem objItem in s_arrContacts)
					if (objItem.Folder == strFolder)
						arrResult.Add(objItem);
				return arrResult;
			}
		}

		internal static ArrayList SubFolders(string strParent)
		{
			lock (s_objLock)
			{
				Read();
				ArrayList arrResult = new ArrayList();
				foreach (string strFolder in s_arrFolders)
					if (strFolder.StartsWith(strParent + "/") && strFolder.IndexOf('/', strParent.Length + 1) < 0)
						arrResult.Add(strFolder);
				return arrResult;
			}
		}

		internal static void AddFolder(string strPath)
		{
			lock (s_objLock)
			{
				Read();
				if (s_arrFolders.Contains(strPath))
					throw new InvalidOperationException("The folder already exists: " + strPath);
				s_arrFolders.Add(strPath);
				Write();
			}
		}

		internal static void AddContact(ContactItem objItem)
		{
			lock (s_objLock)
			{
				Read();
				s_arrContacts.Add(objItem);
				Write();
			}
		}
	}
}
