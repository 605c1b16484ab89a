/*
 * Runs one installer wizard step that shows skinned, localized input fields, fills them from the
 * shared installer settings, and checks the user's name, a four-part key and an e-mail address.
 * The constructor styles the controls, and the Load handler fills them from
 * GUIContext.objInstallerConfig slots 11 to 21. As each key box fills, it upper-cases its text and
 * moves focus forward. Next validates in a fixed order, writes slots 11 to 16 back, hides this
 * form and shows the licence form modally with this form as its previous step. Back relies on
 * SetPrevious having been called first.
 */
using GallaRia.DotNet.Safari.SafariGUILib;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ZMKeyGen;
using Common = GallaRia.DotNet.Safari.Language.Common;

namespace GarveTra
{
  public class FrmDetails : RoundForm
  {
    /// <summary>
    /// The form this step returns to on Back; it stays null until SetPrevious is called.
    /// </summary>
    private Form frmPrevious;
    /// <summary>
    /// The licence step, created on the first successful Next and reused afterwards, so its state
    /// survives moving back and forth.
    /// </summary>
    private FrmLicense frmDefaultObj;
    private Container components;
    private ImgButton imgButtonHelp;
    private ImgButton imgButtonNext;
    private ImgButton imgButtonBack;
    private ImgButton imgButtonCancel;
    private Label lblMand;
    private Label lblHead;
    private Label lblName;
    private Label lblKey;
    private Label lblEmail;
    private Label lblPass;
    private Label lblConfirm;
    private Label lblQ1;
    private Label lblA1;
    private Label lblQ2;
    private Label lblA2;
    private TextBox txtEmail;
    private TextBox txtPass;
    private TextBox txtConfirm;
    private TextBox txtA1;
    private TextBox txtA2;
    private TextBox txtName;
    private TextBox txtK1;
    private TextBox txtK2;
    private TextBox txtK3;
    private TextBox txtK4;
    private FlexComboBox flexComboBoxQ1;
    private FlexComboBox flexComboBoxQ2;
    private PictureBox pictHelp;

