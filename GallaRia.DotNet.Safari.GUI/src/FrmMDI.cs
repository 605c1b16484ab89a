/*
 * Holds the main window's state and runs its VPN switching and session-start logging. The form
 * keeps many flags and timers as its own state, plus one current VPNManager in m_objVPNMgr.
 * controlVPN toggles that manager. connectVPN and connectVPNViaProfile replace it with a fresh
 * one, attach the event handlers, wait a delay and call Connect. The OnVPN handlers then update
 * indicatorVPN and its tooltip. logSessionBeginning adds a local session record for the active
 * bearer, builds a SessionBeginData from stored keys, the profile and the roaming state, starts
 * the unsent-log check on a pool thread and sends the begin record through the shared session
 * client.
 */
using System;
using System.Xml.XPath;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Security.Principal;
using System.IO.Compression;
using Microsoft.Win32;

using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.Language;
using Crownwood.DotNetMagic.Controls;
using GallaRia.DotNet.Safari.Management;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Menus;
using GallaRia.DotNet.Safari.Modules;
using ZMSessionService = GallaRia.DotNet.Safari.Security.ZMSessionService;

namespace GallaRia.DotNet.Safari.GUI
{
	public partial class FrmMDI : RoundForm
	{
		#region Private constants
		private const int INT_KB_DIV = 1024;
		
		private const int INT_HORIZ_MARGIN = 6;
		private const int INT_VERT_MARGIN = 5;
		
		private const int INT_TRIAL_UPDATE_MINS = 5;    //Interval to update trial duration

		private const int INT_ACTIVATION_DISCONNECT_PERIOD_MINS = 2; //Time interval to disconnect connections automatically
		private const int INT_ACTIVATION_TRIES = 3; //Number of activation tries
		private const int MAXSSIDSTORAGE = 10;
		private const string SEPARATOR = "###";
		#endregion

		#region constants
		/// <summary>
		/// Milliseconds to wait before a VPN Connect when the active bearer is not WLAN or there is
		/// no active device; getVPNAutoPreConnectDelay returns it and connectVPNViaProfile passes
		/// it to Thread.Sleep, so 2000 means a two-second pause.
		/// </summary>
		private const int INT_VPN_AUTO_CONNECT_DELAY = 2000;
		#endregion
		
		#region Hide default window menu
		private const int WM_NCHITTEST = 13;
		private const int HTSYSMENU = 3;
		#endregion

		/// <summary>
		/// Container for the components the form owns; Dispose releases it after the timers when it
		/// is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		#region Custom data members
		/// <summary>
		/// Timer used to autohide Toolbar Submenu
		/// </summary>
		private System.Threading.Timer m_tmrSubToolbar;
		
		/// <summary>
		/// Timer used to update session duration
		/// </summary>
		private System.Threading.Timer m_tmrSession;

		/// <summary>
		/// Timer used to initiate autoconnection
		/// </summary>
		private System.Threading.Timer m_tmrAutoConnect;

		/// <summary>
		/// Timer used to set value on con panel
		/// </summary>
		private System.Threading.Timer m_tmrConTimeout;

		/// <summary>
		/// Last clicked imagebutton
		/// </summary>
		private ImgButton m_imgButtonLast;
		
		/// <summary>
		/// Submenu of last clicked imbutton
		/// </summary>
		private FlexPanel m_flexPanelLast;
		
		/// <summary>
		/// Flag set when submenu is moved to the wrong position
		/// </summary>
		private bool m_blnDown;
		
		/// <summary>
		/// Flag set if a profile for connection is
		/// passed as a parameter to the application
		/// </summary>
		private bool m_blnAutoConnect;
		
		/// <summary>
		/// Flag set when the connection with Zafari plug-in is active
		/// </summary>
		private bool m_blnActivated;
		
		/// <summary>
		/// Reference point for MDI form layout manager
		/// </summary>
		private Point m_ptOrigin;
		
		/// <summary>
		/// Time when session was started, will later
		/// be recorded by the ZMSessionService
		/// </summary>
		private DateTime m_dtSessionStart;
	
		/// <summary>
		/// The window handle of the radio on which connect
		/// was called.
		/// </summary>
		private MDIClientForm m_objLastMDIClient;
		
		/// <summary>
		/// The profile that is being used for connect
		/// </summary>
		private SafariProfile m_objProfForCon;
		
		/// <summary>
		/// The last message shown by the connect thread
		/// </summary>
		private string m_strConAttr = "";
		
		/// <summary>
		/// Current SSID string, this is NOT SSID
		/// that was already connected, rather this is
		/// an SSID that is available to connect.
		/// Will be meaningless if SSID that is already
		/// connected is selected
		/// </summary>
		private string m_strSSID;
		
