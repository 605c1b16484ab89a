/*
 * Shows the address book as a checkbox tree, previews the selected contact in a two-column grid
 * and exports the checked contacts on a background thread. The constructor fills the tree, creates
 * the export wizard on the phone book path and suspends the connection status, which the Closed
 * handler resumes. Clicking Export gathers the checked contacts into objContactTypeAsync, asks for
 * a file path when exporting to CSV, then runs StartProcess on a new thread kept in
 * GUIImportExport.ExportContactsThread. StartProcess picks the target from the static Category.
 * For the SIM it checks each contact with MakeContactError, which collects rejections in
 * strSIMExportErrorString for EndProcess to show afterwards.
 */
using System ;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms;
using System.Threading;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using System.Reflection;
using System.Data;
namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmExportContacts : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
         /// <summary>
         /// Static, so every instance reads the same target: the caller sets it before the form is
         /// used, and it drives the target chosen in imgButtonExport_Click, StartProcess and
         /// EndProcess. With Unknown, no export branch runs and the failure message is shown.
         /// </summary>
         public static ImportExportContactCategory Category = 0 ;
        private delegate void ExportContactAsync();
        private delegate void ThreadSuspend();
        /// <summary>
        /// Outlook folder that StartProcess checks for and creates when it is absent, before
        /// exporting.
        /// </summary>
        const string strFolderName = "MELSATIA";
        /// <summary>
        /// Used both as the DataTable name and as the MappingName of the grid's table style, so the
        /// style only applies while both use this same value.
        /// </summary>
        const string DATATABLECAPTION = "ContactsList";
        private ImportExportWizard objImportExportWizard = null;
        /// <summary>
        /// Set on the UI thread in imgButtonExport_Click and then read by the worker thread in
        /// StartProcess, so it holds one export's contacts at a time.
        /// </summary>
        private  ContactType objContactTypeAsync = null;
        private System.Windows.Forms.DataGrid dgExportContacts;
        private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel PanelExportContact;
        private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonExport;
        private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
        private System.Windows.Forms.TreeView tvwContacts;
        private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel PanelContactTree;
        private System.Windows.Forms.Label lblTreeLoading;
        private System.Windows.Forms.Label lblMessage;
        private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonDone;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Appended to by MakeContactError and cleared when each export starts, so the list
        /// EndProcess shows holds only the current export's rejections.
        /// </summary>
        private string strSIMExportErrorString ="";
        private bool bExportSucceeded = false;
        public FrmExportContacts()
		{
            InitializeComponent();
            // InitControls runs before the tree is loaded, so the loading label already has its
            // skin font while LoadingContacts shows it.
            InitControls();
            LoadingContacts();
            objImportExportWizard = new ImportExportWizard(GUIImportExport.PhoneBookPath);
            // Suspends the connection status on a thread-pool delegate, and
            // FrmExportContacts_Closed resumes it, so the two calls pair up over the form's
            // lifetime.
            SuspendThread();
		}
	
		protected override void Dispose( bool disposing )
		{
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        private void InitializeComponent() 
        {
            this.PanelExportContact = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
            this.dgExportContacts = new System.Windows.Forms.DataGrid();
            this.imgButtonExport = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.PanelContactTree = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
            this.lblTreeLoading = new System.Windows.Forms.Label();
            this.tvwContacts = new System.Windows.Forms.TreeView();
            this.lblMessage = new System.Windows.Forms.Label();
            this.imgButtonDone = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.PanelExportContact.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgExportContacts)).BeginInit();
            this.PanelContactTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelExportContact
            // 
            this.PanelExportContact.BorderColor = System.Drawing.Color.Black;
            this.PanelExportContact.Controls.Add(this.dgExportContacts);
            this.PanelExportContact.DrawImage = null;
            this.PanelExportContact.Location = new System.Drawing.Point(228, 32);
            this.PanelExportContact.Name = "PanelExportContact";
            this.PanelExportContact.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundRectangle;
            this.PanelExportContact.Size = new System.Drawing.Size(417, 307);
            this.PanelExportContact.TabIndex = 4;
            // 
            // dgExportContacts
            // 
            this.dgExportContacts.AllowNavigation = false;
            this.dgExportContacts.BackgroundColor = System.Drawing.Color.White;
            this.dgExportContacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dgExportContacts.ColumnHeadersVisible = false;
            this.dgExportContacts.DataMember = "";
            this.dgExportContacts.Enabled = false;
            this.dgExportContacts.FlatMode = true;
            this.dgExportContacts.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.dgExportContacts.HeaderFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dgExportContacts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgExportContacts.Location = new System.Drawing.Point(7, 8);
            this.dgExportContacts.Name = "dgExportContacts";
            this.dgExportContacts.Size = new System.Drawing.Size(402, 291);
            this.dgExportContacts.TabIndex = 0;
            // 
            // imgButtonExport
            // 
            this.imgButtonExport.AutoSize = false;
            this.imgButtonExport.Caption = "Export";
            this.imgButtonExport.CaptionAtBottom = false;
            this.imgButtonExport.ImageOff = null;
            this.imgButtonExport.ImageOn = null;
            this.imgButtonExport.Location = new System.Drawing.Point(352, 355);
            this.imgButtonExport.Name = "imgButtonExport";
            this.imgButtonExport.ShowFocusRect = false;
            this.imgButtonExport.Size = new System.Drawing.Size(88, 25);
            this.imgButtonExport.TabIndex = 6;
            this.imgButtonExport.Click += new System.EventHandler(this.imgButtonExport_Click);
            // 
            // imgButtonCancel
            // 
            this.imgButtonCancel.AutoSize = false;
            this.imgButtonCancel.Caption = "Cancel";
            this.imgButtonCancel.CaptionAtBottom = false;
            this.imgButtonCancel.ImageOff = null;
            this.imgButtonCancel.ImageOn = null;
            this.imgButtonCancel.Location = new System.Drawing.Point(549, 355);
            this.imgButtonCancel.Name = "imgButtonCancel";
            this.imgButtonCancel.ShowFocusRect = false;
            this.imgButtonCancel.Size = new System.Drawing.Size(92, 25);
            this.imgButtonCancel.TabIndex = 7;
            this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
            // 
            // PanelContactTree
            // 
            this.PanelContactTree.BorderColor = System.Drawing.Color.Black;
            this.PanelContactTree.Controls.Add(this.lblTreeLoading);
            this.PanelContactTree.Controls.Add(this.tvwContacts);
            this.PanelContactTree.DrawImage = null;
            this.PanelContactTree.Location = new System.Drawing.Point(8, 32);
            this.PanelContactTree.Name = "PanelContactTree";
            this.PanelContactTree.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundRectangle;
            this.PanelContactTree.Size = new System.Drawing.Size(216, 307);
            this.PanelContactTree.TabIndex = 3;
            // 
            // lblTreeLoading
            // 
            this.lblTreeLoading.BackColor = System.Drawing.Color.Transparent;
            this.lblTreeLoading.Location = new System.Drawing.Point(9, 7);
            this.lblTreeLoading.Name = "lblTreeLoading";
            this.lblTreeLoading.Size = new System.Drawing.Size(103, 18);
            this.lblTreeLoading.TabIndex = 0;
            this.lblTreeLoading.Text = "Loading.....";
            // 
            // tvwContacts
            // 
            this.tvwContacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvwContacts.CheckBoxes = true;
            this.tvwContacts.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tvwContacts.ImageIndex = -1;
            this.tvwContacts.Location = new System.Drawing.Point(8, 5);
            this.tvwContacts.Name = "tvwContacts";
            this.tvwContacts.SelectedImageIndex = -1;
            this.tvwContacts.Size = new System.Drawing.Size(201, 294);
            this.tvwContacts.TabIndex = 1;
            this.tvwContacts.Visible = false;
            this.tvwContacts.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwContacts_AfterCheck);
            this.tvwContacts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwContacts_AfterSelect);
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Location = new System.Drawing.Point(192, 346);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(157, 42);
            this.lblMessage.TabIndex = 5;
            this.lblMessage.Text = "sdsdsdsd";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMessage.Visible = false;
            // 
            // imgButtonDone
            // 
            this.imgButtonDone.AutoSize = false;
            this.imgButtonDone.Caption = "Done";
            this.imgButtonDone.CaptionAtBottom = false;
            this.imgButtonDone.ImageOff = null;
            this.imgButtonDone.ImageOn = null;
            this.imgButtonDone.Location = new System.Drawing.Point(443, 355);
            this.imgButtonDone.Name = "imgButtonDone";
            this.imgButtonDone.ShowFocusRect = false;
            this.imgButtonDone.Size = new System.Drawing.Size(100, 25);
            this.imgButtonDone.TabIndex = 8;
            this.imgButtonDone.Click += new System.EventHandler(this.imgButtonDone_Click);
            // 
            // FrmExportContacts
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(657, 394);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.imgButtonDone);
            this.Controls.Add(this.PanelContactTree);
            this.Controls.Add(this.imgButtonCancel);
            this.Controls.Add(this.imgButtonExport);
            this.Controls.Add(this.PanelExportContact);
            this.DockPadding.Top = 24;
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmExportContacts";
            this.Text = "FrmExportContacts";
            this.Closed += new System.EventHandler(this.FrmExportContacts_Closed);
            this.Controls.SetChildIndex(this.PanelExportContact, 0);
            this.Controls.SetChildIndex(this.imgButtonExport, 0);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
            this.Controls.SetChildIndex(this.PanelContactTree, 0);
            this.Controls.SetChildIndex(this.imgButtonDone, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.PanelExportContact.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgExportContacts)).EndInit();
            this.PanelContactTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		
        #region " Local Functions "

        /// <summary>
        /// Method to perform Group Check in TreeNode Selection
        /// </summary>
        private void CheckNestedContacts(TreeNode tnodeContact, bool bChecked)
        {
            // Cascades only downward: checking a group sets every descendant to the same state,
            // while changing a child leaves its parent unchanged.
            foreach (TreeNode tn in tnodeContact.Nodes)
            {
                tn.Checked = bChecked;
                CheckNestedContacts(tn, bChecked);
            }
        }


        /// <summary>
        /// Method to Fill ADOData to the Grid
        /// </summary>
        private void FillGrid(Contact objContact)
        {
             // A null contact yields a null table, which clears the grid. Otherwise the table is
             // bound, and the column style is built only on the first call.
             string strCaption = DATATABLECAPTION;
            System.Data.DataTable dtTable = ConvertObjecttoDataTable(objContact, strCaption);
            if( dtTable!=null)
                dgExportContacts.DataSource = dtTable;
            else
            {
                dgExportContacts.DataSource = null;
                return;
            }
            // The table style is matched by MappingName, so once it exists, later tables with the
            // same caption reuse it and it is not added twice.
            if (dgExportContacts.TableStyles.Count > 0) return;
            DataGridTextBoxColumn  TextCol;
            DataGridTableStyle GridTabStyl = new DataGridTableStyle();

            GridTabStyl.MappingName = strCaption;
            GridTabStyl.GridLineStyle = DataGridLineStyle.Solid;
            GridTabStyl.RowHeadersVisible = false;
            GridTabStyl.BackColor = GUIContext.ActiveSkin.COLORS_BACK_GRID;
            TextCol = new DataGridTextBoxColumn();
            TextCol.MappingName = "Attribute";
            TextCol.HeaderText = GUIContext.ActiveLang.getString(Common.Property);
            TextCol.Width = 120;
            TextCol.ReadOnly = true;
            TextCol.TextBox.BackColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;
            TextCol.TextBox.Font = GUIContext.ActiveSkin.FONTS_GRID; 
            GridTabStyl.GridColumnStyles.Add(TextCol);
            TextCol = new DataGridTextBoxColumn();
            TextCol.MappingName = "Value";
            TextCol.HeaderText = GUIContext.ActiveLang.getString(Common.Property);
            TextCol.Width = 270;
            TextCol.ReadOnly = true;
            TextCol.TextBox.BackColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;
            GridTabStyl.GridColumnStyles.Add(TextCol);
            dgExportContacts.TableStyles.Add(GridTabStyl);
        }

		/// <summary>
		/// Lists the contact's public fields by reflection, one Attribute/Value row per field, with
		/// underscores in names shown as spaces.
		/// </summary>
		private  DataTable ConvertObjecttoDataTable(Contact objContact, string strCaption)
		{
			if(objContact==null)
				return null;
			FieldInfo[] ContactFieldInfo;
			int FieldCount;
			ContactFieldInfo=objContact.GetType().GetFields();
			FieldCount = ContactFieldInfo.Length;
			DataTable dtgContact = new DataTable(strCaption);			
			DataRow[] dr = new DataRow[FieldCount];
			DataRow drTempContact =null;
			dtgContact.Columns.Add("Attribute");
			dtgContact.Columns.Add("Value");
			for(int i = 0 ; i <= FieldCount - 1 ; i++)
			{
				// Skips every Int32 field and any field named ID. For fields Contact_Name,
				// Phone_Number and an int ID, the rows are blank, "Contact Name", blank, "Phone
				// Number".
				if(ContactFieldInfo[i].FieldType !=  System.Type.GetType("System.Int32") && ContactFieldInfo[i].Name.ToString().Trim()!="ID")
				{
					// Puts an empty spacer row before each field row. The row is built inside
					// AddBlankGridRow, so drTempContact here is only overwritten on the next line.
					AddBlankGridRow (drTempContact, dtgContact);
					drTempContact = dtgContact.NewRow();
					drTempContact["Attribute"] = ((MemberInfo)ContactFieldInfo[i]).Name.Replace("_"," ");
					drTempContact["Value"] = ContactFieldInfo[i].GetValue(objContact);
					dtgContact.Rows.Add(drTempContact);
				}
			}
			return dtgContact;
		}

		/// <summary>
		/// The row is created and added to dtContact here; assigning the parameter has no effect on
		/// the caller's variable.
		/// </summary>
		private void AddBlankGridRow(DataRow drTempContact,DataTable dtContact)
		{
			drTempContact = dtContact.NewRow();
			drTempContact["Attribute"] = "";
			drTempContact["Value"] = "";
			dtContact.Rows.Add(drTempContact);
		}
        /// <summary>
        /// Method to Initialize Form Controls with Label from Language File
        /// </summary>
		private void InitControls()
		{
            GUIFuncLib.initDialogImages(this , true );		
			this.Text = GUIImportExport.IMPORTEXPORTITLE;

            GUIFuncLib.initImgButton2(imgButtonDone);
            GUIFuncLib.initImgButton2(imgButtonCancel);
            GUIFuncLib.initImgButton2(imgButtonExport);
            imgButtonCancel.Caption = "&" + GUIImportExport.CANCELBUTTON;
            imgButtonExport.Caption = "&" + GUIImportExport.EXPORTBUTTON;
            imgButtonDone.Caption = "&" + GUIImportExport.DONEBUTTON;
            this.imgButtonCancel.Font = this.imgButtonExport.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
            PanelExportContact.BorderColor = PanelContactTree.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_CONTROL;            

            this.dgExportContacts.Font = this.tvwContacts.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            this.dgExportContacts.CaptionText = GUIImportExport.CONTACTSLIST;
            this.dgExportContacts.BackgroundColor = GUIContext.ActiveSkin.COLORS_BACK_GRID;
            this.dgExportContacts.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
            this.dgExportContacts.FlatMode = true;
            this.lblMessage.Font = this.lblTreeLoading.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Text = GUIContext.ActiveLang.getString(Common.ExportContact_ExportinProgress);
		}

        /// <summary>
        /// Method to Make Collection of Contacts for Exporting which are selected
        /// </summary>
        private void MakeContactsCollection(ContactType objContactType, TreeNode tnodeContact)
        {
            // Only the children of the given node are inspected, never the node itself. Nodes with
            // a null Tag, such as groups, are walked into but not added. Every Tag that is present
            // is assumed to be a Contact.
            foreach (TreeNode tn in tnodeContact.Nodes)
            {
                if (tn.Checked)
                    if (tn.Tag != null)
                        objContactType.AddContact((Contact)tn.Tag);
                MakeContactsCollection(objContactType, tn);
            }
        }
        #endregion       

        #region " UI Events "

        private void imgButtonCancel_Click(object sender, System.EventArgs e)
        {
            // Ends a running export before the form closes, so the worker thread does not keep
            // going after the dialog is gone.
            if(GUIImportExport.ExportContactsThread!=null && GUIImportExport.ExportContactsThread.IsAlive)
                GUIImportExport.ExportContactsThread.Abort();
            Close();
        }

        private void imgButtonDone_Click(object sender, System.EventArgs e)
        {
            if(GUIImportExport.ExportContactsThread!=null && GUIImportExport.ExportContactsThread.IsAlive)
                GUIImportExport.ExportContactsThread.Abort();
            Close();
        }

        /// <summary>
        /// Only nodes carrying a Contact in Tag update the preview. Selecting a group leaves the
        /// grid showing the last contact.
        /// </summary>
        private void tvwContacts_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if(e.Node.Tag !=null)
                FillGrid ((Contact)e.Node.Tag);
        }

        private void tvwContacts_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Called for each node whose check state changes, including the children that
            // CheckNestedContacts sets.
            CheckNestedContacts(e.Node, e.Node.Checked);
        }

        /// <summary>
        /// Method to Initialize Phone Book Memory to Normal Memory so that
        /// during saving of contact to SIM should not merge to Phone
        /// </summary>
        private bool InitializePhoneBookMemory()
        {
            try
            {
                if (GUIContext.AppConManager.HasSIMCapability)
                {
                    int pInt = GUIContext.AppConManager.SetPhoneBookMemory("SM");
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private void imgButtonExport_Click(object sender, System.EventArgs e)
        {
            objContactTypeAsync = new ContactType();
            // The collection is built from the first root node, so contacts under any other root
            // node are never exported.
            if (tvwContacts.Nodes.Count == 0) return;
            MakeContactsCollection(objContactTypeAsync, tvwContacts.Nodes[0]);
            if (objContactTypeAsync.contacts.Length == 0)
            {
                DisplayMessage.Show(GUIImportExport.ATLEASTONECONTACT, GUIImportExport.IMPORTEXPORTITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            if (FrmExportContacts.Category == ImportExportContactCategory.FROMFILE)
            {
                IFile objIFile = objImportExportWizard ;
                string strFilePath = GUIImportExport.OpenFileDialog(WizardType.Export);
                // An empty path means the file dialog returned no file, and the export stops
                // before any control is disabled.
                if (strFilePath == "") return;
                objIFile.Path = strFilePath;
            }

            // Export and Done stay disabled until EndProcess enables them again, which happens on
            // both the success and the failure path.
            lblMessage.Visible = true;
            this.imgButtonDone.Enabled = false;
            this.imgButtonExport.Enabled = false;
            ImplementSaveContactAsync();
        }

        private void FrmExportContacts_Closed(object sender, System.EventArgs e)
        {
            if(GUIImportExport.ExportContactsThread!=null && GUIImportExport.ExportContactsThread.IsAlive)
                GUIImportExport.ExportContactsThread.Abort();
            GUIContext.AppConStatus.Resume();
        }
    #endregion
		
		/// <summary>
		/// Suspend is run through the delegate's BeginInvoke, so the constructor does not wait for
		/// it, and the result is never collected.
		/// </summary>
		private void SuspendThread()
		{
            ThreadSuspend ProgDelegate = new ThreadSuspend(SuspendActiceStatus); 
            IAsyncResult objResult = ProgDelegate.BeginInvoke(null, null);
		}

        private void SuspendActiceStatus()
        {
            GUIContext.AppConStatus.Suspend();
        }

        /// <summary>
        /// Method to End Export Process 
        /// </summary>
		private void EndProcess()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ExportContactAsync(EndProcess));
                return;
            }
            lblMessage.Visible = false;
            this.imgButtonExport.Enabled = true;
            this.imgButtonDone.Enabled = true;
            if (bExportSucceeded)
                DisplayMessage.Show(GUIImportExport.EXPORTSUCCESS, GUIImportExport.IMPORTEXPORTITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            if (FrmExportContacts.Category == ImportExportContactCategory.FROMSIM)
            {
                if (strSIMExportErrorString.ToString().Trim() != "")
                {
                    FrmShowSIMContactsStatus objSIMContactsStatus = new FrmShowSIMContactsStatus();
                    GUIFuncLib.initFormImages(objSIMContactsStatus , true );
                    objSIMContactsStatus.txtErrorString.Text = strSIMExportErrorString;
                    objSIMContactsStatus.StartPosition = FormStartPosition.CenterParent;
                    objSIMContactsStatus.ShowDialog();
                    objSIMContactsStatus.Dispose();
                    objSIMContactsStatus = null;
                }            
            }
		}
		
        private void ImplementSaveContactAsync()
        {
            strSIMExportErrorString = "";
            bExportSucceeded = false;
            GUIImportExport.ExportContactsThread = new Thread(new ThreadStart(StartProcess));
            GUIImportExport.ExportContactsThread.Start();
        }


		
        /// <summary>
        /// Method to Start Process of Contacts Collection which are to be Exported
        /// </summary>
   	    private void StartProcess()
		{              
            // Every exception thrown here is swallowed, and control falls through to the failure
            // message followed by EndProcess.
            try
            {
                bool bIsExportSuccess = false;
                bool bCanExport = true;
                if (FrmExportContacts.Category == ImportExportContactCategory.FROMOUTLOOK)
                {
                    IOutlook objIOutlook = objImportExportWizard;

                    // For Outlook, the export is called off when CanExport reports false, or when
                    // the folder is missing and cannot be created.
                    if (!objIOutlook.CanExport())
                        bCanExport = false;
                    else if (!objIOutlook.IsFolderExists(strFolderName))//Check Folder Exists or Create new folder
                    {
                        objIOutlook.NewFolderName = strFolderName;
                        if (!objIOutlook.CreateFolder())
                            bCanExport = false;
                    }
                }

                if (bCanExport)
                {
                    // CSV and Outlook go through the wizard, whose path was set in the click
                    // handler. The SIM path runs only if the modem queries succeed, and starts
                    // numbering from the SIM's current contact count.
                    if (FrmExportContacts.Category == ImportExportContactCategory.FROMOUTLOOK || FrmExportContacts.Category == ImportExportContactCategory.FROMFILE)
                        bIsExportSuccess = objImportExportWizard.ExportContacts(objContactTypeAsync, Category);
                    else if (FrmExportContacts.Category == ImportExportContactCategory.FROMSIM)
                    {
                        if (InititizeModemParameters())
                            bIsExportSuccess = ExportContactstoSIM(objContactTypeAsync, ImportExport.uintCurrentContactsSIMHas);
                    }
                }
                if (bIsExportSuccess)
                {
                    bExportSucceeded = true;
                    EndProcess();
                    return;
                }
            }
            catch (Exception)
            {
            }
			// Shown when the export returned false or threw, and also when Category matches none
			// of the branches.
			DisplayMessage.Show(GUIImportExport.EXPORTFAILED, GUIImportExport.IMPORTEXPORTITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            EndProcess();
		}

        /// <summary>
        /// Method to Initialize Modem Parameters like Contact Max Supported 
        /// with phone number and contact name to save in phone
        /// </summary>
        private bool InititizeModemParameters()
        {
            // Queries the "GPRS" device in order: the contact list, then the description limit,
            // then the maximum count. Each must return 0, except that the list query may also
            // return 10116. With no device found, the method returns true without any query.
            try
            {
                GallaRia.DotNet.Safari.Management.Device pnwGSM = GUIFuncLib.getDevWrapper("GPRS");
                if (pnwGSM != null)
                {
                    int pInt = 0;
                    pInt = ((IContacts)pnwGSM).GetListofContacts();
                    if (pInt != 0 && pInt != 10116) return false;
                    if (((IContacts)pnwGSM).GetContactsDescLimit() != 0) return false;
                    if (((IContacts)pnwGSM).GetMaximumContactsLimit() != 0) return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }
        private void StartThread()
        {
            ImplementSaveContactAsync();
        }

        private void LoadingContacts()
        {
            lblTreeLoading.Visible = true ;
            if (this.Visible) Application.DoEvents();
            GUIImportExport.LoadContactsTree(tvwContacts);
            lblTreeLoading.Visible = false;
            tvwContacts.Visible = true;
        }

        /// <summary>
        /// Slots are numbered on from the SIM's current count. With 5 contacts already on the SIM,
        /// the first accepted contact is saved at 6 and the next at 7. A rejected contact does not
        /// use up a slot number.
        /// </summary>
        private bool ExportContactstoSIM(ContactType objContactType, uint uintSIMContactMaxNumber)
        {           
            GallaRia.DotNet.Safari.Management.Device pnwGSM = GUIFuncLib.getDevWrapper("GPRS");
            try
            {
                int pSaveCInt;
                uint MaxContactCount = uintSIMContactMaxNumber;
                foreach (Contact objContactSel in objContactType.contacts)
                {
                    // The capacity check is given the count before the increment. A save failure,
                    // returned or thrown, stops the loop and makes the whole export report
                    // failure.
                    if (MakeContactError(objContactSel, MaxContactCount))
                    {
                        MaxContactCount += 1;
                        pSaveCInt = ((IContacts)pnwGSM).SaveContact(MaxContactCount, objContactSel.Phone_Number.Replace(" ", "").ToString(), objContactSel.Contact_Name);
                        if (pSaveCInt != 0) return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Show to Export Operation
        /// Where Failed due to some reason, Are listed
        /// </summary>
        private bool MakeContactError(Contact objContactSel, uint uintMaxContactsSupported)
        {
            // Returns true when the contact may be written. Otherwise it appends one line to
            // strSIMExportErrorString and returns false.
            int iret = 0;
            string  strErrorName ="";
            // Being found on the SIM already only adds a note to the message. It never sets iret,
            // so on its own it does not block the save.
            if (CompareSIMContact(objContactSel))
                strErrorName += GUIContext.ActiveLang.getString(Common.ExportContacts_AlreadyExists);
            // The message is never empty from here on, so the decision at the end rests only on
            // iret.
            strErrorName = strErrorName + objContactSel.Contact_Name + "[" + objContactSel.Phone_Number.ToString() + "] -> ";
            // A name longer than the SIM's name limit is rejected. For example, with a limit of
            // 14, a trimmed name of 20 characters gives ",<overflow text>" and iret = 1.
            if (objContactSel.Contact_Name.ToString().Trim().Length > ImportExport.uintContactMaxNameLengthSIMSupport)
            {
                strErrorName = strErrorName + "," + GUIContext.ActiveLang.getString(Common.ExportContacts_CN_Overflow);
                iret = 1;
            }

            if (objContactSel.Phone_Number.ToString().Trim().Length > ImportExport.uintContactMaxPhoneLengthSIMSupport)
            {
                strErrorName = strErrorName + "," + GUIContext.ActiveLang.getString(Common.ExportContacts_CP_Overflow);
                iret = 1;
            }
            // The contact is rejected when the running slot count reaches the SIM's total
            // capacity.
            if (uintMaxContactsSupported >= ImportExport.uintTotalContactsSIMHas)//No More Contacts space
            {
                strErrorName = strErrorName + "," + GUIContext.ActiveLang.getString(Common.ExportContacts_SIM_Overflow);
                iret = 1;
            }
            if (strErrorName.Trim() != "" && iret==1)
            {
                // Ends each rejected contact's entry with a carriage return and line feed, so the
                // status dialog shows one contact per line.
                strErrorName = strErrorName + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                strSIMExportErrorString = strSIMExportErrorString + strErrorName;
                return false;
            }
            else
                return true;


        }

        /// <summary>
        /// for Information for Export operation,duplicate contacts all listed
        /// </summary>
        private bool CompareSIMContact(Contact objContactSel)
        {
            // A duplicate needs both the name and the phone number to match exactly. With no SIM
            // list loaded, no contact counts as a duplicate.
            if (ImportExport.objSIMContact == null)
                return false;
            foreach (Contact objSIMContact in ImportExport.objSIMContact.contacts)
            {
                if (objContactSel.Contact_Name.ToString() == objSIMContact.Contact_Name.ToString() &&
                     objContactSel.Phone_Number.ToString() == objSIMContact.Phone_Number.ToString())
                    return true;
            }
            return false;
        }       
    }
}
