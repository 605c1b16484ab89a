/*
 * Shows the stored phone book as a tree of contacts grouped under source nodes, and lets the user
 * view, edit, add and delete them in a two-column grid. Selecting a contact node fills the grid
 * from the Contact's public fields through reflection. The Update button reads fixed grid rows
 * back into a new Contact, validates it and writes it through a deserialize, modify and save cycle
 * on ImportExportWizard. The m_bNewContact flag decides whether that button updates the selected
 * contact or adds one to the user-defined group. A separate worker-thread path exports the
 * contacts in objContactTypeAsync to the destination chosen by the static Category, and collects
 * SIM rejections in strSIMExportErrorString for display at the end. The application connection
 * status is suspended while the window is open and resumed when it closes.
 */
using System;
using System.Threading;
using System.Text.RegularExpressions;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Menus;
using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmPhoneBook : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		/// <summary>
		/// Outlook folder name that StartProcess checks for, and creates if needed, before
		/// exporting to the Outlook category.
		/// </summary>
		private const string strFolderName = "ZAFARI";
		/// <summary>
		/// Name given to the grid DataTable. FillGrid's table style maps to it by this name, so one
		/// style serves every table it builds.
		/// </summary>
		private const string DATATABLECAPTION = "ContactsList"; 
		private System.Windows.Forms.DataGrid dgExportContacts;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel PanelExportContact;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonExport;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.TreeView tvwContacts;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel PanelContactTree;
		private System.Windows.Forms.Label lblTreeLoading;
		private System.Windows.Forms.Label lblMessage;
		/// <summary>
		/// Static, so every instance of this form and the export thread see the same destination.
		/// StartProcess reads it to choose Outlook, File or SIM.
		/// </summary>
		public static ImportExportContactCategory Category = default(ImportExportContactCategory);
		private GallaRia.DotNet.Safari.Modules.ImportExportWizard objImportExportWizard = null;
		/// <summary>
		/// Source of the contacts that StartProcess passes to the export calls.
		/// </summary>
		private GallaRia.DotNet.Safari.Modules.ContactType objContactTypeAsync = null ;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonDone;
		/// <summary>
		/// Accumulates one CR LF-terminated line per rejected SIM contact. EndProcess shows it when
		/// the category is SIM and it is not blank.
		/// </summary>
		string strSIMExportErrorString = "";
		private PopupMenu popMenuContacts;
		private MenuCommand menuCommandNew;
		private MenuCommand menuCommandDelete;
		/// <summary>
		/// True while the grid holds a blank contact being created. imgButtonDone_Click uses it to
		/// choose between saving a new contact and updating the selected one.
		/// </summary>
		bool m_bNewContact = false;

		private delegate void ExportContactAsync();
		private DataTable dtContact;
		

		/// <summary>
		/// Lets SuspendThread run SuspendActiceStatus through BeginInvoke on a thread-pool thread.
		/// </summary>
		private delegate void ThreadSuspend();
		private System.ComponentModel.Container components = null;

		public FrmPhoneBook()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Skin and captions are applied before the tree loads, so the loading label already
			// uses the skin font.
			InitControls();			
			// Loading runs synchronously in the constructor. The wizard below is created
			// afterwards and is only needed by later save, update, delete and export calls.
			LoadingContacts();
			objImportExportWizard = new GallaRia.DotNet.Safari.Modules.ImportExportWizard(GUIImportExport.PhoneBookPath);
			
			menuCommandNew = new MenuCommand("&"+ GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.NewContact ));
			menuCommandNew.Click += new EventHandler (menuCommandNew_Click);
			 
			menuCommandDelete = new MenuCommand("&"+ GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.DeleteContact ));
			menuCommandDelete.Click += new EventHandler (menuCommandDelete_Click);
			// Delete stays off until tvwContacts_MouseDown finds a contact node under a
			// right-click.
			menuCommandDelete.Enabled  = false;

			popMenuContacts = new PopupMenu();
			popMenuContacts.MenuCommands.Add(menuCommandNew);
			popMenuContacts.MenuCommands.Add(menuCommandDelete);
			// Suspends the connection status for as long as the window is open;
			// FrmPhoneBook_Closed resumes it.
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
			this.PanelExportContact.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rectangle;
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
			this.dgExportContacts.FlatMode = true;
			this.dgExportContacts.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgExportContacts.HeaderFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgExportContacts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgExportContacts.Location = new System.Drawing.Point(7, 6);
			this.dgExportContacts.Name = "dgExportContacts";
			this.dgExportContacts.Size = new System.Drawing.Size(402, 291);
			this.dgExportContacts.TabIndex = 0;
			this.dgExportContacts.CurrentCellChanged += new System.EventHandler(this.dgExportContacts_CurrentCellChanged);
			// 
			// imgButtonExport
			// 
			this.imgButtonExport.AutoSize = false;
			this.imgButtonExport.Caption = "New";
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
			this.imgButtonCancel.Location = new System.Drawing.Point(551, 355);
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
			this.PanelContactTree.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rectangle;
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
			this.tvwContacts.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tvwContacts.FullRowSelect = true;
			this.tvwContacts.HideSelection = false;
			this.tvwContacts.ImageIndex = -1;
			this.tvwContacts.Location = new System.Drawing.Point(8, 5);
			this.tvwContacts.Name = "tvwContacts";
			this.tvwContacts.SelectedImageIndex = -1;
			this.tvwContacts.Size = new System.Drawing.Size(201, 294);
			this.tvwContacts.TabIndex = 1;
			this.tvwContacts.Visible = false;
			this.tvwContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwContacts_MouseDown);
			this.tvwContacts.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwContacts_AfterCheck);
			this.tvwContacts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwContacts_AfterSelect);
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Location = new System.Drawing.Point(192, 359);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(157, 21);
			this.lblMessage.TabIndex = 5;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.lblMessage.Visible = false;
			// 
			// imgButtonDone
			// 
			this.imgButtonDone.AutoSize = false;
			this.imgButtonDone.Caption = "Update";
			this.imgButtonDone.CaptionAtBottom = false;
			this.imgButtonDone.Enabled = false;
			this.imgButtonDone.ImageOff = null;
			this.imgButtonDone.ImageOn = null;
			this.imgButtonDone.Location = new System.Drawing.Point(443, 355);
			this.imgButtonDone.Name = "imgButtonDone";
			this.imgButtonDone.ShowFocusRect = false;
			this.imgButtonDone.Size = new System.Drawing.Size(102, 25);
			this.imgButtonDone.TabIndex = 8;
			this.imgButtonDone.Click += new System.EventHandler(this.imgButtonDone_Click);
			// 
			// FrmPhoneBook
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.ClientSize = new System.Drawing.Size(657, 394);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.imgButtonDone);
			this.Controls.Add(this.PanelContactTree);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonExport);
			this.Controls.Add(this.PanelExportContact);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmPhoneBook";
			this.Text = "FrmExportContacts";
			this.Closed += new System.EventHandler(this.FrmPhoneBook_Closed);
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
		/// <summary>
		/// Recursively sets every descendant of the node to the same checked state, depth first.
		/// </summary>
		private void CheckNestedContacts(TreeNode tnodeContact , bool bChecked)
		{
			foreach(TreeNode tnodeChild in tnodeContact.Nodes)
			{
				tnodeChild.Checked = bChecked ;
				CheckNestedContacts(tnodeChild , bChecked); 
			}
		}
		/// <summary>
		/// Rebuilds dtContact from the contact and binds it. The table style is created only on the
		/// first call, because later tables carry the same name and reuse it.
		/// </summary>
		private void FillGrid(Contact objContact)
		{
			
			string strCaption = DATATABLECAPTION;
			dtContact = ConvertObjecttoDataTable(objContact, strCaption);
			if(null != dtContact)
				dgExportContacts.DataSource = dtContact;
			else 
			{
				// A null contact clears the grid and skips styling.
				dgExportContacts.DataSource = null; 
				return ;
			}
			// Stops the bound view from offering an extra new row below the contact fields.
			dtContact.DefaultView.AllowNew = false;
			if(dgExportContacts.TableStyles.Count > 0 ) return ;
			DataGridTableStyle  TextStyle = new DataGridTableStyle ();
			TextStyle.MappingName = strCaption;
			TextStyle.GridLineStyle = DataGridLineStyle.Solid;
			TextStyle.RowHeadersVisible = false;
			TextStyle.BackColor  = GUIContext.ActiveSkin.COLORS_BACK_GRID;
			DataGridTextBoxColumn txtboxColumn ;
			txtboxColumn = new DataGridTextBoxColumn();
			txtboxColumn.MappingName = "Attribute";
			txtboxColumn.HeaderText = "Attribute";
			txtboxColumn.Width = 140;
			// Attribute names are display labels only; editing is confined to the Value column.
			txtboxColumn.ReadOnly = true;
			txtboxColumn.TextBox.BackColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;
			txtboxColumn.TextBox.Font = GUIContext.ActiveSkin.FONTS_GRID;

			TextStyle.GridColumnStyles.Add(txtboxColumn);
			
			txtboxColumn = new DataGridTextBoxColumn();
			txtboxColumn.MappingName = "Value";
			txtboxColumn.HeaderText = "Attribute";
			txtboxColumn.Width = 250;
			txtboxColumn.ReadOnly = false;
			txtboxColumn.TextBox.BackColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;
			// Typing in each value is limited to 70 characters.
			txtboxColumn.TextBox.MaxLength =70;
			txtboxColumn.TextBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
			txtboxColumn.TextBox.KeyPress  += new KeyPressEventHandler (TextBox_KeyPress);
			TextStyle.GridColumnStyles.Add(txtboxColumn);
			dgExportContacts.TableStyles.Add(TextStyle);
		}

		private void TextBox_KeyDown(object sender,System.Windows.Forms.KeyEventArgs e)
		{
			
		}
		/// <summary>
		/// Allows typing only in value rows 1, 3, 5 and 7, the ones ConvertDataTabletoObject reads
		/// back. Setting Handled swallows the key in the blank spacer rows 0, 2, 4 and 6 and in any
		/// row past 7.
		/// </summary>
		private void TextBox_KeyPress(object sender,System.Windows.Forms.KeyPressEventArgs  e)
		{
			
			
			switch(dgExportContacts.CurrentCell.RowNumber)
			{
				case 0:
				{
					break;
				}
				case 2:
				{
					break;
				}
				case 4:
				{
					break;
				}
					
				case 6:
				{
					break;
				}
				default:
				{
					// Odd rows up to 7 return without handling, so the key reaches the text box.
					// Row 8 and beyond fall through and are blocked.
					if(dgExportContacts.CurrentCell.RowNumber <= 7) return ;
					break;
				}
			}
			e.Handled = true;
		}
		/// <summary>
		/// Reads the grid back by position. ConvertObjecttoDataTable puts a blank row before each
		/// field, so fields land on odd rows, and rows 1, 3, 5 and 7 are taken as Email, Company
		/// Name, Contact Name and Phone Number. These indices must follow the order in which that
		/// method emits the Contact's fields. Other fields, including ID and Type, come back unset
		/// and callers fill them.
		/// </summary>
		private Contact ConvertDataTabletoObject()
		{
			Contact objContact = new Contact();

			for(int iCount =0 ; iCount < dtContact.Rows.Count ; iCount++)
			{
				
				if(iCount ==1)
					objContact.Email = dtContact.Rows[iCount].ItemArray.GetValue(1).ToString() ;
				if(iCount == 3)
					objContact.Company_Name = dtContact.Rows[iCount].ItemArray.GetValue(1).ToString() ;
				if(iCount == 5)
					objContact.Contact_Name = dtContact.Rows[iCount].ItemArray.GetValue(1).ToString() ;
				if(iCount == 7)
					objContact.Phone_Number = dtContact.Rows[iCount].ItemArray.GetValue(1).ToString() ;
			
			}
			return objContact;
		}

		/// <summary>
		/// Lists every public field of the contact, except Int32 fields and the field named ID, as
		/// an Attribute/Value pair. Underscores in the name are replaced with spaces and a null
		/// value is shown as empty text. Example: string fields Email, Company_Name, Contact_Name
		/// and Phone_Number in that order yield eight rows: blank, Email, blank, Company Name,
		/// blank, Contact Name, blank, Phone Number. It also assigns dtContact, so the returned
		/// table is the one the form holds.
		/// </summary>
		private DataTable ConvertObjecttoDataTable(Contact objContact, string strCaption)
		{
			if(null == objContact) return null ;
			System.Reflection.FieldInfo [] objFieldInfo = objContact.GetType().GetFields();
			int iFieldInfoLength = objFieldInfo.Length;
			dtContact = new DataTable(strCaption);
			
			DataRow [] drRows  = new DataRow[iFieldInfoLength];
			DataRow drTempContact = null ;
			dtContact.Columns.Add(new DataColumn("Attribute"));
			dtContact.Columns.Add(new DataColumn("Value"));
			 
			for(int iCount = 0 ; iCount <= iFieldInfoLength-1 ; iCount++ )
			{
				if(objFieldInfo[iCount].FieldType != System.Type.GetType("System.Int32") && objFieldInfo[iCount].Name.ToString().Trim() != "ID")
				{
					// The spacer goes in before each field row, giving the even/odd layout that
					// the key filter and the reader depend on.
					AddBlankGridRow(drTempContact, dtContact);
					drTempContact = dtContact.NewRow() ;
					drTempContact["Attribute"] = objFieldInfo[iCount].Name.Replace("_", " ");
					drTempContact["Value"] = objFieldInfo[iCount].GetValue(objContact)== null ? "":objFieldInfo[iCount].GetValue(objContact);
					dtContact.Rows.Add(drTempContact);

				}
	
				
			}
			return dtContact;
		}
		/// <summary>
		/// Appends an empty Attribute/Value row. The row argument is overwritten locally, so the
		/// caller's variable is unaffected.
		/// </summary>
		private void AddBlankGridRow(DataRow drTempContact, DataTable dtContact)
		{
			drTempContact = dtContact.NewRow();
			drTempContact.RejectChanges();
			drTempContact.CancelEdit();
			drTempContact["Attribute"] ="" ;
			drTempContact["Value"] = "";
			dtContact.Rows.Add(drTempContact);
		
		}
		private void InitControls()
		{
			GUIFuncLib.initDialogImages (this, true);
			this.Text =  GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.PhoneBook);
			GUIFuncLib.initImgButton2 (this.imgButtonDone );
			GUIFuncLib.initImgButton2 (this.imgButtonCancel );
			GUIFuncLib.initImgButton2 (this.imgButtonExport );
			
			// Captions get a leading ampersand so the following letter acts as the keyboard
			// mnemonic.
			imgButtonCancel.Caption="&" + GUIImportExport.CANCELBUTTON;
			imgButtonExport.Caption="&"+ GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.New );
			imgButtonDone.Caption="&"+ GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.Update );
			imgButtonCancel.Font = imgButtonExport.Font =  GUIContext.ActiveSkin.FONTS_CONTROL;
			PanelExportContact.BorderColor = PanelContactTree.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_CONTROL;
			dgExportContacts.Font = tvwContacts.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			dgExportContacts.CaptionText = GUIImportExport.CONTACTSLIST ;
			dgExportContacts.BackgroundColor = GUIContext.ActiveSkin.COLORS_BACK_GRID;
			dgExportContacts.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			dgExportContacts.FlatMode  = true;
			lblMessage.Font = lblTreeLoading.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblMessage.ForeColor = Color.White;
			
		}


		/// <summary>
		/// Walks the tree depth first and adds every checked node that carries a Contact in its Tag
		/// to the given collection. Group nodes with no Tag are skipped, but their children are
		/// still visited.
		/// </summary>
		private void MakeContactsCollection(GallaRia.DotNet.Safari.Modules.ContactType objContactType , 
			System.Windows.Forms.TreeNode tnodeContact)
		{
			foreach(TreeNode tnodeChild in tnodeContact.Nodes)
			{
				if(tnodeChild.Checked == true && tnodeChild.Tag != null)
				objContactType.AddContact((Contact) tnodeChild.Tag);
				MakeContactsCollection(objContactType , tnodeChild); 
			}
		}

		/// <summary>
		/// Picks the collection inside the deserialized list that matches the selected node's
		/// parent text. Any text other than OUTLOOK, FILE or SIM falls back to the user-defined
		/// collection. It needs a selected node with a parent, otherwise it throws.
		/// </summary>
		private GallaRia.DotNet.Safari.Modules.ContactType GetContactType(GallaRia.DotNet.Safari.Modules.ContactsList objContactsList)
		{
			GallaRia.DotNet.Safari.Modules.ContactType objContactType = null ;
			switch(tvwContacts.SelectedNode.Parent.Text)
			{
				case "OUTLOOK":
				{
					objContactType = objContactsList.objOUTLOOK;
					break;
				}
				case "FILE":
				{
					objContactType = objContactsList.objFILE ;
					break;
				}
				case "SIM":
				{
					objContactType = objContactsList.objSIM ;
					break;
				}
				case "USER-DEFINED":
				{
					objContactType = objContactsList.objUserDefined;
					break; 
				}
				default:
				{
					objContactType = objContactsList.objUserDefined;
					break;
				}
			}
			return objContactType; 
		}

		/// <summary>
		/// Delete, update and save-new follow the same cycle: deserialize the whole stored list,
		/// change one collection, then hand the list to IsImportSuccessfull. An exception or a
		/// false result from IsImportSuccessfull gives false.
		/// </summary>
		private bool DeleteContact(Contact objContact)
		{
			try
			{
				
				GallaRia.DotNet.Safari.Modules.ContactsList objContactsList = objImportExportWizard.DeserializeContacts();
				// Exceptions here, such as those from having no selected node, are caught and
				// reported as false.
				ContactType objContactType = GetContactType(objContactsList);
				objContactType.RemoveContact(objContact); 

				if(objImportExportWizard.IsImportSuccessfull(objContactsList))
					return true ;
			}
			catch(Exception)
			{
				return false; 
			}
			return false; 
		}	

		private bool UpdateContact(Contact objContact)
		{
			try
			{
				
				GallaRia.DotNet.Safari.Modules.ContactsList objContactsList = objImportExportWizard.DeserializeContacts();
				ContactType objContactType = GetContactType(objContactsList);
				// The contact arrives with its original ID and Type already copied in by
				// imgButtonDone_Click.
				objContactType.UpdateContact(objContact); 

				if(objImportExportWizard.IsImportSuccessfull(objContactsList))
					return true ;
			}
			catch(Exception)
			{
				return false; 
			}
			return false; 
		}		
		private bool SaveNewContact(Contact objContact)
		{
			try
			{
				
				GallaRia.DotNet.Safari.Modules.ContactsList objContactsList = objImportExportWizard.DeserializeContacts();
				// New contacts always go to the user-defined collection, whatever node is
				// selected.
				ContactType objContactType = objContactsList.objUserDefined;
				objContactType.AddContact(objContact); 

				if(objImportExportWizard.IsImportSuccessfull(objContactsList))
					return true ;
			}
			catch(Exception)
			{
				return false; 
			}
			return false; 
		}		
		/// <summary>
		/// Puts the grid into new-contact mode with an empty Contact, and swaps the enabled states
		/// of the New and Update buttons.
		/// </summary>
		private void NewContact()
		{
				dgExportContacts.CaptionText = GUIImportExport.CONTACTSLIST + " -> New Contact ";
				FillGrid( new Contact());
				m_bNewContact = true;
				imgButtonDone.Enabled = true ;
				imgButtonExport.Enabled = false ;
		}

		#region Validations.

		/// <summary>
		/// Shows a message and returns false at the first failing rule: name required, phone
		/// required, and e-mail optional but checked by pattern when present. Each field is
		/// compared after trimming, so whitespace alone counts as empty.
		/// </summary>
		private bool ValidFormControls(Contact objValidateContact)
		{
			#region Name Validation.
			
			if(objValidateContact.Contact_Name.Trim() == "")
			{
				 DisplayMessage.Show( GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.ContactNameMust) ,
					this.Text , MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false ;
			}
			#endregion

			#region Phone Number validation.
			
			if(objValidateContact.Phone_Number.Trim() == "")
			{
				DisplayMessage.Show( GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.ContactPhoneMust) ,
					this.Text ,  MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false ;
			}

			#endregion

			#region EMail Validation.
			
			string chkEmail = objValidateContact.Email.ToString().Trim();
			if(chkEmail != "")
			{
				string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
				Regex re = new Regex(strRegex);
				if (!re.IsMatch(chkEmail))
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.InvalidContactEmail), this.Text, 
						 MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false ;
				}
			}
			#endregion 
			return true ;
		}
		#endregion
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// The update branch needs a selected node that carries a Contact; for group nodes it does
		/// nothing. A failed validation returns before the New button is re-enabled, so the user
		/// stays in edit mode to correct the values.
		/// </summary>
		private void imgButtonDone_Click(object sender, System.EventArgs e)
		{
			if(!m_bNewContact ) //if false then update the contacts.
			{
				if(tvwContacts.SelectedNode!= null)
				{
					Contact objSelContact = (Contact) tvwContacts.SelectedNode.Tag ;
					if(objSelContact != null)
					{
						Contact objNewContact =  ConvertDataTabletoObject();
						if(!ValidFormControls(objNewContact)) return ;
						// The grid never shows ID or Int32 fields, so ID and Type are copied from
						// the selected contact to keep the stored record matched.
						objNewContact.ID = objSelContact.ID ;
						objNewContact.Type = objSelContact.Type ;
						if(UpdateContact(objNewContact)) {
							// The tree node keeps the saved object, so reselecting it shows the
							// edited values without reloading.
							tvwContacts.SelectedNode.Tag = objNewContact ;
							tvwContacts.SelectedNode.Text = objNewContact.Contact_Name ;
							DisplayMessage.Show( GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.ContactUpdateSuccess) ,this.Text);
						}
					}
				}
			}
			else
			{
				if(m_bNewContact ==true)
				{
					Contact objNewContact = ConvertDataTabletoObject();
					// Type is fixed to 5 for contacts created here.
					objNewContact.Type = 5 ; 
					if(!ValidFormControls(objNewContact)) return ;
	
					if(SaveNewContact(objNewContact))
					{
						TreeNode tnodAddNewNode = new TreeNode();
						tnodAddNewNode.Text =objNewContact.Contact_Name ;
						tnodAddNewNode.Tag = objNewContact;
						// The whole tree is rebuilt from storage so the new contact appears under
						// its group.
						tvwContacts.Nodes.Clear();
						LoadingContacts();
						tvwContacts.ExpandAll(); 
						DisplayMessage.Show( GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.NewContactSuccess) ,this.Text);
						m_bNewContact = false;
					}
				}
			}
			imgButtonExport.Enabled = true ;
			dgExportContacts.CaptionText = GUIImportExport.CONTACTSLIST ;
		}

		/// <summary>
		/// Only contact nodes carry a Tag, so selecting a group node leaves the grid as it was.
		/// Selecting a contact also cancels any new-contact entry in progress.
		/// </summary>
		private void tvwContacts_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e.Node.Tag != null)
			{
				imgButtonDone.Enabled = true ;
				m_bNewContact = false;
				FillGrid((Contact) e.Node.Tag);
				dgExportContacts.CaptionText = GUIImportExport.CONTACTSLIST ;
			}
		}

		private void tvwContacts_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
		}

		private bool InitializePhoneBookMemory()
		{
			return true ; 
		}
		private void imgButtonExport_Click(object sender, System.EventArgs e)
		{
			imgButtonDone.Enabled = true ;
			imgButtonExport.Enabled = false ;
			m_bNewContact = true ;
			NewContact();
		}

		/// <summary>
		/// On a right-click the menu offers Delete for a contact node and New for the USER-DEFINED
		/// group node. It first selects the node at the click position, if any, and then looks at
		/// the tree's SelectedNode.
		/// </summary>
		private void tvwContacts_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			menuCommandDelete.Enabled = false ;
			if(e.Button ==  MouseButtons.Right )
			{
				TreeNode tnodeClicked = tvwContacts.GetNodeAt(e.X, e.Y);
				if(tnodeClicked != null)
					tvwContacts.SelectedNode = tnodeClicked;
				if(tvwContacts.SelectedNode != null)
				{
					Contact objSelContact = (Contact) tvwContacts.SelectedNode.Tag ;
					if(objSelContact != null)
					{
						menuCommandDelete.Enabled = true ;
						menuCommandNew.Enabled = false ; 
						// Turns the click position into a screen point relative to the tree,
						// then lifts it 10 pixels.
						popMenuContacts.TrackPopup(tvwContacts.PointToScreen(new Point(e.X , e.Y-10)), true);
					}
					if(tvwContacts.SelectedNode.Text == "USER-DEFINED")
					{
						menuCommandDelete.Enabled = false ;
						menuCommandNew.Enabled = true ;
						popMenuContacts.TrackPopup(tvwContacts.PointToScreen(new Point(e.X , e.Y-10)),  true);
					}
				}
			}
		}
		private void menuCommandNew_Click(object sender, EventArgs e)
		{
			dgExportContacts.CaptionText = GUIImportExport.CONTACTSLIST + " -> New Contact ";
			NewContact();
		}
		/// <summary>
		/// The node leaves the tree only when DeleteContact reports success.
		/// </summary>
		private void menuCommandDelete_Click(object sender, EventArgs e)
		{
			Contact objContact = null ;
			if(tvwContacts.SelectedNode != null)
			{
				objContact = (Contact) tvwContacts.SelectedNode.Tag ;
				if(objContact != null)
				{
					if ( DeleteContact(objContact))
					{
						tvwContacts.SelectedNode.Remove();
					}
				}
				
			}
		}

		/// <summary>
		/// Keeps the cursor off the read-only Attribute column. Landing on column 0 of row n moves
		/// to column 1 of row n+1, so clicking a spacer row jumps to the value of the field below
		/// it.
		/// </summary>
		private void dgExportContacts_CurrentCellChanged(object sender, System.EventArgs e)
		{
			if(dgExportContacts.CurrentCell.ColumnNumber == 0)
				dgExportContacts.CurrentCell = new DataGridCell(dgExportContacts.CurrentCell.RowNumber +1, 1);
		}
		/// <summary>
		/// Pairs with SuspendThread in the constructor.
		/// </summary>
		private void FrmPhoneBook_Closed(object sender, System.EventArgs e)
		{
			GUIContext.AppConStatus.Resume ();
		}		
		/// <summary>
		/// The suspend call runs on a thread-pool thread through BeginInvoke, so the constructor
		/// does not wait for it; the IAsyncResult is not kept.
		/// </summary>
		private void SuspendThread() 
		{
			ThreadSuspend objThreadSuspend = new ThreadSuspend(this.SuspendActiceStatus);
			IAsyncResult ar = objThreadSuspend.BeginInvoke(null, null);
		}

		private void SuspendActiceStatus() 
		{
			GUIContext.AppConStatus.Suspend ();
		}		
		/// <summary>
		/// Restores the buttons after an export. For the SIM category it also shows each rejected
		/// contact's reason in a modal dialog.
		/// </summary>
		private void EndProcess()
		{
			lblMessage.Visible = false;
			imgButtonExport.Enabled = true; 
			imgButtonDone.Enabled = true;
			if(Category == ImportExportContactCategory.FROMSIM && strSIMExportErrorString.ToString().Trim() != "")
			{
				FrmShowSIMContactsStatus f =new FrmShowSIMContactsStatus();
				GUIFuncLib.initFormImages (f, true);
				f.txtErrorString.Text = strSIMExportErrorString; 
				f.ShowDialog();
				f= null ;
			}	
		}
		/// <summary>
		/// Runs StartProcess on a new thread stored in GUIImportExport.ExportContactsThread.
		/// </summary>
		private void ImplementSaveContactAsync()
		{
			GUIImportExport.ExportContactsThread = new Thread(new ThreadStart(StartProcess));	
			GUIImportExport.ExportContactsThread.Start();
		}
		/// <summary>
		/// For the Outlook category, export goes ahead only if the wizard can export and the
		/// strFolderName folder exists or can be created. File goes straight to ExportContacts. SIM
		/// first checks the modem, then writes starting from the SIM's current contact count. Any
		/// exception or false result shows the failure message once, and EndProcess runs in every
		/// case.
		/// </summary>
		private void StartProcess()
		{
			bool bExported = false ;
			try
			{
				bool bResult = false ;
				bool bReady = true ;
				if(Category == ImportExportContactCategory.FROMOUTLOOK)
				{
					// The wizard object itself implements the IOutlook interface.
					Modules.IOutlook objOutlook = (Modules.IOutlook) objImportExportWizard;
					if(!objOutlook.CanExport())
						bReady = false ;
					else if (!objOutlook.IsFolderExists(strFolderName)) 
					{
						objOutlook.NewFolderName = strFolderName;
						if(!objOutlook.CreateFolder())
							bReady = false ;
					}
				}
				if(bReady)
				{
					if(Category == ImportExportContactCategory.FROMOUTLOOK || Category== ImportExportContactCategory.FROMFILE)
						bResult = objImportExportWizard.ExportContacts(objContactTypeAsync, Category); 
					else if(Category == ImportExportContactCategory.FROMSIM)
					{
						if(InititizeModemParameters())
							bResult = ExportContactstoSIM(objContactTypeAsync, ImportExport.uintCurrentContactsSIMHas);
					}
				}
				if(bResult) 
				{
					DisplayMessage.Show(GUIImportExport.EXPORTSUCCESS, GUIImportExport.IMPORTEXPORTITLE, 
						MessageBoxButtons.OK , MessageBoxIcon.Information); 
					bExported = true ;
				}
			}
			catch(Exception)
			{
				bExported = false ;
			}
			if(!bExported)
				DisplayMessage.Show(GUIImportExport.EXPORTFAILED, GUIImportExport.IMPORTEXPORTITLE, 
					MessageBoxButtons.OK , MessageBoxIcon.Information); 
			EndProcess();
		}
		/// <summary>
		/// Returns true when no GPRS device wrapper is found. Otherwise the contact list query must
		/// return 0 or 10116, and both limit queries must then return 0. Any other result, or an
		/// exception, gives false.
		/// </summary>
		private bool InititizeModemParameters()
		{
			try
			{
				GallaRia.DotNet.Safari.Management.Device objDevice = GUIFuncLib.getDevWrapper("GPRS");

				if(objDevice != null)
				{
					int iResult = 0 ;
					iResult = (objDevice as GallaRia.DotNet.Safari.Management.IContacts).GetListofContacts();
					switch (iResult)
					{
						case 0:
						case 10116:

							if((objDevice as GallaRia.DotNet.Safari.Management.IContacts).GetContactsDescLimit() != 0) return false ;  
							if((objDevice as GallaRia.DotNet.Safari.Management.IContacts).GetMaximumContactsLimit() != 0 ) return false ; 
							break;
						default:
							return false;
					}
				}
			}
			catch(Exception)
			{
				return false ; 
			}
			return true ; 
		}
		private void StartThread() 
		{
			ImplementSaveContactAsync(); 		
		}
		private void LoadingContacts()
		{
			lblTreeLoading.Visible = true; 
			if (this.Visible) Application.DoEvents();
			GUIImportExport.LoadContactsTree(tvwContacts);
			lblTreeLoading.Visible = false; 
			tvwContacts.Visible = true; 
		}
		/// <summary>
		/// Writes each accepted contact to the SIM in the next slot after uintSIMContactMaxNumber,
		/// with spaces stripped from the phone number. Example: starting at 12, the first accepted
		/// contact goes to slot 13 and the next to 14, while rejected contacts take no slot. A
		/// missing device makes the cast null, so the first save throws and the method returns
		/// false.
		/// </summary>
		private bool ExportContactstoSIM(GallaRia.DotNet.Safari.Modules.ContactType objContactType, uint uintSIMContactMaxNumber)
		{
			GallaRia.DotNet.Safari.Management.Device objDevice = GUIFuncLib.getDevWrapper("GPRS");
			try
			{
				uint uintMaxContactNumber = uintSIMContactMaxNumber;
				foreach(GallaRia.DotNet.Safari.Modules.Contact objSelContact in objContactType.contacts)
				{
					// MakeContactError returns true when the contact passes, and false when it was
					// rejected and logged.
					if(MakeContactError(objSelContact, uintMaxContactNumber + 1))
					{
						uintMaxContactNumber+=1;
						int iResult = (objDevice as GallaRia.DotNet.Safari.Management.IContacts).SaveContact(uintMaxContactNumber, objSelContact.Phone_Number.Replace(" ","").ToString(), objSelContact.Contact_Name);					
						if(iResult != 0) return false ;
					}
				}
			}
			catch (Exception)
			{
				return false ; 
			}
			return true;
		}
		/// <summary>
		/// Builds one line per contact of the form "name[phone] -&gt; " followed by reasons. A name
		/// too long, a phone too long, or a running slot number above uintTotalContactsSIMHas
		/// rejects the contact and appends the line, ended with CR LF, to strSIMExportErrorString.
		/// A duplicate only adds a prefix and does not reject the contact on its own.
		/// </summary>
		private bool MakeContactError(GallaRia.DotNet.Safari.Modules.Contact objContactSel,  uint uintMaxContactsSupported)
		{
			int bMaxLengthError = 0 ; 
			string strErrorMessage ="";
			if(CompareSIMContact(objContactSel))
				strErrorMessage+= GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.ExportContacts_AlreadyExists);
			strErrorMessage =strErrorMessage+objContactSel.Contact_Name + "[" + objContactSel.Phone_Number + "] -> ";
			
			if(objContactSel.Contact_Name.ToString().Trim().Length >  ImportExport.uintContactMaxNameLengthSIMSupport)
			{	
				strErrorMessage += ","+ GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.ExportContacts_CN_Overflow); 
				bMaxLengthError = 1 ; 
			}
			if(objContactSel.Phone_Number.ToString().Trim().Length > ImportExport.uintContactMaxPhoneLengthSIMSupport)
			{ 
				strErrorMessage += "," + GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.ExportContacts_CN_Overflow);
				bMaxLengthError = 1 ; 
			}
			if(uintMaxContactsSupported > ImportExport.uintTotalContactsSIMHas)
			{
				strErrorMessage += "," + GUIContext.ActiveLang.getString (GallaRia.DotNet.Safari.Language.Common.ExportContacts_SIM_Overflow); 
				bMaxLengthError = 1 ; 
			}
			// The message always contains the name part, so bMaxLengthError alone decides the
			// result.
			if(strErrorMessage.Trim()!="" && bMaxLengthError == 1) 
			{
				strErrorMessage = strErrorMessage + System.Convert.ToChar(0x0D)+System.Convert.ToChar(0x0A);
				strSIMExportErrorString += strErrorMessage ;
				return false;
			}
			else return true ; 
		}
		/// <summary>
		/// Exact, case-sensitive match on both name and phone against the contacts read from the
		/// SIM. With no SIM list, nothing counts as a duplicate.
		/// </summary>
		private bool CompareSIMContact(Modules.Contact objContactSel)
		{
			if(ImportExport.objSIMContact == null ) return false ; 
			foreach(Modules.Contact objContact in ImportExport.objSIMContact.contacts)
			{
				if( objContactSel.Contact_Name.ToString() == objContact.Contact_Name.ToString() && 
					objContactSel.Phone_Number.ToString() == objContact.Phone_Number.ToString())
				{
					return true ;
				}
			}
			return false ;
		}
	}
}