		/// <summary>
		/// This is a flag indicating that GPRS was activated
		/// when application started.
		/// </summary>
		private bool m_blnGPRSDefaultActivated;
		
		/// <summary>
		/// This is the object that called to update
		/// the profile on MDI Form
		/// </summary>
		private object m_objLocProfUpdateInitiator;
		
		/// <summary>
		/// Number of unread messages
		/// </summary>
		private int m_intUnreadmails;
		
		/// <summary>
		/// To prevent firing the attr changed event multiple times
		/// </summary>
		private DeviceSwitchingState m_enSwitchingDev;
		
		/// <summary>
		/// Flag to indicate if Admin already logged in
		/// </summary>
		private bool m_blnAdminLoggedIn;
		
		/// <summary>
		/// To prevent recursive moving of submenu.
		/// </summary>
		private bool m_blnMovingSubToolbar;
		
		/// <summary>
		/// To prevent recognition of close event for performance
		/// concerns.
		/// </summary>
		private bool m_blnIsClosing;
		
		/// <summary>
		/// To raise the unreadmails changed event
		/// on the RentaRio.CMM Form when the unread
		/// mails has changed
		/// </summary>
		private int m_intUnreadMailsChanged;
		
		/// <summary>
		/// Connection Timeout specified in application
		/// profile. Is used by dedicated thread.
		/// </summary>
		private int m_intConTimeout;
		
		/// <summary>
		/// To indicate if machine was forced to sleep programmatically
		/// </summary>
		private bool m_blnForcedTimeout;
		
		/// <summary>
		/// Flag set when system is suspending
		/// </summary>
		private bool m_blnIsSystemSuspending;
		
		/// <summary>
		/// Flag to indicate to SwitchLocation Event handler whether to 
		/// perform the normal switch-loc or the GPRS after switching
		/// </summary>
		private int intAdHoc;
		private bool m_blnGPRSDone;
		
		/// <summary>
		/// Timer to tell use their trial has expired
		/// </summary>
		private System.Threading.Timer m_tmrTrial;
		
		/// <summary>
		/// Timer to disconnect connections if Activation takes too long
		/// </summary>
		private System.Threading.Timer m_tmrActivationDisconnect;
		
		/// <summary>
		/// Flag to indicate to activation disconnecter to break the 
		/// while Application.DoEvents
		/// </summary>
		private bool m_blnForceActivationClose;
		
		/// <summary>
		/// The time the connection was made in the first place
		/// </summary>
		private DateTime m_dtStarted;
		
		/// <summary>
		/// This is to stop Zafari from showing it's own animation for 1 instance of connect
		/// because the device is already showing the animation.
		/// </summary>
		private bool blnShowAnimation;
		
		/// <summary>
		/// Counter needed to indicate if activation is first failing because connections are disabled
		/// </summary>
		private int m_intActivationTries;
		
		/// <summary>
		/// Flag to indicate if to immediately switch to GPRS while having a roaming 
		/// connection
		/// </summary>
		private bool m_blnAutoSwitchToGPRS;

		/// <summary>
		/// to get full signal strength on button click
		/// </summary>
		private int   m_intSignalStrength;

		/// <summary>
		/// Flag indicating if connect can be called from FrmConnect
		/// </summary>
		private bool m_blnCanConnect;

		/// <summary>
		/// Used to not allow certain operations until initialization completes
		/// </summary>
		private bool m_blnInitializing;
		
		/// <summary>
		/// Whether Automatic Update Assistant or the Update Assistant
		/// </summary>
		private BraneDor.AutoUpdateComponent objAutoUpdate;

		/// <summary>
		/// Activation Logic Controller
		/// </summary>
		private object objActivationCtrl;

