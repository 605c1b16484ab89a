/*
 * Lets the user set the executable paths for email, IM, web, intranet and VPN, plus seven custom
 * slots that each pair a short name with a path. On Load the values are read from AppData keys,
 * and on OK they are written back to the same keys. The constructor localizes and skins every
 * control. It then hides some rows for certain editions and moves the remaining controls up. All
 * Browse buttons share one handler, which fills whichever text box a button carries in its Tag.
 * The OK handler validates the custom pairs, writes the keys except for locked preset slots, saves
 * the data file, rebuilds the main form's button rows and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.GUI;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI {
	/// <summary>
	/// The dialog keeps no state of its own beyond its controls, so AppData is the only place the
	/// values live between showings.
	/// </summary>
	public class FrmStdAppProfile : RoundForm {
		/// <summary>
		/// Instruction text shown above both panels; the constructor replaces its design-time
		/// English with the localized StdAppMsg string and with the skin's message font and color.
		/// </summary>
		private System.Windows.Forms.Label lblMsg;
		/// <summary>
		/// This is the only control wired to imgButtonOk_Click; it sits at top 624 at design time
		/// and is moved up by the edition-specific layout code in the constructor.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		/// <summary>
		/// One dialog instance serves every Browse button; it filters to *.exe and has AddExtension
		/// turned off, so a typed name without an extension comes back exactly as typed.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialogApp;
		/// <summary>
		/// The Messaging panel at top 96 holds the Email and IM rows at tops 56 and 88, then custom
		/// slots 3, 4 and 5 at tops 120, 152 and 184.
		/// </summary>
		private System.Windows.Forms.Panel pnl1;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBrIM;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBrEmail;
		private System.Windows.Forms.TextBox txtIM;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Label lblIM;
		private System.Windows.Forms.Label lblEmail;
		/// <summary>
		/// The Applications panel at top 304 holds the Internet, VPN and Intranet rows at tops 56,
		/// 88 and 120, then custom slots 1, 2, 6 and 7 at tops 152, 184, 216 and 248.
		/// </summary>
		private System.Windows.Forms.Panel pnl2;
		/// <summary>
		/// Each of the seven name boxes limits typing to 14 characters, while every path box allows
		/// 200.
		/// </summary>
		private System.Windows.Forms.TextBox txtCustom2_Name;
		private System.Windows.Forms.TextBox txtCustom1_Name;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom2;
		private System.Windows.Forms.TextBox txtCustom2;
		private System.Windows.Forms.TextBox txtCustom1;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom1;
		private System.Windows.Forms.TextBox txtCustom3_Name;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom3;
		private System.Windows.Forms.TextBox txtCustom3;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonInternet;
		private System.Windows.Forms.TextBox txtInternet;
		private System.Windows.Forms.Label lblInternet;
		private System.Windows.Forms.Label lblMessaging;
		private System.Windows.Forms.Label lblApplications;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBrVPN;
		private System.Windows.Forms.TextBox txtVPN;
		private System.Windows.Forms.Label lblVPN;
		private System.Windows.Forms.TextBox txtIntranet;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonIntranet;
		private System.Windows.Forms.Label lblIntranet;
		/// <summary>
		/// Column headings over pnl1's name and path boxes; lblApp2 and lblLocation2 play the same
		/// role in pnl2.
		/// </summary>
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblAppName;
		private System.Windows.Forms.Label lblLocation2;
		private System.Windows.Forms.Label lblAppName2;
		private System.Windows.Forms.Label lblApp2;
		private System.Windows.Forms.TextBox txtCustom4_Name;
		private System.Windows.Forms.TextBox txtCustom4;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom4;
		private System.Windows.Forms.TextBox txtCustom5_Name;
		private System.Windows.Forms.TextBox txtCustom5;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom5;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom7;
		private System.Windows.Forms.TextBox txtCustom7_Name;
		private System.Windows.Forms.TextBox txtCustom7;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom6;
		private System.Windows.Forms.TextBox txtCustom6_Name;
		private System.Windows.Forms.TextBox txtCustom6;
		private System.ComponentModel.Container components = null;

		#region Constructor

		/// <summary>
		/// InitializeComponent must run first, because every later line reads or changes the
		/// controls it creates.
		/// </summary>
		public FrmStdAppProfile() {
			InitializeComponent();
			// Only the Standard edition gets the edit-standard-applications title; every other
			// edition, including the cloud and OEM ones trimmed below, gets the
			// application-manager title.
			if (GUIContext.ZafariEdition != ZMEdition.Standard)
				Text = GUIContext.ActiveLang.getString(Language.Common.ApplicationManager);
			else
				Text = GUIContext.ActiveLang.getString(Language.Common.Edit_Standard_Applications);
			
			GUIFuncLib.initDialogImages(this, false);
			// The panels take the form's back color instead of the Control color pnl1 is given at
			// design time.
			pnl1.BackColor = pnl2.BackColor = BackColor;
			// Both the font and the color come from the active skin and replace the 9.75-point
			// font that InitializeComponent set.
			lblMsg.Font = GUIContext.ActiveSkin.FONTS_MESSAGE_2;
			lblMsg.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			// Builds one new bold Font from the sub-message font's name and size and shares it
			// between the two section headings.
			lblMessaging.Font = lblApplications.Font = new Font(GUIContext.ActiveSkin.FONTS_SUB_MESSAGE.Name, GUIContext.ActiveSkin.FONTS_SUB_MESSAGE.Size, FontStyle.Bold);
			// Nine labels, the row captions and the four column headings, share the skin's
			// sub-toolbar font; only the two section headings get the bold font built just above.
			lblEmail.Font = lblIM.Font = lblInternet.Font = lblIntranet.Font = lblVPN.Font =
			lblLocation2.Font =	lblApp2.Font = lblAppName.Font = lblLocation.Font = GUIContext.ActiveSkin.FONTS_SUBTOOLBAR;
			// The twelve path boxes take the skin's data font; the seven name boxes are not listed
			// and keep their design-time 9.75-point font.
			txtCustom1.Font = txtCustom2.Font = txtCustom3.Font = txtCustom4.Font =
				txtCustom5.Font = txtCustom6.Font = txtCustom7.Font =
				txtEmail.Font = txtIM.Font =
				txtVPN.Font =
				txtInternet.Font = txtIntranet.Font = GUIContext.ActiveSkin.FONTS_DATA;

			// Every caption comes from the active language and replaces the English design-time
			// text.
			lblMsg.Text			= GUIContext.ActiveLang.getString(Language.Common.StdAppMsg);
			// lblAppName heads pnl1 and lblApp2 heads pnl2, so both panels carry the same
			// localized column captions.
			lblAppName.Text	= lblApp2.Text		= GUIContext.ActiveLang.getString(Language.Common.Name);
			lblLocation.Text	= lblLocation2.Text	= GUIContext.ActiveLang.getString(Language.Common.Location);
			lblEmail.Text		= GUIContext.ActiveLang.getString(Language.Common.Email);
			lblIM.Text			= GUIContext.ActiveLang.getString(Language.Common.IM);
			// The Internet row is captioned with the Web string, and it edits the
			// KeyStdAppInternet key.
			lblInternet.Text	= GUIContext.ActiveLang.getString(Language.Common.Web);
			lblIntranet.Text	= GUIContext.ActiveLang.getString(Language.Common.Intranet);
			lblMessaging.Text		= GUIContext.ActiveLang.getString(Language.Common.MessagingButtons);
			lblApplications.Text	= GUIContext.ActiveLang.getString(Language.Common.ApplicationsButtons);
			// One localized Browse string is shared by all twelve browse buttons.
			imgButtonInternet.Caption =
				imgButtonIntranet.Caption =
				imgButtonCustom1.Caption = imgButtonCustom2.Caption = imgButtonCustom3.Caption =
				imgButtonCustom4.Caption = imgButtonCustom5.Caption =
				imgButtonCustom6.Caption = imgButtonCustom7.Caption =
				imgButtonBrEmail.Caption = imgButtonBrIM.Caption = imgButtonBrVPN.Caption=
				GUIContext.ActiveLang.getString(Language.Common.Browse);
			// The ampersand is placed in front of the localized word, as in the design-time "&OK"
			// caption.
			imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.Ok);
			// Both labels are already MiddleLeft at design time; this line sets the alignment
			// again after their font and text have changed.
			lblAppName.TextAlign = lblApp2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// All thirteen ImgButtons, OK plus the twelve Browse buttons, receive initImgButton2
			// one by one, so a button added to the form needs its own call here.
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonBrEmail);
			GUIFuncLib.initImgButton2(imgButtonBrIM);
			GUIFuncLib.initImgButton2(imgButtonBrVPN);
			GUIFuncLib.initImgButton2(imgButtonInternet);
			GUIFuncLib.initImgButton2(imgButtonIntranet);
			GUIFuncLib.initImgButton2(imgButtonCustom1);
			GUIFuncLib.initImgButton2(imgButtonCustom2);
			GUIFuncLib.initImgButton2(imgButtonCustom3);
			GUIFuncLib.initImgButton2(imgButtonCustom4);
			GUIFuncLib.initImgButton2(imgButtonCustom5);
			GUIFuncLib.initImgButton2(imgButtonCustom6);
			GUIFuncLib.initImgButton2(imgButtonCustom7);

			// The shared imgButtonBrowse_Click finds its target only through Tag, so any new
			// Browse button needs its TextBox stored here.
			imgButtonBrEmail.Tag = txtEmail;
			imgButtonBrIM.Tag = txtIM;
			imgButtonBrVPN.Tag = txtVPN;
			imgButtonInternet.Tag = txtInternet;
			imgButtonIntranet.Tag = txtIntranet;
			imgButtonCustom1.Tag = txtCustom1;
			imgButtonCustom2.Tag = txtCustom2;
			imgButtonCustom3.Tag = txtCustom3;
			imgButtonCustom4.Tag = txtCustom4;
			imgButtonCustom5.Tag = txtCustom5;
			imgButtonCustom6.Tag = txtCustom6;
			imgButtonCustom7.Tag = txtCustom7;

			// These four editions hide the VPN and Intranet rows and close the gaps. The moves use
			// lblVPN.Height, which is 16 at design time, while the rows are 32 apart.
			if (GUIContext.ZafariEdition == ZMEdition.Standard || GUIContext.ZafariEdition == ZMEdition.StandardForCloud || GUIContext.ZafariEdition == ZMEdition.OEM || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex) {
				//removing VPN
				lblVPN.Visible =  txtVPN.Visible = imgButtonBrVPN.Visible = false;
				// Intranet is hidden together with VPN, which frees both pnl2 rows at tops 88 and
				// 120.
				lblIntranet.Visible =  txtIntranet.Visible = imgButtonIntranet.Visible =false;

				// Custom1 and Custom2 move into the freed VPN row (top 88) and Intranet row (top
				// 120), up from 152 and 184.
				txtCustom1_Name.Top = txtCustom1.Top = imgButtonCustom1.Top = lblVPN.Top;
				txtCustom2_Name.Top = txtCustom2.Top = imgButtonCustom2.Top = lblIntranet.Top;
				// Moving up by 4 × 16 = 64 takes Custom6 from 216 to 152 and Custom7 from 248 to
				// 184, directly under the relocated Custom1 and Custom2.
				txtCustom6.Top -= lblVPN.Height * 4;
				txtCustom6_Name.Top -= lblVPN.Height * 4;
				imgButtonCustom6.Top -= lblVPN.Height * 4;
				txtCustom7.Top -= lblVPN.Height * 4;
				txtCustom7_Name.Top -= lblVPN.Height * 4;
				imgButtonCustom7.Top -= lblVPN.Height * 4;
				// The OK button, pnl2 and the form each lose 5 × 16 = 80 pixels: OK goes from 624
				// to 544 and pnl2 shrinks from 288 to 208.
				imgButtonOk.Top -= lblVPN.Height * 5;
				pnl2.Height -= lblVPN.Height * 5;
				Height -= lblVPN.Height * 5;
				// The LightSpeed card of the OEM edition also drops the IM row from pnl1. This is
				// applied on top of the shifts above, so OK and the form lose another 16.
				if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed) {
					// Only the IM row is removed; the Email row at top 56 stays as the first
					// Messaging row.
					txtIM.Visible = lblIM.Visible = imgButtonBrIM.Visible = false;

					// Custom3 jumps from 120 into IM's 88 row. Custom4 and Custom5 rise by only
					// one lblIM height of 16 (152 to 136, 184 to 168), pnl1 shrinks from 208 to
					// 192 and pnl2's top goes from 304 to 288.
					txtCustom3_Name.Top = txtCustom3.Top = imgButtonCustom3.Top = lblIM.Top;
					// After these moves Custom3 sits at 88, Custom4 at 136 and Custom5 at 168, so
					// Custom3 and Custom4 are 48 apart while Custom4 and Custom5 stay 32 apart.
					txtCustom4.Top -= lblIM.Height;
					txtCustom4_Name.Top -= lblIM.Height;
					imgButtonCustom4.Top -= lblIM.Height;
					txtCustom5.Top -= lblIM.Height;
					txtCustom5_Name.Top -= lblIM.Height;
					imgButtonCustom5.Top -= lblIM.Height;
					// pnl1 shrinks and pnl2 rises by the same 16, which keeps pnl2 directly under
					// pnl1: 96 + 192 = 288, the new pnl2 top.
					pnl1.Height -= lblIM.Height;
					pnl2.Top -= lblIM.Height;
					// With both shifts applied, OK ends at 624 − 80 − 16 = 528.
					imgButtonOk.Top -= lblIM.Height;
					Height -= lblIM.Height;
				}

			}
		}

		/// <summary>
		/// InitializeComponent never assigns components, so it stays null; base.Dispose still
		/// releases the child controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent() {
			this.lblMsg = new System.Windows.Forms.Label();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.openFileDialogApp = new System.Windows.Forms.OpenFileDialog();
			this.pnl1 = new System.Windows.Forms.Panel();
			this.imgButtonCustom5 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtCustom5_Name = new System.Windows.Forms.TextBox();
			this.txtCustom5 = new System.Windows.Forms.TextBox();
			this.imgButtonCustom4 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtCustom4_Name = new System.Windows.Forms.TextBox();
			this.txtCustom4 = new System.Windows.Forms.TextBox();
			this.lblLocation = new System.Windows.Forms.Label();
			this.lblAppName = new System.Windows.Forms.Label();
			this.lblMessaging = new System.Windows.Forms.Label();
			this.txtCustom3_Name = new System.Windows.Forms.TextBox();
			this.imgButtonCustom3 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtCustom3 = new System.Windows.Forms.TextBox();
			this.imgButtonBrIM = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBrEmail = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtIM = new System.Windows.Forms.TextBox();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lblIM = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.pnl2 = new System.Windows.Forms.Panel();
			this.txtCustom6 = new System.Windows.Forms.TextBox();
			this.imgButtonCustom7 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtCustom7_Name = new System.Windows.Forms.TextBox();
			this.txtCustom7 = new System.Windows.Forms.TextBox();
			this.imgButtonCustom6 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtCustom6_Name = new System.Windows.Forms.TextBox();
			this.lblApp2 = new System.Windows.Forms.Label();
			this.lblLocation2 = new System.Windows.Forms.Label();
			this.txtIntranet = new System.Windows.Forms.TextBox();
			this.imgButtonIntranet = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblIntranet = new System.Windows.Forms.Label();
			this.imgButtonBrVPN = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtVPN = new System.Windows.Forms.TextBox();
			this.lblVPN = new System.Windows.Forms.Label();
			this.lblApplications = new System.Windows.Forms.Label();
			this.imgButtonInternet = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtInternet = new System.Windows.Forms.TextBox();
			this.lblInternet = new System.Windows.Forms.Label();
			this.txtCustom2_Name = new System.Windows.Forms.TextBox();
			this.txtCustom1_Name = new System.Windows.Forms.TextBox();
			this.imgButtonCustom2 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.txtCustom2 = new System.Windows.Forms.TextBox();
			this.txtCustom1 = new System.Windows.Forms.TextBox();
			this.imgButtonCustom1 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblAppName2 = new System.Windows.Forms.Label();
			this.pnl1.SuspendLayout();
			this.pnl2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMsg.Location = new System.Drawing.Point(16, 32);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(416, 64);
			this.lblMsg.TabIndex = 3;
			this.lblMsg.Text = "Please select the standard applications, you wish to set up for Safari.  Please " +
				"also indicate, whether a VPN connection is required for each application.";
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(336, 624);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 6;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// openFileDialogApp
			// 
			this.openFileDialogApp.AddExtension = false;
			this.openFileDialogApp.DefaultExt = "exe";
			this.openFileDialogApp.Filter = "Executable Files|*.exe";
			this.openFileDialogApp.Title = "Select Application";
			// 
			// pnl1
			// 
			this.pnl1.BackColor = System.Drawing.SystemColors.Control;
			this.pnl1.Controls.Add(this.imgButtonCustom5);
			this.pnl1.Controls.Add(this.txtCustom5_Name);
			this.pnl1.Controls.Add(this.txtCustom5);
			this.pnl1.Controls.Add(this.imgButtonCustom4);
			this.pnl1.Controls.Add(this.txtCustom4_Name);
			this.pnl1.Controls.Add(this.txtCustom4);
			this.pnl1.Controls.Add(this.lblLocation);
			this.pnl1.Controls.Add(this.lblAppName);
			this.pnl1.Controls.Add(this.lblMessaging);
			this.pnl1.Controls.Add(this.txtCustom3_Name);
			this.pnl1.Controls.Add(this.imgButtonCustom3);
			this.pnl1.Controls.Add(this.txtCustom3);
			this.pnl1.Controls.Add(this.imgButtonBrIM);
			this.pnl1.Controls.Add(this.imgButtonBrEmail);
			this.pnl1.Controls.Add(this.txtIM);
			this.pnl1.Controls.Add(this.txtEmail);
			this.pnl1.Controls.Add(this.lblIM);
			this.pnl1.Controls.Add(this.lblEmail);
			this.pnl1.Location = new System.Drawing.Point(13, 96);
			this.pnl1.Name = "pnl1";
			this.pnl1.Size = new System.Drawing.Size(419, 208);
			this.pnl1.TabIndex = 4;
			// 
			// imgButtonCustom5
			// 
			this.imgButtonCustom5.AutoSize = false;
			this.imgButtonCustom5.Caption = "Browse";
			this.imgButtonCustom5.CaptionAtBottom = false;
			this.imgButtonCustom5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCustom5.ImageOff = null;
			this.imgButtonCustom5.ImageOn = null;
			this.imgButtonCustom5.Location = new System.Drawing.Point(332, 182);
			this.imgButtonCustom5.Name = "imgButtonCustom5";
			this.imgButtonCustom5.ShowFocusRect = true;
			this.imgButtonCustom5.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCustom5.TabIndex = 17;
			this.imgButtonCustom5.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtCustom5_Name
			// 
			this.txtCustom5_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom5_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom5_Name.Location = new System.Drawing.Point(9, 184);
			this.txtCustom5_Name.MaxLength = 14;
			this.txtCustom5_Name.Name = "txtCustom5_Name";
			this.txtCustom5_Name.Size = new System.Drawing.Size(80, 22);
			this.txtCustom5_Name.TabIndex = 15;
			this.txtCustom5_Name.Text = "";
			// 
			// txtCustom5
			// 
			this.txtCustom5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom5.Location = new System.Drawing.Point(108, 184);
			this.txtCustom5.MaxLength = 200;
			this.txtCustom5.Name = "txtCustom5";
			this.txtCustom5.Size = new System.Drawing.Size(192, 22);
			this.txtCustom5.TabIndex = 16;
			this.txtCustom5.Text = "";
			// 
			// imgButtonCustom4
			// 
			this.imgButtonCustom4.AutoSize = false;
			this.imgButtonCustom4.Caption = "Browse";
			this.imgButtonCustom4.CaptionAtBottom = false;
			this.imgButtonCustom4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCustom4.ImageOff = null;
			this.imgButtonCustom4.ImageOn = null;
			this.imgButtonCustom4.Location = new System.Drawing.Point(332, 152);
			this.imgButtonCustom4.Name = "imgButtonCustom4";
			this.imgButtonCustom4.ShowFocusRect = true;
			this.imgButtonCustom4.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCustom4.TabIndex = 14;
			this.imgButtonCustom4.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtCustom4_Name
			// 
			this.txtCustom4_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom4_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom4_Name.Location = new System.Drawing.Point(9, 152);
			this.txtCustom4_Name.MaxLength = 14;
			this.txtCustom4_Name.Name = "txtCustom4_Name";
			this.txtCustom4_Name.Size = new System.Drawing.Size(80, 22);
			this.txtCustom4_Name.TabIndex = 12;
			this.txtCustom4_Name.Text = "";
			// 
			// txtCustom4
			// 
			this.txtCustom4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom4.Location = new System.Drawing.Point(108, 152);
			this.txtCustom4.MaxLength = 200;
			this.txtCustom4.Name = "txtCustom4";
			this.txtCustom4.Size = new System.Drawing.Size(192, 22);
			this.txtCustom4.TabIndex = 13;
			this.txtCustom4.Text = "";
			// 
			// lblLocation
			// 
			this.lblLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLocation.Location = new System.Drawing.Point(112, 32);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(192, 16);
			this.lblLocation.TabIndex = 2;
			this.lblLocation.Text = "Location";
			this.lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblAppName
			// 
			this.lblAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAppName.Location = new System.Drawing.Point(7, 32);
			this.lblAppName.Name = "lblAppName";
			this.lblAppName.Size = new System.Drawing.Size(72, 16);
			this.lblAppName.TabIndex = 1;
			this.lblAppName.Text = "Name";
			this.lblAppName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMessaging
			// 
			this.lblMessaging.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessaging.Location = new System.Drawing.Point(8, 8);
			this.lblMessaging.Name = "lblMessaging";
			this.lblMessaging.Size = new System.Drawing.Size(168, 16);
			this.lblMessaging.TabIndex = 0;
			this.lblMessaging.Text = "Messaging";
			this.lblMessaging.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCustom3_Name
			// 
			this.txtCustom3_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom3_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom3_Name.Location = new System.Drawing.Point(8, 120);
			this.txtCustom3_Name.MaxLength = 14;
			this.txtCustom3_Name.Name = "txtCustom3_Name";
			this.txtCustom3_Name.Size = new System.Drawing.Size(80, 22);
			this.txtCustom3_Name.TabIndex = 9;
			this.txtCustom3_Name.Text = "";
			// 
			// imgButtonCustom3
			// 
			this.imgButtonCustom3.AutoSize = false;
			this.imgButtonCustom3.Caption = "Browse";
			this.imgButtonCustom3.CaptionAtBottom = false;
			this.imgButtonCustom3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCustom3.ImageOff = null;
			this.imgButtonCustom3.ImageOn = null;
			this.imgButtonCustom3.Location = new System.Drawing.Point(332, 120);
			this.imgButtonCustom3.Name = "imgButtonCustom3";
			this.imgButtonCustom3.ShowFocusRect = true;
			this.imgButtonCustom3.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCustom3.TabIndex = 11;
			this.imgButtonCustom3.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtCustom3
			// 
			this.txtCustom3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom3.Location = new System.Drawing.Point(108, 120);
			this.txtCustom3.MaxLength = 200;
			this.txtCustom3.Name = "txtCustom3";
			this.txtCustom3.Size = new System.Drawing.Size(192, 22);
			this.txtCustom3.TabIndex = 10;
			this.txtCustom3.Text = "";
			// 
			// imgButtonBrIM
			// 
			this.imgButtonBrIM.AutoSize = false;
			this.imgButtonBrIM.Caption = "Browse";
			this.imgButtonBrIM.CaptionAtBottom = false;
			this.imgButtonBrIM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonBrIM.ImageOff = null;
			this.imgButtonBrIM.ImageOn = null;
			this.imgButtonBrIM.Location = new System.Drawing.Point(332, 88);
			this.imgButtonBrIM.Name = "imgButtonBrIM";
			this.imgButtonBrIM.ShowFocusRect = true;
			this.imgButtonBrIM.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBrIM.TabIndex = 8;
			this.imgButtonBrIM.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// imgButtonBrEmail
			// 
			this.imgButtonBrEmail.AutoSize = false;
			this.imgButtonBrEmail.Caption = "Browse";
			this.imgButtonBrEmail.CaptionAtBottom = false;
			this.imgButtonBrEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonBrEmail.ImageOff = null;
			this.imgButtonBrEmail.ImageOn = null;
			this.imgButtonBrEmail.Location = new System.Drawing.Point(332, 56);
			this.imgButtonBrEmail.Name = "imgButtonBrEmail";
			this.imgButtonBrEmail.ShowFocusRect = true;
			this.imgButtonBrEmail.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBrEmail.TabIndex = 5;
			this.imgButtonBrEmail.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtIM
			// 
			this.txtIM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtIM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIM.Location = new System.Drawing.Point(108, 88);
			this.txtIM.MaxLength = 200;
			this.txtIM.Name = "txtIM";
			this.txtIM.Size = new System.Drawing.Size(192, 22);
			this.txtIM.TabIndex = 7;
			this.txtIM.Text = "";
			// 
			// txtEmail
			// 
			this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			this.txtEmail.Location = new System.Drawing.Point(108, 56);
			this.txtEmail.MaxLength = 200;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(192, 22);
			this.txtEmail.TabIndex = 4;
			this.txtEmail.Text = "";
			// 
			// lblIM
			// 
			this.lblIM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIM.Location = new System.Drawing.Point(7, 88);
			this.lblIM.Name = "lblIM";
			this.lblIM.Size = new System.Drawing.Size(72, 16);
			this.lblIM.TabIndex = 6;
			this.lblIM.Text = "IM";
			this.lblIM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEmail
			// 
			this.lblEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEmail.Location = new System.Drawing.Point(7, 56);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(72, 16);
			this.lblEmail.TabIndex = 3;
			this.lblEmail.Text = "Email";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnl2
			// 
			this.pnl2.Controls.Add(this.txtCustom6);
			this.pnl2.Controls.Add(this.imgButtonCustom7);
			this.pnl2.Controls.Add(this.txtCustom7_Name);
			this.pnl2.Controls.Add(this.txtCustom7);
			this.pnl2.Controls.Add(this.imgButtonCustom6);
			this.pnl2.Controls.Add(this.txtCustom6_Name);
			this.pnl2.Controls.Add(this.lblApp2);
			this.pnl2.Controls.Add(this.lblLocation2);
			this.pnl2.Controls.Add(this.txtIntranet);
			this.pnl2.Controls.Add(this.imgButtonIntranet);
			this.pnl2.Controls.Add(this.lblIntranet);
			this.pnl2.Controls.Add(this.imgButtonBrVPN);
			this.pnl2.Controls.Add(this.txtVPN);
			this.pnl2.Controls.Add(this.lblVPN);
			this.pnl2.Controls.Add(this.lblApplications);
			this.pnl2.Controls.Add(this.imgButtonInternet);
			this.pnl2.Controls.Add(this.txtInternet);
			this.pnl2.Controls.Add(this.lblInternet);
			this.pnl2.Controls.Add(this.txtCustom2_Name);
			this.pnl2.Controls.Add(this.txtCustom1_Name);
			this.pnl2.Controls.Add(this.imgButtonCustom2);
			this.pnl2.Controls.Add(this.txtCustom2);
			this.pnl2.Controls.Add(this.txtCustom1);
			this.pnl2.Controls.Add(this.imgButtonCustom1);
			this.pnl2.Location = new System.Drawing.Point(13, 304);
			this.pnl2.Name = "pnl2";
			this.pnl2.Size = new System.Drawing.Size(419, 288);
			this.pnl2.TabIndex = 5;
			this.pnl2.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl2_Paint);
			// 
			// txtCustom6
			// 
			this.txtCustom6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom6.Location = new System.Drawing.Point(104, 216);
			this.txtCustom6.MaxLength = 200;
			this.txtCustom6.Name = "txtCustom6";
			this.txtCustom6.Size = new System.Drawing.Size(192, 22);
			this.txtCustom6.TabIndex = 19;
			this.txtCustom6.Text = "";
			// 
			// imgButtonCustom7
			// 
			this.imgButtonCustom7.AutoSize = false;
			this.imgButtonCustom7.Caption = "Browse";
			this.imgButtonCustom7.CaptionAtBottom = false;
			this.imgButtonCustom7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCustom7.ImageOff = null;
			this.imgButtonCustom7.ImageOn = null;
			this.imgButtonCustom7.Location = new System.Drawing.Point(333, 248);
			this.imgButtonCustom7.Name = "imgButtonCustom7";
			this.imgButtonCustom7.ShowFocusRect = true;
			this.imgButtonCustom7.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCustom7.TabIndex = 23;
			this.imgButtonCustom7.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtCustom7_Name
			// 
			this.txtCustom7_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom7_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom7_Name.Location = new System.Drawing.Point(8, 248);
			this.txtCustom7_Name.MaxLength = 14;
			this.txtCustom7_Name.Name = "txtCustom7_Name";
			this.txtCustom7_Name.Size = new System.Drawing.Size(80, 22);
			this.txtCustom7_Name.TabIndex = 21;
			this.txtCustom7_Name.Text = "";
			// 
			// txtCustom7
			// 
			this.txtCustom7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom7.Location = new System.Drawing.Point(104, 248);
			this.txtCustom7.MaxLength = 200;
			this.txtCustom7.Name = "txtCustom7";
			this.txtCustom7.Size = new System.Drawing.Size(192, 22);
			this.txtCustom7.TabIndex = 22;
			this.txtCustom7.Text = "";
			// 
			// imgButtonCustom6
			// 
			this.imgButtonCustom6.AutoSize = false;
			this.imgButtonCustom6.Caption = "Browse";
			this.imgButtonCustom6.CaptionAtBottom = false;
			this.imgButtonCustom6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCustom6.ImageOff = null;
			this.imgButtonCustom6.ImageOn = null;
			this.imgButtonCustom6.Location = new System.Drawing.Point(333, 216);
			this.imgButtonCustom6.Name = "imgButtonCustom6";
			this.imgButtonCustom6.ShowFocusRect = true;
			this.imgButtonCustom6.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCustom6.TabIndex = 20;
			this.imgButtonCustom6.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtCustom6_Name
			// 
			this.txtCustom6_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom6_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom6_Name.Location = new System.Drawing.Point(8, 216);
			this.txtCustom6_Name.MaxLength = 14;
			this.txtCustom6_Name.Name = "txtCustom6_Name";
			this.txtCustom6_Name.Size = new System.Drawing.Size(80, 22);
			this.txtCustom6_Name.TabIndex = 18;
			this.txtCustom6_Name.Text = "";
			// 
			// lblApp2
			// 
			this.lblApp2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblApp2.Location = new System.Drawing.Point(8, 32);
			this.lblApp2.Name = "lblApp2";
			this.lblApp2.Size = new System.Drawing.Size(72, 16);
			this.lblApp2.TabIndex = 1;
			this.lblApp2.Text = "Name";
			this.lblApp2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLocation2
			// 
			this.lblLocation2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLocation2.Location = new System.Drawing.Point(104, 32);
			this.lblLocation2.Name = "lblLocation2";
			this.lblLocation2.Size = new System.Drawing.Size(192, 16);
			this.lblLocation2.TabIndex = 2;
			this.lblLocation2.Text = "Location";
			this.lblLocation2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtIntranet
			// 
			this.txtIntranet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtIntranet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIntranet.Location = new System.Drawing.Point(105, 120);
			this.txtIntranet.MaxLength = 200;
			this.txtIntranet.Name = "txtIntranet";
			this.txtIntranet.Size = new System.Drawing.Size(192, 22);
			this.txtIntranet.TabIndex = 10;
			this.txtIntranet.Text = "";
			// 
			// imgButtonIntranet
			// 
			this.imgButtonIntranet.AutoSize = false;
			this.imgButtonIntranet.Caption = "Browse";
			this.imgButtonIntranet.CaptionAtBottom = false;
			this.imgButtonIntranet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonIntranet.ImageOff = null;
			this.imgButtonIntranet.ImageOn = null;
			this.imgButtonIntranet.Location = new System.Drawing.Point(332, 120);
			this.imgButtonIntranet.Name = "imgButtonIntranet";
			this.imgButtonIntranet.ShowFocusRect = true;
			this.imgButtonIntranet.Size = new System.Drawing.Size(80, 24);
			this.imgButtonIntranet.TabIndex = 11;
			this.imgButtonIntranet.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// lblIntranet
			// 
			this.lblIntranet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIntranet.Location = new System.Drawing.Point(8, 120);
			this.lblIntranet.Name = "lblIntranet";
			this.lblIntranet.Size = new System.Drawing.Size(72, 16);
			this.lblIntranet.TabIndex = 9;
			this.lblIntranet.Text = "Intranet";
			this.lblIntranet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imgButtonBrVPN
			// 
			this.imgButtonBrVPN.AutoSize = false;
			this.imgButtonBrVPN.Caption = "Browse";
			this.imgButtonBrVPN.CaptionAtBottom = false;
			this.imgButtonBrVPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonBrVPN.ImageOff = null;
			this.imgButtonBrVPN.ImageOn = null;
			this.imgButtonBrVPN.Location = new System.Drawing.Point(332, 88);
			this.imgButtonBrVPN.Name = "imgButtonBrVPN";
			this.imgButtonBrVPN.ShowFocusRect = true;
			this.imgButtonBrVPN.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBrVPN.TabIndex = 8;
			this.imgButtonBrVPN.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtVPN
			// 
			this.txtVPN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtVPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtVPN.Location = new System.Drawing.Point(105, 88);
			this.txtVPN.MaxLength = 200;
			this.txtVPN.Name = "txtVPN";
			this.txtVPN.Size = new System.Drawing.Size(192, 22);
			this.txtVPN.TabIndex = 7;
			this.txtVPN.Text = "";
			// 
			// lblVPN
			// 
			this.lblVPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVPN.Location = new System.Drawing.Point(8, 88);
			this.lblVPN.Name = "lblVPN";
			this.lblVPN.Size = new System.Drawing.Size(72, 16);
			this.lblVPN.TabIndex = 6;
			this.lblVPN.Text = "VPN";
			this.lblVPN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblApplications
			// 
			this.lblApplications.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblApplications.Location = new System.Drawing.Point(7, 8);
			this.lblApplications.Name = "lblApplications";
			this.lblApplications.Size = new System.Drawing.Size(264, 16);
			this.lblApplications.TabIndex = 0;
			this.lblApplications.Text = "Applications";
			this.lblApplications.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imgButtonInternet
			// 
			this.imgButtonInternet.AutoSize = false;
			this.imgButtonInternet.Caption = "Browse";
			this.imgButtonInternet.CaptionAtBottom = false;
			this.imgButtonInternet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonInternet.ImageOff = null;
			this.imgButtonInternet.ImageOn = null;
			this.imgButtonInternet.Location = new System.Drawing.Point(332, 56);
			this.imgButtonInternet.Name = "imgButtonInternet";
			this.imgButtonInternet.ShowFocusRect = true;
			this.imgButtonInternet.Size = new System.Drawing.Size(80, 24);
			this.imgButtonInternet.TabIndex = 5;
			this.imgButtonInternet.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtInternet
			// 
			this.txtInternet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtInternet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtInternet.Location = new System.Drawing.Point(104, 56);
			this.txtInternet.MaxLength = 200;
			this.txtInternet.Name = "txtInternet";
			this.txtInternet.Size = new System.Drawing.Size(192, 22);
			this.txtInternet.TabIndex = 4;
			this.txtInternet.Text = "";
			// 
			// lblInternet
			// 
			this.lblInternet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInternet.Location = new System.Drawing.Point(8, 56);
			this.lblInternet.Name = "lblInternet";
			this.lblInternet.Size = new System.Drawing.Size(80, 22);
			this.lblInternet.TabIndex = 3;
			this.lblInternet.Text = "Internet";
			this.lblInternet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCustom2_Name
			// 
			this.txtCustom2_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom2_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom2_Name.Location = new System.Drawing.Point(8, 184);
			this.txtCustom2_Name.MaxLength = 14;
			this.txtCustom2_Name.Name = "txtCustom2_Name";
			this.txtCustom2_Name.Size = new System.Drawing.Size(80, 22);
			this.txtCustom2_Name.TabIndex = 15;
			this.txtCustom2_Name.Text = "";
			// 
			// txtCustom1_Name
			// 
			this.txtCustom1_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom1_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom1_Name.Location = new System.Drawing.Point(8, 152);
			this.txtCustom1_Name.MaxLength = 14;
			this.txtCustom1_Name.Name = "txtCustom1_Name";
			this.txtCustom1_Name.Size = new System.Drawing.Size(80, 22);
			this.txtCustom1_Name.TabIndex = 12;
			this.txtCustom1_Name.Text = "";
			// 
			// imgButtonCustom2
			// 
			this.imgButtonCustom2.AutoSize = false;
			this.imgButtonCustom2.Caption = "Browse";
			this.imgButtonCustom2.CaptionAtBottom = false;
			this.imgButtonCustom2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCustom2.ImageOff = null;
			this.imgButtonCustom2.ImageOn = null;
			this.imgButtonCustom2.Location = new System.Drawing.Point(332, 184);
			this.imgButtonCustom2.Name = "imgButtonCustom2";
			this.imgButtonCustom2.ShowFocusRect = true;
			this.imgButtonCustom2.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCustom2.TabIndex = 17;
			this.imgButtonCustom2.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// txtCustom2
			// 
			this.txtCustom2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom2.Location = new System.Drawing.Point(104, 184);
			this.txtCustom2.MaxLength = 200;
			this.txtCustom2.Name = "txtCustom2";
			this.txtCustom2.Size = new System.Drawing.Size(192, 22);
			this.txtCustom2.TabIndex = 16;
			this.txtCustom2.Text = "";
			// 
			// txtCustom1
			// 
			this.txtCustom1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCustom1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCustom1.Location = new System.Drawing.Point(104, 152);
			this.txtCustom1.MaxLength = 200;
			this.txtCustom1.Name = "txtCustom1";
			this.txtCustom1.Size = new System.Drawing.Size(192, 22);
			this.txtCustom1.TabIndex = 13;
			this.txtCustom1.Text = "";
			// 
			// imgButtonCustom1
			// 
			this.imgButtonCustom1.AutoSize = false;
			this.imgButtonCustom1.Caption = "Browse";
			this.imgButtonCustom1.CaptionAtBottom = false;
			this.imgButtonCustom1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCustom1.ImageOff = null;
			this.imgButtonCustom1.ImageOn = null;
			this.imgButtonCustom1.Location = new System.Drawing.Point(332, 152);
			this.imgButtonCustom1.Name = "imgButtonCustom1";
			this.imgButtonCustom1.ShowFocusRect = true;
			this.imgButtonCustom1.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCustom1.TabIndex = 14;
			this.imgButtonCustom1.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// lblAppName2
			// 
			this.lblAppName2.Location = new System.Drawing.Point(0, 0);
			this.lblAppName2.Name = "lblAppName2";
			this.lblAppName2.TabIndex = 0;
			// 
			// FrmStdAppProfile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(448, 656);
			this.Controls.Add(this.pnl2);
			this.Controls.Add(this.pnl1);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.lblMsg);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmStdAppProfile";
			this.Text = "FrmStdAppProfile";
			this.Load += new System.EventHandler(this.FrmStdAppProfile_Load);
			this.Controls.SetChildIndex(this.lblMsg, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.pnl1, 0);
			this.Controls.SetChildIndex(this.pnl2, 0);
			this.pnl1.ResumeLayout(false);
			this.pnl2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Opens the one shared OpenFileDialog for whichever Browse button was clicked. The dialog
		/// lists only .exe files and is owned by this form.
		/// </summary>
		private void imgButtonBrowse_Click(object sender, System.EventArgs e) {
			// The cast holds because InitializeComponent wires this handler only to the twelve
			// Browse ImgButtons.
			ImgButton b = (ImgButton)sender;
			// The start folder is set on every click, so each browse starts in Program Files.
			openFileDialogApp.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
			// The call is modal, so the handler waits here until the user closes the dialog.
			DialogResult res = openFileDialogApp.ShowDialog(this);
			// Cancel, or OK with an empty file name, leaves the text box unchanged; a real pick
			// replaces its whole text with the full path.
			if (res == DialogResult.OK && openFileDialogApp.FileName.Length > 0) {
				// Tag must hold the TextBox assigned in the constructor; a button wired to this
				// handler without a Tag yields a null t.
				TextBox t = (TextBox)b.Tag;
				// MaxLength 200 limits only typing, so a longer path chosen here is still placed
				// in the box in full.
				t.Text = openFileDialogApp.FileName;
			}
		}

		/// <summary>
		/// Load runs after the constructor's layout changes, so hidden rows still receive their
		/// stored values and are written back unchanged on OK.
		/// </summary>
		private void FrmStdAppProfile_Load(object sender, System.EventArgs e) {
			// Each box receives the string stored under its key without translation; only the slot
			// 1 and slot 2 names get the language lookup further down.
			txtVPN.Text = AppData.readKey("KeyStdAppVPN");
			txtEmail.Text = AppData.readKey("KeyStdAppEmail");
			txtIM.Text = AppData.readKey("KeyStdAppIM");
			txtInternet.Text = AppData.readKey("KeyStdAppInternet");
			txtIntranet.Text = AppData.readKey("KeyStdAppIntranet");
			if (AppData.readKey("KeyStdAppCustomName1") == Language.Common.SalesForce)
				txtCustom1.Text = AppData.readKey("KeyStdAppCustom1");
			else
				txtCustom1.Text = AppData.readKey("KeyStdAppCustom1");
			if (AppData.readKey("KeyStdAppCustomName2") == Language.Common.WebAct)
				txtCustom2.Text = AppData.readKey("KeyStdAppCustom2");
			else
				txtCustom2.Text = AppData.readKey("KeyStdAppCustom2");
			txtCustom3.Text = AppData.readKey("KeyStdAppCustom3");
			// Stored names for slots 1 and 2 can be language keys. When one equals the SalesForce
			// or WebAct key, the box shows the string getString returns for it instead of the raw
			// key.
			if (AppData.readKey("KeyStdAppCustomName1") == Language.Common.SalesForce)
				txtCustom1_Name.Text = GUIContext.ActiveLang.getString(AppData.readKey("KeyStdAppCustomName1"));
			else
				txtCustom1_Name.Text = AppData.readKey("KeyStdAppCustomName1");
			if (AppData.readKey("KeyStdAppCustomName2") == Language.Common.WebAct)
				txtCustom2_Name.Text = GUIContext.ActiveLang.getString(AppData.readKey("KeyStdAppCustomName2"));
			else
				txtCustom2_Name.Text = AppData.readKey("KeyStdAppCustomName2");
			// The slot 3 name is shown exactly as stored, with no language lookup.
			txtCustom3_Name.Text = AppData.readKey("KeyStdAppCustomName3");
			// Slot 1 locks when its stored name is SalesForce in Standard or MMS in
			// Custom_CallaBex; slot 2 locks only for WebAct in Standard. These tests must stay
			// identical to the ones in imgButtonOk_Click, which skips writing a locked slot.
			if ((AppData.readKey("KeyStdAppCustomName1") == Language.Common.SalesForce && GUIContext.ZafariEdition == ZMEdition.Standard)
					|| (AppData.readKey("KeyStdAppCustomName1") == Language.Common.MMS && GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)) {
				// In Custom_CallaBex the MMS name shows as its raw stored key, since Load
				// translates only SalesForce for slot 1. The lock disables both boxes and the
				// Browse button, yet setValidValues still checks this row, because it tests
				// Visible rather than Enabled.
				txtCustom1.Enabled = txtCustom1_Name.Enabled = imgButtonCustom1.Enabled = false;
			}
			// In any edition other than Standard a WebAct slot 2 stays editable, although its name
			// box still shows the translated text.
			if (AppData.readKey("KeyStdAppCustomName2") == Language.Common.WebAct && GUIContext.ZafariEdition == ZMEdition.Standard) {
				txtCustom2.Enabled = txtCustom2_Name.Enabled = imgButtonCustom2.Enabled = false;
			}
			// Slots 4 to 7 are plain name/path pairs with no preset handling.
			txtCustom4_Name.Text = AppData.readKey("KeyStdAppCustomName4");
			txtCustom4.Text = AppData.readKey("KeyStdAppCustom4");
			txtCustom5_Name.Text = AppData.readKey("KeyStdAppCustomName5");
			txtCustom5.Text = AppData.readKey("KeyStdAppCustom5");
			txtCustom6_Name.Text = AppData.readKey("KeyStdAppCustomName6");
			txtCustom6.Text = AppData.readKey("KeyStdAppCustom6");
			txtCustom7_Name.Text = AppData.readKey("KeyStdAppCustomName7");
			txtCustom7.Text = AppData.readKey("KeyStdAppCustom7");
		}

		/// <summary>
		/// Returns false at the first custom row whose name and path are not both filled or both
		/// empty, after showing one error box. For example, the name "Notes" with an empty path
		/// fails, while two empty boxes pass and are saved as blanks. Text is compared as it is, so
		/// a name made only of spaces counts as filled, and paths are never checked on disk.
		/// </summary>
		private bool setValidValues() {
			// Rows are checked in slot order 1 to 7, not in screen order. With the default layout,
			// a bad slot 1 in the lower panel is therefore reported before a bad slot 3 in the
			// upper panel.
			bool ret = true;
			// Each check is gated on visibility, but the constructor hides none of the custom
			// rows, so all seven are checked once the dialog is shown.
			if (txtCustom1.Visible) {
				// The two halves form one rule: the row fails when exactly one of its two boxes is
				// empty, as with the path "C:\App\x.exe" and no name.
				if ((txtCustom1.Text == string.Empty && txtCustom1_Name.Text != string.Empty) ||
					(txtCustom1_Name.Text == string.Empty && txtCustom1.Text != string.Empty)) {
					ret = false;
					// The box's caption is the form's own Text, the localized title chosen in the
					// constructor. The same PleaseEnterAppName message appears whichever half is
					// missing.
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterAppName), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ret;
				}
			}
			// Slot 2 repeats slot 1's test; each row has its own copy of the condition, so a
			// change to the rule must be made in all seven.
			if (txtCustom2.Visible) {
				if ((txtCustom2.Text == string.Empty && txtCustom2_Name.Text != string.Empty) ||
					(txtCustom2_Name.Text == string.Empty && txtCustom2.Text != string.Empty)) {
					ret = false;
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterAppName), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ret;
				}
			}
			if (txtCustom3.Visible) {
				if ((txtCustom3.Text == string.Empty && txtCustom3_Name.Text != string.Empty) ||
					(txtCustom3_Name.Text == string.Empty && txtCustom3.Text != string.Empty))
				{
					ret = false;
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterAppName), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ret;
				}
			}
			if (txtCustom4.Visible) {
				if ((txtCustom4.Text == string.Empty && txtCustom4_Name.Text != string.Empty) ||
					(txtCustom4_Name.Text == string.Empty && txtCustom4.Text != string.Empty))
				{
					ret = false;
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterAppName), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ret;
				}
			}
			if (txtCustom5.Visible) {
				if ((txtCustom5.Text == string.Empty && txtCustom5_Name.Text != string.Empty) ||
					(txtCustom5_Name.Text == string.Empty && txtCustom5.Text != string.Empty))
				{
					ret = false;
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterAppName), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ret;
				}
			}
			if (txtCustom6.Visible) {
				if ((txtCustom6.Text == string.Empty && txtCustom6_Name.Text != string.Empty) ||
					(txtCustom6_Name.Text == string.Empty && txtCustom6.Text != string.Empty))
				{
					ret = false;
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterAppName), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ret;
				}
			}
			// The last row needs no early return, because ret is returned right after.
			if (txtCustom7.Visible) {
				if ((txtCustom7.Text == string.Empty && txtCustom7_Name.Text != string.Empty) ||
					(txtCustom7_Name.Text == string.Empty && txtCustom7.Text != string.Empty))
				{
					ret = false;
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterAppName), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// The result is true only when no visible row failed the pairing test.
			return ret;
		}


		/// <summary>
		/// Saves only after validation passes; on failure the dialog stays open with the user's
		/// edits intact.
		/// </summary>
		private void imgButtonOk_Click(object sender, System.EventArgs e) {
			// On failure setValidValues has already shown its error box, so nothing more is
			// reported here.
			if (!setValidValues())
				return;
			// The VPN, Intranet and IM keys are written even when their rows are hidden, so they
			// keep the values Load put there.
			AppData.writeKey("KeyStdAppVPN", txtVPN.Text);
			// Email has no lock and no check, so an empty box is stored as an empty string.
			AppData.writeKey("KeyStdAppEmail", txtEmail.Text);
			AppData.writeKey("KeyStdAppIM", txtIM.Text);
			AppData.writeKey("KeyStdAppInternet", txtInternet.Text);
			AppData.writeKey("KeyStdAppIntranet", txtIntranet.Text);
			// The stored name is re-read from AppData rather than checking the boxes' Enabled
			// state. A locked preset slot therefore keeps its stored language key and path,
			// because neither is overwritten with the shown text.
			if (!(AppData.readKey("KeyStdAppCustomName1") == Language.Common.SalesForce && GUIContext.ZafariEdition == ZMEdition.Standard)
					&& !(AppData.readKey("KeyStdAppCustomName1") == Language.Common.MMS && GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)) {
				// Outside the locked cases slot 1 is saved as displayed. For example, Load shows a
				// stored SalesForce name through getString in every edition, so in an edition
				// other than Standard that displayed text is what gets written back under
				// KeyStdAppCustomName1.
				AppData.writeKey("KeyStdAppCustom1", txtCustom1.Text);
				AppData.writeKey("KeyStdAppCustomName1", txtCustom1_Name.Text);
			}
			// Slot 2 follows the same rule: only WebAct in Standard is skipped, and elsewhere the
			// translated WebAct text shown by Load is written back.
			if (!(AppData.readKey("KeyStdAppCustomName2") == Language.Common.WebAct && GUIContext.ZafariEdition == ZMEdition.Standard)) {
				AppData.writeKey("KeyStdAppCustom2", txtCustom2.Text);
				AppData.writeKey("KeyStdAppCustomName2", txtCustom2_Name.Text);
			}
			// Slots 3 to 7 have no preset lock and are always written from their boxes, including
			// empty pairs that passed validation.
			AppData.writeKey("KeyStdAppCustom3", txtCustom3.Text);
			AppData.writeKey("KeyStdAppCustomName3", txtCustom3_Name.Text);
			AppData.writeKey("KeyStdAppCustom4", txtCustom4.Text);
			AppData.writeKey("KeyStdAppCustomName4", txtCustom4_Name.Text);
			AppData.writeKey("KeyStdAppCustom5", txtCustom5.Text);
			AppData.writeKey("KeyStdAppCustomName5", txtCustom5_Name.Text);
			AppData.writeKey("KeyStdAppCustom6", txtCustom6.Text);
			AppData.writeKey("KeyStdAppCustomName6", txtCustom6_Name.Text);
			AppData.writeKey("KeyStdAppCustom7", txtCustom7.Text);
			AppData.writeKey("KeyStdAppCustomName7", txtCustom7_Name.Text);

			// The keys are written first, then persisted by saveDataFile; after that the main form
			// rebuilds its application and messaging button rows, and only then does the dialog
			// close.
			AppData.saveDataFile();
			// Both button rows are rebuilt on every successful OK, whether or not any value
			// changed.
			GUIContext.SafariMainForm.setApplicationButtons();
			GUIContext.SafariMainForm.setMessagingButtons();
			Close();
		}
		#endregion

		private void pnl2_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
		
		}

		private void imgButtonBrEmail_Load(object sender, System.EventArgs e) {
		
		}
	}
}
