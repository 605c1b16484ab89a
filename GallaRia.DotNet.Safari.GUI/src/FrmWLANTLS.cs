/*
 * Sets up a modal dialog for certificate-based wireless login, with a User tab for the credential
 * source and a Server tab for the trusted issuer and server name checks. The constructor fills in
 * captions, fonts and texts over the designer defaults, and turns off every control that depends
 * on another choice. The CheckedChanged handlers later switch those controls on and off. On Load,
 * the issuer combo is filled from the ROOT certificate store and each tab is visited once. The
 * dialog reports OK only through the OK button; every other way of closing reports Cancel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;

using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.Management;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Derives from RoundForm; the dialog's only state is held in its controls, and callers read
	/// the outcome through DialogResult after ShowDialog returns.
	/// </summary>
	public class FrmWLANTLS : RoundForm
	{
		private Crownwood.DotNetMagic.Controls.TabControl tbctrlSettings;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgUser;
		private Crownwood.DotNetMagic.Controls.TabPage tbpgServer;
		private System.Windows.Forms.RadioButton radbtnSmartCard;
		private ImgButton imgButtonCancel;
		private ImgButton imgButtonOk;
		private ImgButton imgButtonSel;
		private System.Windows.Forms.CheckBox chkAllowIntCert;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxCertIssuer;
		private System.Windows.Forms.Label lblCertIssuer;
		private System.Windows.Forms.CheckBox chkSpecCert;
		private System.Windows.Forms.TextBox txtSpecCert;
		private System.Windows.Forms.Label lblSpecCert;
		private System.Windows.Forms.RadioButton radbtnDomainEnd;
		private System.Windows.Forms.RadioButton radbtnMatchExact;
		private System.Windows.Forms.RadioButton radbtnClientCert;
		/// <summary>
		/// Stays null in the code here, so Dispose skips it; it is only disposed if something
		/// assigns it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmWLANTLS()
		{
			// Has to run first, because every line after it reads or writes controls that this
			// call creates.
			InitializeComponent();
			// Cancel is the default result, so closing from the title bar or by any path other
			// than the OK button reports Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Text = "TLS";
			GUIFuncLib.initDialogImages(this, true);
			
			// These captions must come after InitializeComponent, which sets its own "&OK",
			// "&Cancel" and "&Select..." captions.
			imgButtonOk.Caption	 = GUIContext.ActiveLang.getString(Language.Common.Ok);
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Language.Common.Cancel);
			imgButtonSel.Caption		= GUIContext.ActiveLang.getString(Language.Common.Select) + "...";

			// These init calls come after the captions are set, so they work on the translated
			// text rather than the designer text.
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonSel);
			GUIFuncLib.initCombo(flexComboBoxCertIssuer);
			// Titles and tooltips here replace the designer values, which lack the trailing
			// period, so changes belong here rather than in InitializeComponent.
			tbpgServer.Title	 = "Server";
			tbpgServer.ToolTip = "Server related settings.";
			tbpgUser.Title	 = "User";
			tbpgUser.ToolTip = "User related settings.";
			this.radbtnSmartCard.Font = this.radbtnClientCert.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.radbtnSmartCard.Text = "Use smart card.";
			this.radbtnClientCert.Text = "Use a client certificate installed on this computer.";
			this.lblCertIssuer.Font = this.chkAllowIntCert.Font = this.chkSpecCert.Font = this.lblSpecCert.Font = this.radbtnMatchExact.Font = this.radbtnDomainEnd.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			// The name box gets the data font, while the labels, checkboxes and radios share the
			// sub-message font.
			this.txtSpecCert.Font = GUIContext.ActiveSkin.FONTS_DATA;
			this.lblCertIssuer.Text = "Certificate Issuer";
			this.chkAllowIntCert.Text = "Allow intermediate certificates.";
			this.chkSpecCert.Text = "Specify Server/Certificate name.";
			this.lblSpecCert.Text = "Server/Certificate name";
			this.radbtnMatchExact.Text = "Server/Certificate name must match exactly.";
			this.radbtnDomainEnd.Text = "Domain must end with specified name.";
			// All four controls start off because smart card is checked by default and chkSpecCert
			// starts unchecked; only the CheckedChanged handlers turn them back on.
			this.imgButtonSel.Enabled = this.txtSpecCert.Enabled = this.radbtnMatchExact.Enabled = this.radbtnDomainEnd.Enabled = false;
		}

		/// <summary>
		/// Only an explicit Dispose call (disposing true) releases components; on the finalizer
		/// path only the base class cleans up.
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
		/// Builds the layout and wires every event handler; many texts set here are overwritten by
		/// the constructor afterwards.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbctrlSettings = new Crownwood.DotNetMagic.Controls.TabControl();
			this.tbpgUser = new Crownwood.DotNetMagic.Controls.TabPage();
			this.imgButtonSel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.radbtnClientCert = new System.Windows.Forms.RadioButton();
			this.radbtnSmartCard = new System.Windows.Forms.RadioButton();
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
			this.tbctrlSettings.Size = new System.Drawing.Size(480, 240);
			this.tbctrlSettings.TabIndex = 5;
			this.tbctrlSettings.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
																								   this.tbpgUser,
																								   this.tbpgServer});
			this.tbctrlSettings.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tbctrlSettings_SelectionChanged);
			// 
			// tbpgUser
			// 
			this.tbpgUser.Controls.Add(this.imgButtonSel);
			this.tbpgUser.Controls.Add(this.radbtnClientCert);
			this.tbpgUser.Controls.Add(this.radbtnSmartCard);
			this.tbpgUser.InactiveBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.InactiveTextColor = System.Drawing.Color.Empty;
			this.tbpgUser.Location = new System.Drawing.Point(0, 25);
			this.tbpgUser.Name = "tbpgUser";
			this.tbpgUser.SelectBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tbpgUser.SelectTextColor = System.Drawing.Color.Empty;
			this.tbpgUser.Size = new System.Drawing.Size(480, 215);
			this.tbpgUser.TabIndex = 3;
			this.tbpgUser.Title = "User";
			this.tbpgUser.ToolTip = "User related settings";
			// 
			// imgButtonSel
			// 
			this.imgButtonSel.AutoSize = false;
			this.imgButtonSel.Caption = "&Select...";
			this.imgButtonSel.CaptionAtBottom = false;
			this.imgButtonSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonSel.ImageOff = null;
			this.imgButtonSel.ImageOn = null;
			this.imgButtonSel.Location = new System.Drawing.Point(352, 88);
			this.imgButtonSel.Name = "imgButtonSel";
			this.imgButtonSel.ShowFocusRect = true;
			this.imgButtonSel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonSel.TabIndex = 10;
			this.imgButtonSel.Click += new System.EventHandler(this.imgButtonSel_Click);
			// 
			// radbtnClientCert
			// 
			this.radbtnClientCert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnClientCert.Location = new System.Drawing.Point(16, 56);
			this.radbtnClientCert.Name = "radbtnClientCert";
			this.radbtnClientCert.Size = new System.Drawing.Size(440, 24);
			this.radbtnClientCert.TabIndex = 1;
			this.radbtnClientCert.Text = "Use a client certificate installed on this computer.";
			this.radbtnClientCert.CheckedChanged += new System.EventHandler(this.radbtnClientCert_CheckedChanged);
			// 
			// radbtnSmartCard
			// 
			this.radbtnSmartCard.Checked = true;
			this.radbtnSmartCard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnSmartCard.Location = new System.Drawing.Point(16, 24);
			this.radbtnSmartCard.Name = "radbtnSmartCard";
			this.radbtnSmartCard.Size = new System.Drawing.Size(440, 24);
			this.radbtnSmartCard.TabIndex = 0;
			this.radbtnSmartCard.TabStop = true;
			this.radbtnSmartCard.Text = "Use Smart card.";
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
			this.tbpgServer.Size = new System.Drawing.Size(480, 215);
			this.tbpgServer.TabIndex = 4;
			this.tbpgServer.Title = "Server";
			this.tbpgServer.ToolTip = "Server related settings";
			this.tbpgServer.Visible = false;
			// 
			// radbtnMatchExact
			// 
			this.radbtnMatchExact.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnMatchExact.Location = new System.Drawing.Point(32, 144);
			this.radbtnMatchExact.Name = "radbtnMatchExact";
			this.radbtnMatchExact.Size = new System.Drawing.Size(440, 24);
			this.radbtnMatchExact.TabIndex = 21;
			this.radbtnMatchExact.Text = "Server/Certificate name must match exactly.";
			// 
			// radbtnDomainEnd
			// 
			this.radbtnDomainEnd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnDomainEnd.Location = new System.Drawing.Point(32, 168);
			this.radbtnDomainEnd.Name = "radbtnDomainEnd";
			this.radbtnDomainEnd.Size = new System.Drawing.Size(440, 24);
			this.radbtnDomainEnd.TabIndex = 19;
			this.radbtnDomainEnd.Text = "Domain must end with specified name.";
			// 
			// txtSpecCert
			// 
			this.txtSpecCert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSpecCert.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSpecCert.Location = new System.Drawing.Point(264, 112);
			this.txtSpecCert.MaxLength = 50;
			this.txtSpecCert.Name = "txtSpecCert";
			this.txtSpecCert.Size = new System.Drawing.Size(200, 22);
			this.txtSpecCert.TabIndex = 18;
			this.txtSpecCert.Text = "";
			// 
			// lblSpecCert
			// 
			this.lblSpecCert.Location = new System.Drawing.Point(32, 112);
			this.lblSpecCert.Name = "lblSpecCert";
			this.lblSpecCert.Size = new System.Drawing.Size(224, 24);
			this.lblSpecCert.TabIndex = 17;
			this.lblSpecCert.Text = "Server/Certificate Name";
			// 
			// chkSpecCert
			// 
			this.chkSpecCert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSpecCert.Location = new System.Drawing.Point(16, 80);
			this.chkSpecCert.Name = "chkSpecCert";
			this.chkSpecCert.Size = new System.Drawing.Size(320, 24);
			this.chkSpecCert.TabIndex = 16;
			this.chkSpecCert.Text = "Specify Certificate / Server name";
			this.chkSpecCert.CheckedChanged += new System.EventHandler(this.chkSpecCert_CheckedChanged);
			// 
			// chkAllowIntCert
			// 
			this.chkAllowIntCert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAllowIntCert.Location = new System.Drawing.Point(16, 56);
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
			this.flexComboBoxCertIssuer.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Both;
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
			this.imgButtonCancel.Location = new System.Drawing.Point(384, 296);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 10;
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
			this.imgButtonOk.Location = new System.Drawing.Point(264, 296);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 9;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// FrmWLANTLS
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 328);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.tbctrlSettings);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmWLANTLS";
			this.Text = "FrmWLANTLS";
			this.Load += new System.EventHandler(this.FrmWLANTLS_Load);
			this.Controls.SetChildIndex(this.tbctrlSettings, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.tbctrlSettings.ResumeLayout(false);
			this.tbpgUser.ResumeLayout(false);
			this.tbpgServer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Selects each tab page once, in collection order, and then ends on the User page, so the
		/// dialog always opens on User.
		/// </summary>
		private void GetObjectValues()
		{
			// tbctrlSettings_SelectionChanged is empty, so any effect of these selections comes
			// from the tab control itself, not from this form.
			foreach (Crownwood.DotNetMagic.Controls.TabPage page in tbctrlSettings.TabPages)
			{
				tbctrlSettings.SelectedTab = page;
			}
			tbctrlSettings.SelectedTab = tbpgUser;
		}

		/// <summary>
		/// Called only from the Load handler, so the combo is empty until the form loads.
		/// </summary>
		private void GetCAs()
		{
			try
			{
				// Each issuer's ToString() is used as both the text and the value of its combo
				// item; a null list leaves the existing items untouched.
				ArrayList alCA = ZMCryptoAPI.EnumerateCAs("ROOT");
				if (alCA != null)
				{
					// The combo is cleared only once a list has arrived, so a null result keeps
					// whatever items were there before.
					flexComboBoxCertIssuer.Items.Clear();
					flexComboBoxCertIssuer.BeginUpdate();
					for (int i=0; i < alCA.Count; i++)
					{
						// No duplicate check is made: two issuers whose ToString gives the same
						// text become two identical items.
						FlexListItem fitem = new FlexListItem(alCA[i].ToString(), alCA[i].ToString(), null);
						flexComboBoxCertIssuer.Items.Add(fitem);
					}
					flexComboBoxCertIssuer.EndUpdate();
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so the dialog still opens, keeping any
				// items added before the failure.
				GUIContext.AppBugsHandler.Log(ex, false);
			}
		}
		
		private bool IsValid()
		{
			// Returns true in every case, so the OK button always closes the dialog with an OK
			// result.
			bool bRC = true;
			return bRC; 
		}

		private void tbctrlSettings_SelectionChanged(Crownwood.DotNetMagic.Controls.TabControl sender, Crownwood.DotNetMagic.Controls.TabPage oldPage, Crownwood.DotNetMagic.Controls.TabPage newPage)
		{
		
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			if (IsValid())
			{
				// The OK result is set only here and only when IsValid passes; the dialog stays
				// open otherwise.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void imgButtonSel_Click(object sender, System.EventArgs e)
		{
			// The using block disposes the certificate dialog once it closes, and its result is
			// never read, so nothing chosen there reaches this form.
			using (FrmDigCerts frmDigCert = new FrmDigCerts())
			{
				// Passing this makes the form the owner, so it stays blocked until the certificate
				// dialog closes.
				frmDigCert.ShowDialog(this);
			}
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Set explicitly even though the constructor already defaults to Cancel, so this path
			// never depends on the earlier value.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void radbtnClientCert_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio buttons sit on tbpgUser, so checking smart card also unchecks client
			// cert, fires this handler and turns Select off.
			imgButtonSel.Enabled = radbtnClientCert.Checked;
		}

		/// <summary>
		/// Runs on every toggle, so the enabled state of all three controls always follows the
		/// checkbox.
		/// </summary>
		private void chkSpecCert_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking clears the name text so no stale value remains; neither match-mode radio
			// is checked by default.
			radbtnMatchExact.Enabled = radbtnDomainEnd.Enabled = txtSpecCert.Enabled = chkSpecCert.Checked;
			// Only unchecking clears the box; checking it again shows an empty name.
			if (!chkSpecCert.Checked)
				txtSpecCert.Clear();
		}

		/// <summary>
		/// Load runs after the constructor and before the first display, so the disabled states set
		/// there are still in force while the tabs are visited.
		/// </summary>
		private void FrmWLANTLS_Load(object sender, System.EventArgs e)
		{
			// The issuer list is filled before the tabs are visited.
			GetCAs();
			// The tab walk ends on User, which is the page shown when the dialog opens.
			GetObjectValues();		
		}
	}
}
