/*
 * Manages the usage log of each connection session, the connect and disconnect steps, online
 * activation, and the help and web child windows for the main MDI form. While connected,
 * logSessionTraffic and logSessionApp update the newest session of the active bearer in
 * GUIContext.GUINetSessions. On disconnect, logSessionEnd closes that session, sends it or adds it
 * to the month totals, and saveSessions persists it. checkForUnsentLogs later resends any begin
 * and end records that never reached the session service. The m_blnDisconnecting flag and the
 * network-connected state are shared by all of these and stop any logging in progress once a
 * disconnect starts. TryToActivate retries activation and can be cancelled by Disconnect through
 * objActivationCtrl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.Net;

namespace GallaRia.DotNet.Safari.GUI
{
    /// <summary>
    /// Windows Form FrmMDI
    /// </summary>
    public partial class FrmMDI : RoundForm
    {
        #region GUIRelated_Methods
        #region Logging
        private bool m_blnRetryingUnsentLogs = false;
        /// <summary>
        /// Resends the begin and end records of every stored session except objCurrentSessionLog
        /// that is not yet marked Logged, across every device's bearer. A session whose SessionId
        /// is 0 first gets a begin record, and the returned id is stored on it. It then gets an end
        /// record and is marked Logged. The loop stops as soon as the network drops or a disconnect
        /// starts. If any send fails while still connected, the whole pass runs once more from the
        /// finally block.
        /// </summary>
        private void checkForUnsentLogs(GUISessionLog objCurrentSessionLog)
        {
            GUISessionLogsData objNetSessions;
            GUISessionLog objGUISessionLog;
            GallaRia.DotNet.Safari.Security.ZMSessionClient objSessionClient;
            GallaRia.DotNet.Safari.Security.ZMSessionService.SessionBeginData objSessionBeginData;
            GallaRia.DotNet.Safari.Security.ZMSessionService.SessionEndData objSessionEndData;
            int intSessionLoggingErrs = 0;
            try
            {
                if (GUIContext.GUINetSessions != null)
                {
                    objSessionClient = GallaRia.DotNet.Safari.Security.ZMSessionClient.SessionClient;
                    // The service URL is re-read on every pass, so a changed setting takes effect
                    // on the next resend.
                    objSessionClient.WebServiceURL = AppData.readKey("KeySessionURL");
                    // Walks every registered device and not just the active one, because sessions
                    // made on an earlier bearer can still be unsent.
                    foreach (object objDevKey in GUIContext.AppConManager.DeviceWrappers.Keys)
                    {
                        // This check repeats before each send, so a disconnect that starts partway
                        // through stops the pass between calls to the service.
                        if (GUIContext.AppConManager.IsNetworkConnected == false || m_blnDisconnecting)
                            break;
                        // The device's Bearer string is matched case-insensitively to a
                        // TypeOfNetwork name, so "wlan" and "WLAN" both work. A bearer with no
                        // matching name throws and ends the whole pass through the outer catch.
                        // That throw counts as an error and triggers the retry.
                        objNetSessions = GUIContext.GUINetSessions[(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork)Enum.Parse(typeof(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork), ((GallaRia.DotNet.Safari.Management.Device)GUIContext.AppConManager.DeviceWrappers[objDevKey]).Bearer, true)];
                        if (objNetSessions != null)
                        {
                            GUIContext.AppBugsHandler.TraceMessage("FrmMDI checkForUnsentLogs", "Checking for bearer: " + objNetSessions.NetworkType.ToString());
                            GUIContext.AppBugsHandler.TraceMessage("FrmMDI checkForUnsentLogs", "Sessions found: " + objNetSessions.Sessions.Count.ToString());
                            int intSessionKey;
                            foreach (object objKey in objNetSessions.Sessions.Keys)
                            {
                                objSessionBeginData = new GallaRia.DotNet.Safari.Security.ZMSessionService.SessionBeginData();
                                objSessionEndData = new GallaRia.DotNet.Safari.Security.ZMSessionService.SessionEndData();
                                intSessionKey = (int)objKey;
                                objGUISessionLog = objNetSessions.Sessions[intSessionKey];
                                if (GUIContext.AppConManager.IsNetworkConnected == false || m_blnDisconnecting)
                                    break;
                                // The current session is skipped by reference, so a session that
                                // is still running is never closed on the service before it really
                                // ends.
                                if (objGUISessionLog != null && objGUISessionLog != objCurrentSessionLog && objGUISessionLog.Logged == false)
                                {
                                    try
                                    {
                                        // An id of 0 means the service never acknowledged the
                                        // beginning of this session, so the begin record must be
                                        // sent before any end record.
                                        if (objGUISessionLog.SessionId == 0)
                                        {
                                            GUIContext.AppBugsHandler.Log("FrmMDI checkForUnsentLogs", "Sending session begin log...");
                                            objSessionBeginData.AlternateKey = AppData.readKey("KeyAltKey");
                                            objSessionBeginData.HomeNetwork = objGUISessionLog.HomeNetwork;
                                            objSessionBeginData.MachineHash = AppData.readKey("KeyMachineHashKey");
                                            objSessionBeginData.NetworkType = objNetSessions.NetworkType;
                                            objSessionBeginData.ProductKey = AppData.readKey("KeyProductKey");
                                            // A new empty profile is always sent. It is filled in
                                            // only when the stored session has one, so a session
                                            // without a profile still gets a begin record.
                                            objSessionBeginData.Profile = new GallaRia.DotNet.Safari.Security.ZMSessionService.SessionProfile();
                                            if (objGUISessionLog.Profile != null)
                                            {
                                                objSessionBeginData.Profile.Domain = objGUISessionLog.Profile.Domain;
                                                objSessionBeginData.Profile.Phone = objGUISessionLog.Profile.Phone;
                                                objSessionBeginData.Profile.Network = objGUISessionLog.Profile.Network;
                                            }
                                            objSessionBeginData.SessionBeganOn = objGUISessionLog.BeganOn;
                                            objSessionBeginData.VolumeUnit = objNetSessions.VolumeUnit;
                                            objSessionBeginData.IsRoaming = objGUISessionLog.IsRoaming;
                                            // A session flagged as UMTS is reported as UMTS, even
                                            // when it is stored under a different bearer's data.
                                            if (objGUISessionLog.IsUMTS == true)
                                                objSessionBeginData.NetworkType = GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork.Umts;
                                            objGUISessionLog.SessionId = objSessionClient.NowBeginSessionData(objSessionBeginData);
                                            // A zero id returned by the service counts as a
                                            // failure. The end record below is then skipped, and
                                            // the session stays unlogged for the retry.
                                            if (objGUISessionLog.SessionId == 0) intSessionLoggingErrs++;
                                        }
                                        if (GUIContext.AppConManager.IsNetworkConnected == false || m_blnDisconnecting)
                                            break;
                                        // The end record needs a service id. A session whose begin
                                        // failed goes no further in this pass.
                                        if (objGUISessionLog.SessionId > 0)
                                        {
                                            GUIContext.AppBugsHandler.Log("FrmMDI checkForUnsentLogs", "Sending session end log for id: " + objGUISessionLog.SessionId.ToString());
                                            objSessionEndData.SessionId = objGUISessionLog.SessionId;
                                            objSessionEndData.SessionEndedOn = objGUISessionLog.EndOn;
                                            objSessionEndData.VolumeReceived = (int)objGUISessionLog.VolumeRecd;
                                            objSessionEndData.VolumeSent = (int)objGUISessionLog.VolumeSent;
                                            if (objGUISessionLog.LaunchedApps != null)
                                            {
                                                // The launched applications are copied into a fresh
                                                // array of exactly their count. A null list is sent
                                                // as an empty array, never as null.
                                                objSessionEndData.UsedApplications = new string[objGUISessionLog.LaunchedApps.Count];
                                                objGUISessionLog.LaunchedApps.CopyTo(objSessionEndData.UsedApplications);
                                            }
                                            else
                                                objSessionEndData.UsedApplications = new string[0];
                                            objSessionClient.NowEndSessionData(objSessionEndData);
                                            // Logged is set only after the end call returns
                                            // without throwing, so a failed send leaves the
                                            // session to be retried.
                                            objGUISessionLog.Logged = true;
                                        }
                                        if (GUIContext.AppConManager.IsNetworkConnected == false || m_blnDisconnecting)
                                            break;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure on one session is counted and logged, and the
                                        // loop goes on to the next session rather than stopping.
                                        intSessionLoggingErrs++;
                                        GUIContext.AppBugsHandler.Log(ex, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                intSessionLoggingErrs++;
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            finally
            {
                // Whatever was sent, the updated ids and Logged flags are saved, so a later pass
                // does not send them again. The recursive retry runs once, and only while the
                // connection is still up and no disconnect is in progress.
                saveSessions(false);
                if (intSessionLoggingErrs > 0 && GUIContext.AppConManager.IsNetworkConnected == true
                    && m_blnDisconnecting == false && m_blnRetryingUnsentLogs == false)
                {
                    m_blnRetryingUnsentLogs = true;
                    checkForUnsentLogs(objCurrentSessionLog);
                    m_blnRetryingUnsentLogs = false;
                }
            }
        }

        /// <summary>
        /// Fills the caller's objSessionProfile with the phone, domain and network name of the
        /// active device's session, and for WLAN sets blnIsRoaming. Both are ref parameters, so the
        /// caller's objects change. blnIsRoaming is left as it was for any bearer other than WLAN.
        /// Any failure is logged and leaves the profile partly filled.
        /// </summary>
        private void getProfileOfSession(ref GallaRia.DotNet.Safari.Security.ZMSessionService.SessionProfile objSessionProfile, ref bool blnIsRoaming)
        {
            try
            {
                GallaRia.DotNet.Safari.Management.Device objDevice = GUIContext.AppConManager.ActiveDevice;
                objSessionProfile.Phone = objDevice.SessionDetails.Phone;
                objSessionProfile.Domain = objDevice.SessionDetails.Domain;
                // GPRS and UMTS take the network name the modem reports. Dial-up and LAN take the
                // name of the selected profile.
                if (objDevice.Bearer.ToUpper() == "GPRS" || objDevice.Bearer.ToUpper() == "UMTS")
                    objSessionProfile.Network = objDevice.SessionDetails.Network;
                else if (objDevice.Bearer.ToUpper() == "DIALUP" || objDevice.Bearer.ToUpper() == "LAN")
                    objSessionProfile.Network = objDevice.Profile.ProfileName;
                else if (objDevice.SessionDetails.Network.Length == 0)
                    if (m_strSSID.Length == 0)
                        objSessionProfile.Network = lblProfileValue.Text;
                    else
                        objSessionProfile.Network = m_strSSID;
                else
                    objSessionProfile.Network = objDevice.SessionDetails.Network;
                objSessionProfile.Network = System.Text.RegularExpressions.Regex.Replace(objSessionProfile.Network.ToUpper(), @"\[c", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // This comparison is case-sensitive, so only a bearer spelled exactly "WLAN" is
                // checked. The session counts as roaming when the upper-cased network name is not
                // one of the predefined SSIDs for this edition and profile type.
                if (objDevice.Bearer == "WLAN")
                    blnIsRoaming = (GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().IsSSIDPreDefined(objSessionProfile.Network, GUIContext.ZafariEdition == ZMEdition.Professional, objDevice.ProfileType) == false);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        /// <summary>
        /// Callback for an asynchronous begin-session send. A positive id is written onto the
        /// newest session of the current network data and saved at once, so a later
        /// checkForUnsentLogs pass will not send a second begin record. A non-positive id only logs
        /// the exception text, if there is one.
        /// </summary>
        private void OnSessionBeginningLogged(int intSessionId, Exception objExc)
        {
            GUIContext.AppBugsHandler.Log("FrmMDI OnSessionBeginningLogged", "Session Id retrieved: " + intSessionId.ToString());
            try
            {
                if (intSessionId > 0)
                {
                    GUISessionLogsData objNetSessions = getCurrentSessionData();
                    // This assumes the session that began is still the last key. A session added
                    // before the callback arrives would get this id instead.
                    objNetSessions.Sessions[objNetSessions.Sessions.LastKey].SessionId = intSessionId;
                    saveSessions(false);
                }
                else if (objExc != null)
                    GUIContext.AppBugsHandler.Log("FrmMDI OnSessionBeginningLogged", "Session begin log exception: " + objExc.Message);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        /// <summary>
        /// Closes the newest session of the active bearer. With blnSendLog true, a session that has
        /// a service id has its end record sent and is marked Logged. With false, its volume and
        /// duration are only added to the CurrentMonth totals. Disconnect calls it with true and
        /// then saves the sessions.
        /// </summary>
        private void logSessionEnd(bool blnSendLog)
        {
            try
            {
                // The stored sessions are reloaded first, so the changes apply to the persisted
                // data rather than to an older copy in memory.
                loadSessions();
                if (GUIContext.GUINetSessions != null)
                {

                    GUISessionLogsData objNetSessions = GUIContext.GUINetSessions[(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork)Enum.Parse(typeof(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork), GUIContext.AppConManager.ActiveDevice.Bearer, true)];
                    GUISessionLog objGUISessionLog = objNetSessions.Sessions[objNetSessions.Sessions.LastKey];
                    // A session that is already logged does not get its end time changed and is
                    // not sent again. It can still be added to the month totals below.
                    if (objGUISessionLog.Logged == false)
                    {
                        objGUISessionLog.EndOn = DateTime.Now;
                        // Month rollover: CurrentMonth.BeganOn holds the 1st of its month. At the
                        // first disconnect in a later month, the current month's volumes and dates
                        // move into PreviousMonth, and the current month is zeroed and begins on
                        // the 1st of this month. A month with no start yet (new or reset) is given
                        // this month's start and keeps its totals. EndOn moves with BeganOn, so
                        // EndOn minus BeganOn still gives the connected time.
                        DateTime dtMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                        if (objNetSessions.CurrentMonth != null)
                            if (objNetSessions.CurrentMonth.BeganOn == DateTime.MinValue)
                            {
                                objNetSessions.CurrentMonth.EndOn = dtMonth.AddTicks(objNetSessions.CurrentMonth.EndOn.Ticks);
                                objNetSessions.CurrentMonth.BeganOn = dtMonth;
                            }
                            else if (objNetSessions.CurrentMonth.BeganOn < dtMonth)
                            {
                                if (objNetSessions.PreviousMonth == null)
                                    objNetSessions.PreviousMonth = new GUISessionLog();
                                objNetSessions.PreviousMonth.VolumeRecd = objNetSessions.CurrentMonth.VolumeRecd;
                                objNetSessions.PreviousMonth.VolumeSent = objNetSessions.CurrentMonth.VolumeSent;
                                objNetSessions.PreviousMonth.BeganOn = objNetSessions.CurrentMonth.BeganOn;
                                objNetSessions.PreviousMonth.EndOn = objNetSessions.CurrentMonth.EndOn;
                                objNetSessions.CurrentMonth.VolumeRecd = objNetSessions.CurrentMonth.VolumeSent = 0;
                                objNetSessions.CurrentMonth.Reset();
                                objNetSessions.CurrentMonth.BeganOn = objNetSessions.CurrentMonth.EndOn = dtMonth;
                            }
                        // CurrentMonth is created if it is missing, so the additions below always
                        // have a target.
                        if (objNetSessions.CurrentMonth == null)
                            objNetSessions.CurrentMonth = new GUISessionLog();
                        GallaRia.DotNet.Safari.Security.ZMSessionClient objSessionClient = GallaRia.DotNet.Safari.Security.ZMSessionClient.SessionClient;
                        objSessionClient.WebServiceURL = AppData.readKey("KeySessionURL");
                        GallaRia.DotNet.Safari.Security.ZMSessionService.SessionEndData objSessionEndData = new GallaRia.DotNet.Safari.Security.ZMSessionService.SessionEndData();
                        objSessionEndData.SessionEndedOn = objGUISessionLog.EndOn;
                        objSessionEndData.SessionId = objGUISessionLog.SessionId;
                        objSessionEndData.VolumeReceived = (int)objGUISessionLog.VolumeRecd;
                        objSessionEndData.VolumeSent = (int)objGUISessionLog.VolumeSent;
                        if (objGUISessionLog.LaunchedApps != null)
                        {
                            objSessionEndData.UsedApplications = new string[objGUISessionLog.LaunchedApps.Count];
                            objGUISessionLog.LaunchedApps.CopyTo(objSessionEndData.UsedApplications);
                        }
                        else
                            objSessionEndData.UsedApplications = new string[0];
                        // Without a service id there is nothing to end on the service, so nothing
                        // is sent. The session stays unlogged, and checkForUnsentLogs can later
                        // send both its begin and end records.
                        if (objGUISessionLog.SessionId > 0)
                        {
                            if(blnSendLog==true)
                                objSessionClient.EndSessionData(objSessionEndData, objNetSessions.NetworkType);
                        }
                        // Only the non-sending call adds to the month totals. With true, the
                        // volumes are not added in this method.
                        if (blnSendLog == false)
                        {
                            objNetSessions.CurrentMonth.VolumeRecd += objGUISessionLog.VolumeRecd;
                            objNetSessions.CurrentMonth.VolumeSent += objGUISessionLog.VolumeSent;
                            // The session's length is added to CurrentMonth.EndOn as a tick count.
                            // For example, a session from 10:00 to 10:30 moves EndOn forward by 30
                            // minutes, so EndOn minus BeganOn gives the month's total connected
                            // time.
                            objNetSessions.CurrentMonth.EndOn = objNetSessions.CurrentMonth.EndOn.AddTicks(new TimeSpan(objGUISessionLog.EndOn.Ticks - objGUISessionLog.BeganOn.Ticks).Ticks);
                        }
                        // Marked Logged only when the end record was actually sent: the id is
                        // positive and blnSendLog is true.
                        if (objGUISessionLog.SessionId > 0 && blnSendLog != false)
                        {
                            objGUISessionLog.Logged = true;
                            GUIContext.AppBugsHandler.Log("FrmMDI logSessionEnd", "Session ending successfully logged for id: " + objGUISessionLog.SessionId.ToString());
                        }
                        else if (objGUISessionLog.SessionId > 0 && blnSendLog == false)
                            GUIContext.AppBugsHandler.Log("FrmMDI logSessionEnd", "Session ending pending for id: " + objGUISessionLog.SessionId.ToString());
                        // Every closed session that was not logged is flagged as ended by the
                        // user, whether or not it was sent.
                        objGUISessionLog.UserDisconnected = true;
                    }
                    else
                    {
                        // An already-logged session can still add its stored volumes and duration
                        // to the month when called with false.
                        if (objNetSessions.CurrentMonth == null)
                            objNetSessions.CurrentMonth = new GUISessionLog();
                        if (blnSendLog == false)
                        {
                            objNetSessions.CurrentMonth.VolumeRecd += objGUISessionLog.VolumeRecd;
                            objNetSessions.CurrentMonth.VolumeSent += objGUISessionLog.VolumeSent;
                            objNetSessions.CurrentMonth.EndOn = objNetSessions.CurrentMonth.EndOn.AddTicks(new TimeSpan(objGUISessionLog.EndOn.Ticks - objGUISessionLog.BeganOn.Ticks).Ticks);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        /// <summary>
        /// Records an application name against the newest session of the active bearer. This
        /// happens only while session logging is enabled, the network is connected and session data
        /// exists. Names are upper-cased before the check, so "Mail.exe" and "MAIL.EXE" are stored
        /// once.
        /// </summary>
        private void logSessionApp(string strApp)
        {
            try
            {
                if (GUIContext.TKitPreferences.EnableSessionLog && GUIContext.AppConManager.IsNetworkConnected && GUIContext.GUINetSessions != null)
                {
                    GUISessionLogsData objNetSessions = GUIContext.GUINetSessions[(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork)Enum.Parse(typeof(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork), GUIContext.AppConManager.ActiveDevice.Bearer, true)];
                    GUISessionLog objGUISessionLog = objNetSessions.Sessions[objNetSessions.Sessions.LastKey];
                    if (objGUISessionLog.LaunchedApps == null)
                        objGUISessionLog.LaunchedApps = new System.Collections.ArrayList();
                    if (objGUISessionLog.LaunchedApps.Contains(strApp.ToUpper()) == false)
                        objGUISessionLog.LaunchedApps.Add(strApp.ToUpper());
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        /// <summary>
        /// Updates the newest session's volumes from cumulative counters passed in lngSent and
        /// lngRecd. Nothing is recorded once a disconnect has started or the network is down, so
        /// the totals are final when logSessionEnd reads them.
        /// </summary>
        private void logSessionTraffic(long lngSent, long lngRecd)
        {
            try
            {

                if (GUIContext.GUINetSessions != null && m_blnDisconnecting == false
                    && GUIContext.AppConManager.IsNetworkConnected == true)
                {
                    GUISessionLogsData objNetSessions = GUIContext.GUINetSessions[(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork)Enum.Parse(typeof(GallaRia.DotNet.Safari.Security.ZMSessionService.TypeOfNetwork), GUIContext.AppConManager.ActiveDevice.Bearer, true)];
                    GUISessionLog objGUISessionLog = objNetSessions.Sessions[objNetSessions.Sessions.LastKey];

                    // EndOn moves forward on every update, so a session that is never closed
                    // normally still has its last active time.
                    objGUISessionLog.EndOn = DateTime.Now;
                    // The first call only stores the counters as a baseline, and later calls store
                    // the growth since then. For example, a first call with 1000 sent and 5000
                    // received, then a later call with 1500 and 8000, gives VolumeSent 500 and
                    // VolumeRecd 3000.
                    if (objGUISessionLog.InitVolLogged == false)
                    {
                        objGUISessionLog.InitVolumeRecd = lngRecd;
                        objGUISessionLog.InitVolumeSent = lngSent;
                        objGUISessionLog.InitVolLogged = true;
                    }
                    else
                    {
                        objGUISessionLog.VolumeRecd = lngRecd - objGUISessionLog.InitVolumeRecd;
                        objGUISessionLog.VolumeSent = lngSent - objGUISessionLog.InitVolumeSent;
                    }
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }
        #endregion

        /// <summary>
        /// Opens the web page at strPath in a child window of this form, after replacing any
        /// previous child. It shows an error message instead when no internet connection is
        /// available.
        /// </summary>
        private void showWebInsideZM(string strPath)
        {
            if (GUIContext.AppConManager.IsInternetConnected() == false)
            {
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.InternetNotAvailable), this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                hideLastMDIClient();
                FrmWebInsideZM objFrmWebInsideZM = new FrmWebInsideZM(strPath);
                m_objLastMDIClient = objFrmWebInsideZM;
                objFrmWebInsideZM.MdiParent = this;
                objFrmWebInsideZM.GetDimensions += new GallaRia.DotNet.Safari.SafariGUILib.MDIClientGetDimensionsHandler(OnGetDimensions);
                objFrmWebInsideZM.Closing += new System.ComponentModel.CancelEventHandler(OnMDIClientClosing);
                objFrmWebInsideZM.Show();
                // Pending window messages are pumped before and after hiding the main panel, so
                // the new child is shown before the panel underneath disappears.
                Application.DoEvents();
                flexPanelContainer.Visible = false;
                Application.DoEvents();
            }
        }

        #region ConnectOps
        /// <summary>
        /// Asks the GPRS device to switch to the given network type through its INetworkSelection
        /// interface. Menus are disabled and status polling is suspended during the switch. The
        /// finally block restores both even when the cast or the switch throws. Polling is started
        /// if it never ran, otherwise resumed.
        /// </summary>
        private void SwitchToNetwork(GallaRia.DotNet.Safari.Management.NetworkType enType)
        {
            GallaRia.DotNet.Safari.Management.Device objGPRSDev = GUIFuncLib.getDevWrapper("GPRS");
            try
            {
                enabledisableMenus(false);
                GUIContext.AppConStatus.Suspend();
                GallaRia.DotNet.Safari.Management.INetworkSelection objNetSel = (GallaRia.DotNet.Safari.Management.INetworkSelection)objGPRSDev;
                objNetSel.SwitchToNetwork(enType);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            finally
            {
                enabledisableMenus(true);
                if (GUIContext.AppConStatus.HasStarted == false)
                    GUIContext.AppConStatus.Start();
                else
                    GUIContext.AppConStatus.Resume();
            }
        }

        /// <summary>
        /// Tries online activation of the product key while connected, first registering through
        /// the CD path when that flag is set. If activation still has not succeeded, it waits 10
        /// seconds and calls itself again, for at most three attempts counted in
        /// m_intActivationTries. m_blnIsActivating is set for the length of each attempt.
        /// </summary>
        private void TryToActivate()
        {
            // Without a network there is nothing to try. The activating flag and the cancel object
            // are cleared, which also ends any pending retry chain.
            if (GUIContext.AppConManager.IsNetworkConnected == false)
            {
                lock (m_blnIsActivating.GetType())
                {
                    m_blnIsActivating = false;
                }
                objActivationCtrl = null;
                return;
            }
            lock (m_blnIsActivating.GetType())
            {
                m_blnIsActivating = true;
            }
            // objActivationCtrl acts as a cancel token. Disconnect sets it to null, and the retry
            // below checks for that before and after its wait.
            if (objActivationCtrl == null)
                objActivationCtrl = new object();
            // The counter is only ever increased here. For example, failed attempts 1, 2 and 3
            // stop the retries, because the check below requires fewer than 3.
            m_intActivationTries++;
            try
            {
                // This block only logs the proxy that would be used for the activation URL, for
                // diagnosis. A failure here is logged and does not stop activation.
                WebProxy objProxySetting = (WebProxy)GallaRia.DotNet.Safari.Security.ZMWSClient.ProxySettings;
                GUIContext.AppBugsHandler.Log("FrmMDI TryToActivate", "Proxy URI: " + objProxySetting.Address);
                GUIContext.AppBugsHandler.Log("FrmMDI TryToActivate", "Bypass Local: " + objProxySetting.BypassProxyOnLocal.ToString());
                Uri objCurrentUri = new Uri(AppData.readKey("KeyWSURL"));
                GUIContext.AppBugsHandler.Log("FrmMDI TryToActivate", "" + objProxySetting.GetProxy(objCurrentUri));
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            try
            {
                // bool.Parse throws on a missing or invalid flag. The exception is caught below,
                // so registration is skipped and activation still runs.
                if (bool.Parse(AppData.readKey("FlagCDDistribution")))
                {
                    GallaRia.DotNet.Safari.Security.RegViaCDData objRegViaCDData;
                    objRegViaCDData = new GallaRia.DotNet.Safari.Security.RegViaCDData();
                    objRegViaCDData.strProductKey = AppData.readKey("KeyProductKey");
                    objRegViaCDData.strFirstName = AppData.readKey("KeyUserName");
                    objRegViaCDData.strLastName = "";
                    objRegViaCDData.strAddress1 = "";
                    objRegViaCDData.strAddress2 = "";
                    objRegViaCDData.strCity = "";
                    objRegViaCDData.strPostCode = "";
                    objRegViaCDData.strCountry = "";
                    objRegViaCDData.strOffPhone = "";
                    objRegViaCDData.strEmail = AppData.readKey("KeyUserEmail");
                    objRegViaCDData.strCompany = "";
                    objRegViaCDData.strUserID = AppData.readKey("KeyUserEmail");
                    objRegViaCDData.strPassword = AppData.readKey("KeyPassword");
                    // The type field joins the edition name, OEM card name and user language with
                    // '#', for example "Standard#None#EN" if those are the names.
                    objRegViaCDData.strZMtype = Enum.GetName(typeof(ZMEdition), GUIContext.ZafariEdition) + "#" + Enum.GetName(typeof(OEMCard), GUIContext.ZafariOEMCard) + "#" + AppData.readKey("KeyUserLanguage");
                    objRegViaCDData.strZMVersion = GUIFuncLib.getZMVersion();
                    objRegViaCDData.blnActivated = false;
                    objRegViaCDData.blnRegistered = false;
                    objRegViaCDData.intActivationType = 1;
                    objRegViaCDData.strCartId = objRegViaCDData.strProductKey;
                    objRegViaCDData.strDesc = this.Text;
                    // The amount is chosen by edition. Any edition not listed leaves decAmount at
                    // its default.
                    if (GUIContext.ZafariEdition == ZMEdition.Standard || GUIContext.ZafariEdition == ZMEdition.StandardForCloud ||
                         GUIContext.ZafariEdition == ZMEdition.OEM || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
                        objRegViaCDData.decAmount = 29.99M;
                    else if (GUIContext.ZafariEdition == ZMEdition.Professional)
                        objRegViaCDData.decAmount = 49.99M;
                    objRegViaCDData.strCurrency = "GBP";
                    objRegViaCDData.strTransId = "";
                    objRegViaCDData.dtTrans = DateTime.Today;
                    // The local state is updated only after the service call returns. A throw from
                    // the service leaves the local registration state unchanged.
                    GallaRia.DotNet.Safari.Security.ZMWSClient.RegisterViaCD(objRegViaCDData);
                    GUIContext.RegisterViaCD();
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            try
            {
                GUIContext.AppBugsHandler.Log("FrmMDI TryToActivate", "Initializing activation process...");
                GallaRia.DotNet.Safari.Security.ActivationData objAD;
                objAD = new GallaRia.DotNet.Safari.Security.ActivationData();
                objAD.ProductKey = AppData.readKey("KeyProductKey");
                objAD.MachineHash = AppData.readKey("KeyMachineHashKey");
                objAD.OSVersion = Environment.OSVersion.ToString();
                GUIContext.AppBugsHandler.Log("FrmMDI TryToActivate", "Trying to activate via " + AppData.readKey("KeyWSURL"));
                // The success message is shown only when both the service activation and the local
                // status update complete without throwing.
                GallaRia.DotNet.Safari.Security.ZMWSClient.ActivateProductKey(objAD);
                GUIContext.AppBugsHandler.Log("FrmMDI TryToActivate", "Updating activation status.");
                GUIContext.ActivateZM();
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ActivationSuccess), this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            lock (m_blnIsActivating.GetType())
            {
                m_blnIsActivating = false;
            }

            // If activation is still missing, it retries only when it has not been cancelled, both
            // before and after the wait. This way, a disconnect during the 10-second pause stops
            // the chain.
            if (GUIContext.IsActivated == false && m_intActivationTries < 3)
            {
                if (objActivationCtrl == null)
                    return;
                GUISleep(10000);
                if (objActivationCtrl == null)
                    return;
                TryToActivate();
            }
        }

        /// <summary>
        /// Waits about intTotalMilliSecs in 500 ms steps and pumps window messages after each step,
        /// so the UI keeps responding. The total is rounded up to a whole step. For example, 10000
        /// gives 20 steps, and 1200 waits 1500 ms.
        /// </summary>
        private void GUISleep(int intTotalMilliSecs)
        {
            int intSleepInterval;
            int intCounter = 0;
            intSleepInterval = 500;
            while (intCounter < intTotalMilliSecs)
            {
                System.Threading.Thread.Sleep(intSleepInterval);
                intCounter += intSleepInterval;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Ends the active connection. m_blnDisconnecting is raised first, so logging and resending
        /// stop while the disconnect runs. Any activation retry is cancelled. A VPN over the link
        /// is closed before the session is logged and saved and the device disconnects. The flag is
        /// always cleared in the finally block.
        /// </summary>
        private void Disconnect()
        {
            try
            {
                tmrConNoNetwork.Enabled = false;
                // While this is set, checkForUnsentLogs breaks out of its loops and
                // logSessionTraffic stops changing the volumes.
                m_blnDisconnecting = true;
                m_blnInitializing = false;
                objAutoUpdate.Connected = false;
                if (GUIContext.AppConManager.ActiveDevice != null)
                {
                    // Clearing objActivationCtrl under its own lock is the cancel signal that
                    // TryToActivate checks around its wait.
                    if (objActivationCtrl != null)
                        lock (objActivationCtrl)
                        {
                            objActivationCtrl = null;
                        }
                    hideLastMDIClient();
                    try
                    {
                        drawGPRSConStateChange("Disconnect");
                        enabledisableMenus(false);
                        GUIContext.AppConStatus.Suspend();
                        // The VPN runs over this link, so it is closed first.
                        if (m_objVPNMgr != null && m_objVPNMgr.IsConnected == true)
                        {
                            drawGPRSConStateChange("Disconnect");
                            disconnectVPN();
                        }
                        // The session end is sent and the sessions are saved before the device
                        // disconnects, while the network may still reach the service.
                        if (GUIContext.TKitPreferences.EnableSessionLog == true)
                        {
                            logSessionEnd(true);
                            saveSessions(true);
                        }
                        GUIContext.AppConManager.Disconnect();
                    }
                    catch (Exception ex)
                    {
                        // On failure the menus come back and status polling restarts, unless the
                        // system is suspending.
                        GUIContext.AppBugsHandler.Log(ex, false);
                        enabledisableMenus(true);
                        if (GUIContext.AppConStatus != null && m_blnIsSystemSuspending == false)
                            if (GUIContext.AppConStatus.HasStarted == false)
                                GUIContext.AppConStatus.Start();
                            else
                                GUIContext.AppConStatus.Resume();
                    }
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            finally
            {
                m_blnDisconnecting = false;
            }
        }

        /// <summary>
        /// Returns true unless the preference to ask first is on and the user answers No.
        /// </summary>
        private bool askForConnection()
        {
            bool blnConnect = true;
            if (GUIContext.AppPreferences.SafariPreferences.AskBeforeCreateConnection)
            {
                DialogResult enMsgBoxReturn = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Create_Connection_Message), this.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (enMsgBoxReturn == System.Windows.Forms.DialogResult.No)
                    blnConnect = false;
            }
            return blnConnect;
        }

        /// <summary>
        /// Cancels a GPRS or dial-up connection that is in progress. It shows strMsg when it is not
        /// empty and marks the stop as a forced timeout. On one OEM GPRS setup it then starts
        /// re-initializing the modem. Menus, status polling, auto scan and the cursor are always
        /// restored in the finally block.
        /// </summary>
        private void abortConnection(string strMsg)
        {
            GallaRia.DotNet.Safari.Management.Device objGPRSDev = null;
            try
            {
                this.setCursor(Cursors.WaitCursor);
                drawGPRSConStateChange("");
                objAutoUpdate.Connected = false;
                m_intDHCPCheck = -1;
                // Only GPRS and dial-up connections are aborted here. For other bearers this
                // method only resets the state above and runs the finally block.
                if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS" || GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP")
                {
                    m_tmrConTimeout.Change(-1, -1);
                    GUIContext.AppBugsHandler.Log("FrmMDI abortConnection", strMsg);
                    if (strMsg != string.Empty)
                        DisplayMessage.Show(strMsg, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    // m_blnForcedTimeout is set before AbortConnect, so the flag is already raised
                    // for anything that reacts to the abort. A failed abort is logged, and the
                    // recovery steps still run.
                    m_blnForcedTimeout = true;
                    try
                    {
                        ((GallaRia.DotNet.Safari.Management.IConnection)GUIContext.AppConManager.ActiveDevice).AbortConnect();
                    }
                    catch (Exception ex)
                    {
                        GUIContext.AppBugsHandler.Log(ex, false);
                    }
                    if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
                    {
                        // Only the OEM edition with this card, using a detected device whose
                        // manufacturer string matches, gets its modem and GPRS re-initialized
                        // after the abort.
                        if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed
                            && GUIContext.AppConManager.ActiveDevice != null && GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
                        {
                            objGPRSDev = GUIFuncLib.getDevWrapper("GPRS");
                            if (objGPRSDev.SelectedHDevIndex != -1 && objGPRSDev.DetectedDevices[objGPRSDev.SelectedHDevIndex].Manufacturer == "GPRS+Wireless_LAN")
                            {
                                try
                                {
                                    // m_blnInitializing guards against starting a second
                                    // initialization while one is running. It is set under a lock
                                    // before the work starts.
                                    if (m_blnInitializing == false)
                                    {
                                        lock (this)
                                        {
                                            m_blnInitializing = true;
                                        }
                                        indicatorGPRS.ForeColor = Color.Black;
                                        indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
                                        DisableDeviceButtons();
                                        GUIContext.AppBugsHandler.Log("FrmMDI OnDisconnected", "Initializing modem...");
                                        // The device itself is initialized only if it has never
                                        // been initialized. The SIM and GPRS initialization always
                                        // starts.
                                        if (((GallaRia.DotNet.Safari.Management.ISIM)GUIContext.AppConManager.ActiveDevice).OnceInitialized == false)
                                            GUIContext.AppConManager.ActiveDevice.InitializeDevice();
                                        GUIContext.AppBugsHandler.Log("FrmMDI OnDisconnected", "Initializing SIM, GPRS...");
                                        StartGPRSInitializing();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GUIContext.AppBugsHandler.Log(ex, false);
                                }
                            }
                        }
                        if (GUIContext.AppConStatus.HasStarted == false)
                            GUIContext.AppConStatus.Start();
                        else
                            GUIContext.AppConStatus.Resume();
                    }
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.TraceException(ex);
            }
            finally
            {
                enabledisableMenus(true);
                if (GUIContext.AppConStatus != null)
                    if (GUIContext.AppConStatus.HasStarted == false)
                        GUIContext.AppConStatus.Start();
                    else
                        GUIContext.AppConStatus.Resume();
                // Automatic scanning is turned back on, whichever branch ran.
                GUIContext.AppConManager.AllowAutoScan(true);
                this.setCursor(Cursors.Default);
            }
        }

        /// <summary>
        /// Disables the dial-up, LAN, WLAN, ad hoc and Wi-Fi controls, leaving only GPRS usable
        /// while it is being set up. On the OEM card setup with a selected device, it also sets the
        /// GPRS status to auto-detect.
        /// </summary>
        private void DisableDeviceButtons()
        {
            try
            {
                GallaRia.DotNet.Safari.Management.Device objGPRSDev = GUIFuncLib.getDevWrapper("GPRS");
                imgButtonDialUp.Enabled = false;
                imgButtonLAN.Enabled = false;
                imgButtonWLAN.Enabled = false;
                menuCommandAdHoc.Enabled = false;
                imgButtonWiFi.Enabled = false;
                if (objGPRSDev != null && objGPRSDev.SelectedHDevIndex != -1 && GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
                    ((GallaRia.DotNet.Safari.Management.IGPRSNetworkStats)objGPRSDev).GPRSStatus = GallaRia.DotNet.Safari.Management.GSM_GPRS_Status.Unknown;
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }
        #endregion

        #region OnlineHelpFiles

        /// <summary>
        /// Shows the help form as the only child. It is recorded in m_objLastMDIClient, so the next
        /// window opened here can hide it first, and the main panel is hidden behind it.
        /// </summary>
        private void showGUIHelp()
        {
            hideLastMDIClient();
            FrmGUIHelp objFrmGUIHelp = new FrmGUIHelp();
            m_objLastMDIClient = objFrmGUIHelp;
            objFrmGUIHelp.MdiParent = this;
            objFrmGUIHelp.GetDimensions += new GallaRia.DotNet.Safari.SafariGUILib.MDIClientGetDimensionsHandler(OnGetDimensions);
            objFrmGUIHelp.Closing += new System.ComponentModel.CancelEventHandler(OnMDIClientClosing);
            objFrmGUIHelp.Show();
            flexPanelContainer.Visible = false;
        }

        /// <summary>
        /// Opens the user guide the same way as the other help windows. If the form fails to open,
        /// the half-opened child is hidden and m_objLastMDIClient is cleared, so no broken form is
        /// kept as the last child.
        /// </summary>
        private void showUserGuide()
        {
            try
            {
                hideLastMDIClient();
                FrmUserGuide objFrmUserGuide = new FrmUserGuide();
                m_objLastMDIClient = objFrmUserGuide;
                objFrmUserGuide.MdiParent = this;
                objFrmUserGuide.GetDimensions += new GallaRia.DotNet.Safari.SafariGUILib.MDIClientGetDimensionsHandler(OnGetDimensions);
                objFrmUserGuide.Closing += new System.ComponentModel.CancelEventHandler(OnMDIClientClosing);
                objFrmUserGuide.Show();
                flexPanelContainer.Visible = false;
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
                hideLastMDIClient();
                m_objLastMDIClient = null;
            }
        }

        /// <summary>
        /// Opens the online support form as the only child, in the same way and with the same
        /// dimension and closing handlers as the help form.
        /// </summary>
        private void showOnlineSupport()
        {
            hideLastMDIClient();
            FrmSupport objFrmSupport = new FrmSupport();
            m_objLastMDIClient = objFrmSupport;
            objFrmSupport.MdiParent = this;
            objFrmSupport.GetDimensions += new GallaRia.DotNet.Safari.SafariGUILib.MDIClientGetDimensionsHandler(OnGetDimensions);
            objFrmSupport.Closing += new System.ComponentModel.CancelEventHandler(OnMDIClientClosing);
            objFrmSupport.Show();
            flexPanelContainer.Visible = false;
        }

        /// <summary>
        /// Opens the IT support form as the only child, following the same pattern of hiding the
        /// previous child, recording the new one and hiding the main panel.
        /// </summary>
        private void showITSupport()
        {
            hideLastMDIClient();
            FrmITSupport objFrmITSupport = new FrmITSupport();
            m_objLastMDIClient = objFrmITSupport;
            objFrmITSupport.MdiParent = this;
            objFrmITSupport.GetDimensions += new GallaRia.DotNet.Safari.SafariGUILib.MDIClientGetDimensionsHandler(OnGetDimensions);
            objFrmITSupport.Closing += new System.ComponentModel.CancelEventHandler(OnMDIClientClosing);
            objFrmITSupport.Show();
            flexPanelContainer.Visible = false;
        }
        #endregion OnlineHelpFiles
        #endregion
    }
}
