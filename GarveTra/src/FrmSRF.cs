/*
 * Shows a wizard page with a yes/no choice, styled from the shared skin and language like the
 * other pages. Next stores the answer as the string "true" or "false" in installer config entry
 * 26. It then hides this page and opens FrmAct modally, handing this page to it through
 * FrmAct.SetPrevious. Back hides the page and re-shows whatever form was given to SetPrevious, so
 * that call has to come before Back is used. Cancel asks for confirmation and, once confirmed,
 * hides the page and shows FrmConfigDone.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmSRF.
	/// </summary>
	public class FrmSRF : RoundForm
	{
		private ImgButton imgButtonHelp;
		private ImgButton imgButtonNext;
		private ImgButton imgButtonBack;
		private ImgButton imgButtonCancel;
		private Label lblHead;
		private System.Windows.Forms.Panel pnlAgree;
		private System.Windows.Forms.RadioButton rdbNo;
		private System.Windows.Forms.RadioButton rdbYes;
		/// <summary>
		/// This is set only through SetPrevious and stays null until that call is made.
		/// </summary>
		private Form frmPrevious;
		/// <summary>
		/// FrmAct is created on the first Next and reused after that, so going back and then
		/// forward again shows the same FrmAct instance.
		/// </summary>
		private FrmAct frmActObj;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Every caption comes from the active language and every font and color from the active
		/// skin, so GUIContext must be ready before this constructor runs.
		/// </summary>
		public FrmSRF()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Common GUI setting for all screens
            GUIFuncLib.initDialogImages(this, true);
            this.CenterToScreen();
            this.Text = GUIContext.objDefaultValues.InstallerVersionString;

            GUIFuncLib.initImgButton(imgButtonCancel);
            imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
            GUIFuncLib.initImgButton(imgButtonBack);
            imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);
            GUIFuncLib.initImgButton(imgButtonNext);
            imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);
            GUIFuncLib.initImgButton(imgButtonHelp);
            imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);

            lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
            lblHead.Text = GUIContext.ActiveLang.getString(Common.Salesforce);
            
            rdbYes.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            rdbYes.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
            rdbYes.Text = GUIContext.ActiveLang.getString(Common.Yes);
            
            rdbNo.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            rdbNo.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;            
            rdbNo.Text = GUIContext.ActiveLang.getString(Common.No);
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
            this.pnlAgree = new System.Windows.Forms.Panel();
            this.rdbNo = new System.Windows.Forms.RadioButton();
            this.rdbYes = new System.Windows.Forms.RadioButton();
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
            this.imgButtonHelp.TabIndex = 55;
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
            this.imgButtonNext.TabIndex = 57;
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
            this.imgButtonBack.TabIndex = 56;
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
            this.imgButtonCancel.TabIndex = 54;
            this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
            // 
            // lblHead
            // 
            this.lblHead.BackColor = System.Drawing.Color.Transparent;
            this.lblHead.Location = new System.Drawing.Point(192, 40);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(384, 64);
            this.lblHead.TabIndex = 53;
            this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlAgree
            // 
            this.pnlAgree.BackColor = System.Drawing.Color.Transparent;
            this.pnlAgree.Controls.Add(this.rdbNo);
            this.pnlAgree.Controls.Add(this.rdbYes);
            this.pnlAgree.Location = new System.Drawing.Point(184, 144);
            this.pnlAgree.Name = "pnlAgree";
            this.pnlAgree.Size = new System.Drawing.Size(144, 128);
            this.pnlAgree.TabIndex = 58;
            // 
            // rdbNo
            // 
            this.rdbNo.BackColor = System.Drawing.Color.Transparent;
            this.rdbNo.Location = new System.Drawing.Point(8, 80);
            this.rdbNo.Name = "rdbNo";
            this.rdbNo.Size = new System.Drawing.Size(112, 24);
            this.rdbNo.TabIndex = 1;
            this.rdbNo.CheckedChanged += new System.EventHandler(this.rdbNo_CheckedChanged);
            // 
            // rdbYes
            // 
            this.rdbYes.BackColor = System.Drawing.Color.Transparent;
            this.rdbYes.Checked = true;
            this.rdbYes.Location = new System.Drawing.Point(8, 16);
            this.rdbYes.Name = "rdbYes";
            this.rdbYes.Size = new System.Drawing.Size(112, 24);
            this.rdbYes.TabIndex = 0;
            this.rdbYes.TabStop = true;
            this.rdbYes.CheckedChanged += new System.EventHandler(this.rdbYes_CheckedChanged);
            // 
            // FrmSRF
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(635, 400);
            this.Controls.Add(this.imgButtonHelp);
            this.Controls.Add(this.imgButtonNext);
            this.Controls.Add(this.imgButtonBack);
            this.Controls.Add(this.imgButtonCancel);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.pnlAgree);
            this.DockPadding.Top = 22;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmSRF";
            this.Text = "FrmSRF";
            this.Load += new System.EventHandler(this.FrmSRF_Load);
            this.Controls.SetChildIndex(this.pnlAgree, 0);
            this.Controls.SetChildIndex(this.lblHead, 0);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
            this.Controls.SetChildIndex(this.imgButtonBack, 0);
            this.Controls.SetChildIndex(this.imgButtonNext, 0);
            this.Controls.SetChildIndex(this.imgButtonHelp, 0);
            this.pnlAgree.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		
		private void FrmSRF_Load(object sender, System.EventArgs e)
		{
		
		}

		private void rdbYes_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void rdbNo_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// A No answer keeps this page open and focuses the checked option. Any other result
			// hides the page and shows FrmConfigDone modally, so this handler returns only after
			// that form closes.
			if(DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AbortConfig), GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,MessageBoxIcon.Stop) == System.Windows.Forms.DialogResult.No)
			{
				if(rdbNo.Checked)
					rdbNo.Focus();
				else
					rdbYes.Focus();
			}
			else
			{
				Hide();
				FrmConfigDone objFrmConfigDone = new FrmConfigDone();
				objFrmConfigDone.ShowDialog();
				objFrmConfigDone.Dispose();
			}
		}

		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{					
			Hide();
			// Hiding this page before showing the previous one keeps only one page visible at a
			// time.
			frmPrevious.Show();
		}

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				// rdbYes starts checked and both radio buttons share pnlAgree, so one of the two
				// strings is always written.
				if (rdbYes.Checked)
					GUIContext.objInstallerConfig[26].PropertyValue = "true";
				else if(rdbNo.Checked)
					GUIContext.objInstallerConfig[26].PropertyValue = "false";
				
				Hide();
				if(frmActObj == null)
					frmActObj = new FrmAct();
				// This page is handed to FrmAct before ShowDialog, which blocks here until FrmAct
				// closes, with this form as its owner.
				frmActObj.SetPrevious(this);
				frmActObj.ShowDialog(this);
			}
			catch(Exception ex)
			{
				ex.ToString();
			}
		}

		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}
				
		/// <summary>
		/// Stores the form that Back shows again; the value is not checked for null.
		/// </summary>
		public void SetPrevious(Form frmPreviousForm)

		{
			frmPrevious = frmPreviousForm;
		}
	}
}
