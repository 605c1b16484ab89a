/*
 * Builds a two-question security check: the constructor styles the controls from the active skin
 * and fills in captions from the active language. The question labels come from keys stored in
 * AppData and translated by the active language. On OK, both typed answers are compared with
 * answers stored in AppData. Only a full match closes the form with DialogResult.OK, which the
 * caller reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

using Microsoft;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmForgetPwd.
	/// </summary>
	public class FrmForgetPwd : RoundForm
	{		
		private ImgButton imgButtonCancel;
		private ImgButton imgButtonOk;
		private Label lblQ1;
		private Label lblA1;
		private Label lblA2;
		private Label lblQ2;
		private Label lblQuestion1;
		private TextBox txtA1;
		private TextBox txtA2;
		private Label lblQuestion2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because it assigns designer fonts and texts that the
		/// following lines override.
		/// </summary>
		public FrmForgetPwd()
		{			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = GUIContext.ActiveLang.getString(Common.ForgotPwd);

			GUIFuncLib.initDialogImages(this, false);

			lblQ1.Font = lblQ2.Font = lblA1.Font = lblA2.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblQuestion1.Font = lblQuestion2.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtA1.Font = txtA2.Font = GUIContext.ActiveSkin.FONTS_DATA;

			// The "&" prefix makes the first letter of the localized caption the button's Alt
			// access key.
			imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Ok);
			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Cancel);
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			lblQ1.Text = GUIContext.ActiveLang.getString(Common.Question) + "1";
			lblQ2.Text = GUIContext.ActiveLang.getString(Common.Question) + "2";
			lblA1.Text = GUIContext.ActiveLang.getString(Common.Answer);
            lblA2.Text = GUIContext.ActiveLang.getString(Common.Answer);
			// The stored value is a language key rather than question text, so the question shows
			// in the current language.
			lblQuestion1.Text = GUIContext.ActiveLang.getString(AppData.readKey("KeyQuestion1"));
			lblQuestion2.Text = GUIContext.ActiveLang.getString(AppData.readKey("KeyQuestion2"));
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
            this.lblQ1 = new System.Windows.Forms.Label();
            this.lblA1 = new System.Windows.Forms.Label();
            this.lblA2 = new System.Windows.Forms.Label();
            this.lblQ2 = new System.Windows.Forms.Label();
            this.lblQuestion1 = new System.Windows.Forms.Label();
            this.txtA1 = new System.Windows.Forms.TextBox();
            this.txtA2 = new System.Windows.Forms.TextBox();
            this.lblQuestion2 = new System.Windows.Forms.Label();
            this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.SuspendLayout();
            // 
            // lblQ1
            // 
            this.lblQ1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblQ1.Location = new System.Drawing.Point(32, 48);
            this.lblQ1.Name = "lblQ1";
            this.lblQ1.Size = new System.Drawing.Size(96, 16);
            this.lblQ1.TabIndex = 3;
            this.lblQ1.Text = "Question 1";
            // 
            // lblA1
            // 
            this.lblA1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblA1.Location = new System.Drawing.Point(32, 72);
            this.lblA1.Name = "lblA1";
            this.lblA1.Size = new System.Drawing.Size(96, 16);
            this.lblA1.TabIndex = 5;
            this.lblA1.Text = "Answer";
            // 
            // lblA2
            // 
            this.lblA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblA2.Location = new System.Drawing.Point(32, 120);
            this.lblA2.Name = "lblA2";
            this.lblA2.Size = new System.Drawing.Size(96, 16);
            this.lblA2.TabIndex = 9;
            this.lblA2.Text = "Answer";
            // 
            // lblQ2
            // 
            this.lblQ2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblQ2.Location = new System.Drawing.Point(32, 96);
            this.lblQ2.Name = "lblQ2";
            this.lblQ2.Size = new System.Drawing.Size(96, 16);
            this.lblQ2.TabIndex = 7;
            this.lblQ2.Text = "Question 2";
            // 
            // lblQuestion1
            // 
            this.lblQuestion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblQuestion1.Location = new System.Drawing.Point(136, 48);
            this.lblQuestion1.Name = "lblQuestion1";
            this.lblQuestion1.Size = new System.Drawing.Size(272, 16);
            this.lblQuestion1.TabIndex = 4;
            this.lblQuestion1.Text = "...";
            // 
            // txtA1
            // 
            this.txtA1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtA1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtA1.Location = new System.Drawing.Point(136, 64);
            this.txtA1.Name = "txtA1";
            this.txtA1.PasswordChar = '*';
            this.txtA1.Size = new System.Drawing.Size(200, 22);
            this.txtA1.TabIndex = 6;
            this.txtA1.Text = "";
            this.txtA1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtA1_KeyDown);
            // 
            // txtA2
            // 
            this.txtA2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtA2.Location = new System.Drawing.Point(136, 112);
            this.txtA2.Name = "txtA2";
            this.txtA2.PasswordChar = '*';
            this.txtA2.Size = new System.Drawing.Size(200, 22);
            this.txtA2.TabIndex = 10;
            this.txtA2.Text = "";
            this.txtA2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtA2_KeyDown);
            // 
            // lblQuestion2
            // 
            this.lblQuestion2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblQuestion2.Location = new System.Drawing.Point(136, 96);
            this.lblQuestion2.Name = "lblQuestion2";
            this.lblQuestion2.Size = new System.Drawing.Size(272, 16);
            this.lblQuestion2.TabIndex = 8;
            this.lblQuestion2.Text = "...";
            // 
            // imgButtonCancel
            // 
            this.imgButtonCancel.Caption = "&Cancel";
            this.imgButtonCancel.CaptionAtBottom = false;
            this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imgButtonCancel.ImageOff = null;
            this.imgButtonCancel.ImageOn = null;
            this.imgButtonCancel.Location = new System.Drawing.Point(280, 152);
            this.imgButtonCancel.Name = "imgButtonCancel";
            this.imgButtonCancel.ShowFocusRect = true;
            this.imgButtonCancel.Size = new System.Drawing.Size(96, 20);
            this.imgButtonCancel.TabIndex = 12;
            this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
            // 
            // imgButtonOk
            // 
            this.imgButtonOk.Caption = "&OK";
            this.imgButtonOk.CaptionAtBottom = false;
            this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imgButtonOk.ImageOff = null;
            this.imgButtonOk.ImageOn = null;
            this.imgButtonOk.Location = new System.Drawing.Point(96, 152);
            this.imgButtonOk.Name = "imgButtonOk";
            this.imgButtonOk.ShowFocusRect = true;
            this.imgButtonOk.Size = new System.Drawing.Size(96, 20);
            this.imgButtonOk.TabIndex = 11;
            this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
            // 
            // FrmForgetPwd
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(448, 240);
            this.Controls.Add(this.imgButtonOk);
            this.Controls.Add(this.imgButtonCancel);
            this.Controls.Add(this.txtA2);
            this.Controls.Add(this.lblQuestion2);
            this.Controls.Add(this.txtA1);
            this.Controls.Add(this.lblQuestion1);
            this.Controls.Add(this.lblA2);
            this.Controls.Add(this.lblQ2);
            this.Controls.Add(this.lblA1);
            this.Controls.Add(this.lblQ1);
            this.DockPadding.Top = 24;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmForgetPwd";
            this.Text = "FrmForgetPwd";
            this.Controls.SetChildIndex(this.lblQ1, 0);
            this.Controls.SetChildIndex(this.lblA1, 0);
            this.Controls.SetChildIndex(this.lblQ2, 0);
            this.Controls.SetChildIndex(this.lblA2, 0);
            this.Controls.SetChildIndex(this.lblQuestion1, 0);
            this.Controls.SetChildIndex(this.txtA1, 0);
            this.Controls.SetChildIndex(this.lblQuestion2, 0);
            this.Controls.SetChildIndex(this.txtA2, 0);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
            this.Controls.SetChildIndex(this.imgButtonOk, 0);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Comparison is exact and case-sensitive, and both answers must match; no field is cleared
        /// on failure.
        /// </summary>
        private void imgButtonOk_Click(object sender, System.EventArgs e)
        {
			
			//check values against app keys
			if (txtA1.Text != AppData.readKey("KeyAnswer1") ||
				txtA2.Text != AppData.readKey("KeyAnswer2"))
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseEnterValidAnswers),
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				txtA1.Focus();
				return;
			}

			// Setting DialogResult before Close is what the ShowDialog caller receives.
			this.DialogResult = DialogResult.OK;
			this.Close();
        }

        /// <summary>
        /// Enter sends a Tab, so focus follows TabIndex order: from txtA1 (6) to txtA2 (10).
        /// </summary>
        private void txtA1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			if (e.KeyCode == Keys.Enter)
                SendKeys.Send("{TAB}");
        }

        private void txtA2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			// Here the Tab moves focus from txtA2 (10) to the OK button (11).
			if (e.KeyCode == Keys.Enter)
                SendKeys.Send("{TAB}");
        }
		
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

	}
}
