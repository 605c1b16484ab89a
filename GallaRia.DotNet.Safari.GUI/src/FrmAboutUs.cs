/*
 * An About dialog on a rounded, skinned form. The constructor first builds the controls, then
 * replaces the designer placeholder texts and images with strings from the active language and
 * images and fonts from the active skin. It also fills the user box from stored application keys.
 * The bottom-panel buttons close the form, open a browser on a fixed page or on a purchase address
 * built from stored keys, or show the licence and system-info dialogs modally.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	using Language;
	using SafariGUILib;
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for FrmAboutUs.
	/// </summary>
	public class FrmAboutUs : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelTop;
		private System.Windows.Forms.Label lblVersionProdId;
		private Image m_imgLogo;
		private Label lblUserInfo;
		private PictureBox pbUserInfo;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelBottom;
		private ImgButton imgButtonOK;
		private ImgButton imgButtonFAQ;
		private ImgButton imgButtonLicense;
		private ImgButton imgButtonSystem;
		private ImgButton imgButtonBuy;
		private Label lblContactInfo_Title;
		private Label lblPostalAddressInfo;
		private Label lblContactInfoDetail;
		private Label lblPostalAddrDetail;

		public FrmAboutUs()
		{
			// This must run first, because it creates every control the following lines set.
			InitializeComponent();

			this.Text = GUIContext.ActiveLang.getString(Common.About);

			GUIFuncLib.initFormImages(this, false);
			this.BackColor = Color.White;
			// This replaces the resource image loaded by the designer with the image from the
			// current skin.
			this.flexPanelTop.DrawImage = GUIContext.ActiveSkin.IMAGES_ABOUTUS;

			this.lblVersionProdId.Text = GUIContext.ActiveLang.getString(Common.Version) + " 1.0" + "\n" + GUIContext.ActiveLang.getString(Common.Copyright);
			this.lblContactInfo_Title.Text = GUIContext.ActiveLang.getString(Common.Aboutus_ContactInfo_Title);
			// Convert.ToChar(13) followed by Convert.ToChar(10) is CR LF, which puts the internet
			// and e-mail strings on separate rows of the label.
			this.lblContactInfoDetail.Text = GUIContext.ActiveLang.getString(Common.Aboutus_Internet) + Convert.ToChar(13) + Convert.ToChar(10) + GUIContext.ActiveLang.getString(Common.Aboutus_Email);
			this.lblPostalAddressInfo.Text = GUIContext.ActiveLang.getString(Common.Aboutus_PostalAddress_Title);
			this.lblPostalAddrDetail.Text = GUIContext.ActiveLang.getString(Common.Aboutus_PostalAddress_Detail);

			this.imgButtonOK.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);
			this.imgButtonFAQ.Caption = "&" + GUIContext.ActiveLang.getString(Common.FAQ);
			this.imgButtonSystem.Caption = "&" + GUIContext.ActiveLang.getString(Common.SysInfo);
			this.imgButtonLicense.Caption = "&" + GUIContext.ActiveLang.getString(Common.License);
			this.imgButtonBuy.Caption = "&" + GUIContext.ActiveLang.getString(Common.BuyNow);

			GUIFuncLib.initImgButton2(this.imgButtonOK);
			GUIFuncLib.initImgButton2(this.imgButtonFAQ);
			GUIFuncLib.initImgButton2(this.imgButtonSystem);
			GUIFuncLib.initImgButton2(this.imgButtonLicense);
			GUIFuncLib.initImgButton2(this.imgButtonBuy);

			// The chained assignment gives all five buttons the same skin font.
			this.imgButtonOK.Font = this.imgButtonFAQ.Font = this.imgButtonSystem.Font = imgButtonLicense.Font = this.imgButtonBuy.Font = GUIContext.ActiveSkin.FONTS_CONTROL_2;
			// The label gets five rows: the licence text, the registered user, a blank row from
			// the doubled CR LF, the registration-number heading and the stored product key.
			this.lblUserInfo.Text = GUIContext.ActiveLang.getString(Common.Zafari_Licence_Copy) + Convert.ToChar(13) + Convert.ToChar(10) +
				AppData.readKey("KeyRegUser") + Convert.ToChar(13) + Convert.ToChar(10) + Convert.ToChar(13) + Convert.ToChar(10) +
				GUIContext.ActiveLang.getString(Common.Reg_No) +
				Convert.ToChar(13) + Convert.ToChar(10) +
				AppData.readKey("KeyProductKey");

			// Images
			m_imgLogo = GUIContext.ActiveSkin.IMAGES_SMALL_LOGO;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// InitializeComponent never assigns components, so it stays null and this check is
				// what prevents a null dereference.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmAboutUs));
			this.flexPanelTop = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.lblVersionProdId = new System.Windows.Forms.Label();
			this.lblContactInfoDetail = new System.Windows.Forms.Label();
			this.pbUserInfo = new System.Windows.Forms.PictureBox();
			this.lblUserInfo = new System.Windows.Forms.Label();
			this.lblPostalAddrDetail = new System.Windows.Forms.Label();
			this.flexPanelBottom = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.imgButtonOK = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonSystem = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBuy = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonFAQ = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonLicense = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblContactInfo_Title = new System.Windows.Forms.Label();
			this.lblPostalAddressInfo = new System.Windows.Forms.Label();
			this.flexPanelBottom.SuspendLayout();
			this.SuspendLayout();
			//
			// flexPanelTop
			//
			this.flexPanelTop.BorderColor = System.Drawing.Color.Transparent;
			this.flexPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.flexPanelTop.DrawImage = ((System.Drawing.Image)(resources.GetObject("flexPanelTop.DrawImage")));
			this.flexPanelTop.Location = new System.Drawing.Point(2, 22);
			this.flexPanelTop.Name = "flexPanelTop";
			this.flexPanelTop.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Plain;
			this.flexPanelTop.Size = new System.Drawing.Size(429, 114);
			this.flexPanelTop.TabIndex = 4;
			//
			// lblVersionProdId
			//
			this.lblVersionProdId.BackColor = System.Drawing.Color.Transparent;
			this.lblVersionProdId.Location = new System.Drawing.Point(97, 122);
			this.lblVersionProdId.Name = "lblVersionProdId";
			this.lblVersionProdId.Size = new System.Drawing.Size(240, 48);
			this.lblVersionProdId.TabIndex = 6;
			this.lblVersionProdId.Text = "hsgdfjhgasderere";
			this.lblVersionProdId.TextAlign = ContentAlignment.TopCenter;
			// 
			// lblContactInfoDetail
			// 
			this.lblContactInfoDetail.BackColor = Color.Transparent;
			this.lblContactInfoDetail.Location = new System.Drawing.Point(10, 272);
			this.lblContactInfoDetail.Name = "lblContactInfoDetail";
			this.lblContactInfoDetail.Size = new System.Drawing.Size(186, 56);
			this.lblContactInfoDetail.TabIndex = 8;
			// 
			// pbUserInfo
			// 
			this.pbUserInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbUserInfo.BackgroundImage")));
			this.pbUserInfo.Location = new System.Drawing.Point(11, 173);
			this.pbUserInfo.Name = "pbUserInfo";
			this.pbUserInfo.Size = new System.Drawing.Size(407, 82);
			this.pbUserInfo.TabIndex = 11;
			this.pbUserInfo.TabStop = false;
			// 
			// lblUserInfo
			// 
			this.lblUserInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(228)))));
			this.lblUserInfo.Location = new System.Drawing.Point(18, 180);
			this.lblUserInfo.Name = "lblUserInfo";
			this.lblUserInfo.Size = new System.Drawing.Size(392, 64);
			this.lblUserInfo.TabIndex = 12;
			this.lblUserInfo.TextAlign = ContentAlignment.TopCenter;
			// 
			// lblPostalAddrDetail
			// 
			this.lblPostalAddrDetail.BackColor = Color.Transparent;
			this.lblPostalAddrDetail.Location = new System.Drawing.Point(227, 272);
			this.lblPostalAddrDetail.Name = "lblPostalAddrDetail";
			this.lblPostalAddrDetail.Size = new System.Drawing.Size(186, 56);
			this.lblPostalAddrDetail.TabIndex = 13;
			// 
			// flexPanelBottom
			// 
			this.flexPanelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(127)))), ((int)(((byte)(197)))));
			this.flexPanelBottom.BorderColor = System.Drawing.Color.Transparent;
			this.flexPanelBottom.Controls.Add(this.imgButtonOK);
			this.flexPanelBottom.Controls.Add(this.imgButtonSystem);
			this.flexPanelBottom.Controls.Add(this.imgButtonBuy);
			this.flexPanelBottom.Controls.Add(this.imgButtonFAQ);
			this.flexPanelBottom.Controls.Add(this.imgButtonLicense);
			this.flexPanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flexPanelBottom.DrawImage = null;
			this.flexPanelBottom.Location = new System.Drawing.Point(2, 336);
			this.flexPanelBottom.Name = "flexPanelBottom";
			this.flexPanelBottom.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Curved;
			this.flexPanelBottom.Size = new System.Drawing.Size(429, 48);
			this.flexPanelBottom.TabIndex = 14;
			// 
			// imgButtonOK
			// 
			this.imgButtonOK.Caption = "OK";
			this.imgButtonOK.CaptionAtBottom = false;
			this.imgButtonOK.ImageOff = null;
			this.imgButtonOK.ImageOn = null;
			this.imgButtonOK.Location = new System.Drawing.Point(352, 9);
			this.imgButtonOK.Name = "imgButtonOK";
			this.imgButtonOK.ShowFocusRect = false;
			this.imgButtonOK.Size = new System.Drawing.Size(65, 25);
			this.imgButtonOK.TabIndex = 13;
			this.imgButtonOK.Click += new System.EventHandler(this.imgButtonOK_Click);
			// 
			// imgButtonSystem
			// 
			this.imgButtonSystem.Caption = "System Info";
			this.imgButtonSystem.CaptionAtBottom = false;
			this.imgButtonSystem.ImageOff = null;
			this.imgButtonSystem.ImageOn = null;
			this.imgButtonSystem.Location = new System.Drawing.Point(168, 9);
			this.imgButtonSystem.Name = "imgButtonSystem";
			this.imgButtonSystem.ShowFocusRect = false;
			this.imgButtonSystem.Size = new System.Drawing.Size(104, 25);
			this.imgButtonSystem.TabIndex = 12;
			this.imgButtonSystem.Click += new System.EventHandler(this.imgButtonSystem_Click);
			// 
			// imgButtonBuy
			// 
			this.imgButtonBuy.Caption = "Buy Now";
			this.imgButtonBuy.CaptionAtBottom = false;
			this.imgButtonBuy.ImageOff = null;
			this.imgButtonBuy.ImageOn = null;
			this.imgButtonBuy.Location = new System.Drawing.Point(11, 9);
			this.imgButtonBuy.Name = "imgButtonBuy";
			this.imgButtonBuy.ShowFocusRect = false;
			this.imgButtonBuy.Size = new System.Drawing.Size(77, 25);
			this.imgButtonBuy.TabIndex = 11;
			this.imgButtonBuy.Click += new System.EventHandler(this.imgButtonBuy_Click);
			// 
			// imgButtonFAQ
			// 
			this.imgButtonFAQ.Caption = "FAQs";
			this.imgButtonFAQ.CaptionAtBottom = false;
			this.imgButtonFAQ.ImageOff = null;
			this.imgButtonFAQ.ImageOn = null;
			this.imgButtonFAQ.Location = new System.Drawing.Point(275, 9);
			this.imgButtonFAQ.Name = "imgButtonFAQ";
			this.imgButtonFAQ.ShowFocusRect = false;
			this.imgButtonFAQ.Size = new System.Drawing.Size(65, 25);
			this.imgButtonFAQ.TabIndex = 10;
			this.imgButtonFAQ.Click += new System.EventHandler(this.imgButtonFAQ_Click);
			// 
			// imgButtonLicense
			// 
			this.imgButtonLicense.Caption = "License";
			this.imgButtonLicense.CaptionAtBottom = false;
			this.imgButtonLicense.ImageOff = null;
			this.imgButtonLicense.ImageOn = null;
			this.imgButtonLicense.Location = new System.Drawing.Point(91, 9);
			this.imgButtonLicense.Name = "imgButtonLicense";
			this.imgButtonLicense.ShowFocusRect = false;
			this.imgButtonLicense.Size = new System.Drawing.Size(69, 25);
			this.imgButtonLicense.TabIndex = 9;
			this.imgButtonLicense.Click += new System.EventHandler(this.imgButtonLicense_Click);
			//
			// lblContactInfo_Title
			//
			this.lblContactInfo_Title.BackColor = System.Drawing.Color.Transparent;
			this.lblContactInfo_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblContactInfo_Title.Location = new System.Drawing.Point(10, 257);
			this.lblContactInfo_Title.Name = "lblContactInfo_Title";
			this.lblContactInfo_Title.Size = new System.Drawing.Size(186, 24);
			this.lblContactInfo_Title.TabIndex = 15;
			this.lblContactInfo_Title.Text = "label1";
			// 
			// lblPostalAddressInfo
			// 
			this.lblPostalAddressInfo.BackColor = Color.Transparent;
			this.lblPostalAddressInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPostalAddressInfo.Location = new System.Drawing.Point(227, 257);
			this.lblPostalAddressInfo.Name = "lblPostalAddressInfo";
			this.lblPostalAddressInfo.Size = new System.Drawing.Size(186, 24);
			this.lblPostalAddressInfo.TabIndex = 16;
			this.lblPostalAddressInfo.Text = "label1";
			//
			// FrmAboutUs
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = Color.White;
			this.ClientSize = new System.Drawing.Size(432, 384);
			this.Controls.Add(this.lblPostalAddrDetail);
			this.Controls.Add(this.lblContactInfoDetail);
			this.Controls.Add(this.lblPostalAddressInfo);
			this.Controls.Add(this.lblContactInfo_Title);
			this.Controls.Add(this.flexPanelBottom);
			this.Controls.Add(this.lblUserInfo);
			this.Controls.Add(this.pbUserInfo);
			this.Controls.Add(this.lblVersionProdId);
			this.Controls.Add(this.flexPanelTop);
			this.DockPadding.Left = 2;
			this.DockPadding.Right = 1;
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmAboutUs";
			this.Text = "FrmAboutUs";
			this.Controls.SetChildIndex(this.flexPanelTop, 0);
			this.Controls.SetChildIndex(this.lblVersionProdId, 0);
			this.Controls.SetChildIndex(this.pbUserInfo, 0);
			this.Controls.SetChildIndex(this.lblUserInfo, 0);
			this.Controls.SetChildIndex(this.flexPanelBottom, 0);
			this.Controls.SetChildIndex(this.lblContactInfo_Title, 0);
			this.Controls.SetChildIndex(this.lblPostalAddressInfo, 0);
			this.Controls.SetChildIndex(this.lblContactInfoDetail, 0);
			this.Controls.SetChildIndex(this.lblPostalAddrDetail, 0);
			this.flexPanelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void imgButtonOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void imgButtonFAQ_Click(object sender, EventArgs e)
		{
			Process.Start("Iexplore.exe", "http://www.productsite.example/index_faq.html");
		}

		private void imgButtonBuy_Click(object sender, EventArgs e)
		{
			// A failure from reading the keys or from Process.Start is logged through
			// AppBugsHandler and does not propagate out of the click handler.
			try
			{
				// The stored user e-mail is appended directly to the stored buy address, with no
				// separator added.
				Process.Start("Iexplore.exe", AppData.readKey("KeyBuyURL") + AppData.readKey("KeyUserEmail"));
			}
			catch (Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex, false);
			}
		}

		private void imgButtonLicense_Click(object sender, EventArgs e)
		{
			FrmLicenceAgreement fl = new FrmLicenceAgreement();
			// ShowDialog blocks here until the licence form closes.
			fl.ShowDialog();
		}

		private void imgButtonSystem_Click(object sender, EventArgs e)
		{
			FrmSystemInfo fl = new FrmSystemInfo();
			fl.ShowDialog();
			// A form shown with ShowDialog is hidden rather than disposed when it closes, so it is
			// disposed explicitly once the call returns.
			fl.Dispose();
		}
	}
}
