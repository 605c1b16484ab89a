/*
 * Shows one stored message folder at a time in a read-only grid, loading it from the XML file that
 * SMSManager names for that folder, and shows the selected row's text, number and contact name in
 * the lower pane. The shortcut buttons call FillFolderDataGrid. Selecting a row runs
 * dgFolder_CurrentCellChanged, which fills the pane and picks which Delete, Forward and Reply
 * buttons appear. Those buttons act on the current row and then reload the folder. A single
 * SMSManager is shared by every folder, so its MessagesFolder is set again before calls that
 * depend on it. A multipart message is a group of rows whose column 10 holds "id|count", and every
 * action on one first checks that all its parts are present.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Management;


namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmSMS.
	/// </summary>
	public class FrmSMS : MDIClientForm
	{
		/// <summary>
		/// Marks "no row": m_intLastRow starts at this value and goes back to it on each folder
		/// load, so the next selection always counts as a change.
		/// </summary>
		private const int INT_INVALID_ROW = -1;
	
		private System.Windows.Forms.Panel panelLeftShortcuts;
		private System.Windows.Forms.Splitter splitVertical;
		private System.Windows.Forms.Panel panelRightUpper;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel panelWindow;
		private System.Windows.Forms.Splitter splitHorizontal;		
		private System.Windows.Forms.Label lblContactDetail;
		private System.Windows.Forms.Panel panelShortcuts;
		private System.Windows.Forms.Panel panelWhiteLine;
		private System.Windows.Forms.Panel panelFromTo;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Label lblFrom;
		
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonSendSMS;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonInbox;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonUpdates;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonDeleteItems;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonSentItems;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonDraft;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonOutbox;

		private System.Drawing.Image imgOff = GUIContext.ActiveSkin.IMAGES_CLOSEOFF;
		private System.Drawing.Image imgOn = GUIContext.ActiveSkin.IMAGES_CLOSEON;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.DataGrid dgFolder;

		private System.Windows.Forms.Label lblSendSMS;
		private System.Windows.Forms.Label lblInbox;
		private System.Windows.Forms.Label lblDraft;
		private System.Windows.Forms.Label lblOutbox;
		private System.Windows.Forms.Label lblSentItems;
		private System.Windows.Forms.Label lblDelete;
		private System.Windows.Forms.Label lblUpdates;
		private System.Windows.Forms.Label txtPhoneNos;
		private System.Windows.Forms.Label label2;
		
		/// <summary>
		/// Grid row whose message the lower pane shows now; dgFolder_CurrentCellChanged redraws the
		/// pane only when the current row differs from this one.
		/// </summary>
		private int m_intLastRow;
		private ImgButton imgButtonDelete;
		private ImgButton imgButtonForward;

		/// <summary>
		/// Startup directory plus the FolderMessages app setting, ending in a backslash; it is
		/// handed to SMSManager on every folder load. AppSettings returns null for a missing key,
		/// so the ToString call then throws while the form is being built.
		/// </summary>
		private string MessageFolderPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings["FolderMessages"].ToString() + "\\";
	
		/// <summary>
		/// One manager for all folders; MessagesFolder decides which folder its reads, removes and
		/// saves act on.
		/// </summary>
		private SMSManager objSMSManager=null;
		/// <summary>
		/// Folder shown now; every button handler and the cell formatter branch on it.
		/// </summary>
		private SMSFolderType objSMSType;
		/// <summary>
		/// Only TextBox_Click reads this flag; once it is 1, clicks on a cell's text box are no
		/// longer forwarded.
		/// </summary>
		private int intGridClick = 0;
		/// <summary>
		/// Makes FrmSMS_Activated load the inbox only on the first activation.
		/// </summary>
		private bool blFormActivated = false;

		private System.Windows.Forms.DataGridTableStyle dgtabStyleFolder = null;
		private System.Windows.Forms.Timer tmrRefresh;
		private System.Threading.Timer tmrRefreshOutbox;

		/// <summary>
		/// Messages of the shown folder, replaced on each load; ReturnMessageRowNumber searches it
		/// by ID, so its order must match the row order of the grid's table.
		/// </summary>
		private ArrayList arrlstInboxMessages=null;
		private ImportExportWizard objImportExportWizard;
		private FlexButton flexButtonPhonebook;
		private Label lblPhonebook;
		
		private ImgButton imgButtonReply;

		/// <summary>
		/// InitializeComponent must run first because InitControls sets properties on the controls
		/// it creates.
		/// </summary>
		public FrmSMS()
		{
			InitializeComponent();
			InitControls();
			m_intLastRow = INT_INVALID_ROW;
			// Loads the phonebook file and saves it back. A failure here is only written to the
			// debug output, and the form opens anyway.
			try
			{
				objImportExportWizard = new ImportExportWizard(GUIImportExport.PhoneBookPath);
				ContactsList objPhoneBook;
				objPhoneBook = objImportExportWizard.DeserializeContacts();
				objImportExportWizard.SaveAllContacts(objPhoneBook);
			}
			catch(Exception exp)
			{
				Debug.WriteLine(exp.Message);
			}
			// No folder is read yet; the inbox is loaded on first activation.
			objSMSManager = new SMSManager();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmSMS));
			this.panelWindow = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.panelFromTo = new System.Windows.Forms.Panel();
			this.imgButtonReply = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonForward = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonDelete = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtPhoneNos = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.splitHorizontal = new System.Windows.Forms.Splitter();
			this.panelRightUpper = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dgFolder = new System.Windows.Forms.DataGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panelWhiteLine = new System.Windows.Forms.Panel();
			this.splitVertical = new System.Windows.Forms.Splitter();
			this.panelLeftShortcuts = new System.Windows.Forms.Panel();
			this.panelShortcuts = new System.Windows.Forms.Panel();
			this.lblPhonebook = new System.Windows.Forms.Label();
			this.flexButtonPhonebook = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.lblUpdates = new System.Windows.Forms.Label();
			this.lblDelete = new System.Windows.Forms.Label();
			this.lblSentItems = new System.Windows.Forms.Label();
			this.lblOutbox = new System.Windows.Forms.Label();
			this.lblDraft = new System.Windows.Forms.Label();
			this.lblInbox = new System.Windows.Forms.Label();
			this.lblSendSMS = new System.Windows.Forms.Label();
			this.flexButtonUpdates = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.flexButtonDeleteItems = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.flexButtonSentItems = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.flexButtonDraft = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.flexButtonOutbox = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.flexButtonInbox = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.flexButtonSendSMS = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.lblContactDetail = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
			this.panelWindow.SuspendLayout();
			this.panelFromTo.SuspendLayout();
			this.panelRightUpper.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.dgFolder)).BeginInit();
			this.panel1.SuspendLayout();
			this.panelLeftShortcuts.SuspendLayout();
			this.panelShortcuts.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelWindow
			// 
			this.panelWindow.BorderColor = System.Drawing.SystemColors.Desktop;
			this.panelWindow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelWindow.Controls.Add(this.txtMessage);
			this.panelWindow.Controls.Add(this.panelFromTo);
			this.panelWindow.Controls.Add(this.splitHorizontal);
			this.panelWindow.Controls.Add(this.panelRightUpper);
			this.panelWindow.Controls.Add(this.splitVertical);
			this.panelWindow.Controls.Add(this.panelLeftShortcuts);
			this.panelWindow.DrawImage = null;
			this.panelWindow.Location = new System.Drawing.Point(0, 30);
			this.panelWindow.Name = "panelWindow";
			this.panelWindow.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedWindow;
			this.panelWindow.Size = new System.Drawing.Size(771, 385);
			this.panelWindow.TabIndex = 4;
			// 
			// txtMessage
			// 
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMessage.Location = new System.Drawing.Point(171, 248);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(598, 135);
			this.txtMessage.TabIndex = 7;
			this.txtMessage.Text = "";
			this.txtMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMessage_KeyDown);
			this.txtMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMessage_KeyPress);
			// 
			// panelFromTo
			// 
			this.panelFromTo.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (148)), ((System.Byte) (174)), ((System.Byte) (206)));
			this.panelFromTo.Controls.Add(this.imgButtonReply);
			this.panelFromTo.Controls.Add(this.imgButtonForward);
			this.panelFromTo.Controls.Add(this.imgButtonDelete);
			this.panelFromTo.Controls.Add(this.txtPhoneNos);
			this.panelFromTo.Controls.Add(this.lblFrom);
			this.panelFromTo.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFromTo.Location = new System.Drawing.Point(171, 202);
			this.panelFromTo.Name = "panelFromTo";
			this.panelFromTo.Size = new System.Drawing.Size(598, 46);
			this.panelFromTo.TabIndex = 6;
			// 
			// imgButtonReply
			// 
			this.imgButtonReply.AutoSize = false;
			this.imgButtonReply.Caption = "";
			this.imgButtonReply.CaptionAtBottom = false;
			this.imgButtonReply.Enabled = false;
			this.imgButtonReply.ImageOff = null;
			this.imgButtonReply.ImageOn = null;
			this.imgButtonReply.Location = new System.Drawing.Point(287, 12);
			this.imgButtonReply.Name = "imgButtonReply";
			this.imgButtonReply.ShowFocusRect = false;
			this.imgButtonReply.Size = new System.Drawing.Size(94, 22);
			this.imgButtonReply.TabIndex = 10;
			this.imgButtonReply.Visible = false;
			this.imgButtonReply.Click += new System.EventHandler(this.imgButtonReply_Click);
			// 
			// imgButtonForward
			// 
			this.imgButtonForward.AutoSize = false;
			this.imgButtonForward.Caption = "";
			this.imgButtonForward.CaptionAtBottom = false;
			this.imgButtonForward.Enabled = false;
			this.imgButtonForward.ImageOff = null;
			this.imgButtonForward.ImageOn = null;
			this.imgButtonForward.Location = new System.Drawing.Point(491, 12);
			this.imgButtonForward.Name = "imgButtonForward";
			this.imgButtonForward.ShowFocusRect = false;
			this.imgButtonForward.Size = new System.Drawing.Size(100, 22);
			this.imgButtonForward.TabIndex = 9;
			this.imgButtonForward.Visible = false;
			this.imgButtonForward.Click += new System.EventHandler(this.imgButtonForward_Click);
			this.imgButtonForward.Load += new System.EventHandler(this.imgButtonForward_Load);
			// 
			// imgButtonDelete
			// 
			this.imgButtonDelete.AutoSize = false;
			this.imgButtonDelete.Caption = "";
			this.imgButtonDelete.CaptionAtBottom = false;
			this.imgButtonDelete.Enabled = false;
			this.imgButtonDelete.ImageOff = null;
			this.imgButtonDelete.ImageOn = null;
			this.imgButtonDelete.Location = new System.Drawing.Point(392, 12);
			this.imgButtonDelete.Name = "imgButtonDelete";
			this.imgButtonDelete.ShowFocusRect = false;
			this.imgButtonDelete.Size = new System.Drawing.Size(94, 22);
			this.imgButtonDelete.TabIndex = 8;
			this.imgButtonDelete.Visible = false;
			this.imgButtonDelete.Click += new System.EventHandler(this.imgButtonDelete_Click);
			// 
			// txtPhoneNos
			// 
			this.txtPhoneNos.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtPhoneNos.Location = new System.Drawing.Point(62, 7);
			this.txtPhoneNos.Name = "txtPhoneNos";
			this.txtPhoneNos.Size = new System.Drawing.Size(217, 33);
			this.txtPhoneNos.TabIndex = 1;
			// 
			// lblFrom
			// 
			this.lblFrom.BackColor = System.Drawing.Color.Transparent;
			this.lblFrom.Location = new System.Drawing.Point(10, 7);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(43, 17);
			this.lblFrom.TabIndex = 0;
			// 
			// splitHorizontal
			// 
			this.splitHorizontal.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (182)), ((System.Byte) (211)), ((System.Byte) (239)));
			this.splitHorizontal.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitHorizontal.Location = new System.Drawing.Point(171, 198);
			this.splitHorizontal.Name = "splitHorizontal";
			this.splitHorizontal.Size = new System.Drawing.Size(598, 4);
			this.splitHorizontal.TabIndex = 3;
			this.splitHorizontal.TabStop = false;
			// 
			// panelRightUpper
			// 
			this.panelRightUpper.Controls.Add(this.panel2);
			this.panelRightUpper.Controls.Add(this.panel1);
			this.panelRightUpper.Controls.Add(this.panelWhiteLine);
			this.panelRightUpper.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelRightUpper.Location = new System.Drawing.Point(171, 0);
			this.panelRightUpper.Name = "panelRightUpper";
			this.panelRightUpper.Size = new System.Drawing.Size(598, 198);
			this.panelRightUpper.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dgFolder);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 25);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(598, 173);
			this.panel2.TabIndex = 5;
			// 
			// dgFolder
			// 
			this.dgFolder.AllowNavigation = false;
			this.dgFolder.AllowSorting = false;
			this.dgFolder.BackgroundColor = System.Drawing.Color.White;
			this.dgFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgFolder.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte) (148)), ((System.Byte) (174)), ((System.Byte) (206)));
			this.dgFolder.CaptionVisible = false;
			this.dgFolder.ColumnHeadersVisible = false;
			this.dgFolder.DataMember = "";
			this.dgFolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgFolder.GridLineColor = System.Drawing.Color.Black;
			this.dgFolder.HeaderBackColor = System.Drawing.Color.FromArgb(((System.Byte) (148)), ((System.Byte) (174)), ((System.Byte) (206)));
			this.dgFolder.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgFolder.Location = new System.Drawing.Point(0, 0);
			this.dgFolder.Name = "dgFolder";
			this.dgFolder.ParentRowsBackColor = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (255)), ((System.Byte) (192)));
			this.dgFolder.ParentRowsVisible = false;
			this.dgFolder.ReadOnly = true;
			this.dgFolder.RowHeadersVisible = false;
			this.dgFolder.SelectionBackColor = System.Drawing.SystemColors.Desktop;
			this.dgFolder.Size = new System.Drawing.Size(598, 173);
			this.dgFolder.TabIndex = 3;
			this.dgFolder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgFolder_MouseDown);
			this.dgFolder.Click += new System.EventHandler(this.dgFolder_Click);
			this.dgFolder.CurrentCellChanged += new System.EventHandler(this.dgFolder_CurrentCellChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(598, 24);
			this.panel1.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (148)), ((System.Byte) (174)), ((System.Byte) (206)));
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(598, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = " Inbox";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelWhiteLine
			// 
			this.panelWhiteLine.BackColor = System.Drawing.Color.White;
			this.panelWhiteLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelWhiteLine.Location = new System.Drawing.Point(0, 0);
			this.panelWhiteLine.Name = "panelWhiteLine";
			this.panelWhiteLine.Size = new System.Drawing.Size(598, 1);
			this.panelWhiteLine.TabIndex = 3;
			// 
			// splitVertical
			// 
			this.splitVertical.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (182)), ((System.Byte) (211)), ((System.Byte) (239)));
			this.splitVertical.Location = new System.Drawing.Point(167, 0);
			this.splitVertical.Name = "splitVertical";
			this.splitVertical.Size = new System.Drawing.Size(4, 383);
			this.splitVertical.TabIndex = 1;
			this.splitVertical.TabStop = false;
			// 
			// panelLeftShortcuts
			// 
			this.panelLeftShortcuts.Controls.Add(this.panelShortcuts);
			this.panelLeftShortcuts.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeftShortcuts.Location = new System.Drawing.Point(0, 0);
			this.panelLeftShortcuts.Name = "panelLeftShortcuts";
			this.panelLeftShortcuts.Size = new System.Drawing.Size(167, 383);
			this.panelLeftShortcuts.TabIndex = 0;
			// 
			// panelShortcuts
			// 
			this.panelShortcuts.AutoScroll = true;
			this.panelShortcuts.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (198)), ((System.Byte) (211)), ((System.Byte) (231)));
			this.panelShortcuts.Controls.Add(this.lblPhonebook);
			this.panelShortcuts.Controls.Add(this.flexButtonPhonebook);
			this.panelShortcuts.Controls.Add(this.lblUpdates);
			this.panelShortcuts.Controls.Add(this.lblDelete);
			this.panelShortcuts.Controls.Add(this.lblSentItems);
			this.panelShortcuts.Controls.Add(this.lblOutbox);
			this.panelShortcuts.Controls.Add(this.lblDraft);
			this.panelShortcuts.Controls.Add(this.lblInbox);
			this.panelShortcuts.Controls.Add(this.lblSendSMS);
			this.panelShortcuts.Controls.Add(this.flexButtonUpdates);
			this.panelShortcuts.Controls.Add(this.flexButtonDeleteItems);
			this.panelShortcuts.Controls.Add(this.flexButtonSentItems);
			this.panelShortcuts.Controls.Add(this.flexButtonDraft);
			this.panelShortcuts.Controls.Add(this.flexButtonOutbox);
			this.panelShortcuts.Controls.Add(this.flexButtonInbox);
			this.panelShortcuts.Controls.Add(this.flexButtonSendSMS);
			this.panelShortcuts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelShortcuts.Location = new System.Drawing.Point(0, 0);
			this.panelShortcuts.Name = "panelShortcuts";
			this.panelShortcuts.Size = new System.Drawing.Size(167, 383);
			this.panelShortcuts.TabIndex = 6;
			// 
			// lblPhonebook
			// 
			this.lblPhonebook.BackColor = System.Drawing.Color.Transparent;
			this.lblPhonebook.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblPhonebook.Location = new System.Drawing.Point(64, 298);
			this.lblPhonebook.Name = "lblPhonebook";
			this.lblPhonebook.Size = new System.Drawing.Size(79, 16);
			this.lblPhonebook.TabIndex = 15;
			this.lblPhonebook.Text = "Phonebook";
			this.lblPhonebook.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// flexButtonPhonebook
			// 
			this.flexButtonPhonebook.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonPhonebook.Caption = "";
			this.flexButtonPhonebook.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonPhonebook.CaptionImage")));
			this.flexButtonPhonebook.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonPhonebook.Location = new System.Drawing.Point(21, 285);
			this.flexButtonPhonebook.Margin = 0;
			this.flexButtonPhonebook.Name = "flexButtonPhonebook";
			this.flexButtonPhonebook.Size = new System.Drawing.Size(32, 32);
			this.flexButtonPhonebook.TabIndex = 14;
			this.flexButtonPhonebook.Click += new System.EventHandler(this.flexButtonPhonebook_Click);
			// 
			// lblUpdates
			// 
			this.lblUpdates.BackColor = System.Drawing.Color.Transparent;
			this.lblUpdates.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblUpdates.Location = new System.Drawing.Point(64, 348);
			this.lblUpdates.Name = "lblUpdates";
			this.lblUpdates.Size = new System.Drawing.Size(103, 16);
			this.lblUpdates.TabIndex = 13;
			this.lblUpdates.Text = "Import Contacts";
			this.lblUpdates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDelete
			// 
			this.lblDelete.BackColor = System.Drawing.Color.Transparent;
			this.lblDelete.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblDelete.Location = new System.Drawing.Point(64, 252);
			this.lblDelete.Name = "lblDelete";
			this.lblDelete.Size = new System.Drawing.Size(79, 16);
			this.lblDelete.TabIndex = 12;
			this.lblDelete.Text = "Deleted SMS";
			this.lblDelete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSentItems
			// 
			this.lblSentItems.BackColor = System.Drawing.Color.Transparent;
			this.lblSentItems.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblSentItems.Location = new System.Drawing.Point(64, 201);
			this.lblSentItems.Name = "lblSentItems";
			this.lblSentItems.Size = new System.Drawing.Size(93, 16);
			this.lblSentItems.TabIndex = 11;
			this.lblSentItems.Text = "Sent SMS";
			this.lblSentItems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOutbox
			// 
			this.lblOutbox.BackColor = System.Drawing.Color.Transparent;
			this.lblOutbox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblOutbox.Location = new System.Drawing.Point(64, 106);
			this.lblOutbox.Name = "lblOutbox";
			this.lblOutbox.Size = new System.Drawing.Size(79, 16);
			this.lblOutbox.TabIndex = 10;
			this.lblOutbox.Text = "Outbox";
			this.lblOutbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDraft
			// 
			this.lblDraft.BackColor = System.Drawing.Color.Transparent;
			this.lblDraft.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblDraft.Location = new System.Drawing.Point(64, 154);
			this.lblDraft.Name = "lblDraft";
			this.lblDraft.Size = new System.Drawing.Size(79, 16);
			this.lblDraft.TabIndex = 9;
			this.lblDraft.Text = "Drafts";
			this.lblDraft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblInbox
			// 
			this.lblInbox.BackColor = System.Drawing.Color.Transparent;
			this.lblInbox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblInbox.Location = new System.Drawing.Point(64, 16);
			this.lblInbox.Name = "lblInbox";
			this.lblInbox.Size = new System.Drawing.Size(79, 16);
			this.lblInbox.TabIndex = 8;
			this.lblInbox.Text = "Inbox";
			this.lblInbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSendSMS
			// 
			this.lblSendSMS.BackColor = System.Drawing.Color.Transparent;
			this.lblSendSMS.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblSendSMS.Location = new System.Drawing.Point(64, 60);
			this.lblSendSMS.Name = "lblSendSMS";
			this.lblSendSMS.Size = new System.Drawing.Size(96, 16);
			this.lblSendSMS.TabIndex = 7;
			this.lblSendSMS.Text = "Compose SMS";
			this.lblSendSMS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// flexButtonUpdates
			// 
			this.flexButtonUpdates.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonUpdates.Caption = "";
			this.flexButtonUpdates.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonUpdates.CaptionImage")));
			this.flexButtonUpdates.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonUpdates.Location = new System.Drawing.Point(22, 340);
			this.flexButtonUpdates.Margin = 0;
			this.flexButtonUpdates.Name = "flexButtonUpdates";
			this.flexButtonUpdates.Size = new System.Drawing.Size(32, 32);
			this.flexButtonUpdates.TabIndex = 6;
			this.flexButtonUpdates.Click += new System.EventHandler(this.flexButtonUpdates_Click);
			// 
			// flexButtonDeleteItems
			// 
			this.flexButtonDeleteItems.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonDeleteItems.Caption = "";
			this.flexButtonDeleteItems.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonDeleteItems.CaptionImage")));
			this.flexButtonDeleteItems.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonDeleteItems.Location = new System.Drawing.Point(21, 241);
			this.flexButtonDeleteItems.Margin = 0;
			this.flexButtonDeleteItems.Name = "flexButtonDeleteItems";
			this.flexButtonDeleteItems.Size = new System.Drawing.Size(32, 32);
			this.flexButtonDeleteItems.TabIndex = 5;
			this.flexButtonDeleteItems.Click += new System.EventHandler(this.flexButtonDeleteItems_Click);
			// 
			// flexButtonSentItems
			// 
			this.flexButtonSentItems.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonSentItems.Caption = "";
			this.flexButtonSentItems.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonSentItems.CaptionImage")));
			this.flexButtonSentItems.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonSentItems.Location = new System.Drawing.Point(21, 193);
			this.flexButtonSentItems.Margin = 0;
			this.flexButtonSentItems.Name = "flexButtonSentItems";
			this.flexButtonSentItems.Size = new System.Drawing.Size(32, 32);
			this.flexButtonSentItems.TabIndex = 4;
			this.flexButtonSentItems.Click += new System.EventHandler(this.flexButtonSentItems_Click);
			// 
			// flexButtonDraft
			// 
			this.flexButtonDraft.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonDraft.Caption = "";
			this.flexButtonDraft.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonDraft.CaptionImage")));
			this.flexButtonDraft.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonDraft.Location = new System.Drawing.Point(21, 146);
			this.flexButtonDraft.Margin = 0;
			this.flexButtonDraft.Name = "flexButtonDraft";
			this.flexButtonDraft.Size = new System.Drawing.Size(32, 32);
			this.flexButtonDraft.TabIndex = 3;
			this.flexButtonDraft.Click += new System.EventHandler(this.flexButtonDraft_Click);
			// 
			// flexButtonOutbox
			// 
			this.flexButtonOutbox.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonOutbox.Caption = "";
			this.flexButtonOutbox.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonOutbox.CaptionImage")));
			this.flexButtonOutbox.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonOutbox.Location = new System.Drawing.Point(21, 98);
			this.flexButtonOutbox.Margin = 0;
			this.flexButtonOutbox.Name = "flexButtonOutbox";
			this.flexButtonOutbox.Size = new System.Drawing.Size(32, 32);
			this.flexButtonOutbox.TabIndex = 2;
			this.flexButtonOutbox.Click += new System.EventHandler(this.flexButtonOutbox_Click);
			// 
			// flexButtonInbox
			// 
			this.flexButtonInbox.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonInbox.Caption = "";
			this.flexButtonInbox.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonInbox.CaptionImage")));
			this.flexButtonInbox.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonInbox.Location = new System.Drawing.Point(21, 8);
			this.flexButtonInbox.Margin = 0;
			this.flexButtonInbox.Name = "flexButtonInbox";
			this.flexButtonInbox.Size = new System.Drawing.Size(32, 32);
			this.flexButtonInbox.TabIndex = 1;
			this.flexButtonInbox.Click += new System.EventHandler(this.flexButtonInbox_Click);
			// 
			// flexButtonSendSMS
			// 
			this.flexButtonSendSMS.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonSendSMS.Caption = "";
			this.flexButtonSendSMS.CaptionImage = ((System.Drawing.Image) (resources.GetObject("flexButtonSendSMS.CaptionImage")));
			this.flexButtonSendSMS.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.LEFT_TO_RIGHT;
			this.flexButtonSendSMS.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.flexButtonSendSMS.Location = new System.Drawing.Point(21, 52);
			this.flexButtonSendSMS.Margin = 0;
			this.flexButtonSendSMS.Name = "flexButtonSendSMS";
			this.flexButtonSendSMS.Size = new System.Drawing.Size(32, 32);
			this.flexButtonSendSMS.TabIndex = 0;
			this.flexButtonSendSMS.Click += new System.EventHandler(this.flexButtonSendSMS_Click);
			// 
			// lblContactDetail
			// 
			this.lblContactDetail.Location = new System.Drawing.Point(0, 0);
			this.lblContactDetail.Name = "lblContactDetail";
			this.lblContactDetail.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(8, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(155, 19);
			this.label2.TabIndex = 5;
			this.label2.Text = "SMS";
			// 
			// tmrRefresh
			// 
			this.tmrRefresh.Interval = 2000;
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			// 
			// FrmSMS
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (51)), ((System.Byte) (102)), ((System.Byte) (153)));
			this.ClientSize = new System.Drawing.Size(773, 415);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.panelWindow);
			this.DockPadding.Top = 24;
			this.Name = "FrmSMS";
			this.Text = "FrmExportContacts";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSMS_Closing);
			this.Activated += new System.EventHandler(this.FrmSMS_Activated);
			this.panelWindow.ResumeLayout(false);
			this.panelFromTo.ResumeLayout(false);
			this.panelRightUpper.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.dgFolder)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panelLeftShortcuts.ResumeLayout(false);
			this.panelShortcuts.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stopping the timer keeps a late tick from reloading the grid while the form closes.
		/// </summary>
		private void FrmSMS_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			tmrRefresh.Enabled = false;			
		}
		/// <summary>
		/// Fills captions from the active language and images, fonts and colours from the active
		/// skin, replacing the designer defaults.
		/// </summary>
		private void InitControls()
		{
			Text = GUIContext.ActiveLang.getString(Language.Common.SMS);
			string strShortCuts = GUIContext.ActiveLang.getString(Language.Common.SMS_Shortcuts);
			lblFrom.Font = GUIContext.ActiveSkin.FONTS_CONTROL;

			GUIFuncLib.initImgButton2(imgButtonDelete);
			GUIFuncLib.initImgButton2(imgButtonForward);
			GUIFuncLib.initImgButton2(imgButtonReply);			
			imgButtonDelete.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_Delete);
			imgButtonForward.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_Forward);
			imgButtonReply.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_REPLY);
			
			lblSendSMS.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_SendSMS);
			flexButtonSendSMS.CaptionImage = GUIContext.ActiveSkin.IMAGES_SENDSMS;
			lblInbox.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_Inbox);
			flexButtonInbox.CaptionImage = GUIContext.ActiveSkin.IMAGES_SMS_INBOX;
			lblOutbox.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_Outbox);
			flexButtonOutbox.CaptionImage = GUIContext.ActiveSkin.IMAGES_SMS_OUTBOX;
			lblDraft.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_Draft);
			flexButtonDraft.CaptionImage = GUIContext.ActiveSkin.IMAGES_SMS_DRAFT;
			lblSentItems.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_SentItems);
			flexButtonSentItems.CaptionImage = GUIContext.ActiveSkin.IMAGES_SMS_SENTITEM;
			lblDelete.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_DeleteItems);
			flexButtonDeleteItems.CaptionImage = GUIContext.ActiveSkin.IMAGES_SMS_DELETEITEM;
			lblUpdates.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_Updates);
			flexButtonUpdates.CaptionImage = GUIContext.ActiveSkin.IMAGES_SMS_UPDATES;			
			lblPhonebook.Text = GUIContext.ActiveLang.getString(Language.Common.PhoneBook);
			flexButtonPhonebook.CaptionImage = GUIContext.ActiveSkin.IMAGES_SMS_PHONEBOOK;

			this.lblFrom.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_From);
			this.lblFrom.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			this.txtPhoneNos.Text = "";
			this.txtPhoneNos.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			this.txtMessage.BackColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;
			this.txtMessage.Font = new System.Drawing.Font("Arial MS Unicode",9f);
			// The grid font set here is the base that dgftColumn_FormatCellEvent copies when it
			// makes inbox rows bold or regular.
			this.dgFolder.BackgroundColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;
			this.dgFolder.Font = new System.Drawing.Font("Arial MS Unicode",9f);
		}
		private void dgFolder_Click(object sender, System.EventArgs e)
		{
			Debug.WriteLine("in");
		}
		/// <summary>
		/// Reads column 6 of the underlying table row. Only the exact text "Failed" gives false;
		/// anything else, empty text included, gives true.
		/// </summary>
		private bool IsMailDelivered(int intRowNumber)
		{
			if (((DataView)dgFolder.DataSource).Table.Rows[intRowNumber].ItemArray[6].ToString() == "Failed")
				return false;
			else
				return true;
		}
		/// <summary>
		/// Column 3 is the read flag and column 5 the message ID. For an unread row the message is
		/// marked read, and the unread count of the whole current folder is then recomputed and
		/// pushed to the main form.
		/// </summary>
		private void SetUnreadMailStatus(int intRowNumber)
		{
			if(((DataView)dgFolder.DataSource).Table.Rows[intRowNumber].ItemArray[3].ToString() == "0")
			{
				// The manager may still point at another folder after a delete or a save, so it is
				// pointed back at the shown one first.
				objSMSManager.MessagesFolder = objSMSType;
				objSMSManager.SetMessageReadStatus(((DataView)dgFolder.DataSource).Table.Rows[intRowNumber].ItemArray[5].ToString(),1);
				int intUReadMsgCount = objSMSManager.GetMessages().GetUnreadMessages();				
				GUIContext.SafariMainForm.UnReadMails = intUReadMsgCount;
			}
		}
		/// <summary>
		/// Enabled and Visible always change together, so an unavailable button is hidden rather
		/// than greyed; anything other than an ImgButton makes the cast throw.
		/// </summary>
		private void EnableControl(object objControl, bool bEnable)
		{
			((ImgButton)objControl).Enabled = bEnable; 
			((ImgButton)objControl).Visible = bEnable;
		}
		/// <summary>
		/// Turns the grid selection into the detail pane. The grid row is mapped to a table row
		/// through the hidden ID column. If no ID matches, the index is -1, the row lookup throws,
		/// and the empty catch leaves the pane as it was.
		/// </summary>
		private void dgFolder_CurrentCellChanged(object sender, System.EventArgs e)
		{
			string strPhNo = "";
			string strContactName = "";

			try
			{
				int intSelectedRow_Data = ReturnMessageRowNumber();
				// Highlights the whole row, not only the clicked cell.
				this.dgFolder.Select(this.dgFolder.CurrentCell.RowNumber);			
				// Repeated events for the same row, for example moving between columns, do no
				// work.
				if(this.dgFolder.CurrentCell.RowNumber != m_intLastRow)
				{
					m_intLastRow = this.dgFolder.CurrentCell.RowNumber;
					((Control)txtMessage).Text = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[4].ToString();
					
					// Column 0 is used when it is filled and column 1 otherwise. The contact name
					// is appended in brackets, so a known number shows as the number followed by "
					// [name]".
					strPhNo = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[0].ToString();

					if(strPhNo.Trim() == "")
					{
						strPhNo = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[1].ToString();
						this.txtPhoneNos.Text = strPhNo;
					}
					else
						this.txtPhoneNos.Text = strPhNo;
					
					this.txtPhoneNos.Text = this.txtPhoneNos.Text + " [" + objImportExportWizard.GetContactName(strPhNo) + "]" ;
					// Sets the buttons for the folder. Inbox shows all three. Drafts shows Delete
					// and Forward captioned Send. Sent shows Delete and Forward with the label
					// "To". Outbox shows only Delete. Deleted shows Delete and Forward captioned
					// "Delete All".
					switch(objSMSType)
					{
						case SMSFolderType.INBOX:
							EnableControl(imgButtonDelete,true);
							EnableControl(imgButtonForward,true);
							EnableControl(imgButtonReply,true);
							this.lblFrom.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_From);
							this.imgButtonForward.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_Forward);
							// Only the inbox marks a message as read when it is shown.
							SetUnreadMailStatus(intSelectedRow_Data);
							break;
						case SMSFolderType.DRAFT:
							EnableControl(imgButtonDelete,true);
							EnableControl(imgButtonForward,true);
							EnableControl(imgButtonReply,false);
							this.lblFrom.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_From);
							this.imgButtonForward.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_Send);
							break;
						case SMSFolderType.SENTITEMS:
							EnableControl(imgButtonDelete,true);
							EnableControl(imgButtonForward,true);
							EnableControl(imgButtonReply,false);
							this.lblFrom.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_To);
							this.imgButtonForward.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_Forward);
							break;
						case SMSFolderType.OUTBOX:
							EnableControl(imgButtonDelete,true);
							EnableControl(imgButtonForward,false);
							EnableControl(imgButtonReply,false);
							this.lblFrom.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_To);
							this.imgButtonForward.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_Forward);
							break; 
						case SMSFolderType.DELETEITEMS:
							EnableControl(imgButtonDelete,true);
							EnableControl(imgButtonForward,true);
							EnableControl(imgButtonReply,false);
							this.lblFrom.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_From);
							// In the Deleted folder the Forward button acts as "delete all";
							// imgButtonForward_Click branches on the folder for that.
							this.imgButtonForward.Caption = GUIContext.ActiveLang.getString(Language.Common.SMS_Delete) + " &" + GUIContext.ActiveLang.getString(Language.Common.SMS_All);
							break;
						default:
							EnableControl(imgButtonDelete,false);
							EnableControl(imgButtonForward,false);
							EnableControl(imgButtonReply,false);
							this.lblFrom.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_From);
							this.imgButtonForward.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.SMS_Forward);
							break;
					}
				}
			}
			catch{}
		}
		/// <summary>
		/// Sets the title above the grid; a folder value with no case leaves the previous title.
		/// </summary>
		private void ChangeGridCaption (SMSFolderType FolderType)
		{
			switch(FolderType)
			{
				case SMSFolderType.INBOX: 
				{
					label1.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_Inbox);
					break;
				}
				case SMSFolderType.OUTBOX:
				{
					label1.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_Outbox);
					break;
				}
				case SMSFolderType.DRAFT:
				{
					label1.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_Draft);
					break;
				}
				case SMSFolderType.SENTITEMS:
				{
					label1.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_SentItems);
					break;
				}
				case SMSFolderType.DELETEITEMS:
				{
					label1.Text = GUIContext.ActiveLang.getString(Language.Common.SMS_DeleteItems);
					break;
				}
			}
		}
		/// <summary>
		/// Reloads the grid for a folder. It records the folder, resets the last row, points the
		/// manager at the folder and path, clears the grid and styles, hides the buttons and
		/// empties the pane, and only then reads the XML. A missing file or a table with no rows
		/// returns early, which leaves an empty grid with no buttons shown.
		/// </summary>
		private void FillFolderDataGrid (SMSFolderType FolderType )
		{
			ChangeGridCaption(FolderType);
			this.objSMSType = FolderType;
			m_intLastRow = INT_INVALID_ROW;  
			
			objSMSManager.MessagesFolder = FolderType;
			objSMSManager.SMSFolderPath = MessageFolderPath;

			// The data source becomes an empty view before the styles are cleared, so the old column
			// styles are never applied to the new table (a null source makes Mono's OnLeave throw).
			dgFolder.DataSource = new DataView(new DataTable());
			this.dgFolder.Refresh();
			if (dgFolder.TableStyles.Count > 0)
				dgFolder.TableStyles.Clear();
			
			EnableControl(imgButtonDelete,false);
			EnableControl(imgButtonForward,false);
			EnableControl(imgButtonReply,false);

			((Control)txtPhoneNos).Text = "";
			((Control)lblFrom).Text = "";
			((Control)txtMessage).Text = "";

			string strFilePath = objSMSManager.GetMessagesXML();
			if(!File.Exists(strFilePath))
				return;
			DataSet ds = new DataSet();
			// A read error is swallowed here; the table checks below then end the load with an
			// empty grid.
			try
			{
				ds.ReadXml(objSMSManager.GetMessagesXML());
				arrlstInboxMessages = objSMSManager.GetMessagesArray();
			}
			catch{}
			if(ds.Tables.Count>0)
			{
				if(ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
				{}
				else
					return;
			}
			else
				return;
			DataView dv = ds.Tables[0].DefaultView;
			string srtFilterExp = "";
			switch(FolderType)
			{
				case SMSFolderType.INBOX: 
				{
					srtFilterExp = " DateTime ASC";
					break;
				}
			}

			dgFolder.DataSource = dv;
			this.dgtabStyleFolder = new DataGridTableStyle();
			// The grid uses a table style only when MappingName equals the bound table's name.
			this.dgtabStyleFolder.MappingName = ds.Tables[0].TableName;
			this.dgtabStyleFolder.HeaderBackColor = Color.FromArgb(148,174,206);
			this.dgtabStyleFolder.HeaderFont = new Font("Verdana",9);
			this.dgtabStyleFolder.HeaderForeColor = Color.White;
			this.dgtabStyleFolder.ColumnHeadersVisible = false;
			this.dgtabStyleFolder.GridLineColor = Color.LightGray;
			this.dgtabStyleFolder.GridLineStyle = DataGridLineStyle.Solid;
			this.dgtabStyleFolder.BackColor = GUIContext.ActiveSkin.COLORS_BACK_GRID;
			this.dgtabStyleFolder.RowHeadersVisible = false;
			this.dgtabStyleFolder.SelectionBackColor = Color.LightSkyBlue;
			if (dgFolder.TableStyles.Count > 0) return;
			this.dgtabStyleFolder.GridColumnStyles.Clear ();
			// The fourth column is always the ID. ReturnMessageRowNumber reads grid column 3, so
			// this order must stay. The inbox and Deleted folders show From and the received time;
			// the other folders show To and the sent time.
			switch(FolderType)
			{
				case SMSFolderType.INBOX: 
				{
					dgtabStyleFolder.GridColumnStyles.Add(FormatFROM());
					dgtabStyleFolder.GridColumnStyles.Add(FormatMESSAGE());
					dgtabStyleFolder.GridColumnStyles.Add(FormatRCVDDATETIME());
					dgtabStyleFolder.GridColumnStyles.Add(FormatID());
					break;
				}
				case SMSFolderType.OUTBOX:
				{
					dgtabStyleFolder.GridColumnStyles.Add(FormatTO());
					dgtabStyleFolder.GridColumnStyles.Add(FormatMESSAGE());
					dgtabStyleFolder.GridColumnStyles.Add(FormatSENTDATETIME ());
					dgtabStyleFolder.GridColumnStyles.Add(FormatID());
					break;
				}
				case SMSFolderType.DRAFT:
				{
					dgtabStyleFolder.GridColumnStyles.Add(FormatTO());
					dgtabStyleFolder.GridColumnStyles.Add(FormatMESSAGE());
					dgtabStyleFolder.GridColumnStyles.Add(FormatSENTDATETIME());
					dgtabStyleFolder.GridColumnStyles.Add(FormatID());
					break;
				}
				case SMSFolderType.SENTITEMS:
				{
					dgtabStyleFolder.GridColumnStyles.Add(FormatTO());
					dgtabStyleFolder.GridColumnStyles.Add(FormatMESSAGE());
					dgtabStyleFolder.GridColumnStyles.Add(FormatSENTDATETIME ());
					dgtabStyleFolder.GridColumnStyles.Add(FormatID());
					break;
				}
				case SMSFolderType.DELETEITEMS:
				{
					dgtabStyleFolder.GridColumnStyles.Add(FormatFROM());
					dgtabStyleFolder.GridColumnStyles.Add(FormatMESSAGE());
					dgtabStyleFolder.GridColumnStyles.Add(FormatRCVDDATETIME());
					dgtabStyleFolder.GridColumnStyles.Add(FormatID());
					// Delete All is shown as soon as the Deleted folder loads, before any row is
					// selected.
					EnableControl(imgButtonForward,true);
					this.imgButtonForward.Caption = GUIContext.ActiveLang.getString(Language.Common.SMS_Delete) + " &" + GUIContext.ActiveLang.getString(Language.Common.SMS_All);
					break;
				}
			}
			// Added once its columns are in: Mono's grid reads the columns of a style as it is added.
			dgFolder.TableStyles.Add(this.dgtabStyleFolder);
			this.dgFolder.BackgroundColor = Color.White;
			this.dgFolder.AllowNavigation = false;
			this.dgFolder.ColumnHeadersVisible = true;
			this.dgFolder.GridLineStyle = DataGridLineStyle.Solid;
			this.dgFolder.GridLineColor = Color.Black;
		}
		/// <summary>
		/// Binds the "To" field at width 102 with a localized header. It makes rows bold through
		/// the shared formatter, and a click inside the cell's text box is sent to TextBox_Click.
		/// </summary>
		private DataGridColumnStyle FormatTO()
		{
			DataGridFlatTextBoxColumn dgtbColumn = new DataGridFlatTextBoxColumn(0,"To",GUIContext.ActiveLang.getString(Language.Common.SMS_GRID_To),102,Color.White);
			dgtbColumn.FormatCellEvent +=new FormatCellDelegate(dgftColumn_FormatCellEvent);
			dgtbColumn.TextBox.Click +=new EventHandler(TextBox_Click);
			dgtbColumn.ReadOnly = true;
			return dgtbColumn;
		}
		/// <summary>
		/// Selecting inside a cell's text box does not always raise CurrentCellChanged, so the
		/// first such click calls the handler directly. After that the flag stays 1 and these
		/// clicks do nothing more.
		/// </summary>
		private void TextBox_Click( object sender, EventArgs e)
		{
			if(intGridClick==0)
			{
				dgFolder_CurrentCellChanged(sender,e);
				intGridClick=1;
			}
		}
		private DataGridColumnStyle FormatFROM()
		{
			DataGridFlatTextBoxColumn dgtbColumn = new DataGridFlatTextBoxColumn(0,"From",GUIContext.ActiveLang.getString(Language.Common.SMS_GRID_From),103,Color.White);
			dgtbColumn.FormatCellEvent +=new FormatCellDelegate(dgftColumn_FormatCellEvent);
			dgtbColumn.TextBox.Click +=new EventHandler(TextBox_Click);
			dgtbColumn.TextBox.BackColor = Color.White;
			dgtbColumn.ReadOnly = true;
			return dgtbColumn;
		}
		/// <summary>
		/// Width 0 keeps the ID in the grid, where ReturnMessageRowNumber reads it, without showing
		/// it.
		/// </summary>
		private DataGridColumnStyle FormatID()
		{
			DataGridFlatTextBoxColumn dgtbColumn = new DataGridFlatTextBoxColumn(0,"ID",GUIContext.ActiveLang.getString(Language.Common.SMS_GRID_ID),0,Color.White);
			dgtbColumn.FormatCellEvent +=new FormatCellDelegate(dgftColumn_FormatCellEvent);
			dgtbColumn.TextBox.BackColor = Color.White;
			dgtbColumn.ReadOnly = true;
			return dgtbColumn;
		}
		/// <summary>
		/// Runs for every cell it paints, but only for the inbox. It looks up the read status by
		/// the row's ID in column 5: blank keeps the default font, "0" makes the row bold, and
		/// anything else makes it regular. e.Row indexes the table rows directly, which matches the
		/// display because sorting is off.
		/// </summary>
		private void dgftColumn_FormatCellEvent(object sender, DataGridFlatTextBoxEventArgs e)
		{
			string strReadStatusCheck="";
			if(objSMSType == SMSFolderType.INBOX && e.Row < ((DataView)dgFolder.DataSource).Table.Rows.Count)
			{
				objSMSManager.MessagesFolder = objSMSType;
				objSMSManager.GetMessageReadStatus(((DataView)dgFolder.DataSource).Table.Rows[e.Row].ItemArray[5].ToString(),ref strReadStatusCheck);
				if(strReadStatusCheck.Trim()=="")
					return;

				if(strReadStatusCheck.Trim()=="0")
					e.CellFont = new Font(this.dgFolder.Font.Name,this.dgFolder.Font.Size,FontStyle.Bold);
				else
					e.CellFont = new Font(this.dgFolder.Font.Name,this.dgFolder.Font.Size,FontStyle.Regular);
				strReadStatusCheck = "";
			}
		}
		private DataGridColumnStyle FormatMESSAGE()
		{
			DataGridFlatTextBoxColumn dgtbColumn = new DataGridFlatTextBoxColumn(0,"SMSMessage",GUIContext.ActiveLang.getString(Language.Common.SMS_GRID_Message),350,Color.White);
			dgtbColumn.FormatCellEvent +=new FormatCellDelegate(dgftColumn_FormatCellEvent);
			dgtbColumn.TextBox.BackColor = Color.White;
			dgtbColumn.ReadOnly = true;
			return dgtbColumn;
		}
		private DataGridColumnStyle FormatRCVDDATETIME()
		{
			DataGridFlatTextBoxColumn dgtbColumn = new DataGridFlatTextBoxColumn(0,"DateTime",GUIContext.ActiveLang.getString(Language.Common.SMS_GRID_Received),125,Color.White);
			dgtbColumn.FormatCellEvent +=new FormatCellDelegate(dgftColumn_FormatCellEvent);
			dgtbColumn.ReadOnly = true;
			return dgtbColumn;
		}
		private DataGridColumnStyle FormatSENTDATETIME()
		{
			DataGridFlatTextBoxColumn dgtbColumn = new DataGridFlatTextBoxColumn(0,"DateTime",GUIContext.ActiveLang.getString(Language.Common.SMS_GRID_Sent),125,Color.White);
			dgtbColumn.FormatCellEvent +=new FormatCellDelegate(dgftColumn_FormatCellEvent);
			dgtbColumn.ReadOnly = true;
			return dgtbColumn;
		}
		/// <summary>
		/// Maps the hit-test type to 1 for a column header and to 0 for anything else;
		/// dgFolder_MouseDown checks for 1.
		/// </summary>
		private int ReturnHitTest(DataGrid.HitTestType hitTest)
		{
			switch( hitTest)
			{
				case DataGrid.HitTestType.ColumnHeader:
				{
					return 1;
				}
			}
			return 0;
		}
		/// <summary>
		/// Checks the device before composing. With no "GPRS" wrapper, or a wrapper without ISIM
		/// that has no selected device (index -1), a notice is shown and nothing opens. With ISIM,
		/// a missing SIM gets a notice but the composer still opens.
		/// </summary>
		private void flexButtonSendSMS_Click(object sender, System.EventArgs e)
		{
			Device objDeviceWrapper = GUIFuncLib.getDevWrapper("GPRS");
			if(objDeviceWrapper != null)
			{
				if(objDeviceWrapper.GetType().GetInterface("ISIM") != null)
				{
					
					ISIM objSIM = (ISIM)objDeviceWrapper;
					if(objSIM.GetSIMStatus() == SIMStatus.SIM_NOT_PRESENT)
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SIM_Not_Present),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					if(objDeviceWrapper.SelectedHDevIndex == -1)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SIM_Device_Capable),this.Text);			
						return;
					}
				}
			}
			else
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.GPRS_Capable),this.Text);			
				return;
			}
			
			FrmSendSMS objFrm = new FrmSendSMS();
			objFrm.ShowDialog(this);
			// A new message can land in the outbox, and incoming ones in the inbox, so only those
			// two views are reloaded after the dialog.
			if(objSMSType == SMSFolderType.OUTBOX)
				FillFolderDataGrid(SMSFolderType.OUTBOX);
			if(objSMSType == SMSFolderType.INBOX)
				FillFolderDataGrid(SMSFolderType.INBOX);


		}

		/// <summary>
		/// Activated fires each time the form regains focus; the flag limits the first inbox load
		/// to one time.
		/// </summary>
		private void FrmSMS_Activated(object sender, System.EventArgs e)
		{
			if(!blFormActivated)
			{
				blFormActivated = true;
				FillFolderDataGrid(SMSFolderType.INBOX);
			}
		}

		/// <summary>
		/// Opens the contact import modally, then reloads the inbox or outbox if one of them is
		/// shown.
		/// </summary>
		private void flexButtonUpdates_Click(object sender, System.EventArgs e)
		{
			frmPhoneBookUpdate PhoneBookUpdate = new frmPhoneBookUpdate();
			PhoneBookUpdate.ShowDialog();
				
			if(objSMSType == SMSFolderType.OUTBOX)
				FillFolderDataGrid(SMSFolderType.OUTBOX);
			if(objSMSType == SMSFolderType.INBOX)
				FillFolderDataGrid(SMSFolderType.INBOX);
		}

		/// <summary>
		/// The refresh timer runs only while the outbox is shown; each folder button turns it on or
		/// off here.
		/// </summary>
		private void InitializeOutboxEvent(bool bStatus)
		{
			if(bStatus==true)
				this.tmrRefresh.Enabled = true;
			else
				this.tmrRefresh.Enabled = false;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			FillFolderDataGrid(SMSFolderType.DRAFT);
			InitializeOutboxEvent(false);
		}

		private void flexButtonInbox_Click(object sender, System.EventArgs e)
		{
			FillFolderDataGrid(SMSFolderType.INBOX);
			InitializeOutboxEvent(false);
		}

		/// <summary>
		/// The outbox is loaded first and then polled for changes by tmrRefresh_Tick.
		/// </summary>
		private void flexButtonOutbox_Click(object sender, System.EventArgs e)
		{
			FillFolderDataGrid(SMSFolderType.OUTBOX);
			InitializeOutboxEvent(true);
		}

		private void flexButtonDraft_Click(object sender, System.EventArgs e)
		{
			FillFolderDataGrid(SMSFolderType.DRAFT);
			InitializeOutboxEvent(false);
		}

		private void flexButtonSentItems_Click(object sender, System.EventArgs e)
		{
			FillFolderDataGrid(SMSFolderType.SENTITEMS);
			InitializeOutboxEvent(false);
		}

		private void flexButtonDeleteItems_Click(object sender, System.EventArgs e)
		{
			FillFolderDataGrid(SMSFolderType.DELETEITEMS);
			InitializeOutboxEvent(false);
		}

		/// <summary>
		/// A non-blank column 10 marks one part of a multipart message. A table with fewer than 11
		/// columns throws on the index, and the catch treats the row as a single message.
		/// </summary>
		private bool CheckConcateMessage(int intRowNo)
		{
			bool bMessageFlag = false;
			try
			{
				if(((DataView)dgFolder.DataSource).Table.Rows[intRowNo].ItemArray[10].ToString().Trim()!="")
					bMessageFlag = true;
			}
			catch
			{
				bMessageFlag = false;
			}
			return bMessageFlag;
		}
		/// <summary>
		/// Counts rows whose column 10 starts with the ID as its first "|" field, so ID "4" counts
		/// a row holding "4|2" and not one holding "14|2".
		/// </summary>
		private int ConcatMessageIDCount(string strMsgID)
		{
			int iCount=0;
			for(int intRow=0;intRow<=((DataView)dgFolder.DataSource).Table.Rows.Count-1;intRow++)
			{
				if(((DataView)dgFolder.DataSource).Table.Rows[intRow].ItemArray[10].ToString().Split('|')[0].Trim()==strMsgID.Trim())
					iCount++;
			}
			return iCount;
		}
		/// <summary>
		/// Appends the column 4 text of every matching row, in table row order, to strFullMessage;
		/// callers pass it in empty. With parts "Hel" and "lo" stored in that order the result is
		/// "Hello". The return value stays false on every path; callers use only the text.
		/// </summary>
		private bool GetConcatMessage(string strMsgID, ref string strFullMessage)
		{
			bool bMessageFlag = false;
			ShortMessage shmtMessage=null;
			try
			{
				for(int intRow=0;intRow<=((DataView)dgFolder.DataSource).Table.Rows.Count-1;intRow++)
				{
					if(((DataView)dgFolder.DataSource).Table.Rows[intRow].ItemArray[10].ToString().Split('|')[0].Trim()==strMsgID.Trim())
						strFullMessage = strFullMessage + ((DataView)dgFolder.DataSource).Table.Rows[intRow].ItemArray[4].ToString();
				}
				objSMSManager.MessagesFolder = objSMSType;
			}
			catch(Exception ex)
			{
				bMessageFlag = false;
			}
			return bMessageFlag;
		}
		/// <summary>
		/// Moves every part of a multipart message. Each part is rebuilt from its row, removed from
		/// the shown folder and, unless that folder is Deleted, saved into Deleted. Rows already in
		/// Deleted are just removed. The loop reads the grid's local table, so removals in the
		/// store do not shorten it.
		/// </summary>
		private bool TransferFullMessage(string strMsgID)
		{
			bool bMessageFlag = false;
			ShortMessage shmtMessage=null;
			try
			{
				for(int intRow=0;intRow<=((DataView)dgFolder.DataSource).Table.Rows.Count-1;intRow++)
				{
					if(((DataView)dgFolder.DataSource).Table.Rows[intRow].ItemArray[10].ToString().Split('|')[0].Trim()==strMsgID.Trim())
					{
						shmtMessage = MakeShortMessage(intRow);
						if(shmtMessage != null)
						{
							// The previous part's save left the manager on Deleted, so each part
							// sets the shown folder again before its remove.
							objSMSManager.MessagesFolder = objSMSType;
							objSMSManager.RemoveMessage(shmtMessage);
							if(objSMSType != SMSFolderType.DELETEITEMS)
							{
								objSMSManager.MessagesFolder = SMSFolderType.DELETEITEMS;
								objSMSManager.SaveMessage(shmtMessage);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				bMessageFlag = false;
			}
			return bMessageFlag;
		}
		/// <summary>
		/// Builds a message from one table row. Column 0, or column 1 when 0 is blank, becomes
		/// From, and To is left empty. Columns 2 to 7, 9 and 10 are copied, and column 8 is not.
		/// Any failure, such as a non-numeric read flag, returns null.
		/// </summary>
		private ShortMessage MakeShortMessage(int intSelectedRow_Data)
		{
			ShortMessage shmtMessageTemp=null;
			string strPhNo="" ,strRcvPhNo = "";
			try
			{
				shmtMessageTemp = new ShortMessage ();
				strPhNo = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[0].ToString();
				strRcvPhNo = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[1].ToString();
				if(strPhNo.Trim() == "")
					shmtMessageTemp.From = strRcvPhNo;
				else
					shmtMessageTemp.From = strPhNo;
				shmtMessageTemp.To = "";
				shmtMessageTemp.Recvd_Sent_Date = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[2].ToString();
				shmtMessageTemp.Read = System.Int32.Parse(((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[3].ToString());
				shmtMessageTemp.SMSMessage = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[4].ToString();
				shmtMessageTemp.ID = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[5].ToString();
				shmtMessageTemp.MSGID = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[6].ToString();
				shmtMessageTemp.Acknowledge = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[7].ToString();
				shmtMessageTemp.PDUMessage = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[9].ToString();
				shmtMessageTemp.CTID = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[10].ToString();
			}
			catch(Exception ex)
			{
				shmtMessageTemp = null;
			}
			return shmtMessageTemp;
		}

		/// <summary>
		/// Deletes the selected message, or all parts of a multipart one, by moving it to Deleted;
		/// inside Deleted it is removed for good. The grid row number is used directly as the table
		/// index, which holds because sorting is off.
		/// </summary>
		private void imgButtonDelete_Click(object sender, System.EventArgs e)
		{
			string strPhNo="" ,strRcvPhNo = "";
			string strConcTM = "";
			string[] strConTMID = null;
			int intRecords = 0;

			m_intLastRow = this.dgFolder.CurrentCell.RowNumber;
			int intRow_Data = m_intLastRow;
			
			DialogResult dlgRes;
			if(CheckConcateMessage(intRow_Data)==true)
			{
				strConcTM = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[10].ToString();
				// Column 10 has the form "id|count". For "7|3", three rows with the id "7" must
				// exist, or the delete is refused. A value without "|" makes index 1 throw.
				strConTMID = strConcTM.Split('|');
				if(strConTMID!=null)
				{
					dlgRes = DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_Concatanate_Delete),this.Text,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(dlgRes == DialogResult.Yes)
					{
						intRecords = ConcatMessageIDCount(strConTMID[0].ToString().Trim());
						if(intRecords!=System.Int32.Parse(strConTMID[1]))
						{
							DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_Concatanate_Cant_Delete),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
							return;
						}
						TransferFullMessage(strConTMID[0].ToString().Trim());
					}
					else
						return;
						
				}
			}
			else
			{
				// The single-message copy carries columns 0 to 7 only; PDU and CTID are not kept
				// in the Deleted folder.
				ShortMessage shmtMessageTemp=null;
				shmtMessageTemp = new ShortMessage ();
				strPhNo = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[0].ToString();
				strRcvPhNo = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[1].ToString();
				if(strPhNo.Trim() == "")
					shmtMessageTemp.From = strRcvPhNo;
				else
					shmtMessageTemp.From = strPhNo;
				shmtMessageTemp.To = "";
				shmtMessageTemp.Recvd_Sent_Date = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[2].ToString();
				shmtMessageTemp.Read = System.Int32.Parse(((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[3].ToString());
				shmtMessageTemp.SMSMessage = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[4].ToString();
				shmtMessageTemp.ID = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[5].ToString();
				shmtMessageTemp.MSGID = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[6].ToString();
				shmtMessageTemp.Acknowledge = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[7].ToString();
				// Removes by ID from the folder the manager points at, which the last folder load
				// set to the shown one.
				objSMSManager.RemoveMessage(((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[5].ToString());
				if(objSMSType != SMSFolderType.DELETEITEMS)
				{
					objSMSManager.MessagesFolder = SMSFolderType.DELETEITEMS;
					objSMSManager.SaveMessage(shmtMessageTemp);
				}
			}
			
			// The reload also hides the buttons until a row is selected again.
			FillFolderDataGrid(objSMSType);
		}
		/// <summary>
		/// Reads the hidden ID from grid column 3 of the current row and returns its position in
		/// arrlstInboxMessages. The result is -1 when no ID matches or when the list is null,
		/// because the NullReferenceException is caught.
		/// </summary>
		private int ReturnMessageRowNumber()
		{
			string strMessageID = dgFolder[dgFolder.CurrentCell.RowNumber,3].ToString();
			try
			{
				for(int intCounter=0;intCounter<arrlstInboxMessages.Count;intCounter++)
				{
					ShortMessage sm = (ShortMessage)arrlstInboxMessages[intCounter];
					if(sm.ID.ToString() == strMessageID.Trim())
						return intCounter;
				}
				return INT_INVALID_ROW;
			}
			catch{return INT_INVALID_ROW;}
		}
		/// <summary>
		/// Acts by folder. Inbox opens the composer with the text. Drafts sends directly. Deleted
		/// empties the folder after a confirmation. Sent opens the composer with the text but no
		/// number. Outbox has no case, since its Forward button is hidden.
		/// </summary>
		private void imgButtonForward_Click(object sender, System.EventArgs e)
		{
			int intRow_Data = this.dgFolder.CurrentCell.RowNumber;
			string strConcTM;
			string[] strConTMID = null;
			string strFullMessage="";
			int intRecords=0;
			FrmSendSMS objSendSMS=null;
			switch(objSMSType)
			{
				case SMSFolderType.INBOX:
				{
					objSendSMS = new FrmSendSMS();
					objSendSMS.txtMessage.Text = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[4].ToString();
					objSendSMS.ShowDialog();
					FillFolderDataGrid(SMSFolderType.INBOX);
					break;
				}
				case SMSFolderType.DRAFT:
				{
					// A draft is resent without showing the composer: the form is filled and its
					// send handler is called directly. The signature is turned off so the stored
					// text goes out unchanged.
					objSendSMS = new FrmSendSMS();
					objSendSMS.Message_With_Signature = false;
					objSendSMS.BlankMSGLength();
					strFullMessage = "";
					bool bConcatanateMSG = CheckConcateMessage(intRow_Data);
					if(bConcatanateMSG)
					{
						objSendSMS.chkConcMsg.Checked = true;
						strConcTM = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[10].ToString();
						strConTMID = strConcTM.Split('|');
						if(strConTMID!=null)
						{
							intRecords = ConcatMessageIDCount(strConTMID[0].ToString().Trim());
							// An incomplete multipart draft is not sent; the dialog is not shown,
							// and Resume is still called as on the send path.
							if(intRecords!=System.Int32.Parse(strConTMID[1]))
							{
								DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_Concatanate_Cant_Forward),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
								objSendSMS = null;
								GUIContext.AppConStatus.Resume();
								break;
							}
							GetConcatMessage(strConTMID[0],ref strFullMessage);
						}
						objSendSMS.txtMessage.Text = strFullMessage;
					}
					else
					{
						objSendSMS.chkConcMsg.Checked = false;
						objSendSMS.txtMessage.Text = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[4].ToString();
					}
					// The recipient comes from column 1, not column 0 as in the detail pane.
					objSendSMS.txtPhoneNo.Text = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[1].ToString();
					objSendSMS.imgButtonSend_Click(sender, e);
					// Blocks the UI thread for one second before the connection status is resumed.
					// The Drafts view is not reloaded afterwards.
					Thread.Sleep(1000);
					GUIContext.AppConStatus.Resume();
					if(!bConcatanateMSG)
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_DRAFT_OUTBOX),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
					else
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_DRAFT_OUTBOXConcat),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
				}
				case SMSFolderType.DELETEITEMS:
				{
					DialogResult dlgRes = DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_DeleteAll_Message),GUIContext.ActiveLang.getString(Language.Common.SMS),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(dlgRes == DialogResult.Yes)
						objSMSManager.DeleteAllMessages();
					FillFolderDataGrid(objSMSType);
					break;
				}
				case SMSFolderType.SENTITEMS:
				{
					objSendSMS = new FrmSendSMS();
					strFullMessage = "";
					// Works like the draft case, but the composer is shown for the user to enter
					// recipients instead of sending directly.
					bool bConcatanateMSG = CheckConcateMessage(intRow_Data);
					if(bConcatanateMSG)
					{
						objSendSMS.chkConcMsg.Checked = true;
						strConcTM = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[10].ToString();
						strConTMID = strConcTM.Split('|');
						if(strConTMID!=null)
						{
							intRecords = ConcatMessageIDCount(strConTMID[0].ToString().Trim());
							if(intRecords!=System.Int32.Parse(strConTMID[1]))
							{
								DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_Concatanate_Cant_Forward),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
								objSendSMS = null;
								GUIContext.AppConStatus.Resume();
								break;
							}
							GetConcatMessage(strConTMID[0],ref strFullMessage);
						}
						objSendSMS.txtMessage.Text = strFullMessage;
					}
					else
					{
						objSendSMS.chkConcMsg.Checked = false;
						objSendSMS.txtMessage.Text = ((DataView)dgFolder.DataSource).Table.Rows[intRow_Data].ItemArray[4].ToString();
					}
					objSendSMS.ShowDialog();
					break;
				}
				
			}
		}

		/// <summary>
		/// Fires every 2000 ms while the outbox is shown. A value of 1 in the shared SMSThread flag
		/// means the outbox changed; the view is reloaded and the flag is cleared, so each change
		/// causes one reload, and the selection is reset.
		/// </summary>
		private void tmrRefresh_Tick(object sender, System.EventArgs e)
		{
			if(SMSThread.OutboxStatus == 1)
			{
				Debug.WriteLine("in outbox");
				FillFolderDataGrid(SMSFolderType.OUTBOX);
				SMSThread.OutboxStatus=0;
			}
		}

		/// <summary>
		/// Marking every key event as handled keeps the message pane from being edited while its
		/// text can still be selected and scrolled.
		/// </summary>
		private void txtMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void txtMessage_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// Opens the phonebook modally, then reloads the inbox or outbox if one is shown.
		/// </summary>
		private void flexButtonPhonebook_Click(object sender, System.EventArgs e)
		{
			FrmPhoneBook objFrmPhoneBook = new FrmPhoneBook();
			objFrmPhoneBook.ShowDialog();
			if(objSMSType == SMSFolderType.OUTBOX)
				FillFolderDataGrid(SMSFolderType.OUTBOX);
			if(objSMSType == SMSFolderType.INBOX)
				FillFolderDataGrid(SMSFolderType.INBOX);
		}

		/// <summary>
		/// Reply exists only in the inbox. The composer gets the original text, with all parts
		/// joined for a multipart message, and the number from column 0 without the column 1
		/// fallback the detail pane uses. The inbox is reloaded afterwards.
		/// </summary>
		private void imgButtonReply_Click(object sender, System.EventArgs e)
		{
			int intSelectedRow_Data = this.dgFolder.CurrentCell.RowNumber;
			string strConcTM;
			string[] strConTMID = null;
			string strFullMessage="";
			int intRecords=0;
			FrmSendSMS objSendSMS=null;
			switch(objSMSType)
			{
				case SMSFolderType.INBOX:
				{
					objSendSMS = new FrmSendSMS();
					if(CheckConcateMessage(intSelectedRow_Data)==true)
					{
						objSendSMS.chkConcMsg.Checked = true;
						strConcTM = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[10].ToString();
						strConTMID = strConcTM.Split('|');
						if(strConTMID!=null)
						{
							intRecords = ConcatMessageIDCount(strConTMID[0].ToString().Trim());
							// Refuses to reply when fewer parts are stored than the count after
							// "|".
							if(intRecords!=System.Int32.Parse(strConTMID[1]))
							{
								DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_Concatanate_Cant_Reply),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
								objSendSMS = null;
								return;
							}
							GetConcatMessage(strConTMID[0],ref strFullMessage);
						}
						objSendSMS.txtMessage.Text = strFullMessage;
					}
					else
					{
						objSendSMS.chkConcMsg.Checked = false;
						objSendSMS.txtMessage.Text = ((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[4].ToString();
					}
					objSendSMS.txtPhoneNo.Text =((DataView)dgFolder.DataSource).Table.Rows[intSelectedRow_Data].ItemArray[0].ToString();
					objSendSMS.ShowDialog();
					FillFolderDataGrid(SMSFolderType.INBOX);
					break;
				}

			}
		}

		private void TextBox_GotFocus(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sorting is off, so a click on a column header shows an information notice instead.
		/// </summary>
		private void dgFolder_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DataGrid.HitTestInfo hitTest = dgFolder.HitTest(e.X,e.Y);
			if(ReturnHitTest(hitTest.Type)==1)//1=Column Header
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SMS_Grid_Column),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		private void imgButtonForward_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
