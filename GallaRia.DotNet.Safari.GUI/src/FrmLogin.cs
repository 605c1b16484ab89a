/*
 * The user login that Main shows before the main window when FlagUserPassword is set. The user
 * name and password typed are compared with KeyUserName and KeyPassword, which FrmChPwd writes.
 * Only a match closes the form with DialogResult.OK; Cancel, or closing the window, gives
 * DialogResult.Cancel, which ends start-up. The forgotten-password link opens FrmForgetPwd, whose
 * two security answers stand in for the password; it is offered only when a question was set.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	using Language;
	using SafariGUILib;
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Reports the login outcome only through DialogResult, which is set by OK, by Cancel or by the
	/// forgotten-password dialog.
	/// </summary>
	public class FrmLogin : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private ImgButton imgButtonOk;
		private ImgButton imgButtonCancel;
		private Label lblUserName;
		private TextBox txtUserName;
		private Label lblPassword;
		private TextBox txtPassword;
		private LinkLabel linkLblForgotPwd;

		public FrmLogin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Skin fonts replace the fonts the designer set; the OK button's font is not set here.
			this.lblUserName.Font = this.lblPassword.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.txtUserName.Font = this.txtPassword.Font = GUIContext.ActiveSkin.FONTS_DATA;
			this.linkLblForgotPwd.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.imgButtonCancel.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			this.Text = GUIContext.ActiveLang.getString(Common.Login);

			GUIFuncLib.initDialogImages(this, false);
			GUIFuncLib.initImgButton2(this.imgButtonOk);
			GUIFuncLib.initImgButton2(this.imgButtonCancel);
			this.imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);
			this.imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.Cancel);
			this.lblUserName.Text = GUIContext.ActiveLang.getString(Common.UserName);
			this.lblPassword.Text = GUIContext.ActiveLang.getString(Common.Password);
			this.linkLblForgotPwd.Text = GUIContext.ActiveLang.getString(Common.ForgotPwd);
			this.linkLblForgotPwd.Visible = AppData.readKey("KeyQuestion1") != "" || AppData.readKey("KeyQuestion2") != "";
			// The stored user name is filled in, so usually only the password has to be typed.
			this.txtUserName.Text = AppData.readKey("KeyUserName");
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

		/// <summary>
		/// Stays null unless designer components are added, which is why Dispose checks it before
		/// disposing.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.linkLblForgotPwd = new System.Windows.Forms.LinkLabel();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			//
			// lblUserName
			//
			this.lblUserName.Location = new System.Drawing.Point(48, 48);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(112, 23);
			this.lblUserName.TabIndex = 1;
			this.lblUserName.Text = "User Name";
			//
			// txtUserName
			//
			this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUserName.Location = new System.Drawing.Point(168, 48);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(200, 22);
			this.txtUserName.TabIndex = 2;
			this.txtUserName.Text = "";
			this.txtUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUserName_KeyDown);
			//
			// lblPassword
			//
			this.lblPassword.Location = new System.Drawing.Point(48, 84);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(112, 23);
			this.lblPassword.TabIndex = 3;
			this.lblPassword.Text = "Password";
			//
			// txtPassword
			//
			this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPassword.Location = new System.Drawing.Point(168, 84);
			this.txtPassword.MaxLength = 15;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(200, 22);
			this.txtPassword.TabIndex = 4;
			this.txtPassword.Text = "";
			this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
			//
			// linkLblForgotPwd
			//
			this.linkLblForgotPwd.Location = new System.Drawing.Point(168, 116);
			this.linkLblForgotPwd.Name = "linkLblForgotPwd";
			this.linkLblForgotPwd.Size = new System.Drawing.Size(200, 20);
			this.linkLblForgotPwd.TabIndex = 7;
			this.linkLblForgotPwd.TabStop = true;
			this.linkLblForgotPwd.Text = "Forgot password?";
			this.linkLblForgotPwd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblForgotPwd_LinkClicked);
			//
			// imgButtonOk
			//
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(210, 152);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(96, 20);
			this.imgButtonOk.TabIndex = 5;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			//
			// imgButtonCancel
			//
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(319, 152);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(96, 20);
			this.imgButtonCancel.TabIndex = 6;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			//
			// FrmLogin
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(456, 192);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.linkLblForgotPwd);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.lblUserName);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmLogin";
			this.Text = "FrmLogin";
			this.Controls.SetChildIndex(this.lblUserName, 0);
			this.Controls.SetChildIndex(this.txtUserName, 0);
			this.Controls.SetChildIndex(this.lblPassword, 0);
			this.Controls.SetChildIndex(this.txtPassword, 0);
			this.Controls.SetChildIndex(this.linkLblForgotPwd, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void imgButtonOk_Click(object sender, EventArgs e)
		{
			// Both comparisons use string ==, so they are exact and case-sensitive, and both must
			// match for the form to return OK.
			if (this.txtUserName.Text == AppData.readKey("KeyUserName")
				&& this.txtPassword.Text == AppData.readKey("KeyPassword"))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseEnterValidLogin),
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Only the password box is cleared on failure, so the user can retry without
				// retyping the name.
				this.txtPassword.Text = "";
				this.txtPassword.Focus();
			}
		}

		private void imgButtonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void linkLblForgotPwd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			FrmForgetPwd objFrmForgetPwd = new FrmForgetPwd();
			objFrmForgetPwd.StartPosition = FormStartPosition.CenterParent;
			// The answer dialog is modal and owned by this form; any result other than OK leaves
			// the login open for another try.
			if (objFrmForgetPwd.ShowDialog(this) == DialogResult.OK)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Enter moves from the name box to the password box rather than submitting.
		/// </summary>
		private void txtUserName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				this.txtPassword.Focus();
		}

		private void txtPassword_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the password box runs the same check as clicking OK; the handler ignores
			// sender, so passing the form instead of the button changes nothing.
			if (e.KeyCode == Keys.Enter)
				imgButtonOk_Click(this, new EventArgs());
		}
	}
}