		/// <summary>
		/// Counter to retry DHCP starting required by Fallback Attempt
		/// </summary>
		private int m_intDHCPCheck;
		#endregion
        #region Blank Default Form Members
		private Crownwood.DotNetMagic.Menus.MenuControl menuControlMDI;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandFile;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandEdit;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandView;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSettings;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandProfMgr;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandToolKit;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandHelp;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandImport;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandExport;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandExit;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandImpFromFile;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandImpFromSIM;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandImpFromOutlook;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandImpFromOutlookExpress;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandImpFromLotusNotes;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandExpToFile;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandExpToSIM;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandExpToOutlook;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandExpToLotusNotes;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandCut;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandCopy;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandPaste;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandDelete;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandUndo;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSelect;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandUsageData;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandLogFiles;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandDiagnostics;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSwitchGPRS;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSwitchWLAN;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSMS;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandPassword;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSIMOptions;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSwitchLocs;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandBandSelection;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandNetworkSelection;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandHome;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandOffice;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandRoaming;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandAdHoc;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandEnableSIMPIN;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandDisableSIMPIN;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandChangeSIMPIN;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandEditBespoke;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandPreferences;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandAdministrator;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandWLANLocator;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSwitchNetworks;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSwToGPRS;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSwToUMTS;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandVPNMgr;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandConProfMgr;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandAppProfMgr;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandLocProfMgr;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandToolkitPreferences;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandAdminPassword;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandHelpTopics;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandUserGuide;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandAboutUs;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandSep;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandUpgradeTrial;
		private Crownwood.DotNetMagic.Menus.MenuCommand menuCommandBuyOnline;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelStatusBar;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelTransmitInfo;
		private System.Windows.Forms.Label lblReceiveRate;
		private System.Windows.Forms.Label lblSendRate;
		private System.Windows.Forms.Label lblReceiveVol;
		private System.Windows.Forms.Label lblSendVol;
		private System.Windows.Forms.Label lblReceiveCap;
		private System.Windows.Forms.Label lblSendCap;
		private System.Windows.Forms.Label lblRateCap;
		private System.Windows.Forms.Label lblVolCap;
		private System.Windows.Forms.Label lblReceive;
		private System.Windows.Forms.Label lblSend;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelSessionInfo;
		private System.Windows.Forms.Label lblTimeConnected;
		public System.Windows.Forms.Label lblProfile;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelToolBar;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelMsgs;
		private System.Windows.Forms.PictureBox pctbxLogo;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSupport;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonApplications;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonMessaging;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonConnect;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelSubConnect;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonDialUp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonWLAN;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonGPRS;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelSubMessaging;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonMMS;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonIM;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSMS;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonEmail;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelSubSupport;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonGUIHelp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOnlineSupport;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonUserGuide;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonITSupport;
		private GallaRia.DotNet.Safari.SafariGUILib.CollapsiblePanel collapsiblePanelSCBar;
		private System.Windows.Forms.NotifyIcon notifyIconMDI;
		private System.Windows.Forms.ContextMenu ctMenuNotify;
		private System.Windows.Forms.MenuItem menuItemSMS;
		private System.Windows.Forms.MenuItem menuItemShortCutMenu;
		private System.Windows.Forms.MenuItem menuItemDisableGPRS;
		private System.Windows.Forms.MenuItem menuItemDisableWLAN;
		private System.Windows.Forms.MenuItem menuItemSwitchLoc;
		private System.Windows.Forms.MenuItem menuItemConnect;	
		private System.Windows.Forms.MenuItem menuItemExit;	
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelContainer;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelSubApplications;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonIntranet;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonWeb;
		private System.Windows.Forms.MenuItem menuItemHome;
		private System.Windows.Forms.MenuItem menuItemOffice;
		private System.Windows.Forms.MenuItem menuItemRoaming;
		private System.Windows.Forms.MenuItem menuItemGPRS;
		private System.Windows.Forms.MenuItem menuItemWLAN;
		private System.Windows.Forms.MenuItem menuItemDialup;
		private System.Windows.Forms.Timer tmrRecvSMS;
		private System.Windows.Forms.MenuItem menuItemDisconnect;
		/// <summary>
		/// Its Dots count is driven by the UnReadMails setter, so it shows the current unread
		/// total.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.Indicator indicatorSMS;
		/// <summary>
		/// Shown or hidden by the VPN connect, disconnect and error handlers; its tooltip names the
		/// action a click would take next.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.Indicator indicatorVPN;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexAnimator flexAnimatorBanner;
		private System.Windows.Forms.ImageList imageListMDI;
		private System.Windows.Forms.ToolTip toolTipMDI;
		/// <summary>
		/// Picture box to display logo booster
		/// </summary>
		private System.Windows.Forms.PictureBox pctbxConState;
		/// <summary>
		/// Label to display logo booster
		/// </summary>
		private System.Windows.Forms.Label lblConState;
		private GallaRia.DotNet.Safari.SafariGUILib.Indicator indicatorGPRS;
		private GallaRia.DotNet.Safari.SafariGUILib.Indicator indicatorWLAN;
		private GallaRia.DotNet.Safari.SafariGUILib.Indicator indicatorDialup;
		private System.Windows.Forms.Label lblTimeConnectedValue;
		/// <summary>
		/// Public, and its Text is what ActualProfile returns, so whatever writes this label also
		/// changes the profile the form reports.
		/// </summary>
		public System.Windows.Forms.Label lblProfileValue;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonVPN;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom1;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom2;
		private GallaRia.DotNet.Safari.SafariGUILib.Indicator indicatorLAN;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonLAN;
		private System.Windows.Forms.MenuItem menuItemLAN;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCustom3;
		private System.Windows.Forms.Timer tmrLaunchApp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonWLANLocator;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonWiFi;
		private System.Windows.Forms.Timer tmAutoUpdate;
		
