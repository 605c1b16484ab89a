/*
 * Shows a modal two-tab dialog for protected wireless sign-in settings and reports OK or Cancel
 * through DialogResult. The constructor localizes the captions, applies the skin fonts and
 * disables every field that depends on an unchecked option. On Load it fills the issuer list from
 * the root certificate store and then steps through the tabs. The check and radio handlers keep
 * the dependent fields enabled only while their option is on, and they clear those fields when the
 * option turns off. The OK button closes the dialog only after IsValid passes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.Language;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// The form never reads its own fields back out; a caller that needs the entered values must
	/// read the controls while the form is still alive.
	/// </summary>
	public class FrmWLANPeap : RoundForm
	{
		/// <summary>
		/// The designer adds the pages in the order User, Server, and that order decides where
		/// GetObjectValues leaves off before it returns to User.
		/// </summary>
		private Crownwood.DotNetMagic.Controls.TabControl tbctrlSettings;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgUser;
		/// <summary>
		/// No handler enables, disables or clears txtRoamIdentity, so it stays editable whatever
		/// option is chosen.
		/// </summary>
		private TextBox txtRoamIdentity;
		private Label lblRoamIdentity;
		private CheckBox chkClientCert;
		private ImgButton imgButtonSel;
		private TextBox txtDomain;
		private Label lblDomain;
		private TextBox txtPassword;
		private Label lblPassword;
		private TextBox txtUserName;
		private Label lblUserName;
		private FlexComboBox flexComboBoxAuthProt;
		private Label lblAuthProt;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgServer;
		/// <summary>
		/// Both radios sit on tbpgServer and are unchecked at first, so enabling them shows no
		/// selection until the user picks one.
		/// </summary>
		private RadioButton radbtnMatchExact;
		private RadioButton radbtnDomainEnd;
		private TextBox txtSpecCert;
		private Label lblSpecCert;
		private CheckBox chkSpecCert;
		/// <summary>
		/// This box has no CheckedChanged handler, so toggling it enables or clears nothing.
		/// </summary>
		private CheckBox chkAllowIntCert;
		private FlexComboBox flexComboBoxCertIssuer;
		private Label lblCertIssuer;
		private ImgButton imgButtonCancel;
		private ImgButton imgButtonOk;
		/// <summary>
		/// Both radios sit on tbpgUser and form one group; only radbtnPromptUser has a handler, and
		/// it sees changes from both buttons.
		/// </summary>
		private RadioButton radbtnPromptUser;
		private RadioButton radbtnUseSpecUser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		public FrmWLANPeap()
		{
			
			// Must run first, because every later line uses controls created here and the handlers
			// are attached here.
			InitializeComponent();
			
		
			// Preset so that closing by any route other than the OK button reports Cancel to the
			// caller.
			this.DialogResult = DialogResult.Cancel;
			// Replaces the designer caption set in InitializeComponent.
			this.Text="PEAP";

			GUIFuncLib.initDialogImages(this, true);

			imgButtonOk.Caption = GUIContext.ActiveLang.getString( Common.Ok );
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString( Common.Cancel );
			imgButtonSel.Caption = GUIContext.ActiveLang.getString( Common.Select ) + "...";

			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonSel);

			GUIFuncLib.initCombo(flexComboBoxAuthProt);
			GUIFuncLib.initCombo(flexComboBoxCertIssuer);

			// Titles, tooltips and texts set here overwrite the designer values, so a text changed
			// only in the designer will not appear at run time.
			tbpgServer.Title = "Server";
			tbpgServer.ToolTip = "Server related settings.";

			tbpgUser.Title = "User";
			tbpgUser.ToolTip = "User related settings.";

			// The chained assignment gives all of these controls the same skin Font object.
			lblRoamIdentity.Font=lblAuthProt.Font=lblUserName.Font=lblDomain.Font=lblPassword.Font=radbtnPromptUser.Font=radbtnUseSpecUser.Font=chkClientCert.Font=
				GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			// txtRoamIdentity is not in this list and keeps its designer font.
			txtDomain.Font=txtUserName.Font=txtPassword.Font=GUIContext.ActiveSkin.FONTS_DATA;
			radbtnPromptUser.Text = "Prompt for username and password.";
			radbtnUseSpecUser.Text = "Use following username and password.";

			lblUserName.Text = GUIContext.ActiveLang.getString(Common.UserName);
			lblDomain.Text = GUIContext.ActiveLang.getString(Common.Domain);
			lblPassword.Text = GUIContext.ActiveLang.getString(Common.Password);
			chkClientCert.Text = "Use a client certificate installed on this computer.";
			lblRoamIdentity.Text="Roaming identity.";

			lblCertIssuer.Font=chkAllowIntCert.Font=chkSpecCert.Font=lblSpecCert.Font=radbtnMatchExact.Font=radbtnDomainEnd.Font=
				GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			txtSpecCert.Font=GUIContext.ActiveSkin.FONTS_DATA;

			lblCertIssuer.Text = "Certificate Issuer";
			chkAllowIntCert.Text = "Allow intermediate certificates.";
			chkSpecCert.Text = "Specify Server/Certificate name.";
			lblSpecCert.Text = "Server/Certificate name";
			radbtnMatchExact.Text = "Server/Certificate name must match exactly.";
			radbtnDomainEnd.Text = "Domain must end with specified name.";
			// The designer leaves radbtnPromptUser checked and both checkboxes unchecked, and
			// CheckedChanged runs only on a change, so the dependent fields must start disabled
			// here to match that state.
			imgButtonSel.Enabled=txtPassword.Enabled= txtUserName.Enabled= txtDomain.Enabled=
			txtSpecCert.Enabled=radbtnMatchExact.Enabled=radbtnDomainEnd.Enabled=false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call frees the components container; the base call runs on both
			// paths.
			if( disposing )
			{
				if(components != null)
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
			this.tbctrlSettings.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbctrlSettings.Location = new System.Drawing.Point(8, 32);
			this.tbctrlSettings.Name = "tbctrlSettings";
			this.tbctrlSettings.PositionTop = true;
			this.tbctrlSettings.SelectedIndex = 0;
			this.tbctrlSettings.Size = new System.Drawing.Size(480, 328);
			this.tbctrlSettings.TabIndex = 7;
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
			this.txtRoamIdentity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.chkClientCert.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.imgButtonSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonSel.ImageOff = null;
			this.imgButtonSel.ImageOn = null;
			this.imgButtonSel.Location = new System.Drawing.Point(368, 240);
			this.imgButtonSel.Name = "imgButtonSel";
			this.imgButtonSel.ShowFocusRect = true;
			this.imgButtonSel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonSel.TabIndex = 21;
			this.imgButtonSel.Click += new System.EventHandler(this.imgButtonSel_Click);
			// 
			// txtDomain
			// 
			this.txtDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPassword.Location = new System.Drawing.Point(192, 144);
			this.txtPassword.MaxLength = 50;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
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
			this.txtUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.radbtnUseSpecUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radbtnUseSpecUser.Location = new System.Drawing.Point(16, 72);
			this.radbtnUseSpecUser.Name = "radbtnUseSpecUser";
			this.radbtnUseSpecUser.Size = new System.Drawing.Size(392, 24);
			this.radbtnUseSpecUser.TabIndex = 13;
			this.radbtnUseSpecUser.Text = "Use following user name and password.";
			// 
			// radbtnPromptUser
			// 
			this.radbtnPromptUser.Checked = true;
			this.radbtnPromptUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.flexComboBoxAuthProt.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxAuthProt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxAuthProt.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxAuthProt.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthProt.HorizontalItemMargin = 0;
			this.flexComboBoxAuthProt.ImageWidth = 0;
			this.flexComboBoxAuthProt.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthProt.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Remember;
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
			this.radbtnMatchExact.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radbtnMatchExact.Location = new System.Drawing.Point(32, 184);
			this.radbtnMatchExact.Name = "radbtnMatchExact";
			this.radbtnMatchExact.Size = new System.Drawing.Size(440, 24);
			this.radbtnMatchExact.TabIndex = 20;
			this.radbtnMatchExact.Text = "Server/Certificate name must match exactly.";
			// 
			// radbtnDomainEnd
			// 
			this.radbtnDomainEnd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radbtnDomainEnd.Location = new System.Drawing.Point(32, 208);
			this.radbtnDomainEnd.Name = "radbtnDomainEnd";
			this.radbtnDomainEnd.Size = new System.Drawing.Size(440, 24);
			this.radbtnDomainEnd.TabIndex = 19;
			this.radbtnDomainEnd.Text = "Domain must end with specified name.";
			// 
			// txtSpecCert
			// 
			this.txtSpecCert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSpecCert.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.chkSpecCert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSpecCert.Location = new System.Drawing.Point(16, 96);
			this.chkSpecCert.Name = "chkSpecCert";
			this.chkSpecCert.Size = new System.Drawing.Size(320, 24);
			this.chkSpecCert.TabIndex = 16;
			this.chkSpecCert.Text = "Specify Certificate / Server name";
			this.chkSpecCert.CheckedChanged += new System.EventHandler(this.chkSpecCert_CheckedChanged);
			// 
			// chkAllowIntCert
			// 
			this.chkAllowIntCert.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.flexComboBoxCertIssuer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxCertIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxCertIssuer.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxCertIssuer.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxCertIssuer.HorizontalItemMargin = 0;
			this.flexComboBoxCertIssuer.ImageWidth = 0;
			this.flexComboBoxCertIssuer.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxCertIssuer.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Remember;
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
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(392, 392);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 14;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(272, 392);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 13;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// FrmWLANPeap
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 424);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.tbctrlSettings);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmWLANPeap";
			this.Text = "FrmWLANPeap";
			this.Load += new System.EventHandler(this.FrmWLANPeap_Load);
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
		/// Makes each tab page the selected one in turn, then always ends on the User tab, so the
		/// dialog opens there.
		/// </summary>
		private void GetObjectValues () 
		{
			foreach (Crownwood.DotNetMagic.Controls.TabPage tabPage in tbctrlSettings.TabPages)
				tbctrlSettings.SelectedTab = tabPage;

			// After the loop the last selected page is Server, so this line brings the dialog back
			// to User.
			tbctrlSettings.SelectedTab = tbpgUser;
		}
		private void GetCAs () 
		{			
			try 
			{
				// Each returned item's ToString() is used as both the display text and the value;
				// a null result leaves the combo as it was.
				ArrayList arrCAs = ZMCryptoAPI.EnumerateCAs("ROOT");
				// The store name passed is the root store, so only root issuers are listed here.
				if (arrCAs != null)
				{
					// Clearing first means that calling this again replaces the list instead of
					// appending duplicates.
					flexComboBoxCertIssuer.Items.Clear();
					// Updates are suspended after clearing, so the combo redraws once at EndUpdate
					// and not once per issuer.
					flexComboBoxCertIssuer.BeginUpdate();
					FlexListItem flexListItem;
					for (int i = 0; i < arrCAs.Count; i++) 
					{
						flexListItem = new FlexListItem(arrCAs[i].ToString(), arrCAs[i].ToString(), null);
						flexComboBoxCertIssuer.Items.Add(flexListItem);
					}
					flexComboBoxCertIssuer.EndUpdate();
				}
				 
			}
			catch (Exception ex) 
			{
				// The exception is logged and swallowed, so the dialog still opens with whatever
				// issuers were loaded.
				GUIContext.AppBugsHandler.Log (ex, false);
			}
		}
		/// <summary>
		/// Always returns true, so OK always closes the dialog.
		/// </summary>
		private bool IsValid ()
		{
			bool retVal = true;

			return retVal;
		}
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Setting it again matches the constructor preset, so the caller sees Cancel however
			// the dialog closes without OK.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// When validation fails, the dialog stays open and DialogResult keeps its Cancel
			// preset.
			if (IsValid())
			{
				// When the form is shown with ShowDialog, this is the value ShowDialog returns to
				// the caller.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void imgButtonSel_Click(object sender, System.EventArgs e)
		{			
			// Shown modally with this form as owner, so this handler blocks until the certificate
			// dialog closes.
			FrmDigCerts frmDigCerts = new FrmDigCerts();
			frmDigCerts.ShowDialog(this);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// once it returns.
			frmDigCerts.Dispose();
		}

		private void chkClientCert_CheckedChanged(object sender, System.EventArgs e)
		{
			// The Select button is usable only while the client-certificate option is checked.
			imgButtonSel.Enabled=chkClientCert.Checked;
		}

		/// <summary>
		/// Runs on both check and uncheck, because picking radbtnUseSpecUser in the same container
		/// unchecks this button.
		/// </summary>
		private void radbtnPromptUser_CheckedChanged(object sender, System.EventArgs e)
		{
			// For example, choosing radbtnUseSpecUser unchecks radbtnPromptUser, so Checked is
			// false and the domain, user and password boxes all become enabled.
			txtDomain.Enabled=txtPassword.Enabled=txtUserName.Enabled=!radbtnPromptUser.Checked;
			// Switching back to prompting discards typed credentials; for example, entering a user
			// and password and then choosing prompt again leaves all three boxes empty and
			// disabled.
			if (radbtnPromptUser.Checked)
			{
				txtDomain.Clear();
				txtUserName.Clear();
				txtPassword.Clear();
			}
		}

		private void chkSpecCert_CheckedChanged(object sender, System.EventArgs e)
		{
			// All three dependent controls follow the checkbox together; for example, unchecking
			// disables them and empties the name box.
			radbtnMatchExact.Enabled=radbtnDomainEnd.Enabled=txtSpecCert.Enabled=chkSpecCert.Checked;
			// Only the name text is cleared; whichever match radio was chosen stays selected while
			// disabled.
			if (!chkSpecCert.Checked)
				txtSpecCert.Clear();
		}

		/// <summary>
		/// Load runs after the constructor and before the form is first shown, so the constructor's
		/// disabling is already in place.
		/// </summary>
		private void FrmWLANPeap_Load(object sender, System.EventArgs e)
		{
			// The issuer list is filled before the tabs are stepped through.
			GetCAs();
			GetObjectValues();
		}

	}
}
