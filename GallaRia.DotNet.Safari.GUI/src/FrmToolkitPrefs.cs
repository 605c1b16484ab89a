/*
 * Shows and edits the toolkit preferences held in the shared GUIContext.TKitPreferences object.
 * The constructor localises and styles the controls, then hides some rows and moves later controls
 * up by the hidden heights, depending on edition and OEM card. The Load handler copies the stored
 * values into the controls and fills the Wi‑Fi provider list. CheckedChanged handlers tie each
 * frequency group, and the provider list and its buttons, to a master checkbox. OK and Back write
 * every control back through savePrefs and save to the startup folder, while Cancel only closes,
 * so the shared object keeps its old values.
 */
#region using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;

#endregion

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Toolkit preferences dialog.
	/// </summary>
	public class FrmToolkitPrefs : RoundForm
	{
		#region UI Designer Declarations

		/// <summary>
		/// OK and Back both save and then close, and Cancel closes without saving.
		/// </summary>
		private ImgButton imgButtonOK;
		private ImgButton imgButtonCancel;
		private Label lblAutoUpdates;
		private Label lblSIMPin;
		private Label lblLog;
		private Label lblUsage;
		private Label lblPwd;
		private CheckBox chkAutoUpdate;
		private CheckBox chkUpHome;
		private CheckBox chkUpOffice;
		private CheckBox chkUpRoaming;
		private CheckBox chkSIMPin;
		private CheckBox chkErrorLog;
		private CheckBox chkUsage;
		private CheckBox chkPwd;
		/// <summary>
		/// Holds the three log frequency radio buttons, so WinForms makes them exclusive among
		/// themselves and apart from the usage group.
		/// </summary>
		private Panel pnlLog;
		private RadioButton radioButtonLogMonthly;
		private RadioButton radioButtonLogWeekly;
		private RadioButton radioButtonLogDaily;
		/// <summary>
		/// Holds the usage frequency radio buttons, which form their own exclusive group apart from
		/// the log group.
		/// </summary>
		private Panel pnlUsage;
		private RadioButton radioButtonUsgMonthly;
		private RadioButton radioButtonUsgWeekly;
		private RadioButton radioButtonUsgDaily;
		private ImgButton imgButtonBack;
		private CheckBox chkAutoVPN;
		private Label lblVPN;
		private Label lblAdHocWifi;
		private CheckBox chkAskAdHoc;
		private Label lblProvs;
		private ImgButton imgButtonUp;
		private ImgButton imgButtonDown;
		/// <summary>
		/// Each item is a provider key, and a check marks it as chosen. The Up and Down buttons
		/// change the order of the items.
		/// </summary>
		private CheckedListBox checkedListBoxProvs;
		private Label lblSetPriority;
		private Label lblSessLogs;
		private CheckBox chkSessionLog;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public FrmToolkitPrefs()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Every visible string comes from the active language table, which replaces the
			// designer text set in InitializeComponent.
			Text = GUIContext.ActiveLang.getString(Common.Preferences);
			GUIFuncLib.initDialogImages(this, false);
			lblAdHocWifi.Font = lblVPN.Font = lblAutoUpdates.Font = lblSIMPin.Font = lblLog.Font = lblUsage.Font = lblPwd.Font = lblSessLogs.Font = GUIContext.ActiveSkin.FONTS_MESSAGE;
			lblAdHocWifi.ForeColor = lblVPN.ForeColor = lblAutoUpdates.ForeColor = lblSIMPin.ForeColor = lblLog.ForeColor = lblUsage.ForeColor = lblPwd.ForeColor = lblSessLogs.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			chkSessionLog.Font = checkedListBoxProvs.Font = lblProvs.Font = chkAskAdHoc.Font = chkAutoUpdate.Font = chkErrorLog.Font = chkPwd.Font = chkSIMPin.Font = chkUpHome.Font = chkUpOffice.Font = chkUpRoaming.Font = chkUsage.Font = chkAutoVPN.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			radioButtonLogDaily.Font = radioButtonLogMonthly.Font = radioButtonLogWeekly.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			radioButtonUsgDaily.Font = radioButtonUsgMonthly.Font = radioButtonUsgWeekly.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initImgButton2(imgButtonOK);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonBack);
			GUIFuncLib.initImgButton2(imgButtonUp);
			GUIFuncLib.initImgButton2(imgButtonDown);
			// Outside the Free edition, OK loses 25 pixels on its left side. At designer sizes it
			// goes from x 302, width 125, to x 327, width 100, so its right edge stays at 427, and
			// Back moves from 166 to 191.
			if(GUIContext.ZafariEdition != ZMEdition.Free)
			{
				imgButtonOK.Width = imgButtonOK.Width - 25;
				imgButtonOK.Left += 25;
				imgButtonBack.Left += 25;
			}
			
			// Each caption keeps the leading ampersand used in the designer captions.
			imgButtonOK.Caption = "&"+GUIContext.ActiveLang.getString(Common.Ok);
			imgButtonCancel.Caption = "&"+GUIContext.ActiveLang.getString(Common.Cancel);
			imgButtonBack.Caption = "&"+GUIContext.ActiveLang.getString(Common.Back);
			imgButtonUp.Caption = "&"+GUIContext.ActiveLang.getString(Common.Up);
			imgButtonDown.Caption = "&"+GUIContext.ActiveLang.getString(Common.Down);
			lblSetPriority.Text = GUIContext.ActiveLang.getString(Common.SetPriority);
			lblAdHocWifi.Text = GUIContext.ActiveLang.getString(Common.AdHoc);
			chkAskAdHoc.Text = GUIContext.ActiveLang.getString(Common.AdHoc_Wifi_Preference);
			lblVPN.Text = GUIContext.ActiveLang.getString(Common.VPN);
			lblAutoUpdates.Text = GUIContext.ActiveLang.getString(Common.AutoUpdates);
			// The label text is two language strings joined by a space. The designer hides these
			// SIM controls, but Load and savePrefs still read and write their value.
			lblSIMPin.Text = GUIContext.ActiveLang.getString(Common.SIM_Pin)+" " +
			GUIContext.ActiveLang.getString(Common.Authentication);
			lblLog.Text = GUIContext.ActiveLang.getString(Common.Log_Files);
			lblUsage.Text = GUIContext.ActiveLang.getString(Common.Usage_Data);
			lblPwd.Text = GUIContext.ActiveLang.getString(Common.Password);
			lblProvs.Text = GUIContext.ActiveLang.getString(Common.Provider);
			chkAutoUpdate.Text = GUIContext.ActiveLang.getString(Common.EnableAutoUpdates);
			chkUpHome.Text = GUIContext.ActiveLang.getString(Common.Home);
			chkUpOffice.Text = GUIContext.ActiveLang.getString(Common.Office);
			chkUpRoaming.Text = GUIContext.ActiveLang.getString(Common.Roaming);
			chkSIMPin.Text = GUIContext.ActiveLang.getString(Common.ReqSIMAuth);
			chkErrorLog.Text = GUIContext.ActiveLang.getString(Common.EnableErrorLog);
			radioButtonLogDaily.Text = radioButtonUsgDaily.Text = GUIContext.ActiveLang.getString(Common.Daily);
			radioButtonLogWeekly.Text = radioButtonUsgWeekly.Text = GUIContext.ActiveLang.getString(Common.Weekly);
			radioButtonLogMonthly.Text = radioButtonUsgMonthly.Text = GUIContext.ActiveLang.getString(Common.Monthly);
			chkPwd.Text = GUIContext.ActiveLang.getString(Common.Enable)+" "+GUIContext.ActiveLang.getString(Common.Password);
			chkUsage.Text = GUIContext.ActiveLang.getString(Common.EnableUsageStats);
			// session logs.
			this.lblSessLogs.Text = GUIContext.ActiveLang.getString(Common.SessionLogs);
			this.chkSessionLog.Text = GUIContext.ActiveLang.getString(Common.EnableSessionLogs);


			// The Free edition only hides Back. Every other edition hides the public Wi‑Fi and
			// password rows and removes three row heights from the form, moving the buttons up by
			// the same amounts.
			if(GUIContext.ZafariEdition == ZMEdition.Free)
				imgButtonBack.Visible = false;
			else
			{
				lblAdHocWifi.Visible = chkAskAdHoc.Visible = false;
				// At designer sizes this removes 24 + 24 = 48 pixels. The password rows remove
				// another 48 and the VPN rows 24 + 40 = 64, so OK goes from top 512 to 352 and the
				// form loses 160 pixels.
				this.Height = this.Height - (lblAdHocWifi.Height+chkAskAdHoc.Height);

				imgButtonBack.Top = imgButtonBack.Top - (lblAdHocWifi.Height+chkAskAdHoc.Height);
				imgButtonCancel.Top = imgButtonCancel.Top - (lblAdHocWifi.Height+chkAskAdHoc.Height);
				imgButtonOK.Top = imgButtonOK.Top - (lblAdHocWifi.Height+chkAskAdHoc.Height);

				lblPwd.Visible = chkPwd.Visible = false;
				this.Height = this.Height - (lblPwd.Height+chkPwd.Height);

				imgButtonBack.Top = imgButtonBack.Top - (lblPwd.Height+chkPwd.Height);
				imgButtonCancel.Top = imgButtonCancel.Top - (lblPwd.Height+chkPwd.Height);
				imgButtonOK.Top = imgButtonOK.Top - (lblPwd.Height+chkPwd.Height);

				this.Height = this.Height - (lblVPN.Height+chkAutoVPN.Height);

				imgButtonBack.Top = imgButtonBack.Top - (lblVPN.Height+chkAutoVPN.Height);
				imgButtonCancel.Top = imgButtonCancel.Top - (lblVPN.Height+chkAutoVPN.Height);
				imgButtonOK.Top = imgButtonOK.Top - (lblVPN.Height+chkAutoVPN.Height);

				// Only the master auto-update checkbox stays visible here. savePrefs still stores
				// the Checked values of the three hidden boxes.
				chkUpHome.Visible = chkUpOffice.Visible = chkUpRoaming.Visible = false;
			}

			// In the OEM edition with this card, the auto-update row is hidden. Every control
			// below it moves up by the label height plus the checkbox height, 48 pixels at
			// designer sizes, and the form shrinks by the same amount.
			if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
			{
				lblAutoUpdates.Visible = chkAutoUpdate.Visible = chkUpHome.Visible = chkUpOffice.Visible = chkUpRoaming.Visible = false;
				int deltaTop = lblAutoUpdates.Height + chkAutoUpdate.Height;
				lblLog.Top = lblLog.Top - deltaTop;
				chkErrorLog.Top = chkErrorLog.Top - deltaTop;
				pnlLog.Top = pnlLog.Top - deltaTop;
				lblUsage.Top = lblUsage.Top - deltaTop;
				chkUsage.Top = chkUsage.Top - deltaTop;
				pnlUsage.Top = pnlUsage.Top - deltaTop;
				
				lblSessLogs.Top = lblSessLogs.Top - deltaTop;
				chkSessionLog.Top = chkSessionLog.Top - deltaTop;
				
				if(lblVPN.Visible)
				{
					lblVPN.Top = lblVPN.Top - deltaTop;
					chkAutoVPN.Top = chkAutoVPN.Top - deltaTop;
				}
				lblPwd.Top = lblPwd.Top - deltaTop;
				chkPwd.Top = chkPwd.Top - deltaTop;

				if(lblAdHocWifi.Visible)
				{
					lblAdHocWifi.Top = lblAdHocWifi.Top - deltaTop;
					chkAskAdHoc.Top = chkAskAdHoc.Top - deltaTop;
				}
				if(lblSetPriority.Visible)
				{
					lblSetPriority.Top = lblSetPriority.Top - deltaTop;
					lblProvs.Top = lblProvs.Top - deltaTop;
					checkedListBoxProvs.Top = checkedListBoxProvs.Top - deltaTop;
					imgButtonUp.Top = imgButtonUp.Top - deltaTop;
					imgButtonDown.Top = imgButtonDown.Top - deltaTop;
				}
				imgButtonBack.Top = imgButtonBack.Top - deltaTop;
				imgButtonOK.Top = imgButtonOK.Top - deltaTop;
				imgButtonCancel.Top = imgButtonCancel.Top - deltaTop;
				this.Height = this.Height - deltaTop;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is disposed only when disposing is true, and then only if it was
				// created.
				if(components != null) components.Dispose();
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
			this.lblAutoUpdates = new System.Windows.Forms.Label();
			this.lblSIMPin = new System.Windows.Forms.Label();
			this.lblLog = new System.Windows.Forms.Label();
			this.lblUsage = new System.Windows.Forms.Label();
			this.lblPwd = new System.Windows.Forms.Label();
			this.chkAutoUpdate = new System.Windows.Forms.CheckBox();
			this.chkUpHome = new System.Windows.Forms.CheckBox();
			this.chkUpOffice = new System.Windows.Forms.CheckBox();
			this.chkUpRoaming = new System.Windows.Forms.CheckBox();
			this.chkSIMPin = new System.Windows.Forms.CheckBox();
			this.chkErrorLog = new System.Windows.Forms.CheckBox();
			this.chkUsage = new System.Windows.Forms.CheckBox();
			this.chkPwd = new System.Windows.Forms.CheckBox();
			this.imgButtonOK = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.pnlLog = new System.Windows.Forms.Panel();
			this.radioButtonLogMonthly = new System.Windows.Forms.RadioButton();
			this.radioButtonLogWeekly = new System.Windows.Forms.RadioButton();
			this.radioButtonLogDaily = new System.Windows.Forms.RadioButton();
			this.pnlUsage = new System.Windows.Forms.Panel();
			this.radioButtonUsgMonthly = new System.Windows.Forms.RadioButton();
			this.radioButtonUsgWeekly = new System.Windows.Forms.RadioButton();
			this.radioButtonUsgDaily = new System.Windows.Forms.RadioButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.chkAutoVPN = new System.Windows.Forms.CheckBox();
			this.lblVPN = new System.Windows.Forms.Label();
			this.lblAdHocWifi = new System.Windows.Forms.Label();
			this.chkAskAdHoc = new System.Windows.Forms.CheckBox();
			this.lblProvs = new System.Windows.Forms.Label();
			this.imgButtonUp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonDown = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.checkedListBoxProvs = new System.Windows.Forms.CheckedListBox();
			this.lblSetPriority = new System.Windows.Forms.Label();
			this.lblSessLogs = new System.Windows.Forms.Label();
			this.chkSessionLog = new System.Windows.Forms.CheckBox();
			this.pnlLog.SuspendLayout();
			this.pnlUsage.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblAutoUpdates
			// 
			this.lblAutoUpdates.Location = new System.Drawing.Point(16, 32);
			this.lblAutoUpdates.Name = "lblAutoUpdates";
			this.lblAutoUpdates.Size = new System.Drawing.Size(256, 24);
			this.lblAutoUpdates.TabIndex = 3;
			this.lblAutoUpdates.Text = "Auto Updates";
			// 
			// lblSIMPin
			// 
			this.lblSIMPin.Location = new System.Drawing.Point(416, 24);
			this.lblSIMPin.Name = "lblSIMPin";
			this.lblSIMPin.Size = new System.Drawing.Size(48, 24);
			this.lblSIMPin.TabIndex = 8;
			this.lblSIMPin.Text = "SIM Pin Authentication";
			this.lblSIMPin.Visible = false;
			// 
			// lblLog
			// 
			this.lblLog.Location = new System.Drawing.Point(16, 88);
			this.lblLog.Name = "lblLog";
			this.lblLog.Size = new System.Drawing.Size(256, 24);
			this.lblLog.TabIndex = 10;
			this.lblLog.Text = "Log Files";
			// 
			// lblUsage
			// 
			this.lblUsage.Location = new System.Drawing.Point(16, 144);
			this.lblUsage.Name = "lblUsage";
			this.lblUsage.Size = new System.Drawing.Size(256, 24);
			this.lblUsage.TabIndex = 10;
			this.lblUsage.Text = "Usage Statistics";
			// 
			// lblPwd
			// 
			this.lblPwd.Location = new System.Drawing.Point(16, 320);
			this.lblPwd.Name = "lblPwd";
			this.lblPwd.Size = new System.Drawing.Size(256, 24);
			this.lblPwd.TabIndex = 15;
			this.lblPwd.Text = "Safari Password";
			// 
			// chkAutoUpdate
			// 
			this.chkAutoUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAutoUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkAutoUpdate.Location = new System.Drawing.Point(16, 56);
			this.chkAutoUpdate.Name = "chkAutoUpdate";
			this.chkAutoUpdate.Size = new System.Drawing.Size(248, 24);
			this.chkAutoUpdate.TabIndex = 4;
			this.chkAutoUpdate.Text = "Enable Auto Updates";
			this.chkAutoUpdate.CheckedChanged += new System.EventHandler(this.chkAutoUpdate_CheckedChanged);
			// 
			// chkUpHome
			// 
			this.chkUpHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkUpHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkUpHome.Location = new System.Drawing.Point(280, 56);
			this.chkUpHome.Name = "chkUpHome";
			this.chkUpHome.Size = new System.Drawing.Size(80, 24);
			this.chkUpHome.TabIndex = 5;
			this.chkUpHome.Text = "Home";
			// 
			// chkUpOffice
			// 
			this.chkUpOffice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkUpOffice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkUpOffice.Location = new System.Drawing.Point(368, 56);
			this.chkUpOffice.Name = "chkUpOffice";
			this.chkUpOffice.Size = new System.Drawing.Size(80, 24);
			this.chkUpOffice.TabIndex = 6;
			this.chkUpOffice.Text = "Office";
			// 
			// chkUpRoaming
			// 
			this.chkUpRoaming.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkUpRoaming.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkUpRoaming.Location = new System.Drawing.Point(456, 56);
			this.chkUpRoaming.Name = "chkUpRoaming";
			this.chkUpRoaming.Size = new System.Drawing.Size(88, 24);
			this.chkUpRoaming.TabIndex = 7;
			this.chkUpRoaming.Text = "Roaming";
			// 
			// chkSIMPin
			// 
			this.chkSIMPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSIMPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkSIMPin.Location = new System.Drawing.Point(472, 24);
			this.chkSIMPin.Name = "chkSIMPin";
			this.chkSIMPin.Size = new System.Drawing.Size(40, 24);
			this.chkSIMPin.TabIndex = 9;
			this.chkSIMPin.Text = "Require SIM Pin authentication.";
			this.chkSIMPin.Visible = false;
			// 
			// chkErrorLog
			// 
			this.chkErrorLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkErrorLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkErrorLog.Location = new System.Drawing.Point(16, 112);
			this.chkErrorLog.Name = "chkErrorLog";
			this.chkErrorLog.Size = new System.Drawing.Size(240, 24);
			this.chkErrorLog.TabIndex = 8;
			this.chkErrorLog.Text = "Enable Error Logging";
			this.chkErrorLog.CheckedChanged += new System.EventHandler(this.chkErrorLog_CheckedChanged);
			// 
			// chkUsage
			// 
			this.chkUsage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkUsage.Location = new System.Drawing.Point(16, 168);
			this.chkUsage.Name = "chkUsage";
			this.chkUsage.Size = new System.Drawing.Size(392, 24);
			this.chkUsage.TabIndex = 11;
			this.chkUsage.Text = "Enable Usage Statistics Collection";
			this.chkUsage.CheckedChanged += new System.EventHandler(this.chkUsage_CheckedChanged);
			// 
			// chkPwd
			// 
			this.chkPwd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkPwd.Location = new System.Drawing.Point(16, 344);
			this.chkPwd.Name = "chkPwd";
			this.chkPwd.Size = new System.Drawing.Size(440, 24);
			this.chkPwd.TabIndex = 16;
			this.chkPwd.Text = "Enable Safari Password";
			// 
			// imgButtonOK
			// 
			this.imgButtonOK.AutoSize = false;
			this.imgButtonOK.Caption = "&OK";
			this.imgButtonOK.CaptionAtBottom = false;
			this.imgButtonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonOK.ImageOff = null;
			this.imgButtonOK.ImageOn = null;
			this.imgButtonOK.Location = new System.Drawing.Point(302, 512);
			this.imgButtonOK.Name = "imgButtonOK";
			this.imgButtonOK.ShowFocusRect = false;
			this.imgButtonOK.Size = new System.Drawing.Size(125, 20);
			this.imgButtonOK.TabIndex = 18;
			this.imgButtonOK.Click += new System.EventHandler(this.imgButtonOK_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(438, 512);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(112, 20);
			this.imgButtonCancel.TabIndex = 19;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// pnlLog
			// 
			this.pnlLog.Controls.Add(this.radioButtonLogMonthly);
			this.pnlLog.Controls.Add(this.radioButtonLogWeekly);
			this.pnlLog.Controls.Add(this.radioButtonLogDaily);
			this.pnlLog.Location = new System.Drawing.Point(272, 112);
			this.pnlLog.Name = "pnlLog";
			this.pnlLog.Size = new System.Drawing.Size(272, 24);
			this.pnlLog.TabIndex = 9;
			// 
			// radioButtonLogMonthly
			// 
			this.radioButtonLogMonthly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonLogMonthly.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonLogMonthly.Location = new System.Drawing.Point(184, 0);
			this.radioButtonLogMonthly.Name = "radioButtonLogMonthly";
			this.radioButtonLogMonthly.Size = new System.Drawing.Size(80, 24);
			this.radioButtonLogMonthly.TabIndex = 2;
			this.radioButtonLogMonthly.Text = "Monthly";
			// 
			// radioButtonLogWeekly
			// 
			this.radioButtonLogWeekly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonLogWeekly.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonLogWeekly.Location = new System.Drawing.Point(96, 0);
			this.radioButtonLogWeekly.Name = "radioButtonLogWeekly";
			this.radioButtonLogWeekly.Size = new System.Drawing.Size(80, 24);
			this.radioButtonLogWeekly.TabIndex = 2;
			this.radioButtonLogWeekly.Text = "Weekly";
			// 
			// radioButtonLogDaily
			// 
			this.radioButtonLogDaily.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonLogDaily.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonLogDaily.Location = new System.Drawing.Point(8, 0);
			this.radioButtonLogDaily.Name = "radioButtonLogDaily";
			this.radioButtonLogDaily.Size = new System.Drawing.Size(80, 24);
			this.radioButtonLogDaily.TabIndex = 1;
			this.radioButtonLogDaily.Text = "Daily";
			// 
			// pnlUsage
			// 
			this.pnlUsage.Controls.Add(this.radioButtonUsgMonthly);
			this.pnlUsage.Controls.Add(this.radioButtonUsgWeekly);
			this.pnlUsage.Controls.Add(this.radioButtonUsgDaily);
			this.pnlUsage.Location = new System.Drawing.Point(272, 192);
			this.pnlUsage.Name = "pnlUsage";
			this.pnlUsage.Size = new System.Drawing.Size(272, 24);
			this.pnlUsage.TabIndex = 12;
			// 
			// radioButtonUsgMonthly
			// 
			this.radioButtonUsgMonthly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonUsgMonthly.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonUsgMonthly.Location = new System.Drawing.Point(184, 0);
			this.radioButtonUsgMonthly.Name = "radioButtonUsgMonthly";
			this.radioButtonUsgMonthly.Size = new System.Drawing.Size(80, 24);
			this.radioButtonUsgMonthly.TabIndex = 2;
			this.radioButtonUsgMonthly.Text = "Monthly";
			// 
			// radioButtonUsgWeekly
			// 
			this.radioButtonUsgWeekly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonUsgWeekly.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonUsgWeekly.Location = new System.Drawing.Point(96, 0);
			this.radioButtonUsgWeekly.Name = "radioButtonUsgWeekly";
			this.radioButtonUsgWeekly.Size = new System.Drawing.Size(80, 24);
			this.radioButtonUsgWeekly.TabIndex = 1;
			this.radioButtonUsgWeekly.Text = "Weekly";
			// 
			// radioButtonUsgDaily
			// 
			this.radioButtonUsgDaily.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonUsgDaily.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonUsgDaily.Location = new System.Drawing.Point(8, 0);
			this.radioButtonUsgDaily.Name = "radioButtonUsgDaily";
			this.radioButtonUsgDaily.Size = new System.Drawing.Size(72, 24);
			this.radioButtonUsgDaily.TabIndex = 0;
			this.radioButtonUsgDaily.Text = "Daily";
			// 
			// imgButtonBack
			// 
			this.imgButtonBack.AutoSize = false;
			this.imgButtonBack.Caption = "&Back";
			this.imgButtonBack.CaptionAtBottom = false;
			this.imgButtonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonBack.ImageOff = null;
			this.imgButtonBack.ImageOn = null;
			this.imgButtonBack.Location = new System.Drawing.Point(166, 512);
			this.imgButtonBack.Name = "imgButtonBack";
			this.imgButtonBack.ShowFocusRect = false;
			this.imgButtonBack.Size = new System.Drawing.Size(128, 20);
			this.imgButtonBack.TabIndex = 17;
			this.imgButtonBack.Click += new System.EventHandler(this.imgButtonBack_Click);
			// 
			// chkAutoVPN
			// 
			this.chkAutoVPN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAutoVPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkAutoVPN.Location = new System.Drawing.Point(16, 280);
			this.chkAutoVPN.Name = "chkAutoVPN";
			this.chkAutoVPN.Size = new System.Drawing.Size(464, 40);
			this.chkAutoVPN.TabIndex = 14;
			this.chkAutoVPN.Text = "Automatically create a VPN session, when Safari is connected.";
			// 
			// lblVPN
			// 
			this.lblVPN.Location = new System.Drawing.Point(16, 264);
			this.lblVPN.Name = "lblVPN";
			this.lblVPN.Size = new System.Drawing.Size(256, 24);
			this.lblVPN.TabIndex = 13;
			this.lblVPN.Text = "VPN";
			// 
			// lblAdHocWifi
			// 
			this.lblAdHocWifi.Location = new System.Drawing.Point(16, 368);
			this.lblAdHocWifi.Name = "lblAdHocWifi";
			this.lblAdHocWifi.Size = new System.Drawing.Size(256, 24);
			this.lblAdHocWifi.TabIndex = 20;
			this.lblAdHocWifi.Text = "Public Wi-Fi";
			// 
			// chkAskAdHoc
			// 
			this.chkAskAdHoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAskAdHoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkAskAdHoc.Location = new System.Drawing.Point(16, 392);
			this.chkAskAdHoc.Name = "chkAskAdHoc";
			this.chkAskAdHoc.Size = new System.Drawing.Size(320, 24);
			this.chkAskAdHoc.TabIndex = 21;
			this.chkAskAdHoc.Text = "Allow WiFi";
			this.chkAskAdHoc.CheckedChanged += new System.EventHandler(this.chkAskAdHoc_CheckedChanged);
			// 
			// lblProvs
			// 
			this.lblProvs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProvs.Location = new System.Drawing.Point(29, 424);
			this.lblProvs.Name = "lblProvs";
			this.lblProvs.Size = new System.Drawing.Size(147, 24);
			this.lblProvs.TabIndex = 23;
			this.lblProvs.Text = "Providers";
			// 
			// imgButtonUp
			// 
			this.imgButtonUp.AutoSize = false;
			this.imgButtonUp.Caption = "&Up";
			this.imgButtonUp.CaptionAtBottom = false;
			this.imgButtonUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonUp.ImageOff = null;
			this.imgButtonUp.ImageOn = null;
			this.imgButtonUp.Location = new System.Drawing.Point(456, 432);
			this.imgButtonUp.Name = "imgButtonUp";
			this.imgButtonUp.ShowFocusRect = false;
			this.imgButtonUp.Size = new System.Drawing.Size(88, 24);
			this.imgButtonUp.TabIndex = 24;
			this.imgButtonUp.Click += new System.EventHandler(this.imgButtonUp_Click);
			// 
			// imgButtonDown
			// 
			this.imgButtonDown.AutoSize = false;
			this.imgButtonDown.Caption = "&Down";
			this.imgButtonDown.CaptionAtBottom = false;
			this.imgButtonDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonDown.ImageOff = null;
			this.imgButtonDown.ImageOn = null;
			this.imgButtonDown.Location = new System.Drawing.Point(456, 464);
			this.imgButtonDown.Name = "imgButtonDown";
			this.imgButtonDown.ShowFocusRect = false;
			this.imgButtonDown.Size = new System.Drawing.Size(88, 24);
			this.imgButtonDown.TabIndex = 25;
			this.imgButtonDown.Click += new System.EventHandler(this.imgButtonDown_Click);
			// 
			// checkedListBoxProvs
			// 
			this.checkedListBoxProvs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.checkedListBoxProvs.CheckOnClick = true;
			this.checkedListBoxProvs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkedListBoxProvs.Location = new System.Drawing.Point(224, 424);
			this.checkedListBoxProvs.Name = "checkedListBoxProvs";
			this.checkedListBoxProvs.Size = new System.Drawing.Size(200, 70);
			this.checkedListBoxProvs.TabIndex = 26;
			// 
			// lblSetPriority
			// 
			this.lblSetPriority.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSetPriority.Location = new System.Drawing.Point(448, 392);
			this.lblSetPriority.Name = "lblSetPriority";
			this.lblSetPriority.Size = new System.Drawing.Size(104, 24);
			this.lblSetPriority.TabIndex = 27;
			this.lblSetPriority.Text = "Set Priority";
			this.lblSetPriority.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblSessLogs
			// 
			this.lblSessLogs.Location = new System.Drawing.Point(16, 208);
			this.lblSessLogs.Name = "lblSessLogs";
			this.lblSessLogs.Size = new System.Drawing.Size(256, 24);
			this.lblSessLogs.TabIndex = 28;
			this.lblSessLogs.Text = "Session Logs";
			// 
			// chkSessionLog
			// 
			this.chkSessionLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSessionLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkSessionLog.Location = new System.Drawing.Point(16, 224);
			this.chkSessionLog.Name = "chkSessionLog";
			this.chkSessionLog.Size = new System.Drawing.Size(464, 40);
			this.chkSessionLog.TabIndex = 29;
			this.chkSessionLog.Text = "Enable session logs.";
			// 
			// FrmToolkitPrefs
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(560, 552);
			this.Controls.Add(this.lblSessLogs);
			this.Controls.Add(this.chkSessionLog);
			this.Controls.Add(this.lblSetPriority);
			this.Controls.Add(this.checkedListBoxProvs);
			this.Controls.Add(this.imgButtonDown);
			this.Controls.Add(this.imgButtonUp);
			this.Controls.Add(this.lblProvs);
			this.Controls.Add(this.chkAskAdHoc);
			this.Controls.Add(this.lblAdHocWifi);
			this.Controls.Add(this.lblVPN);
			this.Controls.Add(this.chkPwd);
			this.Controls.Add(this.chkAutoVPN);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.pnlUsage);
			this.Controls.Add(this.pnlLog);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOK);
			this.Controls.Add(this.chkUsage);
			this.Controls.Add(this.chkErrorLog);
			this.Controls.Add(this.chkSIMPin);
			this.Controls.Add(this.chkUpRoaming);
			this.Controls.Add(this.chkUpOffice);
			this.Controls.Add(this.chkUpHome);
			this.Controls.Add(this.chkAutoUpdate);
			this.Controls.Add(this.lblPwd);
			this.Controls.Add(this.lblUsage);
			this.Controls.Add(this.lblLog);
			this.Controls.Add(this.lblSIMPin);
			this.Controls.Add(this.lblAutoUpdates);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmToolkitPrefs";
			this.Text = "FrmToolkitPrefs";
			this.Load += new System.EventHandler(this.FrmToolkitPrefs_Load);
			this.Controls.SetChildIndex(this.lblAutoUpdates, 0);
			this.Controls.SetChildIndex(this.lblSIMPin, 0);
			this.Controls.SetChildIndex(this.lblLog, 0);
			this.Controls.SetChildIndex(this.lblUsage, 0);
			this.Controls.SetChildIndex(this.lblPwd, 0);
			this.Controls.SetChildIndex(this.chkAutoUpdate, 0);
			this.Controls.SetChildIndex(this.chkUpHome, 0);
			this.Controls.SetChildIndex(this.chkUpOffice, 0);
			this.Controls.SetChildIndex(this.chkUpRoaming, 0);
			this.Controls.SetChildIndex(this.chkSIMPin, 0);
			this.Controls.SetChildIndex(this.chkErrorLog, 0);
			this.Controls.SetChildIndex(this.chkUsage, 0);
			this.Controls.SetChildIndex(this.imgButtonOK, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.pnlLog, 0);
			this.Controls.SetChildIndex(this.pnlUsage, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.chkAutoVPN, 0);
			this.Controls.SetChildIndex(this.chkPwd, 0);
			this.Controls.SetChildIndex(this.lblVPN, 0);
			this.Controls.SetChildIndex(this.lblAdHocWifi, 0);
			this.Controls.SetChildIndex(this.chkAskAdHoc, 0);
			this.Controls.SetChildIndex(this.lblProvs, 0);
			this.Controls.SetChildIndex(this.imgButtonUp, 0);
			this.Controls.SetChildIndex(this.imgButtonDown, 0);
			this.Controls.SetChildIndex(this.checkedListBoxProvs, 0);
			this.Controls.SetChildIndex(this.lblSetPriority, 0);
			this.Controls.SetChildIndex(this.chkSessionLog, 0);
			this.Controls.SetChildIndex(this.lblSessLogs, 0);
			this.pnlLog.ResumeLayout(false);
			this.pnlUsage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Assigning Checked fires a CheckedChanged handler only when the value differs from the
		/// designer default of unchecked.
		/// </summary>
		private void FrmToolkitPrefs_Load(object sender, EventArgs e)
		{
			GUIContext.AppBugsHandler.Log("FrmToolkitPrefs Constructor", "Loading toolkit preferences...");
			chkAutoUpdate.Checked			= GUIContext.TKitPreferences.AutoUpdates.EnableAutoUpdate;
			chkUpHome.Checked				= GUIContext.TKitPreferences.AutoUpdates.ViaHome;
			chkUpOffice.Checked				= GUIContext.TKitPreferences.AutoUpdates.ViaOffice;
			chkUpRoaming.Checked			= GUIContext.TKitPreferences.AutoUpdates.ViaRoaming;
			chkSIMPin.Checked				= GUIContext.TKitPreferences.EnableSIMAuthentication;
			// The stored EnableLog value sets both the checkbox and whether the three log radio
			// buttons are enabled. If the checkbox becomes checked, its handler selects Daily. The
			// switch below must run afterwards so that the stored frequency wins.
			chkErrorLog.Checked				= radioButtonLogDaily.Enabled = radioButtonLogMonthly.Enabled = radioButtonLogWeekly.Enabled = GUIContext.TKitPreferences.EnableLog;
			chkAskAdHoc.Checked				= GUIContext.TKitPreferences.AdHocWiFi;
			
			// A frequency outside the three cases leaves whatever the checkbox handler selected.
			switch(GUIContext.TKitPreferences.LogFrequency)
			{
				case PrefFrequency.Daily:
					radioButtonLogDaily.Checked = true;
					break;
				case PrefFrequency.Weekly:
					radioButtonLogWeekly.Checked = true;
					break;
				case PrefFrequency.Monthly:
					radioButtonLogMonthly.Checked = true;
					break;
			}
			// Works like the log group: the handler may select Daily first, and the stored
			// StatFrequency switch then replaces it.
			chkUsage.Checked				= radioButtonUsgDaily.Enabled = radioButtonUsgMonthly.Enabled = radioButtonUsgWeekly.Enabled = GUIContext.TKitPreferences.EnableUsageStats;
			switch(GUIContext.TKitPreferences.StatFrequency)
			{
				case PrefFrequency.Daily:
					radioButtonUsgDaily.Checked = true;
					break;
				case PrefFrequency.Weekly:
					radioButtonUsgWeekly.Checked = true;
					break;
				case PrefFrequency.Monthly:
					radioButtonUsgMonthly.Checked = true;
					break;
			}
			chkPwd.Checked					= GUIContext.TKitPreferences.EnablePassword;
			GUIContext.AppBugsHandler.Log("FrmToolkitPrefs Constructor", "Loading toolkit preferences done.");


			// The VPN checkbox text is set here on load rather than in the constructor with the
			// other texts.
			chkAutoVPN.Text = GUIContext.ActiveLang.getString(Common.AutoVPN);
			chkAutoVPN.Checked = GUIContext.TKitPreferences.AutoVPN;

		//session logs.
			this.chkSessionLog.Checked = GUIContext.TKitPreferences.EnableSessionLog;
			GUIContext.AppBugsHandler.Log("FrmToolkitPrefs Constructor", "Loading WiFi Providers...");
			// With the OEM card case above, the provider list is never filled. It stays empty, and
			// savePrefs then passes an empty list if public Wi‑Fi is allowed.
			if(!(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed))
				loadProviders();
		}

		/// <summary>
		/// Does nothing when the first item is selected and asks the user to pick a provider when
		/// nothing is selected. Otherwise it swaps the selected item with the one above and steps
		/// the selection up by one.
		/// </summary>
		private void imgButtonUp_Click(object sender, EventArgs e)
		{
			if(checkedListBoxProvs.SelectedItem != null)
			{
				if(checkedListBoxProvs.SelectedIndex > 0)
				{
					GUIFuncLib.swapCheckedListItems(checkedListBoxProvs, checkedListBoxProvs.SelectedIndex, checkedListBoxProvs.SelectedIndex-1);
                    checkedListBoxProvs.SelectedIndex = checkedListBoxProvs.SelectedIndex-1;
				}
			}
			else
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseSelectProvider), this.Text, 
				MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

		/// <summary>
		/// The bound is Count - 1. With four items, index 3 is the last one and is not moved.
		/// </summary>
		private void imgButtonDown_Click(object sender, EventArgs e)
		{
			if(checkedListBoxProvs.SelectedItem != null)
			{
				if(checkedListBoxProvs.SelectedIndex < checkedListBoxProvs.Items.Count-1)
				{
					GUIFuncLib.swapCheckedListItems(checkedListBoxProvs, checkedListBoxProvs.SelectedIndex, checkedListBoxProvs.SelectedIndex+1);
                    checkedListBoxProvs.SelectedIndex = checkedListBoxProvs.SelectedIndex+1;
				}
			}
			else
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseSelectProvider), this.Text, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Adds one item per non-empty key of the provider table, using the key as both text and
		/// value. Hashtable enumeration order is not defined, so the first order of the items is
		/// arbitrary.
		/// </summary>
		private void loadProviders()
		{
			Hashtable providers = GUIContext.WiFiValues.Providers;
			foreach(DictionaryEntry dE in providers)
				if(dE.Key != null && dE.Key.ToString() != string.Empty)
					checkedListBoxProvs.Items.Add(new FlexListItem(dE.Key.ToString(), dE.Key.ToString(), null));

			try
			{
				// Each saved provider name is matched exactly, checked and moved to the next free
				// slot at the top. For example, items A, B, C with saved names C, A: C goes to
				// slot 0, giving C, B, A, and then A goes to slot 1, giving C, A, B.
				string[] myCards = GUIContext.GetWiFiProviders();
				if(myCards != null)
				{
					int endToBeChecked = 0; // check this endToBeChecked item on the checkbox and move it up at the bottom of this loop.
					for(int i = 0;i<myCards.Length;i++)
						if(myCards[i] != string.Empty)
						{
							int ix = checkedListBoxProvs.FindStringExact(myCards[i]);
							// FindStringExact returns -1 for a saved name that is no longer in the
							// table, so such names are skipped without error.
							if(ix >= 0)
							{
								checkedListBoxProvs.SetItemChecked(ix, true);
								GUIFuncLib.swapCheckedListItems(checkedListBoxProvs, ix, endToBeChecked);
								endToBeChecked++;
							}
						}
				}
			}
			catch(Exception ex)
			{
				// A failure while reading or matching the saved providers is logged and leaves any
				// checks already applied. The list is still shown.
				GUIContext.AppBugsHandler.Log(ex, false);
			}
			checkedListBoxProvs.Sorted = false;
		}

		/// <summary>
		/// Copies every control back into the shared preferences object and then writes the whole
		/// object to the application startup folder.
		/// </summary>
		private void savePrefs()
		{
			GUIContext.TKitPreferences.AutoUpdates.EnableAutoUpdate		= chkAutoUpdate.Checked;
			GUIContext.TKitPreferences.AutoUpdates.ViaHome				= chkUpHome.Checked;
			GUIContext.TKitPreferences.AutoUpdates.ViaOffice			= chkUpOffice.Checked;
			GUIContext.TKitPreferences.AutoUpdates.ViaRoaming			= chkUpRoaming.Checked;
			GUIContext.TKitPreferences.EnableSIMAuthentication			= chkSIMPin.Checked;
			GUIContext.TKitPreferences.EnableLog						= chkErrorLog.Checked;

		//session logs.
			GUIContext.TKitPreferences.EnableSessionLog					= this.chkSessionLog.Checked;

			// If no log radio button is checked, which happens after error logging is unchecked,
			// LogFrequency keeps its previous value.
			if(radioButtonLogDaily.Checked)
				GUIContext.TKitPreferences.LogFrequency				= PrefFrequency.Daily;
			else if(radioButtonLogWeekly.Checked)
				GUIContext.TKitPreferences.LogFrequency				= PrefFrequency.Weekly;
			else if(radioButtonLogMonthly.Checked)
				GUIContext.TKitPreferences.LogFrequency				= PrefFrequency.Monthly;
			GUIContext.TKitPreferences.EnableUsageStats			= chkUsage.Checked;
			// StatFrequency follows the same rule and keeps its old value when no usage radio
			// button is checked.
			if(radioButtonUsgDaily.Checked)
				GUIContext.TKitPreferences.StatFrequency			= PrefFrequency.Daily;
			else if(radioButtonUsgWeekly.Checked)
				GUIContext.TKitPreferences.StatFrequency			= PrefFrequency.Weekly;
			else if(radioButtonUsgMonthly.Checked)
				GUIContext.TKitPreferences.StatFrequency			= PrefFrequency.Monthly;
			GUIContext.TKitPreferences.EnablePassword				= chkPwd.Checked;
			GUIContext.TKitPreferences.AutoVPN						= chkAutoVPN.Checked;
			// A chained assignment stores the public Wi‑Fi choice both in the preferences and on
			// the main form.
			GUIContext.SafariMainForm.AllowAdHocWifi = GUIContext.TKitPreferences.AdHocWiFi			= chkAskAdHoc.Checked;
			// The provider list is written from the checked list only when public Wi‑Fi is
			// allowed. Otherwise the stored provider string is blanked.
			if(GUIContext.SafariMainForm.AllowAdHocWifi)
				GUIContext.SetWiFiProviders(checkedListBoxProvs);
			else
				GUIContext.TKitPreferences.WiFiProviders = "";
			ToolkitPreferences.savePreferences(Application.StartupPath, GUIContext.TKitPreferences);
		}

		private void chkAskAdHoc_CheckedChanged(object sender, EventArgs e)
		{
			// The provider list and its Up and Down buttons are usable only while public Wi‑Fi is
			// allowed.
			imgButtonUp.Enabled = imgButtonDown.Enabled = checkedListBoxProvs.Enabled = chkAskAdHoc.Checked;
		}

		private void imgButtonBack_Click(object sender, EventArgs e)
		{
			savePrefs();
			this.Close();
		}

		private void imgButtonOK_Click(object sender, EventArgs e)
		{
			savePrefs();
			this.Close();
		}

		private void imgButtonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void chkAutoUpdate_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking disables the three network checkboxes and clears them. Checking enables
			// them but leaves them unchecked.
			chkUpHome.Enabled = chkUpOffice.Enabled = chkUpRoaming.Enabled = chkAutoUpdate.Checked;
			if(!chkAutoUpdate.Checked)
				chkUpHome.Checked = chkUpOffice.Checked = chkUpRoaming.Checked = false;
		}

		private void chkErrorLog_CheckedChanged(object sender, EventArgs e)
		{
			// Turning logging on always resets the frequency to Daily. Turning it off clears all
			// three buttons, so savePrefs leaves the old LogFrequency in place.
			radioButtonLogDaily.Enabled = radioButtonLogWeekly.Enabled = radioButtonLogMonthly.Enabled = chkErrorLog.Checked;
			if(!chkErrorLog.Checked)
				radioButtonLogDaily.Checked = radioButtonLogWeekly.Checked = radioButtonLogMonthly.Checked = false;
			else
				radioButtonLogDaily.Checked = true;
		}

		private void chkUsage_CheckedChanged(object sender, EventArgs e)
		{
			// Same pattern for usage statistics: checking selects Daily, and unchecking clears the
			// group so that StatFrequency is not overwritten on save.
			radioButtonUsgDaily.Enabled = radioButtonUsgWeekly.Enabled = radioButtonUsgMonthly.Enabled = chkUsage.Checked;
			if(!chkUsage.Checked)
				radioButtonUsgDaily.Checked = radioButtonUsgWeekly.Checked = radioButtonUsgMonthly.Checked = false;
			else
				radioButtonUsgDaily.Checked = true;
		}
	}
}
