/*
 * Shows one modal wizard step in which the user picks a device and a mobile operator or service
 * provider for GPRS, UMTS or WLAN. ShowForm records the type and opens the dialog. The Load
 * handler fills both combo boxes from Predefined.Xml, labels the page for that type and restores
 * any earlier choice from the installer config. Next writes the operator back to the config and
 * opens the install folder step. Back depends on SetPrevious having been called first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Xml;

using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GarveTra
{
	public class FrmMobileOperator : RoundForm
	{
		private Label lblHead;
		private Label lblMobile;
		private Label lblPC;
		private FlexComboBox flexComboBoxMobile;
		private FlexComboBox flexComboBoxPC;
		private ImgButton imgButtonHelp;
		private ImgButton imgButtonNext;
		private ImgButton imgButtonBack;
		private ImgButton imgButtonCancel;

		/// <summary>
		/// Operator type: 0 for GPRS, 1 for UMTS, anything else for WLAN. It also picks the config
		/// slots, which start at index 2 * type + 3.
		/// </summary>
		private int							m_intOperatorType		= 0;
		/// <summary>
		/// Name of the type, used to choose the XML node names and the label texts. It is kept in
		/// step with m_intOperatorType by ShowForm.
		/// </summary>
		private string						m_strOperatorType		= "GPRS";

		/// <summary>
		/// Created only when first needed, then reused for later steps.
		/// </summary>
		private FrmMobileOperator			frmMobileObj;
		private FrmInstallFolder			frmInstallObj;
		/// <summary>
		/// Form shown again by Back. It stays null until SetPrevious is called.
		/// </summary>
		private System.Windows.Forms.Form			frmPrevious;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because the skin, fonts and localized captions below
		/// are applied to controls it creates.
		/// </summary>
		public FrmMobileOperator()
		{
			InitializeComponent();
			
			GUIFuncLib.initDialogImages(this, true);
			this.Text					= GUIContext.objDefaultValues.InstallerVersionString;

			GUIFuncLib.initImgButton(imgButtonCancel);
			imgButtonCancel.Caption		= GUIContext.ActiveLang.getString(Common.Cancel);
			GUIFuncLib.initImgButton(imgButtonBack);
			imgButtonBack.Caption		= GUIContext.ActiveLang.getString(Common.Back);
			GUIFuncLib.initImgButton(imgButtonNext);
			imgButtonNext.Caption		= GUIContext.ActiveLang.getString(Common.Next);
			GUIFuncLib.initImgButton(imgButtonHelp);
			imgButtonHelp.Caption		= GUIContext.ActiveLang.getString(Common.Help);
			
			this.flexComboBoxPC.Font	= GUIContext.ActiveSkin.FONTS_CONTROL;
			GUIFuncLib.initCombo(flexComboBoxPC);

			this.flexComboBoxMobile.Font= GUIContext.ActiveSkin.FONTS_CONTROL;
			GUIFuncLib.initCombo(flexComboBoxMobile);

			this.lblPC.Font				= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblPC.ForeColor		= GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			
			this.lblMobile.Font			= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblMobile.ForeColor	= GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			
			this.lblHead.Font			= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblHead.ForeColor		= GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
		}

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

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblHead = new System.Windows.Forms.Label();
			this.lblMobile = new System.Windows.Forms.Label();
			this.lblPC = new System.Windows.Forms.Label();
			this.flexComboBoxMobile = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxPC = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(240, 48);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(328, 24);
			this.lblHead.TabIndex = 19;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMobile
			// 
			this.lblMobile.BackColor = System.Drawing.Color.Transparent;
			this.lblMobile.Location = new System.Drawing.Point(232, 152);
			this.lblMobile.Name = "lblMobile";
			this.lblMobile.Size = new System.Drawing.Size(128, 24);
			this.lblMobile.TabIndex = 18;
			this.lblMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPC
			// 
			this.lblPC.BackColor = System.Drawing.Color.Transparent;
			this.lblPC.Location = new System.Drawing.Point(232, 112);
			this.lblPC.Name = "lblPC";
			this.lblPC.Size = new System.Drawing.Size(128, 24);
			this.lblPC.TabIndex = 17;
			this.lblPC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPC.Visible = false;
			// 
			// flexComboBoxMobile
			// 
			this.flexComboBoxMobile.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxMobile.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxMobile.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxMobile.CaptionImage = null;
			this.flexComboBoxMobile.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxMobile.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxMobile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxMobile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxMobile.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxMobile.HorizontalItemMargin = 0;
			this.flexComboBoxMobile.ImageWidth = 0;
			this.flexComboBoxMobile.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxMobile.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Extended;
			this.flexComboBoxMobile.Location = new System.Drawing.Point(368, 152);
			this.flexComboBoxMobile.Name = "flexComboBoxMobile";
			this.flexComboBoxMobile.Size = new System.Drawing.Size(200, 21);
			this.flexComboBoxMobile.Sorted = true;
			this.flexComboBoxMobile.TabIndex = 16;
			this.flexComboBoxMobile.VerticalItemMargin = 0;
			// 
			// flexComboBoxPC
			// 
			this.flexComboBoxPC.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxPC.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxPC.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxPC.CaptionImage = null;
			this.flexComboBoxPC.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxPC.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxPC.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxPC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxPC.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxPC.HorizontalItemMargin = 0;
			this.flexComboBoxPC.ImageWidth = 0;
			this.flexComboBoxPC.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxPC.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Extended;
			this.flexComboBoxPC.Location = new System.Drawing.Point(368, 112);
			this.flexComboBoxPC.Name = "flexComboBoxPC";
			this.flexComboBoxPC.Size = new System.Drawing.Size(200, 21);
			this.flexComboBoxPC.TabIndex = 15;
			this.flexComboBoxPC.VerticalItemMargin = 0;
			this.flexComboBoxPC.Visible = false;
			// 
			// imgButtonHelp
			// 
			this.imgButtonHelp.AutoSize = false;
			this.imgButtonHelp.Caption = "";
			this.imgButtonHelp.CaptionAtBottom = false;
			this.imgButtonHelp.ImageOff = null;
			this.imgButtonHelp.ImageOn = null;
			this.imgButtonHelp.Location = new System.Drawing.Point(304, 360);
			this.imgButtonHelp.Name = "imgButtonHelp";
			this.imgButtonHelp.ShowFocusRect = false;
			this.imgButtonHelp.Size = new System.Drawing.Size(80, 24);
			this.imgButtonHelp.TabIndex = 23;
			this.imgButtonHelp.Click += new System.EventHandler(this.imgButtonHelp_Click);
			// 
			// imgButtonNext
			// 
			this.imgButtonNext.AutoSize = false;
			this.imgButtonNext.Caption = "";
			this.imgButtonNext.CaptionAtBottom = false;
			this.imgButtonNext.ImageOff = null;
			this.imgButtonNext.ImageOn = null;
			this.imgButtonNext.Location = new System.Drawing.Point(496, 360);
			this.imgButtonNext.Name = "imgButtonNext";
			this.imgButtonNext.ShowFocusRect = false;
			this.imgButtonNext.Size = new System.Drawing.Size(80, 24);
			this.imgButtonNext.TabIndex = 22;
			this.imgButtonNext.Click += new System.EventHandler(this.imgButtonNext_Click);
			// 
			// imgButtonBack
			// 
			this.imgButtonBack.AutoSize = false;
			this.imgButtonBack.Caption = "";
			this.imgButtonBack.CaptionAtBottom = false;
			this.imgButtonBack.ImageOff = null;
			this.imgButtonBack.ImageOn = null;
			this.imgButtonBack.Location = new System.Drawing.Point(400, 360);
			this.imgButtonBack.Name = "imgButtonBack";
			this.imgButtonBack.ShowFocusRect = false;
			this.imgButtonBack.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBack.TabIndex = 21;
			this.imgButtonBack.Visible = false;
			this.imgButtonBack.Click += new System.EventHandler(this.imgButtonBack_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(208, 360);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCancel.TabIndex = 20;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// FrmMobileOperator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonNext);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.lblHead);
			this.Controls.Add(this.lblMobile);
			this.Controls.Add(this.lblPC);
			this.Controls.Add(this.flexComboBoxMobile);
			this.Controls.Add(this.flexComboBoxPC);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmMobileOperator";
			this.Text = "FrmMobileOperator";
			this.Load += new System.EventHandler(this.FrmMobileOperator_Load);
			this.Controls.SetChildIndex(this.flexComboBoxPC, 0);
			this.Controls.SetChildIndex(this.flexComboBoxMobile, 0);
			this.Controls.SetChildIndex(this.lblPC, 0);
			this.Controls.SetChildIndex(this.lblMobile, 0);
			this.Controls.SetChildIndex(this.lblHead, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.imgButtonNext, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.ResumeLayout(false);

		}
		#endregion

		public void ShowForm(int intOperatorType)
		{
			m_intOperatorType	= intOperatorType;

			// Example: 1 gives "UMTS". Any value other than 0 or 1, such as 2 or 3, gives "WLAN".
			m_strOperatorType	= (intOperatorType == 0) ? "GPRS"
				: ((intOperatorType == 1) ? "UMTS" : "WLAN");

			// Modal, so ShowForm returns only after this dialog closes.
			this.ShowDialog();
		}

		private void FrmMobileOperator_Load(object sender, System.EventArgs e)
		{
			this.CenterToScreen();

			// A form shown again keeps its filled lists and the user's choice, because loading
			// happens only while the operator list is empty.
			if (this.flexComboBoxMobile.Items.Count == 0)
			{
				AddPCCard();
				AddMobileOperator();

				if (m_strOperatorType == "GPRS")
				{
					this.lblPC.Text			= GUIContext.ActiveLang.getString(Common.PC_Card);
					this.lblMobile.Text		= GUIContext.ActiveLang.getString(Common.Mobile_Operator);
					this.lblHead.Text		= GUIContext.ActiveLang.getString(Common.Select_GPRSCard);
				}
				else if (m_strOperatorType == "UMTS")
				{
					this.lblPC.Text			= GUIContext.ActiveLang.getString(Common.PC_Card);
					this.lblMobile.Text		= GUIContext.ActiveLang.getString(Common.Mobile_Operator);
					this.lblHead.Text		= GUIContext.ActiveLang.getString(Common.Select_UMTSCard);
				}
				else if (m_strOperatorType == "WLAN")
				{
					this.lblPC.Text			= GUIContext.ActiveLang.getString(Common.WLAN_Device);
					this.lblMobile.Text		= GUIContext.ActiveLang.getString(Common.Service_Provider);
					this.lblHead.Text		= GUIContext.ActiveLang.getString(Common.Select_WLANCard);
				}

				// The PC slot is 2 * type + 3 and the operator slot is the next one. For UMTS (1)
				// these are 5 and 6; for WLAN (2) they are 7 and 8. Both combos are restored only
				// when the PC slot holds text.
				if (GUIContext.objInstallerConfig[m_intOperatorType+3+m_intOperatorType].PropertyValue.Length > 0)
				{
					this.flexComboBoxPC.Text		= GUIContext.objInstallerConfig[m_intOperatorType+3+m_intOperatorType].PropertyValue;
					this.flexComboBoxMobile.Text	= GUIContext.objInstallerConfig[m_intOperatorType+4+m_intOperatorType].PropertyValue;
				}
			}
			this.flexComboBoxMobile.Select();		
		}

		private void AddMobileOperator()
		{
			// Clearing first keeps repeated calls from adding duplicate items.
			this.flexComboBoxMobile.Items.Clear();

			FlexListItem		flsListItem;
			XmlDocument			xmlDocNew		= new XmlDocument();
			
			xmlDocNew.Load(Application.StartupPath+"\\Predefined.Xml");
			// Matches elements at any depth whose name ends in the type, for example
			// PredefinedProfilesGPRS. If nothing matches, the list stays empty.
			XmlNodeList			xmlNodeListUser	= xmlDocNew.SelectNodes("//PredefinedProfiles"+m_strOperatorType);
			
			for(int intLoop=0; intLoop < xmlNodeListUser.Count; intLoop++)
			{
				// The value of the node's first attribute is used as both the item's text and its
				// value. The combo is sorted, so the file order is not kept.
				flsListItem		= new FlexListItem(xmlNodeListUser.Item(intLoop).Attributes.Item(0).Value, xmlNodeListUser.Item(intLoop).Attributes.Item(0).Value, null);
				this.flexComboBoxMobile.Items.Add(flsListItem);
			}
			flsListItem		= null;
		}

		private void AddPCCard()
		{
			this.flexComboBoxPC.Items.Clear();

			FlexListItem		flsListItem;
			XmlDocument			xmlDocNew		= new XmlDocument();
			
			xmlDocNew.Load(Application.StartupPath+"\\Predefined.Xml");
			// Same lookup as the operator list, but with PredefinedPCCard names.
			XmlNodeList			xmlNodeListUser	= xmlDocNew.SelectNodes("//PredefinedPCCard"+m_strOperatorType);
			
			for(int intLoop=0; intLoop < xmlNodeListUser.Count; intLoop++)
			{
				flsListItem		= new FlexListItem(xmlNodeListUser.Item(intLoop).Attributes.Item(0).Value, xmlNodeListUser.Item(intLoop).Attributes.Item(0).Value, null);
				this.flexComboBoxPC.Items.Add(flsListItem);
			}
			flsListItem		= null;
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// No returns focus to the form; Yes closes it.
			if (DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Abort), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == System.Windows.Forms.DialogResult.No)
				this.flexComboBoxPC.Focus();
			else
				this.Close();
		}

		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			// Shows the form set through SetPrevious.
			this.Hide();
			frmPrevious.Show();
		}

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			// Text made only of spaces counts as no choice.
			if (this.flexComboBoxMobile.Text.Trim().Length == 0)
			{
				// Please select the mobile operator.
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Select_Operator), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				this.flexComboBoxMobile.Focus();
			}
			else
			{
				this.Hide();

				// The config slot, 2 * type + 4, is computed from the type that ShowForm set, which
				// stays as it is when the user comes back to this page. The value is written only
				// when an operator is selected.
				if (this.flexComboBoxMobile.SelectedIndex >= 0)
					GUIContext.objInstallerConfig[m_intOperatorType+4+m_intOperatorType].PropertyValue = this.flexComboBoxMobile.Text;
			
				int intNextType	= 3;

				if (intNextType <= 1)
				{
					if (frmMobileObj == null)
						frmMobileObj			= new FrmMobileOperator();

					frmMobileObj.SetPrevious(this);
					frmMobileObj.ShowForm(intNextType+1);
				}
				else
				{
					// A new install folder form is made on each Next. It is shown modally, owned
					// by this form, with this form as its previous step.
					frmInstallObj				= new FrmInstallFolder();
					frmInstallObj.SetPrevious(this);
					frmInstallObj.ShowDialog(this);
				}
			}
		}
		
		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}

		#region "Set Function"
		public void	SetPrevious(System.Windows.Forms.Form frmPreviousForm)
		{
			frmPrevious			= frmPreviousForm;
		}
		#endregion
	}
}
