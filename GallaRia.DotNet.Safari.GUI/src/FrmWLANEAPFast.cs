/*
 * Shows the EAP-FAST settings dialog. The user either lets credentials be prompted for, or enters
 * a user name, password and domain. The user can also tick automatic PAC provisioning and CCKM
 * fast roaming. The constructor builds the controls, localises captions and skins fonts, and
 * starts with the credential boxes disabled to match the checked prompt option. Switching the
 * radio buttons runs radbtnPromptUser_CheckedChanged, which enables or disables the boxes and
 * clears them. OK closes with DialogResult.OK only when IsValid passes; Cancel or any other close
 * leaves the preset Cancel result.
 */
#region -------- Using Directives ----------

using System;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

#endregion

namespace GallaRia.DotNet.Safari.GUI
{
    /// <summary>
    /// Derives from RoundForm, and the constructor passes the whole form to
    /// GUIFuncLib.initDialogImages, so styling comes from that library and the skin rather than
    /// only from the designer values below.
    /// </summary>
    public class FrmWLANEAPFast : RoundForm
    {
        #region -------- Declaration Part ----------

        private CheckBox chkCCKM;
        private ImgButton imgButtonCancel;
        private ImgButton imgButtonOk;
        private TextBox txtDomain;
        private Label lblDomain;
        private TextBox txtPassword;
        private Label lblPassword;
        /// <summary>
        /// All three credential boxes get a 50-character MaxLength in InitializeComponent; IsValid
        /// trims only for its check, so leading or trailing spaces stay in Text.
        /// </summary>
        private TextBox txtUserName;
        private Label lblUserName;
        private ImgButton imgButtonSel;
        private RadioButton radbtnUseSpecUser;
        private CheckBox chkAutoPAC;
        private RadioButton radbtnPromptUser;
        private Label lblPACAuthority;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region -------- Internal Methods and Properties ----------

        /// <summary>
        /// InitializeComponent has to run first, because every later statement uses controls it
        /// creates and would throw on null fields otherwise.
        /// </summary>
        public FrmWLANEAPFast()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
            // Preset to Cancel so that closing the dialog any way other than a valid OK reports
            // Cancel to the caller.
            base.DialogResult = DialogResult.Cancel;
            this.Text = "EAP-FAST";
            GUIFuncLib.initDialogImages(this, true);
            // Button captions and the three field labels come from the active language, while the
            // radio and checkbox texts set further down are fixed English strings that do not
            // change with language.
            imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
            imgButtonOk.Caption = GUIContext.ActiveLang.getString(Common.Ok);
            imgButtonSel.Caption = GUIContext.ActiveLang.getString(Common.Select);
            GUIFuncLib.initImgButton2(imgButtonCancel);
            GUIFuncLib.initImgButton2(imgButtonOk);
            GUIFuncLib.initImgButton2(imgButtonSel);
            // The chained assignment is evaluated right to left, so all eight controls receive the
            // same skin font object, and the designer fonts are discarded.
            chkAutoPAC.Font = chkCCKM.Font = lblPACAuthority.Font = lblUserName.Font = lblDomain.Font = lblPassword.Font = radbtnPromptUser.Font = radbtnUseSpecUser.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            txtDomain.Font = txtUserName.Font = txtPassword.Font = GUIContext.ActiveSkin.FONTS_DATA;
            // These texts replace the ones set in InitializeComponent, so editing display text in
            // the designer code has no visible effect at run time.
            radbtnPromptUser.Text = "Prompt for username and password.";
            radbtnUseSpecUser.Text = "Use following username and password.";
            lblUserName.Text = GUIContext.ActiveLang.getString(Common.UserName);
            lblDomain.Text = GUIContext.ActiveLang.getString(Common.Domain);
            lblPassword.Text = GUIContext.ActiveLang.getString(Common.Password);
            chkAutoPAC.Text = "Allow automatic provisioning of Protected Access Credentials.";
            lblPACAuthority.Text = "PAC Authority";
            chkCCKM.Text = "Allow Fast Roaming (CCKM).";
            // The designer starts radbtnPromptUser checked, and its CheckedChanged handler only
            // runs on a change, so the matching disabled state of the credential boxes has to be
            // set here by hand.
            txtPassword.Enabled = txtUserName.Enabled = txtDomain.Enabled = false;
        }

        #endregion

        #region -------- Clean up any resources being used ----------
        /// <summary>
        /// InitializeComponent never assigns components, so here it stays null and the inner
        /// dispose is skipped; base.Dispose still runs whether disposing is true or false.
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
        #endregion

