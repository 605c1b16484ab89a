/*
 * Shows the EAP-SIM settings dialog, where a checkbox decides whether a user identity is given and
 * enables the text box that holds it. The constructor localises captions, skins fonts, and starts
 * with the box unchecked and the text box disabled. After that, chkUserIdentity_CheckedChanged
 * keeps the two in step. OK closes with DialogResult.OK only when IsValid passes; otherwise the
 * form stays open.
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
    public class FrmWLANEAPSIM : RoundForm
    {
        #region -------- Declaration Part ----------

        private ImgButton imgButtonCancel;
        private ImgButton imgButtonOk;
        private CheckBox chkUserIdentity;
        private TextBox txtUserIdentity;
        private Label lblUserIdentity;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region -------- Internal Methods and Properties ----------

        public FrmWLANEAPSIM()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
            // Preset to Cancel so any close other than a valid OK reports Cancel to the caller.
            base.DialogResult = DialogResult.Cancel;
            this.Text = "EAP-SIM";
            GUIFuncLib.initDialogImages(this, true);
            imgButtonOk.Caption = GUIContext.ActiveLang.getString(Common.Ok);
            imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
            GUIFuncLib.initImgButton2(imgButtonOk);
            GUIFuncLib.initImgButton2(imgButtonCancel);
            chkUserIdentity.Font = lblUserIdentity.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            txtUserIdentity.Font = GUIContext.ActiveSkin.FONTS_DATA;
            chkUserIdentity.Text = "Specify EAP-SIM user identity.";
            lblUserIdentity.Text = "User Identity";
            // The chained assignment sets Checked to false and then sets Enabled to that same
            // false. Checked already starts false, so CheckedChanged does not fire, and the text
            // box has to be disabled here directly.
            txtUserIdentity.Enabled = chkUserIdentity.Checked = false;
        }

        #endregion

        #region -------- Clean up any resources being used ----------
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
            this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.chkUserIdentity = new System.Windows.Forms.CheckBox();
            this.txtUserIdentity = new System.Windows.Forms.TextBox();
            this.lblUserIdentity = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imgButtonCancel
            // 
            this.imgButtonCancel.AutoSize = false;
            this.imgButtonCancel.Caption = "&Cancel";
            this.imgButtonCancel.CaptionAtBottom = false;
            this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.imgButtonCancel.ImageOff = null;
            this.imgButtonCancel.ImageOn = null;
            this.imgButtonCancel.Location = new System.Drawing.Point(304, 152);
            this.imgButtonCancel.Name = "imgButtonCancel";
            this.imgButtonCancel.ShowFocusRect = true;
            this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
            this.imgButtonCancel.TabIndex = 10;
            this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
            // 
            // imgButtonOk
            // 
            this.imgButtonOk.AutoSize = false;
            this.imgButtonOk.Caption = "&OK";
            this.imgButtonOk.CaptionAtBottom = false;
            this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.imgButtonOk.ImageOff = null;
            this.imgButtonOk.ImageOn = null;
            this.imgButtonOk.Location = new System.Drawing.Point(192, 152);
            this.imgButtonOk.Name = "imgButtonOk";
            this.imgButtonOk.ShowFocusRect = true;
            this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
            this.imgButtonOk.TabIndex = 9;
            this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
            // 
            // chkUserIdentity
            // 
            this.chkUserIdentity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkUserIdentity.Location = new System.Drawing.Point(36, 40);
            this.chkUserIdentity.Name = "chkUserIdentity";
            this.chkUserIdentity.Size = new System.Drawing.Size(344, 24);
            this.chkUserIdentity.TabIndex = 11;
            this.chkUserIdentity.Text = "Specify EAP-SIM User identity";
            this.chkUserIdentity.CheckedChanged += new System.EventHandler(this.chkUserIdentity_CheckedChanged);
            // 
            // txtUserIdentity
            // 
            this.txtUserIdentity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserIdentity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtUserIdentity.Location = new System.Drawing.Point(192, 80);
            this.txtUserIdentity.MaxLength = 50;
            this.txtUserIdentity.Name = "txtUserIdentity";
            this.txtUserIdentity.Size = new System.Drawing.Size(192, 22);
            this.txtUserIdentity.TabIndex = 13;
            this.txtUserIdentity.Text = "";
            // 
            // lblUserIdentity
            // 
            this.lblUserIdentity.Location = new System.Drawing.Point(32, 80);
            this.lblUserIdentity.Name = "lblUserIdentity";
            this.lblUserIdentity.Size = new System.Drawing.Size(152, 24);
            this.lblUserIdentity.TabIndex = 12;
            this.lblUserIdentity.Text = "User Identity";
            // 
            // FrmWLANEAPSIM
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.ClientSize = new System.Drawing.Size(416, 184);
            this.Controls.Add(this.txtUserIdentity);
            this.Controls.Add(this.lblUserIdentity);
            this.Controls.Add(this.chkUserIdentity);
            this.Controls.Add(this.imgButtonCancel);
            this.Controls.Add(this.imgButtonOk);
            this.DockPadding.Top = 22;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmWLANEAPSIM";
            this.Text = "FrmWLANEAPSIM";
            this.Controls.SetChildIndex(this.imgButtonOk, 0);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
            this.Controls.SetChildIndex(this.chkUserIdentity, 0);
            this.Controls.SetChildIndex(this.lblUserIdentity, 0);
            this.Controls.SetChildIndex(this.txtUserIdentity, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region -------- Helper Methods and Events ----------
        /// <summary>
        /// An identity is required only when the checkbox is ticked. Whitespace-only text such as
        /// two spaces trims to length 0 and fails, while an unchecked box always passes.
        /// </summary>
        private bool IsValid()
        {
            bool bRet = true;
            if (chkUserIdentity.Checked && txtUserIdentity.Text.Trim().Length == 0)
                bRet = false;
            return bRet;
        }

        private void imgButtonOk_Click(object sender, System.EventArgs e)
        {
            // On failure nothing happens and the dialog stays open without a message.
            if (IsValid())
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void imgButtonCancel_Click(object sender, System.EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }
        #endregion

        /// <summary>
        /// Clearing the text when the box is unticked means the disabled field never keeps an
        /// identity that IsValid no longer checks.
        /// </summary>
        private void chkUserIdentity_CheckedChanged(object sender, System.EventArgs e)
        {
            txtUserIdentity.Enabled = chkUserIdentity.Checked;
            if (!chkUserIdentity.Checked)
                txtUserIdentity.Clear();
        }
    }
}
