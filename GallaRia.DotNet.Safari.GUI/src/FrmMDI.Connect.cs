/*
 * Holds the main window's handlers for the GPRS or UMTS, LAN, wireless and ad-hoc paths, system
 * suspend and resume, device removal, per-network session logs and the messaging button strip.
 * Each connect path runs the same sequence: consent and profile checks, the connecting UI state,
 * suspending the shared status monitor, arming the timeout timer and calling the connection
 * manager. Failures return the window to idle. Child screens such as SMS, hotspot search and the
 * wireless scan are swapped through m_objLastMDIClient: the previous one is hidden through
 * hideLastMDIClient, and the new child is wired to the dimension and closing handlers. Session
 * logs live in the shared GUINetSessions object, loaded lazily from an encrypted file beside the
 * executable and saved, and optionally dropped, through saveSessions.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.IO;


//Import references
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.Security.ZMSessionService;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.GUI
{
    public partial class FrmMDI : RoundForm
    {
        #region GPRSCon
        // GPRS connection...
        private void connectGPRS(object objCaller)
        {
            try
            {
                string strConnection = "";
                m_blnInitializing = false;
                // The bearer comes from comparing the button caption with the localized GPRS and
                // UMTS names; a caption matching neither leaves strConnection empty, and that
                // empty bearer is what the profile check and setConnectionValidState then receive.
                if(imgButtonGPRS.Caption == GUIContext.ActiveLang.getString(Common.GPRS))
                    strConnection = "GPRS";
                else if(imgButtonGPRS.Caption == GUIContext.ActiveLang.getString(Common.UMTS))
                    strConnection = "UMTS";
                //Check if user has accepted terms, if not return
                if(!askForConnection())
                    return;
                //Profile check
                if(GUIContext.ZafariEdition==ZMEdition.Standard)
                {
                    // Standard edition checks for a profile selected for the location in
                    // KeyLastLocation, while other editions need a non-empty standard profile for
                    // the bearer.
                    if (!ProfilesManager.getProfilesManager().IsProfileSelected(strConnection,AppData.readKey("KeyLastLocation")))
                    {
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelGPRS_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    if(ProfilesManager.getProfilesManager().getStdProfile(strConnection) == string.Empty)
                    {
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelGPRS_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                //Get connection device
                if(GUIContext.AppConManager.ActiveDevice==null)
                    throw new Exception(GUIContext.ActiveLang.getString(Common.DevNotInitForGPRS));
                //Set graphic items
                GUIContext.AppBugsHandler.Log("FrmMDI GPRSClick", "Setting GUI elements...");
                // The device check above runs before any UI change, so a missing device jumps to
                // the catch while the window is still idle.
                hideLastMDIClient();
                Application.DoEvents();
                drawGPRSConStateChange("Connecting...");
                //Set the image button to null if we invoked this from startup
                if(objCaller!=null)
                {
                    // Only when a button started the attempt: the connect panel is shown, and the
                    // GPRS button is recorded as the last pressed and disabled so it cannot be
                    // pressed again while connecting.
                    this.imgButtonConnect_Click(this.imgButtonConnect, EventArgs.Empty);
                    m_imgButtonLast = imgButtonGPRS;
                    this.imgButtonGPRS.Enabled = false;
                }
                enabledisableMenus(false);
                //Stop Status
                if(GUIContext.AppConStatus.HasStarted)
                {
                    GUIContext.AppBugsHandler.Log("FrmMDI GPRSClick", "Stopping status...");
                    GUIContext.AppConStatus.Suspend();
                }
                GUIContext.AppBugsHandler.Log("FrmMDI GPRSClick", "Setting connection valid state...");
                setConnectionValidState(strConnection);
				
                GUIContext.AppBugsHandler.Log("FrmMDI GPRSClick", "Trying to connect...");
                m_blnForcedTimeout=false;
                // The attempt starts with the forced-timeout flag cleared, and the timer is armed
                // in milliseconds, e.g. a 45-second setting gives 45000 for due time and period.
                m_tmrConTimeout.Change(m_intConTimeout*1000,m_intConTimeout*1000);
                GUIContext.AppConManager.Connect();
            }
            catch(Exception)
            {
                // Change(-1,-1) sets both due time and period to the infinite value, so no timeout
                // fires for an attempt that already failed; abortConnection then receives the
                // localized GPRS error text.
                m_tmrConTimeout.Change(-1,-1);
                drawGPRSConStateChange("");
                enabledisableMenus(true);
                abortConnection(GUIContext.ActiveLang.getString(Common.ErrorInGPRSCon));
                return;
            }
        }
        #endregion
        #region LANCon
        // LAN connection...
        private void connectLan(object objCaller)
        {
            // Same sequence as the dial-up path, keyed on the LAN bearer; unlike connectGPRS it
            // does not check for an active device before connecting.
            try
            {
                //Check if user has accepted terms, if not return
                if(!askForConnection())
                    return;
                //Profile check
                if(GUIContext.ZafariEdition==ZMEdition.Standard)
                {
                    if (!ProfilesManager.getProfilesManager().IsProfileSelected("LAN",AppData.readKey("KeyLastLocation")))
                    {
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelLan_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    if(ProfilesManager.getProfilesManager().getStdProfile("LAN") == string.Empty)
                    {
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelLan_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                //Set GUI elements
                GUIContext.AppBugsHandler.Log("FrmMDI LanClick", "Setting GUI elements...");
                hideLastMDIClient();
                Application.DoEvents();
                drawGPRSConStateChange("Connecting...");
                //Set the image button to null if we invoked this from startup
                if(objCaller!=null)
                {
                    this.imgButtonConnect_Click(this.imgButtonConnect, EventArgs.Empty);
                    m_imgButtonLast = imgButtonLAN;
                    this.imgButtonLAN.Enabled = false;
                }
                enabledisableMenus(false);
                //Stop Status
                if(GUIContext.AppConStatus.HasStarted)
                {
                    GUIContext.AppBugsHandler.Log("FrmMDI LanClick", "Stopping status...");
                    GUIContext.AppConStatus.Suspend();
                }
                GUIContext.AppBugsHandler.Log("FrmMDI LanClick", "Setting connection valid state...");
                setConnectionValidState("LAN");
				
                GUIContext.AppBugsHandler.Log("FrmMDI LanClick", "Trying to connect...");
                m_blnForcedTimeout=false;
                m_tmrConTimeout.Change(m_intConTimeout*1000,m_intConTimeout*1000);
                GUIContext.AppConManager.Connect();
            }
            catch(Exception exc)
            {
                m_tmrConTimeout.Change(-1,-1);
                // Rollback restores the state text and menus, drops any link, re-enables the LAN
                // button only when a button started the attempt, and resumes status monitoring or
                // starts it if it never ran.
                drawGPRSConStateChange("");
                enabledisableMenus(true);
                if(GUIContext.AppConManager.IsInternetConnected())
                    GUIContext.AppConManager.Disconnect();
                if(objCaller!=null)
                    this.imgButtonLAN.Enabled = true;
                if(GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Resume();
                else
                    GUIContext.AppConStatus.Start();
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Lan_Connect_Error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                GUIContext.AppBugsHandler.Log(exc, false);
                return;
            }
        }
        #endregion
        #region WLANCon
        // Wireless LAN... connection
        private void connectWLAN(object objCaller)
        {
            try
            {
                // m_strSSID is emptied at the start of every wireless attempt, including ones that
                // stop at the consent or profile check.
                m_strSSID="";
                //Check if user has accepted terms, if not return
                if(!askForConnection())
                    return;
                //Profile check
                if(GUIContext.ZafariEdition==ZMEdition.Standard)
                {
                    if (!ProfilesManager.getProfilesManager().IsProfileSelected("WLAN",AppData.readKey("KeyLastLocation")))
                    {
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelWLAN_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    if(ProfilesManager.getProfilesManager().getStdProfile("WLAN") == string.Empty)
                    {
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelWLAN_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                //Set GUI elements
                hideLastMDIClient();
                Application.DoEvents();
                // A logged-in administrator gets the scan form instead of an immediate connect, so
                // the connecting text is only drawn for the direct path.
                if(!m_blnAdminLoggedIn)
                {
                    drawGPRSConStateChange("Connecting...");
                }
                //Set the image button to null if we invoked this from startup
                if(objCaller!=null)
                {
                    this.imgButtonConnect_Click(this.imgButtonConnect, EventArgs.Empty);
                }
                enabledisableMenus(false);
                if(objCaller!=null)
                {
                    m_imgButtonLast = imgButtonWLAN;
                    this.imgButtonWLAN.Enabled = false;
                }
                //Stop Status
                if(GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Suspend();
				
                // The administrator path hosts the scan window as the client form and re-enables
                // the WLAN button at once, since no connection is started here; a missing device
                // throws before the form is created.
                if(m_blnAdminLoggedIn)
                {
                    setConnectionValidState("WLAN");
                    hideLastMDIClient();
                    if(GUIContext.AppConManager.ActiveDevice==null)
                        throw new Exception(GUIContext.ActiveLang.getString(Common.DevNotInitForWLAN));
                    frmWLanScan objMDIClient = new frmWLanScan();
                    m_objLastMDIClient = (MDIClientForm) objMDIClient;
                    objMDIClient.MdiParent = this;
                    objMDIClient.GetDimensions += new MDIClientGetDimensionsHandler(OnGetDimensions);
                    objMDIClient.Closing += new CancelEventHandler(OnMDIClientClosing);
                    this.imgButtonWLAN.Enabled = true;
                    objMDIClient.Show();
                    this.flexPanelContainer.Visible = false;
                }
                else
                {
                    // The direct path switches the state text to WLANConnect and connects without
                    // arming the timeout timer.
                    setConnectionValidState("WLAN");
                    drawGPRSConStateChange("WLANConnect");
                    GUIContext.AppConManager.Connect();
                }
            }
            catch(Exception exc)
            {
                drawGPRSConStateChange("");
                enabledisableMenus(true);
                GUIContext.AppBugsHandler.Log(exc, false);
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ErrorWhileConWLAN), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Re-enables the last pressed button and forgets it, so the next connect path
                // records its own.
                if(objCaller!=null)
                {
                    this.m_imgButtonLast.Enabled=true;
                    m_imgButtonLast = null;
                }
                return;
            }
            finally
            {
                // Runs on every exit, including the early returns after the consent and profile
                // checks. Menus are re-enabled, and status monitoring is resumed, or started if it
                // never ran, even when this call did not suspend it.
                enabledisableMenus(true);
                if(GUIContext.AppConStatus!=null)
                    if(GUIContext.AppConStatus.HasStarted)
                        GUIContext.AppConStatus.Resume();
                    else
                        GUIContext.AppConStatus.Start();
            }
        }
        #endregion
        #region WIFICon
        // WIFI connection
        private void connectWIFI()
        {
            try
            {
                // Standard edition allows ad-hoc networks only when the AdHocWiFi preference is
                // on; this return still passes through the finally block, which starts or resumes
                // status monitoring.
                if(GUIContext.ZafariEdition==ZMEdition.Standard && !GUIContext.TKitPreferences.AdHocWiFi)
                {
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AdHoc_Error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // intAdHoc reads 1 only while DoEvents and setConnectionValidState run, and is
                // back to 0 before the scan form is created.
                intAdHoc = 1;
                Application.DoEvents();
                setConnectionValidState("WLAN");
                intAdHoc = 0;
                hideLastMDIClient();
                if(GUIContext.AppConManager.ActiveDevice==null)
                    throw new Exception(GUIContext.ActiveLang.getString(Common.DevNotInitForWLAN));
                // The scan form becomes the current client: m_objLastMDIClient keeps it for the
                // next hideLastMDIClient, OnGetDimensions sizes it, OnMDIClientClosing hears its
                // closing, and the button panel is hidden while it shows.
                frmWLanScan objMDIClient = new frmWLanScan();
                m_objLastMDIClient = (MDIClientForm) objMDIClient;
                objMDIClient.MdiParent = this;
                objMDIClient.GetDimensions += new MDIClientGetDimensionsHandler(OnGetDimensions);
                objMDIClient.Closing += new CancelEventHandler(OnMDIClientClosing);
                objMDIClient.Show();
                this.flexPanelContainer.Visible = false;
            }
            catch(Exception exd)
            {
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ErrorWhileConWLAN), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                GUIContext.AppBugsHandler.Log(exd, false);
                return;
            }
            finally
            {
                if (!GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Start();
                else
                    GUIContext.AppConStatus.Resume();
            }
        }
        #endregion
        #region SMSManager
        // Show SMS Manager
        private void showSMSManager()
        {
            // Uses the same hosting steps as the scan form, and touches no connection state or
            // status monitoring.
            hideLastMDIClient();
            FrmSMS objMDIClient = new FrmSMS();
            m_objLastMDIClient = (MDIClientForm) objMDIClient;
            objMDIClient.MdiParent = this;
            objMDIClient.GetDimensions += new MDIClientGetDimensionsHandler(OnGetDimensions);
            objMDIClient.Closing += new CancelEventHandler(OnMDIClientClosing);
            objMDIClient.Show();
            this.flexPanelContainer.Visible = false;
        }
        #endregion
        #region Suspend/Resume
        private void HandleResumeNConnect()
        {
            try
            {
                // Menus stay disabled through the three-second pause on the calling thread and the
                // device restart; the finally block re-enables them on every exit.
                enabledisableMenus(false);
                Thread.Sleep(3000);
                //Restart devices
                Device objD;
                foreach(string strBearer in GUIContext.AppConManager.DeviceWrappers.Keys)
                {
                    objD = (Device)GUIContext.AppConManager.DeviceWrappers[strBearer];
                    // Only GPRS wrappers with a selected hardware device (index other than -1) are
                    // reinitialized, and StartGPRSInitializing runs once for each such device.
                    if(objD.Bearer=="GPRS" && objD.SelectedHDevIndex!=-1)
                    {
                        objD.InitializeDevice();
                        StartGPRSInitializing();
                    }
                }
                SigStrengthOn();
                flexAnimatorBanner.BeginAnimation();
                // Status is resumed only if it had started; unlike the connect paths, this never
                // starts it.
                if(GUIContext.AppConStatus!=null && GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Resume();
                // Both suspend flags are reset and saved, here and in the catch alike, so the
                // stored data no longer records a suspend after a resume attempt.
                AppData.writeKey("FlagSystemSuspend", "False");
                AppData.writeKey("FlagOnSuspendConnected", "False");
                AppData.saveDataFile();
            }
            catch(Exception resEx)
            {
                GUIContext.AppBugsHandler.Log(resEx, false);
                AppData.writeKey("FlagSystemSuspend", "False");
                AppData.writeKey("FlagOnSuspendConnected", "False");
                AppData.saveDataFile();
            }
            finally
            {
                enabledisableMenus(true);
            }
        }

        private bool HandleSuspendNDisconnect()
        {
            bool blnRet=false;
            try
            {
                // The suspend flag is set first, and FlagOnSuspendConnected records whether a link
                // was up; both reach the file in the saveDataFile call below, before any device is
                // shut down.
                AppData.writeKey("FlagSystemSuspend", "True");
                enabledisableMenus(false);
                if(GUIContext.AppConManager.IsNetworkConnected==true)
                {
                    AppData.writeKey("FlagOnSuspendConnected", "True");
                    Disconnect();
                    // Keeps processing window messages until the manager stops reporting a network
                    // connection, so devices are not touched while the link is still up.
                    while(GUIContext.AppConManager.IsNetworkConnected)
                        Application.DoEvents();
                }
                else
                    AppData.writeKey("FlagOnSuspendConnected", "False");

                AppData.saveDataFile();

                Device objD;
                foreach(string strBearer in GUIContext.AppConManager.DeviceWrappers.Keys)
                {
                    objD = (Device)GUIContext.AppConManager.DeviceWrappers[strBearer];
                    // Only GPRS wrappers that report DeviceInitialized are shut down.
                    if(objD.Bearer=="GPRS" && objD.DeviceInitialized==true)
                        objD.DeInitializeDevice();
                }
                SigStrengthOff();
                flexAnimatorBanner.EndAnimation();
                // On success the menus stay disabled until the finally block of
                // HandleResumeNConnect re-enables them. The catch re-enables them at once and
                // clears both flags, and the false result tells the caller the suspend did not
                // complete.
                blnRet=true;
            }
            catch(Exception suspEx)
            {
                enabledisableMenus(true);
                GUIContext.AppBugsHandler.Log(suspEx, false);
                AppData.writeKey("FlagSystemSuspend", "False");
                AppData.writeKey("FlagOnSuspendConnected", "False");
                AppData.saveDataFile();
                blnRet=false;
            }
            return blnRet;
        }
        #endregion
        #region Devices...

        public void HandleDeviceRemoval()
        {
            try
            {
                // Monitoring is suspended and any link is dropped; nothing here resumes
                // monitoring, and failures are only logged.
                GUIContext.AppConStatus.Suspend();
                if(GUIContext.AppConManager.IsNetworkConnected)
                    GUIContext.AppConManager.Disconnect();
            }
            catch(Exception devremEx)
            {
                GUIContext.AppBugsHandler.Log(devremEx, false);
            }
        }
        #endregion
        #region Session Management
        internal GUISessionLogsData getCurrentSessionData()
        {
            NetworkSessions theSessions;
            GUISessionLogsData objRet=null;
            try
            {
                // Loads the logs if needed, then looks up the entry for the active device's
                // bearer, parsed case-insensitively into TypeOfNetwork (a bearer of "wlan" matches
                // a member named WLAN). A missing device or a bearer with no matching member
                // throws inside the try, so the method logs and returns null.
                loadSessions();
                theSessions = GUIContext.GUINetSessions;
                objRet = theSessions[(TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),GUIContext.AppConManager.ActiveDevice.Bearer,true)];
            }
            catch(Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            return objRet;
        }

        internal void loadSessions()
        {
            // Loading happens only while GUINetSessions is null, so after clearSessions the next
            // call reads the file again; if the load throws, the reference stays null and the next
            // call retries.
            if(GUIContext.GUINetSessions==null)
            {
                try
                {
                    // The file sits beside the executable; when it is absent an empty collection
                    // is used, otherwise it is decrypted with the key and initialization vector
                    // from SecurityHandler.
                    string strPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Sessions.zbn");
                    if (!File.Exists(strPath))
                        GUIContext.GUINetSessions=new NetworkSessions();
                    else
                        GUIContext.GUINetSessions = NetworkSessions.LoadSessions(strPath,true, SecurityHandler.SecurityKey, SecurityHandler.InitializationVector);
                    NetworkSessions theSessions;
                    Hashtable objDevWrappers=GUIContext.AppConManager.DeviceWrappers;
                    // Entries are added for every device wrapper bearer that has no stored
                    // network yet, whatever the number of stored networks.
                    if(objDevWrappers.Count>0)
                    {
                        theSessions = GUIContext.GUINetSessions;
                        foreach(Object objKey in objDevWrappers.Keys)
                            if(!theSessions.Contains((TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),((Device)objDevWrappers[objKey]).Bearer,true)))
                            {
                                theSessions.Add((TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),((Device)objDevWrappers[objKey]).Bearer,true),new GUISessionLogsData());
                                theSessions[(TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),((Device)objDevWrappers[objKey]).Bearer,true)].NetworkType=(TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),((Device)objDevWrappers[objKey]).Bearer,true);
                                // Cellular and dial-up entries count volume in Bytes, LAN and WLAN
                                // in Packets; a bearer outside these five keeps the unit a new
                                // GUISessionLogsData starts with.
                                switch(((Device)objDevWrappers[objKey]).Bearer.ToUpper())
                                {
                                    case "GPRS" :
                                    case "UMTS" :
                                    case "DIALUP" :
                                        theSessions[(TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),((Device)objDevWrappers[objKey]).Bearer,true)].VolumeUnit="Bytes";
                                        break;
                                    case "LAN" :
                                    case "WLAN" :
                                        theSessions[(TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),((Device)objDevWrappers[objKey]).Bearer,true)].VolumeUnit="Packets";
                                        break;
                                }
                                theSessions[(TypeOfNetwork)Enum.Parse(typeof(TypeOfNetwork),((Device)objDevWrappers[objKey]).Bearer,true)].Sessions.RefreshLastKey();
                            }
                    }
                }
                catch(Exception loadex)
                {
                    GUIContext.AppBugsHandler.Log(loadex, false);
                }
            }
        }

        internal void saveSessions(bool blnClear)
        {
            try
            {
                string strPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Sessions.zbn");
                // Nothing is written when no logs are loaded. With blnClear the collection is
                // emptied and dropped under a lock on the collection object, so the next
                // loadSessions reads the saved file back.
                if(GUIContext.GUINetSessions != null)
                {
                    NetworkSessions.SaveSessions(GUIContext.GUINetSessions, strPath,true, SecurityHandler.SecurityKey, SecurityHandler.InitializationVector);
                    if(blnClear)
                        lock(GUIContext.GUINetSessions)
                        {
                            clearSessions();
                        }
                }
            }
            catch(Exception saveex)
            {
                GUIContext.AppBugsHandler.Log(saveex, false);
            }
        }

        /// <summary>
        /// Requires GUINetSessions to be non-null, since Clear is called on it before the shared
        /// reference is set to null; saveSessions checks this before calling.
        /// </summary>
        internal void clearSessions()
        {
            GUIContext.GUINetSessions.Clear();
            GUIContext.GUINetSessions=null;
        }
        #endregion

        /// <summary>
        /// Returns true only outside the OEM edition with the card value tested below, when a GPRS
        /// wrapper exists and has a selected hardware device whose manufacturer text contains the
        /// searched name (case-sensitive). Any exception, such as an index outside DetectedDevices,
        /// is logged and gives false.
        /// </summary>
        internal bool IsNovatelCard()
        {
            Device objD;
            bool blnRet=false;
            try
            {
                if(!(GUIContext.ZafariEdition==ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed))
                {
                    //Get connection device
                    objD = GUIFuncLib.getDevWrapper("GPRS");
                    if (objD !=null && objD.SelectedHDevIndex != -1 && objD.DetectedDevices[objD.SelectedHDevIndex].Manufacturer.IndexOf("Novatel") >= 0)
                        blnRet=true;
                }
            }
            catch(Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            return blnRet;
        }

        #region Wifi Search related code...
        internal void showWiFiSearch(string strLastMode)
        {
            // The search flag is set before the previous client is hidden, and the mode is passed
            // in before Show so the form opens in it.
            GUIContext.IsWiFiSearchOn = true;
            hideLastMDIClient();
            FrmWiFiSearch objMDIClient = new FrmWiFiSearch();
            m_objLastMDIClient = (MDIClientForm) objMDIClient;
            objMDIClient.MdiParent = this;
            objMDIClient.GetDimensions += new MDIClientGetDimensionsHandler(OnGetDimensions);
            objMDIClient.Closing += new CancelEventHandler(OnMDIClientClosing);
            objMDIClient.setSearchMode(strLastMode);
            objMDIClient.Show();
            this.flexPanelContainer.Visible = false;
        }

        internal void showWiFiResults(string strCountry, string strCity, string strZipCode, string strLocation, string strProvider, string strPrevCon, string strLocType)
        {
            GUIContext.IsWiFiSearchOn = true;
            hideLastMDIClient();
            FrmWiFiSearchRes objMDIClient = new FrmWiFiSearchRes();
            // Search parameters reach the results form before it is shown; the rest follows the
            // usual client-form hosting steps.
            objMDIClient.setSearchParams(strCountry,strCity,strZipCode,strLocation,strProvider,strPrevCon,strLocType);
            m_objLastMDIClient = (MDIClientForm) objMDIClient;
            objMDIClient.MdiParent = this;
            objMDIClient.GetDimensions += new MDIClientGetDimensionsHandler(OnGetDimensions);
            objMDIClient.Closing += new CancelEventHandler(OnMDIClientClosing);
            objMDIClient.Show();
            this.flexPanelContainer.Visible = false;
        }
        #endregion

        #region Messaging Management
        internal void setMessagingButtons()
        {
            // Buttons are laid out left to right with MAXSSIDSTORAGE as the gap unit S. The first
            // button sits at S, and each visible button moves the next position on by S + its
            // width + S; with an email button of width W, the SMS button lands at 3S + W.
            int intOffset = 0;
            int intPosition = MAXSSIDSTORAGE;
            // The panel is collapsed to zero first and sized again only at the end, after every
            // button has been placed.
            this.flexPanelSubMessaging.Width = 0;
            imgButtonEmail.AutoSize=true;
            imgButtonEmail.Visible=true;
            imgButtonEmail.Left=intPosition;
            intOffset = intOffset + MAXSSIDSTORAGE + imgButtonEmail.Width+MAXSSIDSTORAGE;
            intPosition = intPosition + MAXSSIDSTORAGE + imgButtonEmail.Width+MAXSSIDSTORAGE;
            imgButtonSMS.AutoSize=true;
            imgButtonSMS.Visible=true;
            imgButtonSMS.Left=intPosition;
            intOffset = intOffset + MAXSSIDSTORAGE + imgButtonSMS.Width+MAXSSIDSTORAGE;
            intPosition = intPosition + MAXSSIDSTORAGE + imgButtonSMS.Width+MAXSSIDSTORAGE;
            // In the OEM edition with this card value the IM button is hidden and takes no space
            // in the row.
            if(GUIContext.ZafariEdition==ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed)
                this.imgButtonIM.Visible = false;
            else
            {
                imgButtonIM.AutoSize=true;
                imgButtonIM.Visible=true;
                imgButtonIM.Left=intPosition;
                intOffset = intOffset + MAXSSIDSTORAGE + imgButtonIM.Width+MAXSSIDSTORAGE;
                intPosition = intPosition + MAXSSIDSTORAGE + imgButtonIM.Width+MAXSSIDSTORAGE;
            }
            // Custom slots 3 to 5 show only when their KeyStdAppCustom key is non-empty; the
            // caption comes from the matching name key with every ">" removed, and a hidden slot
            // adds no width.
            if(AppData.readKey("KeyStdAppCustom3")!=string.Empty)
            {
                imgButtonMMS.AutoSize=true;
                imgButtonMMS.Caption=AppData.readKey("KeyStdAppCustomName3").Replace(">","");
                imgButtonMMS.Visible=true;
                imgButtonMMS.Left=intPosition;
                // For the custom buttons intOffset grows by width + S while intPosition grows by S
                // + width + S; only intPosition decides the final width.
                intOffset = intOffset + imgButtonMMS.Width+MAXSSIDSTORAGE;
                intPosition = intPosition + MAXSSIDSTORAGE + imgButtonMMS.Width+MAXSSIDSTORAGE;
            }
            else
                imgButtonMMS.Visible=false;
            if(AppData.readKey("KeyStdAppCustom4")!=string.Empty)
            {
                imgButtonCustom4.AutoSize=true;
                imgButtonCustom4.Caption=AppData.readKey("KeyStdAppCustomName4").Replace(">","");
                imgButtonCustom4.Visible=true;
                imgButtonCustom4.Left=intPosition;
                intOffset = intOffset + imgButtonCustom4.Width+MAXSSIDSTORAGE;
                intPosition = intPosition + MAXSSIDSTORAGE + imgButtonCustom4.Width+MAXSSIDSTORAGE;
            }
            else
                imgButtonCustom4.Visible=false;
            if(AppData.readKey("KeyStdAppCustom5")!=string.Empty)
            {
                imgButtonCustom5.AutoSize=true;
                imgButtonCustom5.Caption=AppData.readKey("KeyStdAppCustomName5").Replace(">","");
                imgButtonCustom5.Visible=true;
                imgButtonCustom5.Left=intPosition;
                intOffset = intOffset + imgButtonCustom5.Width+MAXSSIDSTORAGE;
                intPosition = intPosition + MAXSSIDSTORAGE + imgButtonCustom5.Width+MAXSSIDSTORAGE;
            }
            else
                imgButtonCustom5.Visible=false;
            // The expression reduces to intPosition, so the panel ends at the running position
            // after the last visible button, which leaves a gap of 2S beyond that button's right
            // edge.
            this.flexPanelSubMessaging.Width = intOffset+(intPosition-intOffset);
        }
        #endregion
    }
}