        #region -------- Windows Form Designer generated code ----------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkCCKM = new System.Windows.Forms.CheckBox();
            this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.radbtnUseSpecUser = new System.Windows.Forms.RadioButton();
            this.radbtnPromptUser = new System.Windows.Forms.RadioButton();
            this.chkAutoPAC = new System.Windows.Forms.CheckBox();
            this.lblPACAuthority = new System.Windows.Forms.Label();
            this.imgButtonSel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.SuspendLayout();
            // 
            // chkCCKM
            // 
            this.chkCCKM.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkCCKM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkCCKM.Location = new System.Drawing.Point(28, 296);
            this.chkCCKM.Name = "chkCCKM";
            this.chkCCKM.Size = new System.Drawing.Size(376, 24);
            this.chkCCKM.TabIndex = 35;
            this.chkCCKM.Text = "Allow Fast Roaming (CCKM)";
            // 
            // imgButtonCancel
            // 
            this.imgButtonCancel.AutoSize = false;
            this.imgButtonCancel.Caption = "&Cancel";
            this.imgButtonCancel.CaptionAtBottom = false;
            this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.imgButtonCancel.ImageOff = null;
            this.imgButtonCancel.ImageOn = null;
            this.imgButtonCancel.Location = new System.Drawing.Point(320, 352);
            this.imgButtonCancel.Name = "imgButtonCancel";
            this.imgButtonCancel.ShowFocusRect = true;
            this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
            this.imgButtonCancel.TabIndex = 34;
            this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
            // 
            // imgButtonOk
            // 
            this.imgButtonOk.AutoSize = false;
            this.imgButtonOk.Caption = "&OK";
            this.imgButtonOk.CaptionAtBottom = false;
            this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.imgButtonOk.ImageOff = null;
            this.imgButtonOk.ImageOn = null;
            this.imgButtonOk.Location = new System.Drawing.Point(200, 352);
            this.imgButtonOk.Name = "imgButtonOk";
            this.imgButtonOk.ShowFocusRect = true;
            this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
            this.imgButtonOk.TabIndex = 33;
            this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
            // 
            // txtDomain
            // 
            this.txtDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtDomain.Location = new System.Drawing.Point(192, 172);
            this.txtDomain.MaxLength = 50;
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(192, 26);
            this.txtDomain.TabIndex = 32;
            this.txtDomain.Text = "";
            // 
            // lblDomain
            // 
            this.lblDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDomain.Location = new System.Drawing.Point(32, 172);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(136, 24);
            this.lblDomain.TabIndex = 31;
            this.lblDomain.Text = "Domain";
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtPassword.Location = new System.Drawing.Point(192, 140);
            this.txtPassword.MaxLength = 50;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(192, 26);
            this.txtPassword.TabIndex = 30;
            this.txtPassword.Text = "";
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblPassword.Location = new System.Drawing.Point(32, 140);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(136, 24);
            this.lblPassword.TabIndex = 29;
            this.lblPassword.Text = "Password";
            // 
            // txtUserName
            // 
            this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtUserName.Location = new System.Drawing.Point(192, 108);
            this.txtUserName.MaxLength = 50;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(192, 26);
            this.txtUserName.TabIndex = 28;
            this.txtUserName.Text = "";
            // 
            // lblUserName
            // 
            this.lblUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblUserName.Location = new System.Drawing.Point(32, 108);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(136, 24);
            this.lblUserName.TabIndex = 27;
            this.lblUserName.Text = "User Name";
            // 
            // radbtnUseSpecUser
            // 
            this.radbtnUseSpecUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radbtnUseSpecUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.radbtnUseSpecUser.Location = new System.Drawing.Point(16, 68);
            this.radbtnUseSpecUser.Name = "radbtnUseSpecUser";
            this.radbtnUseSpecUser.Size = new System.Drawing.Size(392, 24);
            this.radbtnUseSpecUser.TabIndex = 26;
            this.radbtnUseSpecUser.Text = "Use following user name and password.";
            // 
            // radbtnPromptUser
            // 
            this.radbtnPromptUser.Checked = true;
            this.radbtnPromptUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radbtnPromptUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.radbtnPromptUser.Location = new System.Drawing.Point(16, 36);
            this.radbtnPromptUser.Name = "radbtnPromptUser";
            this.radbtnPromptUser.Size = new System.Drawing.Size(392, 24);
            this.radbtnPromptUser.TabIndex = 25;
            this.radbtnPromptUser.TabStop = true;
            this.radbtnPromptUser.Text = "Prompt for user name and password.";
            this.radbtnPromptUser.CheckedChanged += new System.EventHandler(this.radbtnPromptUser_CheckedChanged);
            // 
            // chkAutoPAC
            // 
            this.chkAutoPAC.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAutoPAC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkAutoPAC.Location = new System.Drawing.Point(28, 208);
            this.chkAutoPAC.Name = "chkAutoPAC";
            this.chkAutoPAC.Size = new System.Drawing.Size(376, 40);
            this.chkAutoPAC.TabIndex = 36;
            this.chkAutoPAC.Text = "Allow automatic provisioning of Protected Access Credentials";
            // 
            // lblPACAuthority
            // 
            this.lblPACAuthority.Location = new System.Drawing.Point(32, 258);
            this.lblPACAuthority.Name = "lblPACAuthority";
            this.lblPACAuthority.Size = new System.Drawing.Size(176, 24);
            this.lblPACAuthority.TabIndex = 37;
            this.lblPACAuthority.Text = "PAC Authority";
            // 
            // imgButtonSel
            // 
            this.imgButtonSel.AutoSize = false;
            this.imgButtonSel.Caption = "&Select...";
            this.imgButtonSel.CaptionAtBottom = false;
            this.imgButtonSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.imgButtonSel.ImageOff = null;
            this.imgButtonSel.ImageOn = null;
            this.imgButtonSel.Location = new System.Drawing.Point(304, 258);
            this.imgButtonSel.Name = "imgButtonSel";
            this.imgButtonSel.ShowFocusRect = true;
            this.imgButtonSel.Size = new System.Drawing.Size(104, 24);
            this.imgButtonSel.TabIndex = 38;
            this.imgButtonSel.Click += new System.EventHandler(this.imgButtonSel_Click);
            // 
            // FrmWLANEAPFast
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.ClientSize = new System.Drawing.Size(432, 384);
            this.Controls.Add(this.imgButtonSel);
            this.Controls.Add(this.lblPACAuthority);
            this.Controls.Add(this.chkAutoPAC);
            this.Controls.Add(this.chkCCKM);
            this.Controls.Add(this.imgButtonCancel);
            this.Controls.Add(this.imgButtonOk);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.radbtnUseSpecUser);
            this.Controls.Add(this.radbtnPromptUser);
            this.DockPadding.Top = 22;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmWLANEAPFast";
            this.Text = "FrmWLANEAPFast";
            this.Controls.SetChildIndex(this.radbtnPromptUser, 0);
            this.Controls.SetChildIndex(this.radbtnUseSpecUser, 0);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.txtUserName, 0);
            this.Controls.SetChildIndex(this.lblPassword, 0);
            this.Controls.SetChildIndex(this.txtPassword, 0);
            this.Controls.SetChildIndex(this.lblDomain, 0);
            this.Controls.SetChildIndex(this.txtDomain, 0);
            this.Controls.SetChildIndex(this.imgButtonOk, 0);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
            this.Controls.SetChildIndex(this.chkCCKM, 0);
            this.Controls.SetChildIndex(this.chkAutoPAC, 0);
            this.Controls.SetChildIndex(this.lblPACAuthority, 0);
            this.Controls.SetChildIndex(this.imgButtonSel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region -------- Helper Methods and Events ----------

        /// <summary>
        /// Input is only checked in the specific-user mode, where user name, password and domain
        /// must each contain a non-whitespace character. For example, a domain of three spaces
        /// trims to length 0 and fails. In prompt mode the result is always true.
        /// </summary>
        private bool IsValid()
        {
            bool bRet = true;
            if (radbtnUseSpecUser.Checked)
                if (txtUserName.Text.Trim().Length == 0 || txtPassword.Text.Trim().Length == 0 || txtDomain.Text.Trim().Length == 0)
                    bRet = false;
            return bRet;
        }

        private void imgButtonOk_Click(object sender, System.EventArgs e)
        {
            // When validation fails the dialog simply stays open with no message, so the user must
            // correct the fields and press OK again.
            if (IsValid())
            {
                // DialogResult is set before Close so that the caller of ShowDialog sees OK
                // instead of the Cancel preset in the constructor.
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void imgButtonCancel_Click(object sender, System.EventArgs e)
        {
            // Sets Cancel explicitly even though it matches the preset, so this button reports
            // Cancel even if the constructor preset changes.
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void imgButtonSel_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Runs both when this option is checked and when it is unchecked because the other radio
        /// button was chosen, since both sit in the same container and so exclude each other.
        /// Clearing on return to prompt mode stops typed credentials from being kept behind
        /// disabled boxes.
        /// </summary>
        private void radbtnPromptUser_CheckedChanged(object sender, System.EventArgs e)
        {
            // The chained assignment runs right to left, giving all three boxes the negation of
            // the prompt option; for example, choosing the specific-user button makes Checked
            // false here, which enables the boxes.
            txtDomain.Enabled = txtPassword.Enabled = txtUserName.Enabled = !radbtnPromptUser.Checked;
            if (radbtnPromptUser.Checked)
                { txtDomain.Clear(); txtUserName.Clear(); txtPassword.Clear(); }
        }
        #endregion
    }
}
