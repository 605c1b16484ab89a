/*
 * Builds a two-page (User and Server) modal settings dialog. Each input that depends on a choice
 * stays disabled until the checkbox or radio button that governs it is set, and is cleared when
 * that choice is undone. On Load, the issuer combo is filled from the "ROOT" store through
 * ZMCryptoAPI.EnumerateCAs, then the tabs are cycled so the User page ends up in front.
 * DialogResult starts as Cancel, and only a successful OK click changes it to OK before closing.
 */
using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Security;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Callers show this modally and read DialogResult afterwards; the control values are the only
	/// place the entered settings are kept.
	/// </summary>
	public class FrmWLANTTLS : RoundForm
	{
		/// <summary>
		/// Sits on the Server page with radbtnMatchExact, so the two form their own radio group,
		/// apart from the User page pair. Neither starts checked, so there is no match mode until
		/// the user picks one.
		/// </summary>
		private System.Windows.Forms.RadioButton radbtnDomainEnd;
		/// <summary>
		/// Holds the server or certificate name, up to 50 characters. It is disabled and emptied
		/// whenever chkSpecCert is unchecked.
		/// </summary>
		private System.Windows.Forms.TextBox txtSpecCert;
		private System.Windows.Forms.Label lblSpecCert;
		private System.Windows.Forms.CheckBox chkSpecCert;
		private System.Windows.Forms.CheckBox chkAllowIntCert;
		/// <summary>
		/// Only GetCAs fills it, when the form loads, and each item uses the same string for its
		/// text and its value.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxCertIssuer;
		private System.Windows.Forms.Label lblCertIssuer;
		/// <summary>
		/// No checkbox or radio button governs this combo, so it stays enabled the whole time.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxAuthProt;
		private System.Windows.Forms.Label lblAuthProt;
		private System.Windows.Forms.TextBox txtDomain;
		private System.Windows.Forms.Label lblDomain;
		/// <summary>
		/// Masked with '*' and capped at 50 characters, like the other text boxes.
		/// </summary>
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblPassword;
		/// <summary>
		/// Together with txtPassword and txtDomain, it is enabled only while radbtnUseSpecUser is
		/// chosen. When radbtnPromptUser is chosen again, the box is wiped.
		/// </summary>
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblUserName;
		/// <summary>
		/// Opens the certificate dialog. It can be clicked only while chkClientCert is checked.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSel;
		private System.Windows.Forms.CheckBox chkClientCert;
		/// <summary>
		/// No choice governs this box, unlike the credential boxes, so it stays enabled and keeps
		/// whatever is typed in it.
		/// </summary>
		private System.Windows.Forms.TextBox txtRoamIdentity;
		private System.Windows.Forms.Label lblRoamIdentity;
		private System.Windows.Forms.RadioButton radbtnMatchExact;

		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		private System.Windows.Forms.RadioButton radbtnPromptUser;
		private System.Windows.Forms.RadioButton radbtnUseSpecUser;
		/// <summary>
		/// Holds tbpgUser and then tbpgServer, in that order. GetObjectValues depends on this order
		/// to know which page the loop leaves selected.
		/// </summary>
		private Crownwood.DotNetMagic.Controls.TabControl tbctrlSettings;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgUser;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgServer;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmWLANTTLS()
		{
			// Must run first, because every later line in the constructor writes to controls that
			// it creates.
			InitializeComponent();

			// Preset so that closing by the title bar or Escape reports Cancel; only
			// imgButtonOk_Click sets OK.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// Overrides the designer caption "FrmWLANTTLS".
			this.Text = "TTLS";

			GUIFuncLib.initDialogImages(this, true);

			// Each caption comes from the active language. The Select caption also gets a trailing
			// ellipsis, so a translated "Select" shows as "Select...".
			this.imgButtonOk.Caption		= GUIContext.ActiveLang.getString(Common.Ok);
			this.imgButtonCancel.Caption	= GUIContext.ActiveLang.getString(Common.Cancel);
			this.imgButtonSel.Caption		= GUIContext.ActiveLang.getString(Common.Select) + "...";

			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonSel);

			GUIFuncLib.initCombo(flexComboBoxAuthProt);
			GUIFuncLib.initCombo(flexComboBoxCertIssuer);

			// These titles and tooltips replace the designer values, which lack the closing
			// period.
			this.tbpgServer.Title	= "Server";
			this.tbpgServer.ToolTip	= "Server related settings.";
			this.tbpgUser.Title		= "User";
			this.tbpgUser.ToolTip	= "User related settings.";

			// The chained assignment gives these labels, the checkbox and the radio buttons the
			// same skin font object.
			this.lblRoamIdentity.Font = 
			this.chkClientCert.Font = this.lblAuthProt.Font = this.lblUserName.Font = this.lblDomain.Font = 
			this.lblPassword.Font = this.radbtnPromptUser.Font = this.radbtnUseSpecUser.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			// Only the three credential boxes get the data font. txtRoamIdentity keeps the font
			// the designer gave it.
			this.txtDomain.Font = this.txtUserName.Font = this.txtPassword.Font = GUIContext.ActiveSkin.FONTS_DATA;

			// The radio, checkbox and roaming texts are fixed English strings, while the
			// credential labels come from ActiveLang.
			this.radbtnPromptUser.Text		= "Prompt for username and password.";
			this.radbtnUseSpecUser.Text		= "Use following username and password.";
			this.lblUserName.Text			= GUIContext.ActiveLang.getString(Common.UserName);
			this.lblDomain.Text				= GUIContext.ActiveLang.getString(Common.Domain);
			this.lblPassword.Text			= GUIContext.ActiveLang.getString(Common.Password);
			this.chkClientCert.Text			= "Use a client certificate installed on this computer.";
			this.lblRoamIdentity.Text			= "Roaming identity.";

			// Applies the same font split to the Server page: labels and choices get the
			// sub-message font, and the name box gets the data font.
			this.lblCertIssuer.Font = this.chkAllowIntCert.Font = this.chkSpecCert.Font = this.lblSpecCert.Font = 
			this.radbtnMatchExact.Font = this.radbtnDomainEnd.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			this.txtSpecCert.Font = GUIContext.ActiveSkin.FONTS_DATA;

			// These are fixed English strings and are not looked up through ActiveLang.
			this.lblCertIssuer.Text		= "Certificate Issuer";
			this.chkAllowIntCert.Text	= "Allow intermediate certificates.";
			this.chkSpecCert.Text		= "Specify Server/Certificate name.";
			this.lblSpecCert.Text		= "Server/Certificate name";
			this.radbtnMatchExact.Text	= "Server/Certificate name must match exactly.";
			this.radbtnDomainEnd.Text	= "Domain must end with specified name.";

			// The designer sets radbtnPromptUser.Checked before it attaches the CheckedChanged
			// handler, so that handler never runs at startup. This line puts the dependent
			// controls into the disabled state that matches the initial choices: prompt user, no
			// client certificate, no server name.
			this.imgButtonSel.Enabled = this.txtPassword.Enabled = this.txtUserName.Enabled = 
			this.txtDomain.Enabled = this.txtSpecCert.Enabled = this.radbtnMatchExact.Enabled = 
			this.radbtnDomainEnd.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The owned components are released only on an explicit Dispose, but the base class is
			// called in both cases.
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
			this.tbpgUser = new Crownwood.DotNetMagic.Controls.TabPage();
			this.txtRoamIdentity = new System.Windows.Forms.TextBox();
			this.lblRoamIdentity = new System.Windows.Forms.Label();
			this.chkClientCert = new System.Windows.Forms.CheckBox();
			this.imgButtonSel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtDomain = new System.Windows.Forms.TextBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.radbtnUseSpecUser = new System.Windows.Forms.RadioButton();
			this.radbtnPromptUser = new System.Windows.Forms.RadioButton();
			this.flexComboBoxAuthProt = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblAuthProt = new System.Windows.Forms.Label();
			this.tbpgServer = new Crownwood.DotNetMagic.Controls.TabPage();
			this.radbtnMatchExact = new System.Windows.Forms.RadioButton();
			this.radbtnDomainEnd = new System.Windows.Forms.RadioButton();
			this.txtSpecCert = new System.Windows.Forms.TextBox();
			this.lblSpecCert = new System.Windows.Forms.Label();
			this.chkSpecCert = new System.Windows.Forms.CheckBox();
			this.chkAllowIntCert = new System.Windows.Forms.CheckBox();
			this.flexComboBoxCertIssuer = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblCertIssuer = new System.Windows.Forms.Label();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.tbctrlSettings.SuspendLayout();
			this.tbpgUser.SuspendLayout();
			this.tbpgServer.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbctrlSettings
			// 
			this.tbctrlSettings.BackColor = System.Drawing.Color.White;
			this.tbctrlSettings.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbctrlSettings.Location = new System.Drawing.Point(8, 32);
			this.tbctrlSettings.Name = "tbctrlSettings";
			this.tbctrlSettings.PositionTop = true;
			this.tbctrlSettings.SelectedIndex = 0;
			this.tbctrlSettings.Size = new System.Drawing.Size(480, 328);
			this.tbctrlSettings.TabIndex = 6;
			this.tbctrlSettings.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
																									this.tbpgUser,
																									this.tbpgServer});
			// 
			// tbpgUser
			// 
			this.tbpgUser.Controls.Add(this.txtRoamIdentity);
			this.tbpgUser.Controls.Add(this.lblRoamIdentity);
			this.tbpgUser.Controls.Add(this.chkClientCert);
			this.tbpgUser.Controls.Add(this.imgButtonSel);
			this.tbpgUser.Controls.Add(this.txtDomain);
			this.tbpgUser.Controls.Add(this.lblDomain);
			this.tbpgUser.Controls.Add(this.txtPassword);
			this.tbpgUser.Controls.Add(this.lblPassword);
			this.tbpgUser.Controls.Add(this.txtUserName);
			this.tbpgUser.Controls.Add(this.lblUserName);
			this.tbpgUser.Controls.Add(this.radbtnUseSpecUser);
			this.tbpgUser.Controls.Add(this.radbtnPromptUser);
			this.tbpgUser.Controls.Add(this.flexComboBoxAuthProt);
			this.tbpgUser.Controls.Add(this.lblAuthProt);
			this.tbpgUser.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgUser.Location = new System.Drawing.Point(0, 25);
			this.tbpgUser.Name = "tbpgUser";
			this.tbpgUser.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgUser.Size = new System.Drawing.Size(480, 303);
			this.tbpgUser.TabIndex = 3;
			this.tbpgUser.Title = "User";
			this.tbpgUser.ToolTip = "User related settings";
			// 
			// txtRoamIdentity
			// 
			this.txtRoamIdentity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRoamIdentity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.txtRoamIdentity.Location = new System.Drawing.Point(192, 272);
			this.txtRoamIdentity.MaxLength = 50;
			this.txtRoamIdentity.Name = "txtRoamIdentity";
			this.txtRoamIdentity.Size = new System.Drawing.Size(192, 22);
			this.txtRoamIdentity.TabIndex = 24;
			this.txtRoamIdentity.Text = "";
			// 
			// lblRoamIdentity
			// 
			this.lblRoamIdentity.Location = new System.Drawing.Point(32, 272);
			this.lblRoamIdentity.Name = "lblRoamIdentity";
			this.lblRoamIdentity.Size = new System.Drawing.Size(136, 24);
			this.lblRoamIdentity.TabIndex = 23;
			this.lblRoamIdentity.Text = "Roaming Identity";
			// 
			// chkClientCert
			// 
			this.chkClientCert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkClientCert.Location = new System.Drawing.Point(19, 208);
			this.chkClientCert.Name = "chkClientCert";
			this.chkClientCert.Size = new System.Drawing.Size(453, 24);
			this.chkClientCert.TabIndex = 22;
			this.chkClientCert.Text = "Use a client certificate installed on this computer.";
			this.chkClientCert.CheckedChanged += new System.EventHandler(this.chkClientCert_CheckedChanged);
			// 
			// imgButtonSel
			// 
			this.imgButtonSel.AutoSize = false;
			this.imgButtonSel.Caption = "&Select...";
			this.imgButtonSel.CaptionAtBottom = false;
			this.imgButtonSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.imgButtonSel.ImageOff = null;
			this.imgButtonSel.ImageOn = null;
			this.imgButtonSel.Location = new System.Drawing.Point(368, 240);
			this.imgButtonSel.Name = "imgButtonSel";
			this.imgButtonSel.ShowFocusRect = true;
			this.imgButtonSel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonSel.TabIndex = 21;
			this.imgButtonSel.Click += new System.EventHandler(this.imgButtonSel_Click);
			this.imgButtonSel.Load += new System.EventHandler(this.imgButtonSel_Load);
			// 
			// txtDomain
			// 
			this.txtDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.txtDomain.Location = new System.Drawing.Point(192, 176);
			this.txtDomain.MaxLength = 50;
			this.txtDomain.Name = "txtDomain";
			this.txtDomain.Size = new System.Drawing.Size(192, 22);
			this.txtDomain.TabIndex = 19;
			this.txtDomain.Text = "";
			// 
			// lblDomain
			// 
			this.lblDomain.Location = new System.Drawing.Point(32, 176);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(136, 24);
			this.lblDomain.TabIndex = 18;
			this.lblDomain.Text = "Domain";
			// 
			// txtPassword
			// 
			this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.txtPassword.Location = new System.Drawing.Point(192, 144);
			this.txtPassword.MaxLength = 50;
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(192, 22);
			this.txtPassword.TabIndex = 17;
			this.txtPassword.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(32, 144);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(136, 24);
			this.lblPassword.TabIndex = 16;
			this.lblPassword.Text = "Password";
			// 
			// txtUserName
			// 
			this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.txtUserName.Location = new System.Drawing.Point(192, 112);
			this.txtUserName.MaxLength = 50;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(192, 22);
			this.txtUserName.TabIndex = 15;
			this.txtUserName.Text = "";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(32, 112);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(136, 24);
			this.lblUserName.TabIndex = 14;
			this.lblUserName.Text = "User Name";
			// 
			// radbtnUseSpecUser
			// 
			this.radbtnUseSpecUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnUseSpecUser.Location = new System.Drawing.Point(16, 72);
			this.radbtnUseSpecUser.Name = "radbtnUseSpecUser";
			this.radbtnUseSpecUser.Size = new System.Drawing.Size(392, 24);
			this.radbtnUseSpecUser.TabIndex = 13;
			this.radbtnUseSpecUser.Text = "Use following user name and password.";
			// 
			// radbtnPromptUser
			// 
			this.radbtnPromptUser.Checked = true;
			this.radbtnPromptUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnPromptUser.Location = new System.Drawing.Point(16, 40);
			this.radbtnPromptUser.Name = "radbtnPromptUser";
			this.radbtnPromptUser.Size = new System.Drawing.Size(392, 24);
			this.radbtnPromptUser.TabIndex = 12;
			this.radbtnPromptUser.TabStop = true;
			this.radbtnPromptUser.Text = "Prompt for user name and password.";
			this.radbtnPromptUser.CheckedChanged += new System.EventHandler(this.radbtnPromptUser_CheckedChanged);
			// 
			// flexComboBoxAuthProt
			// 
			this.flexComboBoxAuthProt.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxAuthProt.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxAuthProt.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthProt.CaptionImage = null;
			this.flexComboBoxAuthProt.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxAuthProt.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxAuthProt.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxAuthProt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxAuthProt.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.flexComboBoxAuthProt.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthProt.HorizontalItemMargin = 0;
			this.flexComboBoxAuthProt.ImageWidth = 0;
			this.flexComboBoxAuthProt.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthProt.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Click;
			this.flexComboBoxAuthProt.Location = new System.Drawing.Point(208, 16);
			this.flexComboBoxAuthProt.Name = "flexComboBoxAuthProt";
			this.flexComboBoxAuthProt.Size = new System.Drawing.Size(240, 23);
			this.flexComboBoxAuthProt.TabIndex = 11;
			this.flexComboBoxAuthProt.VerticalItemMargin = 0;
			// 
			// lblAuthProt
			// 
			this.lblAuthProt.Location = new System.Drawing.Point(16, 16);
			this.lblAuthProt.Name = "lblAuthProt";
			this.lblAuthProt.Size = new System.Drawing.Size(168, 24);
			this.lblAuthProt.TabIndex = 10;
			this.lblAuthProt.Text = "Authentication Protocol";
			// 
			// tbpgServer
			// 
			this.tbpgServer.Controls.Add(this.radbtnMatchExact);
			this.tbpgServer.Controls.Add(this.radbtnDomainEnd);
			this.tbpgServer.Controls.Add(this.txtSpecCert);
			this.tbpgServer.Controls.Add(this.lblSpecCert);
			this.tbpgServer.Controls.Add(this.chkSpecCert);
			this.tbpgServer.Controls.Add(this.chkAllowIntCert);
			this.tbpgServer.Controls.Add(this.flexComboBoxCertIssuer);
			this.tbpgServer.Controls.Add(this.lblCertIssuer);
			this.tbpgServer.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgServer.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgServer.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgServer.Location = new System.Drawing.Point(0, 25);
			this.tbpgServer.Name = "tbpgServer";
			this.tbpgServer.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgServer.Selected = false;
			this.tbpgServer.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgServer.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgServer.Size = new System.Drawing.Size(480, 303);
			this.tbpgServer.TabIndex = 4;
			this.tbpgServer.Title = "Server";
			this.tbpgServer.ToolTip = "Server related settings";
			this.tbpgServer.Visible = false;
			// 
			// radbtnMatchExact
			// 
			this.radbtnMatchExact.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnMatchExact.Location = new System.Drawing.Point(32, 184);
			this.radbtnMatchExact.Name = "radbtnMatchExact";
			this.radbtnMatchExact.Size = new System.Drawing.Size(440, 24);
			this.radbtnMatchExact.TabIndex = 20;
			this.radbtnMatchExact.Text = "Server/Certificate name must match exactly.";
			// 
			// radbtnDomainEnd
			// 
			this.radbtnDomainEnd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnDomainEnd.Location = new System.Drawing.Point(32, 208);
			this.radbtnDomainEnd.Name = "radbtnDomainEnd";
			this.radbtnDomainEnd.Size = new System.Drawing.Size(440, 24);
			this.radbtnDomainEnd.TabIndex = 19;
			this.radbtnDomainEnd.Text = "Domain must end with specified name.";
			// 
			// txtSpecCert
			// 
			this.txtSpecCert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSpecCert.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.txtSpecCert.Location = new System.Drawing.Point(264, 144);
			this.txtSpecCert.MaxLength = 50;
			this.txtSpecCert.Name = "txtSpecCert";
			this.txtSpecCert.Size = new System.Drawing.Size(200, 22);
			this.txtSpecCert.TabIndex = 18;
			this.txtSpecCert.Text = "";
			// 
			// lblSpecCert
			// 
			this.lblSpecCert.Location = new System.Drawing.Point(32, 144);
			this.lblSpecCert.Name = "lblSpecCert";
			this.lblSpecCert.Size = new System.Drawing.Size(224, 24);
			this.lblSpecCert.TabIndex = 17;
			this.lblSpecCert.Text = "Server/Certificate Name";
			// 
			// chkSpecCert
			// 
			this.chkSpecCert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSpecCert.Location = new System.Drawing.Point(16, 96);
			this.chkSpecCert.Name = "chkSpecCert";
			this.chkSpecCert.Size = new System.Drawing.Size(320, 24);
			this.chkSpecCert.TabIndex = 16;
			this.chkSpecCert.Text = "Specify Certificate / Server name";
			this.chkSpecCert.CheckedChanged += new System.EventHandler(this.chkSpecCert_CheckedChanged);
			// 
			// chkAllowIntCert
			// 
			this.chkAllowIntCert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAllowIntCert.Location = new System.Drawing.Point(16, 64);
			this.chkAllowIntCert.Name = "chkAllowIntCert";
			this.chkAllowIntCert.Size = new System.Drawing.Size(320, 24);
			this.chkAllowIntCert.TabIndex = 12;
			this.chkAllowIntCert.Text = "Allow intermediate certificates.";
			// 
			// flexComboBoxCertIssuer
			// 
			this.flexComboBoxCertIssuer.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxCertIssuer.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxCertIssuer.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxCertIssuer.CaptionImage = null;
			this.flexComboBoxCertIssuer.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxCertIssuer.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxCertIssuer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxCertIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxCertIssuer.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.flexComboBoxCertIssuer.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxCertIssuer.HorizontalItemMargin = 0;
			this.flexComboBoxCertIssuer.ImageWidth = 0;
			this.flexComboBoxCertIssuer.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxCertIssuer.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Click;
			this.flexComboBoxCertIssuer.Location = new System.Drawing.Point(184, 24);
			this.flexComboBoxCertIssuer.Name = "flexComboBoxCertIssuer";
			this.flexComboBoxCertIssuer.Size = new System.Drawing.Size(280, 23);
			this.flexComboBoxCertIssuer.TabIndex = 9;
			this.flexComboBoxCertIssuer.VerticalItemMargin = 0;
			// 
			// lblCertIssuer
			// 
			this.lblCertIssuer.Location = new System.Drawing.Point(16, 24);
			this.lblCertIssuer.Name = "lblCertIssuer";
			this.lblCertIssuer.Size = new System.Drawing.Size(168, 24);
			this.lblCertIssuer.TabIndex = 1;
			this.lblCertIssuer.Text = "Certificate Issuer";
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(384, 400);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 12;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(264, 400);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 11;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// FrmWLANTTLS
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 432);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.tbctrlSettings);
			this.DockPadding.Top = 22;
			this.Name = "FrmWLANTTLS";
			this.Text = "FrmWLANTTLS";
			this.Load += new System.EventHandler(this.FrmWLANTTLS_Load);
			this.Controls.SetChildIndex(this.tbctrlSettings, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.tbctrlSettings.ResumeLayout(false);
			this.tbpgUser.ResumeLayout(false);
			this.tbpgServer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Neither reads nor stores any setting. It only changes which tab page is selected.
		/// </summary>
		private void GetObjectValues()
		{
			//--------------------------------------------------------------------
			// Make each tab page selectable and then select the first page
			//--------------------------------------------------------------------
			foreach(Crownwood.DotNetMagic.Controls.TabPage tp in tbctrlSettings.TabPages)
				tbctrlSettings.SelectedTab = tp;
			// The loop leaves the last page in TabPages order (Server) selected, so the User page
			// is brought back to the front here.
			tbctrlSettings.SelectedTab = tbpgUser;
		}

		/// <summary>
		/// Adds one combo item for each entry that EnumerateCAs returns, in the same order. For
		/// example, three entries give three items.
		/// </summary>
		private void GetCAs()
		{
			try
			{
				// If this returns null, the combo is left untouched, including any items already
				// in it.
				ArrayList arrayList = ZMCryptoAPI.EnumerateCAs("ROOT");

				if(arrayList != null)
				{
					// Clearing first means that calling this again replaces the list instead of
					// appending duplicates.
					flexComboBoxCertIssuer.Items.Clear();
					// BeginUpdate and EndUpdate bracket the loop, so the combo redraws once
					// instead of once for each item.
					flexComboBoxCertIssuer.BeginUpdate();

					for(int i = 0; i < arrayList.Count; i++)
					{
						// Each entry's ToString() is used as both the item's text and its value.
						FlexListItem flexListItem = new FlexListItem(arrayList[i].ToString(), arrayList[i].ToString(), null);
						flexComboBoxCertIssuer.Items.Add(flexListItem);
					}

					flexComboBoxCertIssuer.EndUpdate();
				}
			}
			catch(Exception ex)
			{
				// The exception is logged and not rethrown, so the dialog still opens, with an
				// empty or unchanged issuer list.
				GUIContext.AppBugsHandler.Log(ex, false);
			}
		}

		/// <summary>
		/// As written, it returns true for any input, so imgButtonOk_Click always closes the dialog
		/// with OK. Any check added here decides whether OK can close the dialog.
		/// </summary>
		private bool IsValid()
		{
			bool status = true;

			return status;
		}

		/// <summary>
		/// The certificate dialog's DialogResult is not read here, and nothing from it is copied
		/// into this form.
		/// </summary>
		private void imgButtonSel_Click(object sender, System.EventArgs e)
		{
			FrmDigCerts frmDigCerts = new FrmDigCerts();
			// Modal and owned by this dialog, so this dialog is blocked until the certificate
			// dialog closes.
			frmDigCerts.ShowDialog(this);
			// Needed because a form shown with ShowDialog is only hidden, not disposed, when it
			// closes.
			frmDigCerts.Dispose();
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Sets Cancel explicitly, so the result is Cancel whatever value it held before.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// The OK button is the only place that can change the result from Cancel to OK.
		/// </summary>
		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// When this is false the dialog stays open and DialogResult keeps its Cancel value.
			if(IsValid())
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Radio buttons that share a container toggle each other, so choosing radbtnUseSpecUser
		/// unchecks radbtnPromptUser and fires this handler too; one handler covers both
		/// directions.
		/// </summary>
		private void radbtnPromptUser_CheckedChanged(object sender, System.EventArgs e)
		{
			// For example, choosing "Use following..." enables all three text boxes; choosing
			// "Prompt..." disables them and wipes what was typed.
			this.txtDomain.Enabled =  this.txtPassword.Enabled = this.txtUserName.Enabled = !radbtnPromptUser.Checked;
			// Clears each box only when moving back to the prompt option. Switching to the
			// specified user keeps whatever the boxes already held.
			if(radbtnPromptUser.Checked)
			{
				this.txtDomain.Clear();
				this.txtUserName.Clear();
				this.txtPassword.Clear();
			}
		}

		/// <summary>
		/// Handles both checking and unchecking: one assignment sets all three controls to match
		/// the checkbox.
		/// </summary>
		private void chkSpecCert_CheckedChanged(object sender, System.EventArgs e)
		{
			// The two match radio buttons keep their checked state while disabled; only the name
			// text is cleared.
			this.radbtnMatchExact.Enabled = this.radbtnDomainEnd.Enabled = this.txtSpecCert.Enabled = chkSpecCert.Checked;

			// For example, if a name is typed and the box is then unchecked, the text is emptied,
			// so checking it again starts with a blank name.
			if(!chkSpecCert.Checked)
				this.txtSpecCert.Clear();
		}

		private void FrmWLANTTLS_Load(object sender, System.EventArgs e)
		{
			// The issuer list is filled before the tabs are cycled, so the Server page's combo
			// already has its items when that page is shown.
			GetCAs();
			// Runs after GetCAs, so the tab cycling happens with the issuer list already filled.
			GetObjectValues();
		}

		/// <summary>
		/// chkClientCert starts unchecked, and the constructor has already disabled imgButtonSel,
		/// so this handler only has to follow later changes.
		/// </summary>
		private void chkClientCert_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking only disables the Select button; nothing chosen through it is reset.
			this.imgButtonSel.Enabled = this.chkClientCert.Checked;
		}

		/// <summary>
		/// Left empty but wired to imgButtonSel.Load in InitializeComponent. Removing it means
		/// removing that subscription too, or the form will not compile.
		/// </summary>
		private void imgButtonSel_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