		/// <summary>
		/// To open sms menu after logon fails
		/// </summary>
		private System.Windows.Forms.Timer tmrLSMsg;

		/// <summary>
		/// To check whether switching still occurs
		/// </summary>
		private System.Windows.Forms.Timer tmrGSMFound;

		/// <summary>
		/// To open no gsm network or gsm off menu
		/// </summary>
		private System.Windows.Forms.Timer tmrConNoNetwork;

		/// <summary>
		/// To Free up DisconnectVPNIfAbnormal in OnSessonThreadProgress
		/// </summary>
		private bool m_blnIsActivating;
		
		/// <summary>
		/// To Free up DisconnectVPNIfAbnormal in OnSessonThreadProgress
		/// </summary>
		private bool m_blnDisconnecting;

		private ImgButton imgButtonCustom4;
		private ImgButton imgButtonCustom6;
		private ImgButton imgButtonCustom7;
        private ImgButton imgButtonCustom5;
		#endregion

		/// <summary>
		/// Current VPN manager, null until the first connect attempt; each connect replaces it with
		/// a new instance and the form's handlers are moved to the new one.
		/// </summary>
		private VPNManager m_objVPNMgr;

		#region Properties
		/// <summary>
		/// Setting the count also pushes it to indicatorSMS.Dots; writing m_intUnreadmails directly
		/// would leave the indicator showing the old number.
		/// </summary>
		internal int UnReadMails
		{
			get { return m_intUnreadmails; }
			set
			{
				m_intUnreadmails = value;
				indicatorSMS.Dots = m_intUnreadmails;
			}
		}

		internal int FullSignalStrength
		{
			get { return m_intSignalStrength; }
			set { m_intSignalStrength = value; }
		}

		internal bool GPRSActivated
		{
			get { return m_blnGPRSDefaultActivated; }
			// Setting true also latches m_blnAutoSwitchToGPRS; setting false clears only the
			// activation flag, and the auto-switch flag stays as it was.
			set
			{
				m_blnGPRSDefaultActivated = value;
				if ( m_blnGPRSDefaultActivated )
					m_blnAutoSwitchToGPRS = true;
			}
		}

		internal SafariProfile ProfileForConnection
		{
			get { return m_objProfForCon; }
			set { m_objProfForCon = value; }
		}

		internal bool AutoConnect
		{
			get { return m_blnAutoConnect; }
			set { m_blnAutoConnect = value; }
		}

		internal string ShowConnectionAttribute
		{
			get { return m_strConAttr; }
			set { m_strConAttr = value; }
		}

		/// <summary>
		/// Has no backing field: it returns the text currently displayed in lblProfileValue.
		/// </summary>
		internal string ActualProfile
		{
			get { return lblProfileValue.Text; }
		}

		internal bool AdminLoggedIn
		{
			get { return m_blnAdminLoggedIn; }
		}

		/// <summary>
		/// The getter reflects the menu command's Enabled state, but the setter applies only when
		/// GUIContext.ZafariEdition is 0. In any other edition the assignment is silently ignored,
		/// so reading back may not return what was set.
		/// </summary>
		internal bool AllowAdHocWifi
		{
			get { return menuCommandAdHoc.Enabled; }
			set
			{
				if ( GUIContext.ZafariEdition == 0 )
					menuCommandAdHoc.Enabled = value;
			}
		}

		internal string SSID
		{
			get { return m_strSSID; }
			set { m_strSSID = value; }
		}
		#endregion

		#region Custom constructor code

