/*
 * Shows a VPN connection's encryption level and logon protocol choices, taken from the parent
 * settings form, and writes them back to it when the user confirms. The constructor keeps the
 * parent form and styles the controls. The Load handler then fills both lists before SetValues
 * applies stored indices to them. The check handlers keep dependent boxes enabled in step with
 * their parents. Saving requires at least one protocol and asks for confirmation when encryption
 * is wanted but only PAP, SPAP or CHAP can be negotiated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using GallaRia.DotNet.Safari.SafariGUILib;
namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmVPNMoreSettings.
	/// </summary>
	public class FrmVPNMoreSettings : RoundForm
	{
		private ImgButton imgClose;
		private ImgButton imgSave;
		private System.Windows.Forms.Label lblDataEncryption;
		private System.Windows.Forms.GroupBox grpLogonSecurity;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexDataEncrypt;
		private System.Windows.Forms.RadioButton optUseEAP;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexEAPOption;
		private System.Windows.Forms.RadioButton optProtocolAllowed;
		private System.Windows.Forms.CheckBox chkPAP;
		private System.Windows.Forms.CheckBox chkSPAP;
		private System.Windows.Forms.CheckBox chkCHAP;
		private System.Windows.Forms.CheckBox chkMSCHAP;
		private System.Windows.Forms.CheckBox chkolderMSCHAP;
		private System.Windows.Forms.CheckBox chkMSCHAPV2;
		private System.Windows.Forms.CheckBox chkUserWindowsLogon;
		private ImgButton imgProperties;
		/// <summary>
		/// Parent settings form, read at load and written on save; it is never null-checked, so the
		/// caller must pass a real instance.
		/// </summary>
		private FrmVPNSettings objSettings;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The parent is stored first, and styling runs after InitializeComponent because it needs
		/// the controls to exist.
		/// </summary>
		public FrmVPNMoreSettings(FrmVPNSettings objMainSettings)
		{
			objSettings = objMainSettings;
			InitializeComponent();
			CenterToScreen();
			SetFontandButtons();			
		}

		protected override void Dispose( bool disposing )
		{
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
			this.lblDataEncryption = new System.Windows.Forms.Label();
			this.grpLogonSecurity = new System.Windows.Forms.GroupBox();
			this.chkPAP = new System.Windows.Forms.CheckBox();
			this.flexEAPOption = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.optUseEAP = new System.Windows.Forms.RadioButton();
			this.optProtocolAllowed = new System.Windows.Forms.RadioButton();
			this.chkSPAP = new System.Windows.Forms.CheckBox();
			this.chkCHAP = new System.Windows.Forms.CheckBox();
			this.chkMSCHAP = new System.Windows.Forms.CheckBox();
			this.chkolderMSCHAP = new System.Windows.Forms.CheckBox();
			this.chkMSCHAPV2 = new System.Windows.Forms.CheckBox();
			this.chkUserWindowsLogon = new System.Windows.Forms.CheckBox();
			this.imgProperties = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexDataEncrypt = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.imgClose = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgSave = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.grpLogonSecurity.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDataEncryption
			// 
			this.lblDataEncryption.Location = new System.Drawing.Point(40, 40);
			this.lblDataEncryption.Name = "lblDataEncryption";
			this.lblDataEncryption.Size = new System.Drawing.Size(104, 16);
			this.lblDataEncryption.TabIndex = 4;
			this.lblDataEncryption.Text = "Data Encryption";
			// 
			// grpLogonSecurity
			// 
			this.grpLogonSecurity.Controls.Add(this.chkPAP);
			this.grpLogonSecurity.Controls.Add(this.flexEAPOption);
			this.grpLogonSecurity.Controls.Add(this.optUseEAP);
			this.grpLogonSecurity.Controls.Add(this.optProtocolAllowed);
			this.grpLogonSecurity.Controls.Add(this.chkSPAP);
			this.grpLogonSecurity.Controls.Add(this.chkCHAP);
			this.grpLogonSecurity.Controls.Add(this.chkMSCHAP);
			this.grpLogonSecurity.Controls.Add(this.chkolderMSCHAP);
			this.grpLogonSecurity.Controls.Add(this.chkMSCHAPV2);
			this.grpLogonSecurity.Controls.Add(this.chkUserWindowsLogon);
			this.grpLogonSecurity.Location = new System.Drawing.Point(24, 88);
			this.grpLogonSecurity.Name = "grpLogonSecurity";
			this.grpLogonSecurity.Size = new System.Drawing.Size(464, 368);
			this.grpLogonSecurity.TabIndex = 1;
			this.grpLogonSecurity.TabStop = false;
			this.grpLogonSecurity.Text = "Logon Security";
			// 
			// chkPAP
			// 
			this.chkPAP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkPAP.Location = new System.Drawing.Point(32, 112);
			this.chkPAP.Name = "chkPAP";
			this.chkPAP.Size = new System.Drawing.Size(328, 16);
			this.chkPAP.TabIndex = 5;
			this.chkPAP.Text = "&Unencrypted password (PAP)";
			// 
			// flexEAPOption
			// 
			this.flexEAPOption.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexEAPOption.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexEAPOption.BorderColor = System.Drawing.Color.Black;
			this.flexEAPOption.CaptionImage = null;
			this.flexEAPOption.DefaultBGColor = System.Drawing.Color.White;
			this.flexEAPOption.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexEAPOption.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexEAPOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexEAPOption.Enabled = false;
			this.flexEAPOption.ForeSelColor = System.Drawing.Color.Black;
			this.flexEAPOption.HorizontalItemMargin = 0;
			this.flexEAPOption.ImageWidth = 0;
			this.flexEAPOption.IndicatorColor = System.Drawing.Color.Black;
			this.flexEAPOption.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.TwoLineMode;
			this.flexEAPOption.Location = new System.Drawing.Point(16, 48);
			this.flexEAPOption.Name = "flexEAPOption";
			this.flexEAPOption.Size = new System.Drawing.Size(376, 21);
			this.flexEAPOption.TabIndex = 3;
			this.flexEAPOption.VerticalItemMargin = 0;
			// 
			// optUseEAP
			// 
			this.optUseEAP.Enabled = false;
			this.optUseEAP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optUseEAP.Location = new System.Drawing.Point(16, 24);
			this.optUseEAP.Name = "optUseEAP";
			this.optUseEAP.Size = new System.Drawing.Size(368, 16);
			this.optUseEAP.TabIndex = 2;
			this.optUseEAP.Text = "Use &Extensible Authenticaion Protocol (EAP)";
			// 
			// optProtocolAllowed
			// 
			this.optProtocolAllowed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optProtocolAllowed.Location = new System.Drawing.Point(16, 80);
			this.optProtocolAllowed.Name = "optProtocolAllowed";
			this.optProtocolAllowed.Size = new System.Drawing.Size(216, 16);
			this.optProtocolAllowed.TabIndex = 4;
			this.optProtocolAllowed.Text = "Allow these &protocols";
			this.optProtocolAllowed.CheckedChanged += new System.EventHandler(this.optProtocolAllowed_CheckedChanged);
			// 
			// chkSPAP
			// 
			this.chkSPAP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSPAP.Location = new System.Drawing.Point(32, 136);
			this.chkSPAP.Name = "chkSPAP";
			this.chkSPAP.Size = new System.Drawing.Size(328, 16);
			this.chkSPAP.TabIndex = 6;
			this.chkSPAP.Text = "&Shiva Password Authenticaion Protocol(SPAP)";
			// 
			// chkCHAP
			// 
			this.chkCHAP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkCHAP.Location = new System.Drawing.Point(32, 160);
			this.chkCHAP.Name = "chkCHAP";
			this.chkCHAP.Size = new System.Drawing.Size(328, 16);
			this.chkCHAP.TabIndex = 7;
			this.chkCHAP.Text = "Challenge Handshake Authentication Protocol (CHAP)";
			// 
			// chkMSCHAP
			// 
			this.chkMSCHAP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkMSCHAP.Location = new System.Drawing.Point(32, 184);
			this.chkMSCHAP.Name = "chkMSCHAP";
			this.chkMSCHAP.Size = new System.Drawing.Size(328, 16);
			this.chkMSCHAP.TabIndex = 8;
			this.chkMSCHAP.Text = "Microsoft CHAP (MS-CHAP)";
			this.chkMSCHAP.CheckedChanged += new System.EventHandler(this.chkMSCHAP_CheckedChanged);
			// 
			// chkolderMSCHAP
			// 
			this.chkolderMSCHAP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkolderMSCHAP.Location = new System.Drawing.Point(56, 208);
			this.chkolderMSCHAP.Name = "chkolderMSCHAP";
			this.chkolderMSCHAP.Size = new System.Drawing.Size(328, 16);
			this.chkolderMSCHAP.TabIndex = 9;
			this.chkolderMSCHAP.Text = "Allow older MS-CHAP version for &Windows 95 servers";
			// 
			// chkMSCHAPV2
			// 
			this.chkMSCHAPV2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkMSCHAPV2.Location = new System.Drawing.Point(32, 240);
			this.chkMSCHAPV2.Name = "chkMSCHAPV2";
			this.chkMSCHAPV2.Size = new System.Drawing.Size(328, 16);
			this.chkMSCHAPV2.TabIndex = 10;
			this.chkMSCHAPV2.Text = "Microsoft CHAP Version 2(MS-CHAP v2)";
			this.chkMSCHAPV2.CheckedChanged += new System.EventHandler(this.chkMSCHAPV2_CheckedChanged);
			// 
			// chkUserWindowsLogon
			// 
			this.chkUserWindowsLogon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkUserWindowsLogon.Location = new System.Drawing.Point(32, 280);
			this.chkUserWindowsLogon.Name = "chkUserWindowsLogon";
			this.chkUserWindowsLogon.Size = new System.Drawing.Size(408, 32);
			this.chkUserWindowsLogon.TabIndex = 11;
			this.chkUserWindowsLogon.Text = "&For MS-CHAP based protocols, automatically use my Windows logon name and passwor" +
				"d (and domain if any)";
			// 
			// imgProperties
			// 
			this.imgProperties.AutoSize = false;
			this.imgProperties.Caption = "";
			this.imgProperties.CaptionAtBottom = false;
			this.imgProperties.ImageOff = null;
			this.imgProperties.ImageOn = null;
			this.imgProperties.Location = new System.Drawing.Point(0, 0);
			this.imgProperties.Name = "imgProperties";
			this.imgProperties.ShowFocusRect = false;
			this.imgProperties.TabIndex = 0;
			// 
			// flexDataEncrypt
			// 
			this.flexDataEncrypt.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexDataEncrypt.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexDataEncrypt.BorderColor = System.Drawing.Color.Black;
			this.flexDataEncrypt.CaptionImage = null;
			this.flexDataEncrypt.DefaultBGColor = System.Drawing.Color.White;
			this.flexDataEncrypt.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexDataEncrypt.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexDataEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexDataEncrypt.ForeSelColor = System.Drawing.Color.Black;
			this.flexDataEncrypt.HorizontalItemMargin = 0;
			this.flexDataEncrypt.ImageWidth = 0;
			this.flexDataEncrypt.IndicatorColor = System.Drawing.Color.Black;
			this.flexDataEncrypt.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.TwoLineMode;
			this.flexDataEncrypt.Location = new System.Drawing.Point(40, 64);
			this.flexDataEncrypt.Name = "flexDataEncrypt";
			this.flexDataEncrypt.Size = new System.Drawing.Size(376, 21);
			this.flexDataEncrypt.TabIndex = 0;
			this.flexDataEncrypt.VerticalItemMargin = 0;
			// 
			// imgClose
			// 
			this.imgClose.AutoSize = false;
			this.imgClose.Caption = "Cancel";
			this.imgClose.CaptionAtBottom = false;
			this.imgClose.ImageOff = null;
			this.imgClose.ImageOn = null;
			this.imgClose.Location = new System.Drawing.Point(392, 472);
			this.imgClose.Name = "imgClose";
			this.imgClose.ShowFocusRect = false;
			this.imgClose.Size = new System.Drawing.Size(96, 24);
			this.imgClose.TabIndex = 13;
			this.imgClose.Click += new System.EventHandler(this.imgClose_Click);
			// 
			// imgSave
			// 
			this.imgSave.AutoSize = false;
			this.imgSave.Caption = "OK";
			this.imgSave.CaptionAtBottom = false;
			this.imgSave.ImageOff = null;
			this.imgSave.ImageOn = null;
			this.imgSave.Location = new System.Drawing.Point(288, 472);
			this.imgSave.Name = "imgSave";
			this.imgSave.ShowFocusRect = false;
			this.imgSave.Size = new System.Drawing.Size(96, 24);
			this.imgSave.TabIndex = 12;
			this.imgSave.Click += new System.EventHandler(this.imgSave_Click);
			this.imgSave.Load += new System.EventHandler(this.imgSave_Load);
			// 
			// FrmVPNMoreSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 512);
			this.Controls.Add(this.imgClose);
			this.Controls.Add(this.imgSave);
			this.Controls.Add(this.flexDataEncrypt);
			this.Controls.Add(this.grpLogonSecurity);
			this.Controls.Add(this.lblDataEncryption);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmVPNMoreSettings";
			this.Text = "FrmVPNMoreSettings";
			this.Load += new System.EventHandler(this.FrmVPNMoreSettings_Load);
			this.Controls.SetChildIndex(this.lblDataEncryption, 0);
			this.Controls.SetChildIndex(this.grpLogonSecurity, 0);
			this.Controls.SetChildIndex(this.flexDataEncrypt, 0);
			this.Controls.SetChildIndex(this.imgSave, 0);
			this.Controls.SetChildIndex(this.imgClose, 0);
			this.grpLogonSecurity.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region initialization
		/// <summary>
		/// The lists must be filled before SetValues, since it selects items by index; an
		/// EncryptionType outside 0–3 or an EAPOptions outside 0–1 has no item to match.
		/// </summary>
		private void FrmVPNMoreSettings_Load(object sender, System.EventArgs e)
		{
			FillEncryptionMode();
			FillEAPOptions();
			SetValues();
		}
		/// <summary>
		/// The caption set here replaces the designer text and is later used as the message box
		/// title.
		/// </summary>
		private void SetFontandButtons() 
		{
			GUIFuncLib.initDialogImages(this, true);
			this.chkCHAP.Font = this.chkMSCHAP.Font = this.chkMSCHAPV2.Font = this.chkolderMSCHAP.Font = 
			this.chkPAP.Font = this.chkSPAP.Font = this.chkUserWindowsLogon.Font = this.optUseEAP.Font = 
			this.optProtocolAllowed.Font = this.lblDataEncryption.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initImgButton2(this.imgProperties);
			GUIFuncLib.initImgButton2(this.imgSave);
			GUIFuncLib.initImgButton2(this.imgClose);
			GUIFuncLib.initCombo(this.flexDataEncrypt); GUIFuncLib.initCombo(this.flexEAPOption);
			this.Text = "VPN Advanced Settings";
		}
		/// <summary>
		/// Item position matters: SelectedIndex is saved directly as EncryptionType, so index 2
		/// stores and restores "Require encryption". The default of 2 is replaced once SetValues
		/// runs.
		/// </summary>
		private void FillEncryptionMode()
		{
			FlexListItem objNoEncryption = new FlexListItem();
			objNoEncryption.ItemText = "No encryption allowed (server will disconnect if it requires encryption)";
			objNoEncryption.ItemValue = "0";
			this.flexDataEncrypt.Items.Add(objNoEncryption);
			FlexListItem objOptionalEncryption = new FlexListItem();
			objOptionalEncryption.ItemText = "Optional encryption (connect even if no encryption)";
			objOptionalEncryption.ItemValue = "1";
			this.flexDataEncrypt.Items.Add(objOptionalEncryption);
			FlexListItem objRequireEncryption = new FlexListItem();
			objRequireEncryption.ItemText = "Require encryption (disconnect if server declines)";
			objRequireEncryption.ItemValue = "2";
			this.flexDataEncrypt.Items.Add(objRequireEncryption);
			FlexListItem objMaxEncryption = new FlexListItem();
			objMaxEncryption.ItemText = "Maximum strength encryption (disconnect if server declines)";
			objMaxEncryption.ItemValue = "3";
			this.flexDataEncrypt.Items.Add(objMaxEncryption);
			this.flexDataEncrypt.SelectedIndex = 2;
		}
		/// <summary>
		/// Checking optProtocolAllowed here raises its CheckedChanged handler, which enables the
		/// protocol boxes before the stored values load. optUseEAP is disabled in the designer, so
		/// only SetValues can check it.
		/// </summary>
		private void FillEAPOptions()
		{
			FlexListItem objMD5Ch = new FlexListItem();
			objMD5Ch.ItemText = "MD5-Challenge";
			objMD5Ch.ItemValue = "0";
			this.flexEAPOption.Items.Add(objMD5Ch);
			FlexListItem objSmartCard = new FlexListItem();
			objSmartCard.ItemText = "Smart Card or other certificate (encryption enabled)";
			objSmartCard.ItemValue = "1";
			this.flexEAPOption.Items.Add(objSmartCard);
			this.flexEAPOption.SelectedIndex = 1;
			optProtocolAllowed.Checked = true;
		}
		#endregion

		#region events
		/// <summary>
		/// Closes without writing anything back, so objSettings keeps its earlier values.
		/// </summary>
		private void imgClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The two radio buttons share the group box, so checking optUseEAP clears
		/// optProtocolAllowed and raises this same handler. That lets one handler switch between
		/// EAP mode and protocol mode.
		/// </summary>
		private void optProtocolAllowed_CheckedChanged(object sender, System.EventArgs e)
		{
			flexEAPOption.Enabled = optUseEAP.Checked;
			chkCHAP.Enabled = optProtocolAllowed.Checked;
			chkMSCHAP.Enabled = optProtocolAllowed.Checked;
			chkMSCHAPV2.Enabled = optProtocolAllowed.Checked;
			chkolderMSCHAP.Enabled = optProtocolAllowed.Checked && chkMSCHAP.Checked;
			chkPAP.Enabled = optProtocolAllowed.Checked;
			chkSPAP.Enabled = optProtocolAllowed.Checked;
			chkUserWindowsLogon.Enabled = optProtocolAllowed.Checked && (chkMSCHAP.Checked || chkMSCHAPV2.Checked);
		}

		/// <summary>
		/// The older-version box follows MS-CHAP, while the Windows logon box stays enabled while
		/// either MS-CHAP variant is checked. For example, unchecking MS-CHAP with v2 still checked
		/// leaves it enabled.
		/// </summary>
		private void chkMSCHAP_CheckedChanged(object sender, System.EventArgs e)
		{
			chkolderMSCHAP.Enabled = optProtocolAllowed.Checked && chkMSCHAP.Checked;
			chkUserWindowsLogon.Enabled = optProtocolAllowed.Checked;
			if (!chkMSCHAP.Checked && !chkMSCHAPV2.Checked)
				chkUserWindowsLogon.Enabled = false;
		}
		private void chkMSCHAPV2_CheckedChanged(object sender, System.EventArgs e)
		{
			chkUserWindowsLogon.Enabled = optProtocolAllowed.Checked;
			if (!chkMSCHAP.Checked && !chkMSCHAPV2.Checked)
				chkUserWindowsLogon.Enabled = false;
		}
		#endregion

		#region additional methods
		/// <summary>
		/// Setting Checked below raises the CheckedChanged handlers, so enabled states end up
		/// matching the loaded values.
		/// </summary>
		private void SetValues()
		{
			flexDataEncrypt.SelectedIndex = objSettings.EncryptionType;
			if (objSettings.UseEAP)
			{
				this.optUseEAP.Checked = true;
				this.flexEAPOption.SelectedIndex = objSettings.EAPOptions;
			}
			else
				this.optProtocolAllowed.Checked = true;
			this.chkCHAP.Checked = objSettings.CHAPRequired;
			this.chkMSCHAP.Checked = objSettings.MSCHAPRequired;
			this.chkMSCHAPV2.Checked = objSettings.MSCHAPv2Required;
			this.chkolderMSCHAP.Checked = objSettings.olderMSCHAPRequired;
			this.chkPAP.Checked = objSettings.PAPRequired;
			this.chkSPAP.Checked = objSettings.SPAPRequired;
			this.chkUserWindowsLogon.Checked = objSettings.UseWindowLogon;
		}
		#endregion

		#region save
		private void imgSave_Click(object sender, System.EventArgs e)
		{
			// The Windows logon box is not a protocol and does not count toward the at-least-one
			// rule.
			if (!this.chkCHAP.Checked && !chkPAP.Checked && !this.chkSPAP.Checked &&
				!this.chkMSCHAP.Checked && !this.chkMSCHAPV2.Checked && !this.chkolderMSCHAP.Checked)
			{
				DisplayMessage.Show("You must select at least one password authentication protocol.", this.Text);
				this.chkPAP.Focus();
				return;
			}
			else
			{
				// Index above 0 means some encryption is wanted. For example, with index 2 and
				// only CHAP checked, the user is asked. Answering No clears PAP, SPAP and CHAP and
				// returns without saving, so the dialog stays open.
				if (flexDataEncrypt.SelectedIndex > 0 && !chkMSCHAP.Checked && !chkMSCHAPV2.Checked)
					if ((chkPAP.Checked || chkSPAP.Checked || chkCHAP.Checked)) 
						if ((DisplayMessage.Show("The protocols you have selected include PAP, SPAP, and/or CHAP. If one of these is negotiated, data encryption will not occur. Do you wish to keep these settings ?", this.Text, MessageBoxButtons.YesNo))== DialogResult.No)
						{
							this.chkPAP.Checked = false; this.chkSPAP.Checked = false; this.chkCHAP.Checked = false;
							return;
						}
									
			
					// The save runs only after the checks pass, then the dialog closes.
					objSettings.CHAPRequired = this.chkCHAP.Checked;
					objSettings.MSCHAPRequired = this.chkMSCHAP.Checked;
					objSettings.MSCHAPv2Required = this.chkMSCHAPV2.Checked;
					objSettings.olderMSCHAPRequired = this.chkolderMSCHAP.Checked;
					objSettings.PAPRequired = this.chkPAP.Checked;
					objSettings.SPAPRequired = this.chkSPAP.Checked;
					objSettings.UseWindowLogon = this.chkUserWindowsLogon.Checked;
					objSettings.EncryptionType = this.flexDataEncrypt.SelectedIndex;
					objSettings.UseEAP = this.optUseEAP.Checked;
					// EAPOptions is stored as 0 unless EAP is selected, so the stored list index
					// applies only in EAP mode.
					objSettings.EAPOptions = 0;
					if (objSettings.UseEAP)
						objSettings.EAPOptions = this.flexEAPOption.SelectedIndex;
					Close();
				}
			
		}

		private void imgSave_Load(object sender, System.EventArgs e)
		{
		
		}

		#endregion		
	}
}