    public FrmDetails()
    {
      // InitializeComponent must run first because every later line styles or reads the controls
      // it creates.
      this.InitializeComponent();
      GUIFuncLib.initDialogImages(this, true);
      this.CenterToScreen();
      // The help picture beside the key boxes is hidden for the OEM installer edition and shown
      // for every other edition.
      this.pictHelp.Visible = GUIContext.objDefaultValues.InstallerVersion != DefaultValues.InstallerEnumVersion.OEM;
      this.Text = GUIContext.objDefaultValues.InstallerVersionString;
      GUIFuncLib.initImgButton(this.imgButtonCancel);
      this.imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
      GUIFuncLib.initImgButton(this.imgButtonBack);
      this.imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);
      GUIFuncLib.initImgButton(this.imgButtonNext);
      this.imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);
      GUIFuncLib.initImgButton(this.imgButtonHelp);
      this.imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);
      // Each label gets the same skin font and colour plus a string from the active language,
      // replacing the designer texts at run time, including the mandatory-input note.
      this.lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblHead.Text = GUIContext.ActiveLang.getString(Common.Fill_Details);
      this.lblName.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblName.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblName.Text = GUIContext.ActiveLang.getString(Common.Username);
      this.lblKey.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblKey.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblKey.Text = GUIContext.ActiveLang.getString(Common.Zafari_Product_Key);
      this.lblEmail.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblEmail.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblEmail.Text = GUIContext.ActiveLang.getString(Common.Email);
      this.lblPass.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblPass.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblPass.Text = GUIContext.ActiveLang.getString(Common.Password);
      this.lblConfirm.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblConfirm.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblConfirm.Text = GUIContext.ActiveLang.getString(Common.Confirm_Password);
      this.lblQ1.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblQ1.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblQ1.Text = GUIContext.ActiveLang.getString(Common.Security1);
      this.lblQ2.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblQ2.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblQ2.Text = GUIContext.ActiveLang.getString(Common.Security2);
      this.lblA1.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblA1.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblA1.Text = GUIContext.ActiveLang.getString(Common.Answer);
      this.lblA2.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblA2.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblA2.Text = GUIContext.ActiveLang.getString(Common.Answer);
      this.lblMand.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
      this.lblMand.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
      this.lblMand.Text = GUIContext.ActiveLang.getString(Common.Mandatory);
      GUIFuncLib.initCombo(this.flexComboBoxQ1);
      GUIFuncLib.initCombo(this.flexComboBoxQ2);
      // Image.FromFile throws if the picture is missing from the application folder, which aborts
      // construction of the form.
      this.pictHelp.Image = Image.FromFile(System.IO.Path.Combine(Application.StartupPath, "qMark.gif"));
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout with the name, key and e-mail rows visible, while the password,
    /// confirmation, security question and answer controls are created hidden, some on the same
    /// rows as the key and e-mail boxes. The key boxes cap input at 5, 5, 5 and 4 characters,
    /// matching the lengths Next checks, and their TextChanged handlers move focus along the row.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblMand = new Label();
      this.txtEmail = new TextBox();
      this.lblEmail = new Label();
      this.lblA2 = new Label();
      this.lblQ1 = new Label();
      this.lblA1 = new Label();
      this.lblQ2 = new Label();
      this.txtA1 = new TextBox();
      this.txtConfirm = new TextBox();
      this.txtPass = new TextBox();
      this.txtName = new TextBox();
      this.lblConfirm = new Label();
      this.lblHead = new Label();
      this.lblName = new Label();
      this.lblKey = new Label();
      this.lblPass = new Label();
      this.txtA2 = new TextBox();
      this.txtK1 = new TextBox();
      this.txtK2 = new TextBox();
      this.txtK3 = new TextBox();
      this.flexComboBoxQ2 = new FlexComboBox();
      this.imgButtonHelp = new ImgButton();
      this.imgButtonNext = new ImgButton();
      this.imgButtonBack = new ImgButton();
      this.imgButtonCancel = new ImgButton();
      this.txtK4 = new TextBox();
      this.flexComboBoxQ1 = new FlexComboBox();
      this.pictHelp = new PictureBox();
      this.SuspendLayout();
      this.lblMand.AutoSize = true;
      this.lblMand.BackColor = Color.Transparent;
      this.lblMand.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.lblMand.ForeColor = Color.Black;
      this.lblMand.Location = new Point(344, 304);
      this.lblMand.Name = "lblMand";
      this.lblMand.Size = new Size(97, 16);
      this.lblMand.TabIndex = 22;
      this.lblMand.Text = "* Mandatory Input";
      this.txtEmail.BorderStyle = BorderStyle.FixedSingle;
      this.txtEmail.Location = new Point(344, 192);
      this.txtEmail.Name = "txtEmail";
      this.txtEmail.Size = new Size(256, 20);
      this.txtEmail.TabIndex = 9;
      this.txtEmail.Text = "";
      this.lblEmail.BackColor = Color.Transparent;
      this.lblEmail.Location = new Point(184, 192);
      this.lblEmail.Name = "lblEmail";
      this.lblEmail.Size = new Size(152, 16);
      this.lblEmail.TabIndex = 8;
      this.lblEmail.TextAlign = ContentAlignment.MiddleRight;
      this.lblA2.BackColor = Color.Transparent;
      this.lblA2.Location = new Point(184, 280);
      this.lblA2.Name = "lblA2";
      this.lblA2.Size = new Size(152, 16);
      this.lblA2.TabIndex = 20;
      this.lblA2.TextAlign = ContentAlignment.MiddleRight;
      this.lblA2.Visible = false;
      this.lblQ1.BackColor = Color.Transparent;
      this.lblQ1.Location = new Point(184, 208);
      this.lblQ1.Name = "lblQ1";
      this.lblQ1.Size = new Size(152, 16);
      this.lblQ1.TabIndex = 14;
      this.lblQ1.TextAlign = ContentAlignment.MiddleRight;
      this.lblQ1.Visible = false;
      this.lblA1.BackColor = Color.Transparent;
      this.lblA1.Location = new Point(184, 232);
      this.lblA1.Name = "lblA1";
      this.lblA1.Size = new Size(152, 16);
      this.lblA1.TabIndex = 16;
      this.lblA1.TextAlign = ContentAlignment.MiddleRight;
      this.lblA1.Visible = false;
      this.lblQ2.BackColor = Color.Transparent;
      this.lblQ2.Location = new Point(184, 256);
      this.lblQ2.Name = "lblQ2";
      this.lblQ2.Size = new Size(152, 16);
      this.lblQ2.TabIndex = 18;
      this.lblQ2.TextAlign = ContentAlignment.MiddleRight;
      this.lblQ2.Visible = false;
      this.txtA1.BorderStyle = BorderStyle.FixedSingle;
      this.txtA1.Location = new Point(344, 232);
      this.txtA1.Name = "txtA1";
      this.txtA1.Size = new Size(256, 20);
      this.txtA1.TabIndex = 17;
      this.txtA1.Text = "";
      this.txtA1.Visible = false;
      this.txtConfirm.BorderStyle = BorderStyle.FixedSingle;
      this.txtConfirm.Location = new Point(344, 184);
      this.txtConfirm.Name = "txtConfirm";
      this.txtConfirm.PasswordChar = '*';
      this.txtConfirm.Size = new Size(256, 20);
      this.txtConfirm.TabIndex = 13;
      this.txtConfirm.Text = "";
      this.txtConfirm.Visible = false;
      this.txtPass.BorderStyle = BorderStyle.FixedSingle;
      this.txtPass.Location = new Point(344, 160);
      this.txtPass.Name = "txtPass";
      this.txtPass.PasswordChar = '*';
      this.txtPass.Size = new Size(256, 20);
      this.txtPass.TabIndex = 11;
      this.txtPass.Text = "";
      this.txtPass.Visible = false;
      this.txtName.BorderStyle = BorderStyle.FixedSingle;
      this.txtName.Location = new Point(344, 144);
      this.txtName.Name = "txtName";
      this.txtName.Size = new Size(256, 20);
      this.txtName.TabIndex = 2;
      this.txtName.Text = "";
      this.lblConfirm.BackColor = Color.Transparent;
      this.lblConfirm.Location = new Point(184, 184);
      this.lblConfirm.Name = "lblConfirm";
      this.lblConfirm.Size = new Size(152, 16);
      this.lblConfirm.TabIndex = 12;
      this.lblConfirm.TextAlign = ContentAlignment.MiddleRight;
      this.lblConfirm.Visible = false;
      this.lblHead.BackColor = Color.Transparent;
      this.lblHead.Location = new Point(184, 40);
      this.lblHead.Name = "lblHead";
      this.lblHead.Size = new Size(408, 56);
      this.lblHead.TabIndex = 0;
      this.lblHead.TextAlign = ContentAlignment.MiddleLeft;
      this.lblName.BackColor = Color.Transparent;
      this.lblName.Location = new Point(184, 144);
      this.lblName.Name = "lblName";
      this.lblName.Size = new Size(152, 16);
      this.lblName.TabIndex = 1;
      this.lblName.TextAlign = ContentAlignment.MiddleRight;
      this.lblKey.BackColor = Color.Transparent;
      this.lblKey.Location = new Point(184, 168);
      this.lblKey.Name = "lblKey";
      this.lblKey.Size = new Size(152, 16);
      this.lblKey.TabIndex = 3;
      this.lblKey.TextAlign = ContentAlignment.MiddleRight;
      this.lblPass.BackColor = Color.Transparent;
      this.lblPass.Location = new Point(184, 160);
      this.lblPass.Name = "lblPass";
      this.lblPass.Size = new Size(152, 16);
      this.lblPass.TabIndex = 10;
      this.lblPass.TextAlign = ContentAlignment.MiddleRight;
      this.lblPass.Visible = false;
      this.txtA2.BorderStyle = BorderStyle.FixedSingle;
      this.txtA2.Location = new Point(344, 280);
      this.txtA2.Name = "txtA2";
      this.txtA2.Size = new Size(256, 20);
      this.txtA2.TabIndex = 21;
      this.txtA2.Text = "";
      this.txtA2.Visible = false;
      this.txtK1.BorderStyle = BorderStyle.FixedSingle;
      this.txtK1.Location = new Point(344, 168);
      this.txtK1.MaxLength = 5;
      this.txtK1.Name = "txtK1";
      this.txtK1.Size = new Size(48, 20);
      this.txtK1.TabIndex = 4;
      this.txtK1.Text = "";
      this.txtK1.TextChanged += new EventHandler(this.txtK1_TextChanged);
      this.txtK2.BorderStyle = BorderStyle.FixedSingle;
      this.txtK2.Location = new Point(400, 168);
      this.txtK2.MaxLength = 5;
      this.txtK2.Name = "txtK2";
      this.txtK2.Size = new Size(48, 20);
      this.txtK2.TabIndex = 5;
      this.txtK2.Text = "";
      this.txtK2.TextChanged += new EventHandler(this.txtK2_TextChanged);
      this.txtK3.BorderStyle = BorderStyle.FixedSingle;
      this.txtK3.Location = new Point(456, 168);
      this.txtK3.MaxLength = 5;
      this.txtK3.Name = "txtK3";
      this.txtK3.Size = new Size(48, 20);
      this.txtK3.TabIndex = 6;
      this.txtK3.Text = "";
      this.txtK3.TextChanged += new EventHandler(this.txtK3_TextChanged);
      this.flexComboBoxQ2.BackGroundColorDropDown = SystemColors.Control;
      this.flexComboBoxQ2.BackGroundColorDropDownTwo = Color.Empty;
      this.flexComboBoxQ2.BorderColor = Color.Black;
      this.flexComboBoxQ2.CaptionImage = (Image) null;
      this.flexComboBoxQ2.DefaultBGColor = Color.White;
      this.flexComboBoxQ2.DefaultSelColor = Color.Cyan;
      this.flexComboBoxQ2.DrawMode = DrawMode.OwnerDrawVariable;
      this.flexComboBoxQ2.DropDownStyle = ComboBoxStyle.DropDownList;
      this.flexComboBoxQ2.ForeSelColor = Color.Black;
      this.flexComboBoxQ2.HorizontalItemMargin = 0;
      this.flexComboBoxQ2.ImageWidth = 0;
      this.flexComboBoxQ2.IndicatorColor = Color.Black;
      this.flexComboBoxQ2.ItemSelectionMode = FlexListBoxSelMode.Highlight;
      this.flexComboBoxQ2.Location = new Point(344, 256);
      this.flexComboBoxQ2.Name = "flexComboBoxQ2";
      this.flexComboBoxQ2.Size = new Size(256, 21);
      this.flexComboBoxQ2.TabIndex = 19;
      this.flexComboBoxQ2.VerticalItemMargin = 0;
      this.flexComboBoxQ2.Visible = false;
      this.imgButtonHelp.AutoSize = false;
      this.imgButtonHelp.Caption = "";
      this.imgButtonHelp.CaptionAtBottom = false;
      this.imgButtonHelp.ImageOff = (Image) null;
      this.imgButtonHelp.ImageOn = (Image) null;
      this.imgButtonHelp.Location = new Point(304, 360);
      this.imgButtonHelp.Name = "imgButtonHelp";
      this.imgButtonHelp.ShowFocusRect = false;
      this.imgButtonHelp.Size = new Size(80, 24);
      this.imgButtonHelp.TabIndex = 24;
      this.imgButtonHelp.Click += new EventHandler(this.imgButtonHelp_Click);
      this.imgButtonNext.AutoSize = false;
      this.imgButtonNext.Caption = "";
      this.imgButtonNext.CaptionAtBottom = false;
      this.imgButtonNext.ImageOff = (Image) null;
      this.imgButtonNext.ImageOn = (Image) null;
      this.imgButtonNext.Location = new Point(496, 360);
      this.imgButtonNext.Name = "imgButtonNext";
      this.imgButtonNext.ShowFocusRect = false;
      this.imgButtonNext.Size = new Size(80, 24);
      this.imgButtonNext.TabIndex = 26;
      this.imgButtonNext.Click += new EventHandler(this.imgButtonNext_Click);
      this.imgButtonNext.Load += new EventHandler(this.imgButtonNext_Load);
      this.imgButtonBack.AutoSize = false;
      this.imgButtonBack.Caption = "";
      this.imgButtonBack.CaptionAtBottom = false;
      this.imgButtonBack.ImageOff = (Image) null;
      this.imgButtonBack.ImageOn = (Image) null;
      this.imgButtonBack.Location = new Point(400, 360);
      this.imgButtonBack.Name = "imgButtonBack";
      this.imgButtonBack.ShowFocusRect = false;
      this.imgButtonBack.Size = new Size(80, 24);
      this.imgButtonBack.TabIndex = 25;
      this.imgButtonBack.Click += new EventHandler(this.imgButtonBack_Click);
      this.imgButtonCancel.AutoSize = false;
      this.imgButtonCancel.Caption = "";
      this.imgButtonCancel.CaptionAtBottom = false;
      this.imgButtonCancel.ImageOff = (Image) null;
      this.imgButtonCancel.ImageOn = (Image) null;
      this.imgButtonCancel.Location = new Point(208, 360);
      this.imgButtonCancel.Name = "imgButtonCancel";
      this.imgButtonCancel.ShowFocusRect = false;
      this.imgButtonCancel.Size = new Size(80, 24);
      this.imgButtonCancel.TabIndex = 23;
      this.imgButtonCancel.Click += new EventHandler(this.imgButtonCancel_Click);
      this.txtK4.BorderStyle = BorderStyle.FixedSingle;
      this.txtK4.Location = new Point(512, 168);
      this.txtK4.MaxLength = 4;
      this.txtK4.Name = "txtK4";
      this.txtK4.Size = new Size(48, 20);
      this.txtK4.TabIndex = 7;
      this.txtK4.Text = "";
      this.txtK4.TextChanged += new EventHandler(this.txtK4_TextChanged);
      this.flexComboBoxQ1.BackGroundColorDropDown = SystemColors.Control;
      this.flexComboBoxQ1.BackGroundColorDropDownTwo = Color.Empty;
      this.flexComboBoxQ1.BorderColor = Color.Black;
      this.flexComboBoxQ1.CaptionImage = (Image) null;
      this.flexComboBoxQ1.DefaultBGColor = Color.White;
      this.flexComboBoxQ1.DefaultSelColor = Color.Cyan;
      this.flexComboBoxQ1.DrawMode = DrawMode.OwnerDrawVariable;
      this.flexComboBoxQ1.DropDownStyle = ComboBoxStyle.DropDownList;
      this.flexComboBoxQ1.ForeSelColor = Color.Black;
      this.flexComboBoxQ1.HorizontalItemMargin = 0;
      this.flexComboBoxQ1.ImageWidth = 0;
      this.flexComboBoxQ1.IndicatorColor = Color.Black;
      this.flexComboBoxQ1.ItemSelectionMode = FlexListBoxSelMode.Highlight;
      this.flexComboBoxQ1.Location = new Point(344, 208);
      this.flexComboBoxQ1.Name = "flexComboBoxQ1";
      this.flexComboBoxQ1.Size = new Size(256, 21);
      this.flexComboBoxQ1.TabIndex = 15;
      this.flexComboBoxQ1.VerticalItemMargin = 0;
      this.flexComboBoxQ1.Visible = false;
      this.pictHelp.BackColor = Color.Transparent;
      this.pictHelp.Location = new Point(566, 165);
      this.pictHelp.Name = "pictHelp";
      this.pictHelp.Size = new Size(32, 24);
      this.pictHelp.TabIndex = 27;
      this.pictHelp.TabStop = false;
      this.pictHelp.Click += new EventHandler(this.pictHelp_Click);
      this.AutoScaleBaseSize = new Size(5, 13);
      this.ClientSize = new Size(635, 400);
      this.Controls.Add((Control) this.pictHelp);
      this.Controls.Add((Control) this.flexComboBoxQ1);
      this.Controls.Add((Control) this.txtK4);
      this.Controls.Add((Control) this.imgButtonHelp);
      this.Controls.Add((Control) this.imgButtonNext);
      this.Controls.Add((Control) this.imgButtonBack);
      this.Controls.Add((Control) this.imgButtonCancel);
      this.Controls.Add((Control) this.lblMand);
      this.Controls.Add((Control) this.txtEmail);
      this.Controls.Add((Control) this.lblEmail);
      this.Controls.Add((Control) this.lblA2);
      this.Controls.Add((Control) this.lblQ1);
      this.Controls.Add((Control) this.lblA1);
      this.Controls.Add((Control) this.lblQ2);
      this.Controls.Add((Control) this.txtA1);
      this.Controls.Add((Control) this.txtConfirm);
      this.Controls.Add((Control) this.txtPass);
      this.Controls.Add((Control) this.txtName);
      this.Controls.Add((Control) this.lblConfirm);
      this.Controls.Add((Control) this.lblHead);
      this.Controls.Add((Control) this.lblName);
      this.Controls.Add((Control) this.lblKey);
      this.Controls.Add((Control) this.lblPass);
      this.Controls.Add((Control) this.txtA2);
      this.Controls.Add((Control) this.txtK1);
      this.Controls.Add((Control) this.txtK2);
      this.Controls.Add((Control) this.txtK3);
      this.Controls.Add((Control) this.flexComboBoxQ2);
      this.DockPadding.Top = 22;
      this.Location = new Point(0, 0);
      this.Name = "FrmDetails";
      this.Text = "FrmDetails";
      this.Load += new EventHandler(this.FrmDetails_Load);
      this.Controls.SetChildIndex((Control) this.flexComboBoxQ2, 0);
      this.Controls.SetChildIndex((Control) this.txtK3, 0);
      this.Controls.SetChildIndex((Control) this.txtK2, 0);
      this.Controls.SetChildIndex((Control) this.txtK1, 0);
      this.Controls.SetChildIndex((Control) this.txtA2, 0);
      this.Controls.SetChildIndex((Control) this.lblPass, 0);
      this.Controls.SetChildIndex((Control) this.lblKey, 0);
      this.Controls.SetChildIndex((Control) this.lblName, 0);
      this.Controls.SetChildIndex((Control) this.lblHead, 0);
      this.Controls.SetChildIndex((Control) this.lblConfirm, 0);
      this.Controls.SetChildIndex((Control) this.txtName, 0);
      this.Controls.SetChildIndex((Control) this.txtPass, 0);
      this.Controls.SetChildIndex((Control) this.txtConfirm, 0);
      this.Controls.SetChildIndex((Control) this.txtA1, 0);
      this.Controls.SetChildIndex((Control) this.lblQ2, 0);
      this.Controls.SetChildIndex((Control) this.lblA1, 0);
      this.Controls.SetChildIndex((Control) this.lblQ1, 0);
      this.Controls.SetChildIndex((Control) this.lblA2, 0);
      this.Controls.SetChildIndex((Control) this.lblEmail, 0);
      this.Controls.SetChildIndex((Control) this.txtEmail, 0);
      this.Controls.SetChildIndex((Control) this.lblMand, 0);
      this.Controls.SetChildIndex((Control) this.imgButtonCancel, 0);
      this.Controls.SetChildIndex((Control) this.imgButtonBack, 0);
      this.Controls.SetChildIndex((Control) this.imgButtonNext, 0);
      this.Controls.SetChildIndex((Control) this.imgButtonHelp, 0);
      this.Controls.SetChildIndex((Control) this.txtK4, 0);
      this.Controls.SetChildIndex((Control) this.flexComboBoxQ1, 0);
      this.Controls.SetChildIndex((Control) this.pictHelp, 0);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// No returns the user to the name box with the form still open; Yes closes only this form, and
    /// any further effect depends on the caller.
    /// </summary>
    private void imgButtonCancel_Click(object sender, EventArgs e)
    {
      if (DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Abort), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.No)
        this.txtName.Focus();
      else
        this.Close();
    }

    private void imgButtonBack_Click(object sender, EventArgs e)
    {
      // Hides rather than closes, so typed values stay in the controls if the user comes back to
      // this step.
      this.Hide();
      this.frmPrevious.Show();
    }

    private void imgButtonNext_Click(object sender, EventArgs e)
    {
      // Joins the four parts with hyphens, so ABCDE, FGHIJ, KLMNO and PQRS become
      // ABCDE-FGHIJ-KLMNO-PQRS, the form validateKey receives.
      string key = this.txtK1.Text + "-" + this.txtK2.Text + "-" + this.txtK3.Text + "-" + this.txtK4.Text;
      try
      {
        // Checks stop at the first failure, show one message and focus the field to correct. The
        // key format is checked before the e-mail, and KeyGen sees the key only after both pass.
        if (this.txtName.Text.Trim().Length == 0)
        {
          DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Enter_Username), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          this.txtName.Focus();
        }
        else if (this.txtK1.Text.Trim().Length != 5 || this.txtK2.Text.Trim().Length != 5 || this.txtK3.Text.Trim().Length != 5 || this.txtK4.Text.Trim().Length != 4)
        {
          // Reached when any part, after trimming, misses its exact length of 5, 5, 5 or 4
          // characters.
          DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Enter_Key), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          this.txtK1.Focus();
        }
        else if (this.txtEmail.Text.Trim().Length == 0)
        {
          DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Enter_Email), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          this.txtEmail.Focus();
        }
        else if (this.txtEmail.Text.IndexOf("@") <= 0 || this.txtEmail.Text.IndexOf(".") <= 0)
        {
          DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Invalid_Email), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          this.txtEmail.Focus();
        }
        else if (this.validateKey(key) != 0)
        {
          // Reached only when the format checks passed but KeyGen rejected the joined key.
          DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Invalid_Key), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          this.txtK1.Focus();
        }
        else
        {
          // Slots 11 to 16 take the trimmed name, the four key parts and the e-mail; the Load
          // handler reads the same slots, so the indexes must stay in step.
          GUIContext.objInstallerConfig[11].PropertyValue = this.txtName.Text.Trim();
          GUIContext.objInstallerConfig[12].PropertyValue = this.txtK1.Text.Trim();
          GUIContext.objInstallerConfig[13].PropertyValue = this.txtK2.Text.Trim();
          GUIContext.objInstallerConfig[14].PropertyValue = this.txtK3.Text.Trim();
          GUIContext.objInstallerConfig[15].PropertyValue = this.txtK4.Text.Trim();
          GUIContext.objInstallerConfig[16].PropertyValue = this.txtEmail.Text.Trim();
          this.Hide();
          if (this.frmDefaultObj == null)
            this.frmDefaultObj = new FrmLicense();
          this.frmDefaultObj.SetPrevious((Form) this);
          // ShowDialog blocks here until the licence form closes. SetPrevious lets that form
          // return to this one.
          this.frmDefaultObj.ShowDialog((IWin32Window) this);
        }
      }
      catch (Exception ex)
      {
        DisplayMessage.Show(ex.Message, GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.Show();
      }
    }

    private void imgButtonHelp_Click(object sender, EventArgs e) => GUIContext.ShowHelp();

    /// <summary>
    /// The step that opens this form must call this before Back can work.
    /// </summary>
    public void SetPrevious(Form frmPreviousForm) => this.frmPrevious = frmPreviousForm;

    private void FillSecurityQuestions()
    {
      this.flexComboBoxQ1.Items.Clear();
      FlexListItem flexListItem;
      XmlDocument xmlDocument = new XmlDocument();
      // With no resolver, loading the file fetches no external DTDs or entities.
      xmlDocument.XmlResolver = null;
      xmlDocument.Load(Application.StartupPath + "\\Predefined.Xml");
      // Runs for 1 and 2, selecting every PredefinedSecurityQ1 or PredefinedSecurityQ2 element
      // anywhere in the file and filling the first or second question list from it.
      for (int index1 = 1; index1 < 3; ++index1)
      {
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//PredefinedSecurityQ" + index1.ToString());
        for (int index2 = 0; index2 < xmlNodeList.Count; ++index2)
        {
          // The first attribute of each element supplies both the text and the value of the item;
          // an element with no attributes makes Item(0) return null, and reading Value then
          // throws.
          flexListItem = new FlexListItem(xmlNodeList.Item(index2).Attributes.Item(0).Value, xmlNodeList.Item(index2).Attributes.Item(0).Value, (Image) null);
          if (index1 == 1)
            this.flexComboBoxQ1.Items.Add((object) flexListItem);
          else
            this.flexComboBoxQ2.Items.Add((object) flexListItem);
        }
      }
      flexListItem = (FlexListItem) null;
    }

    private void FrmDetails_Load(object sender, EventArgs e)
    {
      // A non-empty first question list means the fields were already filled, so this returns
      // without reading the settings again.
      if (this.flexComboBoxQ1.Items.Count != 0)
        return;
      this.FillSecurityQuestions();
      // Each field takes its value and its editability from the same settings slot, 11 to 21 in
      // order: name, four key parts, e-mail, password, first question and answer, second question
      // and answer.
      this.txtName.Text = GUIContext.objInstallerConfig[11].PropertyValue;
      this.txtName.Enabled = GUIContext.objInstallerConfig[11].CanChange;
      this.txtK1.Text = GUIContext.objInstallerConfig[12].PropertyValue;
      this.txtK1.Enabled = GUIContext.objInstallerConfig[12].CanChange;
      this.txtK2.Text = GUIContext.objInstallerConfig[13].PropertyValue;
      this.txtK2.Enabled = GUIContext.objInstallerConfig[13].CanChange;
      this.txtK3.Text = GUIContext.objInstallerConfig[14].PropertyValue;
      this.txtK3.Enabled = GUIContext.objInstallerConfig[14].CanChange;
      this.txtK4.Text = GUIContext.objInstallerConfig[15].PropertyValue;
      this.txtK4.Enabled = GUIContext.objInstallerConfig[15].CanChange;
      this.txtEmail.Text = GUIContext.objInstallerConfig[16].PropertyValue;
      this.txtEmail.Enabled = GUIContext.objInstallerConfig[16].CanChange;
      this.txtPass.Text = GUIContext.objInstallerConfig[17].PropertyValue;
      this.txtPass.Enabled = GUIContext.objInstallerConfig[17].CanChange;
      this.flexComboBoxQ1.Text = GUIContext.objInstallerConfig[18].PropertyValue;
      this.flexComboBoxQ1.Enabled = GUIContext.objInstallerConfig[18].CanChange;
      this.txtA1.Text = GUIContext.objInstallerConfig[19].PropertyValue;
      this.txtA1.Enabled = GUIContext.objInstallerConfig[19].CanChange;
      this.flexComboBoxQ2.Text = GUIContext.objInstallerConfig[20].PropertyValue;
      this.flexComboBoxQ2.Enabled = GUIContext.objInstallerConfig[20].CanChange;
      this.txtA2.Text = GUIContext.objInstallerConfig[21].PropertyValue;
      this.txtA2.Enabled = GUIContext.objInstallerConfig[21].CanChange;
      // Runs last, so an empty name box falls back to the current Windows user name while keeping
      // slot 11's Enabled state.
      if (this.txtName.Text.Length == 0)
        this.txtName.Text = Environment.UserName;
    }

    private void txtK1_TextChanged(object sender, EventArgs e)
    {
      // Assigning Text moves the caret to the start of the box, so Select puts it back after the
      // last character and typing continues in order.
      this.txtK1.Text = this.txtK1.Text.ToUpper();
      this.txtK1.Select(this.txtK1.Text.Length, 0);
      // At the full 5 characters, focus jumps to the next part. The other key boxes repeat this,
      // and txtK4 moves to the e-mail box at 4 characters.
      if (this.txtK1.Text.Length != 5)
        return;
      this.txtK2.Focus();
    }

    private void txtK2_TextChanged(object sender, EventArgs e)
    {
      this.txtK2.Text = this.txtK2.Text.ToUpper();
      this.txtK2.Select(this.txtK2.Text.Length, 0);
      if (this.txtK2.Text.Length != 5)
        return;
      this.txtK3.Focus();
    }

    private void txtK3_TextChanged(object sender, EventArgs e)
    {
      this.txtK3.Text = this.txtK3.Text.ToUpper();
      this.txtK3.Select(this.txtK3.Text.Length, 0);
      if (this.txtK3.Text.Length != 5)
        return;
      this.txtK4.Focus();
    }

    private void txtK4_TextChanged(object sender, EventArgs e)
    {
      this.txtK4.Text = this.txtK4.Text.ToUpper();
      this.txtK4.Select(this.txtK4.Text.Length, 0);
      if (this.txtK4.Text.Length != 4)
        return;
      this.txtEmail.Focus();
    }

    /// <summary>
    /// Turns KeyGen's outcome into a code: a normal return gives 0, and any exception thrown for
    /// the key gives -1, which Next treats as an invalid key.
    /// </summary>
    private int validateKey(string strKey)
    {
      try
      {
        KeyGen.validateKey(strKey);
        return 0;
      }
      catch
      {
        return -1;
      }
    }

    private void imgButtonNext_Load(object sender, EventArgs e)
    {
    }

    private void linkSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
    }

    /// <summary>
    /// Starts the browser executable named below with the registration page as its argument;
    /// Process.Start throws if that executable cannot be found, and nothing here catches it.
    /// </summary>
    private void pictHelp_Click(object sender, EventArgs e)
    {
      using (Process process = new Process())
      {
        process.StartInfo.FileName = "IExplore.exe";
        process.StartInfo.Arguments = " https://www.registration.example/secure/registration/frmUser_Registration.aspx";
        process.Start();
      }
    }
  }
}