		/// <summary>
		/// Builds the designer controls, then the submenus (Profile Manager before Toolkit, which
		/// inserts into it, and all of them before the tray menu copies them), the threading timers
		/// (all idle until a Change arms them) and the auto-update component, started on the service
		/// that KeyAutoUpdateURL names, gives the tray icon the skin's icon, and wires the
		/// handlers the designer leaves out. No setting holds the connect timeout, so it is fixed
		/// here in seconds.
		/// </summary>
		public FrmMDI()
		{
			InitializeComponent();
			notifyIconMDI.Icon = GUIContext.ActiveSkin.IMAGES_ICON;

			createFileMenus();
			createEditMenus();
			createViewMenus();
			createSettingsMenus();
			createProfileMgrMenus();
			createToolkitMenus();
			createHelpMenus();
			initNotifyIconMenus();

			m_tmrSubToolbar = new System.Threading.Timer(new TimerCallback(moveSubToolBar), null, Timeout.Infinite, Timeout.Infinite);
			m_tmrSession = new System.Threading.Timer(new TimerCallback(OnSessionTimeUpdate), null, Timeout.Infinite, Timeout.Infinite);
			m_tmrConTimeout = new System.Threading.Timer(new TimerCallback(OnConTimeOut), null, Timeout.Infinite, Timeout.Infinite);
			m_tmrActivationDisconnect = new System.Threading.Timer(new TimerCallback(OnActivationDisconnect), null, Timeout.Infinite, Timeout.Infinite);
			m_tmrTrial = new System.Threading.Timer(new TimerCallback(OnTrialUpdate), null, Timeout.Infinite, Timeout.Infinite);
			m_tmrAutoConnect = new System.Threading.Timer(new TimerCallback(OnAutoConnect), null, Timeout.Infinite, Timeout.Infinite);
			m_intConTimeout = 60;

			objAutoUpdate = new BraneDor.AutoUpdateComponent();
			objAutoUpdate.WebServiceURL = AppData.readKey("KeyAutoUpdateURL");
			objAutoUpdate.Start();
			objAutoUpdate.InitSession += new BraneDor.InitSessionHandler(ShowUpdates);
			objAutoUpdate.UpdatesAvailable += new BraneDor.UpdatesAvailableHandler(OnUpdatesAvailable);
			objAutoUpdate.DownloadingUpdate += new BraneDor.DownloadingUpdateHandler(DownloadingUpdate);
			objAutoUpdate.DownLoaded += new BraneDor.UpdateDownloadedHandler(UpdatesDownLoaded);
			objAutoUpdate.ChangesApplied += new BraneDor.ChangesAppliedHandler(ChangesApplied);
			objAutoUpdate.UpdatesNotAvailable += new BraneDor.UpdatesNotAvailableHandler(OnUpdateNotAvailable);
			objAutoUpdate.AutoUpdateSessionComplete += new BraneDor.SessionCompleteHandler(AutoUpdateSessionComplete);
			objAutoUpdate.UpdateError += new BraneDor.UpdateErrorHandler(OnLocalUpdateError);

			this.WindowStateChanged += new RoundFormStateChangedHandler(FrmMDI_WindowStateChanged);
			this.tmrLSMsg.Tick += new EventHandler(tmrLSMsg_Tick);
			this.tmrConNoNetwork.Tick += new EventHandler(tmrConNoNetwork_Tick);
			this.pctbxConState.Paint += new PaintEventHandler(pctbxConState_Paint);
			this.collapsiblePanelSCBar.Click += new EventHandler(collapsiblePanelSCBar_Clicked);
		}

		/// <summary>
		/// Gives the child windows the area of flexPanelContainer, between the toolbar and the
		/// status bar, in the coordinates of the MDI client that holds them.
		/// </summary>
		private void OnGetDimensions(out Rectangle rctClientDims)
		{
			rctClientDims = Rectangle.Empty;
			foreach (Control objCtrl in this.Controls)
				if (objCtrl is MdiClient)
					rctClientDims = objCtrl.RectangleToClient(flexPanelContainer.RectangleToScreen(flexPanelContainer.ClientRectangle));
		}

        /// <summary>
        /// Releases the form's threading timers, its components and the tray icon before the base
        /// class disposes the window. m_tmrTrial is touched only when GUIContext.IsTrial is set,
        /// and m_tmrActivationDisconnect only when it is non-null. The auto-connect, session and
        /// sub-toolbar timers are disposed unconditionally, so they must exist by the time the form
        /// is disposed. The notify icon is disposed and nulled, so a second pass skips it and the
        /// tray icon goes away with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (GUIContext.IsTrial)
                    m_tmrTrial.Dispose();

                if (m_tmrActivationDisconnect != null)
                    m_tmrActivationDisconnect.Dispose();

                m_tmrAutoConnect.Dispose();
                m_tmrSession.Dispose();
                m_tmrSubToolbar.Dispose();
                if (components != null)
                    components.Dispose();
                if(notifyIconMDI != null)
                {
                    notifyIconMDI.Dispose();
                    notifyIconMDI = null;
                }
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Toggles the VPN: a connected manager is disconnected. With no manager, or a manager that
		/// is not connected, connectVPN(0) builds a new one for the DefaultVPN type with no
		/// pre-connect pause. Exceptions are logged and not rethrown, so a failed toggle leaves the
		/// UI unchanged.
		/// </summary>
		private void controlVPN ()
		{
			try
			{
				if ( m_objVPNMgr != null )
				{
                    if (m_objVPNMgr.IsConnected)
                        disconnectVPN();
                    else
                        connectVPN (0);
				}
				else
                    connectVPN (0);
			}
			catch ( Exception e )
			{
				GUIContext.AppBugsHandler.Log ( e, false );
			}
		}

