/*
 * Lets an administrator turn administrator-password protection on or off and set a new password.
 * The state lives in two AppData keys: FlagsAdminPassword, a "True"/"False" string, and
 * KeyAdminPassword. The constructor swaps the designer text and fonts for the active language and
 * skin. Load then reads the flag to set the checkbox and which boxes are enabled, and each toggle
 * re-derives that state. OK checks the input against the stored password, writes the keys, saves
 * the data file, calls the main form's checkProfileMgrMenus and closes; any failed check shows a
 * message and leaves the form open.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

#endregion
namespace GallaRia.DotNet.Safari.GUI
{
    public class FrmChAdminPwd : RoundForm
    {
        private ImgButton imgButtonOk;
        private Label lblMsg;
        /// <summary>
        /// Its Checked state picks the branch the OK handler takes: ticked means set a new
        /// password, cleared means turn protection off.
        /// </summary>
        private CheckBox chkEnablePwd;
        private Label lblOld;
        private Label lblNew;
        private Label lblConfNew;
        private TextBox txtOld;
        private TextBox txtNew;
        private TextBox txtConfNew;
        private System.ComponentModel.Container components = null;

        #region Code

        public FrmChAdminPwd()
        {
            InitializeComponent();

            Text = GUIContext.ActiveLang.getString(Common.Change_Safari_Password);

            GUIFuncLib.initDialogImages(this, false);

            lblMsg.Font = GUIContext.ActiveSkin.FONTS_MESSAGE_2;
            lblMsg.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

            chkEnablePwd.Font =
            lblOld.Font = lblNew.Font = lblConfNew.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            txtOld.Font =
            txtNew.Font = txtConfNew.Font = GUIContext.ActiveSkin.FONTS_DATA;

            lblMsg.Text = GUIContext.ActiveLang.getString(Common.AdminPwd_MsgDesc);
            chkEnablePwd.Text = GUIContext.ActiveLang.getString(Common.EnablePassword);
            lblOld.Text = GUIContext.ActiveLang.getString(Common.Old) + " " + GUIContext.ActiveLang.getString(Common.Password);
            lblNew.Text = GUIContext.ActiveLang.getString(Common.New) + " " + GUIContext.ActiveLang.getString(Common.Password);
            lblConfNew.Text = GUIContext.ActiveLang.getString(Common.Confirm) + " " + GUIContext.ActiveLang.getString(Common.New) + " " +
                              GUIContext.ActiveLang.getString(Common.Password);

            imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);
            GUIFuncLib.initImgButton2(imgButtonOk);
        }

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
        /// The three password boxes start disabled, masked with '*' and capped at 15 characters;
        /// FrmChAdminPwd_Load then sets their real enabled state from the stored flag.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMsg = new System.Windows.Forms.Label();
            this.chkEnablePwd = new System.Windows.Forms.CheckBox();
            this.lblOld = new System.Windows.Forms.Label();
            this.lblNew = new System.Windows.Forms.Label();
            this.lblConfNew = new System.Windows.Forms.Label();
            this.txtOld = new System.Windows.Forms.TextBox();
            this.txtNew = new System.Windows.Forms.TextBox();
            this.txtConfNew = new System.Windows.Forms.TextBox();
            this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.Location = new System.Drawing.Point(16, 32);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(408, 56);
            this.lblMsg.TabIndex = 3;
            this.lblMsg.Text = "The administrator password will invoke the Safari Toolkit, and enable IT support to configure an individual user version, if required.";
            // 
            // chkEnablePwd
            // 
            this.chkEnablePwd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnablePwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkEnablePwd.Location = new System.Drawing.Point(16, 88);
            this.chkEnablePwd.Name = "chkEnablePwd";
            this.chkEnablePwd.Size = new System.Drawing.Size(408, 40);
            this.chkEnablePwd.TabIndex = 4;
            this.chkEnablePwd.Text = "Enable Safari Administrator password protection";
            this.chkEnablePwd.CheckedChanged += new System.EventHandler(this.chkEnablePwd_CheckedChanged);
            // 
            // lblOld
            // 
            this.lblOld.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOld.Location = new System.Drawing.Point(16, 144);
            this.lblOld.Name = "lblOld";
            this.lblOld.Size = new System.Drawing.Size(224, 22);
            this.lblOld.TabIndex = 5;
            this.lblOld.Text = "Old Password";
            // 
            // lblNew
            // 
            this.lblNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNew.Location = new System.Drawing.Point(16, 176);
            this.lblNew.Name = "lblNew";
            this.lblNew.Size = new System.Drawing.Size(224, 22);
            this.lblNew.TabIndex = 7;
            this.lblNew.Text = "New Password";
            // 
            // lblConfNew
            // 
            this.lblConfNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConfNew.Location = new System.Drawing.Point(16, 208);
            this.lblConfNew.Name = "lblConfNew";
            this.lblConfNew.Size = new System.Drawing.Size(224, 22);
            this.lblConfNew.TabIndex = 9;
            this.lblConfNew.Text = "Confirm New Password";
            // 
            // txtOld
            // 
            this.txtOld.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOld.Enabled = false;
            this.txtOld.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOld.Location = new System.Drawing.Point(248, 144);
            this.txtOld.MaxLength = 15;
            this.txtOld.Name = "txtOld";
            this.txtOld.PasswordChar = '*';
            this.txtOld.Size = new System.Drawing.Size(160, 22);
            this.txtOld.TabIndex = 6;
            this.txtOld.Text = "";
            this.txtOld.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
            // 
            // txtNew
            // 
            this.txtNew.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNew.Enabled = false;
            this.txtNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNew.Location = new System.Drawing.Point(248, 176);
            this.txtNew.MaxLength = 15;
            this.txtNew.Name = "txtNew";
            this.txtNew.PasswordChar = '*';
            this.txtNew.Size = new System.Drawing.Size(160, 22);
            this.txtNew.TabIndex = 8;
            this.txtNew.Text = "";
            this.txtNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
            // 
            // txtConfNew
            // 
            this.txtConfNew.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtConfNew.Enabled = false;
            this.txtConfNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtConfNew.Location = new System.Drawing.Point(248, 208);
            this.txtConfNew.MaxLength = 15;
            this.txtConfNew.Name = "txtConfNew";
            this.txtConfNew.PasswordChar = '*';
            this.txtConfNew.Size = new System.Drawing.Size(160, 22);
            this.txtConfNew.TabIndex = 10;
            this.txtConfNew.Text = "";
            this.txtConfNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
            // 
            // imgButtonOk
            // 
            this.imgButtonOk.Caption = "&OK";
            this.imgButtonOk.CaptionAtBottom = false;
            this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonOk.ImageOff = null;
            this.imgButtonOk.ImageOn = null;
            this.imgButtonOk.Location = new System.Drawing.Point(302, 255);
            this.imgButtonOk.Name = "imgButtonOk";
            this.imgButtonOk.ShowFocusRect = true;
            this.imgButtonOk.Size = new System.Drawing.Size(80, 24);
            this.imgButtonOk.TabIndex = 11;
            this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
            // 
            // FrmChAdminPwd
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.ClientSize = new System.Drawing.Size(440, 296);
            this.Controls.Add(this.imgButtonOk);
            this.Controls.Add(this.txtConfNew);
            this.Controls.Add(this.txtNew);
            this.Controls.Add(this.txtOld);
            this.Controls.Add(this.lblConfNew);
            this.Controls.Add(this.lblNew);
            this.Controls.Add(this.lblOld);
            this.Controls.Add(this.chkEnablePwd);
            this.Controls.Add(this.lblMsg);
            this.DockPadding.Top = 24;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmChAdminPwd";
            this.Text = "FrmChAdminPwd";
            this.Load += new System.EventHandler(this.FrmChAdminPwd_Load);
            this.Controls.SetChildIndex(this.lblMsg, 0);
            this.Controls.SetChildIndex(this.chkEnablePwd, 0);
            this.Controls.SetChildIndex(this.lblOld, 0);
            this.Controls.SetChildIndex(this.lblNew, 0);
            this.Controls.SetChildIndex(this.lblConfNew, 0);
            this.Controls.SetChildIndex(this.txtOld, 0);
            this.Controls.SetChildIndex(this.txtNew, 0);
            this.Controls.SetChildIndex(this.txtConfNew, 0);
            this.Controls.SetChildIndex(this.imgButtonOk, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Control event handlers

        private void FrmChAdminPwd_Load(object sender, EventArgs e)
        {
            // Boolean.Parse throws unless the stored flag is "True" or "False" in some casing. The
            // chain assigns right to left, so setting Checked can raise
            // chkEnablePwd_CheckedChanged first, but the boxes then all get the stored value
            // anyway.
            txtOld.Enabled = txtNew.Enabled = txtConfNew.Enabled = chkEnablePwd.Checked = Boolean.Parse(AppData.readKey("FlagsAdminPassword"));
            txtOld.Text = "";
        }

        private void chkEnablePwd_CheckedChanged(object sender, EventArgs e)
        {
            txtNew.Enabled = txtConfNew.Enabled = chkEnablePwd.Checked;
            // The old box stays usable while protection is stored as on, even with the box
            // cleared, because switching protection off still asks for the current password.
            txtOld.Enabled = chkEnablePwd.Checked || Boolean.Parse(AppData.readKey("FlagsAdminPassword"));
            // Every toggle blanks all three boxes, so typed text never carries from one mode into
            // the other.
            txtOld.Text = txtNew.Text = txtConfNew.Text = "";
        }

        private void imgButtonOk_Click(object sender, EventArgs e)
        {
            bool pwdChanged = false;
            string caption = GUIContext.ActiveLang.getString(Common.Administrator) + " " + GUIContext.ActiveLang.getString(Common.Password);
            string sMsg = GUIContext.ActiveLang.getString(Common.PleaseEnterAgain);
            // Ticked: the old password must match and the new one must be typed twice. Leaving
            // both new boxes empty is rejected, so this path never saves without a new password.
            if (chkEnablePwd.Checked)
            {
                // check for valid Old pwd
                if (txtOld.Text == AppData.readKey("KeyAdminPassword"))
                {
                    // check if new pwd blank
                    if ((txtNew.Text.Length == 0) && (txtConfNew.Text.Length == 0))
                    {
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseEnterPwd), Text);
                        txtNew.Focus();
                    }
                    else if ((txtNew.Text.Length == 0) || (txtConfNew.Text.Length == 0))
                    {
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.MismatchedPwd), Text);
                        txtConfNew.Focus();
                    }
                    else
                    {
                        if (txtNew.Text.Length > 0 && txtConfNew.Text.Length > 0)
                        {
                            if (txtNew.Text != txtConfNew.Text)
                            {
                                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.MismatchedPwd), Text);
                                txtConfNew.Focus();
                                return;
                            }
                            pwdChanged = true;
                        }
                        // Ok, write password off, are we also resetting the password
                        AppData.writeKey("FlagsAdminPassword", chkEnablePwd.Checked.ToString());

                        if (pwdChanged)
                            AppData.writeKey("KeyAdminPassword", txtNew.Text);

                        AppData.saveDataFile();

                        if (pwdChanged)
                            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PasswordChanged), caption, MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);
                        GUIContext.SafariMainForm.checkProfileMgrMenus();
                        Close();
                    }
                }
                else
                {
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.InvalidOldPwd) + ". " + sMsg, caption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    txtOld.Focus();
                }
            }
            else
            {
                // Turning protection off asks for the old password only when the stored flag says
                // it is on; if it is already off, OK just rewrites the keys as blank and "False".
                if (Boolean.Parse(AppData.readKey("FlagsAdminPassword")) && txtOld.Text != AppData.readKey("KeyAdminPassword"))
                {
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.InvalidOldPwd) + ". " + sMsg, caption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    txtOld.Focus();
                    return;
                }
                // Disable passwords 
                AppData.writeKey("KeyAdminPassword", "");
                AppData.writeKey("FlagsAdminPassword", "False");
                AppData.saveDataFile();
                GUIContext.SafariMainForm.checkProfileMgrMenus();
                Close();
            }
        }

        // 'return' should just act as TAB key in this form
        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            // Focus follows the tab order: old box, new box, confirm box, then OK, so Enter in the
            // confirm box moves to the button without pressing it.
            if (e.KeyCode == Keys.Enter)
                SendKeys.Send("{TAB}");
        }
        
        #endregion Control event handlers

        #endregion Code
    }

   }
