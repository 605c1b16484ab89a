/*
 * Drives contact import and fills the contacts tree. Each Import method records the source
 * category in the static ImportType, and for files the chosen CSV path in FilePath, before opening
 * the modal FrmImportStatus dialog. Merge copies source contacts into the destination list's
 * bucket for a category. It skips blank names, asks about duplicates and counts what it adds,
 * keeping the current contact in static fields shared between calls. LoadContactsTree turns the
 * contacts hierarchy XML into TreeView nodes whose leaves carry Contact objects in Tag.
 */
#region Using Directives

using System;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;

using GallaRia.DotNet.Safari.Language;

using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Bugs;

#endregion

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Contact import helpers for the GUI.
	/// </summary>
	public class GUIImportExport
	{
		#region Constructors
		public GUIImportExport()
		{
			
		}
		#endregion

		#region Data members
		/// <summary>
		/// Built once at type initialization from the startup folder and the FolderContacts app
		/// setting, with a trailing backslash. The setting must exist, or ToString on the missing
		/// value makes the type's initialization fail.
		/// </summary>
		public static string PhoneBookPath					=System.Windows.Forms.Application.StartupPath+"\\"+System.Configuration.ConfigurationSettings.AppSettings["FolderContacts"].ToString()+"\\";
		
		/// <summary>
		/// Localized texts are read once when the type initializes, so they stay in the language
		/// that was active at that moment.
		/// </summary>
		public static string IMPORTFAILED					=GUIContext.ActiveLang.getString(Common.ImportFailed);
		public static string CONTACTSSAVED					=GUIContext.ActiveLang.getString(Common.ContactsSaved);
		public static string CONTACTALREADYEXISTS			=GUIContext.ActiveLang.getString(Common.ContactAlreadyExists);
		public static string UNRECOGNIZEDFORMAT				=GUIContext.ActiveLang.getString(Common.UnRecognizedFormat);
		
		public static string IMPORTEXPORTITLE				=GUIContext.ActiveLang.getString(Common.ImportExportTitle);
		public static string STARTTRANSFER					=GUIContext.ActiveLang.getString(Common.StartTransfer);
		public static string EXPORTBUTTON					=GUIContext.ActiveLang.getString(Common.ExportButton);
		public static string CANCELBUTTON					=GUIContext.ActiveLang.getString(Common.Cancel);
		public static string DONEBUTTON						=GUIContext.ActiveLang.getString(Common.ExportContacts_Done);
		public static string CONTACTSLIST					=GUIContext.ActiveLang.getString(Common.ContactsList);
		public static string ATLEASTONECONTACT				=GUIContext.ActiveLang.getString(Common.AtleastOneContact);
		
		public static string EXPORTSUCCESS					=GUIContext.ActiveLang.getString(Common.ExportSuccessfull);
		public static string EXPORTFAILED					=GUIContext.ActiveLang.getString(Common.ExportFailed);
		public static string EXPORTINPROGRESS   			=GUIContext.ActiveLang.getString(Common.ExportContact_ExportinProgress);
		
		
		/// <summary>
		/// Set by each Import method just before the status dialog opens.
		/// </summary>
		public static ImportExportContactCategory ImportType;
		public static Thread ExportContactsThread;
		public static Thread ImportContactsThread;

		public static string FilePath						="";
		public static string TEXTFILEDATASEPARATOR			=",";
		
		/// <summary>
		/// Merge shows the duplicate prompt only when its intDisplayMessage argument equals this
		/// value; any other value answers Yes without asking.
		/// </summary>
		public static int   CompareMessage= 1;
		public static string SIMNOTSUPPORTED				="Current Device does not support SIM";
		
		#endregion
		
		#region Private member functions
		private static BugsHandler m_objBugHandler;

		#endregion

		#region ImportSimData
		///<summary>
		/// Imports contacts from the SIM card
		///</summary>
		public static void ImportSimData()
		{
			ImportType =ImportExportContactCategory.FROMSIM;
			{
				FrmImportStatus objfImportStatus=new FrmImportStatus();
				GUIFuncLib.initDialogImages(objfImportStatus,true);
				// ShowDialog blocks until the status dialog closes, so the import call returns
				// only after it.
				objfImportStatus.ShowDialog();
			}
		}
		#endregion

		#region ImportOutlookData
		///<summary>
		/// Imports contacts from Outlook
		///</summary>
		public static void ImportOutlookData()
		{
			ImportType =ImportExportContactCategory.FROMOUTLOOK;
			{
				FrmImportStatus objfImportStatus=new FrmImportStatus();
				GUIFuncLib.initDialogImages(objfImportStatus,true);

				objfImportStatus.ShowDialog();	
			}
		}
		#endregion

		#region ImportOutlookExpressData
		///<summary>
		/// Imports contacts from Outlook Express
		///</summary>
		public static void ImportOutlooExpressData()
		{
			ImportType =ImportExportContactCategory.FROMOUTLOOKEXPRESS;
			{
				FrmImportStatus objfImportStatus=new FrmImportStatus();
				GUIFuncLib.initDialogImages(objfImportStatus,true);
				objfImportStatus.ShowDialog();		
			}
		}
		#endregion

		#region ImportFileData
		///<summary>
		/// Imports contacts from a CSV file chosen by the user
		///</summary>
		public static void ImportFileData()
		{
			FilePath=OpenFileDialog(WizardType.Import);
			// Cancelling the file dialog returns an empty path and ends the import, leaving
			// FilePath empty.
			if (FilePath=="") return;
			ImportType =ImportExportContactCategory.FROMFILE;
			{
				FrmImportStatus objfImportStatus=new FrmImportStatus();
				GUIFuncLib.initDialogImages(objfImportStatus,true);
				objfImportStatus.ShowDialog();
			}
		}
		#endregion
		#region OpenFileDialog
		///<summary>
		/// Shows an open or save dialog for CSV files
		///</summary>
		/// <returns>Selected file path, or an empty string</returns>
		public static string OpenFileDialog(WizardType WizType)
		{
			string strFilePath="";
			System.Windows.Forms.FileDialog objFileDlg=null;
			// IMPORT opens an existing file and EXPORT asks for a save location; both use the CSV
			// filter set below.
			switch (WizType)
			{
				case WizardType.Import:
					objFileDlg= new System.Windows.Forms.OpenFileDialog();
					break;
				case WizardType.Export:
					objFileDlg= new System.Windows.Forms.SaveFileDialog();
					break;
			}
			objFileDlg.Title= "Select File";
			objFileDlg.InitialDirectory=@"C:";
			objFileDlg.Filter="Comma Separated Values (*.csv)|*.csv";
			objFileDlg.FilterIndex=2;
			// The file-name box starts with the pattern *.csv. The result is the name the user
			// confirms, or an empty string on cancel.
			objFileDlg.FileName="*.csv";
			if(objFileDlg.ShowDialog() == DialogResult.OK)
			{
				strFilePath=objFileDlg.FileName;
			}
			return strFilePath;
		}

		#endregion
		#region Variables required for Merge
		/// <summary>
		/// Copies of the current contact's fields, overwritten for each contact that Merge visits.
		/// </summary>
		static string strName;
		static string strCompany;
		static string strPhone;
		static string strEmail;

		public static ContactType objContactTypeStatic=null;
		#endregion
		#region InitializeContactFields
		///<summary>
		/// Copies the fields of a contact into the merge variables
		///</summary>
		private static void InitializeContactFields(Contact objContact)
		{
			// Copies the name, company, e-mail and phone of objContact into the shared merge
			// fields.
			string strNumber			=objContact.Phone_Number;

			string strClearBrace		=strNumber.Replace(")","");
			string strClearBracket		=strClearBrace.Replace("-","");

			strName						=objContact.Contact_Name;
			strCompany					=objContact.Company_Name;
			strEmail					=objContact.Email;
			strPhone					=strNumber;
			objContact					=null;
		}
		#endregion
		#region ReturnImportExportCatObject
		///<summary>
		/// Returns the destination contact type for an import category
		///</summary>
		private static ContactType ReturnImportExportCatObject(ContactsList objContactsListDest,ImportExportContactCategory ContactCat)
		{
			// Returns null for categories the switch does not list.
			ContactType objContactType=null;
			switch (ContactCat)
			{
				case ImportExportContactCategory.FROMFILE:
					objContactType=objContactsListDest.objFILE;
					break;
				case ImportExportContactCategory.FROMOUTLOOK:
					objContactType=objContactsListDest.objOUTLOOK;
					break;
				case ImportExportContactCategory.FROMOUTLOOKEXPRESS:
					objContactType=objContactsListDest.objOutlookExpress;
					break;
				case ImportExportContactCategory.FROMSIM:
					objContactType=objContactsListDest.objSIM;
					break;
			}
			return objContactType;
		}
		#endregion
		#region Merge 
		///<summary>
		/// Merges source contacts into the destination list, asking about duplicates
		///</summary>
		/// <returns>Number of contacts added</returns>
		public static int Merge(ContactsList objContactsListDest, ContactType objContactsListSource,
			ImportExportWizard objImportExportWizard,ImportExportContactCategory ContactCat,int intDisplayMessage)
		{
			m_objBugHandler = BugsHandler.getHandler();
			
			int intCount=0;
			// Every added contact goes to the destination's bucket for ContactCat, whatever
			// category the source contacts had.
			ContactType objContactType	=ReturnImportExportCatObject(objContactsListDest,ContactCat);
			// A null source or an empty contacts array returns 0 and changes nothing.
			if ( objContactsListSource == null )
			{
				
			}
			else if (objContactsListSource.contacts.Length > 0)
			{
				m_objBugHandler.Log("ContactBook Importing Merge",  "before foreach");

					foreach(Contact objContact in objContactsListSource.contacts)
						{
					

							InitializeContactFields(objContact);
							
							// Contacts with a blank name are skipped entirely. The else below
							// belongs to the duplicate test, not to this name test.
							if(strName.Trim() !="")
							if (objImportExportWizard.ContactAlreadyExists(objContactsListDest,objContact) )
							{
								
								// Listeners are told that a duplicate was found before the prompt
								// appears.
								if (objImportExportWizard.CompareImportContacts!=null)
								objImportExportWizard.CompareImportContacts(null,new EventArgs());

								DialogResult retvalConfirm;
								if (intDisplayMessage==CompareMessage)
									retvalConfirm = DisplayMessage.Show("'"+strName+"': "+CONTACTALREADYEXISTS,IMPORTEXPORTITLE,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning);
								else
									retvalConfirm= DialogResult.Yes;
								// Yes skips the duplicate, No adds it again, and Cancel stops the
								// merge and returns the count so far. Example with the prompt on:
								// three SIM contacts (one with a blank name, one duplicate
								// answered No with phone 123, one new contact with an empty phone)
								// return 1.
								switch (retvalConfirm)
								{

									case DialogResult.Yes:
										break;
									case DialogResult.No:
										// Except for Outlook Express, a contact needs a non-blank
										// phone number to be added.
										if (ContactCat!=ImportExportContactCategory.FROMOUTLOOKEXPRESS)
										{
											if (strPhone.Trim()!="")
											{
												// A new Contact is built from the copied fields and
												// tagged with ContactCat; the source object itself
												// is not added.
												objContactType.AddContact(new Contact(strEmail,strCompany,strName,strPhone, ContactCat ));	
												intCount++;
											}
										}
										else
										{
											objContactType.AddContact(new Contact(strEmail,strCompany,strName,strPhone, ContactCat ));	
											intCount++;
										}
										break;
									case DialogResult.Cancel:
										return intCount;
										
								}
							}
							else
							{
									if (ContactCat!=ImportExportContactCategory.FROMOUTLOOKEXPRESS)
									{
										if (strPhone.Trim()!="")
										{
											objContactType.AddContact(new Contact(strEmail,strCompany,strName,strPhone, ContactCat));
											intCount++;
										}
									}
									else
									{
										objContactType.AddContact(new Contact(strEmail,strCompany,strName,strPhone ,ContactCat ));
										intCount++;
									}
							}
						} // end for each

				return intCount;
			} // end if

			return intCount;
		}
		#endregion

		#region AddNode
		/// <summary>
		/// Mirrors the XML below xnodeContactN into tnodeContactN. Every child element becomes a
		/// tree node named after it and is filled recursively, and a leaf with attributes becomes a
		/// contact node.
		/// </summary>
		private static void AddNode(XmlNode xnodeContactN, TreeNode tnodeContactN)
		{
			if(xnodeContactN.HasChildNodes)
			{
				XmlNode xnodeTemp;
				TreeNode tnodeNodeNew;
				XmlNodeList xnlNodeSource = xnodeContactN.ChildNodes;
				for(int intChildIter=0;intChildIter <= (xnlNodeSource.Count -1);intChildIter++)
				{
					xnodeTemp= xnodeContactN.ChildNodes[intChildIter];
					
					// Add at AddNew node.
					tnodeContactN.Nodes.Add( new TreeNode(xnodeTemp.Name) );
					// The new node's index equals the loop index because tnodeContactN was empty
					// when filling began.
					tnodeNodeNew = tnodeContactN.Nodes[intChildIter];
					AddNode(xnodeTemp,tnodeNodeNew );
				}
			}
			else
			{
				if(xnodeContactN.Attributes.Count != 0)
				{
					// Attributes are read by position, not by name, in the order email, company,
					// name, phone, type, id. A leaf needs at least six attributes, and the fifth
					// must parse as an integer.
					Contact objContact				=new Contact();
					objContact.Email				= xnodeContactN.Attributes[0].Value;
					objContact.Company_Name			= xnodeContactN.Attributes[1].Value;
					objContact.Contact_Name			= xnodeContactN.Attributes[2].Value;
					objContact.Phone_Number			= xnodeContactN.Attributes[3].Value;
					objContact.Type					= int.Parse(xnodeContactN.Attributes[4].Value);
					objContact.ID					= xnodeContactN.Attributes[5].Value;
					
					// Fill data at that node
					tnodeContactN.Text				= xnodeContactN.Attributes[2].Value;
					string strId					= xnodeContactN.Attributes[5].Value;
					// The node shows the contact name and carries the Contact in Tag.
					tnodeContactN.Tag				= objContact;
				}

			}
		}
		#endregion

		#region LoadContactsTree
		///<summary>
		/// Loads the contacts hierarchy into a tree view
		///</summary>
		public static void LoadContactsTree(TreeView tvwContacts)
		{
			// Reads the hierarchy from the contacts folder; a null result leaves the tree
			// unchanged.
			ImportExportWizard IC			    =new ImportExportWizard(PhoneBookPath);
			System.Xml.XmlDocument xdocContact	=IC.GetContactsHierarchy();
			if (xdocContact!=null)
			{
				tvwContacts.Nodes.Clear();
				// The document element becomes the single root, so all of its children land under
				// Nodes[0].
				tvwContacts.Nodes.Add(new TreeNode(xdocContact.DocumentElement.Name));
				AddNode(xdocContact.DocumentElement,tvwContacts.Nodes[0]);
				if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
				{
					// Indexes shift after the first removal. With children A, B, C, D, E,
					// RemoveAt(1) drops B and RemoveAt(3) then drops E, so the root needs at least
					// five children here.
					tvwContacts.Nodes[0].Nodes.RemoveAt(1);
					tvwContacts.Nodes[0].Nodes.RemoveAt(3);
				}
				tvwContacts.Nodes[0].Expand();
			}
			IC				=null;
			xdocContact		=null;
		}
		#endregion
	}
}