		/// <summary>
		/// Returns the pause in milliseconds to use before an automatic VPN Connect. The bearer
		/// name is compared after ToUpper, so "wlan" and "WLAN" both give 4001, while a GPRS bearer
		/// or no active device gives INT_VPN_AUTO_CONNECT_DELAY, 2000. If reading the bearer
		/// throws, the exception is logged and the initial 0 is returned, meaning no pause.
		/// </summary>
		private int getVPNAutoPreConnectDelay ()
		{
			int intTimeOut=0;
			
			try
			{
				if( GUIContext.AppConManager.ActiveDevice != null )
				{
					if (GUIContext.AppConManager.ActiveDevice.Bearer.ToUpper() == "WLAN")
						intTimeOut=4001;
					else
						intTimeOut=INT_VPN_AUTO_CONNECT_DELAY;
				}
				else
					intTimeOut=INT_VPN_AUTO_CONNECT_DELAY;
			}
			catch (Exception e)
			{
				GUIContext.AppBugsHandler.Log ( e, false );
			}
			
			return intTimeOut;
		}

		/// <summary>
		/// Starts a VPN of the type a profile asks for, and does nothing at all when the type is
		/// NONE. Any previous manager's Connected, Disconnected, Error and VPNStateChanged handlers
		/// are detached before it is dropped, so its later events no longer reach this form. The
		/// new manager gets all four handlers before Connect is called, so the first state change
		/// is not missed. The delay sleeps the calling thread for the value from
		/// getVPNAutoPreConnectDelay, 4001 ms on WLAN and 2000 ms otherwise.
		/// </summary>
		private void connectVPNViaProfile( VPNConnectionType enVPNType ) 
		{
			try
			{
				if ( enVPNType != VPNConnectionType.None)
				{
					if ( m_objVPNMgr != null )
					{
						m_objVPNMgr.Connected -= new EventHandler ( OnVPNConnected );
						m_objVPNMgr.Disconnected -= new EventHandler ( OnVPNDisconnected );
						m_objVPNMgr.Error -= new DeviceErrorEventHandler ( OnVPNError );
						m_objVPNMgr.VPNStateChanged -= new ConnectionStateChangeHandler ( OnVPNStateChanged );
                        m_objVPNMgr = null;
					}
					
					m_objVPNMgr = new VPNManager ( enVPNType );
					
					if ( m_objVPNMgr != null )
					{
						m_objVPNMgr.Connected += new EventHandler ( OnVPNConnected );
						m_objVPNMgr.Disconnected += new EventHandler ( OnVPNDisconnected );
						m_objVPNMgr.Error += new DeviceErrorEventHandler ( OnVPNError );
						m_objVPNMgr.VPNStateChanged += new ConnectionStateChangeHandler(OnVPNStateChanged);
                        Thread.Sleep(getVPNAutoPreConnectDelay());
						m_objVPNMgr.Connect ();
					}
				}
			}
			catch ( Exception e )
			{
				GUIContext.AppBugsHandler.Log ( e, false );
			}
		}

        /// <summary>
        /// Connects the VPN type named by the DefaultVPN key, waiting intTimeout milliseconds
        /// first. The old manager is cleared before the type is parsed. If the key holds no valid
        /// VPNConnectionType name, Enum.Parse throws, the error is logged and m_objVPNMgr stays
        /// null, so the next controlVPN call tries a fresh connect again.
        /// </summary>
        private void connectVPN(int intTimeout)
        {
            try
            {
                if (m_objVPNMgr != null)
                {
                    m_objVPNMgr.Connected -= new EventHandler(OnVPNConnected);
                    m_objVPNMgr.Disconnected -= new EventHandler(OnVPNDisconnected);
                    m_objVPNMgr.Error -= new DeviceErrorEventHandler(OnVPNError);
                    m_objVPNMgr.VPNStateChanged -= new ConnectionStateChangeHandler(OnVPNStateChanged);
                    m_objVPNMgr = null;
                }

                // Enum.Parse is case-insensitive here, so the stored value may use any casing of a
                // VPNConnectionType name.
                m_objVPNMgr = new VPNManager((VPNConnectionType)Enum.Parse(typeof(VPNConnectionType), AppData.readKey("DefaultVPN"), true));

                if (m_objVPNMgr != null)
                {
                    m_objVPNMgr.Connected += new EventHandler(OnVPNConnected);
                    m_objVPNMgr.Disconnected += new EventHandler(OnVPNDisconnected);
                    m_objVPNMgr.Error += new DeviceErrorEventHandler(OnVPNError);
                    // Handlers are attached before the sleep and Connect, so events raised during
                    // the connect are delivered to the form.
                    m_objVPNMgr.VPNStateChanged += new ConnectionStateChangeHandler(OnVPNStateChanged);
                    Thread.Sleep(intTimeout);
                    m_objVPNMgr.Connect();
                }
            }
            catch (Exception e)
            {
                GUIContext.AppBugsHandler.Log(e, false);
            }
		}

