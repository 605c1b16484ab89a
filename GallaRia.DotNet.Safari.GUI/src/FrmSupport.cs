/*
 * Shows a support page with four buttons that use help-desk details read from application
 * settings. The call button shows the call number in a message box, the online button opens the
 * support address in the browser, the e-mail button starts an e-mail to support, and the SMS
 * button opens the SMS dialog prefilled with the support number. The constructor must run
 * InitializeComponent first, because it then replaces the designer's placeholder captions and null
 * images with localized strings and skin images. Each click handler catches and logs its own
 * exceptions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;


namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmSupport : MDIClientForm
	{

		private System.Windows.Forms.Panel pnlCaption;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelImage;
		private System.Windows.Forms.Label lblCaption;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOnline;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSendEmail;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSMS;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCall;
		private System.Windows.Forms.Panel pnlBG;
		private System.Windows.Forms.PictureBox pctbxOnline;
		private System.Windows.Forms.PictureBox pctbxSendEmail;
		private System.Windows.Forms.PictureBox pctbxSendSMS;
		private System.Windows.Forms.PictureBox pctbxCall;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmSupport()
		{
			InitializeComponent();
			this.Text = GUIContext.ActiveLang.getString(Common.Online_Support);
			this.lblCaption.Text = GUIContext.ActiveLang.getString(Common.Online_Support);
			this.imgButtonCall.Caption = "&" + GUIContext.ActiveLang.getString(Common.Call);
			this.imgButtonOnline.Caption = "&" + GUIContext.ActiveLang.getString(Common.Online);
			this.imgButtonSendEmail.Caption = "&" + GUIContext.ActiveLang.getString(Common.Send_Email);
			// Unlike the other captions, which get one leading ampersand, every capital M in the
			// localized text gets one, so "Compose SMS" becomes "Compose S&MS"; text without an M
			// gets none.
			this.imgButtonSMS.Caption = GUIContext.ActiveLang.getString(Common.ComposeSMS).Replace("M", "&M");
            
			GUIFuncLib.initImgButton2(this.imgButtonSMS);
			GUIFuncLib.initImgButton2(this.imgButtonSendEmail);
			GUIFuncLib.initImgButton2(this.imgButtonCall);
			GUIFuncLib.initImgButton2(this.imgButtonOnline);

			// A transparent background lets the skin image drawn by flexPanelImage show behind the
			// centered button panel.
			this.pnlBG.BackColor = Color.Transparent;

			// The designer sets all these images to null, and the active skin supplies them here.
			this.flexPanelImage.DrawImage = GUIContext.ActiveSkin.IMAGES_ONLINE_SUPPORT_BG;
			this.pctbxCall.BackgroundImage = GUIContext.ActiveSkin.IMAGES_SUPPORT_CALL;
			this.pctbxOnline.BackgroundImage = GUIContext.ActiveSkin.IMAGES_SUPPORT_ONLINE;
			this.pctbxSendEmail.BackgroundImage = GUIContext.ActiveSkin.IMAGES_SUPPORT_SENDEMAIL;
			this.pctbxSendSMS.BackgroundImage = GUIContext.ActiveSkin.IMAGES_SUPPORT_SENDSMS;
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


		private void InitializeComponent()
		{
			this.pnlCaption = new System.Windows.Forms.Panel();
			this.lblCaption = new System.Windows.Forms.Label();
			this.flexPanelImage = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.pnlBG = new System.Windows.Forms.Panel();
			this.pctbxCall = new System.Windows.Forms.PictureBox();
			this.pctbxSendSMS = new System.Windows.Forms.PictureBox();
			this.pctbxSendEmail = new System.Windows.Forms.PictureBox();
			this.pctbxOnline = new System.Windows.Forms.PictureBox();
			this.imgButtonCall = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonSMS = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonSendEmail = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOnline = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.pnlCaption.SuspendLayout();
			this.flexPanelImage.SuspendLayout();
			this.pnlBG.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlCaption
			// 
			this.pnlCaption.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(101)), ((System.Byte)(140)));
			this.pnlCaption.Controls.Add(this.lblCaption);
			this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlCaption.Location = new System.Drawing.Point(0, 0);
			this.pnlCaption.Name = "pnlCaption";
			this.pnlCaption.Size = new System.Drawing.Size(568, 44);
			this.pnlCaption.TabIndex = 0;
			// 
			// lblCaption
			// 
			this.lblCaption.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lblCaption.ForeColor = System.Drawing.Color.White;
			this.lblCaption.Location = new System.Drawing.Point(16, 8);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(248, 32);
			this.lblCaption.TabIndex = 1;
			this.lblCaption.Text = "Online Support";
			// 
			// flexPanelImage
			// 
			this.flexPanelImage.BorderColor = System.Drawing.SystemColors.Control;
			this.flexPanelImage.Controls.Add(this.pnlBG);
			this.flexPanelImage.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flexPanelImage.DrawImage = null;
			this.flexPanelImage.Location = new System.Drawing.Point(0, 44);
			this.flexPanelImage.Name = "flexPanelImage";
			this.flexPanelImage.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rectangle;
			this.flexPanelImage.Size = new System.Drawing.Size(568, 309);
			this.flexPanelImage.TabIndex = 1;
			// 
			// pnlBG
			// 
			this.pnlBG.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pnlBG.Controls.Add(this.pctbxCall);
			this.pnlBG.Controls.Add(this.pctbxSendSMS);
			this.pnlBG.Controls.Add(this.pctbxSendEmail);
			this.pnlBG.Controls.Add(this.pctbxOnline);
			this.pnlBG.Controls.Add(this.imgButtonCall);
			this.pnlBG.Controls.Add(this.imgButtonSMS);
			this.pnlBG.Controls.Add(this.imgButtonSendEmail);
			this.pnlBG.Controls.Add(this.imgButtonOnline);
			this.pnlBG.Location = new System.Drawing.Point(272, 1);
			this.pnlBG.Name = "pnlBG";
			this.pnlBG.Size = new System.Drawing.Size(288, 223);
			this.pnlBG.TabIndex = 0;
			// 
			// pctbxCall
			// 
			this.pctbxCall.Location = new System.Drawing.Point(192, 104);
			this.pctbxCall.Name = "pctbxCall";
			this.pctbxCall.Size = new System.Drawing.Size(50, 50);
			this.pctbxCall.TabIndex = 7;
			this.pctbxCall.TabStop = false;
			// 
			// pctbxSendSMS
			// 
			this.pctbxSendSMS.Location = new System.Drawing.Point(48, 104);
			this.pctbxSendSMS.Name = "pctbxSendSMS";
			this.pctbxSendSMS.Size = new System.Drawing.Size(50, 50);
			this.pctbxSendSMS.TabIndex = 6;
			this.pctbxSendSMS.TabStop = false;
			// 
			// pctbxSendEmail
			// 
			this.pctbxSendEmail.Location = new System.Drawing.Point(192, 8);
			this.pctbxSendEmail.Name = "pctbxSendEmail";
			this.pctbxSendEmail.Size = new System.Drawing.Size(50, 50);
			this.pctbxSendEmail.TabIndex = 5;
			this.pctbxSendEmail.TabStop = false;
			// 
			// pctbxOnline
			// 
			this.pctbxOnline.Location = new System.Drawing.Point(48, 8);
			this.pctbxOnline.Name = "pctbxOnline";
			this.pctbxOnline.Size = new System.Drawing.Size(50, 50);
			this.pctbxOnline.TabIndex = 4;
			this.pctbxOnline.TabStop = false;
			// 
			// imgButtonCall
			// 
			this.imgButtonCall.AutoSize = false;
			this.imgButtonCall.Caption = "";
			this.imgButtonCall.CaptionAtBottom = false;
			this.imgButtonCall.ImageOff = null;
			this.imgButtonCall.ImageOn = null;
			this.imgButtonCall.Location = new System.Drawing.Point(160, 168);
			this.imgButtonCall.Name = "imgButtonCall";
			this.imgButtonCall.ShowFocusRect = false;
			this.imgButtonCall.Size = new System.Drawing.Size(120, 24);
			this.imgButtonCall.TabIndex = 3;
			this.imgButtonCall.Click += new System.EventHandler(this.imgButtonCall_Click);
			// 
			// imgButtonSMS
			// 
			this.imgButtonSMS.AutoSize = false;
			this.imgButtonSMS.Caption = "";
			this.imgButtonSMS.CaptionAtBottom = false;
			this.imgButtonSMS.ImageOff = null;
			this.imgButtonSMS.ImageOn = null;
			this.imgButtonSMS.Location = new System.Drawing.Point(11, 168);
			this.imgButtonSMS.Name = "imgButtonSMS";
			this.imgButtonSMS.ShowFocusRect = false;
			this.imgButtonSMS.Size = new System.Drawing.Size(120, 24);
			this.imgButtonSMS.TabIndex = 2;
			this.imgButtonSMS.Click += new System.EventHandler(this.imgButtonSMS_Click);
			// 
			// imgButtonSendEmail
			// 
			this.imgButtonSendEmail.AutoSize = false;
			this.imgButtonSendEmail.Caption = "";
			this.imgButtonSendEmail.CaptionAtBottom = false;
			this.imgButtonSendEmail.ImageOff = null;
			this.imgButtonSendEmail.ImageOn = null;
			this.imgButtonSendEmail.Location = new System.Drawing.Point(160, 72);
			this.imgButtonSendEmail.Name = "imgButtonSendEmail";
			this.imgButtonSendEmail.ShowFocusRect = false;
			this.imgButtonSendEmail.Size = new System.Drawing.Size(120, 24);
			this.imgButtonSendEmail.TabIndex = 1;
			this.imgButtonSendEmail.Click += new System.EventHandler(this.imgButtonSendEmail_Click);
			// 
			// imgButtonOnline
			// 
			this.imgButtonOnline.AutoSize = false;
			this.imgButtonOnline.Caption = "";
			this.imgButtonOnline.CaptionAtBottom = false;
			this.imgButtonOnline.ImageOff = null;
			this.imgButtonOnline.ImageOn = null;
			this.imgButtonOnline.Location = new System.Drawing.Point(16, 72);
			this.imgButtonOnline.Name = "imgButtonOnline";
			this.imgButtonOnline.ShowFocusRect = false;
			this.imgButtonOnline.Size = new System.Drawing.Size(120, 24);
			this.imgButtonOnline.TabIndex = 0;
			this.imgButtonOnline.Click += new System.EventHandler(this.imgButtonOnline_Click);
			// 
			// FrmSupport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(568, 353);
			this.Controls.Add(this.flexPanelImage);
			this.Controls.Add(this.pnlCaption);
			this.Name = "FrmSupport";
			this.Text = "FrmSupport";
			this.pnlCaption.ResumeLayout(false);
			this.flexPanelImage.ResumeLayout(false);
			this.pnlBG.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		void imgButtonCall_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The message is the localized prefix, the configured call number and the
				// localized suffix, joined by single spaces, and the form's localized title is the
				// caption.
				DisplayMessage.Show(
					GUIContext.ActiveLang.getString(Common.HelpSupport) +" "+ AppData.readKey("KeySupportCallNo") + 
					" "+GUIContext.ActiveLang.getString(Common.SpeakWithHelpDesk),
					this.Text,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);			
			}
			catch(Exception Ex)
			{
                GUIContext.AppBugsHandler.Log(Ex,false);                                                                                                   
            }
		}

		private void imgButtonOnline_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The configured value is passed as the command-line argument of Iexplore.exe, and
				// if the process cannot be started, the exception is logged below.
				Process.Start("Iexplore.exe", AppData.readKey("KeySupportOnline"));
			}
			catch(Exception Ex)
			{
                GUIContext.AppBugsHandler.Log(Ex,false);                                                                                                     
            }		
		}

		private void imgButtonSendEmail_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only the recipient comes from settings, and the other five arguments are passed
				// empty.
				GUIFuncLib.openEmail(AppData.readKey("KeySupportEmail"), "", "", "", "", "");
			}
			catch(Exception Ex)
			{
                GUIContext.AppBugsHandler.Log(Ex,false);                                                                                                     
            }		
		}

		private void imgButtonSMS_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (FrmSendSMS smsTowin4a = new FrmSendSMS())
				{
				// The phone number is set before ShowDialog, which blocks until the user closes
				// the SMS form.
				smsTowin4a.txtPhoneNo.Text = AppData.readKey("KeySupportSMSNo");
				smsTowin4a.ShowDialog();
				}
			}
			catch(Exception Ex)
			{
                GUIContext.AppBugsHandler.Log(Ex,false);                                                                                                     
            }
		}  
	}
}
