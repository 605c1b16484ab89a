/*
 * The VPN client page of the DOWNLOADNEW mode, after the messaging client page: either no VPN
 * client or the path of an existing executable, stored in installer config entry 25. Next hides
 * this page and opens the SalesForce page (FrmSRF); Cancel, once confirmed, goes straight to
 * FrmConfigDone, as the messaging client page does. Back shows the form given to SetPrevious.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GarveTra
{
	public class FrmVPN : RoundForm
	{
		private ImgButton imgButtonBrowse;
		private ImgButton imgButtonHelp;
		private ImgButton imgButtonNext;
		private ImgButton imgButtonBack;
		private ImgButton imgButtonCancel;
		private Label lblHead;
		private Panel pnlVPN;
		private TextBox txtFile;
		private RadioButton rdbOther;
		private RadioButton rdbDefault;
		private Form frmPrevious;
		/// <summary>
		/// Created on the first Next and reused afterwards, so going Back and then Next again shows
		/// the same FrmSRF instance instead of a new one.
		/// </summary>
		private FrmSRF frmSRFObj;

		/// <summary>
		/// initDialogImages, initImgButton and the captions read GUIContext.ActiveSkin and
		/// ActiveLang, so a GUIContext must already exist when this page is constructed.
		/// </summary>
		public FrmVPN()
		{
			InitializeComponent();
			GUIFuncLib.initDialogImages(this, true);
			this.CenterToScreen();
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;
			foreach (ImgButton objButton in new ImgButton[] {imgButtonCancel, imgButtonBack, imgButtonNext, imgButtonHelp, imgButtonBrowse})
				GUIFuncLib.initImgButton(objButton);
			this.imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			this.imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);
			this.imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);
			this.imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);
			this.imgButtonBrowse.Caption = GUIContext.ActiveLang.getString(Common.Browse);
			foreach (Control objControl in new Control[] {lblHead, rdbDefault, rdbOther})
			{
				objControl.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
				objControl.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			}
			this.lblHead.Text = GUIContext.ActiveLang.getString(Common.Select_VPN);
			this.rdbDefault.Text = GUIContext.ActiveLang.getString(Common.No_VPN);
			this.rdbOther.Text = GUIContext.ActiveLang.getString(Common.Specified_VPN);
		}

		private void InitializeComponent()
		{
			this.imgButtonBrowse = new ImgButton();
			this.imgButtonHelp = new ImgButton();
			this.imgButtonNext = new ImgButton();
			this.imgButtonBack = new ImgButton();
			this.imgButtonCancel = new ImgButton();
			this.lblHead = new Label();
			this.pnlVPN = new Panel();
			this.txtFile = new TextBox();
			this.rdbOther = new RadioButton();
			this.rdbDefault = new RadioButton();
			this.pnlVPN.SuspendLayout();
			this.SuspendLayout();
			this.imgButtonBrowse.Enabled = false;
			this.imgButtonBrowse.Location = new Point(496, 224);
			this.imgButtonBrowse.Size = new Size(80, 24);
			this.imgButtonBrowse.Click += new EventHandler(this.imgButtonBrowse_Click);
			this.imgButtonHelp.Location = new Point(304, 360);
			this.imgButtonHelp.Size = new Size(80, 24);
			this.imgButtonHelp.Click += new EventHandler(this.imgButtonHelp_Click);
			this.imgButtonNext.Location = new Point(496, 360);
			this.imgButtonNext.Size = new Size(80, 24);
			this.imgButtonNext.Click += new EventHandler(this.imgButtonNext_Click);
			this.imgButtonBack.Location = new Point(400, 360);
			this.imgButtonBack.Size = new Size(80, 24);
			this.imgButtonBack.Click += new EventHandler(this.imgButtonBack_Click);
			this.imgButtonCancel.Location = new Point(208, 360);
			this.imgButtonCancel.Size = new Size(80, 24);
			this.imgButtonCancel.Click += new EventHandler(this.imgButtonCancel_Click);
			this.lblHead.BackColor = Color.Transparent;
			this.lblHead.Location = new Point(192, 40);
			this.lblHead.Size = new Size(384, 24);
			this.lblHead.TextAlign = ContentAlignment.MiddleCenter;
			this.pnlVPN.BackColor = Color.Transparent;
			this.pnlVPN.Controls.Add(this.txtFile);
			this.pnlVPN.Controls.Add(this.rdbOther);
			this.pnlVPN.Controls.Add(this.rdbDefault);
			this.pnlVPN.Location = new Point(184, 144);
			this.pnlVPN.Size = new Size(296, 128);
			this.txtFile.Enabled = false;
			this.txtFile.Location = new Point(88, 80);
			this.txtFile.Size = new Size(200, 24);
			this.rdbOther.BackColor = Color.Transparent;
			this.rdbOther.Location = new Point(8, 80);
			this.rdbOther.Size = new Size(80, 24);
			this.rdbOther.CheckedChanged += new EventHandler(this.rdbOther_CheckedChanged);
			this.rdbDefault.BackColor = Color.Transparent;
			this.rdbDefault.Checked = true;
			this.rdbDefault.Location = new Point(8, 16);
			this.rdbDefault.Size = new Size(272, 24);
			this.ClientSize = new Size(635, 400);
			this.Controls.AddRange(new Control[] {this.pnlVPN, this.lblHead, this.imgButtonCancel, this.imgButtonBack, this.imgButtonNext, this.imgButtonHelp, this.imgButtonBrowse});
			this.DockPadding.Top = 22;
			this.Name = "FrmVPN";
			this.pnlVPN.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Back calls Show on this form without a null check, so SetPrevious has to be called
		/// before the page is shown.
		/// </summary>
		public void SetPrevious(Form frmPreviousForm)
		{
			this.frmPrevious = frmPreviousForm;
		}

		private void rdbOther_CheckedChanged(object sender, EventArgs e)
		{
			// Other enables the path and Browse; going back to no client clears the path.
			this.imgButtonBrowse.Enabled = rdbOther.Checked;
			this.txtFile.Enabled = rdbOther.Checked;
			if (!rdbOther.Checked)
				this.txtFile.Text = "";
		}

		private void imgButtonCancel_Click(object sender, EventArgs e)
		{
			if (DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AbortConfig), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
				return;
			this.Hide();
			FrmConfigDone objFrmConfigDone = new FrmConfigDone();
			// ShowDialog blocks until FrmConfigDone closes; this page stays hidden afterwards and
			// is disposed of by no step here.
			objFrmConfigDone.ShowDialog();
			objFrmConfigDone.Dispose();
		}

		private void imgButtonBack_Click(object sender, EventArgs e)
		{
			this.Hide();
			frmPrevious.Show();
		}

		private void imgButtonNext_Click(object sender, EventArgs e)
		{
			// The path is trimmed before the check, so "  C:\vpn.exe " passes if C:\vpn.exe
			// exists, while a blank or whitespace-only path always fails and keeps the user on
			// this page.
			if (rdbOther.Checked && !File.Exists(txtFile.Text.Trim()))
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Invalid_File), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtFile.Focus();
				return;
			}
			// The trimmed path is what gets stored, and an empty string is the value that means no
			// VPN client was chosen.
			GUIContext.objInstallerConfig[25].PropertyValue = rdbOther.Checked ? txtFile.Text.Trim() : "";
			this.Hide();
			if (frmSRFObj == null)
				frmSRFObj = new FrmSRF();
			// Set on every Next so that the SalesForce page's Back returns to this page.
			frmSRFObj.SetPrevious(this);
			// The modal call does not return until FrmSRF stops being shown, so this handler stays
			// on the stack for the rest of that page's run.
			frmSRFObj.ShowDialog(this);
		}

		private void imgButtonHelp_Click(object sender, EventArgs e)
		{
			GUIContext.ShowHelp();
		}

		private void imgButtonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog objOpenFileDialog = new OpenFileDialog();
			// The filter lists only .exe files, but text typed into txtFile is not limited to
			// them; Next checks only that the file exists.
			objOpenFileDialog.Filter = "EXECUTABLE FILE (*.exe,*.EXE)|*.exe";
			if (objOpenFileDialog.ShowDialog() == DialogResult.OK)
				this.txtFile.Text = objOpenFileDialog.FileName;
		}
	}
}