		/// <summary>
		/// Only asks the current manager to disconnect and keeps the instance. OnVPNDisconnected
		/// then refreshes the indicator, and the next controlVPN call sees IsConnected false and
		/// builds a new manager.
		/// </summary>
		private void disconnectVPN ()
		{
			try
			{
				if ( m_objVPNMgr != null )
                    m_objVPNMgr.Disconnect ();
			}
			catch ( Exception e )
			{
				GUIContext.AppBugsHandler.Log ( e, false );
			}
		}

		/// <summary>
		/// After a connect, the tooltip offers the opposite action, Disconnect VPN, because a click
		/// toggles. Visibility is taken from IsConnected rather than assumed true, since the event
		/// only signals a change.
		/// </summary>
		private void OnVPNConnected ( object sender, EventArgs e )
		{
			if ( m_objVPNMgr != null )
			{
				toolTipMDI.SetToolTip ( indicatorVPN, GUIContext.ActiveLang.getString ( Common.Disconnect ) + " " +
					GUIContext.ActiveLang.getString ( Common.VPN ) );
				indicatorVPN.Visible = m_objVPNMgr.IsConnected;
			}
		}

		/// <summary>
		/// Mirrors OnVPNConnected: the tooltip switches back to Connect VPN and visibility again
		/// follows IsConnected.
		/// </summary>
		private void OnVPNDisconnected ( object sender, EventArgs e )
		{
			if ( m_objVPNMgr != null )
			{
				toolTipMDI.SetToolTip ( indicatorVPN, GUIContext.ActiveLang.getString ( Common.Connect ) + " " +
					GUIContext.ActiveLang.getString ( Common.VPN ) );
				indicatorVPN.Visible = m_objVPNMgr.IsConnected;
			}
		}

		/// <summary>
		/// Any VPN error hides the indicator. The error code and message are not used here.
		/// </summary>
		private void OnVPNError ( int ErrorCode, string ErrorMsg )
		{
			if ( m_objVPNMgr != null )
				indicatorVPN.Visible = false;
		}
		#endregion

