/*
 * Shows the license text for the chosen language, captions and styles its controls from
 * GUIContext's active language and skin, and lets the user install only while Agree is checked.
 * Back hides this form and shows the one passed to SetPrevious, while Install hides it and shows
 * an install-progress form modally. InstallStart.strLanguageCulture must be set before
 * construction, and SetPrevious must be called before Back is clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.IO;

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmLicense.
	/// </summary>
	public class FrmLicense : RoundForm
	{
		#region Dialog Controls and Initialization
		private ImgButton imgButtonHelp;
		private ImgButton imgButtonInstall;
		private ImgButton imgButtonBack;
		private ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Panel pnlAgree;
		private System.Windows.Forms.RadioButton rdbDisagree;
		private System.Windows.Forms.RadioButton rdbAgree;
		private System.Windows.Forms.TextBox txtLicense;

		private System.ComponentModel.Container components = null;

		public FrmLicense()
		{
			InitializeComponent();

			GUIFuncLib.initDialogImages(this,true);
			CenterToScreen();

			this.Text		= GUIContext.objDefaultValues.InstallerVersionString;

			GUIFuncLib.initImgButton(imgButtonCancel);
			imgButtonCancel.Caption			= GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Cancel);
			GUIFuncLib.initImgButton(imgButtonBack);
			imgButtonBack.Caption			= GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Back);
			GUIFuncLib.initImgButton(imgButtonInstall);
			imgButtonInstall.Caption		= GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Install);
			GUIFuncLib.initImgButton(imgButtonHelp);
			imgButtonHelp.Caption			= GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Help);

			lblHead.Font			= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblHead.ForeColor		= GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblHead.Text			= GUIContext.ActiveLang.getString(Common.Read_License);

			rdbAgree.Font			= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			rdbAgree.ForeColor		= GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			rdbAgree.Text			= GUIContext.ActiveLang.getString(Common.Agree);
			rdbDisagree.Font		= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			rdbDisagree.ForeColor	= GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			rdbDisagree.Text		= GUIContext.ActiveLang.getString(Common.Disagree);
				
				// The path joins the startup folder, the culture value and License.Txt, so a
				// culture of es opens StartupPath\esLicense.Txt; the file is read once, here in
				// the constructor.
				TextReader reader =File.OpenText((System.Windows.Forms.Application.StartupPath)+"\\"+InstallStart.strLanguageCulture+"License.Txt");
					
				string s=reader.ReadToEnd();
				txtLicense.Text=s;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonInstall = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.pnlAgree = new System.Windows.Forms.Panel();
			this.rdbDisagree = new System.Windows.Forms.RadioButton();
			this.rdbAgree = new System.Windows.Forms.RadioButton();
			this.txtLicense = new System.Windows.Forms.TextBox();
			this.pnlAgree.SuspendLayout();
			this.SuspendLayout();
			// 
			// imgButtonHelp
			// 
			this.imgButtonHelp.AutoSize = false;
			this.imgButtonHelp.Caption = "";
			this.imgButtonHelp.CaptionAtBottom = false;
			this.imgButtonHelp.ImageOff = null;
			this.imgButtonHelp.ImageOn = null;
			this.imgButtonHelp.Location = new System.Drawing.Point(304, 360);
			this.imgButtonHelp.Name = "imgButtonHelp";
			this.imgButtonHelp.ShowFocusRect = false;
			this.imgButtonHelp.Size = new System.Drawing.Size(80, 24);
			this.imgButtonHelp.TabIndex = 33;
			this.imgButtonHelp.Click += new System.EventHandler(this.imgButtonHelp_Click);
			// 
			// imgButtonInstall
			// 
			this.imgButtonInstall.AutoSize = false;
			this.imgButtonInstall.Caption = "";
			this.imgButtonInstall.CaptionAtBottom = false;
			this.imgButtonInstall.ImageOff = null;
			this.imgButtonInstall.ImageOn = null;
			this.imgButtonInstall.Location = new System.Drawing.Point(496, 360);
			this.imgButtonInstall.Name = "imgButtonInstall";
			this.imgButtonInstall.ShowFocusRect = false;
			this.imgButtonInstall.Size = new System.Drawing.Size(80, 24);
			this.imgButtonInstall.TabIndex = 35;
			this.imgButtonInstall.Click += new System.EventHandler(this.imgButtonInstall_Click);
			// 
			// imgButtonBack
			// 
			this.imgButtonBack.AutoSize = false;
			this.imgButtonBack.Caption = "";
			this.imgButtonBack.CaptionAtBottom = false;
			this.imgButtonBack.ImageOff = null;
			this.imgButtonBack.ImageOn = null;
			this.imgButtonBack.Location = new System.Drawing.Point(400, 360);
			this.imgButtonBack.Name = "imgButtonBack";
			this.imgButtonBack.ShowFocusRect = false;
			this.imgButtonBack.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBack.TabIndex = 34;
			this.imgButtonBack.Click += new System.EventHandler(this.imgButtonBack_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(208, 360);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCancel.TabIndex = 32;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(208, 24);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(352, 32);
			this.lblHead.TabIndex = 36;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlAgree
			// 
			this.pnlAgree.BackColor = System.Drawing.Color.Transparent;
			this.pnlAgree.Controls.Add(this.rdbDisagree);
			this.pnlAgree.Controls.Add(this.rdbAgree);
			this.pnlAgree.Location = new System.Drawing.Point(192, 264);
			this.pnlAgree.Name = "pnlAgree";
			this.pnlAgree.Size = new System.Drawing.Size(384, 48);
			this.pnlAgree.TabIndex = 37;
			// 
			// rdbDisagree
			// 
			this.rdbDisagree.BackColor = System.Drawing.Color.Transparent;
			this.rdbDisagree.Checked = true;
			this.rdbDisagree.Location = new System.Drawing.Point(216, 16);
			this.rdbDisagree.Name = "rdbDisagree";
			this.rdbDisagree.Size = new System.Drawing.Size(160, 24);
			this.rdbDisagree.TabIndex = 1;
			this.rdbDisagree.TabStop = true;
			this.rdbDisagree.CheckedChanged += new System.EventHandler(this.rdbDisagree_CheckedChanged);
			// 
			// rdbAgree
			// 
			this.rdbAgree.BackColor = System.Drawing.Color.Transparent;
			this.rdbAgree.Location = new System.Drawing.Point(24, 16);
			this.rdbAgree.Name = "rdbAgree";
			this.rdbAgree.Size = new System.Drawing.Size(176, 24);
			this.rdbAgree.TabIndex = 0;
			this.rdbAgree.CheckedChanged += new System.EventHandler(this.rdbAgree_CheckedChanged);
			// 
			// txtLicense
			// 
			this.txtLicense.Location = new System.Drawing.Point(192, 64);
			this.txtLicense.Multiline = true;
			this.txtLicense.Name = "txtLicense";
			this.txtLicense.ReadOnly = true;
			this.txtLicense.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtLicense.Size = new System.Drawing.Size(416, 192);
			this.txtLicense.TabIndex = 38;
			this.txtLicense.Text = "";
			// 
			// FrmLicense
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.txtLicense);
			this.Controls.Add(this.pnlAgree);
			this.Controls.Add(this.lblHead);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonInstall);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.imgButtonCancel);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmLicense";
			this.Text = "FrmLicense";
			this.Load += new System.EventHandler(this.FrmLicense_Load);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.imgButtonInstall, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.Controls.SetChildIndex(this.lblHead, 0);
			this.Controls.SetChildIndex(this.pnlAgree, 0);
			this.Controls.SetChildIndex(this.txtLicense, 0);
			this.pnlAgree.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
		#region Private Variables

			/// <summary>
			/// Set only by SetPrevious and shown again by the Back button.
			/// </summary>
			System.Windows.Forms.Form		frmPrevious;
			private FrmInstallProgress		frmCompleteObj; 
		
		#endregion

		#region Form Events
		private void FrmLicense_Load(object sender, System.EventArgs e)
		{
			// Disagree starts checked in the designer, so Install starts disabled; this keeps the
			// button in step with whichever option is checked when the form first appears.
			imgButtonInstall.Enabled = rdbAgree.Checked;
		}

		/// <summary>
		/// The two options share pnlAgree and exclude each other, so one switch fires both
		/// handlers; each acts only for the option being checked and ignores the one being cleared.
		/// </summary>
		private void rdbAgree_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rdbAgree.Checked)
				imgButtonInstall.Enabled = true;
		}

		private void rdbDisagree_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rdbDisagree.Checked)
				imgButtonInstall.Enabled = false;
		}
		#region ImgButton Events
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Yes closes this form, while No keeps it open and moves focus back to the Agree
			// option.
			if (DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Abort),
							GUIContext.objDefaultValues.InstallerVersionString,
							MessageBoxButtons.YesNo,MessageBoxIcon.Stop) == DialogResult.No)
				rdbAgree.Focus();
			else
				this.Close();
		}

		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			// The form is only hidden, so returning to it later keeps the license text and the
			// chosen option.
			this.Hide();
			frmPrevious.Show();
		}

		private void imgButtonInstall_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The progress form is created on the first click and reused afterwards;
				// ShowDialog blocks here, with this form hidden, until it closes.
				if (frmCompleteObj == null)
					frmCompleteObj = new FrmInstallProgress();

				this.Hide();
				frmCompleteObj.ShowDialog();
			}
			catch (Exception)
			{
			}
		}
		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}
		#endregion

		#endregion
		/// <summary>
		/// set previous form for back button.
		/// </summary>
		public void SetPrevious(System.Windows.Forms.Form frmPreviousForm)
		{
			frmPrevious = frmPreviousForm;
		}

	}
}
