/*
 * Shows a password dialog that gates access to the toolkit on the main form. The constructor
 * builds the controls, then restyles them from the active skin and relabels them in the active
 * language. Clicking OK, or pressing Enter in the password box, compares the typed text with the
 * stored admin password. A match enables the toolkit and closes the dialog; a mismatch shows an
 * error and leaves the dialog open for another try.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	using Language;
	using SafariGUILib;
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for FrmAdminPwd.
	/// </summary>
	public class FrmAdminPwd : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private ImgButton imgButtonOk;
		private ImgButton imgButtonCancel;
		private Label lblPassword;
		private TextBox txtPassword;
		private Label lblMsg;

		public FrmAdminPwd()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Skin and language settings run after InitializeComponent, so they replace the
			// designer's fixed fonts and captions; run earlier, the designer values would
			// overwrite them.
			this.lblMsg.Font = GUIContext.ActiveSkin.FONTS_MESSAGE_2;
			this.lblMsg.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.lblPassword.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.txtPassword.Font = GUIContext.ActiveSkin.FONTS_DATA;
			this.imgButtonCancel.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			this.Text = GUIContext.ActiveLang.getString(Common.Administrator) + " " + GUIContext.ActiveLang.getString(Common.Password);

			GUIFuncLib.initDialogImages(this, false);
			GUIFuncLib.initImgButton2(this.imgButtonOk);
			GUIFuncLib.initImgButton2(this.imgButtonCancel);
			this.imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);
			this.imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.Cancel);
			this.lblPassword.Text = GUIContext.ActiveLang.getString(Common.Password);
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

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			//
			// lblMsg
			//
			this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.lblMsg.Location = new System.Drawing.Point(24, 32);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(408, 56);
			this.lblMsg.TabIndex = 3;
			this.lblMsg.Text = "This section is for Administrators only.  Please enter your Zafari password, to " +
				"access the Zafari Toolkit.";
			//
			// lblPassword
			//
			this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.lblPassword.Location = new System.Drawing.Point(64, 108);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(96, 23);
			this.lblPassword.TabIndex = 4;
			this.lblPassword.Text = "Password";
			//
			// txtPassword
			//
			this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.txtPassword.Location = new System.Drawing.Point(168, 108);
			this.txtPassword.MaxLength = 15;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(200, 22);
			this.txtPassword.TabIndex = 5;
			this.txtPassword.Text = "";
			this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
			//
			// imgButtonOk
			//
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(210, 168);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(96, 20);
			this.imgButtonOk.TabIndex = 6;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			this.imgButtonOk.Load += new System.EventHandler(this.imgButtonOk_Load);
			//
			// imgButtonCancel
			//
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(319, 168);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(96, 20);
			this.imgButtonCancel.TabIndex = 7;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			//
			// FrmAdminPwd
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(456, 208);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.lblMsg);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmAdminPwd";
			this.Text = "FrmAdminPwd";
			this.Controls.SetChildIndex(this.lblMsg, 0);
			this.Controls.SetChildIndex(this.lblPassword, 0);
			this.Controls.SetChildIndex(this.txtPassword, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void imgButtonOk_Click(object sender, EventArgs e)
		{
			// The check is an exact, case-sensitive string match, with no trimming of the typed
			// text.
			string strAdminPwd = AppData.readKey("KeyAdminPassword");

			if (strAdminPwd == this.txtPassword.Text)
			{
				GUIContext.SafariMainForm.enableToolKit(true);
				this.Close();
			}
			else
			{
				DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.MismatchedPwd),
					GUIContext.ActiveLang.getString(Common.Administrator) + " " + GUIContext.ActiveLang.getString(Common.Password),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Closes without calling enableToolKit, so this dialog leaves the toolkit state as it was.
		/// </summary>
		private void imgButtonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void txtPassword_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter reuses the OK handler, so submitting from the keyboard goes through the same
			// check and close path.
			if (e.KeyCode == Keys.Enter)
				imgButtonOk_Click(this, new EventArgs());
		}

		private void imgButtonOk_Load(object sender, EventArgs e)
		{
		}
	}
}