		#region Built-in functions
        /// <summary>
        /// Records the start of a network session both locally and at the session web service, and
        /// swallows every exception into the log. If ActiveDevice is null, or its Bearer is not a
        /// TypeOfNetwork name, the lookup at the start throws and nothing is recorded. The local
        /// GUISessionLog and the outgoing SessionBeginData share the same start time, home network
        /// and profile fields. The roaming state is decided by bearer, and a UMTS flag set for some
        /// cards changes the network type sent to the service.
        /// </summary>
        private void logSessionBeginning()
        {
            try
            {
                if (GUIContext.GUINetSessions != null)
                {
                    // Selects the per-network log collection by parsing the active bearer
                    // case-insensitively into TypeOfNetwork; a bearer of "GPRS", for example,
                    // picks the GPRS entry.
                    GUISessionLogsData objSessionLogData = GUIContext.GUINetSessions[(ZMSessionService.TypeOfNetwork)Enum.Parse(typeof(ZMSessionService.TypeOfNetwork), GUIContext.AppConManager.ActiveDevice.Bearer, true)];
                    
                    // The record is added under NewKey and then read back through LastKey, so this
                    // relies on LastKey naming the entry just added.
                    objSessionLogData.Sessions.Add(objSessionLogData.Sessions.NewKey, new GUISessionLog());
                    GUISessionLog objSessionLog = objSessionLogData.Sessions[objSessionLogData.Sessions.LastKey];
                    objSessionLog.BeganOn = DateTime.Now;

                    Device objGPRS = GUIFuncLib.getDevWrapper("GPRS");
                    objSessionLog.HomeNetwork = objGPRS == null ? "" : SearchNetwork.GetNetworkName(((INetworkSelection)objGPRS).ActiveNetwork, false);

                    ZMSessionClient objSessionClient = ZMSessionClient.SessionClient;
                    // The session client is a shared instance; its service URL is refreshed from
                    // the stored KeySessionURL on every session start.
                    objSessionClient.WebServiceURL = AppData.readKey("KeySessionURL");

                    ZMSessionService.SessionBeginData objSessData = new ZMSessionService.SessionBeginData();
                    // The alternate key, machine hash and product key all come from AppData, so
                    // the service sees the values currently stored for this installation.
                    objSessData.AlternateKey = AppData.readKey("KeyAltKey");

                    //added for bugid 12966 -- to log the home network
                    objSessData.HomeNetwork = objSessionLog.HomeNetwork;

                    objSessData.MachineHash = AppData.readKey("KeyMachineHashKey");
                    objSessData.NetworkType = objSessionLogData.NetworkType;
                    objSessData.ProductKey = AppData.readKey("KeyProductKey");

                    objSessData.Profile = new ZMSessionService.SessionProfile();
                    // Fills the outgoing profile and the local IsRoaming flag by reference; for
                    // bearers other than GPRS, UMTS, DIALUP and LAN, this is the roaming value
                    // that gets sent.
                    getProfileOfSession(ref objSessData.Profile, ref objSessionLog.IsRoaming);

                    //Update local GUI Net Sessions
                    objSessionLog.Profile = new GUISessionProfile();
                    // Only Domain, Phone and Network are copied into the local profile, so the
                    // local record holds just those three fields of what is sent.
                    objSessionLog.Profile.Domain = objSessData.Profile.Domain;
                    objSessionLog.Profile.Phone = objSessData.Profile.Phone;
                    objSessionLog.Profile.Network = objSessData.Profile.Network;

                    // Reuses the local BeganOn instead of reading the clock again, so both records
                    // carry the identical start time.
                    objSessData.SessionBeganOn = objSessionLog.BeganOn;
                    objSessData.VolumeUnit = objSessionLogData.VolumeUnit;

                    // These comparisons are case-sensitive, unlike the bearer parse above, so a
                    // bearer such as "Gprs" skips the GPRS roaming check and keeps the
                    // profile-derived value.
                    if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS" ||
                        GUIContext.AppConManager.ActiveDevice.Bearer == "UMTS" ||
                        GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP" ||
                        GUIContext.AppConManager.ActiveDevice.Bearer == "LAN")
                    {
                        Device objDevice;

                        // Roaming for these bearers is read from the GPRS device wrapper:
                        // RoamingType 1 sets roaming true in both records, and any other value
                        // sets it false, overriding what getProfileOfSession produced. With no
                        // GPRS wrapper, the local flag keeps the profile value.
                        objDevice = GUIFuncLib.getDevWrapper("GPRS");
                        if (objDevice != null)
                            objSessionLog.IsRoaming = objSessData.IsRoaming = ((IGPRSNetworkStats)objDevice).RoamingType == 1;
                    }
                    else
                        objSessData.IsRoaming = objSessionLog.IsRoaming;

                    // The handler is attached only while the shared client reports no handlers, so
                    // repeated session starts do not add duplicate subscriptions.
                    if (objSessionClient.EventHandlers == 0)
                    {
                        objSessionClient.SessionBeginningLogged += new SessionBeginLogHandler(OnSessionBeginningLogged);
                    }

                    if (IsNovatelCard())
                    {
                        if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS" || GUIContext.AppConManager.ActiveDevice.Bearer == "UMTS")
                        {
                            // For GPRS or UMTS on a card that passes IsNovatelCard, a UMTS_Attached status
                            // marks the local record as UMTS. That flag is later used to override
                            // the network type sent to the service.
                            if (((IGPRSNetworkStats)GUIContext.AppConManager.ActiveDevice).GPRSStatus ==
                                GSM_GPRS_Status.UMTS_Attached)
                                objSessionLog.IsUMTS = true;
                        }
                    }

                    UnsentSessionLogs objUnsent = new UnsentSessionLogs(checkForUnsentLogs);
                    // The unsent-log check runs asynchronously on a pool thread through the
                    // delegate's BeginInvoke, with this session's record as its argument, so the
                    // send below does not wait for it.
                    objUnsent.BeginInvoke(objSessionLog, null, null);

                    GUIContext.AppBugsHandler.TraceMessage("FrmMDI logSessionBeginning", "Sending beginning of session log for current session...");

                    // The UMTS override is applied only to the outgoing data and only after the
                    // unsent-log check has been started; the local collection stays the one chosen
                    // by the bearer.
                    if (objSessionLog.IsUMTS)
                        objSessData.NetworkType = ZMSessionService.TypeOfNetwork.Umts;

                    objSessionClient.BeginSessionData(objSessData);

                    // BeginSessionData does not throw its failures here; they are read from
                    // LastException afterwards, and only the message is logged.
                    if (objSessionClient.LastException != null)
                        GUIContext.AppBugsHandler.Log("FrmMDI logSessionBeginning", "Session begin log exception: " + objSessionClient.LastException.Message);
                }
            }
            catch (Exception e)
            {
                GUIContext.AppBugsHandler.Log(e, false);
            }
		}
		#endregion
	}
}
