/*
 * Shows a small localized dialog from which the user opens the profile editor for standard
 * applications or for bespoke applications, each as a modal dialog owned by the main window. The
 * constructor runs the designer layout first, then replaces its fixed texts and fonts with those
 * of the active language and skin, so every visible string comes from GUIContext.
 */
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmAppProfile : RoundForm
	{
		private ImgButton imgButtonCancel;
		private Label lblStdApp;
		private Label lblBespokApp;
		private ImgButton imgButtonModStd;
		private ImgButton imgButtonModBespok;
		private Label lblMsg;
		/// <summary>
		/// Stays null here, because InitializeComponent adds nothing to a container; Dispose checks
		/// for null before using it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public FrmAppProfile()
		{
			InitializeComponent();

			// Sets the title to the two localized strings joined by one space, in that order,
			// replacing the designer's "FrmAppProfile".
			Text = GUIContext.ActiveLang.getString(Common.Applications) + " " + GUIContext.ActiveLang.getString(Common.Profile_Manager);
			GUIFuncLib.initDialogImages(this, false);
			lblMsg.Font = GUIContext.ActiveSkin.FONTS_MESSAGE;
			lblMsg.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblMsg.Text = GUIContext.ActiveLang.getString(Common.SelAppProfileOption);
			// The chained assignment gives both sub-labels the same skin font object.
			lblStdApp.Font = lblBespokApp.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblStdApp.Text = GUIContext.ActiveLang.getString(Common.Standard) + " " + GUIContext.ActiveLang.getString(Common.Applications);
			lblBespokApp.Text = GUIContext.ActiveLang.getString(Common.Bespoke_Applications);

			// Each button is styled by initImgButton2 before its caption is set; the leading "&"
			// marks the following letter as the access key.
			GUIFuncLib.initImgButton2(imgButtonCancel);
			// The designer's "&Cancel" caption is replaced by the localized Close word, so the
			// button's text no longer matches its field name.
			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.Close);
			GUIFuncLib.initImgButton2(imgButtonModStd);
			imgButtonModStd.Caption = "&" + GUIContext.ActiveLang.getString(Common.Modify);
			GUIFuncLib.initImgButton2(imgButtonModBespok);
			// Puts "&" before every lowercase "o" of the localized word instead of at its start,
			// so this button's marker differs from the standard Modify button's; a translation
			// with no "o" gets no marker.
			imgButtonModBespok.Caption = GUIContext.ActiveLang.getString(Common.Modify).Replace("o", "&o");
		}

		/// <summary>
		/// Disposes the container only when called with disposing true and the container exists;
		/// base.Dispose runs in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The texts and fonts set here are placeholders that the constructor overwrites. Tab order
		/// runs through lblMsg at 3 up to Close at 8.
		/// </summary>
		private void InitializeComponent()
		{
            this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblStdApp = new System.Windows.Forms.Label();
            this.lblBespokApp = new System.Windows.Forms.Label();
            this.imgButtonModStd = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonModBespok = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.SuspendLayout();
            // 
            // imgButtonCancel
            // 
            this.imgButtonCancel.Caption = "&Cancel";
            this.imgButtonCancel.CaptionAtBottom = false;
            this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonCancel.ImageOff = null;
            this.imgButtonCancel.ImageOn = null;
            this.imgButtonCancel.Location = new System.Drawing.Point(256, 184);
            this.imgButtonCancel.Name = "imgButtonCancel";
            this.imgButtonCancel.ShowFocusRect = true;
            this.imgButtonCancel.Size = new System.Drawing.Size(96, 20);
            this.imgButtonCancel.TabIndex = 8;
            this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.Location = new System.Drawing.Point(24, 40);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(328, 40);
            this.lblMsg.TabIndex = 3;
            this.lblMsg.Text = "Please select which applications, you wish to modify.";
            // 
            // lblStdApp
            // 
            this.lblStdApp.Location = new System.Drawing.Point(40, 104);
            this.lblStdApp.Name = "lblStdApp";
            this.lblStdApp.Size = new System.Drawing.Size(184, 23);
            this.lblStdApp.TabIndex = 4;
            this.lblStdApp.Text = "Standard Applications";
            // 
            // lblBespokApp
            // 
            this.lblBespokApp.Location = new System.Drawing.Point(40, 136);
            this.lblBespokApp.Name = "lblBespokApp";
            this.lblBespokApp.Size = new System.Drawing.Size(184, 23);
            this.lblBespokApp.TabIndex = 6;
            this.lblBespokApp.Text = "Bespoke Applications";
            // 
            // imgButtonModStd
            // 
            this.imgButtonModStd.Caption = "Modify";
            this.imgButtonModStd.CaptionAtBottom = false;
            this.imgButtonModStd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonModStd.ImageOff = null;
            this.imgButtonModStd.ImageOn = null;
            this.imgButtonModStd.Location = new System.Drawing.Point(256, 104);
            this.imgButtonModStd.Name = "imgButtonModStd";
            this.imgButtonModStd.ShowFocusRect = true;
            this.imgButtonModStd.Size = new System.Drawing.Size(96, 20);
            this.imgButtonModStd.TabIndex = 5;
            this.imgButtonModStd.Click += new System.EventHandler(this.imgButtonModStd_Click);
            // 
            // imgButtonModBespok
            // 
            this.imgButtonModBespok.Caption = "Modify";
            this.imgButtonModBespok.CaptionAtBottom = false;
            this.imgButtonModBespok.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonModBespok.ImageOff = null;
            this.imgButtonModBespok.ImageOn = null;
            this.imgButtonModBespok.Location = new System.Drawing.Point(256, 136);
            this.imgButtonModBespok.Name = "imgButtonModBespok";
            this.imgButtonModBespok.ShowFocusRect = true;
            this.imgButtonModBespok.Size = new System.Drawing.Size(96, 20);
            this.imgButtonModBespok.TabIndex = 7;
            this.imgButtonModBespok.Click += new System.EventHandler(this.imgButtonModBespok_Click);
            // 
            // FrmAppProfile
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(384, 224);
            this.Controls.Add(this.imgButtonModBespok);
            this.Controls.Add(this.imgButtonModStd);
            this.Controls.Add(this.lblBespokApp);
            this.Controls.Add(this.lblStdApp);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.imgButtonCancel);
            this.DockPadding.Top = 24;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmAppProfile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmAppProfile";
            this.Load += new System.EventHandler(this.FrmAppProfile_Load);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
            this.Controls.SetChildIndex(this.lblMsg, 0);
            this.Controls.SetChildIndex(this.lblStdApp, 0);
            this.Controls.SetChildIndex(this.lblBespokApp, 0);
            this.Controls.SetChildIndex(this.imgButtonModStd, 0);
            this.Controls.SetChildIndex(this.imgButtonModBespok, 0);
            this.ResumeLayout(false);

        }
		#endregion

		private void FrmAppProfile_Load(object sender, EventArgs e)
		{
		}

		private void imgButtonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Builds a new editor on every click, so no form state carries over from an earlier
		/// opening.
		/// </summary>
		private void imgButtonModStd_Click(object sender, EventArgs e)
		{
			FrmStdAppProfile frm = new FrmStdAppProfile();
			// Blocks until the editor closes; the owner is the main form, not this dialog.
			frm.ShowDialog(GUIContext.SafariMainForm);
			// Needed because a form shown with ShowDialog is only hidden when it closes, not
			// disposed.
			frm.Dispose();

		}

		private void imgButtonModBespok_Click(object sender, EventArgs e)
		{
			FrmEditBespokApp frm = new FrmEditBespokApp(true);
			// Follows the same pattern as the standard editor: owned by the main form, then
			// disposed once ShowDialog returns.
			frm.ShowDialog(GUIContext.SafariMainForm);
			frm.Dispose();
		}
	}
}
