/*
 * Dialog that edits one SafariProfile, the LAN kind, through Windows Forms data binding. The
 * constructor applies the localized captions and skin fonts and sets the read-only state for View
 * mode. Load then binds the controls to the profile and to the DNS and IP sub-objects it returns.
 * OK runs IsValid, stores the VPN choice and closes with DialogResult.OK. Both buttons put the
 * "set as default" choice in Tag as a boxed bool for the caller to read after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using GallaRia.DotNet.Safari.Modules ;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Dialog for creating, editing or viewing a LAN profile.
	/// </summary>
	public class FrmLANProf : SafariGUILib.RoundForm
	{
		private System.Windows.Forms.TextBox txtProfName;
		private System.Windows.Forms.Label lblProfName;
		private System.Windows.Forms.GroupBox grpbxIPAddr;
		private System.Windows.Forms.TextBox txtSubnet;
		private System.Windows.Forms.Label lblSubnet;
		private System.Windows.Forms.TextBox txtIPAddr;
		private System.Windows.Forms.Label lblIPAddr;
		private System.Windows.Forms.TextBox txtGateway;
		private System.Windows.Forms.Label lblGateway;
		private System.Windows.Forms.CheckBox chkDHCP;
		private System.Windows.Forms.GroupBox grpbxDNS;
		private System.Windows.Forms.CheckBox chkAutoDNS;
		private System.Windows.Forms.TextBox txtSecondaryDNS;
		private System.Windows.Forms.Label lblSecondaryDNS;
		private System.Windows.Forms.TextBox txtPrimaryDNS;
		private System.Windows.Forms.Label lblPrimaryDNS;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		private GallaRia.DotNet.Safari.Modules.SafariProfile m_objProf;
		/// <summary>
		/// Chooses between View, New and EditUpdate behaviour, both in the constructor and in the
		/// duplicate-name check in IsValid.
		/// </summary>
		private UserAction m_enAction;
		private System.Windows.Forms.CheckBox chkSetAsDefault;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxVPN;
		private System.Windows.Forms.Label lblVPN;
		/// <summary>
		/// Profile name taken before any binding exists, so IsValid can tell whether an edit
		/// renamed the profile.
		/// </summary>
		private string m_strOrigProfName;
		private System.ComponentModel.Container components = null;

		public FrmLANProf( GallaRia.DotNet.Safari.Modules.SafariProfile objProf, UserAction enAction, string strCaption)
		{
			InitializeComponent();

			m_objProf = objProf;
			m_enAction = enAction;
			// Read here, before Load binds txtProfName, because once bound, typing can write a new
			// name back into m_objProf.
			m_strOrigProfName = m_objProf.ProfileName;

			// Cancel is the default so that closing the dialog any way other than OK reports
			// Cancel.
			this.DialogResult = DialogResult.Cancel;

			// Title is the caller's caption followed by the localized LAN and Profile words,
			// separated by spaces.
			this.Text =	strCaption + " " + GUIContext.ActiveLang.getString(Language.Common.LAN) + " " + GUIContext.ActiveLang.getString(Language.Common.Profile);

			GUIFuncLib.initDialogImages(this, true);

			chkSetAsDefault.Font= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE ;
			chkSetAsDefault.Text= GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.SetAsDefault);
			// In View mode the box starts unchecked and is disabled, so a view never asks for the
			// profile to become the default.
			if(m_enAction == UserAction.View)
                chkSetAsDefault.Checked = false;
			else
				chkSetAsDefault.Checked = true;
			// Tag gets a value now so that it holds a bool even if the form closes without either
			// button.
			this.Tag = chkSetAsDefault.Checked;

			lblVPN.Font= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE ;
		
			GUIFuncLib.initCombo(flexComboBoxVPN);

			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Cancel);
			imgButtonOk.Caption = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Ok);

			GUIFuncLib.initImgButton2 (imgButtonCancel );
			GUIFuncLib.initImgButton2 (imgButtonOk  );

			//Set the fonts for all the controls...
			chkAutoDNS.Font	=	chkDHCP.Font	=	lblProfName.Font	=	lblGateway.Font	=	lblIPAddr.Font	=	
			lblPrimaryDNS.Font	=	lblSecondaryDNS.Font	=	lblSubnet.Font	=	GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			grpbxDNS.Font	=	grpbxIPAddr.Font	=	GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtProfName.Font	=	txtGateway.Font	=	txtIPAddr.Font	=	txtPrimaryDNS.Font	=
			txtSecondaryDNS.Font	=	txtSubnet.Font	=	GUIContext.ActiveSkin.FONTS_DATA;

			//Set the captions for all the controls...
			lblProfName.Text	=	GUIContext.ActiveLang.getString(Language.Common.ProfileName);
			grpbxIPAddr.Text	=	GUIContext.ActiveLang.getString(Language.Common.IPAddressInformation);
			grpbxDNS.Text	=	GUIContext.ActiveLang.getString(Language.Common.DNSInformation );
			lblGateway.Text	=	GUIContext.ActiveLang.getString(Language.Common.DefaultGateway);
			lblIPAddr.Text	=	GUIContext.ActiveLang.getString(Language.Common.IPAddress);
			lblPrimaryDNS.Text	=	GUIContext.ActiveLang.getString(Language.Common.PrimaryDNS );
			lblSecondaryDNS.Text	=	GUIContext.ActiveLang.getString(Language.Common. SecondaryDNS );
			lblSubnet.Text	=	GUIContext.ActiveLang.getString(Language.Common.SubnetMask);
			chkAutoDNS.Text	=	GUIContext.ActiveLang.getString(Language.Common. AutoDNS);
			chkDHCP.Text	=	GUIContext.ActiveLang.getString(Language.Common. DHCPEnabled);

			// View mode makes the text boxes read-only but leaves them enabled. The Focus calls in
			// IsValid test Enabled, so they still work on them.
			if(m_enAction == UserAction.View)
			{
				txtGateway.ReadOnly  = txtIPAddr.ReadOnly  = txtSubnet.ReadOnly  = txtPrimaryDNS.ReadOnly  = txtSecondaryDNS.ReadOnly  = txtProfName.ReadOnly = true;
				chkAutoDNS.Enabled = chkDHCP.Enabled = false;
				flexComboBoxVPN.Enabled = chkSetAsDefault.Enabled  = false;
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
			this.txtProfName = new System.Windows.Forms.TextBox();
			this.lblProfName = new System.Windows.Forms.Label();
			this.grpbxIPAddr = new System.Windows.Forms.GroupBox();
			this.chkDHCP = new System.Windows.Forms.CheckBox();
			this.txtGateway = new System.Windows.Forms.TextBox();
			this.lblGateway = new System.Windows.Forms.Label();
			this.txtSubnet = new System.Windows.Forms.TextBox();
			this.lblSubnet = new System.Windows.Forms.Label();
			this.txtIPAddr = new System.Windows.Forms.TextBox();
			this.lblIPAddr = new System.Windows.Forms.Label();
			this.grpbxDNS = new System.Windows.Forms.GroupBox();
			this.chkAutoDNS = new System.Windows.Forms.CheckBox();
			this.txtSecondaryDNS = new System.Windows.Forms.TextBox();
			this.lblSecondaryDNS = new System.Windows.Forms.Label();
			this.txtPrimaryDNS = new System.Windows.Forms.TextBox();
			this.lblPrimaryDNS = new System.Windows.Forms.Label();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.chkSetAsDefault = new System.Windows.Forms.CheckBox();
			this.flexComboBoxVPN = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblVPN = new System.Windows.Forms.Label();
			this.grpbxIPAddr.SuspendLayout();
			this.grpbxDNS.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtProfName
			// 
			this.txtProfName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProfName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.txtProfName.Location = new System.Drawing.Point(184, 32);
			this.txtProfName.MaxLength = 50;
			this.txtProfName.Name = "txtProfName";
			this.txtProfName.Size = new System.Drawing.Size(192, 22);
			this.txtProfName.TabIndex = 9;
			this.txtProfName.Text = "";
			// 
			// lblProfName
			// 
			this.lblProfName.Location = new System.Drawing.Point(24, 32);
			this.lblProfName.Name = "lblProfName";
			this.lblProfName.Size = new System.Drawing.Size(136, 24);
			this.lblProfName.TabIndex = 8;
			this.lblProfName.Text = "Profile Name";
			// 
			// grpbxIPAddr
			// 
			this.grpbxIPAddr.Controls.Add(this.chkDHCP);
			this.grpbxIPAddr.Controls.Add(this.txtGateway);
			this.grpbxIPAddr.Controls.Add(this.lblGateway);
			this.grpbxIPAddr.Controls.Add(this.txtSubnet);
			this.grpbxIPAddr.Controls.Add(this.lblSubnet);
			this.grpbxIPAddr.Controls.Add(this.txtIPAddr);
			this.grpbxIPAddr.Controls.Add(this.lblIPAddr);
			this.grpbxIPAddr.Location = new System.Drawing.Point(16, 64);
			this.grpbxIPAddr.Name = "grpbxIPAddr";
			this.grpbxIPAddr.Size = new System.Drawing.Size(384, 176);
			this.grpbxIPAddr.TabIndex = 10;
			this.grpbxIPAddr.TabStop = false;
			this.grpbxIPAddr.Text = "IP Address";
			// 
			// chkDHCP
			// 
			this.chkDHCP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkDHCP.Location = new System.Drawing.Point(16, 32);
			this.chkDHCP.Name = "chkDHCP";
			this.chkDHCP.Size = new System.Drawing.Size(328, 16);
			this.chkDHCP.TabIndex = 12;
			this.chkDHCP.Text = "DHCP Enabled";
			this.chkDHCP.CheckedChanged += new System.EventHandler(this.chkDHCP_CheckedChanged);
			// 
			// txtGateway
			// 
			this.txtGateway.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtGateway.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.txtGateway.Location = new System.Drawing.Point(176, 144);
			this.txtGateway.MaxLength = 50;
			this.txtGateway.Name = "txtGateway";
			this.txtGateway.Size = new System.Drawing.Size(184, 22);
			this.txtGateway.TabIndex = 11;
			this.txtGateway.Text = "";
			// 
			// lblGateway
			// 
			this.lblGateway.Location = new System.Drawing.Point(16, 144);
			this.lblGateway.Name = "lblGateway";
			this.lblGateway.Size = new System.Drawing.Size(136, 24);
			this.lblGateway.TabIndex = 10;
			this.lblGateway.Text = "Default Gateway";
			// 
			// txtSubnet
			// 
			this.txtSubnet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSubnet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.txtSubnet.Location = new System.Drawing.Point(176, 104);
			this.txtSubnet.MaxLength = 50;
			this.txtSubnet.Name = "txtSubnet";
			this.txtSubnet.Size = new System.Drawing.Size(184, 22);
			this.txtSubnet.TabIndex = 9;
			this.txtSubnet.Text = "";
			// 
			// lblSubnet
			// 
			this.lblSubnet.Location = new System.Drawing.Point(16, 104);
			this.lblSubnet.Name = "lblSubnet";
			this.lblSubnet.Size = new System.Drawing.Size(136, 24);
			this.lblSubnet.TabIndex = 8;
			this.lblSubnet.Text = "Subnet Mask";
			// 
			// txtIPAddr
			// 
			this.txtIPAddr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtIPAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.txtIPAddr.Location = new System.Drawing.Point(176, 64);
			this.txtIPAddr.MaxLength = 50;
			this.txtIPAddr.Name = "txtIPAddr";
			this.txtIPAddr.Size = new System.Drawing.Size(184, 22);
			this.txtIPAddr.TabIndex = 7;
			this.txtIPAddr.Text = "";
			// 
			// lblIPAddr
			// 
			this.lblIPAddr.Location = new System.Drawing.Point(16, 64);
			this.lblIPAddr.Name = "lblIPAddr";
			this.lblIPAddr.Size = new System.Drawing.Size(136, 24);
			this.lblIPAddr.TabIndex = 6;
			this.lblIPAddr.Text = "IP Address";
			// 
			// grpbxDNS
			// 
			this.grpbxDNS.Controls.Add(this.chkAutoDNS);
			this.grpbxDNS.Controls.Add(this.txtSecondaryDNS);
			this.grpbxDNS.Controls.Add(this.lblSecondaryDNS);
			this.grpbxDNS.Controls.Add(this.txtPrimaryDNS);
			this.grpbxDNS.Controls.Add(this.lblPrimaryDNS);
			this.grpbxDNS.Location = new System.Drawing.Point(16, 240);
			this.grpbxDNS.Name = "grpbxDNS";
			this.grpbxDNS.Size = new System.Drawing.Size(384, 136);
			this.grpbxDNS.TabIndex = 11;
			this.grpbxDNS.TabStop = false;
			this.grpbxDNS.Text = "DNS";
			// 
			// chkAutoDNS
			// 
			this.chkAutoDNS.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.txtSecondaryDNS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.txtSecondaryDNS.Location = new System.Drawing.Point(176, 104);
			this.txtSecondaryDNS.MaxLength = 50;
			this.txtSecondaryDNS.Name = "txtSecondaryDNS";
			this.txtSecondaryDNS.Size = new System.Drawing.Size(184, 22);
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
			this.txtPrimaryDNS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.txtPrimaryDNS.Location = new System.Drawing.Point(176, 64);
			this.txtPrimaryDNS.MaxLength = 50;
			this.txtPrimaryDNS.Name = "txtPrimaryDNS";
			this.txtPrimaryDNS.Size = new System.Drawing.Size(184, 22);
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
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(304, 440);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 13;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click) ;
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(192, 440);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 12;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click) ;
			// 
			// chkSetAsDefault
			// 
			this.chkSetAsDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSetAsDefault.Location = new System.Drawing.Point(240, 384);
			this.chkSetAsDefault.Name = "chkSetAsDefault";
			this.chkSetAsDefault.Size = new System.Drawing.Size(152, 23);
			this.chkSetAsDefault.TabIndex = 14;
			this.chkSetAsDefault.Text = "Set as default";
			// 
			// flexComboBoxVPN
			// 
			this.flexComboBoxVPN.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxVPN.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxVPN.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.CaptionImage = null;
			this.flexComboBoxVPN.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxVPN.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxVPN.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxVPN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxVPN.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.flexComboBoxVPN.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.HorizontalItemMargin = 0;
			this.flexComboBoxVPN.ImageWidth = 0;
			this.flexComboBoxVPN.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SingleSel ;
			this.flexComboBoxVPN.Location = new System.Drawing.Point(88, 384);
			this.flexComboBoxVPN.Name = "flexComboBoxVPN";
			this.flexComboBoxVPN.Size = new System.Drawing.Size(108, 23);
			this.flexComboBoxVPN.TabIndex = 16;
			this.flexComboBoxVPN.VerticalItemMargin = 0;
			// 
			// lblVPN
			// 
			this.lblVPN.Location = new System.Drawing.Point(24, 384);
			this.lblVPN.Name = "lblVPN";
			this.lblVPN.Size = new System.Drawing.Size(64, 23);
			this.lblVPN.TabIndex = 15;
			this.lblVPN.Text = "VPN";
			// 
			// FrmLANProf
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(416, 472);
			this.Controls.Add(this.flexComboBoxVPN);
			this.Controls.Add(this.lblVPN);
			this.Controls.Add(this.chkSetAsDefault);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.grpbxDNS);
			this.Controls.Add(this.grpbxIPAddr);
			this.Controls.Add(this.txtProfName);
			this.Controls.Add(this.lblProfName);
			this.DockPadding.Top = 22;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.Name = "FrmLANProf";
			this.Text = "FrmLANProf";
			this.Load += new System.EventHandler(this.FrmLANProf_Load);
			this.Controls.SetChildIndex(this.lblProfName, 0);
			this.Controls.SetChildIndex(this.txtProfName, 0);
			this.Controls.SetChildIndex(this.grpbxIPAddr, 0);
			this.Controls.SetChildIndex(this.grpbxDNS, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.chkSetAsDefault, 0);
			this.Controls.SetChildIndex(this.lblVPN, 0);
			this.Controls.SetChildIndex(this.flexComboBoxVPN, 0);
			this.grpbxIPAddr.ResumeLayout(false);
			this.grpbxDNS.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Binds each control to a profile property by name. The DNS and IP objects come from
		/// the profile's public properties DNSInformation and IPAddressInformation, read
		/// through reflection. WinForms bindings are two-way, so edits reach
		/// the profile as each control validates, not only on OK. Setting Checked through the
		/// binding raises the CheckedChanged handlers, which brings the enabled state of the
		/// address fields in line with the loaded values. Any exception is logged and stops the
		/// remaining bindings, which leaves later fields unbound.
		/// </summary>
		private void GetObjectValues()
		{
			try
			{
				 txtProfName.DataBindings.Add("Text", m_objProf, "ProfileName");

				chkAutoDNS.DataBindings.Add("Checked", m_objProf.GetType().InvokeMember("DNSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "AutoDNS");
				txtPrimaryDNS.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DNSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "PrimaryDNS");
				txtSecondaryDNS.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DNSInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "SecondaryDNS");
				chkDHCP.DataBindings.Add("Checked", m_objProf.GetType().InvokeMember("IPAddressInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "DHCPEnabled");
				txtIPAddr.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("IPAddressInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "IPAddress");
				txtSubnet.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("IPAddressInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "SubnetMask");
				txtGateway.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("IPAddressInformation", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, m_objProf, null), "DefaultGateway");

				// The combo is filled before the lookup so that the profile's current VPN type can
				// be found and selected by its enum name.
				fillComboWithEnum(flexComboBoxVPN, typeof(GallaRia.DotNet.Safari.Modules.VPNConnectionType));
				GUIFuncLib.findByValueInFlexCombo(flexComboBoxVPN, m_objProf.TypeOfVPN.ToString (), true );

			}
			catch(Exception e)
			{
				GUIContext.AppBugsHandler.Log(e,false);
			}
		}

		/// <summary>
		/// Only the VPN type is copied here, because every other field reaches the profile through
		/// the bindings. Enum.Parse ignores case and reads the item's value, the raw enum name, not
		/// its display text. If no item is selected, the cast target is null, the exception is
		/// logged and TypeOfVPN keeps its old value.
		/// </summary>
		private void setObjectValues()
		{
			try
			{
				m_objProf.TypeOfVPN = (GallaRia.DotNet.Safari.Modules.VPNConnectionType) Enum.Parse(typeof(GallaRia.DotNet.Safari.Modules.VPNConnectionType),((SafariGUILib.FlexListItem)flexComboBoxVPN.SelectedItem).ItemValue , true);

			}
			catch(Exception e)
			{
				GUIContext.AppBugsHandler.Log(e,false);
			}
		}

		/// <summary>
		/// Each enum name becomes one item. The display text has underscores turned into spaces,
		/// and the value keeps the exact name so it parses back. For example, a member A_B shows as
		/// "A B" and keeps "A_B" as its value.
		/// </summary>
		private void fillComboWithEnum(SafariGUILib.FlexComboBox objCombo, System.Type objType)
		{
			foreach(string strTmp in Enum.GetNames(objType))
			{
				SafariGUILib.FlexListItem objListItem = new SafariGUILib.FlexListItem(strTmp.Replace("_"," "),strTmp, null);
				objCombo.Items.Add(objListItem);
			}
		}

		/// <summary>
		/// Checks run in a fixed order, and only the first failure is reported, so the user sees
		/// one message at a time. Focus moves to the field concerned only when that control is
		/// enabled.
		/// </summary>
		private bool IsValid()
		{
			bool blnValid;
			blnValid = true;
			// Matches any character that is not a letter, digit, whitespace or underscore. "Home
			// LAN_2" passes, while "Home-LAN" matches on '-' and is rejected.
			Regex reg	= new Regex("[^a-zA-Z0-9\\s_]");

			if(txtProfName.Text.Trim().Length == 0)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterProfName),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Stop);
				if(txtProfName.Enabled ) txtProfName.Focus ();
				blnValid = false;
			}
			else if (reg.IsMatch(txtProfName.Text.Trim() ) )
			{
				DisplayMessage.Show (GUIContext.ActiveLang.getString (Language.Common.Profile_Error ),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Stop) ;
				if(txtProfName.Enabled ) txtProfName.Focus ();
				blnValid = false;
			}
			else
			{
				// Duplicate check applies to every new profile. For an edit it applies only when
				// the trimmed name differs from the name at open time, so saving unchanged does
				// not collide with the profile's own file.
				if(m_enAction == UserAction.NewCreate || ( m_enAction == UserAction.EditUpdate && m_strOrigProfName != txtProfName.Text.Trim()) )
				{
					// The name is taken as a file in the LAN folder under UserDefined in the
					// profiles root, as "<name>.xml".
					if (System.IO.File.Exists  ( System.IO.Path.Combine ( System.IO.Path.Combine ( System.IO.Path.Combine ( ProfilesManager.ProfilesRootPath , "UserDefined" ) , Language.Common.LAN ) , txtProfName.Text.Trim () + ".xml" ) ) )
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.ProfileAlreadyExists),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					if(txtProfName.Enabled ) txtProfName.Focus ();
					blnValid = false;
				}
				}
         
				if(blnValid)
				{
					// With DHCP off, the IP address, subnet mask and gateway are all required.
					if(!chkDHCP.Checked)
					{
						if(txtIPAddr.Text.Trim().Length == 0 || txtSubnet.Text.Trim().Length == 0 || txtGateway.Text.Trim().Length == 0  )
						{
							DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.EnterMandatoryProfDet),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Stop);
							if(chkDHCP.Enabled ) chkDHCP.Focus ();
							blnValid = false;
						}
					}

					// With automatic DNS off, both the primary and the secondary DNS are required,
					// not just one.
					if(blnValid && !chkAutoDNS.Checked)
					{
						if(txtPrimaryDNS.Text.Trim().Length == 0 || txtSecondaryDNS.Text.Trim().Length == 0 )
						{
							DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.EnterMandatoryProfDet),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Stop);
							if(chkAutoDNS.Enabled ) chkAutoDNS.Focus ();
							blnValid = false;
						}
					}
				}
			}
			return blnValid;
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// The dialog stays open on invalid input. setObjectValues runs only after validation
			// passes.
			if (IsValid())
			{
				setObjectValues();
				this.Tag = chkSetAsDefault.Checked;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel still reports the checkbox state in Tag, so the caller must check
			// DialogResult before acting on it.
			this.Tag = chkSetAsDefault.Checked;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void chkDHCP_CheckedChanged(object sender, System.EventArgs e)
		{
			// Fixed-address fields are editable only while DHCP is unchecked.
			txtIPAddr.Enabled = txtGateway.Enabled = txtSubnet.Enabled = !chkDHCP.Checked;
			if(!chkDHCP.Enabled)
			{
				txtIPAddr.Clear (); txtGateway.Clear (); txtSubnet.Clear ();
			}
		}

		private void chkAutoDNS_CheckedChanged(object sender, System.EventArgs e)
		{
			// DNS server fields are editable only while automatic DNS is unchecked.
			txtPrimaryDNS.Enabled = txtSecondaryDNS.Enabled = !chkAutoDNS.Checked;
			if(!chkAutoDNS.Enabled)
			{
				txtPrimaryDNS.Clear() ; txtSecondaryDNS.Clear ();
			}
		}

		private void FrmLANProf_Load(object sender, System.EventArgs e)
		{
			// Binding is done at Load rather than in the constructor, so it follows all the font,
			// caption and read-only setup.
			GetObjectValues();
		}
	}
}
