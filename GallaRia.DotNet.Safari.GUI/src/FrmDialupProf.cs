/*
 * Edits a dial-up profile object: the Load event binds the text boxes to the profile and its
 * nested user-security and dial-up objects, so typed text reaches those objects through data
 * binding, while the VPN type is copied back by hand only when OK passes validation. The
 * constructor sets captions, fonts, the default-checkbox state and, for View, read-only mode. Both
 * buttons put the checkbox state in Tag and set DialogResult before closing, so the caller reads
 * Tag and DialogResult after the dialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.Reflection;

namespace GallaRia.DotNet.Safari.GUI 
{
	/// <summary>
	/// Summary description for FrmDialupProf.
	/// </summary>
	public class FrmDialupProf : RoundForm 
	{
		private System.Windows.Forms.TextBox txtProfName;
		private System.Windows.Forms.Label lblProfName;
		private System.Windows.Forms.GroupBox grpbxSec;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.GroupBox grpbxDialup;
		private System.Windows.Forms.TextBox txtDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.TextBox txtPhone;
		private Safari.SafariGUILib.ImgButton imgButtonCancel;
		private Safari.SafariGUILib.ImgButton imgButtonOk;
		private System.Windows.Forms.Label lblPhone;
		/// <summary>
		/// Profile being shown; bound in Load, and its TypeOfVPN is written on a valid OK.
		/// </summary>
		private SafariProfile m_objProf;
		/// <summary>
		/// View locks the controls; New and EditUpdate decide whether IsValid runs the
		/// duplicate-name check.
		/// </summary>
		private UserAction m_enAction;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox chkSetAsDefault;
		private System.Windows.Forms.Label lblVPN;
		private Safari.SafariGUILib.FlexComboBox flexComboBoxVPN;
		/// <summary>
		/// Name the profile had when the dialog opened, so an edit that keeps its name is not
		/// reported as a duplicate of itself.
		/// </summary>
		private string m_strOrigProfName;

		public FrmDialupProf(SafariProfile objProf, UserAction enAction, string strCaption)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_objProf = objProf;
			m_enAction = enAction;
			// Captured before Load binds txtProfName, because the binding later writes edited text
			// into ProfileName.
			m_strOrigProfName = m_objProf.ProfileName;

			// Closing the window without either button therefore reports Cancel.
			DialogResult = DialogResult.Cancel;
			this.Text = strCaption + " " + GUIContext.ActiveLang.getString(Common.Dialup) + " " + GUIContext.ActiveLang.getString(Common.Profile);
			//Set the title font for the dialog
			GUIFuncLib.initDialogImages(this, true);

			//set as a default
			this.chkSetAsDefault.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE; //sub-title <sub-contents>
			this.chkSetAsDefault.Text = GUIContext.ActiveLang.getString(Common.SetAsDefault);
			// The box starts checked for every action except View.
			if(m_enAction == UserAction.View)
				chkSetAsDefault.Checked = false;
			else
				chkSetAsDefault.Checked = true;
			// Tag holds the checkbox state from the start, so it has a value even if neither
			// button handler runs.
			this.Tag = chkSetAsDefault.Checked;
			
			//VPN
			this.lblVPN.Font  = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE; //sub-title <sub-contents>
			GUIFuncLib.initCombo(this.flexComboBoxVPN);

			//OK, Cancel			
			this.imgButtonCancel.Caption =  GUIContext.ActiveLang.getString(Common.Cancel);
			this.imgButtonOk.Caption =  GUIContext.ActiveLang.getString(Common.Ok);			
			GUIFuncLib.initImgButton2(this.imgButtonCancel);			
			GUIFuncLib.initImgButton2(this.imgButtonOk);			
			
			//set the fonts for the labels
			this.lblDomain.Font = this.lblPassword.Font = this.lblPhone.Font = 
				this.lblProfName.Font = this.lblUserName.Font  = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE; //sub-title <sub-contents>
			this.grpbxDialup.Font  = this.grpbxSec.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE; //sub-title <sub-contents>
			this.txtDomain.Font = this.txtPassword.Font = this.txtPhone.Font = 
				this.txtProfName.Font = this.txtUserName.Font = GUIContext.ActiveSkin.FONTS_DATA; //data value <data-values>

			//set the labels text
			this.lblProfName.Text = GUIContext.ActiveLang.getString(Common.ProfileName);
			this.grpbxSec.Text = GUIContext.ActiveLang.getString(Common.UserSecurityInformation);
			this.lblUserName.Text = GUIContext.ActiveLang.getString(Common.UserName);
			this.lblPassword.Text = GUIContext.ActiveLang.getString(Common.Password);
			this.grpbxDialup.Text = GUIContext.ActiveLang.getString(Common.Dialup);
			this.lblDomain.Text = GUIContext.ActiveLang.getString(Common.Domain);
			this.lblPhone.Text = GUIContext.ActiveLang.getString(Common.Phone);

			if(m_enAction == UserAction.View)
			{
				// ReadOnly keeps the text visible and Enabled stays true, so the Focus calls in
				// IsValid still work in View mode.
				this.txtProfName.ReadOnly = this.txtDomain.ReadOnly = 
					this.txtPassword.ReadOnly = this.txtPhone.ReadOnly = 
					this.txtUserName.ReadOnly = true;
				this.flexComboBoxVPN.Enabled = this.chkSetAsDefault.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.txtProfName = new System.Windows.Forms.TextBox();
			this.lblProfName = new System.Windows.Forms.Label();
			this.grpbxSec = new System.Windows.Forms.GroupBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.grpbxDialup = new System.Windows.Forms.GroupBox();
			this.txtDomain = new System.Windows.Forms.TextBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.lblPhone = new System.Windows.Forms.Label();
			this.imgButtonCancel = new Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new Safari.SafariGUILib.ImgButton();
			this.chkSetAsDefault = new System.Windows.Forms.CheckBox();
			this.lblVPN = new System.Windows.Forms.Label();
			this.flexComboBoxVPN = new Safari.SafariGUILib.FlexComboBox();
			this.grpbxSec.SuspendLayout();
			this.grpbxDialup.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtProfName
			// 
			this.txtProfName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProfName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtProfName.Location = new System.Drawing.Point(200, 40);
			this.txtProfName.MaxLength = 50;
			this.txtProfName.Name = "txtProfName";
			this.txtProfName.Size = new System.Drawing.Size(168, 22);
			this.txtProfName.TabIndex = 4;
			this.txtProfName.Text = "";
			// 
			// lblProfName
			// 
			this.lblProfName.Location = new System.Drawing.Point(24, 40);
			this.lblProfName.Name = "lblProfName";
			this.lblProfName.Size = new System.Drawing.Size(136, 24);
			this.lblProfName.TabIndex = 3;
			this.lblProfName.Text = "Profile Name";
			// 
			// grpbxSec
			// 
			this.grpbxSec.Controls.Add(this.txtPassword);
			this.grpbxSec.Controls.Add(this.lblPassword);
			this.grpbxSec.Controls.Add(this.txtUserName);
			this.grpbxSec.Controls.Add(this.lblUserName);
			this.grpbxSec.Location = new System.Drawing.Point(24, 72);
			this.grpbxSec.Name = "grpbxSec";
			this.grpbxSec.Size = new System.Drawing.Size(360, 120);
			this.grpbxSec.TabIndex = 5;
			this.grpbxSec.TabStop = false;
			this.grpbxSec.Text = "User Security";
			// 
			// txtPassword
			// 
			this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPassword.Location = new System.Drawing.Point(176, 80);
			this.txtPassword.MaxLength = 25;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(168, 22);
			this.txtPassword.TabIndex = 3;
			this.txtPassword.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 80);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(136, 24);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password";
			// 
			// txtUserName
			// 
			this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtUserName.Location = new System.Drawing.Point(176, 40);
			this.txtUserName.MaxLength = 50;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(168, 22);
			this.txtUserName.TabIndex = 1;
			this.txtUserName.Text = "";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 40);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(136, 24);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "User Name";
			// 
			// grpbxDialup
			// 
			this.grpbxDialup.Controls.Add(this.txtDomain);
			this.grpbxDialup.Controls.Add(this.lblDomain);
			this.grpbxDialup.Controls.Add(this.txtPhone);
			this.grpbxDialup.Controls.Add(this.lblPhone);
			this.grpbxDialup.Location = new System.Drawing.Point(24, 200);
			this.grpbxDialup.Name = "grpbxDialup";
			this.grpbxDialup.Size = new System.Drawing.Size(360, 120);
			this.grpbxDialup.TabIndex = 6;
			this.grpbxDialup.TabStop = false;
			this.grpbxDialup.Text = "Dialup";
			// 
			// txtDomain
			// 
			this.txtDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtDomain.Location = new System.Drawing.Point(176, 80);
			this.txtDomain.MaxLength = 50;
			this.txtDomain.Name = "txtDomain";
			this.txtDomain.Size = new System.Drawing.Size(168, 22);
			this.txtDomain.TabIndex = 3;
			this.txtDomain.Text = "";
			// 
			// lblDomain
			// 
			this.lblDomain.Location = new System.Drawing.Point(16, 80);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(136, 24);
			this.lblDomain.TabIndex = 2;
			this.lblDomain.Text = "Domain";
			// 
			// txtPhone
			// 
			this.txtPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPhone.Location = new System.Drawing.Point(176, 40);
			this.txtPhone.MaxLength = 25;
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(168, 22);
			this.txtPhone.TabIndex = 1;
			this.txtPhone.Text = "";
			// 
			// lblPhone
			// 
			this.lblPhone.Location = new System.Drawing.Point(16, 40);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(136, 24);
			this.lblPhone.TabIndex = 0;
			this.lblPhone.Text = "Phone";
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(296, 400);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 8;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(184, 400);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 7;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// chkSetAsDefault
			// 
			this.chkSetAsDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSetAsDefault.Location = new System.Drawing.Point(216, 328);
			this.chkSetAsDefault.Name = "chkSetAsDefault";
			this.chkSetAsDefault.Size = new System.Drawing.Size(168, 16);
			this.chkSetAsDefault.TabIndex = 9;
			this.chkSetAsDefault.Text = "Set as default";
			// 
			// lblVPN
			// 
			this.lblVPN.Location = new System.Drawing.Point(24, 328);
			this.lblVPN.Name = "lblVPN";
			this.lblVPN.Size = new System.Drawing.Size(64, 16);
			this.lblVPN.TabIndex = 10;
			this.lblVPN.Text = "VPN";
			// 
			// flexComboBoxVPN
			// 
			this.flexComboBoxVPN.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxVPN.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxVPN.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.CaptionImage = null;
			this.flexComboBoxVPN.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxVPN.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxVPN.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxVPN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxVPN.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxVPN.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.HorizontalItemMargin = 0;
			this.flexComboBoxVPN.ImageWidth = 0;
			this.flexComboBoxVPN.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxVPN.ItemSelectionMode = Safari.SafariGUILib.FlexListBoxSelMode.FullRowSelection;
			this.flexComboBoxVPN.Location = new System.Drawing.Point(92, 328);
			this.flexComboBoxVPN.Name = "flexComboBoxVPN";
			this.flexComboBoxVPN.Size = new System.Drawing.Size(108, 23);
			this.flexComboBoxVPN.TabIndex = 11;
			this.flexComboBoxVPN.VerticalItemMargin = 0;
			// 
			// FrmDialupProf
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(408, 432);
			this.Controls.Add(this.flexComboBoxVPN);
			this.Controls.Add(this.lblVPN);
			this.Controls.Add(this.chkSetAsDefault);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.grpbxDialup);
			this.Controls.Add(this.grpbxSec);
			this.Controls.Add(this.txtProfName);
			this.Controls.Add(this.lblProfName);
			this.DockPadding.Top = 22;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmDialupProf";
			this.Text = "FrmDialupProf";
			this.Load += new System.EventHandler(this.FrmDialupProf_Load);
			this.Controls.SetChildIndex(this.lblProfName, 0);
			this.Controls.SetChildIndex(this.txtProfName, 0);
			this.Controls.SetChildIndex(this.grpbxSec, 0);
			this.Controls.SetChildIndex(this.grpbxDialup, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.chkSetAsDefault, 0);
			this.Controls.SetChildIndex(this.lblVPN, 0);
			this.Controls.SetChildIndex(this.flexComboBoxVPN, 0);
			this.grpbxSec.ResumeLayout(false);
			this.grpbxDialup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Methods to populate the screen

		/// <summary>
		/// Runs from Load, after the constructor has built the controls. InvokeMember reads the
		/// public instance properties UserSecurityInformation and DialupInformation by name, and
		/// each text box binds to a property of the object returned. Any exception is logged and
		/// not rethrown, so bindings after the failing one are left unset.
		/// </summary>
		private void GetObjectValues()
		{
			try
			{
				//dial up profile
				txtProfName.DataBindings.Add("Text", m_objProf, "ProfileName");
				//user security
				txtUserName.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("UserSecurityInformation", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, m_objProf, null), "UserName");
				txtPassword.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("UserSecurityInformation", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, m_objProf, null), "Password");
				//dialup
				txtPhone.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DialupInformation", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, m_objProf, null), "Phone");
				txtDomain.DataBindings.Add("Text", m_objProf.GetType().InvokeMember("DialupInformation", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, m_objProf, null), "Domain");
				
				//VPN - select the combo values for the type
				fillComboWithEnum(this.flexComboBoxVPN, typeof(VPNConnectionType));
				// Selects the item whose value is the current enum name, which matches the values
				// written by fillComboWithEnum.
				GUIFuncLib.findByValueInFlexCombo(this.flexComboBoxVPN, m_objProf.TypeOfVPN.ToString(), true);
			}
			catch(Exception exc)
			{
				GUIContext.AppBugsHandler.Log(exc, false);
			}
		}

		/// <summary>
		/// Only the VPN type is copied here; the text fields reach the profile through their
		/// bindings. If nothing is selected, the cast gives null, the failure is logged, and
		/// TypeOfVPN keeps its old value.
		/// </summary>
		private void setObjectValues()
		{
			try
			{
				//set the VPN
				m_objProf.TypeOfVPN = (VPNConnectionType) System.Enum.Parse(typeof(VPNConnectionType), ((FlexListItem)this.flexComboBoxVPN.SelectedItem).ItemValue, true); 
			}
			catch(Exception exc)
			{
				GUIContext.AppBugsHandler.Log(exc, false);
			}
		}

		/// <summary>
		/// Each enum name is shown with underscores as spaces but stored unchanged as the item
		/// value, so Enum.Parse in setObjectValues gets it back; a name A_B displays as "A B" and
		/// keeps the value "A_B".
		/// </summary>
		private void fillComboWithEnum(FlexComboBox objCombo, Type objType)
		{
			FlexListItem item;
			foreach(string str in Enum.GetNames(objType))
			{
				item = new FlexListItem(str.Replace("_", " "), str,null);
				objCombo.Items.Add(item);
			}
		}
		#endregion

		#region Methods used to validate the data

		/// <summary>
		/// Checks run in order: name present, name characters, duplicate file, then phone. At most
		/// one message appears per call, and the failing field gets focus if enabled.
		/// </summary>
		private bool IsValid()
		{
			//any invalid char will set the Flag to false and the information
			//will not be saved!!!
			bool blnIsValid = true;
			// Matches any character that is not a letter, digit, whitespace or underscore, so "My
			// Prof_1" passes and "My-Prof" fails.
			Regex regex = new Regex(@"[^a-zA-Z0-9\s_]");
			
			if(txtProfName.Text.Trim().Length == 0)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseEnterProfName),
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				if(txtProfName.Enabled)
					txtProfName.Focus();
				blnIsValid = false;
			}
			else if(regex.IsMatch(txtProfName.Text.Trim()))
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Profile_Error),
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				if(txtProfName.Enabled)
					txtProfName.Focus();
				blnIsValid = false;
			}
			else
			{
				//if the user is adding a new profile - check whether it already exists!
				if((m_enAction == UserAction.NewCreate) || ((m_enAction == UserAction.EditUpdate) && m_strOrigProfName != this.txtProfName.Text.Trim())  )
				{
					// Builds ProfilesRootPath\UserDefined\<Common.Dialup>\<name>.xml; a profile
					// counts as taken when that file exists.
					string strFilePath = Path.Combine(Path.Combine(Path.Combine(ProfilesManager.ProfilesRootPath, 
						"UserDefined"),
						Common.Dialup), this.txtProfName.Text.Trim() + ".xml");
					if(File.Exists(strFilePath))
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ProfileAlreadyExists),
							this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						if(txtProfName.Enabled)
							txtProfName.Focus();
						blnIsValid = false;
					}
				}

				// The phone is checked only if the name checks passed, so the user sees one
				// message at a time.
				if(blnIsValid && txtPhone.Text.Trim().Length == 0)
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.EnterMandatoryProfDet)
						, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					if(txtPhone.Enabled)
						txtPhone.Focus();
					blnIsValid = false;
				}
			}
	              
			return blnIsValid;
		}

		#endregion
		
		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// On failure the dialog stays open with DialogResult still Cancel.
			if(IsValid())
			{
				//save the data
				setObjectValues();
				// Tag is refreshed here and in the Cancel handler alike, so the caller reads the
				// checkbox state whichever button closed the dialog.
				Tag = this.chkSetAsDefault.Checked;
				//Return for OK processing
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			//Return for Cancel processing
			Tag = this.chkSetAsDefault.Checked;
			// Cancel does not undo edits already passed through the bindings; it only sets the
			// result.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Binding waits for Load, so the constructor's setup is already done when values appear.
		/// </summary>
		private void FrmDialupProf_Load(object sender, System.EventArgs e)
		{
			GetObjectValues();
		}
	}
}
