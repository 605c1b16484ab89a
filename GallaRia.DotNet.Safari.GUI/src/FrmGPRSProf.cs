/*
 * Shows a tabbed dialog that edits a profile object supplied by the caller, for either GPRS or
 * UMTS. The constructor stores the profile, the action and the UMTS flag. It localises every
 * caption and font, and in View mode it locks every input. When the form loads, GetObjectValues
 * binds the text boxes and check boxes directly to the profile and its nested information objects,
 * so edits reach the profile through those bindings instead of being copied on OK. OK runs
 * IsValid, copies back the VPN choice, which is the only value copied by hand, and closes with
 * DialogResult.OK. Both buttons leave the Set-as-default choice in Tag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Dialog for creating, editing and viewing a GPRS or UMTS profile.
	/// </summary>
	public class FrmGPRSProf : RoundForm
	{
		#region Inbuilt Functions
		#region Vars
		private Crownwood.DotNetMagic.Controls.TabControl tbctrlSettings;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgGen;
		private System.Windows.Forms.TextBox txtProfName;
		private System.Windows.Forms.Label lblProfName;
		private System.Windows.Forms.CheckBox chkHeaderCompr;
		private System.Windows.Forms.GroupBox grpbxDialup;
		private System.Windows.Forms.TextBox txtDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.GroupBox grpbxSec;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtAPN;
		private System.Windows.Forms.Label lblAPN;
		private System.Windows.Forms.CheckBox chkDataCompr;
		private System.Windows.Forms.GroupBox grpbxDNS;
		private System.Windows.Forms.CheckBox chkAutoDNS;
		private System.Windows.Forms.TextBox txtSecondaryDNS;
		private System.Windows.Forms.Label lblSecondaryDNS;
		private System.Windows.Forms.TextBox txtPrimaryDNS;
		private System.Windows.Forms.Label lblPrimaryDNS;
		private System.Windows.Forms.GroupBox grpbxWINS;
		private System.Windows.Forms.CheckBox chkAutoWINS;
		private System.Windows.Forms.TextBox txtSecondaryWINS;
		private System.Windows.Forms.Label lblSecondaryWINS;
		private System.Windows.Forms.TextBox txtPrimaryWINS;
		private System.Windows.Forms.Label lblPrimaryWINS;
		private ImgButton imgButtonCancel;
		private ImgButton imgButtonOk;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgGPRS;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgTCPIP;
		private System.Windows.Forms.Label lblPhone;
		/// <summary>
		/// The profile being edited in place; the controls are bound to it and to the objects its
		/// properties return.
		/// </summary>
		private SafariProfile m_objProf;
		/// <summary>
		/// Decides three things: whether the inputs are locked (View), the initial Set-as-default
		/// state, and whether IsValid runs the duplicate-name check (Create, or EditUpdate with a
		/// changed name).
		/// </summary>
		private UserAction m_enAction;
		/// <summary>
		/// The name at construction time; an edit that keeps this name skips the duplicate-file
		/// check, so saving an unchanged profile does not collide with its own file.
		/// </summary>
		private string m_strOrigProfName;
		private CheckBox chkSetAsDefault;
		private FlexComboBox flexComboBoxVPN;
		private Label lblVPN;
		/// <summary>
		/// Selects the caption and tab title, and which subfolder the duplicate-name check
		/// searches.
		/// </summary>
		private bool m_blnIsUMTS;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Windows Form Designer generated code 
		public FrmGPRSProf(SafariProfile objProf, UserAction enAction, string strCaption, bool blnIsUMTS)
		{
			InitializeComponent();
			m_objProf = objProf;
			m_enAction = enAction;
			m_strOrigProfName = m_objProf.ProfileName;
			m_blnIsUMTS = blnIsUMTS;
			// Starts as Cancel, so any close that does not go through the OK handler reports
			// Cancel.
			DialogResult = DialogResult.Cancel;

			if (m_blnIsUMTS)
				this.Text = strCaption + " " + GUIContext.ActiveLang.getString(Language.Common.UMTS) + " " + GUIContext.ActiveLang.getString(Language.Common.Profile);
			else
				this.Text = strCaption + " " + GUIContext.ActiveLang.getString(Language.Common.GPRS) + " " + GUIContext.ActiveLang.getString(Language.Common.Profile);

			GUIFuncLib.initDialogImages(this, true);
			chkSetAsDefault.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			chkSetAsDefault.Text = GUIContext.ActiveLang.getString(Common.SetAsDefault);

			// Viewing starts unchecked, and the box is disabled further down, so a viewed profile
			// is never offered as default; Create and edit start checked.
			if (m_enAction == UserAction.View)
				chkSetAsDefault.Checked = false;
			else
				chkSetAsDefault.Checked = true;

			// Seeds Tag with the initial choice so it holds a value even if neither button handler
			// runs.
			Tag = chkSetAsDefault.Checked;

			lblVPN.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initCombo(flexComboBoxVPN);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonOk);

			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			imgButtonOk.Caption = GUIContext.ActiveLang.getString(Common.Ok);

			tbpgGen.Title = GUIContext.ActiveLang.getString(Common.General);
			tbpgGen.ToolTip = GUIContext.ActiveLang.getString(Common.GeneralSettings);
			if (m_blnIsUMTS)
			{
				tbpgGPRS.Title = GUIContext.ActiveLang.getString(Common.UMTS);
				tbpgGPRS.ToolTip = GUIContext.ActiveLang.getString(Common.UMTS);
			}
			else
			{
				tbpgGPRS.Title = GUIContext.ActiveLang.getString(Common.GPRS);
				tbpgGPRS.ToolTip = GUIContext.ActiveLang.getString(Common.GPRSRelSettings);
			}
			tbpgTCPIP.Title = GUIContext.ActiveLang.getString(Common.TCPIP);
			tbpgTCPIP.ToolTip = GUIContext.ActiveLang.getString(Common.TCPIPSettings);

			lblDomain.Font = lblPassword.Font = lblPhone.Font = lblProfName.Font = lblUserName.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			grpbxDialup.Font = grpbxSec.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtDomain.Font = txtPassword.Font = txtPhone.Font = txtProfName.Font = txtUserName.Font = GUIContext.ActiveSkin.FONTS_DATA;

			lblProfName.Text = GUIContext.ActiveLang.getString(Common.ProfileName);
			grpbxSec.Text = GUIContext.ActiveLang.getString(Common.UserSecurityInformation);
			lblUserName.Text = GUIContext.ActiveLang.getString(Common.UserName);
			lblPassword.Text = GUIContext.ActiveLang.getString(Common.Password);
			grpbxDialup.Text = GUIContext.ActiveLang.getString(Common.Dialup);
			lblDomain.Text = GUIContext.ActiveLang.getString(Common.Domain);
			lblPhone.Text = GUIContext.ActiveLang.getString(Common.Phone);

			lblAPN.Font = chkDataCompr.Font = chkHeaderCompr.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtAPN.Font = GUIContext.ActiveSkin.FONTS_DATA;

			lblAPN.Text = GUIContext.ActiveLang.getString(Common.APN);
			chkDataCompr.Text = GUIContext.ActiveLang.getString(Common.EnableDataCompression);
			chkHeaderCompr.Text = GUIContext.ActiveLang.getString(Common.EnableHeaderCompression);

			grpbxDNS.Font = grpbxWINS.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			chkAutoDNS.Font = chkAutoWINS.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblPrimaryDNS.Font = lblSecondaryDNS.Font = lblPrimaryWINS.Font = lblSecondaryWINS.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtPrimaryDNS.Font = txtSecondaryDNS.Font = txtPrimaryWINS.Font = txtSecondaryWINS.Font = GUIContext.ActiveSkin.FONTS_DATA;

			grpbxDNS.Text = GUIContext.ActiveLang.getString(Common.DNSInformation);
			grpbxWINS.Text = GUIContext.ActiveLang.getString(Common.WINSInformation);

			chkAutoDNS.Text = GUIContext.ActiveLang.getString(Common.AutoDNS);
			chkAutoWINS.Text = GUIContext.ActiveLang.getString(Common.AutoWINSEnable);
			lblPrimaryDNS.Text = GUIContext.ActiveLang.getString(Common.PrimaryDNS);
			lblSecondaryDNS.Text = GUIContext.ActiveLang.getString(Common.SecondaryDNS);
			lblPrimaryWINS.Text = GUIContext.ActiveLang.getString(Common.PrimaryWINS);
			lblSecondaryWINS.Text = GUIContext.ActiveLang.getString(Common.SecondaryWINS);

			// Changing from the default false to true fires both CheckedChanged handlers, which
			// disable the four server boxes; GetObjectValues later overwrites both states at load.
			chkAutoDNS.Checked = chkAutoWINS.Checked = true;

			// View mode uses ReadOnly for text boxes, so their values can still be selected and
			// copied, while check boxes and the combo must be disabled.
			if (m_enAction == UserAction.View)
			{
				txtAPN.ReadOnly = txtDomain.ReadOnly = txtPassword.ReadOnly = txtPhone.ReadOnly = txtPrimaryDNS.ReadOnly
					= txtPrimaryWINS.ReadOnly = txtProfName.ReadOnly = txtSecondaryDNS.ReadOnly = txtSecondaryWINS.ReadOnly
					= txtUserName.ReadOnly = true;

				chkAutoDNS.Enabled = chkAutoWINS.Enabled = chkDataCompr.Enabled = chkHeaderCompr.Enabled = false;
				flexComboBoxVPN.Enabled = chkSetAsDefault.Enabled = false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.grpbxDialup = new System.Windows.Forms.GroupBox();
			this.txtDomain = new System.Windows.Forms.TextBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.lblPhone = new System.Windows.Forms.Label();
			this.grpbxSec = new System.Windows.Forms.GroupBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtProfName = new System.Windows.Forms.TextBox();
			this.lblProfName = new System.Windows.Forms.Label();
			this.tbpgGPRS = new Crownwood.DotNetMagic.Controls.TabPage();
			this.chkDataCompr = new System.Windows.Forms.CheckBox();
			this.txtAPN = new System.Windows.Forms.TextBox();
			this.lblAPN = new System.Windows.Forms.Label();
			this.chkHeaderCompr = new System.Windows.Forms.CheckBox();
			this.tbpgTCPIP = new Crownwood.DotNetMagic.Controls.TabPage();
			this.grpbxWINS = new System.Windows.Forms.GroupBox();
			this.chkAutoWINS = new System.Windows.Forms.CheckBox();
			this.txtSecondaryWINS = new System.Windows.Forms.TextBox();
			this.lblSecondaryWINS = new System.Windows.Forms.Label();
			this.txtPrimaryWINS = new System.Windows.Forms.TextBox();
			this.lblPrimaryWINS = new System.Windows.Forms.Label();
			this.grpbxDNS = new System.Windows.Forms.GroupBox();
			this.chkAutoDNS = new System.Windows.Forms.CheckBox();
			this.txtSecondaryDNS = new System.Windows.Forms.TextBox();
			this.lblSecondaryDNS = new System.Windows.Forms.Label();
			this.txtPrimaryDNS = new System.Windows.Forms.TextBox();
			this.lblPrimaryDNS = new System.Windows.Forms.Label();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexComboBoxVPN = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblVPN = new System.Windows.Forms.Label();
			this.tbctrlSettings.SuspendLayout();
			this.tbpgGen.SuspendLayout();
			this.grpbxDialup.SuspendLayout();
			this.grpbxSec.SuspendLayout();
			this.tbpgGPRS.SuspendLayout();
			this.tbpgTCPIP.SuspendLayout();
			this.grpbxWINS.SuspendLayout();
			this.grpbxDNS.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbctrlSettings
			// 
			this.tbctrlSettings.BackColor = System.Drawing.Color.White;
			this.tbctrlSettings.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbctrlSettings.IDEPixelArea = false;
			this.tbctrlSettings.Location = new System.Drawing.Point(8, 32);
			this.tbctrlSettings.Name = "tbctrlSettings";
			this.tbctrlSettings.PositionTop = true;
			this.tbctrlSettings.SelectedIndex = 0;
			this.tbctrlSettings.ShowArrows = true;
			this.tbctrlSettings.Size = new System.Drawing.Size(408, 360);
			this.tbctrlSettings.TabIndex = 5;
			this.tbctrlSettings.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
																									this.tbpgGen,
																									this.tbpgGPRS,
																									this.tbpgTCPIP});
			// 
			// tbpgGen
			// 
			this.tbpgGen.BackColor = System.Drawing.Color.White;
			this.tbpgGen.Controls.Add(this.flexComboBoxVPN);
			this.tbpgGen.Controls.Add(this.lblVPN);
			this.tbpgGen.Controls.Add(this.chkSetAsDefault);
			this.tbpgGen.Controls.Add(this.grpbxDialup);
			this.tbpgGen.Controls.Add(this.grpbxSec);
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
			this.tbpgGen.Size = new System.Drawing.Size(408, 335);
			this.tbpgGen.TabIndex = 3;
			this.tbpgGen.Title = "General";
			this.tbpgGen.ToolTip = "General Settings";
			// 
			// chkSetAsDefault
			// 
			this.chkSetAsDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSetAsDefault.Location = new System.Drawing.Point(248, 308);
			this.chkSetAsDefault.Name = "chkSetAsDefault";
			this.chkSetAsDefault.Size = new System.Drawing.Size(128, 16);
			this.chkSetAsDefault.TabIndex = 12;
			this.chkSetAsDefault.Text = "Set as default";
			// 
			// grpbxDialup
			// 
			this.grpbxDialup.Controls.Add(this.txtDomain);
			this.grpbxDialup.Controls.Add(this.lblDomain);
			this.grpbxDialup.Controls.Add(this.txtPhone);
			this.grpbxDialup.Controls.Add(this.lblPhone);
			this.grpbxDialup.Location = new System.Drawing.Point(16, 176);
			this.grpbxDialup.Name = "grpbxDialup";
			this.grpbxDialup.Size = new System.Drawing.Size(360, 128);
			this.grpbxDialup.TabIndex = 11;
			this.grpbxDialup.TabStop = false;
			this.grpbxDialup.Text = "Dialup";
			// 
			// txtDomain
			// 
			this.txtDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtDomain.Location = new System.Drawing.Point(176, 80);
			this.txtDomain.MaxLength = 50;
			this.txtDomain.Name = "txtDomain";
			this.txtDomain.Size = new System.Drawing.Size(168, 22);
			this.txtDomain.TabIndex = 9;
			this.txtDomain.Text = "";
			// 
			// lblDomain
			// 
			this.lblDomain.Location = new System.Drawing.Point(16, 80);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(136, 24);
			this.lblDomain.TabIndex = 8;
			this.lblDomain.Text = "Domain";
			// 
			// txtPhone
			// 
			this.txtPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPhone.Location = new System.Drawing.Point(176, 40);
			this.txtPhone.MaxLength = 50;
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(168, 22);
			this.txtPhone.TabIndex = 7;
			this.txtPhone.Text = "";
			// 
			// lblPhone
			// 
			this.lblPhone.Location = new System.Drawing.Point(16, 40);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(136, 24);
			this.lblPhone.TabIndex = 6;
			this.lblPhone.Text = "Phone";
			// 
			// grpbxSec
			// 
			this.grpbxSec.Controls.Add(this.txtPassword);
			this.grpbxSec.Controls.Add(this.lblPassword);
			this.grpbxSec.Controls.Add(this.txtUserName);
			this.grpbxSec.Controls.Add(this.lblUserName);
			this.grpbxSec.Location = new System.Drawing.Point(16, 48);
			this.grpbxSec.Name = "grpbxSec";
			this.grpbxSec.Size = new System.Drawing.Size(360, 128);
			this.grpbxSec.TabIndex = 10;
			this.grpbxSec.TabStop = false;
			this.grpbxSec.Text = "User Security";
			// 
			// txtPassword
			// 
			this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPassword.Location = new System.Drawing.Point(176, 80);
			this.txtPassword.MaxLength = 25;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(168, 22);
			this.txtPassword.TabIndex = 9;
			this.txtPassword.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 80);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(136, 24);
			this.lblPassword.TabIndex = 8;
			this.lblPassword.Text = "Password";
			// 
			// txtUserName
			// 
			this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtUserName.Location = new System.Drawing.Point(176, 40);
			this.txtUserName.MaxLength = 50;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(168, 22);
			this.txtUserName.TabIndex = 7;
			this.txtUserName.Text = "";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 40);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(136, 24);
			this.lblUserName.TabIndex = 6;
			this.lblUserName.Text = "User Name";
			// 
			// txtProfName
			// 
			this.txtProfName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProfName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtProfName.Location = new System.Drawing.Point(176, 24);
			this.txtProfName.MaxLength = 50;
			this.txtProfName.Name = "txtProfName";
			this.txtProfName.Size = new System.Drawing.Size(192, 22);
			this.txtProfName.TabIndex = 5;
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
			// tbpgGPRS
			// 
			this.tbpgGPRS.BackColor = System.Drawing.Color.White;
			this.tbpgGPRS.Controls.Add(this.chkDataCompr);
			this.tbpgGPRS.Controls.Add(this.txtAPN);
			this.tbpgGPRS.Controls.Add(this.lblAPN);
			this.tbpgGPRS.Controls.Add(this.chkHeaderCompr);
			this.tbpgGPRS.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgGPRS.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgGPRS.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgGPRS.Location = new System.Drawing.Point(0, 25);
			this.tbpgGPRS.Name = "tbpgGPRS";
			this.tbpgGPRS.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgGPRS.Selected = false;
			this.tbpgGPRS.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgGPRS.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgGPRS.Size = new System.Drawing.Size(408, 335);
			this.tbpgGPRS.TabIndex = 4;
			this.tbpgGPRS.Title = "GPRS";
			this.tbpgGPRS.ToolTip = "GPRS related settings";
			this.tbpgGPRS.Visible = false;
			// 
			// chkDataCompr
			// 
			this.chkDataCompr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkDataCompr.Location = new System.Drawing.Point(16, 136);
			this.chkDataCompr.Name = "chkDataCompr";
			this.chkDataCompr.Size = new System.Drawing.Size(320, 24);
			this.chkDataCompr.TabIndex = 15;
			this.chkDataCompr.Text = "Enable Data compression.";
			// 
			// txtAPN
			// 
			this.txtAPN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtAPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtAPN.Location = new System.Drawing.Point(176, 24);
			this.txtAPN.MaxLength = 50;
			this.txtAPN.Name = "txtAPN";
			this.txtAPN.Size = new System.Drawing.Size(192, 22);
			this.txtAPN.TabIndex = 14;
			this.txtAPN.Text = "";
			// 
			// lblAPN
			// 
			this.lblAPN.Location = new System.Drawing.Point(16, 24);
			this.lblAPN.Name = "lblAPN";
			this.lblAPN.Size = new System.Drawing.Size(136, 24);
			this.lblAPN.TabIndex = 13;
			this.lblAPN.Text = "APN";
			// 
			// chkHeaderCompr
			// 
			this.chkHeaderCompr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkHeaderCompr.Location = new System.Drawing.Point(16, 88);
			this.chkHeaderCompr.Name = "chkHeaderCompr";
			this.chkHeaderCompr.Size = new System.Drawing.Size(320, 24);
			this.chkHeaderCompr.TabIndex = 12;
			this.chkHeaderCompr.Text = "Enable Header compression.";
			// 
			// tbpgTCPIP
			// 
			this.tbpgTCPIP.Controls.Add(this.grpbxWINS);
			this.tbpgTCPIP.Controls.Add(this.grpbxDNS);
			this.tbpgTCPIP.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgTCPIP.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgTCPIP.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgTCPIP.Location = new System.Drawing.Point(0, 25);
			this.tbpgTCPIP.Name = "tbpgTCPIP";
			this.tbpgTCPIP.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgTCPIP.Selected = false;
			this.tbpgTCPIP.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgTCPIP.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgTCPIP.Size = new System.Drawing.Size(408, 335);
			this.tbpgTCPIP.TabIndex = 5;
			this.tbpgTCPIP.Title = "TCPIP";
			this.tbpgTCPIP.ToolTip = "TCP/IP related settings";
			this.tbpgTCPIP.Visible = false;
			// 
			// grpbxWINS
			// 
			this.grpbxWINS.Controls.Add(this.chkAutoWINS);
			this.grpbxWINS.Controls.Add(this.txtSecondaryWINS);
			this.grpbxWINS.Controls.Add(this.lblSecondaryWINS);
			this.grpbxWINS.Controls.Add(this.txtPrimaryWINS);
			this.grpbxWINS.Controls.Add(this.lblPrimaryWINS);
			this.grpbxWINS.Location = new System.Drawing.Point(16, 168);
			this.grpbxWINS.Name = "grpbxWINS";
			this.grpbxWINS.Size = new System.Drawing.Size(376, 144);
			this.grpbxWINS.TabIndex = 13;
			this.grpbxWINS.TabStop = false;
			this.grpbxWINS.Text = "WINS";
			// 
			// chkAutoWINS
			// 
			this.chkAutoWINS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAutoWINS.Location = new System.Drawing.Point(16, 32);
			this.chkAutoWINS.Name = "chkAutoWINS";
			this.chkAutoWINS.Size = new System.Drawing.Size(328, 16);
			this.chkAutoWINS.TabIndex = 12;
			this.chkAutoWINS.Text = "Auto WINS Enabled";
			this.chkAutoWINS.CheckedChanged += new System.EventHandler(this.chkAutoWINS_CheckedChanged);
			// 
			// txtSecondaryWINS
			// 
			this.txtSecondaryWINS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSecondaryWINS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSecondaryWINS.Location = new System.Drawing.Point(176, 104);
			this.txtSecondaryWINS.MaxLength = 50;
			this.txtSecondaryWINS.Name = "txtSecondaryWINS";
			this.txtSecondaryWINS.Size = new System.Drawing.Size(168, 22);
			this.txtSecondaryWINS.TabIndex = 9;
			this.txtSecondaryWINS.Text = "";
			// 
			// lblSecondaryWINS
			// 
			this.lblSecondaryWINS.Location = new System.Drawing.Point(16, 104);
			this.lblSecondaryWINS.Name = "lblSecondaryWINS";
			this.lblSecondaryWINS.Size = new System.Drawing.Size(136, 24);
			this.lblSecondaryWINS.TabIndex = 8;
			this.lblSecondaryWINS.Text = "Secondary DNS";
			// 
			// txtPrimaryWINS
			// 
			this.txtPrimaryWINS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrimaryWINS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPrimaryWINS.Location = new System.Drawing.Point(176, 64);
			this.txtPrimaryWINS.MaxLength = 50;
			this.txtPrimaryWINS.Name = "txtPrimaryWINS";
			this.txtPrimaryWINS.Size = new System.Drawing.Size(168, 22);
			this.txtPrimaryWINS.TabIndex = 7;
			this.txtPrimaryWINS.Text = "";
			// 
			// lblPrimaryWINS
			// 
			this.lblPrimaryWINS.Location = new System.Drawing.Point(16, 64);
			this.lblPrimaryWINS.Name = "lblPrimaryWINS";
			this.lblPrimaryWINS.Size = new System.Drawing.Size(136, 24);
			this.lblPrimaryWINS.TabIndex = 6;
			this.lblPrimaryWINS.Text = "Primary DNS";
			// 
			// grpbxDNS
			// 
			this.grpbxDNS.Controls.Add(this.chkAutoDNS);
			this.grpbxDNS.Controls.Add(this.txtSecondaryDNS);
			this.grpbxDNS.Controls.Add(this.lblSecondaryDNS);
			this.grpbxDNS.Controls.Add(this.txtPrimaryDNS);
			this.grpbxDNS.Controls.Add(this.lblPrimaryDNS);
			this.grpbxDNS.Location = new System.Drawing.Point(16, 16);
			this.grpbxDNS.Name = "grpbxDNS";
			this.grpbxDNS.Size = new System.Drawing.Size(376, 144);
			this.grpbxDNS.TabIndex = 12;
			this.grpbxDNS.TabStop = false;
			this.grpbxDNS.Text = "DNS";
			// 
			// chkAutoDNS
			// 
			this.chkAutoDNS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAutoDNS.Location = new System.Drawing.Point(16, 32);
			this.chkAutoDNS.Name = "chkAutoDNS";
			this.chkAutoDNS.Size = new System.Drawing.Size(328, 16);
			this.chkAutoDNS.TabIndex = 12;
			this.chkAutoDNS.Text = "Auto DNS Enabled";
			this.chkAutoDNS.CheckedChanged += new System.EventHandler(this.chkAutoDNS_CheckedChanged);
			// 
			// txtSecondaryDNS
			// 
			this.txtSecondaryDNS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSecondaryDNS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSecondaryDNS.Location = new System.Drawing.Point(176, 104);
			this.txtSecondaryDNS.MaxLength = 50;
			this.txtSecondaryDNS.Name = "txtSecondaryDNS";
			this.txtSecondaryDNS.Size = new System.Drawing.Size(168, 22);
			this.txtSecondaryDNS.TabIndex = 9;
			this.txtSecondaryDNS.Text = "";
			// 
			// lblSecondaryDNS
			// 
			this.lblSecondaryDNS.Location = new System.Drawing.Point(16, 104);
			this.lblSecondaryDNS.Name = "lblSecondaryDNS";
			this.lblSecondaryDNS.Size = new System.Drawing.Size(136, 24);
			this.lblSecondaryDNS.TabIndex = 8;
			this.lblSecondaryDNS.Text = "Secondary DNS";
			// 
			// txtPrimaryDNS
			// 
			this.txtPrimaryDNS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrimaryDNS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPrimaryDNS.Location = new System.Drawing.Point(176, 64);
			this.txtPrimaryDNS.MaxLength = 50;
			this.txtPrimaryDNS.Name = "txtPrimaryDNS";
			this.txtPrimaryDNS.Size = new System.Drawing.Size(168, 22);
			this.txtPrimaryDNS.TabIndex = 7;
			this.txtPrimaryDNS.Text = "";
			// 
			// lblPrimaryDNS
			// 
			this.lblPrimaryDNS.Location = new System.Drawing.Point(16, 64);
			this.lblPrimaryDNS.Name = "lblPrimaryDNS";
			this.lblPrimaryDNS.Size = new System.Drawing.Size(136, 24);
			this.lblPrimaryDNS.TabIndex = 6;
			this.lblPrimaryDNS.Text = "Primary DNS";
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(320, 440);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 15;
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
			this.imgButtonOk.Location = new System.Drawing.Point(200, 440);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 14;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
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
			this.flexComboBoxVPN.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Rim;
			this.flexComboBoxVPN.Location = new System.Drawing.Point(88, 308);
			this.flexComboBoxVPN.Name = "flexComboBoxVPN";
			this.flexComboBoxVPN.Size = new System.Drawing.Size(108, 23);
			this.flexComboBoxVPN.TabIndex = 14;
			this.flexComboBoxVPN.VerticalItemMargin = 0;
			// 
			// lblVPN
			// 
			this.lblVPN.Location = new System.Drawing.Point(16, 308);
			this.lblVPN.Name = "lblVPN";
			this.lblVPN.Size = new System.Drawing.Size(64, 16);
			this.lblVPN.TabIndex = 13;
			this.lblVPN.Text = "VPN";
			// 
			// FrmGPRSProf
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 472);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.tbctrlSettings);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmGPRSProf";
			this.Text = "FrmGPRSProf";
			this.Load += new System.EventHandler(this.FrmGPRSProf_Load);
			this.Controls.SetChildIndex(this.tbctrlSettings, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.tbctrlSettings.ResumeLayout(false);
			this.tbpgGen.ResumeLayout(false);
			this.grpbxDialup.ResumeLayout(false);
			this.grpbxSec.ResumeLayout(false);
			this.tbpgGPRS.ResumeLayout(false);
			this.tbpgTCPIP.ResumeLayout(false);
			this.grpbxWINS.ResumeLayout(false);
			this.grpbxDNS.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		#endregion

		#region Object Functions
		/// <summary>
		/// Binds each control to a property. InvokeMember reads a public property such as
		/// DNSInformation by name and binds the control to the object it returns, so the binding
		/// tracks that nested object's property.
		/// </summary>
		private void GetObjectValues()
		{
			try
			{
				txtProfName.DataBindings.Add("Text", m_objProf, "ProfileName");
				txtUserName.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("UserSecurityInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "UserName");
				txtPassword.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("UserSecurityInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "Password");
				txtPhone.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DialupInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "Phone");
				txtDomain.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DialupInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "Domain");

				// Uses a dotted navigation path on the profile itself, reaching the same nested
				// APN property without InvokeMember.
				txtAPN.DataBindings.Add("Text", m_objProf, "GPRSInformation.APN");
				chkDataCompr.DataBindings.Add("Checked", m_objProf.GetType().InvokeMember("GPRSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "EnableDataCompression");
				chkHeaderCompr.DataBindings.Add("Checked", m_objProf.GetType().InvokeMember("GPRSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "EnableHeaderCompression");

				chkAutoDNS.DataBindings.Add("Checked", m_objProf.GetType().InvokeMember("DNSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "AutoDNS");
				txtPrimaryDNS.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DNSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "PrimaryDNS");
				txtSecondaryDNS.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DNSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "SecondaryDNS");

				txtPrimaryWINS.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("WINSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "PrimaryWINS");
				txtSecondaryWINS.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("WINSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "SecondaryWINS");

				// Auto WINS is not bound but derived. Both boxes blank after trimming (for example
				// "  " and "") means checked, which disables the boxes; any non-blank entry
				// unchecks it and enables them.
				if (txtPrimaryWINS.Text.Trim().Length == 0 && txtSecondaryWINS.Text.Trim().Length == 0)
					chkAutoWINS.Checked = true;
				else
					chkAutoWINS.Checked = false;

				// Fills the combo with the enum names, then selects the item whose value equals
				// the profile's current VPN type name.
				fillComboWithEnum(flexComboBoxVPN, typeof(VPNConnectionType));
				GUIFuncLib.findByValueInFlexCombo(flexComboBoxVPN, m_objProf.TypeOfVPN.ToString(), true);

				// Selects every tab once so that each page's controls are shown and their bindings
				// are active, then returns to General.
				foreach (Crownwood.DotNetMagic.Controls.TabPage objPage in this.tbctrlSettings.TabPages)
					this.tbctrlSettings.SelectedTab = objPage;

				tbctrlSettings.SelectedTab = tbpgGen;
			}
			catch (Exception objEx)
			{
				// Failures are only logged; the form stays open with whatever bindings were made
				// before the exception.
				GUIContext.AppBugsHandler.Log(objEx, false);
			}
		}

		private void setObjectValues()
		{
			try
			{
				// The combo is not bound, so the VPN type is parsed back from the selected item's
				// value, which is the raw enum name, ignoring case. A failure is logged, the
				// profile keeps its former type, and OK still closes.
				m_objProf.TypeOfVPN = (VPNConnectionType)Enum.Parse(typeof(VPNConnectionType), ((FlexListItem)flexComboBoxVPN.SelectedItem).ItemValue, true);
			}
			catch (Exception objEx)
			{
				GUIContext.AppBugsHandler.Log(objEx, false);
			}
		}

		private void fillComboWithEnum (FlexComboBox objCombo, Type objType)
		{
			foreach (string strValue in Enum.GetNames(objType))
			{
				// The display text swaps underscores for spaces while the value keeps the exact
				// enum name, so setObjectValues can parse it back; a name "A_B" shows as "A B"
				// with value "A_B".
				FlexListItem objItem = new FlexListItem(strValue.Replace("_", " "), strValue, null);
				objCombo.Items.Add(objItem);
			}
		}

		/// <summary>
		/// Runs the checks in order and stops at the first failing group. It shows one message,
		/// switches to the tab holding the field and focuses it, then returns false; true means
		/// every check passed.
		/// </summary>
		private bool IsValid()
		{
			bool blnIsValid = true;
			// Matches any character that is not an ASCII letter, digit, whitespace or underscore,
			// so a match rejects the name: "My Net_1" passes and "Net-1" fails on the hyphen.
			Regex objRegEx = new Regex(@"[^a-zA-Z0-9\s_]");

			if (txtProfName.Text.Trim().Length == 0)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseEnterProfName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

				// Focus has no effect on a disabled control, so the tab switch and focus are
				// skipped when the box is disabled.
				if (txtProfName.Enabled)
				{
					tbctrlSettings.SelectedTab = tbpgGen;
					txtProfName.Focus();
				}

				blnIsValid = false;
			}
			else if (objRegEx.IsMatch(txtProfName.Text.Trim()))
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Profile_Error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

				if (txtProfName.Enabled)
				{
					tbctrlSettings.SelectedTab = tbpgGen;
					txtProfName.Focus();
				}

				blnIsValid = false;
			}
			else
			{
				// Looks for ProfilesRootPath\UserDefined\<Common.UMTS or Common.GPRS>\<trimmed
				// name>.xml; creating "Home" as GPRS fails if Home.xml already exists in that GPRS
				// folder.
				if (m_enAction == UserAction.NewCreate || (m_enAction == UserAction.EditUpdate && m_strOrigProfName != txtProfName.Text.Trim()))
					if (System.IO.File.Exists(System.IO.Path.Combine(
						System.IO.Path.Combine(System.IO.Path.Combine(ProfilesManager.ProfilesRootPath, "UserDefined"), (m_blnIsUMTS) ? Common.UMTS : Common.GPRS), txtProfName.Text.Trim() + ".xml")))
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ProfileAlreadyExists), 
							this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

						if (txtProfName.Enabled)
						{
							tbctrlSettings.SelectedTab = tbpgGen;
							txtProfName.Focus();
						}

						blnIsValid = false;
					}

				// The mandatory fields are checked only after the name has passed, phone first and
				// then APN, which sits on the second tab.
				if (blnIsValid)
					if (txtPhone.Text.Trim().Length == 0)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.EnterMandatoryProfDet), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);

						if (txtPhone.Enabled)
						{
							tbctrlSettings.SelectedTab = tbpgGen;
							txtPhone.Focus();
						}

						blnIsValid = false;
					}
					else if (txtAPN.Text.Trim().Length == 0)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.EnterMandatoryProfDet), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);

						if (txtAPN.Enabled)
						{
							tbctrlSettings.SelectedTab = tbpgGPRS;
							txtAPN.Focus();
						}

						blnIsValid = false;
					}
			}

			return blnIsValid;
		}
		#endregion

		#region Events
		/// <summary>
		/// Validation failure leaves the dialog open for correction; on success the VPN choice and
		/// the default flag are recorded before closing with OK.
		/// </summary>
		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			if (IsValid())
			{
				setObjectValues();
				Tag = chkSetAsDefault.Checked;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel also records the check box state, so Tag reflects the last choice on either
			// exit.
			Tag = chkSetAsDefault.Checked;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void chkAutoDNS_CheckedChanged(object sender, System.EventArgs e)
		{
			// Manual server entry is possible only while automatic DNS is off.
			txtPrimaryDNS.Enabled = txtSecondaryDNS.Enabled = !chkAutoDNS.Checked;
		}

		private void chkAutoWINS_CheckedChanged(object sender, System.EventArgs e)
		{
			// Manual WINS entry is possible only while automatic WINS is off.
			txtPrimaryWINS.Enabled = txtSecondaryWINS.Enabled = !chkAutoWINS.Checked;
		}

		private void FrmGPRSProf_Load(object sender, System.EventArgs e)
		{
			// Binding is done here rather than in the constructor, so it happens once the form's
			// controls exist and just before the form is first shown.
			GetObjectValues();
		}
		#endregion
	}
}
