/*
 * Runs a contacts import behind a small progress dialog. Opening the dialog queues a Suspend of
 * GUIContext.AppConStatus, and closing it resumes it. Start launches a worker thread, stored in
 * GUIImportExport.ImportContactsThread, which picks the source from GUIImportExport.ImportType.
 * The worker reads that source's contacts, loads the existing phonebook and merges the two through
 * GUIImportExport.Merge, then reports how many were added. A source that can't be read or a
 * rejected result shows a message and closes the dialog; Cancel aborts the worker and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmImportStatus.
	/// </summary>
	public class FrmImportStatus : RoundForm
	{
		private System.Windows.Forms.Label lblMessage;
		private bool bActivate = false;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonStart;
		private GallaRia.DotNet.Safari.Bugs.BugsHandler m_objBugHandler;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the value returned by GUIImportExport.Merge for the chosen source;
		/// ShowSuccessMessage appends it to the saved message, and it stays 0 if no branch merged.
		/// </summary>
		private int intContactsAdded					  = 0;
		/// <summary>
		/// Progress counters for the label. DisplayImportStatus adds one per contact read and
		/// CompareImportStatus one per contact compared, shown as "x of y". The Outlook paths reset
		/// both to 0 after merging.
		/// </summary>
		private int intContactsImportStatus				  = 0;
		private int intContactsCompareStatus			  = 0;
		private delegate void SaveContactAsync();
		/// <summary>
		/// Used by SuspendThread with BeginInvoke, so AppConStatus.Suspend runs on a thread-pool
		/// thread and the constructor does not wait for it.
		/// </summary>
		private delegate void ThreadSuspend();
		/// <summary>
		/// Used with Invoke, so that the worker's label text and messages are set on the form's
		/// own thread.
		/// </summary>
		private delegate void ShowText(string strText);

		public FrmImportStatus()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitControls();

			m_objBugHandler = BugsHandler.getHandler();
			// Called last, once the controls and bug handler exist; the matching Resume is in
			// FrmImportStatus_Closed.
			SuspendThread();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonStart = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Location = new System.Drawing.Point(10, 35);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(374, 30);
			this.lblMessage.TabIndex = 4;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.Caption = "Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(293, 91);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(92, 25);
			this.imgButtonCancel.TabIndex = 11;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonStart
			// 
			this.imgButtonStart.Caption = "Start";
			this.imgButtonStart.CaptionAtBottom = false;
			this.imgButtonStart.ImageOff = null;
			this.imgButtonStart.ImageOn = null;
			this.imgButtonStart.Location = new System.Drawing.Point(200, 91);
			this.imgButtonStart.Name = "imgButtonStart";
			this.imgButtonStart.ShowFocusRect = false;
			this.imgButtonStart.Size = new System.Drawing.Size(88, 25);
			this.imgButtonStart.TabIndex = 10;
			this.imgButtonStart.Click += new System.EventHandler(this.imgButtonStart_Click);
			// 
			// FrmImportStatus
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(402, 131);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonStart);
			this.Controls.Add(this.lblMessage);
			this.DockPadding.Top = 24;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmImportStatus";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closed += new System.EventHandler(this.FrmImportStatus_Closed);
			this.Controls.SetChildIndex(this.lblMessage, 0);
			this.Controls.SetChildIndex(this.imgButtonStart, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.ResumeLayout(false);

		}
		#endregion
		private void FrmImportStatus_Closed(object sender, System.EventArgs e)
		{
			// Pairs with the Suspend queued from the constructor; success, failure and Cancel all
			// call Close, so each ends here.
			GUIContext.AppConStatus.Resume();
		}

		private void SuspendThread()
		{
			ThreadSuspend objThreadSuspend = new ThreadSuspend(this.SuspendActiceStatus);
			// No callback or state is given, so nothing waits for or collects the result of
			// Suspend.
			objThreadSuspend.BeginInvoke(null, null);
		}

		private void SuspendActiceStatus()
		{
			GUIContext.AppConStatus.Suspend();
		}

		private void EndProcess()
		{
			ShowSuccessMessage();		
		}


		private void ImplementSaveContactAsync()
		{
			// The thread is kept in the shared static so Cancel and the import branches can abort
			// it; Start is disabled after one press, so one worker is created per dialog.
			GUIImportExport.ImportContactsThread = new Thread(new ThreadStart( this.StartProcess ));
			GUIImportExport.ImportContactsThread.Start();
		}

		private void StartProcess()
		{
			// These are separate ifs, but a given ImportType matches at most one; a value matching
			// none goes straight to EndProcess, which reports 0 added.
			if(GUIImportExport.ImportType == ImportExportContactCategory.FROMOUTLOOK)
				ImportOutlookData();
			if(GUIImportExport.ImportType == ImportExportContactCategory.FROMFILE)		
				ImportFileData();
			if(GUIImportExport.ImportType == ImportExportContactCategory.FROMSIM)	
				ImportSimData();
			if(GUIImportExport.ImportType == ImportExportContactCategory.FROMOUTLOOKEXPRESS)	
				ImportOutlookExpressData();
			EndProcess();
		}
		private void StartThread()
		{
			ImplementSaveContactAsync();
		}

		private void imgButtonStart_Click(object sender, System.EventArgs e)
		{
			// Disabled first so a second press cannot start another worker.
			imgButtonStart.Enabled = false;
			lblMessage.Text = GUIContext.ActiveLang.getString(Common.ImportStatus_Procesing);
			StartThread();
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Aborts only a worker that was started and is still running; Close then fires the
			// Closed handler that resumes AppConStatus.
			if(GUIImportExport.ImportContactsThread != null && GUIImportExport.ImportContactsThread.IsAlive)
				GUIImportExport.ImportContactsThread.Abort();
			this.Close();
		}

		private void InitControls()
		{
			lblMessage.Text = GUIContext.ActiveLang.getString(Common.ImportStatus_Before_Start);
			lblMessage.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.Text = GUIContext.ActiveLang.getString(Common.ImportStatus_Title);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonStart);
			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.ImportStatus_Cancel);
			imgButtonStart.Caption = "&" + GUIContext.ActiveLang.getString(Common.ImportStatus_Start);
		}

		private void ImportFileData()
		{
			// The wizard is built over the target phonebook and viewed through IFile to set the
			// source path and the column separator from TEXTFILEDATASEPARATOR.
			ImportExportWizard objImportExportWizard = new ImportExportWizard(GUIImportExport.PhoneBookPath);
			IFile objIFile = objImportExportWizard;
			objIFile.Path = GUIImportExport.FilePath;
			objIFile.ColumnSeparator = GUIImportExport.TEXTFILEDATASEPARATOR.ToCharArray();
			if(!objIFile.CanImport())
			{
				// Ends the worker after the message, as the SIM path does, so no success follows.
				ImportFailed(GUIImportExport.IMPORTFAILED);
				GUIImportExport.ImportContactsThread.Abort();
			}
			else
			{
				// Source contacts are read first, then the existing phonebook through
				// DeserializeContacts; Merge takes both and returns the number added.
				ContactType objContactTypes = objIFile.GetData();
				ContactsList objContactsList = objImportExportWizard.DeserializeContacts();
				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Comparing));
				intContactsAdded = GUIImportExport.Merge(objContactsList, 
															objContactTypes, 
															objImportExportWizard,
															ImportExportContactCategory.FROMFILE,
															GUIImportExport.CompareMessage);
				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Importing));
				if(!objImportExportWizard.IsImportSuccessfull(objContactsList))
				{
					ImportFailed(GUIImportExport.UNRECOGNIZEDFORMAT);
					if(GUIImportExport.ImportContactsThread != null)
						GUIImportExport.ImportContactsThread.Abort();
				}
			}
		}

		private void DisplayImportStatus(Object sender, System.EventArgs e)
		{
			// Raised by the wizard once per contact read, and only subscribed during the Outlook
			// import; this count becomes the "of" total in the compare progress. Raised on the
			// worker, it is passed to the form's thread, as is the compare count below.
			if(this.InvokeRequired)
			{
				this.Invoke(new EventHandler(DisplayImportStatus), new object[] {sender, e});
				return;
			}
			intContactsImportStatus++;
			lblMessage.Text = GUIContext.ActiveLang.getString(Common.ImportStatus_Procesing) + " : " + intContactsImportStatus.ToString();
		}

		private void CompareImportStatus(Object sender, System.EventArgs e)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new EventHandler(CompareImportStatus), new object[] {sender, e});
				return;
			}
			intContactsCompareStatus++;
			// For example, after 120 contacts read and 5 compared, the label reads the localized
			// Comparing text followed by " : (5 of 120)".
			lblMessage.Text = GUIContext.ActiveLang.getString(Common.ImportStatus_Comparing) + " : (" + intContactsCompareStatus.ToString() + " of " + intContactsImportStatus.ToString() + ")";
		}
		private void ImportOutlookExpressData()
		{
			ImportExportWizard objImportExportWizard = new ImportExportWizard(GUIImportExport.PhoneBookPath);
			IOutlookExpress objIOutlookExpress = objImportExportWizard;
			if(!objIOutlookExpress.CanImport())
			{
				ImportFailed(GUIImportExport.IMPORTFAILED);
				if(GUIImportExport.ImportContactsThread != null)
					GUIImportExport.ImportContactsThread.Abort();
			}
			else
			{
				ContactType objContactTypes = null;
				try
				{
					m_objBugHandler.Log("ContactBook Importing", "Before Retrieving");
					// Wrapped so that a failure to read Outlook Express is shown with the
					// exception's own message rather than leaving the worker.
					objContactTypes = objIOutlookExpress.GetData();
					m_objBugHandler.Log("ContactBook Importing", "After Retrieving");
				}
				catch(Exception objException)
				{
					ImportFailed(objException.Message);
					if(GUIImportExport.ImportContactsThread != null)
						GUIImportExport.ImportContactsThread.Abort();
					objImportExportWizard.DisplayImportContacts -= new System.EventHandler(this.DisplayImportStatus);
					return ;
				}
				objImportExportWizard.DisplayImportContacts -= new System.EventHandler(this.DisplayImportStatus);
				ContactsList objContactsList = objImportExportWizard.DeserializeContacts();
				m_objBugHandler.Log("ContactBook Importing", "After Deserializing Contacts");
				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Comparing));
				m_objBugHandler.Log("ContactBook Importing", "After Changing Process Description");
				// Compare progress is hooked only around Merge and unhooked right after it, so the
				// wizard updates this label only during the merge.
				objImportExportWizard.CompareImportContacts += new System.EventHandler(this.CompareImportStatus);
				m_objBugHandler.Log("ContactBook Importing", "After initialize compare events and Before starting merging");
				intContactsAdded = GUIImportExport.Merge(objContactsList, 
															objContactTypes, 
															objImportExportWizard,
															ImportExportContactCategory.FROMOUTLOOKEXPRESS,
															GUIImportExport.CompareMessage);
				m_objBugHandler.Log("ContactBook Importing", "After generating compare events");
				objImportExportWizard.CompareImportContacts -= new System.EventHandler(this.CompareImportStatus);
				// Zeroed after the merge so that counting starts again from 0.
				intContactsImportStatus  = 0;
				intContactsCompareStatus = 0;

				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Importing));
				if(!objImportExportWizard.IsImportSuccessfull(objContactsList))
				{
					ImportFailed(GUIImportExport.UNRECOGNIZEDFORMAT);
					if(GUIImportExport.ImportContactsThread != null)
						GUIImportExport.ImportContactsThread.Abort();
				}
			}
		}
		private void ImportOutlookData()
		{
			ImportExportWizard objImportExportWizard = new ImportExportWizard(GUIImportExport.PhoneBookPath);
			IOutlook objIOutlook = objImportExportWizard;
			if(!objIOutlook.CanImport())
			{
				ImportFailed(GUIImportExport.IMPORTFAILED);
				if(GUIImportExport.ImportContactsThread != null)
					GUIImportExport.ImportContactsThread.Abort();
			}
			else
			{
				// Subscribed before GetData so that each contact read updates the label; it is
				// removed on both the failure path and the success path once reading ends.
				objImportExportWizard.DisplayImportContacts += new System.EventHandler(this.DisplayImportStatus);
				ContactType objContactTypes = null;
				try
				{
					m_objBugHandler.Log("ContactBook Importing", "Before Retrieving");
					objContactTypes = objIOutlook.GetData();
					m_objBugHandler.Log("ContactBook Importing", "After Retrieving");
				}
				catch(Exception objException)
				{
					ImportFailed(objException.Message);
					if(GUIImportExport.ImportContactsThread != null)
						GUIImportExport.ImportContactsThread.Abort();
					objImportExportWizard.DisplayImportContacts -= new System.EventHandler(this.DisplayImportStatus);
					return ;
				}
				objImportExportWizard.DisplayImportContacts -= new System.EventHandler(this.DisplayImportStatus);
				ContactsList objContactsList = objImportExportWizard.DeserializeContacts();
				m_objBugHandler.Log("ContactBook Importing", "After Deserializing Contacts");
				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Comparing));
				m_objBugHandler.Log("ContactBook Importing", "After Changing Process Description");
				objImportExportWizard.CompareImportContacts += new System.EventHandler(this.CompareImportStatus);
				m_objBugHandler.Log("ContactBook Importing", "After initialize compare events and Before starting merging");
				intContactsAdded = GUIImportExport.Merge(objContactsList, 
															objContactTypes, 
															objImportExportWizard,
															ImportExportContactCategory.FROMOUTLOOK,
															GUIImportExport.CompareMessage);
				m_objBugHandler.Log("ContactBook Importing", "After generating compare events");
				objImportExportWizard.CompareImportContacts -= new System.EventHandler(this.CompareImportStatus);
				intContactsImportStatus  = 0;
				intContactsCompareStatus = 0;

				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Importing));
				if(!objImportExportWizard.IsImportSuccessfull(objContactsList))
				{
					ImportFailed(GUIImportExport.UNRECOGNIZEDFORMAT);
					if(GUIImportExport.ImportContactsThread != null)
						GUIImportExport.ImportContactsThread.Abort();
				}
			}
		}

		private void ImportSimData()
		{
			// The SIM path needs both an active connection device and this GPRS wrapper. Without
			// the device it fails with IMPORTFAILED; without the wrapper it fails with
			// SIMNOTSUPPORTED.
			Device objGPRsDevice = GUIFuncLib.getDevWrapper("GPRS");
			ImportExportWizard objImportExportWizard = new ImportExportWizard(GUIImportExport.PhoneBookPath);

			if(GUIContext.AppConManager.ActiveDevice == null)
			{
				ImportFailed(GUIImportExport.IMPORTFAILED);
				if(GUIImportExport.ImportContactsThread != null)
					GUIImportExport.ImportContactsThread.Abort();
			}
			else if(objGPRsDevice != null)
			{
				// Merge below takes the SIM contacts from ImportExport.objSIMContact, not from
				// this call, which returns a count.
				int intContactsFetched =  ((IContacts)objGPRsDevice).GetListofContacts();
				ContactsList objContactsList = objImportExportWizard.DeserializeContacts();
				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Comparing));
				intContactsAdded = GUIImportExport.Merge(objContactsList, 
															ImportExport.objSIMContact, 
															objImportExportWizard,
															ImportExportContactCategory.FROMSIM,
															GUIImportExport.CompareMessage);
				ChangeProcessingDescription(GUIContext.ActiveLang.getString(Common.ImportStatus_Importing));
				if(!objImportExportWizard.IsImportSuccessfull(objContactsList))
				{
					ImportFailed(GUIImportExport.UNRECOGNIZEDFORMAT);
					if(GUIImportExport.ImportContactsThread != null)
						GUIImportExport.ImportContactsThread.Abort();
				}
			}
			else
			{
				ImportFailed(GUIImportExport.SIMNOTSUPPORTED);

				if(GUIImportExport.ImportContactsThread != null)
					GUIImportExport.ImportContactsThread.Abort();
			}		
			
		}


		private void ImportFailed(string strMessage)
		{
			// Called from the worker, it runs on the form's thread, and the worker waits for it.
			if(this.InvokeRequired)
			{
				this.Invoke(new ShowText(ImportFailed), new object[] {strMessage});
				return;
			}
			// Close fires Closed, which resumes AppConStatus.
			DisplayMessage.Show(strMessage, GUIImportExport.IMPORTEXPORTITLE, MessageBoxButtons.OK, MessageBoxIcon.Question);
			this.Close();
		}

		private void ShowSuccessMessage()
		{
			// With 12 added, the text is CONTACTSSAVED followed directly by 12; no separator is
			// inserted here.
			if(this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(ShowSuccessMessage));
				return;
			}
			DisplayMessage.Show(GUIImportExport.CONTACTSSAVED + intContactsAdded.ToString(), GUIImportExport.IMPORTEXPORTITLE, MessageBoxButtons.OK, MessageBoxIcon.Question);
			this.Close();
		}
		private void ChangeProcessingDescription(string strDescription)
		{
			if(this.InvokeRequired)
				this.Invoke(new ShowText(ChangeProcessingDescription), new object[] {strDescription});
			else
				lblMessage.Text = strDescription;
		}
	}
}
