/*
 * Builds a read-only dialog that shows one hotspot location as rows of a caption label and a value
 * label, plus a scrolling read-only text box for coverage. The constructor must call
 * InitializeComponent first, because that creates every control it then touches. It then sets the
 * captions from the active language, applies the skin's fonts and colors, and copies its twelve
 * string arguments into the value controls. In the cloud edition it hides the provider row, moves
 * every later control up by that row's height, and shrinks the form to match. The OK button only
 * closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmWiFiLoc : RoundForm
	{
		private Label lblLocSummary;
		private Label lblProvider;
		/// <summary>
		/// Fields ending in V show the caller's values, and the matching fields without V are their
		/// captions.
		/// </summary>
		private Label lblProviderV;
		private Label lblLocationV;
		private Label lblLocation;
		private Label lblLocTypeV;
		private Label lblLocType;
		private Label lblAddr1V;
		private Label lblAddr1;
		private Label lblAddr2V;
		private Label lblAddr2;
		private Label lblCityV;
		private Label lblCity;
		private Label lblStateV;
		private Label lblState;
		private Label lblPostCodeV;
		private Label lblPostCode;
		private Label lblCountryV;
		private Label lblCountry;
		private Label lblEmailV;
		private Label lblEmail;
		private Label lblPhoneV;
		private Label lblPhone;
		private Label lblCoverage;
		private TextBox txtCoverage;
		private ImgButton imgButtonOk;
		/// <summary>
		/// Stays null unless something assigns it, so Dispose checks for null before using it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Arguments are shown exactly as given, with no trimming or checks. A null string shows as
		/// an empty value.
		/// </summary>
		public FrmWiFiLoc (string strProvider, string strLocation, string strLocType,
			string strAddr1, string strAddr2, string strCity, string strState, string strPostCode,
			string strCountry, string strEmail, string strPhone, string strCoverage)
		{
			InitializeComponent (); 
			// The chained assignment gives the window title and the header label the same
			// localized string.
			this.Text = lblLocSummary.Text = GUIContext.ActiveLang.getString(Common.LocSummary);
			// Both address captions use the same localized word, so the " 1" and " 2" suffixes are
			// what tell the two rows apart.
			lblAddr1.Text = GUIContext.ActiveLang.getString(Common.Address) + " 1";
			lblAddr2.Text = GUIContext.ActiveLang.getString(Common.Address) + " 2";
			lblCity.Text = GUIContext.ActiveLang.getString(Common.City);
			lblState.Text = GUIContext.ActiveLang.getString(Common.State);
			lblCountry.Text = GUIContext.ActiveLang.getString(Common.Country);
			lblPostCode.Text = GUIContext.ActiveLang.getString(Common.PostCode);
			lblEmail.Text = GUIContext.ActiveLang.getString(Common.Email);
			lblPhone.Text = GUIContext.ActiveLang.getString(Common.Phone);
			lblLocation.Text = GUIContext.ActiveLang.getString (Common.Location);
			lblLocType.Text = GUIContext.ActiveLang.getString (Common.LocType);
			lblCoverage.Text = GUIContext.ActiveLang.getString (Common.Coverage);
			lblProvider.Text = GUIContext.ActiveLang.getString (Common.Provider);

			GUIFuncLib.initDialogImages (this, false);
			GUIFuncLib.initImgButton2 (imgButtonOk);
			lblLocSummary.Font = GUIContext.ActiveSkin.FONTS_MESSAGE;
			lblLocSummary.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			// Every caption and value gets the same sub-message font. Only the header above uses
			// the larger message font and color.
			lblAddr1.Font = lblAddr1V.Font = lblAddr2.Font = lblAddr2V.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblCity.Font = lblCityV.Font = lblCountry.Font = lblCountryV.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblCoverage.Font = lblEmail.Font = lblEmailV.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblLocation.Font = lblLocationV.Font = lblLocType.Font = lblLocTypeV.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblPhone.Font = lblPhoneV.Font = lblPostCode.Font = lblPostCodeV.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			txtCoverage.Font = lblProvider.Font = lblProviderV.Font = lblState.Font = lblStateV.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			lblProviderV.Text = strProvider;
			lblLocationV.Text = strLocation;
			lblLocTypeV.Text = strLocType;
			lblAddr1V.Text = strAddr1;
			lblAddr2V.Text = strAddr2;
			lblCityV.Text = strCity;
			lblStateV.Text = strState;
			lblPostCodeV.Text = strPostCode;
			lblCountryV.Text = strCountry;
			lblPhoneV.Text = strPhone;
			lblEmailV.Text = strEmail;
			txtCoverage.Text = strCoverage;
			// Placing the caret at the start with no selection stops the read-only coverage text
			// from opening fully highlighted.
			txtCoverage.Select (0, 0);

            // added for zafari cloud
            if (GUIContext.ZafariEdition == ZMEdition.StandardForCloud)
            {
                this.lblProvider.Visible = this.lblProviderV.Visible = false;
                // The height is read from the designer size (16), and hiding the row does not
                // change it. For example, the location row moves from Top 88 to 72, and the OK
                // button moves from 424 to 408.
                int removedHeight = lblProvider.Height;      
              
                this.lblLocation.Top = lblLocation.Top - removedHeight;
                this.lblLocationV.Top = lblLocationV.Top - removedHeight;

                this.lblLocType.Top = lblLocType.Top - removedHeight;
                this.lblLocTypeV.Top = lblLocTypeV.Top - removedHeight;

                this.lblAddr1.Top = lblAddr1.Top - removedHeight;
                this.lblAddr1V.Top = lblAddr1V.Top - removedHeight;

                this.lblAddr2.Top = lblAddr2.Top - removedHeight;
                this.lblAddr2V.Top = lblAddr2V.Top - removedHeight;

                this.lblCity.Top = lblCity.Top - removedHeight;
                this.lblCityV.Top = lblCityV.Top - removedHeight;

                this.lblState.Top = lblState.Top - removedHeight;
                this.lblStateV.Top = lblStateV.Top - removedHeight;

                this.lblPostCode.Top = lblPostCode.Top - removedHeight;
                this.lblPostCodeV.Top = lblPostCodeV.Top - removedHeight;

                this.lblCountry.Top = lblCountry.Top - removedHeight;
                this.lblCountryV.Top = lblCountryV.Top - removedHeight;

                this.lblPhone.Top = lblPhone.Top - removedHeight;
                this.lblPhoneV.Top = lblPhoneV.Top - removedHeight;

                this.lblEmail.Top = lblEmail.Top - removedHeight;
                this.lblEmailV.Top = lblEmailV.Top - removedHeight;

                this.lblCoverage.Top = lblCoverage.Top - removedHeight;
                this.txtCoverage.Top = txtCoverage.Top - removedHeight;

                this.imgButtonOk.Top = imgButtonOk.Top - removedHeight;
                // The form shrinks by the same amount, so the bottom margin below the OK button
                // stays as designed.
                this.Height = this.Height - removedHeight;            
                
            }
        }

		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose, not when called from a
			// finalizer.
			if (disposing && components != null) components.Dispose ();
			base.Dispose( disposing );
		}

  #region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblLocSummary = new System.Windows.Forms.Label();
			this.lblProvider = new System.Windows.Forms.Label();
			this.lblProviderV = new System.Windows.Forms.Label();
			this.lblLocationV = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.lblLocTypeV = new System.Windows.Forms.Label();
			this.lblLocType = new System.Windows.Forms.Label();
			this.lblAddr1V = new System.Windows.Forms.Label();
			this.lblAddr1 = new System.Windows.Forms.Label();
			this.lblAddr2V = new System.Windows.Forms.Label();
			this.lblAddr2 = new System.Windows.Forms.Label();
			this.lblCityV = new System.Windows.Forms.Label();
			this.lblCity = new System.Windows.Forms.Label();
			this.lblStateV = new System.Windows.Forms.Label();
			this.lblState = new System.Windows.Forms.Label();
			this.lblPostCodeV = new System.Windows.Forms.Label();
			this.lblPostCode = new System.Windows.Forms.Label();
			this.lblCountryV = new System.Windows.Forms.Label();
			this.lblCountry = new System.Windows.Forms.Label();
			this.lblEmailV = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblPhoneV = new System.Windows.Forms.Label();
			this.lblPhone = new System.Windows.Forms.Label();
			this.lblCoverage = new System.Windows.Forms.Label();
			this.txtCoverage = new System.Windows.Forms.TextBox();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// lblLocSummary
			// 
			this.lblLocSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLocSummary.Location = new System.Drawing.Point(104, 24);
			this.lblLocSummary.Name = "lblLocSummary";
			this.lblLocSummary.Size = new System.Drawing.Size(280, 24);
			this.lblLocSummary.TabIndex = 4;
			this.lblLocSummary.Text = "Location Summary";
			this.lblLocSummary.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblProvider
			// 
			this.lblProvider.Location = new System.Drawing.Point(16, 64);
			this.lblProvider.Name = "lblProvider";
			this.lblProvider.Size = new System.Drawing.Size(112, 16);
			this.lblProvider.TabIndex = 5;
			this.lblProvider.Text = "Provider Name :";
			// 
			// lblProviderV
			// 
			this.lblProviderV.Location = new System.Drawing.Point(136, 64);
			this.lblProviderV.Name = "lblProviderV";
			this.lblProviderV.Size = new System.Drawing.Size(352, 16);
			this.lblProviderV.TabIndex = 6;
			// 
			// lblLocationV
			// 
			this.lblLocationV.Location = new System.Drawing.Point(136, 88);
			this.lblLocationV.Name = "lblLocationV";
			this.lblLocationV.Size = new System.Drawing.Size(352, 24);
			this.lblLocationV.TabIndex = 8;
			// 
			// lblLocation
			// 
			this.lblLocation.Location = new System.Drawing.Point(16, 88);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(112, 16);
			this.lblLocation.TabIndex = 7;
			this.lblLocation.Text = "Location :";
			// 
			// lblLocTypeV
			// 
			this.lblLocTypeV.Location = new System.Drawing.Point(136, 120);
			this.lblLocTypeV.Name = "lblLocTypeV";
			this.lblLocTypeV.Size = new System.Drawing.Size(352, 16);
			this.lblLocTypeV.TabIndex = 10;
			// 
			// lblLocType
			// 
			this.lblLocType.Location = new System.Drawing.Point(16, 120);
			this.lblLocType.Name = "lblLocType";
			this.lblLocType.Size = new System.Drawing.Size(112, 16);
			this.lblLocType.TabIndex = 9;
			this.lblLocType.Text = "Location Type :";
			// 
			// lblAddr1V
			// 
			this.lblAddr1V.Location = new System.Drawing.Point(136, 144);
			this.lblAddr1V.Name = "lblAddr1V";
			this.lblAddr1V.Size = new System.Drawing.Size(352, 32);
			this.lblAddr1V.TabIndex = 12;
			// 
			// lblAddr1
			// 
			this.lblAddr1.Location = new System.Drawing.Point(16, 144);
			this.lblAddr1.Name = "lblAddr1";
			this.lblAddr1.Size = new System.Drawing.Size(112, 16);
			this.lblAddr1.TabIndex = 11;
			this.lblAddr1.Text = "Address Line 1 :";
			// 
			// lblAddr2V
			// 
			this.lblAddr2V.Location = new System.Drawing.Point(136, 184);
			this.lblAddr2V.Name = "lblAddr2V";
			this.lblAddr2V.Size = new System.Drawing.Size(352, 32);
			this.lblAddr2V.TabIndex = 14;
			// 
			// lblAddr2
			// 
			this.lblAddr2.Location = new System.Drawing.Point(16, 184);
			this.lblAddr2.Name = "lblAddr2";
			this.lblAddr2.Size = new System.Drawing.Size(112, 16);
			this.lblAddr2.TabIndex = 13;
			this.lblAddr2.Text = "Address Line 2 :";
			// 
			// lblCityV
			// 
			this.lblCityV.Location = new System.Drawing.Point(136, 224);
			this.lblCityV.Name = "lblCityV";
			this.lblCityV.Size = new System.Drawing.Size(136, 16);
			this.lblCityV.TabIndex = 16;
			// 
			// lblCity
			// 
			this.lblCity.Location = new System.Drawing.Point(16, 224);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(112, 16);
			this.lblCity.TabIndex = 15;
			this.lblCity.Text = "City :";
			// 
			// lblStateV
			// 
			this.lblStateV.Location = new System.Drawing.Point(368, 224);
			this.lblStateV.Name = "lblStateV";
			this.lblStateV.Size = new System.Drawing.Size(120, 16);
			this.lblStateV.TabIndex = 18;
			// 
			// lblState
			// 
			this.lblState.Location = new System.Drawing.Point(280, 224);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(80, 16);
			this.lblState.TabIndex = 17;
			this.lblState.Text = "State :";
			// 
			// lblPostCodeV
			// 
			this.lblPostCodeV.Location = new System.Drawing.Point(136, 256);
			this.lblPostCodeV.Name = "lblPostCodeV";
			this.lblPostCodeV.Size = new System.Drawing.Size(136, 16);
			this.lblPostCodeV.TabIndex = 20;
			// 
			// lblPostCode
			// 
			this.lblPostCode.Location = new System.Drawing.Point(16, 256);
			this.lblPostCode.Name = "lblPostCode";
			this.lblPostCode.Size = new System.Drawing.Size(112, 16);
			this.lblPostCode.TabIndex = 19;
			this.lblPostCode.Text = "Postal Code :";
			// 
			// lblCountryV
			// 
			this.lblCountryV.Location = new System.Drawing.Point(368, 256);
			this.lblCountryV.Name = "lblCountryV";
			this.lblCountryV.Size = new System.Drawing.Size(120, 16);
			this.lblCountryV.TabIndex = 22;
			// 
			// lblCountry
			// 
			this.lblCountry.Location = new System.Drawing.Point(280, 256);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(80, 16);
			this.lblCountry.TabIndex = 21;
			this.lblCountry.Text = "Country :";
			// 
			// lblEmailV
			// 
			this.lblEmailV.Location = new System.Drawing.Point(136, 280);
			this.lblEmailV.Name = "lblEmailV";
			this.lblEmailV.Size = new System.Drawing.Size(352, 16);
			this.lblEmailV.TabIndex = 24;
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(16, 280);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(112, 16);
			this.lblEmail.TabIndex = 23;
			this.lblEmail.Text = "Email Address :";
			// 
			// lblPhoneV
			// 
			this.lblPhoneV.Location = new System.Drawing.Point(136, 304);
			this.lblPhoneV.Name = "lblPhoneV";
			this.lblPhoneV.Size = new System.Drawing.Size(352, 16);
			this.lblPhoneV.TabIndex = 26;
			// 
			// lblPhone
			// 
			this.lblPhone.Location = new System.Drawing.Point(16, 304);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(112, 16);
			this.lblPhone.TabIndex = 25;
			this.lblPhone.Text = "Phone :";
			// 
			// lblCoverage
			// 
			this.lblCoverage.Location = new System.Drawing.Point(16, 328);
			this.lblCoverage.Name = "lblCoverage";
			this.lblCoverage.Size = new System.Drawing.Size(104, 16);
			this.lblCoverage.TabIndex = 27;
			this.lblCoverage.Text = "Coverage :";
			// 
			// txtCoverage
			// 
			this.txtCoverage.BackColor = System.Drawing.Color.White;
			this.txtCoverage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCoverage.Location = new System.Drawing.Point(128, 328);
			this.txtCoverage.Multiline = true;
			this.txtCoverage.Name = "txtCoverage";
			this.txtCoverage.ReadOnly = true;
			this.txtCoverage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtCoverage.Size = new System.Drawing.Size(360, 64);
			this.txtCoverage.TabIndex = 28;
			this.txtCoverage.Text = "txtCoverage";
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(376, 424);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = false;
			this.imgButtonOk.Size = new System.Drawing.Size(96, 24);
			this.imgButtonOk.TabIndex = 29;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);

			// 
			// FrmWiFiLoc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 464);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		 this.imgButtonOk,
																		 this.txtCoverage,
																		 this.lblCoverage,
																		 this.lblPhoneV,
																		 this.lblPhone,
																		 this.lblEmailV,
																		 this.lblEmail,
																		 this.lblCountryV,
																		 this.lblCountry,
																		 this.lblPostCodeV,
																		 this.lblPostCode,
																		 this.lblStateV,
																		 this.lblState,
																		 this.lblCityV,
																		 this.lblCity,
																		 this.lblAddr2V,
																		 this.lblAddr2,
																		 this.lblAddr1V,
																		 this.lblAddr1,
																		 this.lblLocTypeV,
																		 this.lblLocType,
																		 this.lblLocationV,
																		 this.lblLocation,
																		 this.lblProviderV,
																		 this.lblProvider,
																		 this.lblLocSummary});
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmWiFiLoc";
			this.Text = "FrmWiFiLoc";
			this.Controls.SetChildIndex(this.lblLocSummary, 0);
			this.Controls.SetChildIndex(this.lblProvider, 0);
			this.Controls.SetChildIndex(this.lblProviderV, 0);
			this.Controls.SetChildIndex(this.lblLocation, 0);
			this.Controls.SetChildIndex(this.lblLocationV, 0);
			this.Controls.SetChildIndex(this.lblLocType, 0);
			this.Controls.SetChildIndex(this.lblLocTypeV, 0);
			this.Controls.SetChildIndex(this.lblAddr1, 0);
			this.Controls.SetChildIndex(this.lblAddr1V, 0);
			this.Controls.SetChildIndex(this.lblAddr2, 0);
			this.Controls.SetChildIndex(this.lblAddr2V, 0);
			this.Controls.SetChildIndex(this.lblCity, 0);
			this.Controls.SetChildIndex(this.lblCityV, 0);
			this.Controls.SetChildIndex(this.lblState, 0);
			this.Controls.SetChildIndex(this.lblStateV, 0);
			this.Controls.SetChildIndex(this.lblPostCode, 0);
			this.Controls.SetChildIndex(this.lblPostCodeV, 0);
			this.Controls.SetChildIndex(this.lblCountry, 0);
			this.Controls.SetChildIndex(this.lblCountryV, 0);
			this.Controls.SetChildIndex(this.lblEmail, 0);
			this.Controls.SetChildIndex(this.lblEmailV, 0);
			this.Controls.SetChildIndex(this.lblPhone, 0);
			this.Controls.SetChildIndex(this.lblPhoneV, 0);
			this.Controls.SetChildIndex(this.lblCoverage, 0);
			this.Controls.SetChildIndex(this.txtCoverage, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void imgButtonOk_Click(object sender, EventArgs e)
		{
			// The dialog returns no result, so closing it is its only action.
			Close ();
		}
	}
}
