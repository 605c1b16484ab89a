/*
 * The WebAct page of the DOWNLOADNEW mode, after the SalesForce page (FrmSRF): the address of the
 * WebAct web application, stored in installer config entry 27 (left empty, no WebAct entry is
 * written). Next sets entry 28 so that FrmConfigDone writes the chosen standard applications,
 * as the messaging client page's Next does, and opens FrmConfigDone; Cancel, once confirmed,
 * opens FrmConfigDone without it. Back shows the form given to SetPrevious.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GarveTra
{
	public class FrmAct : RoundForm
	{
		private ImgButton imgButtonHelp;
		private ImgButton imgButtonNext;
		private ImgButton imgButtonBack;
		private ImgButton imgButtonCancel;
		private Label lblHead;
		private Label lblURL;
		private TextBox txtURL;
		/// <summary>
		/// Only SetPrevious assigns this field, and Back uses it without a check, so SetPrevious
		/// has to run before Back can be clicked.
		/// </summary>
		private Form frmPrevious;

		public FrmAct()
		{
			InitializeComponent();
			GUIFuncLib.initDialogImages(this, true);
			this.CenterToScreen();
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;
			foreach (ImgButton objButton in new ImgButton[] {imgButtonCancel, imgButtonBack, imgButtonNext, imgButtonHelp})
				GUIFuncLib.initImgButton(objButton);
			this.imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			this.imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);
			this.imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);
			this.imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);
			foreach (Label objLabel in new Label[] {lblHead, lblURL})
			{
				objLabel.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
				objLabel.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			}
			this.lblHead.Text = GUIContext.ActiveLang.getString(Common.Act);
			this.lblURL.Text = GUIContext.ActiveLang.getString(Common.WebAct);
			// The box is filled once, at construction, so a value stored later by Next reaches
			// this box only in a newly built instance.
			this.txtURL.Text = GUIContext.objInstallerConfig[27].PropertyValue;
		}

		private void InitializeComponent()
		{
			this.imgButtonHelp = new ImgButton();
			this.imgButtonNext = new ImgButton();
			this.imgButtonBack = new ImgButton();
			this.imgButtonCancel = new ImgButton();
			this.lblHead = new Label();
			this.lblURL = new Label();
			this.txtURL = new TextBox();
			this.SuspendLayout();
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
			this.lblURL.BackColor = Color.Transparent;
			this.lblURL.Location = new Point(192, 160);
			this.lblURL.Size = new Size(88, 24);
			this.txtURL.Location = new Point(288, 160);
			this.txtURL.Size = new Size(288, 24);
			this.ClientSize = new Size(635, 400);
			this.Controls.AddRange(new Control[] {this.txtURL, this.lblURL, this.lblHead, this.imgButtonCancel, this.imgButtonBack, this.imgButtonNext, this.imgButtonHelp});
			this.DockPadding.Top = 22;
			this.Name = "FrmAct";
			this.ResumeLayout(false);
		}

		public void SetPrevious(Form frmPreviousForm)
		{
			this.frmPrevious = frmPreviousForm;
		}

		private void imgButtonCancel_Click(object sender, EventArgs e)
		{
			// Only No keeps the user on this page; any other result goes on to the completion
			// page.
			if (DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AbortConfig), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
				return;
			showConfigDone();
		}

		private void imgButtonBack_Click(object sender, EventArgs e)
		{
			this.Hide();
			frmPrevious.Show();
		}

		private void imgButtonNext_Click(object sender, EventArgs e)
		{
			// Trimming means a box holding only spaces stores an empty string, the same as leaving
			// it empty.
			GUIContext.objInstallerConfig[27].PropertyValue = txtURL.Text.Trim();
			// This flag is set whether or not a URL was entered.
			GUIContext.objInstallerConfig[28].PropertyValue = "true";
			showConfigDone();
		}

		private void showConfigDone()
		{
			// This page is only hidden, never closed. ShowDialog blocks until the completion page
			// closes, and that page is disposed right after, so each call builds a fresh one.
			this.Hide();
			FrmConfigDone objFrmConfigDone = new FrmConfigDone();
			objFrmConfigDone.ShowDialog();
			objFrmConfigDone.Dispose();
		}

		private void imgButtonHelp_Click(object sender, EventArgs e)
		{
			GUIContext.ShowHelp();
		}
	}
}
