/*
 * Acts as the application context and the shared hub for the whole GUI. The static constructor
 * sets up security, toolkit preferences, logging, the data file, the edition and culture, and
 * starts an asynchronous skin load. Main then enforces a single instance, the /START argument, the
 * machine hash, trial expiry and an optional login before it runs the context. Background
 * delegates fill the Wi-Fi lookup lists from the binary database and close it once all six lookups
 * have ended. Closing the main form runs terminateApp, which frees resources, swaps the services
 * back and records a clean shutdown.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Configuration;
using System.Security;
using System.Timers;
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Forms;
using System.ServiceProcess;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Security;
using WiFiDBUtil;
namespace GallaRia.DotNet.Safari.GUI
	{
	/// <summary>
	/// Instances only own the splash and main forms during Application.Run; almost all state is
	/// static so that other forms reach it through the internal properties.
	/// </summary>
	public class GUIContext : ApplicationContext
		{private const bool BLN_ENCRYPTED = true;
		private FrmSplash m_objFrmSplash;
		/// <summary>
		/// When set, closing the splash no longer shows the main form.
		/// </summary>
		private static bool m_blnTerminating = false;
		private static FrmMDI m_objFrmMain;
		private static SkinResources m_objSkinRes;
		private static LanguageManager m_objLangMgr;
		private static Preferences m_objPrefs;
		private static ToolkitPreferences m_objTPrefs;
		private static ConnectionManager m_objConMgr;
		private static ActiveStatus m_objStatus;
		private static BugsHandler m_objBugHandler;
		private static CriticalMsgStatus m_enCritStatus = CriticalMsgStatus.None;
		private static bool m_blnIsTrial;
		private static bool m_blnIsActivated;
		/// <summary>
		/// Written by the expiry dialog's button handlers; Main spins on DoEvents until this leaves
		/// None.
		/// </summary>
		private static TrialExpiryStatus m_enTrialStatus;
		/// <summary>
		/// Kept in a field so that endOfLoadingSkin can call EndInvoke on the same delegate that
		/// started loadSkin.
		/// </summary>
		private static AsnycProcDelegate m_objDelegate;
		private static ZMEdition m_enEdition;
		private static OEMCard m_enOEMCard;
		/// <summary>
		/// Null while the Wi-Fi database is closed; OpenWiFiDB loads only when this is null, and
		/// CloseWiFiDB resets it.
		/// </summary>
		private static BinaryDataTable m_objBDT;
		private static bool m_blnSearchContinue;
		private static WiFiUniqueValuesType m_objUValues; // Unique values for search
		private static NetworkSessions m_objSessions;
	    /// <summary>
	    /// SetWiFiProviders also stops saving once this many checked entries have been stored.
	    /// </summary>
	    public const int INT_MAX_PROVIDERS = 10; // Max wifi providers to display
		/// <summary>
		/// CheckExpiry warns when the remaining trial span is at most this many days: 5.5 days left
		/// shows the count message, while 0.8 days shows the next-twenty-four-hours message.
		/// </summary>
		private const int INT_TRIAL_REMINDER_PERIOD = 7; // days
        // variable to indicate whether wifi search is on or not
		private static bool m_blnInWiFiSearch;
		#region "Constructors"
		/// <summary>
		/// Runs once before Main, the first static member used. The order matters: later steps log
		/// through the bug handler and read AppData, and the skin load started at the end is
		/// awaited by the instance constructor and by the login path.
		/// </summary>
		static GUIContext()
			{// Initialize security prerequisites
			// Security keys are set here, before any encrypted preferences, logs or data file are
			// read below.
			initSecurity();
			// initialize toolkit preferences
			ToolkitPreferences.EncryptPreferences = GUIContext.BLN_ENCRYPTED;
			GUIContext.m_objTPrefs = ToolkitPreferences.loadPreferences(Application.StartupPath);
			// computing the current log file name
			string strCurLogFile = "";
            // With logging off the file name stays empty, so LogFilePath ends at the logs folder
            // with a trailing backslash.
            if (GUIContext.m_objTPrefs.EnableLog)
                strCurLogFile = GUIFuncLib.getLogFileName(GUIContext.m_objTPrefs.LogFrequency, DateTime.Now);
			// initializing bugs handler
			BugsHandler.LogFilePath = Application.StartupPath + "\\"
									  + ConfigurationSettings.AppSettings["FolderLogs"].ToString()
									  + "\\" + strCurLogFile;
            BugsHandler.EncryptLogs = GUIContext.BLN_ENCRYPTED;
			BugsHandler.DebugTrace = false;
			BugsHandler.LogEnabled = GUIContext.m_objTPrefs.EnableLog;
			// The handler is fetched only after all of its static settings have been assigned.
			GUIContext.m_objBugHandler = BugsHandler.getHandler();
			// Read the application data structure
			AppData.EncryptAppData = true;
            // AppData is a shared static store; every later readKey or writeKey in this class goes
            // through the file opened here.
            AppData.openDataFile(Path.Combine(Application.StartupPath, "AppData.xml"));
			// make clean shutdown flag to false
			AppData.writeKey("FlagCleanShutdown", "False");
			AppData.saveDataFile();
			// get the edition is being used currently
			GUIContext.m_enEdition = (ZMEdition)Enum.Parse(typeof(ZMEdition), AppData.readKey("KeyZMEdition"));
			GUIContext.m_enOEMCard = (OEMCard)Enum.Parse(typeof(OEMCard), AppData.readKey("KeyOEMCard"));
			// start devs thread
			GUIDevThread.StartDevsThread();
			// start other tasks
			AsnycProcDelegate objDelegate = new AsnycProcDelegate(GUIContext.StartOtherTasks);
			// No callback or EndInvoke is attached, so StartOtherTasks runs on a pool thread
			// alongside the rest of this constructor.
			objDelegate.BeginInvoke(null, null);
			GUIContext.m_objLangMgr = LanguageManager.getLanguageManager();
			// Culture is applied after the language manager exists, because setUICulture writes
			// its SelectedCulture.
			setUICulture();
            GUIContext.m_objBugHandler.Log("GUIContext Constructor",
				"ZM Version: " + GUIFuncLib.getZMVersion());
			// load the skin (async)
			GUIContext.m_objDelegate = new AsnycProcDelegate(loadSkin);
			// The skin loads on a pool thread and endOfLoadingSkin completes it;
			// waitForLoadingSkin polls m_objSkinRes rather than the async result.
			GUIContext.m_objDelegate.BeginInvoke(new AsyncCallback(endOfLoadingSkin), null);
			}

		/// <summary>
		/// Created only by Main once all checks have passed. It waits for the skin, shows the
		/// splash, and creates the main form without showing it; the main form appears when the
		/// splash closes.
		/// </summary>
		private GUIContext()
			{
			Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
			// Throws after about five seconds with no skin, and Main's outer catch then shows that
			// message.
			GUIContext.waitForLoadingSkin();
			// show the splash screen
			GUIContext.m_objBugHandler.TraceMessage("GUIContext", "Loading splash...");
			this.m_objFrmSplash = new FrmSplash();
			this.m_objFrmSplash.StartPosition = FormStartPosition.CenterScreen;
			this.m_objFrmSplash.Closing += new System.ComponentModel.CancelEventHandler(m_frmSplash_Closing);
			this.m_objFrmSplash.Closed += new EventHandler(m_frmSplash_Closed);
			// No MainForm is given to this ApplicationContext, so the message loop ends only
			// through Application.Exit, which terminateApp calls.
			this.m_objFrmSplash.Show();
			// create the main user interface
			GUIContext.m_objBugHandler.TraceMessage("GUIContext", "Initializing main window...");
			GUIContext.m_objFrmMain = new FrmMDI();
			GUIContext.m_objFrmMain.Closing += new System.ComponentModel.CancelEventHandler(m_frmMain_Closing);
			// Closing the main form leads to terminateApp through m_frmMain_Closed.
			GUIContext.m_objFrmMain.Closed += new EventHandler(m_frmMain_Closed);
			}
		#endregion
        #region "Properties"
		internal static NetworkSessions GUINetSessions
			{
			get {return m_objSessions;}
			set {m_objSessions = value;}
			}
		/// <summary>
		/// Null whenever the database is closed, including after the start-up lookups have
		/// finished.
		/// </summary>
		internal static BinaryDataTable WiFiDB
			{
			get {return m_objBDT;}
			}
		internal static WiFiUniqueValuesType WiFiValues
			{
			get {return m_objUValues;}
			set {m_objUValues = value;}
			}
		internal static bool SearchContinue
			{
			get {return m_blnSearchContinue;}
			set {m_blnSearchContinue = value;}
			}
		internal static bool IsWiFiSearchOn
			{
			get {return m_blnInWiFiSearch;}
			set {m_blnInWiFiSearch = value;}
			}
		/// <summary>
		/// Read-only; changes go through ActivateZM, which also persists the flag.
		/// </summary>
		internal static bool IsActivated
			{
			get {return m_blnIsActivated;}
			}
		/// <summary>
		/// Set by CheckExpiry when trial data is found, and cleared by UpgradeTrial.
		/// </summary>
		internal static bool IsTrial
			{
			get {return m_blnIsTrial;}
			}
		internal static CriticalMsgStatus StateOfCriticalMessage
			{
			get {return m_enCritStatus;}
			set {m_enCritStatus = value;}
			}
		internal static bool IsTerminating
			{
			get {return GUIContext.m_blnTerminating;}
			set {GUIContext.m_blnTerminating = value;}
			}
		internal static ZMEdition ZafariEdition
			{
			get {return m_enEdition;}
			}
		internal static OEMCard ZafariOEMCard
			{
			get {return m_enOEMCard;}
			}
		internal static SkinResources ActiveSkin
			{
			get {return GUIContext.m_objSkinRes;}
			}
		internal static LanguageManager ActiveLang
			{
			get {return GUIContext.m_objLangMgr;}
			}
		internal static Preferences AppPreferences
			{
			get {return GUIContext.m_objPrefs;}
			}
		internal static ToolkitPreferences TKitPreferences
			{
			get {return GUIContext.m_objTPrefs;}
			}
		internal static ConnectionManager AppConManager
			{
			get {return GUIContext.m_objConMgr;}
			set {GUIContext.m_objConMgr = value;}
			}
		internal static ActiveStatus AppConStatus
			{
			get {return GUIContext.m_objStatus;}
			set {GUIContext.m_objStatus = value;}
			}
		internal static BugsHandler AppBugsHandler
			{
			get {return GUIContext.m_objBugHandler;}
			}
		/// <summary>
		/// Null after terminateApp disposes the form.
		/// </summary>
		internal static FrmMDI SafariMainForm
			{
			get {return GUIContext.m_objFrmMain;}
			}
		#endregion
		#region "Management functions"
		/// <summary>
		/// Does the reverse of terminateApp's service steps: starts ndisuio, stops WZCSVC and
		/// starts ZPopSrv.
		/// </summary>
		internal static void StartServices()
			{
			// start ndisuio.sys driver with management interface
			AsnycProcDelegate objDelegate = new AsnycProcDelegate(StartNDISUIO);
			// ndisuio is started on a pool thread so that the hidden command's wait does not block
			// the service calls below.
			objDelegate.BeginInvoke(null, null);
			// stop WZCSVC
			GUIContext.m_objBugHandler.Log("GUIContext StartServices", "Stopping WZCSVC...");
			StopService("WZCSVC");
			// start ZPopSrv
			GUIContext.m_objBugHandler.Log("GUIContext StartServices", "Starting ZPopSrv...");
			StartService("ZPopSrv");
			}
		
		/// <summary>
		/// Runs on a pool thread from the static constructor. It loads the lookups, profile and
		/// preference settings, the web service URL and the activation flag, and rolls over the
		/// monthly usage counters.
		/// </summary>
		internal static void StartOtherTasks()
		    {
            // The lookups are skipped only when the edition is OEM and the card is LightSpeed
            // together.
            if (GUIContext.m_enEdition != ZMEdition.OEM
                || GUIContext.m_enOEMCard != OEMCard.LightSpeed)
                {
			    // Get the distinct values from Binary DB for search criteria e.g. for state, postal code and country
    			GUIContext.getWiFiValues();
                }

			// initialize profile admin settings
			ProfilesManager.ProfilesRootPath = Path.Combine(Application.StartupPath,
											   ConfigurationSettings.AppSettings["FolderProfile"].ToString());
			ProfilesManager.Encrypt = true;
			// initialize preferences
			GUIContext.m_objPrefs = Preferences.loadPreferences(Application.StartupPath);
			// provide WS URL to the web service client
			ZMWSClient.WebServiceURL = AppData.readKey("KeyWSURL");
			// set activated flag
			GUIContext.m_blnIsActivated = bool.Parse(AppData.readKey("FlagActivated"));
			// transfer monthly mobile usage
			bool blnMUTransferred = bool.Parse(AppData.readKey("FlagMonUsageTransferred"));
			// On the first of a month the current-month counters become previous-month and reset
			// to 0, once. The flag stops a second run that day from wiping them again, and any
			// later day clears it for the next month. Example: starting on the 1st with KeyCMSent
			// 500 gives KeyPMSent 500, KeyCMSent 0 and the flag True; a run on the 2nd sets the
			// flag back to False.
			if (DateTime.Today.Day == 1)
				{
				if (blnMUTransferred == false)
					{
					AppData.writeKey("KeyPMSent", AppData.readKey("KeyCMSent"));
					AppData.writeKey("KeyPMRecd", AppData.readKey("KeyCMRecd"));
					AppData.writeKey("KeyCMSent", "0");
					AppData.writeKey("KeyCMRecd", "0");
					AppData.writeKey("FlagMonUsageTransferred", "True");
					AppData.saveDataFile();
					}
				}
			else if (DateTime.Today.Day > 1)
				{
				// Only written here, not saved; it reaches disk at a later save of the data file.
				if (blnMUTransferred == true)
					AppData.writeKey("FlagMonUsageTransferred", "False");
				}
			}

		/// <summary>
		/// Blocks its thread until the command exits; a failure to start is only logged.
		/// </summary>
		internal static void StartNDISUIO()
			{
			ProcessStartInfo objPSI = null;
			Process objProc = null;

			try
				{
				// make the process for starting ndisuio
				objPSI = new ProcessStartInfo();
				objPSI.FileName = "CMD.EXE";
				// /C makes CMD exit after the command, so WaitForExit returns.
				objPSI.Arguments = "/C net start ndisuio";
				objPSI.WindowStyle = ProcessWindowStyle.Hidden;
				objPSI.CreateNoWindow = true;
				objProc = new Process();
				objProc.StartInfo = objPSI;
				// start the process
				objProc.Start();
				// wait till the process is done
				objProc.WaitForExit();
				// set all references to null
				objProc = null;
				}
			catch (Exception objEx)
				{
				GUIContext.m_objBugHandler.Log(objEx, false);
				}
			}

		/// <summary>
		/// Every failure, including a missing service, is logged and swallowed, so callers never
		/// see an exception.
		/// </summary>
		internal static void StartService(string strServName)
			{
			ServiceController objSC = new ServiceController();
			try
				{
				// Checking first turns a missing service into a logged ApplicationException that
				// carries the service name.
				if (GUIContext.serviceExists(strServName) == false)
					throw new ApplicationException(strServName + " service does not exist.");
				objSC.ServiceName = strServName;
				GUIContext.m_objBugHandler.Log("GUIContext StopService",
					"Current status of " + strServName + " " + objSC.Status.ToString());
				objSC.Start();
				objSC.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(10000));
				}
			catch (Exception objEx)
				{
				GUIContext.m_objBugHandler.Log(objEx, false);
				}
			finally
				{
				// Dispose runs even when the steps above throw (Mono has no Close for a service controller).
				objSC.Dispose();
				}
			}

		/// <summary>
		/// Same pattern as StartService but waits for Stopped; errors are logged and swallowed.
		/// </summary>
		internal static void StopService(string strServName)
			{
			ServiceController objSC = new ServiceController();
			try
				{
				if (GUIContext.serviceExists(strServName) == false)
					throw new ApplicationException(strServName + " service does not exist.");
				objSC.ServiceName = strServName;
				GUIContext.m_objBugHandler.Log("GUIContext StopService",
					"Current status of " + strServName + " " + objSC.Status.ToString());
				objSC.Stop();
				objSC.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(10000));
				}
			catch (Exception objEx)
				{
				GUIContext.m_objBugHandler.Log(objEx, false);
				}
			finally
				{
				objSC.Dispose();
				}
			}
		
		/// <summary>
		/// Splits the stored SSID list on the ### separator.
		/// </summary>
		internal static string[] GetPrevCons()
			{
			return Regex.Split(AppData.readKey("KeyWiFiLastSSIDs"), "###");
			}

		/// <summary>
		/// SetWiFiProviders ends every entry with ###, so splitting its saved text gives a trailing
		/// empty element: A###B### splits to A, B and an empty string.
		/// </summary>
		internal static string[] GetWiFiProviders()
			{
			// Null when no providers were ever stored, and callers must handle that.
			if (GUIContext.m_objTPrefs.WiFiProviders == null)
				return null;
			return Regex.Split(GUIContext.m_objTPrefs.WiFiProviders, "###");
			}

		/// <summary>
		/// Saves the texts of at most INT_MAX_PROVIDERS checked items, each followed by ###, into
		/// the toolkit preferences; with nothing checked an empty string is saved.
		/// </summary>
		internal static void SetWiFiProviders(CheckedListBox chklstbxProvs)
			{
			// build the providers string from the checked items
			StringBuilder objSB = new StringBuilder();
			CheckedListBox.CheckedItemCollection objItems = chklstbxProvs.CheckedItems;
			if (objItems != null)
				{
				if (objItems.Count > 0)
					{
					int i = 0;
					// CheckedIndices also includes indeterminate items, so the state test below
					// keeps only fully Checked ones, and only those count toward the limit.
					foreach (int indx in chklstbxProvs.CheckedIndices)
						{
						if (i == GUIContext.INT_MAX_PROVIDERS)
							break;
						if (chklstbxProvs.GetItemCheckState(indx) == CheckState.Checked)
							{
							// Items must be FlexListItem, otherwise the cast throws.
							objSB.Append(((FlexListItem)chklstbxProvs.Items[indx]).ItemText).Append("###");
							i++;
							}
						}
					}
				}
			GUIContext.TKitPreferences.WiFiProviders = objSB.ToString();
			}

		/// <summary>
		/// Loads ZM.WDB from the configured locator folder only when no table is open, so repeated
		/// calls are harmless.
		/// </summary>
		internal static void OpenWiFiDB()
			{
			if (GUIContext.m_objBDT == null)
				{
				GUIContext.AppBugsHandler.Log("GUIContext OpenWiFiDB", "Opening WiFi DB...");
				GUIContext.m_objBDT =
					BinaryDataTable.Load(Path.Combine(Path.Combine(Application.StartupPath,
					ConfigurationSettings.AppSettings["FolderWLanLocator"]), "ZM.WDB"), true);
				}
			}

		/// <summary>
		/// Must be called only while a table is open; the field is cleared so that a later
		/// OpenWiFiDB loads the table again.
		/// </summary>
		internal static void CloseWiFiDB()
			{
			GUIContext.AppBugsHandler.Log("GUIContext CloseWiFiDB", "Closing WiFi DB...");
			GUIContext.m_objBDT.Dispose();
			GUIContext.m_objBDT = null;
			}
		
		/// <summary>
		/// Has the same effect as UpgradeTrial, a one-year term.
		/// </summary>
		internal static void RegisterViaCD()
			{// trial version
			UpgradeTrial();
			}

		/// <summary>
		/// Persists the flag before updating memory, so StartOtherTasks reads True on the next
		/// start.
		/// </summary>
		internal static void ActivateZM()
			{
			AppData.writeKey("FlagActivated", "True");
			AppData.saveDataFile();
			m_blnIsActivated = true;
			}
		
		/// <summary>
		/// Writes a 365-day span in KeyDT and an end date one year from today in KeyET, sets
		/// registration type 1 and saves. Later runs of CheckExpiry take the KeyDT branch.
		/// </summary>
		internal static void UpgradeTrial()
			{
			// 365 days is 365 × 864,000,000,000 ticks, which is 315,360,000,000,000,000 ticks
			// stored as text.
			TimeSpan objSpan = new TimeSpan(365, 0, 0, 0, 0);
			AppData.writeKey("KeyDT", objSpan.Ticks.ToString());
			AppData.writeKey("KeyET", DateTime.Today.AddYears(1).Ticks.ToString());
			// set the registration type
			AppData.writeKey("KeyRegType", "1");
			AppData.saveDataFile();
			m_blnIsTrial = false;
			}

		/// <summary>
		/// The single shutdown path. It stops threads, clears the lookup lists, frees the database,
		/// skin and main form, stops status and devices, swaps the services back and marks a clean
		/// shutdown. The finally block always calls Application.Exit, and any exception is rethrown
		/// after that.
		/// </summary>
		internal static void terminateApp()
			{
            try
			    {
			    // stop the devs pinging thread
			    if (GUIDevThread.IsThreadRunning)
				    GUIDevThread.StopDevsThread();
			    // clean up the unique value lists
			    if (m_objUValues != null)
				    {
				    m_objUValues.States.Clear();
				    m_objUValues.LocTypes.Clear();
				    m_objUValues.Cities.Clear();
				    m_objUValues.Countries.Clear();
				    m_objUValues.Locations.Clear();
				    m_objUValues.Providers.Clear();
				    }
			    // unload the WiFi search file
			    SearchNetwork.UnloadNetworkFile();
			    // unload the binary db
			    if (m_objBDT != null)
				    m_objBDT.Dispose();
			    // unload the skin resources
			    if (GUIContext.m_objSkinRes != null)
				    GUIContext.m_objSkinRes.disposeSkin();
			    // destroy the main user interface
			    if (GUIContext.m_objFrmMain != null)
				    {
				    GUIContext.m_objFrmMain.Dispose();
				    GUIContext.m_objFrmMain = null;
				    }
			    // stop the status update thread
			    if (GUIContext.m_objStatus.HasStarted)
				    {
            	    GUIContext.m_objBugHandler.Log("GUIContext terminateApp", "Suspending active status thread...");
				    GUIContext.m_objStatus.Suspend();
            	    GUIContext.m_objBugHandler.Log("GUIContext terminateApp", "Stopping active status thread...");
				    GUIContext.m_objStatus.FullStop();
				    }
			    // stop all the devices opened
			    if (GUIContext.m_objConMgr != null)
				    {
				    if (GUIContext.AppConManager.DeviceWrappers != null)
					    {
                	    GUIContext.m_objBugHandler.Log("GUIContext terminateApp", "Deinitializing device(s)...");
					    // Each wrapper is looked up by key and cast to Device; null entries are
					    // skipped.
					    foreach (string strName in GUIContext.AppConManager.DeviceWrappers.Keys)
						    {
                	        GUIContext.m_objBugHandler.Log("GUIContext terminateApp",
								"Deinitializing device(s) of " + strName + "...");
						    Device objDevice =
								(Device)GUIContext.AppConManager.DeviceWrappers[strName];
						    if (objDevice != null)
								objDevice.DeInitializeDevice();
						    }
                	    GUIContext.m_objBugHandler.Log("GUIContext terminateApp", "Device(s) deinitialized.");
					    }
				    }
			    // stop the popup service
			    try
				    {
                	GUIContext.m_objBugHandler.Log("GUIContext terminateApp", "Stopping ZPopSrv...");
				    GUIContext.StopService("ZPopSrv");
				    }
			    catch (Exception objEx)
				    {
				    GUIContext.m_objBugHandler.Log(objEx, false);
				    }
			    try
				    {
				    // start Wireless Zero Configuration service
                	GUIContext.m_objBugHandler.Log("GUIContext terminateApp", "Starting WZCSVC...");
				    GUIContext.StartService("WZCSVC");
				    }
			    catch (Exception objEx)
				    {
				    GUIContext.m_objBugHandler.Log(objEx, false);
				    }
                GUIContext.m_objBugHandler.Log("GUIContext terminateApp", "Closing Zafari...");
			    // denote a clean shutdown then save the data file
			    AppData.writeKey("FlagCleanShutdown", "True");
			    AppData.closeDataFile();
                }
                catch (Exception) { throw; }
            finally { Application.Exit(); }
			}

		/// <summary>
		/// Returns true when the app may run and false when the trial is over. A first run stores
		/// KeyST and KeyCT and passes. After that, a KeyDT span marks a trial that expires at zero
		/// or below. Without KeyDT, the clock must be past KeyCT: a KeyET date before today expires
		/// the trial, and with no KeyET KeyCT is just refreshed.
		/// </summary>
		internal static bool CheckExpiry()
			{
			bool blnAppNotActivated = true;
			string strCT = "";
			// checking expiry of varsion when version started
			if (AppData.readKey("KeyST").Trim() == "")
				{
				// set start time if it is not set
				AppData.writeKey("KeyST", DateTime.Now.Ticks.ToString());
				AppData.writeKey("KeyCT", DateTime.Now.Ticks.ToString());
				}
			else
				{
				strCT = AppData.readKey("KeyCT");
					if (AppData.readKey("KeyDT") != string.Empty)
						{// timed activation data present => trial version
						GUIContext.m_blnIsTrial = true;
						// check expiry of trial
						if (long.Parse(AppData.readKey("KeyDT")) <= 0)
							blnAppNotActivated = false;
						else
							{
							// KeyDT holds a tick count. For example, 3 days is 2,592,000,000,000
							// ticks, so TotalDays is 3, which is over 1 but within 7, and the
							// reminder shows 3.
							TimeSpan objSpan = new TimeSpan(long.Parse(AppData.readKey("KeyDT")));
							if (objSpan.TotalDays <= 1)
								DisplayMessage.Show(GUIContext.ActiveLang.getString(
									Common.TrialWillExpireNextTwentyFour), GUIContext.ActiveLang.getString(Common.Zafari));
							else if (objSpan.TotalDays <= GUIContext.INT_TRIAL_REMINDER_PERIOD)
								DisplayMessage.Show(GUIContext.ActiveLang.getString(
									Common.TrialWillExpire).Replace("~N~",
									Math.Round(objSpan.TotalDays, 2).ToString()), GUIContext.ActiveLang.getString(Common.Zafari));
							}
						}
					else if (DateTime.Now.Ticks > long.Parse(strCT))
						{// date only trial
						// Reached only when the current time is after the stored KeyCT.
						if (AppData.readKey("KeyET") != string.Empty)
							{// date activation data present
							GUIContext.m_blnIsTrial = true;
							// Expires once today is after the stored date; the end day itself
							// still passes.
							if (DateTime.Today > new DateTime(long.Parse(AppData.readKey("KeyET"))))
								blnAppNotActivated = false;
							}
						else
							{
							// Non-trial runs move KeyCT forward to now, so the next start compares
							// against this time.
							AppData.writeKey("KeyCT", DateTime.Now.Ticks.ToString());
							}
						}
					else
						{
						// The current time is at or before the stored KeyCT, for example after the
						// clock was moved back, so the check fails.
						blnAppNotActivated = false;
						}
				// save all data
				AppData.saveDataFile();
				}
			// return to main
			return blnAppNotActivated;
			}
		#endregion
		#region "Event handlers"

		/// <summary>
		/// Opens the buy page with the user email appended, then sets a status that makes Main
		/// return without starting.
		/// </summary>
		private static void OnBuyNowClick(Object sender, System.EventArgs e)
			{
			Process.Start("Iexplore.exe", AppData.readKey("KeyBuyURL")
										  + AppData.readKey("KeyUserEmail"));
			GUIContext.m_enTrialStatus = TrialExpiryStatus.OnlinePurchaseBegan;
			}

		/// <summary>
		/// Calls the web service with the product key and extends the term locally only if that
		/// call does not throw; any exception becomes TrialUpgradeFailure.
		/// </summary>
		private static void OnUpgradeTrialClick(Object sender, System.EventArgs e)
			{
			try
				{
				ZMWSClient.UpgradeTrial(AppData.readKey("KeyProductKey"));
				UpgradeTrial();
				GUIContext.m_enTrialStatus = TrialExpiryStatus.TrialUpgradeSuccess;
				}
			catch (Exception)
				{
				GUIContext.m_enTrialStatus = TrialExpiryStatus.TrialUpgradeFailure;
				}
			}

		/// <summary>
		/// Any status other than None releases Main's wait loop; this one ends start-up.
		/// </summary>
		private static void OnCancelClick(Object sender, System.EventArgs e)
			{
			GUIContext.m_enTrialStatus = TrialExpiryStatus.OperationCancelled;
			}

		private void Application_ApplicationExit(object sender, EventArgs e)
			{
			}
		#endregion
		#region "Splash screen handlers"
		private void m_frmSplash_Closing(object sender, System.ComponentModel.CancelEventArgs e)
			{
			}

		/// <summary>
		/// Shows the main form when the splash closes, unless shutdown has already begun.
		/// </summary>
		private void m_frmSplash_Closed(object sender, System.EventArgs e)
			{
			if (GUIContext.m_blnTerminating == false)
				{
				if (m_objFrmMain != null)
					{
					m_objFrmMain.StartPosition = FormStartPosition.CenterScreen;
					m_objFrmMain.Show();
					}
				}
			}
		#endregion
		#region "Main user intreface handlers"
		private void m_frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
			{
			}

		/// <summary>
		/// The null check stops a second terminateApp once that method has cleared the field.
		/// </summary>
		private void m_frmMain_Closed(object sender, System.EventArgs e)
			{
			if (m_objFrmMain != null)
                GUIContext.terminateApp();
			}
		#endregion
		#region "Helper functions"

		/// <summary>
		/// Compares service names case-insensitively after trimming; enumeration errors are logged
		/// and read as not found.
		/// </summary>
		private static bool serviceExists(string strServName)
			{
			bool blnRet = false;
			try
				{
				ServiceController[] arrServCont = ServiceController.GetServices();
				foreach (ServiceController objServCont in arrServCont)
					if (objServCont.ServiceName.ToUpper().Trim() == strServName.ToUpper().Trim())
						{
						blnRet = true;
						break;
						}
				}
			catch (Exception objEx)
				{
				GUIContext.m_objBugHandler.Log(objEx, false);
				}
			return blnRet;
			}

		/// <summary>
		/// Opens the database, sets MaxCallers to 6 and starts six getDistinctValues calls on pool
		/// threads. Each call passes its own delegate as state, so the callback can finish it. The
		/// out variables here receive nothing useful; the results arrive through EndInvoke in
		/// endOfGetWiFiValues.
		/// </summary>
		private static void getWiFiValues()
			{
			// open wifi data source
			OpenWiFiDB();
			// Must equal the number of BeginInvoke calls below, because endOfGetWiFiValues closes
			// the database when CurrentCallers reaches it.
			BinaryDataTable.MaxCallers = 6;
			// call 6 async procs
			m_objUValues = new WiFiUniqueValuesType();
			// A fresh delegate is used for each call, and each is passed as AsyncState so that the
			// callback ends the one that began it.
			WiFiAsyncProcDelegate objDelg = new WiFiAsyncProcDelegate(WiFiDBUtil.BinaryDataTable.getDistinctValues);
			string strColName = "";
			string strCriteria = "";
			string strPrefix = "";
			// get states
			try
				{objDelg.BeginInvoke(GUIContext.WiFiDB, "strState", "strCountry", "",
										out strColName, out strCriteria, out strPrefix,
										new AsyncCallback(GUIContext.endOfGetWiFiValues), objDelg);
				}
			catch (Exception objEx)
				{throw objEx;}
			// get locations
			objDelg = new WiFiAsyncProcDelegate(WiFiDBUtil.BinaryDataTable.getDistinctValues);
			// The second argument names the column whose distinct values are wanted; the callback
			// routes results by this name, so it must match one of its cases.
			try
				{objDelg.BeginInvoke(GUIContext.WiFiDB, "strLocation", "strLocation", "",
										out strColName, out strCriteria, out strPrefix,
										new AsyncCallback(GUIContext.endOfGetWiFiValues), objDelg);
				}
			catch (Exception objEx)
				{throw objEx;}
			// get cities
			objDelg = new WiFiAsyncProcDelegate(WiFiDBUtil.BinaryDataTable.getDistinctValues);
			try
				{objDelg.BeginInvoke(GUIContext.WiFiDB, "strCity", "strCountry", "",
										out strColName, out strCriteria, out strPrefix,
										new AsyncCallback(GUIContext.endOfGetWiFiValues), objDelg);
				}
			catch (Exception objEx)
				{throw objEx;}
			// get countries
			objDelg = new WiFiAsyncProcDelegate(WiFiDBUtil.BinaryDataTable.getDistinctValues);
			try
				{objDelg.BeginInvoke(GUIContext.WiFiDB, "strCountryName", "strCountry", "",
										out strColName, out strCriteria, out strPrefix,
										new AsyncCallback(GUIContext.endOfGetWiFiValues), objDelg);
				}
			catch (Exception objEx)
				{throw objEx;}
			// get providers
			objDelg = new WiFiAsyncProcDelegate(WiFiDBUtil.BinaryDataTable.getDistinctValues);
			try
				{objDelg.BeginInvoke(GUIContext.WiFiDB, "strProvider", "strCountry", "",
										out strColName, out strCriteria, out strPrefix,
										new AsyncCallback(GUIContext.endOfGetWiFiValues), objDelg);
				}
			catch (Exception objEx)
				{throw objEx;}
			// get location types
			objDelg = new WiFiAsyncProcDelegate(WiFiDBUtil.BinaryDataTable.getDistinctValues);
			try
				{objDelg.BeginInvoke(GUIContext.WiFiDB, "LocType", "LocType", "",
										out strColName, out strCriteria, out strPrefix,
										new AsyncCallback(GUIContext.endOfGetWiFiValues), objDelg);
				}
			catch (Exception objEx)
				{throw objEx;}
			}

		/// <summary>
		/// Runs on a pool thread for each lookup. It stores the returned Hashtable in the list
		/// named by the column and, on the last lookup, closes the database.
		/// </summary>
		private static void endOfGetWiFiValues(IAsyncResult objResult)
			{
			Hashtable objValues;
			string strColName;
			string strCriteria;
			string strPrefix;
			// get the delegate from the result object
			WiFiAsyncProcDelegate objDelegate = (WiFiAsyncProcDelegate)objResult.AsyncState;
			objValues = objDelegate.EndInvoke(out strColName, out strCriteria, out strPrefix, objResult);
			GUIContext.AppBugsHandler.TraceMessage("GUIContext endOfGetWiFiValues",
				"Retrieved " + objValues.Count.ToString() + " values for " + strColName);
			// An unknown column name matches no case, and its values are dropped.
			switch (strColName)
				{
				case "strCity":
					m_objUValues.Cities = objValues;
					break;
				case "strLocation":
					m_objUValues.Locations = objValues;
					break;
				case "strCountryName":
					m_objUValues.Countries = objValues;
					break;
				case "strState":
					m_objUValues.States = objValues;
					break;
				case "strProvider":
					m_objUValues.Providers = objValues;
					break;
				case "LocType":
					m_objUValues.LocTypes = objValues;
					break;
				}
			// CurrentCallers is kept by BinaryDataTable; when it equals the 6 set in
			// getWiFiValues, this callback closes the database shared by all six lookups. The
			// lock and the MaxCallers test let only one of several callbacks that end together
			// close it (after the close both counts are 0).
			lock (typeof(BinaryDataTable))
			if (BinaryDataTable.MaxCallers != 0 && BinaryDataTable.CurrentCallers == BinaryDataTable.MaxCallers)
				{
				CloseWiFiDB();
				BinaryDataTable.MaxCallers = 0;
				}
			}

		/// <summary>
		/// Reads the skin named by KeyPreferenceSkin under the configured skin folder, then
		/// publishes it in m_objSkinRes, which waitForLoadingSkin polls.
		/// </summary>
		static void loadSkin()
			{
			GUIContext.m_objBugHandler.TraceMessage("GUIContext loadSkin", "Loading skin...");
			// load the default skin
			SkinResources.readSkin(Path.Combine(Path.Combine(Application.StartupPath, ConfigurationSettings.AppSettings["FolderSkin"].ToString()),
				AppData.readKey("KeyPreferenceSkin")));
			// get the skin data
			GUIContext.m_objSkinRes = SkinResources.getSkin();
			}

		/// <summary>
		/// EndInvoke completes the call and rethrows any exception from loadSkin here, on the pool
		/// thread.
		/// </summary>
		static void endOfLoadingSkin(IAsyncResult objResult)
			{
			// signal the end of async process
			GUIContext.m_objDelegate.EndInvoke(objResult);
			GUIContext.m_objBugHandler.TraceMessage("GUIContext endOfLoadingSkin", "Skin loaded.");
			}

		/// <summary>
		/// Returns at once if the skin is already set; otherwise it polls every 100 ms up to 50
		/// times, about five seconds, then throws if no skin has arrived.
		/// </summary>
		static void waitForLoadingSkin()
			{
			int i = 0;
			while (GUIContext.m_objSkinRes == null)
				{
				m_objBugHandler.TraceMessage("GUIContext", "Waiting for skin to be loaded...");
				Thread.Sleep(100);
				i += 1;
				if (i == 50)
					break;
				}
			if (GUIContext.m_objSkinRes == null)
				throw new ApplicationException("Unable to load skin.");
			}

		/// <summary>
		/// Derives a key and IV for SecurityHandler and seeds the security of BinaryDataTable; any
		/// failure writes a trace line and calls Application.Exit.
		/// </summary>
		static void initSecurity()
			{
			try
				{
                byte[] arrChalleng;
                byte[] arrIV = null;

                SecurityHandler.SecurityEncoding = Encoding.UTF8.GetType();
				SecurityHandler.HashEncoding = Encoding.Unicode.GetType();
                // The IV comes back through the out argument, and the key is the return value.
                arrChalleng = SecurityHandler.generateKeyIV_SHA1("<SECURITY_IV_16>", "<SECURITY_SALT>", "<SECURITY_APP_ID>",
                    out arrIV);
                SecurityHandler.SecurityKey = arrChalleng;
                SecurityHandler.InitializationVector = arrIV;
				// set them for wifi db utility
				BinaryDataTable.initSecurity("<SECURITY_IV_16>", "<SECURITY_SALT>", "<SECURITY_APP_ID>");
				}
			catch (Exception)
				{
				System.Diagnostics.Trace.WriteLine("Security error !!!");
				Application.Exit();
				}
			}

		/// <summary>
		/// Applies KeyUserLanguage to the UI culture of the calling thread and to the language
		/// manager; an unknown culture name is logged and the defaults stay.
		/// </summary>
		static void setUICulture()
			{
            GUIContext.m_objBugHandler.Log("GUIContext",
                "Installed culture: " + CultureInfo.CurrentCulture.ToString()
				+ " Selected Culture: " + AppData.readKey("KeyUserLanguage"));
			try
				{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(AppData.readKey("KeyUserLanguage"));
				GUIContext.m_objLangMgr.SelectedCulture = Thread.CurrentThread.CurrentUICulture;
				}
			catch (Exception objEx)
				{
				GUIContext.m_objBugHandler.Log(objEx, false);
				}
			}
		#endregion
		#region "Main - The entry point for the application"
		/// <summary>
		/// Steps run in order: single instance, /START argument, machine hash, trial expiry unless
		/// the edition is OEM with LightSpeed, optional login, then the context. Every exception
		/// ends in one message box.
		/// </summary>
		[STAThread]
		static void Main(string[] strArgs)
			{
			try
                {
                // look for another running instance
                int intIndx = 0;
                // The same-name processes include this one, so the loop looks for any other Id.
                // For example, with [this, other] it stops at index 1, which is below the length
                // of 2, so another instance is reported.
                Process[] arrProcs = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
                if (arrProcs.Length > 0)
                    {
                    for (intIndx = 0; intIndx < arrProcs.Length; intIndx++)
                        if (arrProcs[intIndx].Id != Process.GetCurrentProcess().Id)
                            break;
                    }
                if (intIndx < arrProcs.Length)
                    {
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.InstanceRunning),
                        GUIContext.ActiveLang.getString(Common.Zafari));
                    WIN32_API.SetForegroundWindow(arrProcs[intIndx].MainWindowHandle);
                    return;
                    }
                // check the startup argument
                string[] arrArgs = Environment.GetCommandLineArgs();
                // Argument 0 is the executable path, so the first real argument must be exactly
                // /START.
                if ((arrArgs.Length <= 1) || (arrArgs[1] != "/START"))
                    throw new ApplicationException("ZMIN: Invalid startup of Zafari Mobile.");
				try
				    {
                    // Recomputes the hash from the product key and install tick; a mismatch stops
                    // start-up with a generic message.
                    string strMHK = SecurityHandler.genMachineHash(AppData.readKey("KeyProductKey"), AppData.readKey("KeyInstallTick"));

				    if (strMHK != AppData.readKey("KeyMachineHashKey"))
						throw new ApplicationException("ZMSC: Unknown exception occurred.");
					// check expiry
					if ((GUIContext.ZafariEdition != ZMEdition.OEM)
						|| (GUIContext.ZafariOEMCard != OEMCard.LightSpeed))
					    {
						GUIContext.m_enTrialStatus = TrialExpiryStatus.None;
						if (GUIContext.CheckExpiry() == false)
						    {
							// the version has expired
							ImgButton[] objButtons = new ImgButton[3];
							objButtons[0] = new ImgButton(GUIContext.ActiveLang.getString(Common.BuyNow),
														  GUIContext.ActiveSkin.IMAGES_BUTTON_OFF2,
														  GUIContext.ActiveSkin.IMAGES_BUTTON_ON2);
							objButtons[0].Click += new EventHandler(OnBuyNowClick);
							objButtons[1] = new ImgButton(GUIContext.ActiveLang.getString(Common.Upgrade),
														  GUIContext.ActiveSkin.IMAGES_BUTTON_OFF2,
														  GUIContext.ActiveSkin.IMAGES_BUTTON_ON2);
							objButtons[1].Click += new EventHandler(OnUpgradeTrialClick);
							objButtons[2] = new ImgButton(GUIContext.ActiveLang.getString(Common.Cancel),
														  GUIContext.ActiveSkin.IMAGES_BUTTON_OFF2,
														  GUIContext.ActiveSkin.IMAGES_BUTTON_ON2);
							objButtons[2].Click += new EventHandler(OnCancelClick);
							DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.VersionExpired),
								GUIContext.ActiveLang.getString(Common.ZafariMobileProfessional), objButtons, MessageBoxIcon.Information);
							// wait for the operation to complete
							while (GUIContext.m_enTrialStatus == TrialExpiryStatus.None)
								{
								// Pumps messages so that button clicks can run; the loop spins
								// until a handler changes the status.
								Application.DoEvents();
								}
							// Buy, cancel and a failed upgrade all end start-up; only a successful
							// upgrade continues.
							if ((GUIContext.m_enTrialStatus == TrialExpiryStatus.OnlinePurchaseBegan)
								|| (GUIContext.m_enTrialStatus == TrialExpiryStatus.OperationCancelled))
								return;
							else if (GUIContext.m_enTrialStatus == TrialExpiryStatus.TrialUpgradeFailure)
							    {
								DisplayMessage.Show(GUIContext.ActiveLang.getString(
									Common.TrialUpgradeFailure), GUIContext.ActiveLang.getString(Common.Zafari),
									MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
								}
							else if (GUIContext.m_enTrialStatus == TrialExpiryStatus.TrialUpgradeSuccess)
								DisplayMessage.Show(GUIContext.ActiveLang.getString(
									Common.TrialUpgradeSuccess), GUIContext.ActiveLang.getString(Common.Zafari),
									MessageBoxButtons.OK, MessageBoxIcon.Information);
						    }
					    } 
					// Waits for the skin first, as the constructor does; Cancel returns before the
					// context is built.
					if (bool.Parse(AppData.readKey("FlagUserPassword")))
					    {
						GUIContext.waitForLoadingSkin();
						FrmLogin objFrmLogin = new FrmLogin();
						objFrmLogin.StartPosition = FormStartPosition.CenterScreen;
						DialogResult objDR = objFrmLogin.ShowDialog();
						if (objDR == DialogResult.Cancel)
							return;
					    }
					// create the Zafari Manager
					GUIContext objContext = new GUIContext();
					GUIContext.m_objBugHandler.Log("GUIContext", "Beginning Zafari...");
					// run the main prog
					Application.Run(objContext);
				    }
				catch (Exception)
				    {
					// Rethrown unchanged to the outer catch, which shows the message.
					throw;
				    }
				}
			catch (Exception objEx)
			    {
				// Shows the exception text, for example the ZMIN message when /START is missing.
				MessageBox.Show(objEx.Message, "Zafari Mobile");
			    }
			}
		#endregion
		}
	}
