/*
 * Implements a dialog that turns password protection on or off and stores a username, a password
 * and two question-and-answer pairs as AppData keys. On Load, both question combos get the same
 * question list, then loadSecurityInfo reads FlagUserPassword to set the checkbox and enable or
 * clear the fields. Toggling the checkbox repeats that enable-or-clear step. OK runs
 * saveSecurityInfo, which validates, writes every key, saves the data file and closes. Cancel
 * closes without writing. In the code shown, AppData is written only on an OK that passes
 * validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmChPwd.
	/// </summary>
	public class FrmChPwd : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		#region Controls
		private System.Windows.Forms.TextBox txtUsername;
		private System.Windows.Forms.Label lblUsername;
		private System.Windows.Forms.TextBox txtConfNew;
		private System.Windows.Forms.TextBox txtNew;
		private System.Windows.Forms.TextBox txtOld;
		private System.Windows.Forms.Label lblConfNew;
		private System.Windows.Forms.Label lblNew;
		private System.Windows.Forms.Label lblOld;
		private System.Windows.Forms.TextBox txtA2;
		private System.Windows.Forms.TextBox txtA1;
		private System.Windows.Forms.Label lblA2;
		private System.Windows.Forms.Label lblQ2;
		private System.Windows.Forms.Label lblA1;
		private System.Windows.Forms.Label lblQ1;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.CheckBox chkEnablePwd;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxQ1;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxQ2;
		#endregion
		/// <summary>
		/// Designer component container; Dispose releases it only when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmChPwd()
		{
			// Must run first, because every following line sets properties on controls created
			// here; the localized text then replaces the designer's placeholder text.
			InitializeComponent();

			this.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Change_Safari_Password);
			GUIFuncLib.initDialogImages(this, false);
			// The chained assignment gives the checkbox and every label one skin font, overriding
			// the fonts set in InitializeComponent.
			chkEnablePwd.Font = lblUsername.Font = lblOld.Font = lblNew.Font = lblConfNew.Font = lblQ1.Font = lblQ2.Font = lblA1.Font = lblA2.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			// Input controls, including both combos, share the skin's data font.
			txtUsername.Font = txtOld.Font = txtNew.Font = txtConfNew.Font = flexComboBoxQ1.Font = flexComboBoxQ2.Font = txtA1.Font = txtA2.Font = GUIContext.ActiveSkin.FONTS_DATA;

			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			// The & prefix keeps the same form as the designer captions "&OK" and "&Cancel", now
			// on the localized word.
			imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Ok);
			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Cancel);

			chkEnablePwd.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.EnablePassword);
			lblUsername.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.User_Name);
			lblOld.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Old) + " " + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Password);
			lblNew.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.New) + " " + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Password);
			lblConfNew.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Confirm) + " " + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.New) + " " + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Password);
			// No space is inserted, so a localized "Question" becomes "Question1" unless the
			// string itself ends with a space.
			lblQ1.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Question) + "1";
			lblQ2.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Question) + "2";
			lblA1.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Answer);
			lblA2.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Answer);

			// Only prepares the combos; their items are added later in FrmChPwd_Load.
			GUIFuncLib.initCombo(flexComboBoxQ1);
			GUIFuncLib.initCombo(flexComboBoxQ2);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null )
			{
				components.Dispose();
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
			this.chkEnablePwd = new System.Windows.Forms.CheckBox();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.txtConfNew = new System.Windows.Forms.TextBox();
			this.txtNew = new System.Windows.Forms.TextBox();
			this.txtOld = new System.Windows.Forms.TextBox();
			this.lblConfNew = new System.Windows.Forms.Label();
			this.lblNew = new System.Windows.Forms.Label();
			this.lblOld = new System.Windows.Forms.Label();
			this.txtA2 = new System.Windows.Forms.TextBox();
			this.txtA1 = new System.Windows.Forms.TextBox();
			this.lblA2 = new System.Windows.Forms.Label();
			this.lblQ2 = new System.Windows.Forms.Label();
			this.lblA1 = new System.Windows.Forms.Label();
			this.lblQ1 = new System.Windows.Forms.Label();
			this.flexComboBoxQ1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxQ2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// chkEnablePwd
			// 
			this.chkEnablePwd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkEnablePwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkEnablePwd.Location = new System.Drawing.Point(16, 32);
			this.chkEnablePwd.Name = "chkEnablePwd";
			this.chkEnablePwd.Size = new System.Drawing.Size(296, 24);
			this.chkEnablePwd.TabIndex = 3;
			this.chkEnablePwd.Text = "Enable Zafari Password protection";
			this.chkEnablePwd.CheckedChanged += new System.EventHandler(this.chkEnablePwd_CheckedChanged);
			// 
			// txtUsername
			// 
			this.txtUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtUsername.Location = new System.Drawing.Point(200, 64);
			this.txtUsername.MaxLength = 50;
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(224, 22);
			this.txtUsername.TabIndex = 5;
			this.txtUsername.Text = "";
			this.txtUsername.LostFocus += new System.EventHandler(this.checkToEnableSecurity);
			this.txtUsername.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// lblUsername
			// 
			this.lblUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUsername.Location = new System.Drawing.Point(16, 64);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(96, 16);
			this.lblUsername.TabIndex = 4;
			this.lblUsername.Text = "Username";
			// 
			// txtConfNew
			// 
			this.txtConfNew.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtConfNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtConfNew.Location = new System.Drawing.Point(200, 160);
			this.txtConfNew.MaxLength = 15;
			this.txtConfNew.Name = "txtConfNew";
			this.txtConfNew.PasswordChar = '*';
			this.txtConfNew.Size = new System.Drawing.Size(224, 22);
			this.txtConfNew.TabIndex = 11;
			this.txtConfNew.Text = "";
			this.txtConfNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// txtNew
			// 
			this.txtNew.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtNew.Location = new System.Drawing.Point(200, 128);
			this.txtNew.MaxLength = 15;
			this.txtNew.Name = "txtNew";
			this.txtNew.PasswordChar = '*';
			this.txtNew.Size = new System.Drawing.Size(224, 22);
			this.txtNew.TabIndex = 9;
			this.txtNew.Text = "";
			this.txtNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// txtOld
			// 
			this.txtOld.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOld.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtOld.Location = new System.Drawing.Point(200, 96);
			this.txtOld.MaxLength = 15;
			this.txtOld.Name = "txtOld";
			this.txtOld.PasswordChar = '*';
			this.txtOld.Size = new System.Drawing.Size(224, 22);
			this.txtOld.TabIndex = 7;
			this.txtOld.Text = "";
			this.txtOld.LostFocus += new System.EventHandler(this.checkToEnableSecurity);
			this.txtOld.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// lblConfNew
			// 
			this.lblConfNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblConfNew.Location = new System.Drawing.Point(16, 160);
			this.lblConfNew.Name = "lblConfNew";
			this.lblConfNew.Size = new System.Drawing.Size(176, 16);
			this.lblConfNew.TabIndex = 10;
			this.lblConfNew.Text = "Confirm New Password";
			// 
			// lblNew
			// 
			this.lblNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNew.Location = new System.Drawing.Point(16, 128);
			this.lblNew.Name = "lblNew";
			this.lblNew.Size = new System.Drawing.Size(152, 16);
			this.lblNew.TabIndex = 8;
			this.lblNew.Text = "New Password";
			// 
			// lblOld
			// 
			this.lblOld.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOld.Location = new System.Drawing.Point(16, 96);
			this.lblOld.Name = "lblOld";
			this.lblOld.Size = new System.Drawing.Size(128, 16);
			this.lblOld.TabIndex = 6;
			this.lblOld.Text = "Old Password";
			// 
			// txtA2
			// 
			this.txtA2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtA2.Location = new System.Drawing.Point(200, 288);
			this.txtA2.MaxLength = 50;
			this.txtA2.Name = "txtA2";
			this.txtA2.Size = new System.Drawing.Size(224, 22);
			this.txtA2.TabIndex = 19;
			this.txtA2.Text = "";
			this.txtA2.LostFocus += new System.EventHandler(this.checkToEnableSecurity);
			this.txtA2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// txtA1
			// 
			this.txtA1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtA1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtA1.Location = new System.Drawing.Point(200, 224);
			this.txtA1.MaxLength = 50;
			this.txtA1.Name = "txtA1";
			this.txtA1.Size = new System.Drawing.Size(224, 22);
			this.txtA1.TabIndex = 15;
			this.txtA1.Text = "";
			this.txtA1.LostFocus += new System.EventHandler(this.checkToEnableSecurity);
			this.txtA1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// lblA2
			// 
			this.lblA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblA2.Location = new System.Drawing.Point(16, 288);
			this.lblA2.Name = "lblA2";
			this.lblA2.Size = new System.Drawing.Size(96, 16);
			this.lblA2.TabIndex = 18;
			this.lblA2.Text = "Answer";
			// 
			// lblQ2
			// 
			this.lblQ2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblQ2.Location = new System.Drawing.Point(16, 256);
			this.lblQ2.Name = "lblQ2";
			this.lblQ2.Size = new System.Drawing.Size(96, 16);
			this.lblQ2.TabIndex = 16;
			this.lblQ2.Text = "Question 2";
			// 
			// lblA1
			// 
			this.lblA1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblA1.Location = new System.Drawing.Point(16, 224);
			this.lblA1.Name = "lblA1";
			this.lblA1.Size = new System.Drawing.Size(96, 16);
			this.lblA1.TabIndex = 14;
			this.lblA1.Text = "Answer";
			// 
			// lblQ1
			// 
			this.lblQ1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblQ1.Location = new System.Drawing.Point(16, 192);
			this.lblQ1.Name = "lblQ1";
			this.lblQ1.Size = new System.Drawing.Size(96, 16);
			this.lblQ1.TabIndex = 12;
			this.lblQ1.Text = "Question 1";
			// 
			// flexComboBoxQ1
			// 
			this.flexComboBoxQ1.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxQ1.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxQ1.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxQ1.CaptionImage = null;
			this.flexComboBoxQ1.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxQ1.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxQ1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxQ1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxQ1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxQ1.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxQ1.HorizontalItemMargin = 0;
			this.flexComboBoxQ1.ImageWidth = 0;
			this.flexComboBoxQ1.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxQ1.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SelectFullLine;
			this.flexComboBoxQ1.Location = new System.Drawing.Point(200, 192);
			this.flexComboBoxQ1.Name = "flexComboBoxQ1";
			this.flexComboBoxQ1.Size = new System.Drawing.Size(224, 23);
			this.flexComboBoxQ1.TabIndex = 13;
			this.flexComboBoxQ1.VerticalItemMargin = 0;
			this.flexComboBoxQ1.LostFocus += new System.EventHandler(this.checkToEnableSecurity);
			// 
			// flexComboBoxQ2
			// 
			this.flexComboBoxQ2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxQ2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxQ2.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxQ2.CaptionImage = null;
			this.flexComboBoxQ2.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxQ2.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxQ2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxQ2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxQ2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxQ2.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxQ2.HorizontalItemMargin = 0;
			this.flexComboBoxQ2.ImageWidth = 0;
			this.flexComboBoxQ2.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxQ2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SelectFullLine;
			this.flexComboBoxQ2.Location = new System.Drawing.Point(200, 256);
			this.flexComboBoxQ2.Name = "flexComboBoxQ2";
			this.flexComboBoxQ2.Size = new System.Drawing.Size(224, 23);
			this.flexComboBoxQ2.TabIndex = 17;
			this.flexComboBoxQ2.VerticalItemMargin = 0;
			this.flexComboBoxQ2.LostFocus += new System.EventHandler(this.checkToEnableSecurity);
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(205, 344);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(96, 20);
			this.imgButtonOk.TabIndex = 20;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(309, 344);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(96, 20);
			this.imgButtonCancel.TabIndex = 21;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// FrmChPwd
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(440, 384);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.flexComboBoxQ2);
			this.Controls.Add(this.flexComboBoxQ1);
			this.Controls.Add(this.txtA2);
			this.Controls.Add(this.txtA1);
			this.Controls.Add(this.lblA2);
			this.Controls.Add(this.lblQ2);
			this.Controls.Add(this.lblA1);
			this.Controls.Add(this.lblQ1);
			this.Controls.Add(this.txtConfNew);
			this.Controls.Add(this.txtNew);
			this.Controls.Add(this.txtOld);
			this.Controls.Add(this.lblConfNew);
			this.Controls.Add(this.lblNew);
			this.Controls.Add(this.lblOld);
			this.Controls.Add(this.txtUsername);
			this.Controls.Add(this.lblUsername);
			this.Controls.Add(this.chkEnablePwd);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmChPwd";
			this.Text = "FrmChPwd";
			this.Load += new System.EventHandler(this.FrmChPwd_Load);
			this.Controls.SetChildIndex(this.chkEnablePwd, 0);
			this.Controls.SetChildIndex(this.lblUsername, 0);
			this.Controls.SetChildIndex(this.txtUsername, 0);
			this.Controls.SetChildIndex(this.lblOld, 0);
			this.Controls.SetChildIndex(this.lblNew, 0);
			this.Controls.SetChildIndex(this.lblConfNew, 0);
			this.Controls.SetChildIndex(this.txtOld, 0);
			this.Controls.SetChildIndex(this.txtNew, 0);
			this.Controls.SetChildIndex(this.txtConfNew, 0);
			this.Controls.SetChildIndex(this.lblQ1, 0);
			this.Controls.SetChildIndex(this.lblA1, 0);
			this.Controls.SetChildIndex(this.lblQ2, 0);
			this.Controls.SetChildIndex(this.lblA2, 0);
			this.Controls.SetChildIndex(this.txtA1, 0);
			this.Controls.SetChildIndex(this.txtA2, 0);
			this.Controls.SetChildIndex(this.flexComboBoxQ1, 0);
			this.Controls.SetChildIndex(this.flexComboBoxQ2, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region utility functions
		private void loadSecurityInfo()
		{
			// bool.Parse throws if the stored flag is not true/false text. Setting Checked raises
			// CheckedChanged whenever the value differs from the current one, so a stored "True"
			// runs the handler's enable branch before the same work below.
			chkEnablePwd.Checked = bool.Parse(AppData.readKey("FlagUserPassword"));

			if (chkEnablePwd.Checked == false)
			{
				emptyAppData();
				// The old-password box is not touched here and keeps its current Enabled state.
				txtUsername.Enabled = txtNew.Enabled = 
					txtConfNew.Enabled = txtA1.Enabled =	txtA2.Enabled = false;
				flexComboBoxQ1.SelectedItem = flexComboBoxQ2.SelectedItem = null;
				flexComboBoxQ1.Enabled = flexComboBoxQ2.Enabled = false;
			}
			else if (chkEnablePwd.Checked == true)
			{
				txtUsername.Enabled = txtOld.Enabled = txtNew.Enabled = 
					txtConfNew.Enabled = txtA1.Enabled =	txtA2.Enabled = true;
				flexComboBoxQ1.SelectedItem = flexComboBoxQ2.SelectedItem = null;
				flexComboBoxQ1.Enabled = flexComboBoxQ2.Enabled = true;
				// Runs after the combos are cleared, so a question is selected only if its stored
				// value is found.
				loadFromAppData();
			}
		}

		private void emptyAppData()
		{
			// Clears the controls only; no AppData key is written until saveSecurityInfo.
			txtUsername.Text = txtOld.Text = txtNew.Text = txtConfNew.Text = "";
			flexComboBoxQ1.SelectedItem = flexComboBoxQ2.SelectedItem = null;
			txtA1.Text = txtA2.Text = "";
		}

		private void loadFromAppData()
		{
			txtUsername.Text = AppData.readKey("KeyUserName");
			// Password boxes always start blank, so the stored password is never shown.
			txtOld.Text = txtNew.Text = txtConfNew.Text = "";
			
			// question1
			GUIFuncLib.findByValueInFlexCombo(flexComboBoxQ1, AppData.readKey("KeyQuestion1"), true);
			// The answer is loaded even when no matching question was found in the combo.
			txtA1.Text = AppData.readKey("KeyAnswer1");

			// question2
			GUIFuncLib.findByValueInFlexCombo(flexComboBoxQ2, AppData.readKey("KeyQuestion2"), true);
			txtA2.Text = AppData.readKey("KeyAnswer2");
		}

		private void checkToEnableSecurity(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Returns false without a message when protection is off; saveSecurityInfo only calls it
		/// when the box is checked. The checks run in order, and the first failure shows its
		/// message, focuses the offending field and leaves bRet false.
		/// </summary>
		private bool IsValidToSave()
		{
			bool bRet = false;
			if (chkEnablePwd.Checked)
			{
				if (txtUsername.Text.Length == 0)
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.PleaseEnterUName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtUsername.Focus();
				}
				else if (AppData.readKey("KeyPassword") != string.Empty && txtOld.Text != AppData.readKey("KeyPassword"))
				{
					// Reached when a password is stored and the old-password box doesn't match it
					// exactly; with no stored password this check is skipped.
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.PleaseEnterPwd), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtOld.Focus();
				}
				else if (txtNew.Text.Length > 0 && txtConfNew.Text.Length == 0)
				{
					// Example: new "abc" with an empty confirmation fails here and focuses the
					// confirmation box.
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.MismatchedPwd), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtConfNew.Focus();
				}
				else if (txtNew.Text.Length > 0 && txtConfNew.Text.Length > 0 && txtConfNew.Text != txtNew.Text)
				{
					// Example: new "abc" with confirmation "abd" fails here, but focus goes to the
					// new-password box. An empty new password passes both checks and keeps the old
					// one.
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.MismatchedPwd), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtNew.Focus();
				}
				else if (flexComboBoxQ1.SelectedItem != null && txtA1.Text.Length == 0)
				{
					// An answer is required only for a question that is selected; with no question
					// chosen, the answer box is not checked.
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.PleaseEnterAns1), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtA1.Focus();
				}
				else if (flexComboBoxQ2.SelectedItem != null && txtA2.Text.Length == 0)
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.PleaseEnterAns2), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtA2.Focus();
				}
				else
				{
					bRet = true;
				}
			}
			return bRet;
		}

		private void saveSecurityInfo()
		{
			// IsValidToSave has already shown its message, so just keep the dialog open.
			if (chkEnablePwd.Checked && !IsValidToSave()) return;
			// Switching protection off also needs the stored password typed in the old-password
			// box, which the CheckedChanged handler leaves enabled for this reason.
			if (!chkEnablePwd.Checked && AppData.readKey("KeyPassword") != string.Empty && txtOld.Text != AppData.readKey("KeyPassword"))
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.PleaseEnterPwd), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtOld.Focus();
				return;
			}
			if (chkEnablePwd.Checked)
			{
				AppData.writeKey("FlagUserPassword", chkEnablePwd.Checked.ToString());
				AppData.writeKey("KeyUserName", txtUsername.Text);
				// Validation ensures a non-empty new password equals its confirmation. Otherwise
				// the old box is stored: stored "p1", old "p1", new empty writes "p1" back.
				if (txtNew.Text.Length > 0 && txtConfNew.Text.Length > 0 && txtNew.Text == txtConfNew.Text)
				{
					AppData.writeKey("KeyPassword", txtNew.Text);
				}
				else
				{
					AppData.writeKey("KeyPassword", txtOld.Text);
				}

				FlexListItem fItem;
				// question1
				if (flexComboBoxQ1.SelectedItem != null)
				{
					fItem = (FlexListItem)(flexComboBoxQ1.SelectedItem);
					// The item's value is stored rather than its localized text, so
					// loadFromAppData can reselect it under any language.
					AppData.writeKey("KeyQuestion1", fItem.ItemValue);
					AppData.writeKey("KeyAnswer1", txtA1.Text);
				}
				else
				{
					// With no question selected, both key and answer are blanked so no orphan
					// answer remains.
					AppData.writeKey("KeyQuestion1", "");
					AppData.writeKey("KeyAnswer1", "");
				}
				// question2
				if (flexComboBoxQ2.SelectedItem != null)
				{
					fItem = (FlexListItem)(flexComboBoxQ2.SelectedItem);
					AppData.writeKey("KeyQuestion2", fItem.ItemValue);
					AppData.writeKey("KeyAnswer2", txtA2.Text);
				}
				else
				{
					AppData.writeKey("KeyQuestion2", "");
					AppData.writeKey("KeyAnswer2", "");
				}
			}
			else
			{
				// "False" is the text that bool.Parse reads back in loadSecurityInfo.
				AppData.writeKey("FlagUserPassword", "False");
				AppData.writeKey("KeyUserName", "");
				AppData.writeKey("KeyPassword", "");
				AppData.writeKey("KeyQuestion1", "");
				AppData.writeKey("KeyAnswer1", "");
				AppData.writeKey("KeyQuestion2", "");
				AppData.writeKey("KeyAnswer2", "");

			}
			// Written only after every key is set; Close follows the save.
			AppData.saveDataFile();
			this.Close();
		}

		/// <summary>
		/// Each item pairs the localized text shown to the user with a Common value, and the value
		/// is what gets saved.
		/// </summary>
		private void fillQuestions(FlexComboBox flCombo)
		{
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavColor), Common.YrFavColor, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrBirthDate), Common.YrBirthDate, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFirstCar), Common.YrFirstCar, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrMotherName), Common.YrMotherName, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrPlaceBirth), Common.YrPlaceBirth, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavActor), Common.YrFavActor, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavActress), Common.YrFavActress, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavColor), Common.YrFavColor, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavFlower), Common.YrFavFlower, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavAnimal), Common.YrFavAnimal, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrDrvLicense), Common.YrDrvLicense, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavSong), Common.YrFavSong, null));
			flCombo.Items.Add(new FlexListItem(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.YrFavCity), Common.YrFavCity, null));
		}

		#endregion

		#region control events
		private void FrmChPwd_Load(object sender, System.EventArgs e)
		{
			// fill the combos
			fillQuestions(flexComboBoxQ1);
			// Both combos get the same list, so the same question can be picked twice. Filling
			// must come before loadSecurityInfo, because selecting a stored question by value
			// needs the items present.
			fillQuestions(flexComboBoxQ2);

			// load the data
			loadSecurityInfo();
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// The dialog closes only if saveSecurityInfo passes its checks and reaches its own
			// Close.
			saveSecurityInfo();
		}

		private void OnTextKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Enter acts like Tab and moves focus to the next control in tab order instead of
				// submitting.
				SendKeys.Send("{TAB}");
			}
		}

		private void chkEnablePwd_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkEnablePwd.Checked == false)
			{
				// Clears typed values, then leaves only the old-password box enabled, so the
				// stored password can be entered to confirm turning protection off.
				emptyAppData();
				txtOld.Enabled = true;
				txtUsername.Enabled = txtNew.Enabled = 
					txtConfNew.Enabled = txtA1.Enabled =	txtA2.Enabled = false;
				flexComboBoxQ1.SelectedItem = flexComboBoxQ2.SelectedItem = null;
				flexComboBoxQ1.Enabled = flexComboBoxQ2.Enabled = false;
			}
			else if (chkEnablePwd.Checked == true)
			{
				txtUsername.Enabled = txtOld.Enabled = txtNew.Enabled = 
					txtConfNew.Enabled = txtA1.Enabled =	txtA2.Enabled = true;
				flexComboBoxQ1.SelectedItem = flexComboBoxQ2.SelectedItem = null;
				flexComboBoxQ1.Enabled = flexComboBoxQ2.Enabled = true;
				// Re-checking reloads the stored values, which discards anything typed before the
				// box was unchecked.
				loadFromAppData();
			}
		}
		#endregion
	}
}
