/*
 * Collects VPN smartcard or certificate options in a dialog and checks them before accepting. The
 * constructor sets localized captions and skin fonts, and Load fills the trusted-root list from
 * the ROOT store. The CheckedChanged handlers enable, disable or clear the dependent controls as
 * the options change. OK closes with DialogResult.OK only after IsValid passes, and Cancel closes
 * with Cancel.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Security;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmVPNEAP.
	/// </summary>
	public class FrmVPNEAP : RoundForm
	{
		private System.Windows.Forms.GroupBox grpbxConnecting;
		private System.Windows.Forms.RadioButton radbtnSmartCard;
		private System.Windows.Forms.RadioButton radbtnCertificate;
		private System.Windows.Forms.CheckBox chkSimCertSel;
		private System.Windows.Forms.GroupBox grpbxValidCert;
		private System.Windows.Forms.CheckBox chkValidCert;
		private System.Windows.Forms.TextBox txtDomains;
		private System.Windows.Forms.CheckBox chkDomains;
		private System.Windows.Forms.Label lblCAs;
		private System.Windows.Forms.CheckBox chkDiffUserName;
		private System.Windows.Forms.CheckedListBox chklstCAs;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public FrmVPNEAP()
		{
			InitializeComponent();
			this.Text="Smartcard or Other Certificate Properties";
			GUIFuncLib.initDialogImages(this,true);	
			// Default result, so the dialog reports Cancel unless the OK handler replaces it.
			this.DialogResult = DialogResult.Cancel;
			imgButtonOk.Caption = GUIContext.ActiveLang.getString(Common.Ok);
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);

			grpbxConnecting.Font = grpbxValidCert.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			chklstCAs.Font = chkDiffUserName.Font = chkDomains.Font = chklstCAs.Font = chkSimCertSel.Font = chkValidCert.Font = radbtnCertificate.Font = radbtnSmartCard.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtDomains.Font = GUIContext.ActiveSkin.FONTS_DATA;

			grpbxConnecting.Text = GUIContext.ActiveLang.getString(Common.WhenConnecting);
			radbtnSmartCard.Text = GUIContext.ActiveLang.getString(Common.UseMySmartCard);
			radbtnCertificate.Text = GUIContext.ActiveLang.getString(Common.UseClientCert);
			chkSimCertSel.Text = GUIContext.ActiveLang.getString(Common.UseSimCertSel);
			chkValidCert.Text = GUIContext.ActiveLang.getString(Common.ValidServerCert);
			chkDomains.Text = GUIContext.ActiveLang.getString(Common.ConnectToServers);
			lblCAs.Text = GUIContext.ActiveLang.getString(Common.TrustedCAs);
			chkDiffUserName.Text = GUIContext.ActiveLang.getString(Common.UseDifUserName);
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpbxConnecting = new System.Windows.Forms.GroupBox();
			this.chkSimCertSel = new System.Windows.Forms.CheckBox();
			this.radbtnCertificate = new System.Windows.Forms.RadioButton();
			this.radbtnSmartCard = new System.Windows.Forms.RadioButton();
			this.grpbxValidCert = new System.Windows.Forms.GroupBox();
			this.chklstCAs = new System.Windows.Forms.CheckedListBox();
			this.chkDiffUserName = new System.Windows.Forms.CheckBox();
			this.lblCAs = new System.Windows.Forms.Label();
			this.txtDomains = new System.Windows.Forms.TextBox();
			this.chkDomains = new System.Windows.Forms.CheckBox();
			this.chkValidCert = new System.Windows.Forms.CheckBox();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.grpbxConnecting.SuspendLayout();
			this.grpbxValidCert.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpbxConnecting
			// 
			this.grpbxConnecting.Controls.Add(this.chkSimCertSel);
			this.grpbxConnecting.Controls.Add(this.radbtnCertificate);
			this.grpbxConnecting.Controls.Add(this.radbtnSmartCard);
			this.grpbxConnecting.Location = new System.Drawing.Point(8, 32);
			this.grpbxConnecting.Name = "grpbxConnecting";
			this.grpbxConnecting.Size = new System.Drawing.Size(392, 112);
			this.grpbxConnecting.TabIndex = 4;
			this.grpbxConnecting.TabStop = false;
			this.grpbxConnecting.Text = "When connecting";
			// 
			// chkSimCertSel
			// 
			this.chkSimCertSel.Enabled = false;
			this.chkSimCertSel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSimCertSel.Location = new System.Drawing.Point(24, 80);
			this.chkSimCertSel.Name = "chkSimCertSel";
			this.chkSimCertSel.Size = new System.Drawing.Size(360, 24);
			this.chkSimCertSel.TabIndex = 2;
			this.chkSimCertSel.Text = "Use simple certificate selection (Recommended).";
			// 
			// radbtnCertificate
			// 
			this.radbtnCertificate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnCertificate.Location = new System.Drawing.Point(16, 56);
			this.radbtnCertificate.Name = "radbtnCertificate";
			this.radbtnCertificate.Size = new System.Drawing.Size(360, 24);
			this.radbtnCertificate.TabIndex = 1;
			this.radbtnCertificate.Text = "Use a certificate on this computer.";
			this.radbtnCertificate.CheckedChanged += new System.EventHandler(this.radbtnCertificate_CheckedChanged);
			// 
			// radbtnSmartCard
			// 
			this.radbtnSmartCard.Checked = true;
			this.radbtnSmartCard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radbtnSmartCard.Location = new System.Drawing.Point(16, 32);
			this.radbtnSmartCard.Name = "radbtnSmartCard";
			this.radbtnSmartCard.Size = new System.Drawing.Size(360, 24);
			this.radbtnSmartCard.TabIndex = 0;
			this.radbtnSmartCard.TabStop = true;
			this.radbtnSmartCard.Text = "Use my smartcard.";
			this.radbtnSmartCard.CheckedChanged += new System.EventHandler(this.radbtnSmartCard_CheckedChanged);
			// 
			// grpbxValidCert
			// 
			this.grpbxValidCert.Controls.Add(this.chklstCAs);
			this.grpbxValidCert.Controls.Add(this.chkDiffUserName);
			this.grpbxValidCert.Controls.Add(this.lblCAs);
			this.grpbxValidCert.Controls.Add(this.txtDomains);
			this.grpbxValidCert.Controls.Add(this.chkDomains);
			this.grpbxValidCert.Controls.Add(this.chkValidCert);
			this.grpbxValidCert.Location = new System.Drawing.Point(8, 144);
			this.grpbxValidCert.Name = "grpbxValidCert";
			this.grpbxValidCert.Size = new System.Drawing.Size(392, 232);
			this.grpbxValidCert.TabIndex = 5;
			this.grpbxValidCert.TabStop = false;
			// 
			// chklstCAs
			// 
			this.chklstCAs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.chklstCAs.Location = new System.Drawing.Point(16, 128);
			this.chklstCAs.Name = "chklstCAs";
			this.chklstCAs.Size = new System.Drawing.Size(360, 59);
			this.chklstCAs.TabIndex = 6;
			// 
			// chkDiffUserName
			// 
			this.chkDiffUserName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkDiffUserName.Location = new System.Drawing.Point(16, 208);
			this.chkDiffUserName.Name = "chkDiffUserName";
			this.chkDiffUserName.Size = new System.Drawing.Size(360, 16);
			this.chkDiffUserName.TabIndex = 5;
			this.chkDiffUserName.Text = "Use a different username for connection.";
			// 
			// lblCAs
			// 
			this.lblCAs.Location = new System.Drawing.Point(16, 104);
			this.lblCAs.Name = "lblCAs";
			this.lblCAs.Size = new System.Drawing.Size(344, 24);
			this.lblCAs.TabIndex = 3;
			this.lblCAs.Text = "Trusted root certificate authorities.";
			// 
			// txtDomains
			// 
			this.txtDomains.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDomains.Location = new System.Drawing.Point(48, 64);
			this.txtDomains.MaxLength = 50;
			this.txtDomains.Name = "txtDomains";
			this.txtDomains.Size = new System.Drawing.Size(328, 24);
			this.txtDomains.TabIndex = 2;
			this.txtDomains.Text = "";
			this.txtDomains.TextChanged += new System.EventHandler(this.txtDomains_TextChanged);
			// 
			// chkDomains
			// 
			this.chkDomains.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkDomains.Location = new System.Drawing.Point(24, 40);
			this.chkDomains.Name = "chkDomains";
			this.chkDomains.Size = new System.Drawing.Size(344, 24);
			this.chkDomains.TabIndex = 1;
			this.chkDomains.Text = "Connect to servers on these domains.";
			this.chkDomains.CheckedChanged += new System.EventHandler(this.chkDomains_CheckedChanged);
			// 
			// chkValidCert
			// 
			this.chkValidCert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkValidCert.Location = new System.Drawing.Point(16, 16);
			this.chkValidCert.Name = "chkValidCert";
			this.chkValidCert.Size = new System.Drawing.Size(280, 24);
			this.chkValidCert.TabIndex = 0;
			this.chkValidCert.Text = "Validate server certificate.";
			this.chkValidCert.CheckedChanged += new System.EventHandler(this.chkValidCert_CheckedChanged);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(296, 408);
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
			this.imgButtonOk.Location = new System.Drawing.Point(176, 408);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 9;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// FrmVPNEAP
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 17);
			this.ClientSize = new System.Drawing.Size(408, 440);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.grpbxValidCert);
			this.Controls.Add(this.grpbxConnecting);
			this.DockPadding.Top = 22;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmVPNEAP";
			this.Text = "FrmVPNEAP";
			this.Load += new System.EventHandler(this.FrmVPNEAP_Load);
			this.Controls.SetChildIndex(this.grpbxConnecting, 0);
			this.Controls.SetChildIndex(this.grpbxValidCert, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.grpbxConnecting.ResumeLayout(false);
			this.grpbxValidCert.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private void GetCAs()
		{
			try
			{
				// Failures are only logged. The list can then stay empty, and with validation on
				// IsValid will block OK because nothing can be ticked.
				ArrayList objCAs=ZMCryptoAPI.EnumerateCAs("ROOT");
				if(objCAs != null)
				{
					// Clearing first keeps a repeat call from duplicating entries. Entries are
					// added unchecked with their ToString text, and a null result leaves the list
					// as it was.
					chklstCAs.Items.Clear();
					chklstCAs.BeginUpdate();
					for(int i=0;i<objCAs.Count;i++)
						chklstCAs.Items.Add(objCAs[i].ToString(),false);
					chklstCAs.EndUpdate();
				}
			}
			catch(System.Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex, false);
			}
		}

		private bool IsValid()
		{
			bool boolReturn=true;
			// The checks stop at the first failure. A blank or whitespace-only domain field is
			// reported before a missing CA choice, and focus moves to the field at fault.
			if(chkDomains.Checked && txtDomains.Text.Trim().Length == 0)
			{
				txtDomains.Focus();
				DisplayMessage.Show("Please enter required details.",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			else if(chkValidCert.Checked && chklstCAs.CheckedItems.Count == 0)
			{
				chklstCAs.Focus();
				DisplayMessage.Show("Please enter required details.",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			return boolReturn;
		}
		private void radbtnCertificate_CheckedChanged(object sender, System.EventArgs e)
		{
			// Simple selection applies only while the certificate option is chosen.
			chkSimCertSel.Enabled=radbtnCertificate.Checked;
		}

		private void radbtnSmartCard_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio handlers read radbtnCertificate, because each fires on its own change;
			// whichever fires, the checkbox ends up in the right state.
			chkSimCertSel.Enabled=radbtnCertificate.Checked;
		}

		private void txtDomains_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void chkDomains_CheckedChanged(object sender, System.EventArgs e)
		{
			txtDomains.Enabled=chkDomains.Checked;
			// Clearing on uncheck means the field starts empty when it is re-enabled.
			if(!chkDomains.Checked)
				txtDomains.Clear();
		}

		private void chkValidCert_CheckedChanged(object sender, System.EventArgs e)
		{
			// Domain restriction and the CA choice only matter while the server certificate is
			// being validated.
			chkDomains.Enabled=chklstCAs.Enabled=chkValidCert.Checked;
			if(!chkValidCert.Checked)
				chkDomains.Checked=false;
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// On failure IsValid has already shown its message, so the dialog stays open for
			// correction.
			if(IsValid())
			{
				this.DialogResult=DialogResult.OK;
				this.Close();
			}
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}

		private void FrmVPNEAP_Load(object sender, System.EventArgs e)
		{
			// The CA list is rebuilt on Load, after the constructor has set captions and fonts.
			GetCAs();
			chkValidCert_CheckedChanged(this, System.EventArgs.Empty);
			chkDomains_CheckedChanged(this, System.EventArgs.Empty);
		}
	}
}
