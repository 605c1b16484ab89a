/*
 * Lets the user choose where to install, either the Program Files folder or another existing
 * folder, and saves that choice in installer configuration entry 9, which later pages use as the
 * install root. Load fills in the default path and preselects Other when a different folder was
 * saved earlier. Next checks the choice, saves it, hides this page and opens the system-check page
 * modally. Back hides this page and shows whatever form was handed to SetPrevious.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;


namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmInstallFolder.
	/// </summary>
	public class FrmInstallFolder : RoundForm
	{
        private ImgButton imgButtonHelp;
        private ImgButton imgButtonNext;
        private ImgButton imgButtonBack;
        private ImgButton imgButtonCancel;
        private Label lblHead;
        private System.Windows.Forms.TextBox txtDefault;
        private System.Windows.Forms.TextBox txtOther;
        private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBrowse;
		/// <summary>
		/// Created with the form and reused on every Browse, so it opens at the path set just
		/// before each ShowDialog.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
		private String folderName;
		/// <summary>
		/// Set only through SetPrevious; Back calls Show on it, so SetPrevious must run before the
		/// user can press Back.
		/// </summary>
		System.Windows.Forms.Form frmPrevious;
		private System.Windows.Forms.RadioButton rdbOther;
		private System.Windows.Forms.RadioButton rdbDefault;
        /// <summary>
        /// Created on the first Next and kept, so going Back and then Next again shows the same
        /// system-check page with its state intact.
        /// </summary>
        FrmSystemCheck frmSystemObj = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmInstallFolder()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Captions, fonts and colours come from the active language and skin, so this page
			// follows whatever language and skin are current when it is built.
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;
			GUIFuncLib.initImgButton(this.imgButtonCancel);
			this.imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			GUIFuncLib.initImgButton(this.imgButtonBack);
			this.imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);
			GUIFuncLib.initImgButton(this.imgButtonNext);
			this.imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);
			GUIFuncLib.initImgButton(this.imgButtonHelp);
			this.imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);
			GUIFuncLib.initImgButton(this.imgButtonBrowse);
			this.imgButtonBrowse.Caption = GUIContext.ActiveLang.getString(Common.Browse);
			this.lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.lblHead.Text=GUIContext.ActiveLang.getString(Common.Select_Folder); 
			this.rdbDefault.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.rdbDefault.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.rdbDefault.Text=GUIContext.ActiveLang.getString(Common.Default);
			this.rdbOther.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.rdbOther.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.rdbOther.Text=GUIContext.ActiveLang.getString(Common.Other);
			GUIFuncLib.initDialogImages(this, true);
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
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.txtDefault = new System.Windows.Forms.TextBox();
			this.txtOther = new System.Windows.Forms.TextBox();
			this.imgButtonBrowse = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.rdbOther = new System.Windows.Forms.RadioButton();
			this.rdbDefault = new System.Windows.Forms.RadioButton();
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
			this.imgButtonHelp.TabIndex = 32;
			this.imgButtonHelp.Click += new System.EventHandler(this.imgButtonHelp_Click);
			// 
			// imgButtonNext
			// 
			this.imgButtonNext.AutoSize = false;
			this.imgButtonNext.Caption = "";
			this.imgButtonNext.CaptionAtBottom = false;
			this.imgButtonNext.ImageOff = null;
			this.imgButtonNext.ImageOn = null;
			this.imgButtonNext.Location = new System.Drawing.Point(496, 360);
			this.imgButtonNext.Name = "imgButtonNext";
			this.imgButtonNext.ShowFocusRect = false;
			this.imgButtonNext.Size = new System.Drawing.Size(80, 24);
			this.imgButtonNext.TabIndex = 31;
			this.imgButtonNext.Click += new System.EventHandler(this.imgButtonNext_Click);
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
			this.imgButtonBack.TabIndex = 30;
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
			this.imgButtonCancel.TabIndex = 29;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(240, 64);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(368, 24);
			this.lblHead.TabIndex = 28;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDefault
			// 
			this.txtDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDefault.AutoSize = false;
			this.txtDefault.Location = new System.Drawing.Point(352, 120);
			this.txtDefault.Name = "txtDefault";
			this.txtDefault.ReadOnly = true;
			this.txtDefault.Size = new System.Drawing.Size(184, 24);
			this.txtDefault.TabIndex = 33;
			this.txtDefault.Text = "";
			// 
			// txtOther
			// 
			this.txtOther.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtOther.AutoSize = false;
			this.txtOther.Location = new System.Drawing.Point(352, 160);
			this.txtOther.Name = "txtOther";
			this.txtOther.Size = new System.Drawing.Size(184, 24);
			this.txtOther.TabIndex = 34;
			this.txtOther.Text = "";
			// 
			// imgButtonBrowse
			// 
			this.imgButtonBrowse.AutoSize = false;
			this.imgButtonBrowse.Caption = "";
			this.imgButtonBrowse.CaptionAtBottom = false;
			this.imgButtonBrowse.ImageOff = null;
			this.imgButtonBrowse.ImageOn = null;
			this.imgButtonBrowse.Location = new System.Drawing.Point(544, 160);
			this.imgButtonBrowse.Name = "imgButtonBrowse";
			this.imgButtonBrowse.ShowFocusRect = false;
			this.imgButtonBrowse.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBrowse.TabIndex = 35;
			this.imgButtonBrowse.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// rdbOther
			// 
			this.rdbOther.BackColor = System.Drawing.Color.Transparent;
			this.rdbOther.Location = new System.Drawing.Point(248, 160);
			this.rdbOther.Name = "rdbOther";
			this.rdbOther.Size = new System.Drawing.Size(88, 24);
			this.rdbOther.TabIndex = 41;
			this.rdbOther.Text = "Other";
			this.rdbOther.CheckedChanged += new System.EventHandler(this.rdbOther_CheckedChanged);
			// 
			// rdbDefault
			// 
			this.rdbDefault.BackColor = System.Drawing.Color.Transparent;
			this.rdbDefault.Checked = true;
			this.rdbDefault.Location = new System.Drawing.Point(248, 120);
			this.rdbDefault.Name = "rdbDefault";
			this.rdbDefault.Size = new System.Drawing.Size(88, 24);
			this.rdbDefault.TabIndex = 40;
			this.rdbDefault.TabStop = true;
			this.rdbDefault.Text = "Default";
			this.rdbDefault.CheckedChanged += new System.EventHandler(this.rdbDefault_CheckedChanged);
			// 
			// FrmInstallFolder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.rdbOther);
			this.Controls.Add(this.rdbDefault);
			this.Controls.Add(this.imgButtonBrowse);
			this.Controls.Add(this.txtOther);
			this.Controls.Add(this.txtDefault);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonNext);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.lblHead);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmInstallFolder";
			this.Text = "FrmInstallFolder";
			this.Load += new System.EventHandler(this.FrmInstallFolder_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmInstallFolder_Load(object sender, System.EventArgs e)
		{
			// Browse starts disabled because Default is checked by default; a Default choice needs
			// no folder picker.
			this.CenterToScreen();
			this.imgButtonBrowse.Enabled = false;
			txtDefault.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
			// A host without a Program Files folder (Mono on Linux gives "") installs into the user's local application data.
			if(txtDefault.Text.Length == 0)
				txtDefault.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
			rdbDefault.Checked = true;
			// A saved folder that is non-empty and not the default means a custom folder was
			// chosen before, so Other is preselected and shows that path.
			if(GUIContext.objInstallerConfig[9].PropertyValue.Length > 0 && GUIContext.objInstallerConfig[9].PropertyValue!=txtDefault.Text)
			{
				txtOther.Enabled = true;
				rdbOther.Checked = true;
				txtOther.Text = GUIContext.objInstallerConfig[9].PropertyValue;					
			}
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Yes closes this page and No keeps the user here with focus on the default path box.
			if (DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Abort),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,MessageBoxIcon.Error) == DialogResult.No)
				txtDefault.Focus();
			else
				this.Close();
		}

		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			// The page is only hidden, so its radio buttons and text keep their values if the user
			// returns.
			this.Hide();
			frmPrevious.Show();
		}

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			// Other needs a non-blank path that already exists; either failure shows the same
			// invalid-directory message and the page stays open.
			if(rdbOther.Checked && txtOther.Text.Trim().Length == 0)
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Invalid_Directory),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if(rdbOther.Checked && Directory.Exists(txtOther.Text.Trim())==false)
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Invalid_Directory),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				// The chosen path is written back to entry 9 before the next page opens, so later
				// pages read the new folder.
				if(rdbDefault.Checked) 
					GUIContext.objInstallerConfig[9].PropertyValue = txtDefault.Text;
				else if(rdbOther.Checked) 
					GUIContext.objInstallerConfig[9].PropertyValue = txtOther.Text.Trim();
		
				this.Hide();
				if(frmSystemObj == null)
					frmSystemObj = new FrmSystemCheck();
				// Registering this page as the previous one lets the system-check page's Back
				// return here.
				frmSystemObj.SetPrevious(this);
				frmSystemObj.ShowDialog(this);
			}
		}

		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}

		private void imgButtonBrowse_Click(object sender, System.EventArgs e)
		{
			// With the new-folder button hidden, the dialog can only return a folder that already
			// exists, which matches the Directory.Exists check in Next.
			folderBrowserDialog1.ShowNewFolderButton = false;
			string strPath="";

			strPath = txtOther.Text;
			// An empty Other box opens the dialog at Program Files; otherwise it opens at the
			// typed path. Cancelling leaves the box unchanged.
			if(txtOther.Text.Length == 0)
				strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
			
			folderBrowserDialog1.SelectedPath = strPath;
			DialogResult Result = folderBrowserDialog1.ShowDialog();
			if (Result == DialogResult.OK)
			{
				folderName = folderBrowserDialog1.SelectedPath;
				txtOther.Text = folderName;
			}
		}

		private void rdbDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			this.imgButtonBrowse.Enabled = !rdbDefault.Checked;
			this.txtOther.Text = "";
			this.txtOther.ReadOnly = rdbDefault.Checked;
		}

		public void SetPrevious(Form frmPreviousForm)
		{
			frmPrevious = frmPreviousForm;
		}

		private void rdbOther_CheckedChanged(object sender, System.EventArgs e)
		{
			imgButtonBrowse.Enabled = rdbOther.Checked;
		}
	}
}
