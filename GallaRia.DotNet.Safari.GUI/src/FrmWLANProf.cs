/*
 * Lets the user view, create or edit one wireless profile object passed in by the caller, spread
 * over General, Security and Encryption tabs. On load, the enum-based combos are filled. The
 * profile's values are then read into the controls, partly by data binding and partly by
 * reflection on its GeneralInformation, SecurityInformation and EncryptionInformation properties.
 * Choice handlers cascade: the network authentication choice rebuilds the encryption and
 * authentication-type lists and sets the 802.1x box, and the encryption choice turns the key
 * fields on or off. On OK the entries are checked, written back into the profile and passed to the
 * profile type's validateProfile method, and the dialog closes with OK and the default flag in
 * Tag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Modules;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using Crownwood.DotNetMagic.Controls;


namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Modal dialog; after it closes, the caller reads DialogResult and Tag, which holds the Set as
	/// default box as a bool. The profile passed in is changed in place, through data bindings and
	/// in SetObjectValues.
	/// </summary>
	public class FrmWLANProf : SafariGUILib.RoundForm
	{
		#region "Vars"

		private Crownwood.DotNetMagic.Controls.TabControl tbctrlSettings;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgGen;
	    private Crownwood.DotNetMagic.Controls.TabPage tbpgSecurity;
		private System.Windows.Forms.Label lblProfName;
		private System.Windows.Forms.TextBox txtProfName;
		private System.Windows.Forms.TextBox txtSSID;
		private System.Windows.Forms.Label lblSSID;
		private System.Windows.Forms.GroupBox grpbxOpMode;
		private System.Windows.Forms.RadioButton radbtnInfra;
		private System.Windows.Forms.RadioButton radbtnAdHoc;
		private SafariGUILib.ImgButton imgButtonOk;
		private SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblNetAuth;
		private SafariGUILib.FlexComboBox flexComboBoxNetAuth;
		private SafariGUILib.FlexComboBox flexComboBoxEncryption;
		private System.Windows.Forms.Label lblEncryption;
		private System.Windows.Forms.CheckBox chk8021x;
		private SafariGUILib.ImgButton imgButtonMore;
		private SafariGUILib.FlexComboBox flexComboBoxAuthType;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgEncryption;
		private SafariGUILib.FlexComboBox flexComboBoxEncLevel;
		private System.Windows.Forms.Label lblEncLevel;
		private SafariGUILib.FlexComboBox flexComboBoxKeyIndex;
		private System.Windows.Forms.Label lblKeyIndex;
		private System.Windows.Forms.TextBox txtEncKey;
		private System.Windows.Forms.Label lblEncKey;
		private System.Windows.Forms.Label lblAuthType;
		private SafariGUILib.FlexComboBox flexComboBoxKeyType;
		private System.Windows.Forms.Label lblKeyType;
		private GallaRia.DotNet.Safari.Modules.SafariProfile m_objProf;
		private UserAction m_enAction; //To know whether user is creating a new Profle or editing an existing one
		private CheckBox chkSetAsDefault;
		private SafariGUILib.FlexComboBox flexComboBoxVPN;
		private System.Windows.Forms.Label lblVPN;
		/// <summary>
		/// Name the profile had when the dialog opened. In edit mode, IsValid checks for a
		/// duplicate file only when the entered name differs from this one, so keeping the same
		/// name is not a clash.
		/// </summary>
		private string m_strOrigProfName;

		#endregion

		#region "Code"

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmWLANProf(GallaRia.DotNet.Safari.Modules.SafariProfile objProf,UserAction enAction,string strCaption)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.m_objProf = objProf;
			m_enAction = enAction;
			m_strOrigProfName = m_objProf.ProfileName;
			// Any close that does not go through the OK handler reports Cancel.
			this.DialogResult = DialogResult.Cancel;

			// The title is the caller's caption followed by the localised WLAN and Profile
			// strings.
			this.Text = strCaption + " " + GUIContext.ActiveLang.getString(Common.WLAN) + " " + GUIContext.ActiveLang.getString(Common.Profile);
			

			GUIFuncLib.initDialogImages(this,true);

			chkSetAsDefault.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			chkSetAsDefault.Text = GUIContext.ActiveLang.getString(Common.SetAsDefault);
			// New and edited profiles start with the default box ticked and viewed ones start
			// unticked; Tag mirrors this so the caller gets a value even if the dialog is closed
			// early.
			if (m_enAction == UserAction.View)
				chkSetAsDefault.Checked = false;
			else
				chkSetAsDefault.Checked = true;
			Tag = chkSetAsDefault.Checked;
			
			this.lblVPN.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			GUIFuncLib.initCombo(this.flexComboBoxVPN);

			imgButtonOk.Caption = GUIContext.ActiveLang.getString(Common.Ok);
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			imgButtonMore.Caption = GUIContext.ActiveLang.getString(Common.More) + "...";
			
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonMore);
	
			GUIFuncLib.initCombo(this.flexComboBoxNetAuth);
			GUIFuncLib.initCombo(this.flexComboBoxEncryption);
			GUIFuncLib.initCombo(this.flexComboBoxAuthType);
			GUIFuncLib.initCombo(this.flexComboBoxEncLevel);
			GUIFuncLib.initCombo(this.flexComboBoxKeyIndex);
			GUIFuncLib.initCombo(this.flexComboBoxKeyType);

			tbpgEncryption.Title = GUIContext.ActiveLang.getString(Common.Encryption);
			tbpgEncryption.ToolTip = GUIContext.ActiveLang.getString(Common.EncryptionRelSettings);

			tbpgGen.Title = GUIContext.ActiveLang.getString(Common.General);
			tbpgGen.ToolTip = GUIContext.ActiveLang.getString(Common.GeneralSettings);

			tbpgSecurity.Title = GUIContext.ActiveLang.getString(Common.Security);
			tbpgSecurity.ToolTip = GUIContext.ActiveLang.getString(Common.SecurityRelSettings);

			
			lblProfName.Font = lblSSID.Font = this.grpbxOpMode.Font = 
				this.radbtnAdHoc.Font = this.radbtnInfra.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtProfName.Font = txtSSID.Font = GUIContext.ActiveSkin.FONTS_DATA;

			lblProfName.Text = GUIContext.ActiveLang.getString(Common.ProfileName);
			lblSSID.Text = GUIContext.ActiveLang.getString(Common.SSID);
			grpbxOpMode.Text = GUIContext.ActiveLang.getString(Common.OpMode);
			radbtnAdHoc.Text = GUIContext.ActiveLang.getString(Common.Ad_Hoc);
			radbtnInfra.Text = GUIContext.ActiveLang.getString(Common.Infrastructure);

            lblNetAuth.Font = lblEncryption.Font = chk8021x.Font = this.lblAuthType.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
		    this.lblNetAuth.Text = GUIContext.ActiveLang.getString(Common.NetAuth);
			this.lblEncryption.Text = GUIContext.ActiveLang.getString(Common.DataEncr);
			this.chk8021x.Text = GUIContext.ActiveLang.getString(Common.Enable8021x);
			lblAuthType.Text = GUIContext.ActiveLang.getString(Common.AuthType);

			lblEncLevel.Font = lblKeyIndex.Font = lblEncKey.Font = this.lblKeyType.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtEncKey.Font = GUIContext.ActiveSkin.FONTS_DATA;
			lblEncLevel.Text = GUIContext.ActiveLang.getString(Common.EncryptionLength);
			lblKeyIndex.Text = GUIContext.ActiveLang.getString(Common.KeyIndex);
			lblEncKey.Text = GUIContext.ActiveLang.getString(Common.KeyValue);
			lblKeyType.Text = GUIContext.ActiveLang.getString(Common.KeyType);

			// Dependent controls start disabled, and the network authentication, encryption and
			// 802.1x handlers enable them as choices are made during load. The Ad Hoc button is
			// disabled here and nothing in this form enables it again, so only Infrastructure can
			// be picked, though a stored ad hoc profile still shows as checked.
			imgButtonMore.Enabled = this.flexComboBoxEncryption.Enabled = chk8021x.Enabled = flexComboBoxAuthType.Enabled = false;
			txtEncKey.Enabled = flexComboBoxKeyType.Enabled = flexComboBoxKeyIndex.Enabled = flexComboBoxEncLevel.Enabled = false;
			radbtnAdHoc.Enabled = false;

			// View mode makes the text boxes read-only and disables the combos and check boxes;
			// Load disables again those that loading the stored values enables.
			if (m_enAction == UserAction.View)
			{
				txtEncKey.ReadOnly = this.txtProfName.ReadOnly = this.txtSSID.ReadOnly = true;
				chk8021x.Enabled = false;
				flexComboBoxAuthType.Enabled = flexComboBoxEncLevel.Enabled = this.flexComboBoxEncryption.Enabled = flexComboBoxKeyIndex.Enabled = flexComboBoxKeyType.Enabled = this.flexComboBoxNetAuth.Enabled = false;
				flexComboBoxVPN.Enabled = chkSetAsDefault.Enabled = false;
			}
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbctrlSettings = new Crownwood.DotNetMagic.Controls.TabControl();
			this.tbpgGen = new Crownwood.DotNetMagic.Controls.TabPage();
			this.chkSetAsDefault = new System.Windows.Forms.CheckBox();
			this.grpbxOpMode = new System.Windows.Forms.GroupBox();
			this.radbtnAdHoc = new System.Windows.Forms.RadioButton();
			this.radbtnInfra = new System.Windows.Forms.RadioButton();
			this.txtSSID = new System.Windows.Forms.TextBox();
			this.lblSSID = new System.Windows.Forms.Label();
			this.txtProfName = new System.Windows.Forms.TextBox();
			this.lblProfName = new System.Windows.Forms.Label();
			this.tbpgSecurity = new Crownwood.DotNetMagic.Controls.TabPage();
			this.flexComboBoxAuthType = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblAuthType = new System.Windows.Forms.Label();
			this.imgButtonMore = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.chk8021x = new System.Windows.Forms.CheckBox();
			this.flexComboBoxEncryption = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblEncryption = new System.Windows.Forms.Label();
			this.flexComboBoxNetAuth = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblNetAuth = new System.Windows.Forms.Label();
			this.tbpgEncryption = new Crownwood.DotNetMagic.Controls.TabPage();
			this.flexComboBoxKeyType = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblKeyType = new System.Windows.Forms.Label();
			this.txtEncKey = new System.Windows.Forms.TextBox();
			this.lblEncKey = new System.Windows.Forms.Label();
			this.flexComboBoxKeyIndex = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblKeyIndex = new System.Windows.Forms.Label();
			this.flexComboBoxEncLevel = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblEncLevel = new System.Windows.Forms.Label();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexComboBoxVPN = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblVPN = new System.Windows.Forms.Label();
			this.tbctrlSettings.SuspendLayout();
			this.tbpgGen.SuspendLayout();
			this.grpbxOpMode.SuspendLayout();
			this.tbpgSecurity.SuspendLayout();
			this.tbpgEncryption.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbctrlSettings
			// 
			this.tbctrlSettings.BackColor = System.Drawing.Color.White;
			this.tbctrlSettings.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbctrlSettings.Location = new System.Drawing.Point(8, 32);
			this.tbctrlSettings.Name = "tbctrlSettings";
			this.tbctrlSettings.PositionTop = true;
			this.tbctrlSettings.SelectedIndex = 0;
			this.tbctrlSettings.Size = new System.Drawing.Size(480, 240);
			this.tbctrlSettings.TabIndex = 3;
			this.tbctrlSettings.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.tbpgGen,
            this.tbpgSecurity,
            this.tbpgEncryption});
			this.tbctrlSettings.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tbctrlSettings_SelectionChanged);
			// 
			// tbpgGen
			// 
			this.tbpgGen.Controls.Add(this.flexComboBoxVPN);
			this.tbpgGen.Controls.Add(this.lblVPN);
			this.tbpgGen.Controls.Add(this.chkSetAsDefault);
			this.tbpgGen.Controls.Add(this.grpbxOpMode);
			this.tbpgGen.Controls.Add(this.txtSSID);
			this.tbpgGen.Controls.Add(this.lblSSID);
			this.tbpgGen.Controls.Add(this.txtProfName);
			this.tbpgGen.Controls.Add(this.lblProfName);
			this.tbpgGen.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgGen.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgGen.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgGen.Location = new System.Drawing.Point(0, 25);
			this.tbpgGen.Name = "tbpgGen";
			this.tbpgGen.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgGen.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgGen.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgGen.Size = new System.Drawing.Size(480, 215);
			this.tbpgGen.TabIndex = 0;
			this.tbpgGen.Title = "General";
			this.tbpgGen.ToolTip = "General Settings";
			// 
			// chkSetAsDefault
			// 
			this.chkSetAsDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSetAsDefault.Location = new System.Drawing.Point(336, 176);
			this.chkSetAsDefault.Name = "chkSetAsDefault";
			this.chkSetAsDefault.Size = new System.Drawing.Size(128, 16);
			this.chkSetAsDefault.TabIndex = 10;
			this.chkSetAsDefault.Text = "Set as default";
			// 
			// grpbxOpMode
			// 
			this.grpbxOpMode.Controls.Add(this.radbtnAdHoc);
			this.grpbxOpMode.Controls.Add(this.radbtnInfra);
			this.grpbxOpMode.Location = new System.Drawing.Point(16, 104);
			this.grpbxOpMode.Name = "grpbxOpMode";
			this.grpbxOpMode.Size = new System.Drawing.Size(448, 64);
			this.grpbxOpMode.TabIndex = 4;
			this.grpbxOpMode.TabStop = false;
			this.grpbxOpMode.Text = "Operating Mode";
			// 
			// radbtnAdHoc
			// 
			this.radbtnAdHoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnAdHoc.Location = new System.Drawing.Point(224, 32);
			this.radbtnAdHoc.Name = "radbtnAdHoc";
			this.radbtnAdHoc.Size = new System.Drawing.Size(184, 24);
			this.radbtnAdHoc.TabIndex = 1;
			this.radbtnAdHoc.Text = "AdHoc";
			// 
			// radbtnInfra
			// 
			this.radbtnInfra.Checked = true;
			this.radbtnInfra.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnInfra.Location = new System.Drawing.Point(8, 32);
			this.radbtnInfra.Name = "radbtnInfra";
			this.radbtnInfra.Size = new System.Drawing.Size(184, 24);
			this.radbtnInfra.TabIndex = 0;
			this.radbtnInfra.TabStop = true;
			this.radbtnInfra.Text = "Infrastructure";
			// 
			// txtSSID
			// 
			this.txtSSID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSSID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSSID.Location = new System.Drawing.Point(176, 64);
			this.txtSSID.MaxLength = 50;
			this.txtSSID.Name = "txtSSID";
			this.txtSSID.Size = new System.Drawing.Size(192, 22);
			this.txtSSID.TabIndex = 3;
			this.txtSSID.Text = "";
			// 
			// lblSSID
			// 
			this.lblSSID.Location = new System.Drawing.Point(16, 64);
			this.lblSSID.Name = "lblSSID";
			this.lblSSID.Size = new System.Drawing.Size(136, 24);
			this.lblSSID.TabIndex = 2;
			this.lblSSID.Text = "SSID";
			// 
			// txtProfName
			// 
			this.txtProfName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProfName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtProfName.Location = new System.Drawing.Point(176, 24);
			this.txtProfName.MaxLength = 50;
			this.txtProfName.Name = "txtProfName";
			this.txtProfName.Size = new System.Drawing.Size(192, 22);
			this.txtProfName.TabIndex = 1;
			this.txtProfName.Text = "";
			// 
			// lblProfName
			// 
			this.lblProfName.Location = new System.Drawing.Point(16, 24);
			this.lblProfName.Name = "lblProfName";
			this.lblProfName.Size = new System.Drawing.Size(136, 24);
			this.lblProfName.TabIndex = 0;
			this.lblProfName.Text = "Profile Name";
			// 
			// tbpgSecurity
			// 
			this.tbpgSecurity.Controls.Add(this.flexComboBoxAuthType);
			this.tbpgSecurity.Controls.Add(this.lblAuthType);
			this.tbpgSecurity.Controls.Add(this.imgButtonMore);
			this.tbpgSecurity.Controls.Add(this.chk8021x);
			this.tbpgSecurity.Controls.Add(this.flexComboBoxEncryption);
			this.tbpgSecurity.Controls.Add(this.lblEncryption);
			this.tbpgSecurity.Controls.Add(this.flexComboBoxNetAuth);
			this.tbpgSecurity.Controls.Add(this.lblNetAuth);
			this.tbpgSecurity.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgSecurity.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgSecurity.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgSecurity.Location = new System.Drawing.Point(0, 25);
			this.tbpgSecurity.Name = "tbpgSecurity";
			this.tbpgSecurity.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgSecurity.Selected = false;
			this.tbpgSecurity.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgSecurity.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgSecurity.Size = new System.Drawing.Size(480, 215);
			this.tbpgSecurity.TabIndex = 0;
			this.tbpgSecurity.Title = "Security";
			this.tbpgSecurity.ToolTip = "Security related settings";
			// 
			// flexComboBoxAuthType
			// 
			this.flexComboBoxAuthType.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxAuthType.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxAuthType.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthType.CaptionImage = null;
			this.flexComboBoxAuthType.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxAuthType.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxAuthType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxAuthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxAuthType.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxAuthType.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthType.HorizontalItemMargin = 0;
			this.flexComboBoxAuthType.ImageWidth = 0;
			this.flexComboBoxAuthType.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthType.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SINGLE;
			this.flexComboBoxAuthType.Location = new System.Drawing.Point(184, 152);
			this.flexComboBoxAuthType.Name = "flexComboBoxAuthType";
			this.flexComboBoxAuthType.Size = new System.Drawing.Size(176, 23);
			this.flexComboBoxAuthType.TabIndex = 6;
			this.flexComboBoxAuthType.VerticalItemMargin = 0;
			this.flexComboBoxAuthType.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxAuthType_SelectedIndexChanged);
			// 
			// lblAuthType
			// 
			this.lblAuthType.Location = new System.Drawing.Point(16, 152);
			this.lblAuthType.Name = "lblAuthType";
			this.lblAuthType.Size = new System.Drawing.Size(168, 40);
			this.lblAuthType.TabIndex = 5;
			this.lblAuthType.Text = "Authentication Type";
			// 
			// imgButtonMore
			// 
			this.imgButtonMore.AutoSize = false;
			this.imgButtonMore.Caption = "&More...";
			this.imgButtonMore.CaptionAtBottom = false;
			this.imgButtonMore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonMore.ImageOff = null;
			this.imgButtonMore.ImageOn = null;
			this.imgButtonMore.Location = new System.Drawing.Point(376, 152);
			this.imgButtonMore.Name = "imgButtonMore";
			this.imgButtonMore.ShowFocusRect = true;
			this.imgButtonMore.Size = new System.Drawing.Size(88, 24);
			this.imgButtonMore.TabIndex = 7;
			this.imgButtonMore.Click += new System.EventHandler(this.imgButtonMore_Click);
			// 
			// chk8021x
			// 
			this.chk8021x.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chk8021x.Location = new System.Drawing.Point(16, 115);
			this.chk8021x.Name = "chk8021x";
			this.chk8021x.Size = new System.Drawing.Size(320, 24);
			this.chk8021x.TabIndex = 4;
			this.chk8021x.Text = "Enable 802.1x Authentication";
			this.chk8021x.CheckedChanged += new System.EventHandler(this.chk8021x_CheckedChanged);
			// 
			// flexComboBoxEncryption
			// 
			this.flexComboBoxEncryption.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxEncryption.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxEncryption.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxEncryption.CaptionImage = null;
			this.flexComboBoxEncryption.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxEncryption.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxEncryption.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxEncryption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxEncryption.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxEncryption.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxEncryption.HorizontalItemMargin = 0;
			this.flexComboBoxEncryption.ImageWidth = 0;
			this.flexComboBoxEncryption.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxEncryption.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SINGLE;
			this.flexComboBoxEncryption.Location = new System.Drawing.Point(184, 72);
			this.flexComboBoxEncryption.Name = "flexComboBoxEncryption";
			this.flexComboBoxEncryption.Size = new System.Drawing.Size(224, 23);
			this.flexComboBoxEncryption.TabIndex = 3;
			this.flexComboBoxEncryption.VerticalItemMargin = 0;
			this.flexComboBoxEncryption.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxEncryption_SelectedIndexChanged);
			// 
			// lblEncryption
			// 
			this.lblEncryption.Location = new System.Drawing.Point(16, 72);
			this.lblEncryption.Name = "lblEncryption";
			this.lblEncryption.Size = new System.Drawing.Size(168, 40);
			this.lblEncryption.TabIndex = 2;
			this.lblEncryption.Text = "Data Encryption";
			// 
			// flexComboBoxNetAuth
			// 
			this.flexComboBoxNetAuth.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxNetAuth.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxNetAuth.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxNetAuth.CaptionImage = null;
			this.flexComboBoxNetAuth.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxNetAuth.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxNetAuth.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxNetAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxNetAuth.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxNetAuth.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxNetAuth.HorizontalItemMargin = 0;
			this.flexComboBoxNetAuth.ImageWidth = 0;
			this.flexComboBoxNetAuth.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxNetAuth.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SINGLE;
			this.flexComboBoxNetAuth.Location = new System.Drawing.Point(184, 24);
			this.flexComboBoxNetAuth.Name = "flexComboBoxNetAuth";
			this.flexComboBoxNetAuth.Size = new System.Drawing.Size(224, 23);
			this.flexComboBoxNetAuth.TabIndex = 1;
			this.flexComboBoxNetAuth.VerticalItemMargin = 0;
			this.flexComboBoxNetAuth.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxNetAuth_SelectedIndexChanged);
			// 
			// lblNetAuth
			// 
			this.lblNetAuth.Location = new System.Drawing.Point(16, 24);
			this.lblNetAuth.Name = "lblNetAuth";
			this.lblNetAuth.Size = new System.Drawing.Size(168, 40);
			this.lblNetAuth.TabIndex = 0;
			this.lblNetAuth.Text = "Network Authentication";
			// 
			// tbpgEncryption
			// 
			this.tbpgEncryption.Controls.Add(this.flexComboBoxKeyType);
			this.tbpgEncryption.Controls.Add(this.lblKeyType);
			this.tbpgEncryption.Controls.Add(this.txtEncKey);
			this.tbpgEncryption.Controls.Add(this.lblEncKey);
			this.tbpgEncryption.Controls.Add(this.flexComboBoxKeyIndex);
			this.tbpgEncryption.Controls.Add(this.lblKeyIndex);
			this.tbpgEncryption.Controls.Add(this.flexComboBoxEncLevel);
			this.tbpgEncryption.Controls.Add(this.lblEncLevel);
			this.tbpgEncryption.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgEncryption.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgEncryption.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgEncryption.Location = new System.Drawing.Point(0, 25);
			this.tbpgEncryption.Name = "tbpgEncryption";
			this.tbpgEncryption.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgEncryption.Selected = false;
			this.tbpgEncryption.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgEncryption.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgEncryption.Size = new System.Drawing.Size(480, 215);
			this.tbpgEncryption.TabIndex = 0;
			this.tbpgEncryption.Title = "Encryption";
			this.tbpgEncryption.ToolTip = "Encryption related settings";
			// 
			// flexComboBoxKeyType
			// 
			this.flexComboBoxKeyType.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxKeyType.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxKeyType.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyType.CaptionImage = null;
			this.flexComboBoxKeyType.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxKeyType.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxKeyType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxKeyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxKeyType.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxKeyType.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyType.HorizontalItemMargin = 0;
			this.flexComboBoxKeyType.ImageWidth = 0;
			this.flexComboBoxKeyType.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyType.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SINGLE;
			this.flexComboBoxKeyType.Location = new System.Drawing.Point(240, 124);
			this.flexComboBoxKeyType.Name = "flexComboBoxKeyType";
			this.flexComboBoxKeyType.Size = new System.Drawing.Size(168, 23);
			this.flexComboBoxKeyType.TabIndex = 5;
			this.flexComboBoxKeyType.VerticalItemMargin = 0;
			// 
			// lblKeyType
			// 
			this.lblKeyType.Location = new System.Drawing.Point(16, 124);
			this.lblKeyType.Name = "lblKeyType";
			this.lblKeyType.Size = new System.Drawing.Size(168, 24);
			this.lblKeyType.TabIndex = 4;
			this.lblKeyType.Text = "Key Type";
			// 
			// txtEncKey
			// 
			this.txtEncKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEncKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtEncKey.Location = new System.Drawing.Point(240, 174);
			this.txtEncKey.MaxLength = 50;
			this.txtEncKey.Name = "txtEncKey";
			this.txtEncKey.PasswordChar = '*';
			this.txtEncKey.Size = new System.Drawing.Size(168, 22);
			this.txtEncKey.TabIndex = 7;
			this.txtEncKey.Text = "";
			// 
			// lblEncKey
			// 
			this.lblEncKey.Location = new System.Drawing.Point(16, 174);
			this.lblEncKey.Name = "lblEncKey";
			this.lblEncKey.Size = new System.Drawing.Size(136, 24);
			this.lblEncKey.TabIndex = 6;
			this.lblEncKey.Text = "Encryption Key";
			// 
			// flexComboBoxKeyIndex
			// 
			this.flexComboBoxKeyIndex.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxKeyIndex.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxKeyIndex.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyIndex.CaptionImage = null;
			this.flexComboBoxKeyIndex.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxKeyIndex.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxKeyIndex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxKeyIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxKeyIndex.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxKeyIndex.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyIndex.HorizontalItemMargin = 0;
			this.flexComboBoxKeyIndex.ImageWidth = 0;
			this.flexComboBoxKeyIndex.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyIndex.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SINGLE;
			this.flexComboBoxKeyIndex.Location = new System.Drawing.Point(240, 74);
			this.flexComboBoxKeyIndex.Name = "flexComboBoxKeyIndex";
			this.flexComboBoxKeyIndex.Size = new System.Drawing.Size(168, 23);
			this.flexComboBoxKeyIndex.TabIndex = 3;
			this.flexComboBoxKeyIndex.VerticalItemMargin = 0;
			// 
			// lblKeyIndex
			// 
			this.lblKeyIndex.Location = new System.Drawing.Point(16, 74);
			this.lblKeyIndex.Name = "lblKeyIndex";
			this.lblKeyIndex.Size = new System.Drawing.Size(168, 24);
			this.lblKeyIndex.TabIndex = 2;
			this.lblKeyIndex.Text = "Key Index";
			// 
			// flexComboBoxEncLevel
			// 
			this.flexComboBoxEncLevel.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxEncLevel.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxEncLevel.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxEncLevel.CaptionImage = null;
			this.flexComboBoxEncLevel.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxEncLevel.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxEncLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxEncLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxEncLevel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxEncLevel.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxEncLevel.HorizontalItemMargin = 0;
			this.flexComboBoxEncLevel.ImageWidth = 0;
			this.flexComboBoxEncLevel.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxEncLevel.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SINGLE;
			this.flexComboBoxEncLevel.Location = new System.Drawing.Point(240, 24);
			this.flexComboBoxEncLevel.Name = "flexComboBoxEncLevel";
			this.flexComboBoxEncLevel.Size = new System.Drawing.Size(168, 23);
			this.flexComboBoxEncLevel.TabIndex = 1;
			this.flexComboBoxEncLevel.VerticalItemMargin = 0;
			// 
			// lblEncLevel
			// 
			this.lblEncLevel.Location = new System.Drawing.Point(16, 24);
			this.lblEncLevel.Name = "lblEncLevel";
			this.lblEncLevel.Size = new System.Drawing.Size(168, 24);
			this.lblEncLevel.TabIndex = 0;
			this.lblEncLevel.Text = "Encryption Level";
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(264, 312);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 7;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(384, 312);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 8;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// flexComboBoxVPN
			// 
			this.flexComboBoxVPN.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxVPN.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxVPN.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.CaptionImage = null;
			this.flexComboBoxVPN.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxVPN.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxVPN.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxVPN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxVPN.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxVPN.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.HorizontalItemMargin = 0;
			this.flexComboBoxVPN.ImageWidth = 0;
			this.flexComboBoxVPN.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SINGLE;
			this.flexComboBoxVPN.Location = new System.Drawing.Point(88, 176);
			this.flexComboBoxVPN.Name = "flexComboBoxVPN";
			this.flexComboBoxVPN.Size = new System.Drawing.Size(108, 23);
			this.flexComboBoxVPN.TabIndex = 13;
			this.flexComboBoxVPN.VerticalItemMargin = 0;
			// 
			// lblVPN
			// 
			this.lblVPN.Location = new System.Drawing.Point(24, 176);
			this.lblVPN.Name = "lblVPN";
			this.lblVPN.Size = new System.Drawing.Size(64, 16);
			this.lblVPN.TabIndex = 12;
			this.lblVPN.Text = "VPN";
			// 
			// FrmWLANProf
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 344);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.tbctrlSettings);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmWLANProf";
			this.Text = "FrmProfMain";
			this.Load += new System.EventHandler(this.FrmWLANProf_Load);
			this.Controls.SetChildIndex(this.tbctrlSettings, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.tbctrlSettings.ResumeLayout(false);
			this.tbpgGen.ResumeLayout(false);
			this.grpbxOpMode.ResumeLayout(false);
			this.tbpgSecurity.ResumeLayout(false);
			this.tbpgEncryption.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Get Object values from Profile and populate controls
		/// </summary>
		private void GetObjectValues()
		{
			// Runs from Load after fillCombos, because findByValueInFlexCombo can only select
			// items that already exist. Any exception is logged without a message box, and the
			// values after the failing step are not loaded.
			try
			{
				//General Tab
				txtProfName.DataBindings.Add("Text",this.m_objProf,"ProfileName");
				// The binding path walks into the nested GeneralInformation object, so SSID edits
				// go straight into that object.
				txtSSID.DataBindings.Add("Text",this.m_objProf,"GeneralInformation.SSID");
				// Properties are read by name through reflection on the profile's runtime type. A
				// null result leaves the Infrastructure default from the designer in place.
				WLANGeneralInfo objGInfo = 
					(WLANGeneralInfo) m_objProf.GetType().InvokeMember("GeneralInformation",BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,null,m_objProf,null);
				if (objGInfo!=null)
					if (objGInfo.OperatingMode == WLANNetworkMode.Infrastructure)
						radbtnInfra.Checked = true;
					else
						radbtnAdHoc.Checked = true;

				//Security Tab
				WLANSecurityInfo objSecInfo = 
					(WLANSecurityInfo) m_objProf.GetType().InvokeMember("SecurityInformation",BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,null,m_objProf,null);
				if (objSecInfo!=null)
				{
					// Order matters here. Selecting the network authentication fires its handler,
					// which rebuilds the encryption and authentication lists and resets the 802.1x
					// box, so those values are restored only afterwards.
					GUIFuncLib.findByValueInFlexCombo(flexComboBoxNetAuth,objSecInfo.NetworkAuthentication.ToString(),true);
					GUIFuncLib.findByValueInFlexCombo(flexComboBoxEncryption,objSecInfo.DataEncryption.ToString(),true);
					// Setting the box fires chk8021x_CheckedChanged, which enables the
					// authentication type list before the stored type is selected next.
					chk8021x.Checked = objSecInfo.Is8021xEnabled;
					GUIFuncLib.findByValueInFlexCombo(flexComboBoxAuthType,objSecInfo.AuthenticationType.ToString(),true);
				}

				//Encryption Tab
				WLANEncryptionInfo objEncInfo = 
					(WLANEncryptionInfo) m_objProf.GetType().InvokeMember("EncryptionInformation",BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,null,this.m_objProf,null);
				if (objEncInfo!=null)
				{
					// These combos were filled in fillCombos; whether they are enabled is decided
					// by the encryption handler, not here.
					GUIFuncLib.findByValueInFlexCombo(flexComboBoxEncLevel,objEncInfo.EncryptionBitSize.ToString(),true);
					GUIFuncLib.findByValueInFlexCombo(flexComboBoxKeyIndex,objEncInfo.KeyIndex.ToString(),true);
					GUIFuncLib.findByValueInFlexCombo(flexComboBoxKeyType,objEncInfo.KeyType.ToString(),true);
				}

				// This is bound after the network authentication selection, because that
				// selection's handler clears the key box and would wipe a value bound earlier.
				txtEncKey.DataBindings.Add("Text",this.m_objProf,"EncryptionInformation.Key");

				// The VPN list is filled here rather than in fillCombos, just before its stored
				// value is picked.
				fillComboWithEnum(flexComboBoxVPN,typeof(VPNConnectionType));
				GUIFuncLib.findByValueInFlexCombo(flexComboBoxVPN,m_objProf.TypeOfVPN.ToString(),true);

				//Select proper tab
				foreach (Crownwood.DotNetMagic.Controls.TabPage tabPage in tbctrlSettings.TabPages)
                    tbctrlSettings.SelectedTab = tabPage;

				// Each page was selected in turn above; the General page is then shown so the
				// dialog opens on it.
				tbctrlSettings.SelectedTab = tbpgGen;
			}
			catch (Exception e)
			{
				GUIContext.AppBugsHandler.Log(e, false);
			}
		}

		/// <summary>
		/// Set Profile Object values with values entered on the screen
		/// </summary>
		private void SetObjectValues()
		{
			// Called from the OK handler after IsValid. Security and encryption settings are built
			// into fresh objects each time, so any field whose control is disabled or has no
			// selection keeps the new object's default rather than the profile's earlier value.
			try
			{			
				//Security Tab
				WLANSecurityInfo objSecInfo = new WLANSecurityInfo();
				WLANEncryptionInfo objEncInfo = new WLANEncryptionInfo();
				// A VPN selection is required. With none, the ItemValue access throws, the
				// exception is logged and nothing after this line is stored.
				m_objProf.TypeOfVPN = (VPNConnectionType) Enum.Parse(typeof(VPNConnectionType),((FlexListItem)flexComboBoxVPN.SelectedItem).ItemValue,true);
				WLANGeneralInfo objGInfo = 
					(WLANGeneralInfo) this.m_objProf.GetType().InvokeMember("GeneralInformation",BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,null,m_objProf,null);
				if (objGInfo!=null)
				{
					if (radbtnInfra.Checked)
						objGInfo.OperatingMode = WLANNetworkMode.Infrastructure;
					else
						objGInfo.OperatingMode = WLANNetworkMode.Ad_Hoc;

					// The changed general object is written back through the property setter by
					// reflection.
					this.m_objProf.GetType().InvokeMember("GeneralInformation",BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public,null,m_objProf,new object[]{objGInfo});
				}

                if (flexComboBoxNetAuth.SelectedItem != null)
                {
                    // Enum.Parse is case-insensitive and uses the item's value, which keeps
                    // underscores, not its display text.
                    objSecInfo.NetworkAuthentication = (WEPAuthenticationMode)Enum.Parse(typeof(WEPAuthenticationMode), ((FlexListItem)flexComboBoxNetAuth.SelectedItem).ItemValue, true);
                    if (flexComboBoxEncryption.Enabled && flexComboBoxEncryption.SelectedItem != null)
                        objSecInfo.DataEncryption = (WLANDataEncr)Enum.Parse(typeof(WLANDataEncr), ((FlexListItem)flexComboBoxEncryption.SelectedItem).ItemValue, true);
                    objSecInfo.Is8021xEnabled = chk8021x.Checked;
                    // The authentication type is read only when 802.1x has made the list usable.
                    // Each type gets a fresh details object, and None clears the details.
                    if (flexComboBoxAuthType.Enabled && flexComboBoxAuthType.SelectedItem != null)
                    {
                        objSecInfo.AuthenticationType = (WLANAuthType)Enum.Parse(typeof(WLANAuthType), ((FlexListItem)flexComboBoxAuthType.SelectedItem).ItemValue, true);
                        switch (objSecInfo.AuthenticationType)
                        {
                            case WLANAuthType.EAP_FAST:
                                objSecInfo.AuthenticationDetails = new WLANAuthenticationEAPFAST();
                                break;
                            case WLANAuthType.EAP_SIM:
                                objSecInfo.AuthenticationDetails = new WLANAuthenticationEAPSIM();
                                break;
                            case WLANAuthType.LEAP:
                                objSecInfo.AuthenticationDetails = new WLANAuthenticationLEAP();
                                break;
                            case WLANAuthType.MD5:
                                objSecInfo.AuthenticationDetails = new WLANAuthenticationMD5();
                                break;
                            case WLANAuthType.PEAP:
                                objSecInfo.AuthenticationDetails = new WLANAuthenticationPEAP();
                                break;
                            case WLANAuthType.TLS:
                                objSecInfo.AuthenticationDetails = new WLANAuthenticationTLS();
                                break;
                            case WLANAuthType.TTLS:
                                objSecInfo.AuthenticationDetails = new WLANAuthenticationTTLS();
                                break;
                            case WLANAuthType.None:
                                objSecInfo.AuthenticationDetails = null;
                                break;
                            default:
                                break;
                        }
                    }
                    // Encryption level is enabled only for Open or Shared authentication with WEP
                    // or WEP_Ctr data encryption, so the key index and key type are stored only in
                    // that case. The key text is stored whenever its box is enabled, as it is for
                    // a pre-shared key with TKIP or AES.
                    if (flexComboBoxEncLevel.Enabled && flexComboBoxEncLevel.SelectedItem != null)
                    {
                        objEncInfo.EncryptionBitSize = (WEPEncryptionLength)Enum.Parse(typeof(WEPEncryptionLength), ((FlexListItem)flexComboBoxEncLevel.SelectedItem).ItemValue, true);
                        if (flexComboBoxKeyIndex.Enabled && flexComboBoxKeyIndex.SelectedItem != null)
                            objEncInfo.KeyIndex = (WEPKeyIndex)Enum.Parse(typeof(WEPKeyIndex), ((FlexListItem)flexComboBoxKeyIndex.SelectedItem).ItemValue, true);
                        if (flexComboBoxKeyType.Enabled && flexComboBoxKeyType.SelectedItem != null)
                            objEncInfo.KeyType = (WEPKeyType)Enum.Parse(typeof(WEPKeyType), ((FlexListItem)flexComboBoxKeyType.SelectedItem).ItemValue, true);
                    }
                    if (txtEncKey.Enabled)
                        objEncInfo.Key = txtEncKey.Text;
                }

				// Both objects are written back even when no network authentication is selected
				// and they hold only defaults.
				this.m_objProf.GetType().InvokeMember("SecurityInformation",BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public,null,m_objProf,new object[]{objSecInfo});
				this.m_objProf.GetType().InvokeMember("EncryptionInformation",BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public,null,m_objProf,new object[]{objEncInfo});
			}
			catch (Exception e)
			{
				GUIContext.AppBugsHandler.Log(e, false);
			}
		}

		/// <summary>
		/// Fill combos with respective enum values
		/// </summary>
		private void fillCombos()
		{
			// Only lists whose items never change are filled here. The encryption and
			// authentication-type lists are rebuilt by flexComboBoxNetAuth_SelectedIndexChanged.
			try
			{
				fillComboWithEnum(this.flexComboBoxNetAuth,typeof(WEPAuthenticationMode));
				fillComboWithEnum(this.flexComboBoxEncLevel,typeof(WEPEncryptionLength));
				fillComboWithEnum(this.flexComboBoxKeyIndex,typeof(WEPKeyIndex));
				fillComboWithEnum(this.flexComboBoxKeyType,typeof(WEPKeyType));
			}
			catch (Exception e)
			{
				GUIContext.AppBugsHandler.Log(e, false);
			}
		}

        /// <summary>
        /// Adds one item per enum name, in Enum.GetNames order, showing underscores as spaces but
        /// keeping the exact name as the value. For example, WPA_PSK shows as "WPA PSK" with value
        /// "WPA_PSK", which Enum.Parse later turns back into the member. Items are appended, so
        /// calling this twice on one combo duplicates them.
        /// </summary>
        private void fillComboWithEnum(SafariGUILib.FlexComboBox objCombo,Type objType)
		{
			FlexListItem item;

			foreach (string strEnum in Enum.GetNames(objType))
			{
				item = new FlexListItem(strEnum.Replace("_"," "),strEnum, null);
				objCombo.Items.Add(item);
			}
		}

		#region "Complex Binding"
		/// <summary>
		/// Binding Format handler that shows a stored operating mode on the radio buttons. It acts
		/// only when a bool is requested, and it sets both buttons itself rather than putting a
		/// value in e.
		/// </summary>
		private void OnNetworkModeFormatInfra(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			if (e.DesiredType != typeof(System.Boolean))
				return;

			WLANNetworkMode networkMode = (WLANNetworkMode) Enum.Parse(typeof(WLANNetworkMode), e.Value.ToString(), true);
			if (networkMode == WLANNetworkMode.Infrastructure)
			{
				radbtnInfra.Checked = true;
				radbtnAdHoc.Checked = false;
			}
			else
			{
				radbtnInfra.Checked = false;
				radbtnAdHoc.Checked = true;
			}
		}

		/// <summary>
		/// Parse counterpart: turns the radio state back into a WLANNetworkMode, Infrastructure if
		/// that button is checked and ADHoc otherwise.
		/// </summary>
		private void OnNetworkModeParseInfra(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			if (e.DesiredType != typeof(GallaRia.DotNet.Safari.Modules.WLANNetworkMode))
				return;

			if (radbtnInfra.Checked)
				e.Value = WLANNetworkMode.Infrastructure;
			else
				e.Value = WLANNetworkMode.Ad_Hoc;
		}

		/// <summary>
		/// Format handler for network authentication: acts only when object is the requested type,
		/// and selects the combo item whose value matches the stored enum name.
		/// </summary>
		private void OnNetworkAuthenticationFormat(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			if (e.DesiredType != typeof(object))
				return;

			 GUIFuncLib.findByValueInFlexCombo(flexComboBoxNetAuth,e.Value.ToString(),true);
		}

		/// <summary>
		/// Parse counterpart: leaves e.Value untouched when nothing is selected, and otherwise
		/// parses the selected item's value into a WEPAuthenticationMode.
		/// </summary>
		private void OnNetworkAuthenticationParse(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			if (e.DesiredType != typeof(GallaRia.DotNet.Safari.Modules.WEPAuthenticationMode))
				return;

			if (flexComboBoxNetAuth.SelectedItem != null)
				e.Value = Enum.Parse(typeof(WEPAuthenticationMode),((FlexListItem)flexComboBoxNetAuth.SelectedItem).ItemValue,true);
		}
		#endregion

		#region "EventHandlers"

		private void tbctrlSettings_SelectionChanged(Crownwood.DotNetMagic.Controls.TabControl sender, Crownwood.DotNetMagic.Controls.TabPage oldPage, Crownwood.DotNetMagic.Controls.TabPage newPage)
		{

		}

		/// <summary>
		/// Checks the entries in a fixed order and stops at the first failure. It shows a message
		/// and, if the field is enabled, switches to the General tab and focuses that field. Only
		/// controls are read; the profile is not touched.
		/// </summary>
		private bool IsValid()
		{
			bool isValid = true;

			// Matches any character other than ASCII letters, digits, whitespace and underscore.
			// So "Office_2 net" passes and "Home-Net" is rejected for its hyphen.
			Regex objReg = new Regex(@"[^a-zA-Z0-9\s_]");

			// Names are trimmed for every check, so a name made only of spaces counts as empty.
			if (txtProfName.Text.Trim().Length == 0)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseEnterProfName),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
                if (txtProfName.Enabled)
				{
					tbctrlSettings.SelectedTab = tbpgGen;
					txtProfName.Focus();
				}
				isValid = false;
			}
			else if (objReg.IsMatch(txtProfName.Text.Trim()))
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Profile_Error),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (txtProfName.Enabled)
				{
					tbctrlSettings.SelectedTab = tbpgGen;
					txtProfName.Focus();
				}
				isValid = false;
			}
			else 
			{
				// A clash is checked for new profiles, and for edits only when the trimmed name
				// has changed; viewing never checks. The test is whether
				// ProfilesRootPath/UserDefined/<Common.WLAN>/<name>.xml already exists.
				if (m_enAction==UserAction.NewCreate || (m_enAction==UserAction.EditUpdate && m_strOrigProfName!=txtProfName.Text.Trim() ))
					if (File.Exists(Path.Combine(Path.Combine(Path.Combine(ProfilesManager.ProfilesRootPath,"UserDefined"),GallaRia.DotNet.Safari.Language.Common.WLAN),txtProfName.Text.Trim() + ".xml")))
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ProfileAlreadyExists),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						if (txtProfName.Enabled)
						{
							tbctrlSettings.SelectedTab = tbpgGen;
							txtProfName.Focus();
						}
						isValid = false;
					}
						
				// The SSID is checked only once the name has passed.
				if (isValid)
				{
					if (txtSSID.Text.Trim().Length == 0)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.EnterMandatoryProfDet),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
						if (txtSSID.Enabled)
						{
							tbctrlSettings.SelectedTab = tbpgGen;
							txtSSID.Focus();
						}
						isValid = false;
					}
				}
			}
				
			return isValid;
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			if (IsValid())
			{
				bool isValid = true;
				// Values go into the profile before validateProfile runs, so a rejected profile
				// keeps the entered values while the dialog stays open.
				SetObjectValues();

				try
				{
					// validateProfile is looked up on the profile's runtime type and invoked with
					// a null target, so it must be static and take the profile as its argument. It
					// reports a problem by throwing.
					MethodInfo methodinfo = m_objProf.GetType().GetMethod("validateProfile");
					methodinfo.Invoke(null,new object[]{m_objProf});
				}
				catch(Exception aex)
				{
					//Display mesage here
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WLAN + @"_"+ aex.InnerException.Message),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
					// Method.Invoke wraps the thrown exception, so above, the inner exception's
					// message is appended to the WLAN prefix and used as a language key for the
					// shown text. Focus then moves to the key field when it is enabled.
					if (txtEncKey.Enabled)
					{
						tbctrlSettings.SelectedTab = tbpgEncryption;
						txtEncKey.Focus();
					}
					isValid = false;
				}

				if (isValid)
				{
					// Tag carries the default flag back to the caller. DialogResult is set before
					// Close so the caller sees OK.
					Tag = chkSetAsDefault.Checked;
					DialogResult = DialogResult.OK;
					//Close the form
					Close();
				}
			}
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel also reports the default box state in Tag.
			Tag = chkSetAsDefault.Checked;
			DialogResult = DialogResult.Cancel;
			//Close the form
			Close();
		}

		private void FrmWLANProf_Load(object sender, System.EventArgs e)
		{
			// The lists must be filled before GetObjectValues can select stored values in them.
			fillCombos();
			GetObjectValues();
			// Selecting the stored values ran the handlers, which unlock controls; View locks
			// them again.
			if (m_enAction == UserAction.View)
				chk8021x.Enabled = flexComboBoxAuthType.Enabled = flexComboBoxEncLevel.Enabled = this.flexComboBoxEncryption.Enabled = flexComboBoxKeyIndex.Enabled = flexComboBoxKeyType.Enabled = false;
		}

		#endregion

		#region "Enable 8021x"

		private void chk8021x_CheckedChanged(object sender, System.EventArgs e)
		{
			// The authentication type list and More button follow the 802.1x box, and every change
			// asks for None to be selected in the list.
			imgButtonMore.Enabled = flexComboBoxAuthType.Enabled = chk8021x.Checked;
			GUIFuncLib.findByValueInFlexCombo(flexComboBoxAuthType,WLANAuthType.None.ToString(),true);
		}

		#endregion

        #region "NetAuthType"

        private void flexComboBoxNetAuth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FlexListItem item;
            // Rebuilds everything that depends on network authentication; with no selection,
            // nothing changes.
            if (flexComboBoxNetAuth.SelectedItem != null)
            {
                //Encryption
                flexComboBoxEncryption.Items.Clear();
                FlexListItem selItem = (FlexListItem)flexComboBoxNetAuth.SelectedItem;

                // Open and Shared offer Open, WEP and WEP_Ctr data encryption; every other mode
                // offers Open, WEP, TKIP and AES_CCMP.
                if (selItem.ItemValue == WEPAuthenticationMode.Open.ToString() || selItem.ItemValue == WEPAuthenticationMode.Shared.ToString())
                {
                    item = new FlexListItem(WLANDataEncr.None.ToString(), WLANDataEncr.None.ToString(), null);
                    flexComboBoxEncryption.Items.Add(item);
                    item = new FlexListItem(WLANDataEncr.WEP.ToString(), WLANDataEncr.WEP.ToString(), null);
                    flexComboBoxEncryption.Items.Add(item);
                    item = new FlexListItem(WLANDataEncr.CKIP.ToString(), WLANDataEncr.CKIP.ToString(), null);
                    flexComboBoxEncryption.Items.Add(item);
                }
                else
                {
                    item = new FlexListItem(WLANDataEncr.None.ToString(), WLANDataEncr.None.ToString(), null);
                    flexComboBoxEncryption.Items.Add(item);
                    item = new FlexListItem(WLANDataEncr.WEP.ToString(), WLANDataEncr.WEP.ToString(), null);
                    flexComboBoxEncryption.Items.Add(item);
                    item = new FlexListItem(WLANDataEncr.TKIP.ToString(), WLANDataEncr.TKIP.ToString(), null);
                    flexComboBoxEncryption.Items.Add(item);
                    item = new FlexListItem(WLANDataEncr.AES_CCMP.ToString().Replace("_", " "), WLANDataEncr.AES_CCMP.ToString(), null);
                    flexComboBoxEncryption.Items.Add(item);
                }
                flexComboBoxEncryption.Enabled = flexComboBoxEncryption.Items.Count > 0;
                // Clear left no selection, so picking index 0, which is Open in both lists, fires
                // flexComboBoxEncryption_SelectedIndexChanged with the key fields disabled.
                if (flexComboBoxEncryption.Items.Count > 0)
                    flexComboBoxEncryption.SelectedIndex = 0;

                // For 802.1x, Auto and WPA_PSK untick and lock the box, WPA and WPA2 tick and lock
                // it, and any other mode unticks it and leaves it free. Each change fires
                // chk8021x_CheckedChanged before the authentication list below is rebuilt.
                if (selItem.ItemValue == WEPAuthenticationMode.WPA2_Personal.ToString() || selItem.ItemValue == WEPAuthenticationMode.WPA_Personal.ToString())
                    chk8021x.Enabled = chk8021x.Checked = false;
                else if (selItem.ItemValue == WEPAuthenticationMode.WPA_Enterprise.ToString() || selItem.ItemValue == WEPAuthenticationMode.WPA2_Enterprise.ToString())
                {
                    chk8021x.Checked = true;
                    chk8021x.Enabled = false;
                }
                else
                {
                    chk8021x.Checked = false;
                    chk8021x.Enabled = true;
                }

                //Authentication
                flexComboBoxAuthType.Items.Clear();
                // The types offered are: None always; MD5_Challenge for Open and Shared; EAP_SIM,
                // TLS, TTLS, PEAP and EAP_FAST unless Auto or WPA_PSK; LEAP unless Auto, WPA_PSK
                // or Shared. For Shared the list is None, MD5_Challenge, EAP SIM, TLS, TTLS, PEAP,
                // EAP FAST; for WPA_PSK it is None alone.
                flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.None.ToString(), WLANAuthType.None.ToString(), null));
                if (selItem.ItemValue == WEPAuthenticationMode.Open.ToString() || selItem.ItemValue == WEPAuthenticationMode.Shared.ToString())
                    flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.MD5.ToString(), WLANAuthType.MD5.ToString(), null));
                if (!(selItem.ItemValue == WEPAuthenticationMode.WPA2_Personal.ToString() || selItem.ItemValue == WEPAuthenticationMode.WPA_Personal.ToString()))
                {
                    flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.EAP_SIM.ToString().Replace("_", " "), WLANAuthType.EAP_SIM.ToString(), null));
                    flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.TLS.ToString(), WLANAuthType.TLS.ToString(), null));
                    flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.TTLS.ToString(), WLANAuthType.TTLS.ToString(), null));
                    flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.PEAP.ToString(), WLANAuthType.PEAP.ToString(), null));
                    flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.EAP_FAST.ToString().Replace("_", " "), WLANAuthType.EAP_FAST.ToString(), null));
                }
                if (!(selItem.ItemValue == WEPAuthenticationMode.WPA2_Personal.ToString() || selItem.ItemValue == WEPAuthenticationMode.WPA_Personal.ToString() ||
                    selItem.ItemValue == WEPAuthenticationMode.Shared.ToString()))
                    flexComboBoxAuthType.Items.Add(new FlexListItem(WLANAuthType.LEAP.ToString().Replace("_", " "), WLANAuthType.LEAP.ToString(), null));
                if (flexComboBoxAuthType.Items.Count > 0)
                    flexComboBoxAuthType.SelectedIndex = 0;

                // The encryption tab is locked and the key emptied after every authentication
                // change; only a later encryption choice unlocks parts of it.
                flexComboBoxEncLevel.Enabled = flexComboBoxKeyIndex.Enabled = flexComboBoxKeyType.Enabled = txtEncKey.Enabled = false;
                txtEncKey.Clear();
            }
        }

		#endregion

		#region "Encryption"

		/// <summary>
		/// Key type, index and level are usable only for Open or Shared authentication with WEP or
		/// WEP_Ctr. The key text is usable for any non-Open encryption unless authentication is WPA
		/// or WPA2. For example, Auto with WEP enables only the key box.
		/// </summary>
		private void flexComboBoxEncryption_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (flexComboBoxEncryption.SelectedItem != null)
            {
                FlexListItem selFlexListItem;

                FlexListItem selAuthTypeItem = (FlexListItem)flexComboBoxNetAuth.SelectedItem;
                bool isWEP = (selAuthTypeItem.ItemValue == WEPAuthenticationMode.Open.ToString() || selAuthTypeItem.ItemValue == WEPAuthenticationMode.Shared.ToString());
                bool isWPA = (selAuthTypeItem.ItemValue == WEPAuthenticationMode.WPA_Enterprise.ToString() || selAuthTypeItem.ItemValue == WEPAuthenticationMode.WPA2_Enterprise.ToString());

                selFlexListItem = (FlexListItem)flexComboBoxEncryption.SelectedItem;
                flexComboBoxKeyType.Enabled = flexComboBoxKeyIndex.Enabled = flexComboBoxEncLevel.Enabled =
                    isWEP && (selFlexListItem.ItemValue == WLANDataEncr.WEP.ToString() ||
                    selFlexListItem.ItemValue == WLANDataEncr.CKIP.ToString());
                txtEncKey.Enabled = !(isWPA) && (selFlexListItem.ItemValue != WLANDataEncr.None.ToString());
            }
		}

		#endregion

		#region "Authentication"

		private void flexComboBoxAuthType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // More is usable only when an authentication type is selected and 802.1x is ticked.
            imgButtonMore.Enabled = (flexComboBoxAuthType.SelectedItem != null && chk8021x.Checked);
        }

		/// <summary>
		/// Opens the detail dialog for the chosen type, modal and owned by this form; None and any
		/// unlisted type open nothing. The dialogs are created without arguments, so nothing from
		/// this profile is handed to them here.
		/// </summary>
		private void imgButtonMore_Click(object sender, System.EventArgs e)
		{
			if (flexComboBoxAuthType.SelectedItem != null)
			{
				FlexListItem selItem = (FlexListItem) flexComboBoxAuthType.SelectedItem ;

                Form objFrm = null;
				switch (((WLANAuthType)Enum.Parse(typeof(WLANAuthType), selItem.ItemValue,true)))
				{
					case WLANAuthType.MD5:
						objFrm = new FrmWLANMD5();
						break;
					case WLANAuthType.EAP_FAST:
						objFrm = new FrmWLANEAPFast();
						break;
					case WLANAuthType.EAP_SIM:
						objFrm = new FrmWLANEAPSIM();
						break;
					case WLANAuthType.LEAP:
						objFrm = new FrmWLANLeap();
						break;
					case WLANAuthType.PEAP:
						objFrm = new FrmWLANPeap();
						break;
					case WLANAuthType.TLS:
						objFrm = new FrmWLANTLS();
						break;
					case WLANAuthType.TTLS:
						objFrm = new FrmWLANTTLS();
						break;
					default:
						break;
				}

                if (objFrm != null)
                    objFrm.ShowDialog(this);
			}
		}
		#endregion

		#endregion
	}
}
