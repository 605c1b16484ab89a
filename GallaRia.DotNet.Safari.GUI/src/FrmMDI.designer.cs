namespace GallaRia.DotNet.Safari.GUI
{
	public partial class FrmMDI : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmMDI));
			this.menuControlMDI = new Crownwood.DotNetMagic.Menus.MenuControl();
			this.menuCommandFile = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.menuCommandEdit = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.menuCommandView = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.menuCommandSettings = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.menuCommandProfMgr = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.menuCommandToolKit = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.menuCommandHelp = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.flexPanelStatusBar = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.indicatorLAN = new GallaRia.DotNet.Safari.SafariGUILib.Indicator();
			this.indicatorDialup = new GallaRia.DotNet.Safari.SafariGUILib.Indicator();
			this.indicatorWLAN = new GallaRia.DotNet.Safari.SafariGUILib.Indicator();
			this.indicatorGPRS = new GallaRia.DotNet.Safari.SafariGUILib.Indicator();
			this.indicatorVPN = new GallaRia.DotNet.Safari.SafariGUILib.Indicator();
			this.indicatorSMS = new GallaRia.DotNet.Safari.SafariGUILib.Indicator();
			this.flexPanelTransmitInfo = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.lblReceiveCap = new System.Windows.Forms.Label();
			this.lblReceiveRate = new System.Windows.Forms.Label();
			this.lblSendRate = new System.Windows.Forms.Label();
			this.lblReceiveVol = new System.Windows.Forms.Label();
			this.lblSendVol = new System.Windows.Forms.Label();
			this.lblSendCap = new System.Windows.Forms.Label();
			this.lblRateCap = new System.Windows.Forms.Label();
			this.lblVolCap = new System.Windows.Forms.Label();
			this.lblReceive = new System.Windows.Forms.Label();
			this.lblSend = new System.Windows.Forms.Label();
			this.flexPanelSessionInfo = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.lblTimeConnectedValue = new System.Windows.Forms.Label();
			this.lblProfileValue = new System.Windows.Forms.Label();
			this.lblTimeConnected = new System.Windows.Forms.Label();
			this.lblProfile = new System.Windows.Forms.Label();
			this.flexPanelToolBar = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.flexPanelMsgs = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.flexAnimatorBanner = new GallaRia.DotNet.Safari.SafariGUILib.FlexAnimator();
			this.pctbxLogo = new System.Windows.Forms.PictureBox();
			this.imgButtonSupport = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonApplications = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonMessaging = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonConnect = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexPanelSubConnect = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.imgButtonWiFi = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonLAN = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonDialUp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonWLAN = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonGPRS = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexPanelSubMessaging = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.imgButtonCustom5 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCustom4 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonMMS = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonIM = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonSMS = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonEmail = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexPanelSubSupport = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.imgButtonWLANLocator = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonGUIHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOnlineSupport = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonUserGuide = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonITSupport = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexPanelContainer = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.lblConState = new System.Windows.Forms.Label();
			this.pctbxConState = new System.Windows.Forms.PictureBox();
			this.collapsiblePanelSCBar = new GallaRia.DotNet.Safari.SafariGUILib.CollapsiblePanel();
			this.notifyIconMDI = new System.Windows.Forms.NotifyIcon(this.components);
			this.ctMenuNotify = new System.Windows.Forms.ContextMenu();
			this.menuItemSMS = new System.Windows.Forms.MenuItem();
			this.menuItemShortCutMenu = new System.Windows.Forms.MenuItem();
			this.menuItemDisableGPRS = new System.Windows.Forms.MenuItem();
			this.menuItemDisableWLAN = new System.Windows.Forms.MenuItem();
			this.menuItemSwitchLoc = new System.Windows.Forms.MenuItem();
			this.menuItemHome = new System.Windows.Forms.MenuItem();
			this.menuItemOffice = new System.Windows.Forms.MenuItem();
			this.menuItemRoaming = new System.Windows.Forms.MenuItem();
			this.menuItemConnect = new System.Windows.Forms.MenuItem();
			this.menuItemGPRS = new System.Windows.Forms.MenuItem();
			this.menuItemWLAN = new System.Windows.Forms.MenuItem();
			this.menuItemDialup = new System.Windows.Forms.MenuItem();
			this.menuItemLAN = new System.Windows.Forms.MenuItem();
			this.menuItemDisconnect = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.flexPanelSubApplications = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.imgButtonCustom7 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCustom6 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCustom3 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCustom2 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCustom1 = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonVPN = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonIntranet = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonWeb = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.tmrRecvSMS = new System.Windows.Forms.Timer(this.components);
			this.imageListMDI = new System.Windows.Forms.ImageList(this.components);
			this.toolTipMDI = new System.Windows.Forms.ToolTip(this.components);
			this.tmrLaunchApp = new System.Windows.Forms.Timer(this.components);
			this.tmAutoUpdate = new System.Windows.Forms.Timer(this.components);
			this.tmrLSMsg = new System.Windows.Forms.Timer(this.components);
			this.tmrGSMFound = new System.Windows.Forms.Timer(this.components);
			this.tmrConNoNetwork = new System.Windows.Forms.Timer(this.components);
			this.flexPanelStatusBar.SuspendLayout();
			this.flexPanelTransmitInfo.SuspendLayout();
			this.flexPanelSessionInfo.SuspendLayout();
			this.flexPanelToolBar.SuspendLayout();
			this.flexPanelMsgs.SuspendLayout();
			this.flexPanelSubConnect.SuspendLayout();
			this.flexPanelSubMessaging.SuspendLayout();
			this.flexPanelSubSupport.SuspendLayout();
			this.flexPanelContainer.SuspendLayout();
			this.flexPanelSubApplications.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuControlMDI
			// 
			this.menuControlMDI.AllowLayered = true;
			this.menuControlMDI.AnimateStyle = Crownwood.DotNetMagic.Menus.Animation.System;
			this.menuControlMDI.AnimateTime = 100;
			this.menuControlMDI.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.menuControlMDI.Direction = Crownwood.DotNetMagic.Common.Direction.Horizontal;
			this.menuControlMDI.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuControlMDI.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.menuControlMDI.HighlightTextColor = System.Drawing.SystemColors.MenuText;
			this.menuControlMDI.ItemBackColor = System.Drawing.Color.Empty;
			this.menuControlMDI.LeftBarColor = System.Drawing.Color.Empty;
			this.menuControlMDI.Location = new System.Drawing.Point(3, 22);
			this.menuControlMDI.MdiContainer = this;
			this.menuControlMDI.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
				this.menuCommandFile,
				this.menuCommandEdit,
				this.menuCommandView,
				this.menuCommandSettings,
				this.menuCommandProfMgr,
				this.menuCommandToolKit,
				this.menuCommandHelp});
			this.menuControlMDI.Name = "menuControlMDI";
			this.menuControlMDI.SelItemBackColor = System.Drawing.Color.Empty;
			this.menuControlMDI.Size = new System.Drawing.Size(774, 25);
			this.menuControlMDI.Style = default(Crownwood.DotNetMagic.Common.VisualStyle);
			this.menuControlMDI.TabIndex = 5;
			this.menuControlMDI.TabStop = false;
			this.menuControlMDI.UseCustomColors = false;
			this.menuControlMDI.Click += new System.EventHandler(this.OnHideSubToolbar);
			this.menuControlMDI.Selected += new Crownwood.DotNetMagic.Menus.CommandHandler(this.menuControlMDI_Selected);
			// 
			// menuCommandFile
			// 
			this.menuCommandFile.Description = "File";
			this.menuCommandFile.IsBold = false;
			this.menuCommandFile.Text = "&File";
			this.menuCommandFile.PopupStart += new Crownwood.DotNetMagic.Menus.CommandHandler(this.OnCmdHideSubToolbar);
			// 
			// menuCommandEdit
			// 
			this.menuCommandEdit.Description = "Edit";
			this.menuCommandEdit.IsBold = false;
			this.menuCommandEdit.Text = "&Edit";
			this.menuCommandEdit.PopupStart += new Crownwood.DotNetMagic.Menus.CommandHandler(this.OnCmdHideSubToolbar);
			// 
			// menuCommandView
			// 
			this.menuCommandView.Description = "View";
			this.menuCommandView.IsBold = false;
			this.menuCommandView.Text = "&View";
			this.menuCommandView.PopupStart += new Crownwood.DotNetMagic.Menus.CommandHandler(this.OnCmdHideSubToolbar);
			// 
			// menuCommandSettings
			// 
			this.menuCommandSettings.Description = "Settings";
			this.menuCommandSettings.IsBold = false;
			this.menuCommandSettings.Text = "&Settings";
			this.menuCommandSettings.PopupStart += new Crownwood.DotNetMagic.Menus.CommandHandler(this.OnCmdHideSubToolbar);
			// 
			// menuCommandProfMgr
			// 
			this.menuCommandProfMgr.Description = "Profile Manager";
			this.menuCommandProfMgr.IsBold = false;
			this.menuCommandProfMgr.Text = "&Profile Manager";
			this.menuCommandProfMgr.PopupStart += new Crownwood.DotNetMagic.Menus.CommandHandler(this.OnCmdHideSubToolbar);
			// 
			// menuCommandToolKit
			// 
			this.menuCommandToolKit.Description = "Zafari Toolkit";
			this.menuCommandToolKit.IsBold = false;
			this.menuCommandToolKit.Text = "&Zafari Toolkit";
			this.menuCommandToolKit.PopupStart += new Crownwood.DotNetMagic.Menus.CommandHandler(this.OnCmdHideSubToolbar);
			// 
			// menuCommandHelp
			// 
			this.menuCommandHelp.Description = "Help";
			this.menuCommandHelp.IsBold = false;
			this.menuCommandHelp.Text = "&Help";
			this.menuCommandHelp.PopupStart += new Crownwood.DotNetMagic.Menus.CommandHandler(this.OnCmdHideSubToolbar);
			// 
			// flexPanelStatusBar
			// 
			this.flexPanelStatusBar.BorderColor = System.Drawing.Color.Black;
			this.flexPanelStatusBar.Controls.Add(this.indicatorLAN);
			this.flexPanelStatusBar.Controls.Add(this.indicatorDialup);
			this.flexPanelStatusBar.Controls.Add(this.indicatorWLAN);
			this.flexPanelStatusBar.Controls.Add(this.indicatorGPRS);
			this.flexPanelStatusBar.Controls.Add(this.indicatorVPN);
			this.flexPanelStatusBar.Controls.Add(this.indicatorSMS);
			this.flexPanelStatusBar.Controls.Add(this.flexPanelTransmitInfo);
			this.flexPanelStatusBar.Controls.Add(this.flexPanelSessionInfo);
			this.flexPanelStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flexPanelStatusBar.DrawImage = null;
			this.flexPanelStatusBar.Location = new System.Drawing.Point(3, 527);
			this.flexPanelStatusBar.Name = "flexPanelStatusBar";
			this.flexPanelStatusBar.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedBorder;
			this.flexPanelStatusBar.Size = new System.Drawing.Size(774, 52);
			this.flexPanelStatusBar.TabIndex = 7;
			this.flexPanelStatusBar.MouseEnter += new System.EventHandler(this.flexPanelStatusBar_MouseEnter);
			// 
			// indicatorLAN
			// 
			this.indicatorLAN.BackgroundChar = '\0';
			this.indicatorLAN.Caption = "";
			this.indicatorLAN.CaptionImage = null;
			this.indicatorLAN.CharColor = System.Drawing.Color.Blue;
			this.indicatorLAN.DotImage = null;
			this.indicatorLAN.DotMargin = 2;
			this.indicatorLAN.Dots = 0;
			this.indicatorLAN.Location = new System.Drawing.Point(184, 4);
			this.indicatorLAN.Name = "indicatorLAN";
			this.indicatorLAN.ScrollInterval = ((long)(200));
			this.indicatorLAN.Size = new System.Drawing.Size(48, 44);
			this.indicatorLAN.TabIndex = MAXSSIDSTORAGE;
			this.indicatorLAN.Click += new System.EventHandler(this.indicatorLAN_Click);
			this.indicatorLAN.MouseEnter += new System.EventHandler(this.OnIndicator_MouseEnter);
			this.indicatorLAN.MouseLeave += new System.EventHandler(this.OnIndicator_MouseLeave);
			// 
			// indicatorDialup
			// 
			this.indicatorDialup.BackgroundChar = '\0';
			this.indicatorDialup.Caption = "";
			this.indicatorDialup.CaptionImage = null;
			this.indicatorDialup.CharColor = System.Drawing.Color.Blue;
			this.indicatorDialup.DotImage = null;
			this.indicatorDialup.DotMargin = 2;
			this.indicatorDialup.Dots = 0;
			this.indicatorDialup.Location = new System.Drawing.Point(128, 4);
			this.indicatorDialup.Name = "indicatorDialup";
			this.indicatorDialup.ScrollInterval = ((long)(200));
			this.indicatorDialup.Size = new System.Drawing.Size(48, 44);
			this.indicatorDialup.TabIndex = 9;
			this.indicatorDialup.Click += new System.EventHandler(this.indicatorDialup_Click);
			this.indicatorDialup.MouseEnter += new System.EventHandler(this.OnIndicator_MouseEnter);
			this.indicatorDialup.MouseLeave += new System.EventHandler(this.OnIndicator_MouseLeave);
			// 
			// indicatorWLAN
			// 
			this.indicatorWLAN.BackgroundChar = '\0';
			this.indicatorWLAN.Caption = "";
			this.indicatorWLAN.CaptionImage = null;
			this.indicatorWLAN.CharColor = System.Drawing.Color.Blue;
			this.indicatorWLAN.DotImage = null;
			this.indicatorWLAN.DotMargin = 2;
			this.indicatorWLAN.Dots = 0;
			this.indicatorWLAN.Location = new System.Drawing.Point(72, 4);
			this.indicatorWLAN.Name = "indicatorWLAN";
			this.indicatorWLAN.ScrollInterval = ((long)(200));
			this.indicatorWLAN.Size = new System.Drawing.Size(48, 44);
			this.indicatorWLAN.TabIndex = 8;
			this.indicatorWLAN.Click += new System.EventHandler(this.indicatorWLAN_Click);
			this.indicatorWLAN.MouseEnter += new System.EventHandler(this.OnIndicator_MouseEnter);
			this.indicatorWLAN.MouseLeave += new System.EventHandler(this.OnIndicator_MouseLeave);
			// 
			// indicatorGPRS
			// 
			this.indicatorGPRS.BackgroundChar = '\0';
			this.indicatorGPRS.Caption = "";
			this.indicatorGPRS.CaptionImage = null;
			this.indicatorGPRS.CharColor = System.Drawing.Color.Blue;
			this.indicatorGPRS.DotImage = null;
			this.indicatorGPRS.DotMargin = 2;
			this.indicatorGPRS.Dots = 0;
			this.indicatorGPRS.Location = new System.Drawing.Point(16, 4);
			this.indicatorGPRS.Name = "indicatorGPRS";
			this.indicatorGPRS.ScrollInterval = ((long)(200));
			this.indicatorGPRS.Size = new System.Drawing.Size(48, 44);
			this.indicatorGPRS.TabIndex = 7;
			this.indicatorGPRS.Click += new System.EventHandler(this.indicatorGPRS_Click);
			this.indicatorGPRS.MouseEnter += new System.EventHandler(this.OnIndicator_MouseEnter);
			this.indicatorGPRS.MouseLeave += new System.EventHandler(this.OnIndicator_MouseLeave);
			// 
			// indicatorVPN
			// 
			this.indicatorVPN.BackgroundChar = '\0';
			this.indicatorVPN.Caption = "";
			this.indicatorVPN.CaptionImage = ((System.Drawing.Image)(resources.GetObject("indicatorVPN.CaptionImage")));
			this.indicatorVPN.CharColor = System.Drawing.Color.Blue;
			this.indicatorVPN.DotImage = null;
			this.indicatorVPN.DotMargin = 2;
			this.indicatorVPN.Dots = 0;
			this.indicatorVPN.Location = new System.Drawing.Point(240, 4);
			this.indicatorVPN.Name = "indicatorVPN";
			this.indicatorVPN.ScrollInterval = ((long)(200));
			this.indicatorVPN.Size = new System.Drawing.Size(48, 44);
			this.indicatorVPN.TabIndex = 5;
			this.indicatorVPN.Click += new System.EventHandler(this.indicatorVPN_Click);
			this.indicatorVPN.MouseEnter += new System.EventHandler(this.indicatorVPN_MouseEnter);
			this.indicatorVPN.MouseLeave += new System.EventHandler(this.indicatorVPN_MouseLeave);
			// 
			// indicatorSMS
			// 
			this.indicatorSMS.BackgroundChar = '\0';
			this.indicatorSMS.Caption = "";
			this.indicatorSMS.CaptionImage = null;
			this.indicatorSMS.CharColor = System.Drawing.Color.Blue;
			this.indicatorSMS.DotImage = null;
			this.indicatorSMS.DotMargin = 2;
			this.indicatorSMS.Dots = 0;
			this.indicatorSMS.Location = new System.Drawing.Point(296, 4);
			this.indicatorSMS.Name = "indicatorSMS";
			this.indicatorSMS.ScrollInterval = ((long)(200));
			this.indicatorSMS.Size = new System.Drawing.Size(48, 44);
			this.indicatorSMS.TabIndex = 4;
			this.indicatorSMS.Click += new System.EventHandler(this.indicatorSMS_Click);
			this.indicatorSMS.MouseEnter += new System.EventHandler(this.indicatorSMS_MouseEnter);
			this.indicatorSMS.MouseLeave += new System.EventHandler(this.indicatorSMS_MouseLeave);
			// 
			// flexPanelTransmitInfo
			// 
			this.flexPanelTransmitInfo.BackColor = System.Drawing.Color.White;
			this.flexPanelTransmitInfo.BorderColor = System.Drawing.Color.Black;
			this.flexPanelTransmitInfo.Controls.Add(this.lblReceiveCap);
			this.flexPanelTransmitInfo.Controls.Add(this.lblReceiveRate);
			this.flexPanelTransmitInfo.Controls.Add(this.lblSendRate);
			this.flexPanelTransmitInfo.Controls.Add(this.lblReceiveVol);
			this.flexPanelTransmitInfo.Controls.Add(this.lblSendVol);
			this.flexPanelTransmitInfo.Controls.Add(this.lblSendCap);
			this.flexPanelTransmitInfo.Controls.Add(this.lblRateCap);
			this.flexPanelTransmitInfo.Controls.Add(this.lblVolCap);
			this.flexPanelTransmitInfo.Controls.Add(this.lblReceive);
			this.flexPanelTransmitInfo.Controls.Add(this.lblSend);
			this.flexPanelTransmitInfo.DrawImage = null;
			this.flexPanelTransmitInfo.Location = new System.Drawing.Point(549, 6);
			this.flexPanelTransmitInfo.Name = "flexPanelTransmitInfo";
			this.flexPanelTransmitInfo.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedRect;
			this.flexPanelTransmitInfo.Size = new System.Drawing.Size(224, 40);
			this.flexPanelTransmitInfo.TabIndex = 1;
			// 
			// lblReceiveCap
			// 
			this.lblReceiveCap.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblReceiveCap.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReceiveCap.Location = new System.Drawing.Point(8, 25);
			this.lblReceiveCap.Name = "lblReceiveCap";
			this.lblReceiveCap.Size = new System.Drawing.Size(64, 12);
			this.lblReceiveCap.TabIndex = 5;
			this.lblReceiveCap.Text = "Received:";
			this.lblReceiveCap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblReceiveRate
			// 
			this.lblReceiveRate.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblReceiveRate.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReceiveRate.Location = new System.Drawing.Point(152, 25);
			this.lblReceiveRate.Name = "lblReceiveRate";
			this.lblReceiveRate.Size = new System.Drawing.Size(64, 12);
			this.lblReceiveRate.TabIndex = 9;
			this.lblReceiveRate.Text = "0 kbps";
			this.lblReceiveRate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblSendRate
			// 
			this.lblSendRate.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblSendRate.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSendRate.Location = new System.Drawing.Point(152, 12);
			this.lblSendRate.Name = "lblSendRate";
			this.lblSendRate.Size = new System.Drawing.Size(64, 12);
			this.lblSendRate.TabIndex = 8;
			this.lblSendRate.Text = "0 kbps";
			this.lblSendRate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblReceiveVol
			// 
			this.lblReceiveVol.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblReceiveVol.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReceiveVol.Location = new System.Drawing.Point(64, 25);
			this.lblReceiveVol.Name = "lblReceiveVol";
			this.lblReceiveVol.Size = new System.Drawing.Size(80, 12);
			this.lblReceiveVol.TabIndex = 7;
			this.lblReceiveVol.Text = "0 KB";
			this.lblReceiveVol.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblReceiveVol.Paint += new System.Windows.Forms.PaintEventHandler(this.lblReceiveVol_Paint);
			// 
			// lblSendVol
			// 
			this.lblSendVol.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblSendVol.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSendVol.Location = new System.Drawing.Point(64, 12);
			this.lblSendVol.Name = "lblSendVol";
			this.lblSendVol.Size = new System.Drawing.Size(80, 12);
			this.lblSendVol.TabIndex = 6;
			this.lblSendVol.Text = "0 KB";
			this.lblSendVol.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblSendVol.Paint += new System.Windows.Forms.PaintEventHandler(this.lblSendVol_Paint);
			// 
			// lblSendCap
			// 
			this.lblSendCap.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblSendCap.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSendCap.Location = new System.Drawing.Point(8, 12);
			this.lblSendCap.Name = "lblSendCap";
			this.lblSendCap.Size = new System.Drawing.Size(48, 12);
			this.lblSendCap.TabIndex = 4;
			this.lblSendCap.Text = "Send:";
			this.lblSendCap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRateCap
			// 
			this.lblRateCap.BackColor = System.Drawing.Color.White;
			this.lblRateCap.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRateCap.Location = new System.Drawing.Point(172, 1);
			this.lblRateCap.Name = "lblRateCap";
			this.lblRateCap.Size = new System.Drawing.Size(32, 11);
			this.lblRateCap.TabIndex = 3;
			this.lblRateCap.Text = "Rate";
			// 
			// lblVolCap
			// 
			this.lblVolCap.BackColor = System.Drawing.Color.White;
			this.lblVolCap.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVolCap.Location = new System.Drawing.Point(96, 1);
			this.lblVolCap.Name = "lblVolCap";
			this.lblVolCap.Size = new System.Drawing.Size(48, 11);
			this.lblVolCap.TabIndex = 2;
			this.lblVolCap.Text = "Volume";
			// 
			// lblReceive
			// 
			this.lblReceive.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblReceive.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReceive.Location = new System.Drawing.Point(8, 25);
			this.lblReceive.Name = "lblReceive";
			this.lblReceive.Size = new System.Drawing.Size(208, 12);
			this.lblReceive.TabIndex = 1;
			// 
			// lblSend
			// 
			this.lblSend.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblSend.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSend.Location = new System.Drawing.Point(8, 12);
			this.lblSend.Name = "lblSend";
			this.lblSend.Size = new System.Drawing.Size(208, 12);
			this.lblSend.TabIndex = 0;
			// 
			// flexPanelSessionInfo
			// 
			this.flexPanelSessionInfo.BackColor = System.Drawing.Color.White;
			this.flexPanelSessionInfo.BorderColor = System.Drawing.Color.Black;
			this.flexPanelSessionInfo.Controls.Add(this.lblTimeConnectedValue);
			this.flexPanelSessionInfo.Controls.Add(this.lblProfileValue);
			this.flexPanelSessionInfo.Controls.Add(this.lblTimeConnected);
			this.flexPanelSessionInfo.Controls.Add(this.lblProfile);
			this.flexPanelSessionInfo.DrawImage = null;
			this.flexPanelSessionInfo.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.flexPanelSessionInfo.Location = new System.Drawing.Point(349, 6);
			this.flexPanelSessionInfo.Name = "flexPanelSessionInfo";
			this.flexPanelSessionInfo.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedRect;
			this.flexPanelSessionInfo.Size = new System.Drawing.Size(200, 40);
			this.flexPanelSessionInfo.TabIndex = 0;
			// 
			// lblTimeConnectedValue
			// 
			this.lblTimeConnectedValue.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblTimeConnectedValue.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTimeConnectedValue.Location = new System.Drawing.Point(104, 24);
			this.lblTimeConnectedValue.Name = "lblTimeConnectedValue";
			this.lblTimeConnectedValue.Size = new System.Drawing.Size(88, 12);
			this.lblTimeConnectedValue.TabIndex = 3;
			this.lblTimeConnectedValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblTimeConnectedValue.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTimeConnectedValue_Paint);
			// 
			// lblProfileValue
			// 
			this.lblProfileValue.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblProfileValue.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProfileValue.Location = new System.Drawing.Point(72, 8);
			this.lblProfileValue.Name = "lblProfileValue";
			this.lblProfileValue.Size = new System.Drawing.Size(120, 12);
			this.lblProfileValue.TabIndex = 11;
			this.lblProfileValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblProfileValue.Paint += new System.Windows.Forms.PaintEventHandler(this.lblProfileValue_Paint);
			// 
			// lblTimeConnected
			// 
			this.lblTimeConnected.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblTimeConnected.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTimeConnected.Location = new System.Drawing.Point(6, 24);
			this.lblTimeConnected.Name = "lblTimeConnected";
			this.lblTimeConnected.Size = new System.Drawing.Size(114, 12);
			this.lblTimeConnected.TabIndex = 1;
			this.lblTimeConnected.Text = "Time Connected: ";
			// 
			// lblProfile
			// 
			this.lblProfile.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(255)));
			this.lblProfile.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProfile.Location = new System.Drawing.Point(6, 8);
			this.lblProfile.Name = "lblProfile";
			this.lblProfile.Size = new System.Drawing.Size(82, 12);
			this.lblProfile.TabIndex = 0;
			this.lblProfile.Text = "Profile: ";
			// 
			// flexPanelToolBar
			// 
			this.flexPanelToolBar.BorderColor = System.Drawing.Color.Black;
			this.flexPanelToolBar.Controls.Add(this.flexPanelMsgs);
			this.flexPanelToolBar.Controls.Add(this.imgButtonSupport);
			this.flexPanelToolBar.Controls.Add(this.imgButtonApplications);
			this.flexPanelToolBar.Controls.Add(this.imgButtonMessaging);
			this.flexPanelToolBar.Controls.Add(this.imgButtonConnect);
			this.flexPanelToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.flexPanelToolBar.DrawImage = null;
			this.flexPanelToolBar.Location = new System.Drawing.Point(3, 47);
			this.flexPanelToolBar.Name = "flexPanelToolBar";
			this.flexPanelToolBar.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rect;
			this.flexPanelToolBar.Size = new System.Drawing.Size(774, 60);
			this.flexPanelToolBar.TabIndex = 9;
			// 
			// flexPanelMsgs
			// 
			this.flexPanelMsgs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.flexPanelMsgs.BackColor = System.Drawing.Color.White;
			this.flexPanelMsgs.BorderColor = System.Drawing.Color.Black;
			this.flexPanelMsgs.Controls.Add(this.flexAnimatorBanner);
			this.flexPanelMsgs.Controls.Add(this.pctbxLogo);
			this.flexPanelMsgs.DrawImage = null;
			this.flexPanelMsgs.Location = new System.Drawing.Point(375, 0);
			this.flexPanelMsgs.Name = "flexPanelMsgs";
			this.flexPanelMsgs.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rect;
			this.flexPanelMsgs.Size = new System.Drawing.Size(408, 60);
			this.flexPanelMsgs.TabIndex = 14;
			// 
			// flexAnimatorBanner
			// 
			this.flexAnimatorBanner.ImageSource = null;
			this.flexAnimatorBanner.Interval = INT_VPN_AUTO_CONNECT_DELAY;
			this.flexAnimatorBanner.Location = new System.Drawing.Point(16, 11);
			this.flexAnimatorBanner.Name = "flexAnimatorBanner";
			this.flexAnimatorBanner.Size = new System.Drawing.Size(190, 44);
			this.flexAnimatorBanner.TabIndex = 1;
			this.flexAnimatorBanner.Click += new System.EventHandler(this.flexAnimatorBanner_Click);
			this.flexAnimatorBanner.MouseEnter += new System.EventHandler(this.flexAnimatorBanner_MouseEnter);
			this.flexAnimatorBanner.MouseLeave += new System.EventHandler(this.flexAnimatorBanner_MouseLeave);
			// 
			// pctbxLogo
			// 
			this.pctbxLogo.Location = new System.Drawing.Point(232, 11);
			this.pctbxLogo.Name = "pctbxLogo";
			this.pctbxLogo.Size = new System.Drawing.Size(150, 40);
			this.pctbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pctbxLogo.TabIndex = 0;
			this.pctbxLogo.TabStop = false;
			this.pctbxLogo.Click += new System.EventHandler(this.pctbxLogo_Click);
			this.pctbxLogo.MouseEnter += new System.EventHandler(this.pctbxLogo_MouseEnter);
			this.pctbxLogo.MouseLeave += new System.EventHandler(this.pctbxLogo_MouseLeave);
			// 
			// imgButtonSupport
			// 
			this.imgButtonSupport.AutoSize = false;
			this.imgButtonSupport.Caption = "Support";
			this.imgButtonSupport.CaptionAtBottom = true;
			this.imgButtonSupport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonSupport.ImageOff = null;
			this.imgButtonSupport.ImageOn = null;
			this.imgButtonSupport.Location = new System.Drawing.Point(282, 0);
			this.imgButtonSupport.Name = "imgButtonSupport";
			this.imgButtonSupport.ShowFocusRect = false;
			this.imgButtonSupport.Size = new System.Drawing.Size(94, 59);
			this.imgButtonSupport.TabIndex = WM_NCHITTEST;
			this.imgButtonSupport.Click += new System.EventHandler(this.imgButtonSupport_Click);
			this.imgButtonSupport.Load += new System.EventHandler(this.imgButtonSupport_Load);
			this.imgButtonSupport.MouseEnter += new System.EventHandler(this.ToolBarButton_OnMouseEnter);
			// 
			// imgButtonApplications
			// 
			this.imgButtonApplications.AutoSize = false;
			this.imgButtonApplications.Caption = "Applications";
			this.imgButtonApplications.CaptionAtBottom = true;
			this.imgButtonApplications.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonApplications.ImageOff = null;
			this.imgButtonApplications.ImageOn = null;
			this.imgButtonApplications.Location = new System.Drawing.Point(188, 0);
			this.imgButtonApplications.Name = "imgButtonApplications";
			this.imgButtonApplications.ShowFocusRect = false;
			this.imgButtonApplications.Size = new System.Drawing.Size(94, 59);
			this.imgButtonApplications.TabIndex = 12;
			this.imgButtonApplications.Click += new System.EventHandler(this.imgButtonApplications_Click);
			this.imgButtonApplications.MouseEnter += new System.EventHandler(this.ToolBarButton_OnMouseEnter);
			// 
			// imgButtonMessaging
			// 
			this.imgButtonMessaging.AutoSize = false;
			this.imgButtonMessaging.Caption = "Messaging";
			this.imgButtonMessaging.CaptionAtBottom = true;
			this.imgButtonMessaging.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonMessaging.ImageOff = null;
			this.imgButtonMessaging.ImageOn = null;
			this.imgButtonMessaging.Location = new System.Drawing.Point(94, 0);
			this.imgButtonMessaging.Name = "imgButtonMessaging";
			this.imgButtonMessaging.ShowFocusRect = false;
			this.imgButtonMessaging.Size = new System.Drawing.Size(94, 59);
			this.imgButtonMessaging.TabIndex = 11;
			this.imgButtonMessaging.Click += new System.EventHandler(this.imgButtonMessaging_Click);
			this.imgButtonMessaging.MouseEnter += new System.EventHandler(this.ToolBarButton_OnMouseEnter);
			// 
			// imgButtonConnect
			// 
			this.imgButtonConnect.AutoSize = false;
			this.imgButtonConnect.Caption = "Connect";
			this.imgButtonConnect.CaptionAtBottom = true;
			this.imgButtonConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonConnect.ImageOff = null;
			this.imgButtonConnect.ImageOn = null;
			this.imgButtonConnect.Location = new System.Drawing.Point(0, 0);
			this.imgButtonConnect.Name = "imgButtonConnect";
			this.imgButtonConnect.ShowFocusRect = false;
			this.imgButtonConnect.Size = new System.Drawing.Size(94, 59);
			this.imgButtonConnect.TabIndex = MAXSSIDSTORAGE;
			this.imgButtonConnect.Click += new System.EventHandler(this.imgButtonConnect_Click);
			this.imgButtonConnect.MouseEnter += new System.EventHandler(this.ToolBarButton_OnMouseEnter);
			// 
			// flexPanelSubConnect
			// 
			this.flexPanelSubConnect.BorderColor = System.Drawing.Color.Empty;
			this.flexPanelSubConnect.Controls.Add(this.imgButtonWiFi);
			this.flexPanelSubConnect.Controls.Add(this.imgButtonLAN);
			this.flexPanelSubConnect.Controls.Add(this.imgButtonDialUp);
			this.flexPanelSubConnect.Controls.Add(this.imgButtonWLAN);
			this.flexPanelSubConnect.Controls.Add(this.imgButtonGPRS);
			this.flexPanelSubConnect.DrawImage = null;
			this.flexPanelSubConnect.Location = new System.Drawing.Point(8, 112);
			this.flexPanelSubConnect.Name = "flexPanelSubConnect";
			this.flexPanelSubConnect.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedBorder;
			this.flexPanelSubConnect.Size = new System.Drawing.Size(472, 24);
			this.flexPanelSubConnect.TabIndex = 21;
			// 
			// imgButtonWiFi
			// 
			this.imgButtonWiFi.AutoSize = false;
			this.imgButtonWiFi.Caption = "Public Wi-Fi";
			this.imgButtonWiFi.CaptionAtBottom = false;
			this.imgButtonWiFi.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonWiFi.ImageOff = null;
			this.imgButtonWiFi.ImageOn = null;
			this.imgButtonWiFi.Location = new System.Drawing.Point(192, 4);
			this.imgButtonWiFi.Name = "imgButtonWiFi";
			this.imgButtonWiFi.ShowFocusRect = false;
			this.imgButtonWiFi.Size = new System.Drawing.Size(92, 16);
			this.imgButtonWiFi.TabIndex = 4;
			// 
			// imgButtonLAN
			// 
			this.imgButtonLAN.AutoSize = false;
			this.imgButtonLAN.Caption = "LAN";
			this.imgButtonLAN.CaptionAtBottom = false;
			this.imgButtonLAN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonLAN.ImageOff = null;
			this.imgButtonLAN.ImageOn = null;
			this.imgButtonLAN.Location = new System.Drawing.Point(392, 4);
			this.imgButtonLAN.Name = "imgButtonLAN";
			this.imgButtonLAN.ShowFocusRect = false;
			this.imgButtonLAN.Size = new System.Drawing.Size(72, 16);
			this.imgButtonLAN.TabIndex = 3;
			// 
			// imgButtonDialUp
			// 
			this.imgButtonDialUp.AutoSize = false;
			this.imgButtonDialUp.Caption = "Dial-Up";
			this.imgButtonDialUp.CaptionAtBottom = false;
			this.imgButtonDialUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonDialUp.ImageOff = null;
			this.imgButtonDialUp.ImageOn = null;
			this.imgButtonDialUp.Location = new System.Drawing.Point(304, 4);
			this.imgButtonDialUp.Name = "imgButtonDialUp";
			this.imgButtonDialUp.ShowFocusRect = false;
			this.imgButtonDialUp.Size = new System.Drawing.Size(72, 16);
			this.imgButtonDialUp.TabIndex = 2;
			// 
			// imgButtonWLAN
			// 
			this.imgButtonWLAN.AutoSize = false;
			this.imgButtonWLAN.Caption = "WLAN";
			this.imgButtonWLAN.CaptionAtBottom = false;
			this.imgButtonWLAN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonWLAN.ImageOff = null;
			this.imgButtonWLAN.ImageOn = null;
			this.imgButtonWLAN.Location = new System.Drawing.Point(104, 4);
			this.imgButtonWLAN.Name = "imgButtonWLAN";
			this.imgButtonWLAN.ShowFocusRect = false;
			this.imgButtonWLAN.Size = new System.Drawing.Size(72, 16);
			this.imgButtonWLAN.TabIndex = 1;
			// 
			// imgButtonGPRS
			// 
			this.imgButtonGPRS.AutoSize = false;
			this.imgButtonGPRS.Caption = "GPRS";
			this.imgButtonGPRS.CaptionAtBottom = false;
			this.imgButtonGPRS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonGPRS.ImageOff = null;
			this.imgButtonGPRS.ImageOn = null;
			this.imgButtonGPRS.Location = new System.Drawing.Point(16, 4);
			this.imgButtonGPRS.Name = "imgButtonGPRS";
			this.imgButtonGPRS.ShowFocusRect = false;
			this.imgButtonGPRS.Size = new System.Drawing.Size(72, 16);
			this.imgButtonGPRS.TabIndex = 0;
			this.imgButtonGPRS.Load += new System.EventHandler(this.imgButtonGPRS_Load);
			// 
			// flexPanelSubMessaging
			// 
			this.flexPanelSubMessaging.BorderColor = System.Drawing.Color.Empty;
			this.flexPanelSubMessaging.Controls.Add(this.imgButtonCustom5);
			this.flexPanelSubMessaging.Controls.Add(this.imgButtonCustom4);
			this.flexPanelSubMessaging.Controls.Add(this.imgButtonMMS);
			this.flexPanelSubMessaging.Controls.Add(this.imgButtonIM);
			this.flexPanelSubMessaging.Controls.Add(this.imgButtonSMS);
			this.flexPanelSubMessaging.Controls.Add(this.imgButtonEmail);
			this.flexPanelSubMessaging.DrawImage = null;
			this.flexPanelSubMessaging.Location = new System.Drawing.Point(168, 200);
			this.flexPanelSubMessaging.Name = "flexPanelSubMessaging";
			this.flexPanelSubMessaging.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedBorder;
			this.flexPanelSubMessaging.Size = new System.Drawing.Size(600, 24);
			this.flexPanelSubMessaging.TabIndex = 22;
			// 
			// imgButtonCustom5
			// 
			this.imgButtonCustom5.AutoSize = false;
			this.imgButtonCustom5.Caption = "Custom5";
			this.imgButtonCustom5.CaptionAtBottom = false;
			this.imgButtonCustom5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCustom5.ImageOff = null;
			this.imgButtonCustom5.ImageOn = null;
			this.imgButtonCustom5.Location = new System.Drawing.Point(496, 4);
			this.imgButtonCustom5.Name = "imgButtonCustom5";
			this.imgButtonCustom5.ShowFocusRect = false;
			this.imgButtonCustom5.Size = new System.Drawing.Size(97, 16);
			this.imgButtonCustom5.TabIndex = 6;
			// 
			// imgButtonCustom4
			// 
			this.imgButtonCustom4.AutoSize = false;
			this.imgButtonCustom4.Caption = "Custom4";
			this.imgButtonCustom4.CaptionAtBottom = false;
			this.imgButtonCustom4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCustom4.ImageOff = null;
			this.imgButtonCustom4.ImageOn = null;
			this.imgButtonCustom4.Location = new System.Drawing.Point(384, 4);
			this.imgButtonCustom4.Name = "imgButtonCustom4";
			this.imgButtonCustom4.ShowFocusRect = false;
			this.imgButtonCustom4.Size = new System.Drawing.Size(97, 16);
			this.imgButtonCustom4.TabIndex = 5;
			// 
			// imgButtonMMS
			// 
			this.imgButtonMMS.AutoSize = false;
			this.imgButtonMMS.Caption = "MMS";
			this.imgButtonMMS.CaptionAtBottom = false;
			this.imgButtonMMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonMMS.ImageOff = null;
			this.imgButtonMMS.ImageOn = null;
			this.imgButtonMMS.Location = new System.Drawing.Point(271, 4);
			this.imgButtonMMS.Name = "imgButtonMMS";
			this.imgButtonMMS.ShowFocusRect = false;
			this.imgButtonMMS.Size = new System.Drawing.Size(97, 16);
			this.imgButtonMMS.TabIndex = 4;
			// 
			// imgButtonIM
			// 
			this.imgButtonIM.AutoSize = false;
			this.imgButtonIM.Caption = "IM";
			this.imgButtonIM.CaptionAtBottom = false;
			this.imgButtonIM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonIM.ImageOff = null;
			this.imgButtonIM.ImageOn = null;
			this.imgButtonIM.Location = new System.Drawing.Point(192, 4);
			this.imgButtonIM.Name = "imgButtonIM";
			this.imgButtonIM.ShowFocusRect = false;
			this.imgButtonIM.Size = new System.Drawing.Size(64, 16);
			this.imgButtonIM.TabIndex = 3;
			// 
			// imgButtonSMS
			// 
			this.imgButtonSMS.AutoSize = false;
			this.imgButtonSMS.Caption = "SMS";
			this.imgButtonSMS.CaptionAtBottom = false;
			this.imgButtonSMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonSMS.ImageOff = null;
			this.imgButtonSMS.ImageOn = null;
			this.imgButtonSMS.Location = new System.Drawing.Point(104, 4);
			this.imgButtonSMS.Name = "imgButtonSMS";
			this.imgButtonSMS.ShowFocusRect = false;
			this.imgButtonSMS.Size = new System.Drawing.Size(72, 16);
			this.imgButtonSMS.TabIndex = 2;
			// 
			// imgButtonEmail
			// 
			this.imgButtonEmail.AutoSize = false;
			this.imgButtonEmail.Caption = "Email";
			this.imgButtonEmail.CaptionAtBottom = false;
			this.imgButtonEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonEmail.ImageOff = null;
			this.imgButtonEmail.ImageOn = null;
			this.imgButtonEmail.Location = new System.Drawing.Point(16, 4);
			this.imgButtonEmail.Name = "imgButtonEmail";
			this.imgButtonEmail.ShowFocusRect = false;
			this.imgButtonEmail.Size = new System.Drawing.Size(72, 16);
			this.imgButtonEmail.TabIndex = 1;
			// 
			// flexPanelSubSupport
			// 
			this.flexPanelSubSupport.BorderColor = System.Drawing.Color.Empty;
			this.flexPanelSubSupport.Controls.Add(this.imgButtonWLANLocator);
			this.flexPanelSubSupport.Controls.Add(this.imgButtonGUIHelp);
			this.flexPanelSubSupport.Controls.Add(this.imgButtonOnlineSupport);
			this.flexPanelSubSupport.Controls.Add(this.imgButtonUserGuide);
			this.flexPanelSubSupport.Controls.Add(this.imgButtonITSupport);
			this.flexPanelSubSupport.DrawImage = null;
			this.flexPanelSubSupport.Location = new System.Drawing.Point(232, 144);
			this.flexPanelSubSupport.Name = "flexPanelSubSupport";
			this.flexPanelSubSupport.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedBorder;
			this.flexPanelSubSupport.Size = new System.Drawing.Size(536, 24);
			this.flexPanelSubSupport.TabIndex = 24;
			// 
			// imgButtonWLANLocator
			// 
			this.imgButtonWLANLocator.AutoSize = false;
			this.imgButtonWLANLocator.Caption = "WLAN Locator";
			this.imgButtonWLANLocator.CaptionAtBottom = false;
			this.imgButtonWLANLocator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonWLANLocator.ImageOff = null;
			this.imgButtonWLANLocator.ImageOn = null;
			this.imgButtonWLANLocator.Location = new System.Drawing.Point(16, 4);
			this.imgButtonWLANLocator.Name = "imgButtonWLANLocator";
			this.imgButtonWLANLocator.ShowFocusRect = false;
			this.imgButtonWLANLocator.Size = new System.Drawing.Size(96, 16);
			this.imgButtonWLANLocator.TabIndex = 6;
			// 
			// imgButtonGUIHelp
			// 
			this.imgButtonGUIHelp.AutoSize = false;
			this.imgButtonGUIHelp.Caption = "GUI Help";
			this.imgButtonGUIHelp.CaptionAtBottom = false;
			this.imgButtonGUIHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonGUIHelp.ImageOff = null;
			this.imgButtonGUIHelp.ImageOn = null;
			this.imgButtonGUIHelp.Location = new System.Drawing.Point(224, 4);
			this.imgButtonGUIHelp.Name = "imgButtonGUIHelp";
			this.imgButtonGUIHelp.ShowFocusRect = false;
			this.imgButtonGUIHelp.Size = new System.Drawing.Size(80, 16);
			this.imgButtonGUIHelp.TabIndex = 5;
			// 
			// imgButtonOnlineSupport
			// 
			this.imgButtonOnlineSupport.AutoSize = false;
			this.imgButtonOnlineSupport.Caption = "Online Support";
			this.imgButtonOnlineSupport.CaptionAtBottom = false;
			this.imgButtonOnlineSupport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonOnlineSupport.ImageOff = null;
			this.imgButtonOnlineSupport.ImageOn = null;
			this.imgButtonOnlineSupport.Location = new System.Drawing.Point(424, 4);
			this.imgButtonOnlineSupport.Name = "imgButtonOnlineSupport";
			this.imgButtonOnlineSupport.ShowFocusRect = false;
			this.imgButtonOnlineSupport.Size = new System.Drawing.Size(104, 16);
			this.imgButtonOnlineSupport.TabIndex = 4;
			// 
			// imgButtonUserGuide
			// 
			this.imgButtonUserGuide.AutoSize = false;
			this.imgButtonUserGuide.Caption = "User Guide";
			this.imgButtonUserGuide.CaptionAtBottom = false;
			this.imgButtonUserGuide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonUserGuide.ImageOff = null;
			this.imgButtonUserGuide.ImageOn = null;
			this.imgButtonUserGuide.Location = new System.Drawing.Point(320, 4);
			this.imgButtonUserGuide.Name = "imgButtonUserGuide";
			this.imgButtonUserGuide.ShowFocusRect = false;
			this.imgButtonUserGuide.Size = new System.Drawing.Size(88, 16);
			this.imgButtonUserGuide.TabIndex = 3;
			// 
			// imgButtonITSupport
			// 
			this.imgButtonITSupport.AutoSize = false;
			this.imgButtonITSupport.Caption = "IT Support";
			this.imgButtonITSupport.CaptionAtBottom = false;
			this.imgButtonITSupport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonITSupport.ImageOff = null;
			this.imgButtonITSupport.ImageOn = null;
			this.imgButtonITSupport.Location = new System.Drawing.Point(128, 4);
			this.imgButtonITSupport.Name = "imgButtonITSupport";
			this.imgButtonITSupport.ShowFocusRect = false;
			this.imgButtonITSupport.Size = new System.Drawing.Size(80, 16);
			this.imgButtonITSupport.TabIndex = 1;
			// 
			// flexPanelContainer
			// 
			this.flexPanelContainer.BorderColor = System.Drawing.Color.Black;
			this.flexPanelContainer.Controls.Add(this.lblConState);
			this.flexPanelContainer.Controls.Add(this.pctbxConState);
			this.flexPanelContainer.DrawImage = null;
			this.flexPanelContainer.Location = new System.Drawing.Point(88, 208);
			this.flexPanelContainer.Name = "flexPanelContainer";
			this.flexPanelContainer.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rect;
			this.flexPanelContainer.Size = new System.Drawing.Size(200, 200);
			this.flexPanelContainer.TabIndex = 26;
			this.flexPanelContainer.MouseEnter += new System.EventHandler(this.flexPanelContainer_MouseEnter);
			this.flexPanelContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.flexPanelContainer_MouseMove);
			// 
			// lblConState
			// 
			this.lblConState.Location = new System.Drawing.Point(52, 92);
			this.lblConState.Name = "lblConState";
			this.lblConState.Size = new System.Drawing.Size(96, 16);
			this.lblConState.TabIndex = 2;
			this.lblConState.Text = "ConState";
			this.lblConState.Visible = false;
			// 
			// pctbxConState
			// 
			this.pctbxConState.BackColor = System.Drawing.Color.Transparent;
			this.pctbxConState.Location = new System.Drawing.Point(48, 32);
			this.pctbxConState.Name = "pctbxConState";
			this.pctbxConState.Size = new System.Drawing.Size(104, 80);
			this.pctbxConState.TabIndex = 0;
			this.pctbxConState.TabStop = false;
			this.pctbxConState.Visible = false;
			// 
			// collapsiblePanelSCBar
			// 
			this.collapsiblePanelSCBar.BackColor = System.Drawing.Color.FromArgb(((byte)(214)), ((byte)(227)), ((byte)(239)));
			this.collapsiblePanelSCBar.BorderColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(192)));
			this.collapsiblePanelSCBar.Caption = "Shortcut Bar";
			this.collapsiblePanelSCBar.CaptionImage = ((System.Drawing.Image)(resources.GetObject("collapsiblePanelSCBar.CaptionImage")));
			this.collapsiblePanelSCBar.Collapse = ((System.Drawing.Image)(resources.GetObject("collapsiblePanelSCBar.Collapse")));
			this.collapsiblePanelSCBar.DockPadding.Bottom = 21;
			this.collapsiblePanelSCBar.DockPadding.Left = 1;
			this.collapsiblePanelSCBar.DockPadding.Right = 1;
			this.collapsiblePanelSCBar.DockPadding.Top = 21;
			this.collapsiblePanelSCBar.DropDownOff = ((System.Drawing.Image)(resources.GetObject("collapsiblePanelSCBar.DropDownOff")));
			this.collapsiblePanelSCBar.DropDownOn = ((System.Drawing.Image)(resources.GetObject("collapsiblePanelSCBar.DropDownOn")));
			this.collapsiblePanelSCBar.Expand = ((System.Drawing.Image)(resources.GetObject("collapsiblePanelSCBar.Expand")));
			this.collapsiblePanelSCBar.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.collapsiblePanelSCBar.FullHeight = 300;
			this.collapsiblePanelSCBar.Location = new System.Drawing.Point(600, 24);
			this.collapsiblePanelSCBar.Name = "collapsiblePanelSCBar";
			this.collapsiblePanelSCBar.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rect;
			this.collapsiblePanelSCBar.SemiHeight = 150;
			this.collapsiblePanelSCBar.Size = new System.Drawing.Size(175, 20);
			this.collapsiblePanelSCBar.TabIndex = 28;
			this.collapsiblePanelSCBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShortCutBar_MouseUp);
			this.collapsiblePanelSCBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ShortCutBar_MouseMove);
			this.collapsiblePanelSCBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ShortCutBar_MouseDown);
			this.collapsiblePanelSCBar.PanelStateChanged += new System.EventHandler(this.ShortCutBar_PanelStateChanged);
			// 
			// notifyIconMDI
			// 
			this.notifyIconMDI.ContextMenu = this.ctMenuNotify;
			this.notifyIconMDI.Text = "Zafari";
			this.notifyIconMDI.Visible = true;
			this.notifyIconMDI.DoubleClick += new System.EventHandler(this.notifyIconMDI_DoubleClick);
			// 
			// ctMenuNotify
			// 
			this.ctMenuNotify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemSMS,
				this.menuItemShortCutMenu,
				this.menuItemDisableGPRS,
				this.menuItemDisableWLAN,
				this.menuItemSwitchLoc,
				this.menuItemConnect,
				this.menuItemDisconnect,
				this.menuItemExit});
			// 
			// menuItemSMS
			// 
			this.menuItemSMS.Index = 0;
			this.menuItemSMS.Text = "&SMS";
			// 
			// menuItemShortCutMenu
			// 
			this.menuItemShortCutMenu.Index = 1;
			this.menuItemShortCutMenu.Text = "S&hortcut Menu";
			// 
			// menuItemDisableGPRS
			// 
			this.menuItemDisableGPRS.Index = 2;
			this.menuItemDisableGPRS.Text = "Disable &GPRS Radio";
			// 
			// menuItemDisableWLAN
			// 
			this.menuItemDisableWLAN.Index = 3;
			this.menuItemDisableWLAN.Text = "Disable &WLAN Radio";
			// 
			// menuItemSwitchLoc
			// 
			this.menuItemSwitchLoc.Index = 4;
			this.menuItemSwitchLoc.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemHome,
				this.menuItemOffice,
				this.menuItemRoaming});
			this.menuItemSwitchLoc.Text = "Switch &Location";
			// 
			// menuItemHome
			// 
			this.menuItemHome.Index = 0;
			this.menuItemHome.Text = "&Home";
			// 
			// menuItemOffice
			// 
			this.menuItemOffice.Index = 1;
			this.menuItemOffice.Text = "&Office";
			// 
			// menuItemRoaming
			// 
			this.menuItemRoaming.Index = 2;
			this.menuItemRoaming.Text = "&Roaming";
			// 
			// menuItemConnect
			// 
			this.menuItemConnect.Index = 5;
			this.menuItemConnect.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemGPRS,
				this.menuItemWLAN,
				this.menuItemDialup,
				this.menuItemLAN});
			this.menuItemConnect.Text = "&Connect";
			// 
			// menuItemGPRS
			// 
			this.menuItemGPRS.Index = 0;
			this.menuItemGPRS.Text = "&GPRS";
			// 
			// menuItemWLAN
			// 
			this.menuItemWLAN.Index = 1;
			this.menuItemWLAN.Text = "&WLAN";
			// 
			// menuItemDialup
			// 
			this.menuItemDialup.Index = 2;
			this.menuItemDialup.Text = "&Dialup";
			// 
			// menuItemLAN
			// 
			this.menuItemLAN.Index = 3;
			this.menuItemLAN.Text = "LAN";
			// 
			// menuItemDisconnect
			// 
			this.menuItemDisconnect.Index = 6;
			this.menuItemDisconnect.Text = "&Disconnect";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 7;
			this.menuItemExit.Text = "E&xit";
			// 
			// flexPanelSubApplications
			// 
			this.flexPanelSubApplications.BorderColor = System.Drawing.Color.Empty;
			this.flexPanelSubApplications.Controls.Add(this.imgButtonCustom7);
			this.flexPanelSubApplications.Controls.Add(this.imgButtonCustom6);
			this.flexPanelSubApplications.Controls.Add(this.imgButtonCustom3);
			this.flexPanelSubApplications.Controls.Add(this.imgButtonCustom2);
			this.flexPanelSubApplications.Controls.Add(this.imgButtonCustom1);
			this.flexPanelSubApplications.Controls.Add(this.imgButtonVPN);
			this.flexPanelSubApplications.Controls.Add(this.imgButtonIntranet);
			this.flexPanelSubApplications.Controls.Add(this.imgButtonWeb);
			this.flexPanelSubApplications.DrawImage = null;
			this.flexPanelSubApplications.Location = new System.Drawing.Point(16, 168);
			this.flexPanelSubApplications.Name = "flexPanelSubApplications";
			this.flexPanelSubApplications.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.RoundedBorder;
			this.flexPanelSubApplications.Size = new System.Drawing.Size(680, 24);
			this.flexPanelSubApplications.TabIndex = 30;
			// 
			// imgButtonCustom7
			// 
			this.imgButtonCustom7.AutoSize = false;
			this.imgButtonCustom7.Caption = "Custom III";
			this.imgButtonCustom7.CaptionAtBottom = false;
			this.imgButtonCustom7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCustom7.ImageOff = null;
			this.imgButtonCustom7.ImageOn = null;
			this.imgButtonCustom7.Location = new System.Drawing.Point(432, 4);
			this.imgButtonCustom7.Name = "imgButtonCustom7";
			this.imgButtonCustom7.ShowFocusRect = false;
			this.imgButtonCustom7.Size = new System.Drawing.Size(40, 16);
			this.imgButtonCustom7.TabIndex = 8;
			// 
			// imgButtonCustom6
			// 
			this.imgButtonCustom6.AutoSize = false;
			this.imgButtonCustom6.Caption = "Custom III";
			this.imgButtonCustom6.CaptionAtBottom = false;
			this.imgButtonCustom6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCustom6.ImageOff = null;
			this.imgButtonCustom6.ImageOn = null;
			this.imgButtonCustom6.Location = new System.Drawing.Point(384, 4);
			this.imgButtonCustom6.Name = "imgButtonCustom6";
			this.imgButtonCustom6.ShowFocusRect = false;
			this.imgButtonCustom6.Size = new System.Drawing.Size(40, 16);
			this.imgButtonCustom6.TabIndex = 7;
			// 
			// imgButtonCustom3
			// 
			this.imgButtonCustom3.AutoSize = false;
			this.imgButtonCustom3.Caption = "Custom III";
			this.imgButtonCustom3.CaptionAtBottom = false;
			this.imgButtonCustom3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCustom3.ImageOff = null;
			this.imgButtonCustom3.ImageOn = null;
			this.imgButtonCustom3.Location = new System.Drawing.Point(328, 4);
			this.imgButtonCustom3.Name = "imgButtonCustom3";
			this.imgButtonCustom3.ShowFocusRect = false;
			this.imgButtonCustom3.Size = new System.Drawing.Size(40, 16);
			this.imgButtonCustom3.TabIndex = 6;
			// 
			// imgButtonCustom2
			// 
			this.imgButtonCustom2.AutoSize = false;
			this.imgButtonCustom2.Caption = "Custom II";
			this.imgButtonCustom2.CaptionAtBottom = false;
			this.imgButtonCustom2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCustom2.ImageOff = null;
			this.imgButtonCustom2.ImageOn = null;
			this.imgButtonCustom2.Location = new System.Drawing.Point(272, 4);
			this.imgButtonCustom2.Name = "imgButtonCustom2";
			this.imgButtonCustom2.ShowFocusRect = false;
			this.imgButtonCustom2.Size = new System.Drawing.Size(48, 16);
			this.imgButtonCustom2.TabIndex = 5;
			// 
			// imgButtonCustom1
			// 
			this.imgButtonCustom1.AutoSize = false;
			this.imgButtonCustom1.Caption = "Custom I";
			this.imgButtonCustom1.CaptionAtBottom = false;
			this.imgButtonCustom1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCustom1.ImageOff = null;
			this.imgButtonCustom1.ImageOn = null;
			this.imgButtonCustom1.Location = new System.Drawing.Point(219, 4);
			this.imgButtonCustom1.Name = "imgButtonCustom1";
			this.imgButtonCustom1.ShowFocusRect = false;
			this.imgButtonCustom1.Size = new System.Drawing.Size(53, 16);
			this.imgButtonCustom1.TabIndex = 4;
			// 
			// imgButtonVPN
			// 
			this.imgButtonVPN.AutoSize = false;
			this.imgButtonVPN.Caption = "VPN";
			this.imgButtonVPN.CaptionAtBottom = false;
			this.imgButtonVPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonVPN.ImageOff = null;
			this.imgButtonVPN.ImageOn = null;
			this.imgButtonVPN.Location = new System.Drawing.Point(160, 4);
			this.imgButtonVPN.Name = "imgButtonVPN";
			this.imgButtonVPN.ShowFocusRect = false;
			this.imgButtonVPN.Size = new System.Drawing.Size(48, 16);
			this.imgButtonVPN.TabIndex = 3;
			// 
			// imgButtonIntranet
			// 
			this.imgButtonIntranet.AutoSize = false;
			this.imgButtonIntranet.Caption = "Intranet";
			this.imgButtonIntranet.CaptionAtBottom = false;
			this.imgButtonIntranet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonIntranet.ImageOff = null;
			this.imgButtonIntranet.ImageOn = null;
			this.imgButtonIntranet.Location = new System.Drawing.Point(85, 4);
			this.imgButtonIntranet.Name = "imgButtonIntranet";
			this.imgButtonIntranet.ShowFocusRect = false;
			this.imgButtonIntranet.Size = new System.Drawing.Size(64, 16);
			this.imgButtonIntranet.TabIndex = 2;
			// 
			// imgButtonWeb
			// 
			this.imgButtonWeb.AutoSize = false;
			this.imgButtonWeb.Caption = "Web";
			this.imgButtonWeb.CaptionAtBottom = false;
			this.imgButtonWeb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonWeb.ImageOff = null;
			this.imgButtonWeb.ImageOn = null;
			this.imgButtonWeb.Location = new System.Drawing.Point(16, 4);
			this.imgButtonWeb.Name = "imgButtonWeb";
			this.imgButtonWeb.ShowFocusRect = false;
			this.imgButtonWeb.Size = new System.Drawing.Size(56, 16);
			this.imgButtonWeb.TabIndex = 1;
			// 
			// tmrRecvSMS
			// 
			this.tmrRecvSMS.Interval = INT_VPN_AUTO_CONNECT_DELAY;
			this.tmrRecvSMS.Tick += new System.EventHandler(this.tmrRecvSMS_Tick);
			// 
			// imageListMDI
			// 
			this.imageListMDI.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListMDI.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tmrLaunchApp
			// 
			this.tmrLaunchApp.Interval = 3000;
			this.tmrLaunchApp.Tick += new System.EventHandler(this.tmrLaunchApp_Tick);
			// 
			// tmAutoUpdate
			// 
			this.tmAutoUpdate.Enabled = true;
			this.tmAutoUpdate.Interval = 10000;
			this.tmAutoUpdate.Tick += new System.EventHandler(this.tmAutoUpdate_Tick);
			// 
			// tmrLSMsg
			// 
			this.tmrLSMsg.Interval = 1000;
			// 
			// tmrGSMFound
			// 
			this.tmrGSMFound.Interval = 60000;
			this.tmrGSMFound.Tick += new System.EventHandler(this.tmrGSMFound_Tick);
			// 
			// tmrConNoNetwork
			// 
			this.tmrConNoNetwork.Interval = 45000;
			// 
			// FrmMDI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, WM_NCHITTEST);
			this.ClientSize = new System.Drawing.Size(780, 582);
			this.ControlBox = false;
			this.Controls.Add(this.collapsiblePanelSCBar);
			this.Controls.Add(this.flexPanelToolBar);
			this.Controls.Add(this.flexPanelStatusBar);
			this.Controls.Add(this.menuControlMDI);
			this.Controls.Add(this.flexPanelSubConnect);
			this.Controls.Add(this.flexPanelSubMessaging);
			this.Controls.Add(this.flexPanelSubSupport);
			this.Controls.Add(this.flexPanelSubApplications);
			this.Controls.Add(this.flexPanelContainer);
			this.DockPadding.Bottom = 3;
			this.DockPadding.Left = 3;
			this.DockPadding.Right = 3;
			this.DockPadding.Top = 22;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.IsMdiContainer = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmMDI";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmMDI_Closing);
			this.SizeChanged += new System.EventHandler(this.FrmMDI_SizeChanged);
			this.Load += new System.EventHandler(this.FrmMDI_Load);
			this.Activated += new System.EventHandler(this.FrmMDI_Activated);
			this.Controls.SetChildIndex(this.flexPanelContainer, 0);
			this.Controls.SetChildIndex(this.flexPanelSubApplications, 0);
			this.Controls.SetChildIndex(this.flexPanelSubSupport, 0);
			this.Controls.SetChildIndex(this.flexPanelSubMessaging, 0);
			this.Controls.SetChildIndex(this.flexPanelSubConnect, 0);
			this.Controls.SetChildIndex(this.menuControlMDI, 0);
			this.Controls.SetChildIndex(this.flexPanelStatusBar, 0);
			this.Controls.SetChildIndex(this.flexPanelToolBar, 0);
			this.Controls.SetChildIndex(this.collapsiblePanelSCBar, 0);
			this.flexPanelStatusBar.ResumeLayout(false);
			this.flexPanelTransmitInfo.ResumeLayout(false);
			this.flexPanelSessionInfo.ResumeLayout(false);
			this.flexPanelToolBar.ResumeLayout(false);
			this.flexPanelMsgs.ResumeLayout(false);
			this.flexPanelSubConnect.ResumeLayout(false);
			this.flexPanelSubMessaging.ResumeLayout(false);
			this.flexPanelSubSupport.ResumeLayout(false);
			this.flexPanelContainer.ResumeLayout(false);
			this.flexPanelSubApplications.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
