/*
 * Collects WEP settings in a skinned dialog and, when OK passes validation, writes them to static
 * members of frmWLanScan and closes with DialogResult.OK. The constructor swaps designer fonts and
 * captions for skin and language values, and the Load handler fills the four drop-downs. The Load
 * handler must run before OK can be used, because validation and the copied settings read the
 * combos' selected indexes. Validation and keystroke limiting use the same length table, picked by
 * encryption length and key type. Clicking any of the encryption length, auth type, key type or
 * key slot combos clears the key text, so a key can't outlive a change of length rule.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GallaRia.DotNet.Safari.GUI {
	/// <summary>
	/// WEP Setting form.
	/// </summary>
	public class FrmWEPSettings : GallaRia.DotNet.Safari.SafariGUILib.RoundForm {
		

		private System.ComponentModel.Container components = null;
		private ImgButton imgButtonOk;
		private CheckBox chkKeyEnabled;
		private Label lblKeyValue;
		private Label lblEncLength;
		private Label lblAuthType;
		private Label lblWEPKeyIndex;
		private FlexComboBox flexComboBoxEncLength;
		private FlexComboBox flexComboBoxAuthType;
		private TextBox txtWEPKeyIndex;
		private TextBox txtWEPKeyValue;
		private FlexComboBox flexComboBoxKeyType;
		private Label lblKeyType;
		private FlexComboBox flexComboBoxWEPKeyIndex;
		private ImgButton imgButtonCancel;
		/// <summary>
		/// Becomes 1 only on the successful OK path, just before the dialog closes.
		/// </summary>
		private int intFormClose = 0;
		/// <summary>
		/// Constructor
		/// </summary>
		public FrmWEPSettings() {
			// Required for Windows Form Designer support
			InitializeComponent();
			// These lines must follow InitializeComponent, since the controls exist only after it.
			// They overwrite the designer's fixed fonts and texts, including the Cancel button's
			// designer caption.
			this.Text=GUIContext.ActiveLang.getString(Common.WEP_Caption); 
			GUIFuncLib.initDialogImages(this,false);
			this.chkKeyEnabled.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblEncLength.Font=this.lblAuthType.Font=lblWEPKeyIndex.Font=this.lblKeyValue.Font=lblKeyType.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.txtWEPKeyIndex.Font=this.txtWEPKeyValue.Font=GUIContext.ActiveSkin.FONTS_DATA;
			GUIFuncLib.initImgButton2(imgButtonOk);
			imgButtonOk.Caption="&"+GUIContext.ActiveLang.getString(Common.Ok);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			imgButtonCancel.Caption="&"+GUIContext.ActiveLang.getString(Common.Cancel);
			// Only styles the combos; their items are added later in the Load handler.
			GUIFuncLib.initCombo(this.flexComboBoxAuthType);
			GUIFuncLib.initCombo(this.flexComboBoxEncLength);
			GUIFuncLib.initCombo(this.flexComboBoxKeyType);
			GUIFuncLib.initCombo(flexComboBoxWEPKeyIndex);
			this.chkKeyEnabled.Text=GUIContext.ActiveLang.getString(Common.WEP_EnableEncryption);
			this.lblEncLength.Text=GUIContext.ActiveLang.getString(Common.WEP_EncLength);
			this.lblAuthType.Text=GUIContext.ActiveLang.getString(Common.WEP_AuthType);
			this.lblWEPKeyIndex.Text=GUIContext.ActiveLang.getString(Common.WEP_KeyIndex);
			this.lblKeyValue.Text=GUIContext.ActiveLang.getString(Common.WEP_KeyValue);
			this.lblKeyType.Text=GUIContext.ActiveLang.getString(Common.WEP_KeyType);
		}

		#region Dispose
		/// <summary>
		/// Releases the designer container, then lets RoundForm dispose the controls it owns.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer Code
		private void InitializeComponent() {
			this.lblKeyValue = new System.Windows.Forms.Label();
			this.lblEncLength = new System.Windows.Forms.Label();
			this.lblAuthType = new System.Windows.Forms.Label();
			this.lblWEPKeyIndex = new System.Windows.Forms.Label();
			this.txtWEPKeyValue = new System.Windows.Forms.TextBox();
			this.flexComboBoxEncLength = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxAuthType = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.txtWEPKeyIndex = new System.Windows.Forms.TextBox();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.chkKeyEnabled = new System.Windows.Forms.CheckBox();
			this.flexComboBoxKeyType = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblKeyType = new System.Windows.Forms.Label();
			this.flexComboBoxWEPKeyIndex = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// lblKeyValue
			// 
			this.lblKeyValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblKeyValue.Location = new System.Drawing.Point(24, 212);
			this.lblKeyValue.Name = "lblKeyValue";
			this.lblKeyValue.Size = new System.Drawing.Size(216, 16);
			this.lblKeyValue.TabIndex = 5;
			this.lblKeyValue.Text = "WEP Key Value";
			// 
			// lblEncLength
			// 
			this.lblEncLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEncLength.Location = new System.Drawing.Point(24, 80);
			this.lblEncLength.Name = "lblEncLength";
			this.lblEncLength.Size = new System.Drawing.Size(224, 16);
			this.lblEncLength.TabIndex = 7;
			this.lblEncLength.Text = "Encryption Length";
			// 
			// lblAuthType
			// 
			this.lblAuthType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAuthType.Location = new System.Drawing.Point(24, 112);
			this.lblAuthType.Name = "lblAuthType";
			this.lblAuthType.Size = new System.Drawing.Size(224, 16);
			this.lblAuthType.TabIndex = 9;
			this.lblAuthType.Text = "Authentication Type";
			// 
			// lblWEPKeyIndex
			// 
			this.lblWEPKeyIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWEPKeyIndex.Location = new System.Drawing.Point(24, 180);
			this.lblWEPKeyIndex.Name = "lblWEPKeyIndex";
			this.lblWEPKeyIndex.Size = new System.Drawing.Size(240, 16);
			this.lblWEPKeyIndex.TabIndex = 11;
			this.lblWEPKeyIndex.Text = "WEP Key Index";
			// 
			// txtWEPKeyValue
			// 
			this.txtWEPKeyValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWEPKeyValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtWEPKeyValue.Location = new System.Drawing.Point(288, 210);
			this.txtWEPKeyValue.MaxLength = 26;
			this.txtWEPKeyValue.Name = "txtWEPKeyValue";
			this.txtWEPKeyValue.PasswordChar = '*';
			this.txtWEPKeyValue.Size = new System.Drawing.Size(200, 22);
			this.txtWEPKeyValue.TabIndex = 4;
			this.txtWEPKeyValue.Text = "";
			this.txtWEPKeyValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWEPKeyValue_KeyPress);
			// 
			// flexComboBoxEncLength
			// 
			this.flexComboBoxEncLength.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxEncLength.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxEncLength.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxEncLength.CaptionImage = null;
			this.flexComboBoxEncLength.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxEncLength.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxEncLength.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxEncLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxEncLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxEncLength.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxEncLength.HorizontalItemMargin = 0;
			this.flexComboBoxEncLength.ImageWidth = 0;
			this.flexComboBoxEncLength.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxEncLength.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.OnMouseMove;
			this.flexComboBoxEncLength.Location = new System.Drawing.Point(288, 80);
			this.flexComboBoxEncLength.Name = "flexComboBoxEncLength";
			this.flexComboBoxEncLength.Size = new System.Drawing.Size(200, 23);
			this.flexComboBoxEncLength.TabIndex = 1;
			this.flexComboBoxEncLength.VerticalItemMargin = 0;
			this.flexComboBoxEncLength.Click += new System.EventHandler(this.flexComboBoxEncLength_Click);
			// 
			// flexComboBoxAuthType
			// 
			this.flexComboBoxAuthType.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxAuthType.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxAuthType.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthType.CaptionImage = null;
			this.flexComboBoxAuthType.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxAuthType.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxAuthType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxAuthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxAuthType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxAuthType.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthType.HorizontalItemMargin = 0;
			this.flexComboBoxAuthType.ImageWidth = 0;
			this.flexComboBoxAuthType.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxAuthType.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.OnMouseMove;
			this.flexComboBoxAuthType.Location = new System.Drawing.Point(288, 112);
			this.flexComboBoxAuthType.Name = "flexComboBoxAuthType";
			this.flexComboBoxAuthType.Size = new System.Drawing.Size(200, 23);
			this.flexComboBoxAuthType.TabIndex = 2;
			this.flexComboBoxAuthType.VerticalItemMargin = 0;
			this.flexComboBoxAuthType.Click += new System.EventHandler(this.flexComboBoxAuthType_Click);
			// 
			// txtWEPKeyIndex
			// 
			this.txtWEPKeyIndex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWEPKeyIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtWEPKeyIndex.Location = new System.Drawing.Point(24, 232);
			this.txtWEPKeyIndex.MaxLength = 2;
			this.txtWEPKeyIndex.Name = "txtWEPKeyIndex";
			this.txtWEPKeyIndex.Size = new System.Drawing.Size(200, 22);
			this.txtWEPKeyIndex.TabIndex = 3;
			this.txtWEPKeyIndex.Text = "0";
			this.txtWEPKeyIndex.Visible = false;
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(288, 272);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(96, 16);
			this.imgButtonOk.TabIndex = 5;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// chkKeyEnabled
			// 
			this.chkKeyEnabled.Checked = true;
			this.chkKeyEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkKeyEnabled.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkKeyEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkKeyEnabled.Location = new System.Drawing.Point(24, 48);
			this.chkKeyEnabled.Name = "chkKeyEnabled";
			this.chkKeyEnabled.Size = new System.Drawing.Size(152, 24);
			this.chkKeyEnabled.TabIndex = 0;
			this.chkKeyEnabled.Text = "Enable Encryption";
			// 
			// flexComboBoxKeyType
			// 
			this.flexComboBoxKeyType.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxKeyType.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxKeyType.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyType.CaptionImage = null;
			this.flexComboBoxKeyType.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxKeyType.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxKeyType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxKeyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxKeyType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxKeyType.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyType.HorizontalItemMargin = 0;
			this.flexComboBoxKeyType.ImageWidth = 0;
			this.flexComboBoxKeyType.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxKeyType.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.OnMouseMove;
			this.flexComboBoxKeyType.Location = new System.Drawing.Point(288, 145);
			this.flexComboBoxKeyType.Name = "flexComboBoxKeyType";
			this.flexComboBoxKeyType.Size = new System.Drawing.Size(200, 23);
			this.flexComboBoxKeyType.TabIndex = 12;
			this.flexComboBoxKeyType.VerticalItemMargin = 0;
			this.flexComboBoxKeyType.Click += new System.EventHandler(this.flexComboBoxKeyType_Click);
			// 
			// lblKeyType
			// 
			this.lblKeyType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblKeyType.Location = new System.Drawing.Point(24, 145);
			this.lblKeyType.Name = "lblKeyType";
			this.lblKeyType.Size = new System.Drawing.Size(224, 16);
			this.lblKeyType.TabIndex = 13;
			this.lblKeyType.Text = "WEP Key Type";
			// 
			// flexComboBoxWEPKeyIndex
			// 
			this.flexComboBoxWEPKeyIndex.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxWEPKeyIndex.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxWEPKeyIndex.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxWEPKeyIndex.CaptionImage = null;
			this.flexComboBoxWEPKeyIndex.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxWEPKeyIndex.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxWEPKeyIndex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxWEPKeyIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxWEPKeyIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxWEPKeyIndex.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxWEPKeyIndex.HorizontalItemMargin = 0;
			this.flexComboBoxWEPKeyIndex.ImageWidth = 0;
			this.flexComboBoxWEPKeyIndex.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxWEPKeyIndex.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.OnMouseMove;
			this.flexComboBoxWEPKeyIndex.Location = new System.Drawing.Point(288, 177);
			this.flexComboBoxWEPKeyIndex.Name = "flexComboBoxWEPKeyIndex";
			this.flexComboBoxWEPKeyIndex.Size = new System.Drawing.Size(200, 23);
			this.flexComboBoxWEPKeyIndex.TabIndex = 14;
			this.flexComboBoxWEPKeyIndex.VerticalItemMargin = 0;
			this.flexComboBoxWEPKeyIndex.Click += new System.EventHandler(this.flexComboBoxWEPKeyIndex_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&OK";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(395, 272);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(101, 16);
			this.imgButtonCancel.TabIndex = 15;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// FrmWEPSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(520, 304);
			this.ControlBox = false;
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.flexComboBoxWEPKeyIndex);
			this.Controls.Add(this.flexComboBoxKeyType);
			this.Controls.Add(this.lblKeyType);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.txtWEPKeyIndex);
			this.Controls.Add(this.flexComboBoxAuthType);
			this.Controls.Add(this.flexComboBoxEncLength);
			this.Controls.Add(this.txtWEPKeyValue);
			this.Controls.Add(this.lblWEPKeyIndex);
			this.Controls.Add(this.lblAuthType);
			this.Controls.Add(this.lblEncLength);
			this.Controls.Add(this.chkKeyEnabled);
			this.Controls.Add(this.lblKeyValue);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmWEPSettings";
			this.Text = "FrmSMSSettings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmWEPSettings_Closing);
			this.Load += new System.EventHandler(this.FrmWEPSettings_Load);
			this.Controls.SetChildIndex(this.lblKeyValue, 0);
			this.Controls.SetChildIndex(this.chkKeyEnabled, 0);
			this.Controls.SetChildIndex(this.lblEncLength, 0);
			this.Controls.SetChildIndex(this.lblAuthType, 0);
			this.Controls.SetChildIndex(this.lblWEPKeyIndex, 0);
			this.Controls.SetChildIndex(this.txtWEPKeyValue, 0);
			this.Controls.SetChildIndex(this.flexComboBoxEncLength, 0);
			this.Controls.SetChildIndex(this.flexComboBoxAuthType, 0);
			this.Controls.SetChildIndex(this.txtWEPKeyIndex, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.lblKeyType, 0);
			this.Controls.SetChildIndex(this.flexComboBoxKeyType, 0);
			this.Controls.SetChildIndex(this.flexComboBoxWEPKeyIndex, 0);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Item order matters more than the string values, because later code reads SelectedIndex
		/// directly: key slot 0 to 3, length 0 for 64-bit and 1 for 128-bit, auth 0 for open and 1
		/// for shared, type 0 for ASCII and 1 for hex.
		/// </summary>
		private void addMsgComboItems(){

			FlexListItem[] ircKeyIndex = { 
											 new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_ONE),"0",null),
											 new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_TWO),"1",null),
											 new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_THREE),"2",null),
											 new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_FOUR),"3",null)
										 };
			this.flexComboBoxWEPKeyIndex.Items.AddRange(ircKeyIndex);
            this.flexComboBoxWEPKeyIndex.SelectedIndex=0;

			FlexListItem[] ircEncLen = { 
										   new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_64bit),"0",null),
										   new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_128bit),"1",null)
									   };
			this.flexComboBoxEncLength.Items.AddRange(ircEncLen);
			this.flexComboBoxEncLength.SelectedIndex=0;

			FlexListItem[] ircAuthType = { 
											 new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_Open),"0",null),
											 new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_Shared),"1",null)
										 };
			this.flexComboBoxAuthType.Items.AddRange(ircAuthType);
			this.flexComboBoxAuthType.SelectedIndex=0;

			FlexListItem[] ircKeyType = { 
										   new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_Ascii),"0",null),
			       					       new FlexListItem(GUIContext.ActiveLang.getString(Common.WEP_Hexadecimal),"1",null)
									   };
			this.flexComboBoxKeyType.Items.AddRange(ircKeyType);
			// Hex is the default, so a fresh 64-bit dialog expects 10 characters.
			this.flexComboBoxKeyType.SelectedIndex=1;
		}

		/// <summary>
		/// Items are appended on each call, so this runs once per form instance.
		/// </summary>
		private void FrmWEPSettings_Load(object sender, System.EventArgs e) {

			addMsgComboItems();
        }

		private void FrmWEPSettings_Activated(object sender, System.EventArgs e){
		}

		private void FrmWEPSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e) {		
		}
		
		/// <summary>
		/// Closing with Cancel leaves the frmWLanScan values as they were.
		/// </summary>
		private void imgButtonCancel_Click(object sender, System.EventArgs e) {
            this.DialogResult=DialogResult.Cancel;
			this.Close();			
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e) {
			
			// Blank checks come first so the length rules below never see empty input. The message
			// names the missing field, and focus returns to that field.
			if(this.txtWEPKeyIndex.Text.Trim()=="") {
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WEP_EnterKeyIndex),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtWEPKeyIndex.Focus();
			}
			else if(this.txtWEPKeyValue.Text.Trim()=="") {
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WEP_EnterKeyValue),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtWEPKeyValue.Focus();				
			}
			else {

				// Trimmed length must match exactly: 64-bit needs 5 ASCII or 10 hex characters,
				// and 128-bit needs 13 or 26. For example, 128-bit hex with 25 characters shows
				// the error and keeps the dialog open. Only length is checked here.
				if(flexComboBoxEncLength.SelectedIndex==0) {
					if(flexComboBoxKeyType.SelectedIndex==0 && this.txtWEPKeyValue.Text.Trim().Length!=5) {
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WEPKeyASCII64),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
					else if(flexComboBoxKeyType.SelectedIndex==1 && this.txtWEPKeyValue.Text.Trim().Length!=10) {
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WEPKeyASCII64),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}
				else if(flexComboBoxEncLength.SelectedIndex==1) {
					if(flexComboBoxKeyType.SelectedIndex==0 && this.txtWEPKeyValue.Text.Trim().Length!=13) {
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WEPKeyASCII64),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
					else if(flexComboBoxKeyType.SelectedIndex==1 && this.txtWEPKeyValue.Text.Trim().Length!=26) {
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WEPKeyASCII64),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}

				// Values are copied only after every check passes, so frmWLanScan never gets a
				// half-validated set.
				frmWLanScan.KeyIndex=this.flexComboBoxWEPKeyIndex.SelectedIndex;            
				// Convert.ToBoolean maps any nonzero index to true, so hex gives true and ASCII
				// gives false.
				frmWLanScan.KeyType=Convert.ToBoolean(this.flexComboBoxKeyType.SelectedIndex);
				frmWLanScan.KeyValue=this.txtWEPKeyValue.Text.Trim();
				frmWLanScan.AuthMode=this.flexComboBoxAuthType.SelectedIndex;
				intFormClose=1;
				this.DialogResult=DialogResult.OK;
				this.Close();			
			}
		}

		/// <summary>
		/// Runs before the character is inserted, so a keystroke is rejected once the current
		/// trimmed length already equals the limit. For example, with 64-bit ASCII and 5
		/// characters, 5 &gt; 4 blocks a sixth. Backspace (char 8) is always let through so the
		/// user can shorten the key. MaxLength 26 bounds the largest case.
		/// </summary>
		private void txtWEPKeyValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			if(e.KeyChar==8)
				return;
			if(flexComboBoxEncLength.SelectedIndex==0) {
				if(flexComboBoxKeyType.SelectedIndex==0 && this.txtWEPKeyValue.Text.Trim().Length>4)
					e.Handled=true;
				else if(flexComboBoxKeyType.SelectedIndex==1 && this.txtWEPKeyValue.Text.Trim().Length>9)
					e.Handled=true;
			}
			else if(flexComboBoxEncLength.SelectedIndex==1) {
				if(flexComboBoxKeyType.SelectedIndex==0 && this.txtWEPKeyValue.Text.Trim().Length>12)
					e.Handled=true;
				else if(flexComboBoxKeyType.SelectedIndex==1 && this.txtWEPKeyValue.Text.Trim().Length>25)
					e.Handled=true;
			}
		}

		/// <summary>
		/// Clears the key because the required length depends on this selection.
		/// </summary>
		private void flexComboBoxEncLength_Click(object sender, System.EventArgs e){
			this.txtWEPKeyValue.Text="";
		}

		/// <summary>
		/// Also clears the key on an auth type change, even though auth type does not affect the
		/// length rule.
		/// </summary>
		private void flexComboBoxAuthType_Click(object sender, System.EventArgs e){
			this.txtWEPKeyValue.Text="";
		}
		
		private delegate void ThreadSuspend();
		private void SuspendThread() {
			// BeginInvoke runs SuspendActiceStatus on a thread-pool thread and returns at once
			// without waiting for the result.
			ThreadSuspend ts = new ThreadSuspend(SuspendActiceStatus);    
			IAsyncResult result = ts.BeginInvoke(null,null);
		}		
				
		private void SuspendActiceStatus() {
			GUIContext.AppConStatus.Suspend();			
		}

		/// <summary>
		/// Switching between ASCII and hex changes the required length, so the old key is
		/// discarded.
		/// </summary>
		private void flexComboBoxKeyType_Click(object sender, System.EventArgs e){
			this.txtWEPKeyValue.Text="";
		}

		/// <summary>
		/// Choosing another key slot starts that slot with an empty key.
		/// </summary>
		private void flexComboBoxWEPKeyIndex_Click(object sender, System.EventArgs e){
			this.txtWEPKeyValue.Text="";		
		}
	}
}
