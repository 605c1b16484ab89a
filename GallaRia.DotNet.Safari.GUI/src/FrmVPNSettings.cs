/*
 * Edits VPN connection settings that are kept as keys through AppData. On Load the form fills its
 * two combo boxes, reads the stored values into the text boxes and the private protocol fields,
 * and then sets the security radio buttons and the shortcut checkboxes from further keys. The
 * Typical option resets the protocol fields to fixed defaults. The Advanced option enables a
 * Settings button that opens FrmVPNMoreSettings with this form as its argument. Saving checks the
 * address first, then writes every key in SetValuesInXML, calls AppData.saveDataFile and closes
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using GallaRia.DotNet.Safari.SafariGUILib;
using Crownwood.DotNetMagic.Controls;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Management.Ras;
using Crownwood.DotNetMagic.Common;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmVPNSettings : RoundForm
	{
		#region DLL Declaiation
		/* Private Variables */
		private int m_intEncryptionType = 0;
		private bool m_boolUseWindowLogon= false;
		private bool m_boolPAPRequired = false;
		private bool m_boolSPAPRequired = false;
		private bool m_boolCHAPRequired = false;
		private bool m_boolMSCHAPRequired = false;
		private bool m_boololderMSCHAPRequired = false;
		private bool m_boolMSCHAPv2Required = false;
		/// <summary>
		/// SetValuesFromXML does not read these two fields, so they hold false and 0 on each new
		/// form unless set through UseEAP and EAPOptions.
		/// </summary>
		private bool m_boolUseEAP = false;
		private int m_intEAPOptions = 0;
		
		/* Public Propertices */
		public int EncryptionType
		{get{return m_intEncryptionType;}
		 set{m_intEncryptionType = value;}
		}
		public bool PAPRequired
		{get{return m_boolPAPRequired;}
			set{m_boolPAPRequired = value;
			}
		}
		public bool SPAPRequired
		{get{return m_boolSPAPRequired;}
			set{m_boolSPAPRequired = value;}
		}
		public bool CHAPRequired
		{get{return m_boolCHAPRequired;}
			set{m_boolCHAPRequired = value;}
		}
		public bool MSCHAPRequired
		{get{return m_boolMSCHAPRequired;}
			set{m_boolMSCHAPRequired = value;}
		}
		public bool olderMSCHAPRequired
		{get{return m_boololderMSCHAPRequired;}
			set{m_boololderMSCHAPRequired =value;}
		}
		public bool MSCHAPv2Required
		{get{return m_boolMSCHAPv2Required;}
			set{m_boolMSCHAPv2Required = value;}
		}
		public bool UseWindowLogon
		{get{return m_boolUseWindowLogon;}
			set{m_boolUseWindowLogon = value;}
		}
		public bool UseEAP
		{get{return m_boolUseEAP;}
			set{m_boolUseEAP = value;}
		}
		public int EAPOptions
		{get{return m_intEAPOptions;}
			set{m_intEAPOptions = value;}
		}
		#endregion

        

     

		#region Windows Form Designer generated code
		
		private TabPage tbMicVPN;
		private TabPage tbExtVPN;
		private GroupBox gpBox;
		private CheckBox chkUseWindows;
		private CheckBox chkDataEncrypt;
		private RadioButton optTypical;
		private RadioButton optAdvance;
		private Label lblAdvanceText;
		private TextBox txtIPAddress;
		private TextBox txtExternalVPN;
		private OpenFileDialog dlgBrowse;
		private CheckBox chkMSVPNShortCut;
		private TabControl tabVPNSettings;
		private CheckBox chkExtShortCut;
		private System.ComponentModel.Container components = null;
		private FlexComboBox flexValidId;
		private ImgButton imgSettings;
		private ImgButton imgSave;
		private ImgButton imgClose;
		private ImgButton imgBrowse;
		private TextBox txtUserName;
		private TextBox txtPwd;
		private FlexComboBox flexVPNType;
		private FlexComboBox flexComboBox2;
		private Label lblUserName;
		private Label lblTypical;
		private Label lblIpaddress;
		private Label lblPwd;
		private Label lblVpnType;
		private Label lblExternal;
		#endregion

		public FrmVPNSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The skin fonts are set after InitializeComponent so that they replace the Verdana
			// fonts the designer assigns.
			lblAdvanceText.Font = lblExternal.Font = lblIpaddress.Font = lblPwd.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblTypical.Font = lblUserName.Font = lblVpnType.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtExternalVPN.Font = txtIPAddress.Font = txtPwd.Font = txtUserName.Font = GUIContext.ActiveSkin.FONTS_DATA;
			optAdvance.Font = optTypical.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			chkDataEncrypt.Font = chkExtShortCut.Font = chkMSVPNShortCut.Font = chkUseWindows.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initDialogImages(this,true);
			GUIFuncLib.initCombo(flexValidId);
			GUIFuncLib.initImgButton2(imgSettings);
			GUIFuncLib.initImgButton2(imgSave);
			GUIFuncLib.initImgButton2(imgClose);
			GUIFuncLib.initImgButton2(imgBrowse);
			GUIFuncLib.initCombo(flexVPNType);
			this.CenterToScreen();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer container. A finalizer call goes
			// straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            this.tbMicVPN = new Crownwood.DotNetMagic.Controls.TabPage();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.chkMSVPNShortCut = new System.Windows.Forms.CheckBox();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.gpBox = new System.Windows.Forms.GroupBox();
            this.imgSettings = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.flexValidId = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.lblAdvanceText = new System.Windows.Forms.Label();
            this.chkUseWindows = new System.Windows.Forms.CheckBox();
            this.lblTypical = new System.Windows.Forms.Label();
            this.optTypical = new System.Windows.Forms.RadioButton();
            this.chkDataEncrypt = new System.Windows.Forms.CheckBox();
            this.optAdvance = new System.Windows.Forms.RadioButton();
            this.lblIpaddress = new System.Windows.Forms.Label();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.flexVPNType = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.flexComboBox2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.lblVpnType = new System.Windows.Forms.Label();
            this.tbExtVPN = new Crownwood.DotNetMagic.Controls.TabPage();
            this.imgBrowse = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.txtExternalVPN = new System.Windows.Forms.TextBox();
            this.lblExternal = new System.Windows.Forms.Label();
            this.chkExtShortCut = new System.Windows.Forms.CheckBox();
            this.tabVPNSettings = new Crownwood.DotNetMagic.Controls.TabControl();
            this.dlgBrowse = new System.Windows.Forms.OpenFileDialog();
            this.imgSave = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgClose = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.tbMicVPN.SuspendLayout();
            this.gpBox.SuspendLayout();
            this.tbExtVPN.SuspendLayout();
            this.tabVPNSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbMicVPN
            // 
            this.tbMicVPN.BackColor = System.Drawing.Color.White;
            this.tbMicVPN.Controls.Add(this.txtUserName);
            this.tbMicVPN.Controls.Add(this.lblUserName);
            this.tbMicVPN.Controls.Add(this.chkMSVPNShortCut);
            this.tbMicVPN.Controls.Add(this.txtIPAddress);
            this.tbMicVPN.Controls.Add(this.gpBox);
            this.tbMicVPN.Controls.Add(this.lblIpaddress);
            this.tbMicVPN.Controls.Add(this.lblPwd);
            this.tbMicVPN.Controls.Add(this.txtPwd);
            this.tbMicVPN.Controls.Add(this.flexVPNType);
            this.tbMicVPN.Controls.Add(this.flexComboBox2);
            this.tbMicVPN.Controls.Add(this.lblVpnType);
            this.tbMicVPN.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbMicVPN.InactiveBackColor = System.Drawing.Color.Empty;
            this.tbMicVPN.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tbMicVPN.InactiveTextColor = System.Drawing.Color.Empty;
            this.tbMicVPN.Location = new System.Drawing.Point(0, 25);
            this.tbMicVPN.Name = "tbMicVPN";
            this.tbMicVPN.SelectBackColor = System.Drawing.Color.Empty;
            this.tbMicVPN.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tbMicVPN.SelectTextColor = System.Drawing.Color.Empty;
            this.tbMicVPN.Size = new System.Drawing.Size(472, 431);
            this.tbMicVPN.TabIndex = 3;
            this.tbMicVPN.Title = "Microsoft VPN";
            this.tbMicVPN.ToolTip = "General Settings";
            this.tbMicVPN.PropertyChanged += new Crownwood.DotNetMagic.Controls.TabPage.PropChangeHandler(this.tbMicVPN_PropertyChanged);
            // 
            // txtUserName
            // 
            this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserName.Location = new System.Drawing.Point(95, 78);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(144, 23);
            this.txtUserName.TabIndex = 3;
            this.txtUserName.Text = "";
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(16, 80);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(80, 16);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = "User Name";
            // 
            // chkMSVPNShortCut
            // 
            this.chkMSVPNShortCut.Checked = true;
            this.chkMSVPNShortCut.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMSVPNShortCut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkMSVPNShortCut.Location = new System.Drawing.Point(16, 406);
            this.chkMSVPNShortCut.Name = "chkMSVPNShortCut";
            this.chkMSVPNShortCut.Size = new System.Drawing.Size(440, 16);
            this.chkMSVPNShortCut.TabIndex = 16;
            this.chkMSVPNShortCut.Text = "Create shortcut in Application Menu";
            this.chkMSVPNShortCut.CheckedChanged += new System.EventHandler(this.chkMSVPNShortCut_CheckedChanged);
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIPAddress.Location = new System.Drawing.Point(16, 40);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(304, 23);
            this.txtIPAddress.TabIndex = 1;
            this.txtIPAddress.Text = "";
            // 
            // gpBox
            // 
            this.gpBox.Controls.Add(this.imgSettings);
            this.gpBox.Controls.Add(this.flexValidId);
            this.gpBox.Controls.Add(this.lblAdvanceText);
            this.gpBox.Controls.Add(this.chkUseWindows);
            this.gpBox.Controls.Add(this.lblTypical);
            this.gpBox.Controls.Add(this.optTypical);
            this.gpBox.Controls.Add(this.chkDataEncrypt);
            this.gpBox.Controls.Add(this.optAdvance);
            this.gpBox.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gpBox.Location = new System.Drawing.Point(16, 112);
            this.gpBox.Name = "gpBox";
            this.gpBox.Size = new System.Drawing.Size(448, 256);
            this.gpBox.TabIndex = 6;
            this.gpBox.TabStop = false;
            this.gpBox.Text = "Security Options";
            this.gpBox.Enter += new System.EventHandler(this.gpBox_Enter);
            // 
            // imgSettings
            // 
            this.imgSettings.AutoSize = false;
            this.imgSettings.Caption = "";
            this.imgSettings.CaptionAtBottom = false;
            this.imgSettings.ImageOff = null;
            this.imgSettings.ImageOn = null;
            this.imgSettings.Location = new System.Drawing.Point(336, 224);
            this.imgSettings.Name = "imgSettings";
            this.imgSettings.ShowFocusRect = false;
            this.imgSettings.Size = new System.Drawing.Size(104, 24);
            this.imgSettings.TabIndex = 8;
            this.imgSettings.Click += new System.EventHandler(this.imgSettings_Click);
            // 
            // flexValidId
            // 
            this.flexValidId.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexValidId.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexValidId.BorderColor = System.Drawing.Color.Black;
            this.flexValidId.CaptionImage = null;
            this.flexValidId.DefaultBGColor = System.Drawing.Color.White;
            this.flexValidId.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexValidId.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexValidId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexValidId.ForeSelColor = System.Drawing.Color.Black;
            this.flexValidId.HorizontalItemMargin = 0;
            this.flexValidId.ImageWidth = 0;
            this.flexValidId.IndicatorColor = System.Drawing.Color.Black;
            this.flexValidId.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.ForeColor;
            this.flexValidId.Location = new System.Drawing.Point(32, 88);
            this.flexValidId.Name = "flexValidId";
            this.flexValidId.Size = new System.Drawing.Size(328, 24);
            this.flexValidId.TabIndex = 9;
            this.flexValidId.VerticalItemMargin = 0;
            // 
            // lblAdvanceText
            // 
            this.lblAdvanceText.Location = new System.Drawing.Point(32, 208);
            this.lblAdvanceText.Name = "lblAdvanceText";
            this.lblAdvanceText.Size = new System.Drawing.Size(288, 40);
            this.lblAdvanceText.TabIndex = 13;
            this.lblAdvanceText.Text = "Using these settings require a knowledge of security protocols.";
            // 
            // chkUseWindows
            // 
            this.chkUseWindows.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkUseWindows.Location = new System.Drawing.Point(32, 112);
            this.chkUseWindows.Name = "chkUseWindows";
            this.chkUseWindows.Size = new System.Drawing.Size(360, 32);
            this.chkUseWindows.TabIndex = 10;
            this.chkUseWindows.Text = "A&utomatically use my Windows logon name and password (and domain if any)";
            // 
            // lblTypical
            // 
            this.lblTypical.Location = new System.Drawing.Point(32, 64);
            this.lblTypical.Name = "lblTypical";
            this.lblTypical.Size = new System.Drawing.Size(224, 16);
            this.lblTypical.TabIndex = 8;
            this.lblTypical.Text = "&Validate my identity as follows:";
            this.lblTypical.Click += new System.EventHandler(this.label2_Click);
            // 
            // optTypical
            // 
            this.optTypical.Checked = true;
            this.optTypical.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optTypical.Location = new System.Drawing.Point(16, 32);
            this.optTypical.Name = "optTypical";
            this.optTypical.Size = new System.Drawing.Size(248, 24);
            this.optTypical.TabIndex = 7;
            this.optTypical.TabStop = true;
            this.optTypical.Text = "Typical (recommended settings)";
            this.optTypical.CheckedChanged += new System.EventHandler(this.optTypical_CheckedChanged);
            // 
            // chkDataEncrypt
            // 
            this.chkDataEncrypt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkDataEncrypt.Location = new System.Drawing.Point(32, 152);
            this.chkDataEncrypt.Name = "chkDataEncrypt";
            this.chkDataEncrypt.Size = new System.Drawing.Size(320, 16);
            this.chkDataEncrypt.TabIndex = 11;
            this.chkDataEncrypt.Text = "Requ&ire data encryption (disconnect if none)";
            // 
            // optAdvance
            // 
            this.optAdvance.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optAdvance.Location = new System.Drawing.Point(16, 184);
            this.optAdvance.Name = "optAdvance";
            this.optAdvance.Size = new System.Drawing.Size(224, 24);
            this.optAdvance.TabIndex = 12;
            this.optAdvance.Text = "A&dvanced (custom settings)";
            this.optAdvance.CheckedChanged += new System.EventHandler(this.optAdvance_CheckedChanged);
            // 
            // lblIpaddress
            // 
            this.lblIpaddress.Location = new System.Drawing.Point(16, 8);
            this.lblIpaddress.Name = "lblIpaddress";
            this.lblIpaddress.Size = new System.Drawing.Size(448, 32);
            this.lblIpaddress.TabIndex = 0;
            this.lblIpaddress.Text = "Host name or IP address of destination (such as microsoft.com or 157.54.0.1)";
            // 
            // lblPwd
            // 
            this.lblPwd.Location = new System.Drawing.Point(248, 80);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(72, 16);
            this.lblPwd.TabIndex = 4;
            this.lblPwd.Text = "Password";
            // 
            // txtPwd
            // 
            this.txtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPwd.Location = new System.Drawing.Point(320, 78);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(144, 23);
            this.txtPwd.TabIndex = 5;
            this.txtPwd.Text = "";
            // 
            // flexVPNType
            // 
            this.flexVPNType.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexVPNType.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexVPNType.BorderColor = System.Drawing.Color.Black;
            this.flexVPNType.CaptionImage = null;
            this.flexVPNType.DefaultBGColor = System.Drawing.Color.White;
            this.flexVPNType.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexVPNType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexVPNType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexVPNType.ForeSelColor = System.Drawing.Color.Black;
            this.flexVPNType.HorizontalItemMargin = 0;
            this.flexVPNType.ImageWidth = 0;
            this.flexVPNType.IndicatorColor = System.Drawing.Color.Black;
            this.flexVPNType.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.ForeColor;
            this.flexVPNType.Location = new System.Drawing.Point(104, 373);
            this.flexVPNType.Name = "flexVPNType";
            this.flexVPNType.Size = new System.Drawing.Size(224, 24);
            this.flexVPNType.TabIndex = 15;
            this.flexVPNType.VerticalItemMargin = 0;
            // 
            // flexComboBox2
            // 
            this.flexComboBox2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBox2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBox2.BorderColor = System.Drawing.Color.Black;
            this.flexComboBox2.CaptionImage = null;
            this.flexComboBox2.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBox2.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBox2.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBox2.HorizontalItemMargin = 0;
            this.flexComboBox2.ImageWidth = 0;
            this.flexComboBox2.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBox2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.ForeColor;
            this.flexComboBox2.Location = new System.Drawing.Point(256, 688);
            this.flexComboBox2.Name = "flexComboBox2";
            this.flexComboBox2.Size = new System.Drawing.Size(168, 24);
            this.flexComboBox2.TabIndex = 6;
            this.flexComboBox2.VerticalItemMargin = 0;
            // 
            // lblVpnType
            // 
            this.lblVpnType.Location = new System.Drawing.Point(16, 378);
            this.lblVpnType.Name = "lblVpnType";
            this.lblVpnType.Size = new System.Drawing.Size(80, 16);
            this.lblVpnType.TabIndex = 14;
            this.lblVpnType.Text = "VPN Type";
            // 
            // tbExtVPN
            // 
            this.tbExtVPN.BackColor = System.Drawing.Color.White;
            this.tbExtVPN.Controls.Add(this.imgBrowse);
            this.tbExtVPN.Controls.Add(this.txtExternalVPN);
            this.tbExtVPN.Controls.Add(this.lblExternal);
            this.tbExtVPN.Controls.Add(this.chkExtShortCut);
            this.tbExtVPN.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbExtVPN.InactiveBackColor = System.Drawing.Color.Empty;
            this.tbExtVPN.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tbExtVPN.InactiveTextColor = System.Drawing.Color.Empty;
            this.tbExtVPN.Location = new System.Drawing.Point(0, 25);
            this.tbExtVPN.Name = "tbExtVPN";
            this.tbExtVPN.SelectBackColor = System.Drawing.Color.Empty;
            this.tbExtVPN.Selected = false;
            this.tbExtVPN.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tbExtVPN.SelectTextColor = System.Drawing.Color.Empty;
            this.tbExtVPN.Size = new System.Drawing.Size(472, 431);
            this.tbExtVPN.TabIndex = 4;
            this.tbExtVPN.Title = "External VPN";
            this.tbExtVPN.ToolTip = "GPRS related settings";
            this.tbExtVPN.Visible = false;
            // 
            // imgBrowse
            // 
            this.imgBrowse.AutoSize = false;
            this.imgBrowse.Caption = "&Browse...";
            this.imgBrowse.CaptionAtBottom = false;
            this.imgBrowse.ImageOff = null;
            this.imgBrowse.ImageOn = null;
            this.imgBrowse.Location = new System.Drawing.Point(344, 176);
            this.imgBrowse.Name = "imgBrowse";
            this.imgBrowse.ShowFocusRect = false;
            this.imgBrowse.Size = new System.Drawing.Size(112, 24);
            this.imgBrowse.TabIndex = 19;
            this.imgBrowse.Click += new System.EventHandler(this.imgBrowse_Click);
            // 
            // txtExternalVPN
            // 
            this.txtExternalVPN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtExternalVPN.Location = new System.Drawing.Point(136, 144);
            this.txtExternalVPN.Name = "txtExternalVPN";
            this.txtExternalVPN.Size = new System.Drawing.Size(320, 23);
            this.txtExternalVPN.TabIndex = 18;
            this.txtExternalVPN.Text = "";
            // 
            // lblExternal
            // 
            this.lblExternal.Location = new System.Drawing.Point(24, 152);
            this.lblExternal.Name = "lblExternal";
            this.lblExternal.Size = new System.Drawing.Size(104, 16);
            this.lblExternal.TabIndex = 17;
            this.lblExternal.Text = "External VPN:";
            // 
            // chkExtShortCut
            // 
            this.chkExtShortCut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkExtShortCut.Location = new System.Drawing.Point(16, 224);
            this.chkExtShortCut.Name = "chkExtShortCut";
            this.chkExtShortCut.Size = new System.Drawing.Size(448, 16);
            this.chkExtShortCut.TabIndex = 20;
            this.chkExtShortCut.Text = "Create shortcut in Application Menu";
            this.chkExtShortCut.CheckedChanged += new System.EventHandler(this.chkExtShortCut_CheckedChanged);
            // 
            // tabVPNSettings
            // 
            this.tabVPNSettings.BackColor = System.Drawing.Color.White;
            this.tabVPNSettings.DragOverSelect = false;
            this.tabVPNSettings.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabVPNSettings.IDEPixelArea = false;
            this.tabVPNSettings.Location = new System.Drawing.Point(8, 32);
            this.tabVPNSettings.Name = "tabVPNSettings";
            this.tabVPNSettings.PositionTop = true;
            this.tabVPNSettings.SelectedIndex = 0;
            this.tabVPNSettings.Size = new System.Drawing.Size(472, 456);
            this.tabVPNSettings.TabIndex = 6;
            this.tabVPNSettings.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
                                                                                                    this.tbMicVPN,
                                                                                                    this.tbExtVPN});
            this.tabVPNSettings.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tbctrlSettings_SelectionChanged);
            // 
            // imgSave
            // 
            this.imgSave.AutoSize = false;
            this.imgSave.Caption = "";
            this.imgSave.CaptionAtBottom = false;
            this.imgSave.ImageOff = null;
            this.imgSave.ImageOn = null;
            this.imgSave.Location = new System.Drawing.Point(280, 512);
            this.imgSave.Name = "imgSave";
            this.imgSave.ShowFocusRect = false;
            this.imgSave.Size = new System.Drawing.Size(96, 24);
            this.imgSave.TabIndex = 21;
            this.imgSave.Click += new System.EventHandler(this.imgSave_Click);
            this.imgSave.Load += new System.EventHandler(this.imgSave_Load);
            // 
            // imgClose
            // 
            this.imgClose.AutoSize = false;
            this.imgClose.Caption = "";
            this.imgClose.CaptionAtBottom = false;
            this.imgClose.ImageOff = null;
            this.imgClose.ImageOn = null;
            this.imgClose.Location = new System.Drawing.Point(384, 512);
            this.imgClose.Name = "imgClose";
            this.imgClose.ShowFocusRect = false;
            this.imgClose.Size = new System.Drawing.Size(96, 24);
            this.imgClose.TabIndex = 22;
            this.imgClose.Click += new System.EventHandler(this.imgClose_Click);
            // 
            // FrmVPNSettings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 544);
            this.Controls.Add(this.imgClose);
            this.Controls.Add(this.imgSave);
            this.Controls.Add(this.tabVPNSettings);
            this.DockPadding.Top = 22;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmVPNSettings";
            this.Text = "FrmVPNSettings";
            this.Load += new System.EventHandler(this.FrmVPNSettings_Load);
            this.Controls.SetChildIndex(this.tabVPNSettings, 0);
            this.Controls.SetChildIndex(this.imgSave, 0);
            this.Controls.SetChildIndex(this.imgClose, 0);
            this.tbMicVPN.ResumeLayout(false);
            this.gpBox.ResumeLayout(false);
            this.tbExtVPN.ResumeLayout(false);
            this.tabVPNSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#region Custom Code

		/// <summary>
		/// Both combos must be filled before any SelectedIndex is set, because an index on an empty
		/// list is out of range. SetValuesFromXML then replaces index 0 with the stored VPNType.
		/// </summary>
		private void FrmVPNSettings_Load(object sender, System.EventArgs e)
		{
			this.Text = "VPN Manager Settings";
			FillSecurityOptions();
			FillVPNTypes();
			imgSettings.Caption = "&Settings...";
			imgSave.Caption = "Save";
			imgClose.Caption = "Close";
			flexVPNType.SelectedIndex = 0;
			SetValuesFromXML();
			

			// Checking chkExtShortCut makes its handler clear chkMSVPNShortCut. For a DefaultVPN
			// value of 0 the designer default stays in place, so the Microsoft shortcut remains
			// checked.
			int intShortCut = int.Parse(AppData.readKey("DefaultVPN").ToString());
			// optTypical starts checked in the designer, so clearing it fires
			// optTypical_CheckedChanged. That handler enables imgSettings and unchecks
			// chkDataEncrypt, and the next lines disable the controls again. If SecurityOption is
			// neither 1 nor 2, the form shows with no option chosen.
			optTypical.Checked = false;
			optAdvance.Checked = false;
			chkUseWindows.Enabled = false;
			chkDataEncrypt.Enabled = false;
			imgSettings.Enabled = false;
			if (intShortCut == 1)
				chkMSVPNShortCut.Checked = true;
			else if (intShortCut == 2)
				chkExtShortCut.Checked = true;

			String szSubOption;
			// Checking optTypical fires its handler, which sets flexValidId to 0, checks
			// chkDataEncrypt and resets the protocol fields. The stored values read afterwards
			// override it. SecuritySubOption holds an ItemValue, so "2" becomes index 1.
			if (int.Parse(AppData.readKey("SecurityOption").ToString()) == 1)
			{
				optTypical.Checked = true; 
				chkUseWindows.Enabled = true;
				chkDataEncrypt.Enabled = true;
				chkUseWindows.Checked = bool.Parse(AppData.readKey("UseWindowLogon").ToString());
				chkDataEncrypt.Checked = bool.Parse(AppData.readKey("RequireDataEncryption").ToString());
				szSubOption = AppData.readKey("SecuritySubOption").ToString() ; 
				flexValidId.SelectedIndex = int.Parse(szSubOption) - 1 ;
			}
			// Checking optAdvance fires optAdvance_CheckedChanged, which disables chkDataEncrypt,
			// chkUseWindows and flexValidId.
			if (int.Parse(AppData.readKey("SecurityOption").ToString()) == 2)
			{
				optAdvance.Checked = true;imgSettings.Enabled = true;
			}
			tabVPNSettings.SelectedTab= tbMicVPN;
		}

		/// <summary>
		/// Runs on both check and uncheck. Choosing Advanced reaches here with Checked false and
		/// clears chkDataEncrypt. The defaults match what the Typical branch of SetValuesInXML
		/// writes: EncryptionType 2, with MSCHAP and MSCHAPv2 on and every other protocol off.
		/// UseEAP and EAPOptions are left unchanged.
		/// </summary>
		private void optTypical_CheckedChanged(object sender, System.EventArgs e)
		{
			imgSettings.Enabled = !optTypical.Checked;
			if (optTypical.Checked)
			{
				flexValidId.SelectedIndex = 0;
				CHAPRequired=false;
				PAPRequired =false;
				SPAPRequired = false;
				MSCHAPRequired = true;
				MSCHAPv2Required = true;
				olderMSCHAPRequired = false;
				UseWindowLogon = false;
				EncryptionType =2;
				chkDataEncrypt.Checked=true; 
			}
			else
			{
					chkDataEncrypt.Checked = false;
			}
		}

		private void tbctrlSettings_SelectionChanged(TabControl sender, TabPage oldPage, TabPage newPage)
		{

		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			
		}

		private void gpBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void tbMicVPN_PropertyChanged(TabPage page, TabPage.Property prop, object oldValue)
		{
			
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// The handler acts only when the box becomes checked, so unchecking does not cascade. Both
		/// boxes can end up clear, which saves DefaultVPN as "0".
		/// </summary>
		private void chkExtShortCut_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkExtShortCut.Checked)
				chkMSVPNShortCut.Checked = false;
		}

		private void chkMSVPNShortCut_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMSVPNShortCut.Checked)
				chkExtShortCut.Checked = false;
		}

		/// <summary>
		/// A blank or whitespace-only address shows a message and keeps the form open. Otherwise
		/// SetValuesInXML saves the settings and closes the form.
		/// </summary>
		private void imgSave_Click(object sender, System.EventArgs e)
		{			
			if (txtIPAddress.Text.Trim().Length == 0)
			{
				DisplayMessage.Show("Specify the VPN IP address or the Server Name to connect",this.Text);
				txtIPAddress.Focus();
			}
			else
			{
				SetValuesInXML();
			}
		}
		private void imgClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void optAdvance_CheckedChanged(object sender, System.EventArgs e)
		{
			// The Typical-only controls are disabled while Advanced is selected. They become
			// enabled again only when this handler runs with optAdvance unchecked.
			imgSettings.Enabled = optAdvance.Checked;
			chkDataEncrypt.Enabled = !optAdvance.Checked;
			chkUseWindows.Enabled = !optAdvance.Checked;
			flexValidId.Enabled = !optAdvance.Checked;
		}

		/// <summary>
		/// The dialog is preseeded with the current path when one exists. The ShowDialog result is
		/// not checked, so on Cancel the box receives FileName as it stood: the preseeded path, or
		/// the dialog's earlier value.
		/// </summary>
		private void imgBrowse_Click(object sender, System.EventArgs e)
		{
			dlgBrowse.Filter = "Executeable Files|*.exe";
			if (txtExternalVPN.Text.Trim().Length >0 ) dlgBrowse.FileName = txtExternalVPN.Text;
			dlgBrowse.ShowDialog();
			txtExternalVPN.Text = dlgBrowse.FileName;
		}

		/// <summary>
		/// The dialog is shown modally and disposed explicitly, because a form shown with
		/// ShowDialog is not disposed when it closes.
		/// </summary>
		private void imgSettings_Click(object sender, System.EventArgs e)
		{
			FrmVPNMoreSettings oFrmMSSettings = new FrmVPNMoreSettings(this);
			oFrmMSSettings.ShowDialog();
			oFrmMSSettings.Dispose();
		}
		
		/// <summary>
		/// The ItemValues "1" and "2" are what SecuritySubOption stores. Load subtracts 1 from the
		/// stored value to get back the list index.
		/// </summary>
		private void FillSecurityOptions()
		{
			FlexListItem oFlexItem = new FlexListItem();
			oFlexItem.ItemText = "Require secure Password";
			oFlexItem.ItemValue = "1";
			flexValidId.Items.Add(oFlexItem);

			oFlexItem = new FlexListItem();
			oFlexItem.ItemText = "Use smart card";
			oFlexItem.ItemValue = "2";
			flexValidId.Items.Add(oFlexItem);
		}

		/// <summary>
		/// Each ItemValue equals the item's list position, 0 to 4. This lets the stored VPNType
		/// serve directly as SelectedIndex in SetValuesFromXML.
		/// </summary>
		private void FillVPNTypes()
		{
			FlexListItem oFlexItem = new FlexListItem();
			oFlexItem.ItemText = VPNEntry.EnumVPNStrategy.Automatic.ToString();
			oFlexItem.ItemValue = "0";
			this.flexVPNType.Items.Add(oFlexItem);

			oFlexItem = new FlexListItem();
			oFlexItem.ItemText = VPNEntry.EnumVPNStrategy.PPTPOnly.ToString();
			oFlexItem.ItemValue = "1";
			this.flexVPNType.Items.Add(oFlexItem);

			oFlexItem = new FlexListItem();
			oFlexItem.ItemText = VPNEntry.EnumVPNStrategy.UseL2TPonly.ToString();
			oFlexItem.ItemValue = "2";
			this.flexVPNType.Items.Add(oFlexItem);

			oFlexItem = new FlexListItem();
			oFlexItem.ItemText = VPNEntry.EnumVPNStrategy.TryPPTPfirst.ToString();
			oFlexItem.ItemValue = "3";
			this.flexVPNType.Items.Add(oFlexItem);

			oFlexItem = new FlexListItem();
			oFlexItem.ItemText = VPNEntry.EnumVPNStrategy.TryL2TPfirst.ToString();
			oFlexItem.ItemValue = "4";
			this.flexVPNType.Items.Add(oFlexItem);
		}

		/// <summary>
		/// Every value goes through int.Parse or bool.Parse. Text that is not a number, or not True
		/// or False, throws FormatException and stops Load partway.
		/// </summary>
		private void SetValuesFromXML()
		{
		
			//------------------Read Values from the Configuration File
			txtIPAddress.Text = AppData.readKey("VPNaddress").ToString();
			txtExternalVPN.Text = AppData.readKey("CustomVPNExe").ToString();
			String szVPNType = AppData.readKey("VPNType").ToString();
			// The stored value must lie within 0 to 4, the five items added by FillVPNTypes.
			flexVPNType.SelectedIndex = int.Parse(szVPNType); 

			txtUserName.Text = AppData.readKey("VPNUserName").ToString();
			txtPwd.Text = AppData.readKey("VPNPwd").ToString();
			
			EncryptionType = int.Parse(AppData.readKey("EncryptionType").ToString());
			CHAPRequired = bool.Parse(AppData.readKey("CHAPRequired").ToString());
			MSCHAPRequired = bool.Parse(AppData.readKey("MSCHAPRequired").ToString());
			MSCHAPv2Required = bool.Parse(AppData.readKey("MSCHAPv2Required").ToString());
			olderMSCHAPRequired = bool.Parse(AppData.readKey("olderMSCHAPRequired").ToString());
			PAPRequired = bool.Parse(AppData.readKey("PAPRequired").ToString());
			SPAPRequired =  bool.Parse(AppData.readKey("SPAPRequired").ToString());
			UseWindowLogon = bool.Parse(AppData.readKey("UseWindowLogon").ToString());
		}
		
		/// <summary>
		/// The Typical branch writes fixed protocol values and not the fields, so Advanced choices
		/// made earlier are replaced on disk. UseWindowLogon is written twice with the same value.
		/// </summary>
		private void SetValuesInXML()
		{
			AppData.writeKey("VPNaddress",txtIPAddress.Text);
			AppData.writeKey("VPNUserName",txtUserName.Text);
			AppData.writeKey("VPNPwd",txtPwd.Text);
			AppData.writeKey("VPNType", ((FlexListItem)this.flexVPNType.SelectedItem).ItemValue.ToString());
			if (optTypical.Checked)
			{
				AppData.writeKey("SecurityOption","1");
				AppData.writeKey("SecuritySubOption",((FlexListItem)flexValidId.SelectedItem).ItemValue.ToString());
				AppData.writeKey("UseWindowLogon",chkUseWindows.Checked.ToString());
				AppData.writeKey("RequireDataEncryption",chkDataEncrypt.Checked.ToString());
				AppData.writeKey("EncryptionType","2");
				AppData.writeKey("AllowEap","False");
				AppData.writeKey("EAPType","0");
				AppData.writeKey("PAPRequired","False");
				AppData.writeKey("SPAPRequired","False");
				AppData.writeKey("CHAPRequired","False");
				AppData.writeKey("MSCHAPRequired","True");
				AppData.writeKey("olderMSCHAPRequired","False");
				AppData.writeKey("MSCHAPv2Required","True");
				AppData.writeKey("UseWindowLogon",chkUseWindows.Checked.ToString());
				
			}
			else
			{
				// SecuritySubOption "0" would load as index -1. Load reads this key only when
				// SecurityOption is 1, so the value is never used that way.
				AppData.writeKey("SecurityOption","2");
				AppData.writeKey("SecuritySubOption","0");
				AppData.writeKey("UseWindowLogon","False");
				AppData.writeKey("RequireDataEncryption","False");
				AppData.writeKey("EncryptionType",EncryptionType.ToString());
				AppData.writeKey("AllowEap",UseEAP.ToString());
				AppData.writeKey("EAPType",EAPOptions.ToString());
				AppData.writeKey("PAPRequired",PAPRequired.ToString());
				AppData.writeKey("SPAPRequired",SPAPRequired.ToString());
				AppData.writeKey("CHAPRequired",CHAPRequired.ToString());
				AppData.writeKey("MSCHAPRequired",MSCHAPRequired.ToString());
				AppData.writeKey("olderMSCHAPRequired",olderMSCHAPRequired.ToString());
				AppData.writeKey("MSCHAPv2Required",MSCHAPv2Required.ToString());
				AppData.writeKey("UseWindowLogon",UseWindowLogon.ToString());
			}
			
			// DefaultVPN is 1 for the Microsoft shortcut, 2 for the external shortcut and 0 for
			// neither, matching how Load reads it.
			if (chkMSVPNShortCut.Checked)
				AppData.writeKey("DefaultVPN","1");
			else if (chkExtShortCut.Checked)
				AppData.writeKey("DefaultVPN","2");
			else
				AppData.writeKey("DefaultVPN","0");

			AppData.writeKey("CustomVPNExe",txtExternalVPN.Text);
			// The writeKey calls are persisted only here, and the form closes after saving.
			AppData.saveDataFile();
			this.Close();
		}

		private void imgSave_Load(object sender, System.EventArgs e)
		{
		
		}
		
		#endregion
	}
}
