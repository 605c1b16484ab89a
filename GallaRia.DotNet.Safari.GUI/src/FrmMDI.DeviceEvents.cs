/*
 * Handles device-manager events for the main window. Traffic events refresh the volume and rate
 * labels. Connect and disconnect events update captions, tooltips, signal indicators, session
 * tracking, VPN start and auto-scan. State-change and error events send failures to
 * abortConnection or reset the buttons. Several System.Threading timers share this state: every
 * outcome cancels the connection timeout, and connecting unactivated arms a disconnect two minutes
 * later. Recent wireless names are kept in AppData as one separator-joined list with a rolling
 * pointer, incoming text messages are saved to an inbox folder, and menu handlers open the
 * contact, usage, log and diagnostics dialogs.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Management;
using System.Text.RegularExpressions;
using System.ServiceProcess;
using GallaRia.DotNet.Safari.SafariGUILib;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Runtime;
using System.ComponentModel;
using System.Collections.Generic;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.GUI
{
    public partial class FrmMDI : RoundForm
    {
        #region Session Traffic Methods
        /// <summary>
        /// Called for each traffic report from the connection manager. The label layout and units
        /// depend on the active bearer: mobile and dial-up links show volume plus rates, while
        /// wired and wireless links show raw counts and hide the rate labels.
        /// </summary>
        private void OnBytesTransferred(object sender, ZafariEventArgs e)
        {
            TimeSpan objTS;
            Int64 lngBytesSent;
            Int64 lngBytesRecd;
            Int64 lngPrevBytesRecd;
            Int64 lngPrevBytesSent;
            // Read before the try block, so a null connection manager or active device throws to
            // the event source instead of being logged.
            string strBearer = GUIContext.AppConManager.ActiveDevice.Bearer;
            try
            {
                if (GUIContext.AppConManager.IsNetworkConnected)
                {
                    // Bearers are compared as exact upper-case strings; any other bearer updates
                    // no labels but can still reach the session log below.
                    if (strBearer == "GPRS" || strBearer == "DIALUP")
                    {
                        lblRateCap.Visible = true;
                        lblSendRate.Visible = true;
                        lblReceiveRate.Visible = true;

                        lblSendVol.TextAlign = ContentAlignment.MiddleCenter;
                        lblReceiveVol.TextAlign = ContentAlignment.MiddleCenter;

                        lblSendVol.Width = 60;
                        lblReceiveVol.Width = 60;

                        // Time since startSession set m_dtSessionStart; it only gates whether the
                        // rate labels are refreshed.
                        objTS = new TimeSpan(DateTime.Now.Ticks - m_dtSessionStart.Ticks);

                        // Multiplying by 8 and dividing by 1024 turns a byte count into kilobits
                        // with integer division, e.g. 2048 bytes becomes 16 and 100 bytes becomes
                        // 0.
                        lngBytesSent = (e.BytesSent * 8) / INT_KB_DIV;
                        lngBytesRecd = (e.BytesRecd * 8) / INT_KB_DIV;

                        // The previous totals are parsed back from the label text up to its first
                        // space, so the labels must already hold "number unit" text. Text with no
                        // space or no leading number throws, and the catch logs it, so none of the
                        // later updates are made.
                        lngPrevBytesRecd = Int64.Parse(lblReceiveVol.Text.Substring(0, lblReceiveVol.Text.IndexOf(" ")));
                        lngPrevBytesSent = Int64.Parse(lblSendVol.Text.Substring(0, lblSendVol.Text.IndexOf(" ")));

                        // New totals are written only after the old ones were parsed, because the
                        // parse reads these same labels.
                        lblSendVol.Text = lngBytesSent + " " + GUIContext.ActiveLang.getString(Common.KB) + " " + Convert.ToChar(WM_NCHITTEST);
                        lblReceiveVol.Text = lngBytesRecd + " " + GUIContext.ActiveLang.getString(Common.KB) + " " + Convert.ToChar(WM_NCHITTEST);

                        // Seconds is the seconds component of the span, not the total, so rates
                        // are skipped whenever that component is zero, e.g. at exactly 00:01:00.
                        if (objTS.Seconds > 0)
                        {
                            // Rate is the change in the displayed total since the previous report,
                            // divided by 3; a total that shrank gives a negative rate.
                            lblSendRate.Text = ((lngBytesSent - lngPrevBytesSent) / 3) + " " + GUIContext.ActiveLang.getString(Common.BytesPerSec);
                            lblReceiveRate.Text = ((lngBytesRecd - lngPrevBytesRecd) / 3) + " " + GUIContext.ActiveLang.getString(Common.BytesPerSec);
                        }
                        // Usage data is recorded only when at least one converted total is
                        // non-zero, so reports under 1024/8 bytes in both directions add nothing.
                        if (lngBytesSent > 0 || lngBytesRecd > 0)
                            setUsageData(lngBytesSent, lngBytesRecd);
                    }
                    else if (strBearer == "WLAN" || strBearer == "LAN")
                    {
                        // For WLAN and LAN the raw event counts are shown unconverted, labelled
                        // with the Packets string, and the rate labels stay hidden.
                        lngBytesSent = e.BytesSent;
                        lngBytesRecd = e.BytesRecd;

                        lblRateCap.Visible = false;
                        lblSendRate.Visible = false;
                        lblReceiveRate.Visible = false;

                        lblSendVol.Width = 130;
                        lblReceiveVol.Width = 130;

                        lblSendVol.TextAlign = ContentAlignment.MiddleLeft;
                        lblReceiveVol.TextAlign = ContentAlignment.MiddleLeft;

                        lblSendVol.Text = lngBytesSent + " " + GUIContext.ActiveLang.getString(Common.Packets) + " ";
                        lblReceiveVol.Text = lngBytesRecd + " " + GUIContext.ActiveLang.getString(Common.Packets) + " ";
                    }
                }

                // Session logging runs whether or not a network is connected, and it uses the
                // unconverted event counts.
                if (GUIContext.TKitPreferences.EnableSessionLog)
                    logSessionTraffic(e.BytesSent, e.BytesRecd);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }
        #endregion

        #region devmgt events

        #region onConnected event of Device Management
        /// <summary>
        /// Runs when the device manager reports a successful connection. The try block updates the
        /// connection status, caption, profile text and indicator tooltip. The finally block always
        /// re-enables menus, starts VPN and application launch, and handles pending activation,
        /// even when the try block failed.
        /// </summary>
        private void OnConnected(object sender, System.EventArgs e)
        {
            string strBearer ="";
            try
            {
                // Cancels the connection-timeout timer first, so OnConTimeOut cannot abort a
                // connection that has already succeeded.
                m_tmrConTimeout.Change(Timeout.Infinite , Timeout.Infinite);
                // AppConStatus is started only once and resumed afterwards; OnDisconnected uses
                // the same start-or-resume choice.
                if (GUIContext.AppConStatus.HasStarted)
                GUIContext.AppConStatus.Resume();
                else
                GUIContext.AppConStatus.Start();
                strBearer = GUIContext.AppConManager.ActiveDevice.Bearer;
                imgButtonConnect.Caption = GUIContext.ActiveLang.getString(Common.Disconnect);
                // Profile label precedence: the explicitly chosen profile, then the connection
                // attribute such as a network name, then the manager's active profile. The
                // STANDARD edition adds the stored last location in front.
                if (GUIContext.ZafariEdition == ZMEdition.Standard)
                {
                    if (m_objProfForCon != null)
                    lblProfileValue.Text = AppData.readKey("KeyLastLocation") + " - " +
                    m_objProfForCon.ProfileName ;
                    else if (m_strConAttr != string.Empty)
                    lblProfileValue.Text = m_strConAttr +  " " + Convert.ToChar(WM_NCHITTEST );
                    else
                    lblProfileValue.Text = AppData.readKey("KeyLastLocation") + " - " +
                    GUIContext.AppConManager.ActiveProfile.ProfileName;
                    // GetSSID returns the cached value when one exists, so a network name
                    // remembered from an earlier session is kept.
                    m_strSSID = GetSSID();
                }
                else
                {
                    if (m_objProfForCon != null)
                    lblProfileValue.Text = m_objProfForCon.ProfileName + " ";
                    else if (m_strConAttr != string.Empty)
                    lblProfileValue.Text = m_strConAttr + " ";
                    else
                    lblProfileValue.Text = GUIContext.AppConManager.ActiveProfile.ProfileName + " ";

                    m_strSSID = GetSSID();
                }
                // Both edition branches end by appending the same WM_NCHITTEST character; the
                // attribute branch of the STANDARD edition therefore gets it twice.
                lblProfileValue.Text += Convert.ToChar(WM_NCHITTEST);
                startSession();

                //START THE SIGNAL STRENGTH CIRCLES
                SigStrengthOn();
                // Only the indicator of the active bearer changes its tooltip to Disconnect;
                // OnDisconnected resets all four tooltips.
                if (GUIContext.AppConManager.ActiveDevice != null)
                {
                    if (GUIContext.AppConManager.ActiveDevice.Bearer == "LAN")
                    toolTipMDI.SetToolTip(indicatorLAN,GUIContext.ActiveLang.getString(Common.Disconnect));
                    else if (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
                    toolTipMDI.SetToolTip(indicatorWLAN, GUIContext.ActiveLang.getString(Common.Disconnect));
                    else if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
                    toolTipMDI.SetToolTip(indicatorGPRS,GUIContext.ActiveLang.getString(Common.Disconnect));
                    else if (GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP")
                    toolTipMDI.SetToolTip(indicatorDialup,GUIContext.ActiveLang.getString(Common.Disconnect));
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex,false);
                // If connecting failed partway, the button that started the attempt is re-enabled
                // and forgotten, so it is not left disabled.
                if (m_imgButtonLast != null)
                {
                    m_imgButtonLast. Enabled = true;
                    m_imgButtonLast = null;
                }
            }
            finally
            {
                drawGPRSConStateChange("");
                enabledisableMenus(true);
                blnShowAnimation = true;
                try 
                {
                    // A VPN type set on the device profile takes precedence; otherwise the AutoVPN
                    // preference starts a VPN after getVPNAutoPreConnectDelay. Both run through
                    // BeginInvoke on a pool thread, so this handler does not wait for them.
                    if (GUIContext.AppConManager.ActiveDevice.Profile != null)
                    {
                        if (GUIContext.AppConManager.ActiveDevice.Profile.TypeOfVPN != VPNConnectionType.None)
                        {
                            ConnectVPNViaProfileDelegate objConnectVPNDelegate =
                            new ConnectVPNViaProfileDelegate(this.connectVPNViaProfile);
                            objConnectVPNDelegate.BeginInvoke(
                            GUIContext.AppConManager.ActiveDevice.Profile.TypeOfVPN, null, null);
                        }
                        else if (GUIContext.TKitPreferences.AutoVPN)
                        {
                            ConnectVPNDelegate objConnectVPNDelegate = new ConnectVPNDelegate(connectVPN);
                            objConnectVPNDelegate.BeginInvoke(
                            this.getVPNAutoPreConnectDelay(), null, null);
                        }
                    }
                    else if (GUIContext.TKitPreferences.AutoVPN)
                    {
                        ConnectVPNDelegate objConnectVPNDelegate = new ConnectVPNDelegate(connectVPN);
                        objConnectVPNDelegate.BeginInvoke(
                        this.getVPNAutoPreConnectDelay(), null, null);
                    }
                }
                catch (Exception ex)
                {
                    GUIContext.AppBugsHandler.Log(ex, false);
                }
                // Auto-scan is turned off while connected and turned back on at the end of
                // OnDisconnected.
                GUIContext.AppConManager.AllowAutoScan(false);
                if (GUIContext.AppPreferences.SafariPreferences.AppsOnStart)
                {
                    tmrLaunchApp.Interval = INT_VPN_AUTO_CONNECT_DELAY;
                    tmrLaunchApp.Enabled = true;
                    // Sleeps for the same interval given to the launch timer, so this event thread
                    // is blocked for INT_VPN_AUTO_CONNECT_DELAY milliseconds.
                    Thread.Sleep(INT_VPN_AUTO_CONNECT_DELAY);
                }

                // For an unactivated copy, the shown message names 2 in place of ~N~, and the
                // activation timer is armed for 120000 ms, i.e. two minutes. When it fires,
                // OnActivationDisconnect disconnects unless TryToActivate, started here in the
                // background, has activated the copy by then.
                if (GUIContext.IsActivated == false)
                {
                    m_intActivationTries = 0;
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ActivationPending).Replace("~N~", 2.ToString()), Text,MessageBoxButtons.OK, MessageBoxIcon.Information, INT_VPN_AUTO_CONNECT_DELAY);
                    m_tmrActivationDisconnect.Change(120000, 120000);

                    ActivationDelegate m_ActivationDelegate = new ActivationDelegate(TryToActivate);
                    m_ActivationDelegate.BeginInvoke(null, null);
                }

                // Tells the auto-update component that a network is available; OnDisconnected
                // clears this flag.
                objAutoUpdate.Connected = true;
            }
        }
        #endregion

        #region get broadcating SSID in case the Device is WLAN
        /// <summary>
        /// Returns the cached network name. The device is queried only while the cache is empty and
        /// the active bearer is WLAN, so other bearers get an empty or earlier value.
        /// </summary>
        private string GetSSID()
        {
            if ((this.m_strSSID == "") && (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN"))
            {
                Device objDev = GUIFuncLib.getDevWrapper("WLAN");
                if(objDev!=null)
                {
                    // Reads a public static field named SSID by reflection, which is why GetValue
                    // gets null as its target. If no such field exists GetField returns null and
                    // the call throws; OnConnected's catch logs this.
                    FieldInfo SSID = objDev.GetType().GetField("SSID");
                    this.m_strSSID = SSID.GetValue(null).ToString();
                }
            }
            return m_strSSID;
        }
        #endregion

        #region Save the SSID the user Used to connec the last 10th SSID
        /// <summary>
        /// Adds m_strConAttr to the stored list of recent wireless names, kept as one
        /// SEPARATOR-joined string under KeyWiFiLastSSIDs with a write position under
        /// LastSSIDPointer. Any failure, such as a missing or non-numeric pointer, is swallowed
        /// silently.
        /// </summary>
        private void SaveUsedAccessPoints()
        {
            string strSSIDStore="";
            string strFinalStore="";
            string[] strArray;
            int intPointer = 0;
            int intModulusCalPlace = 0;
            string strLastSSIDs = "";
            int intLength = 0;

            try
            {
                // The stored pointer plus one; e.g. a stored 2 gives 3, and the duplicate check
                // below then compares against entry 2.
                intPointer = (Int32.Parse(AppData.readKey("LastSSIDPointer")) + 1);
                strLastSSIDs = AppData.readKey("KeyWiFiLastSSIDs");
                strArray = Regex.Split(strLastSSIDs, SEPARATOR);
                intLength = strArray.Length;

                // An empty stored string still splits into one empty element, so it is counted as
                // zero entries explicitly.
                if (strLastSSIDs.Trim() == "")
                    intLength = 0;
                else
                {
                    // Skips saving when the name equals the most recent entry, taken at pointer-1,
                    // or the last element when the stored pointer is 0. Comparison trims spaces
                    // and is case-sensitive.
                    if ((intPointer - 1) != 0)
                    {
                        if (strArray[(intPointer - 1)].Trim() == m_strConAttr.Trim())
                            return;
                    }
                    else
                    {
                        if (strArray[(strArray.Length - 1)].Trim() == m_strConAttr.Trim())
                            return;
                    }
                    intLength = strArray.Length;
                }

                // Below capacity the new name is appended at the end, and the pointer key is not
                // changed.
                if (intLength < MAXSSIDSTORAGE)
                {
                    for (int i = 0; i < intLength; i++)
                        strSSIDStore = strSSIDStore + strArray[i] + SEPARATOR;
                    strSSIDStore += m_strConAttr;
                    strFinalStore = strSSIDStore;
                }
                else if (intLength == MAXSSIDSTORAGE)
                {
                    // The pointer wraps to the first entry once it passes the last, and the
                    // stored pointer is the entry just written.
                    if (intPointer == MAXSSIDSTORAGE)
                        intPointer = 0;
                    for (int i = 0; i < intLength; i++)
                    {
                        if (intPointer == i)
                        {
                            strSSIDStore = strSSIDStore + m_strConAttr + SEPARATOR;
                            intModulusCalPlace = intPointer;
                            AppData.writeKey("LastSSIDPointer", intModulusCalPlace.ToString());
                        }
                        else
                            strSSIDStore = strSSIDStore + strArray[i] + SEPARATOR;
                    }
                    // Removes the trailing separator by cutting three characters, so SEPARATOR
                    // must be exactly three characters long.
                    strFinalStore = strSSIDStore.Remove((strSSIDStore.Length) - 3, 3);
                }
                // An empty result, such as a list longer than MAXSSIDSTORAGE, leaves the stored
                // list unchanged.
                if (strFinalStore != "")
                    AppData.writeKey("KeyWiFiLastSSIDs", strFinalStore);
            }
            catch
            {
            }
        }
        #endregion

        #region OnDisconnected event of Device Management
        /// <summary>
        /// Runs when the link drops or is closed. While the form is closing, only the finally
        /// block's auto-scan, session-log, forced-close and auto-update steps run. Otherwise the UI
        /// returns to its not-connected state, a device being switched off is disabled, and status
        /// tracking starts or resumes again.
        /// </summary>
        private void OnDisconnected(object sender, System.EventArgs e)
        {
            try
            {
                // Resets the DHCP check marker to -1 and stops both connection timers, so neither
                // can fire after the link has gone.
                m_intDHCPCheck = -1;
                m_tmrConTimeout.Change(Timeout.Infinite , Timeout.Infinite );
                this.tmrConNoNetwork.Enabled = false;
                if (!m_blnIsClosing)
                {
                    // Clears what OnConnected used for the profile label, so the next connection
                    // chooses again.
                    m_strConAttr = "";
                    m_objProfForCon = null;
                    imgButtonConnect.Caption = GUIContext.ActiveLang.getString(Common.Connect);

                    //STOP THE SIGNAL STRENGTH CIRCLES
                    if (GUIContext.AppConManager.ActiveDevice.Bearer != "GPRS" ||
                    //GPRS device and device is being disconnected
                    (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS" &&
                    m_enSwitchingDev == DeviceSwitchingState.Disabling))
                    SigStrengthOff();
                    else if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
                    setIndicators();

                    if (GUIContext.AppConManager.ActiveDevice.Bearer == "LAN")
                    indicatorLAN.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex,false);
            }
            finally
            {
                if (!m_blnIsClosing)
                {
                    // stopSession is called before any device is disabled and again after the
                    // menus are refreshed.
                    stopSession();
                    if (m_enSwitchingDev == DeviceSwitchingState.Disabling)
                        disableGPRSDevice();

                    m_imgButtonLast =  null;
                    drawGPRSConStateChange("");
                    enabledisableMenus(true);

                    //Stop session maintenance
                    stopSession();

                    toolTipMDI.SetToolTip(indicatorDialup, GUIContext.ActiveLang.getString(Common.ConnectToDIALUP));

                    // Novatel cards name the GPRS tooltip by roaming type: 1 gives the UMTS text,
                    // other values the GPRS text. A null device wrapper leaves the old tooltip in
                    // place.
                    if (IsNovatelCard())
                    {
                        Device objDev = GUIFuncLib.getDevWrapper("GPRS");
                        if(objDev!=null)
                        {
                            if(((IGPRSNetworkStats)objDev).RoamingType==0)
                            toolTipMDI.SetToolTip(indicatorGPRS, GUIContext.ActiveLang.getString(Common.ConnectToGPRS));
                            else if(((IGPRSNetworkStats)objDev).RoamingType==1)
                            toolTipMDI.SetToolTip(indicatorGPRS, GUIContext.ActiveLang.getString(Common.ConnectToUMTS));
                            else
                            toolTipMDI.SetToolTip(indicatorGPRS, GUIContext.ActiveLang.getString(Common.ConnectToGPRS));
                        }
                    }
                    else
                        toolTipMDI.SetToolTip(indicatorGPRS, GUIContext.ActiveLang.getString(Common.ConnectToGPRS));

                    toolTipMDI.SetToolTip(indicatorLAN, GUIContext.ActiveLang.getString(Common.ConnectToLAN));
                    toolTipMDI.SetToolTip(indicatorWLAN, GUIContext.ActiveLang.getString(Common.ConnectToWLAN));
                    // Pumps pending window messages so the reset captions and tooltips are drawn
                    // before the modem work below.
                    Application.DoEvents();

                    m_blnForcedTimeout=false;
                    m_blnIsSystemSuspending=false;

                    //Comes here only if wWAN was disabled
                    if ((GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS") &&
                    (GUIContext.ZafariEdition == ZMEdition.OEM) &&
                    (GUIContext.ZafariOEMCard == OEMCard.LightSpeed) &&
                    (GUIContext.AppConManager.ActiveDevice != null) && (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS"))
                    {
                        Device objDev = GUIFuncLib.getDevWrapper("GPRS");
                        if (objDev.SelectedHDevIndex != -1 &&
                        objDev.DetectedDevices[objDev.SelectedHDevIndex].Manufacturer == "GPRS+Wireless_LAN")
                        {
                            try
                            {
                                if (!m_blnInitializing)
                                {
                                    lock (this)
                                    {
                                        m_blnInitializing = true;
                                    }
                                    indicatorGPRS.ForeColor = Color.Black;
                                    indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
                                    DisableDeviceButtons();
                                    GUIContext.AppBugsHandler.Log("FrmMDI OnDisconnected","Initializing modem...");
                                    // InitializeDevice runs only if the active device reports it
                                    // was never initialized; SIM and GPRS initialization always
                                    // follow.
                                    if (!((ISIM)GUIContext.AppConManager.ActiveDevice).OnceInitialized)
                                    GUIContext.AppConManager.ActiveDevice.InitializeDevice();
                                    GUIContext.AppBugsHandler.Log("FrmMDI OnDisconnected","Initializing SIM, GPRS...");
                                    StartGPRSInitializing();
                                }
                            }
                            catch (Exception ex)
                            {
                                GUIContext.AppBugsHandler.Log(ex, false);
                            }
                        }
                    }
                    if (!GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Start();
                    else
                    GUIContext.AppConStatus.Resume();
                }
                // Runs even while closing, undoing the AllowAutoScan(false) from OnConnected.
                GUIContext.AppConManager.AllowAutoScan(true);
                if (GUIContext.TKitPreferences.EnableSessionLog)
                {
                    // The session log is ended and saved only when session logging is enabled.
                    logSessionEnd(false);
                    saveSessions(true);
                }

                // A pending forced close from activation handling closes the form only after
                // disconnect cleanup is done.
                if (m_blnForceActivationClose == true)
                    this.Close();

                objAutoUpdate.Connected = false;
            }
        }
        #endregion

        #region OnStateChanged event of Device Management
        /// <summary>
        /// intState 0 is a progress report, shown for GPRS, dial-up and WLAN through
        /// drawGPRSConStateChange. Any other value is a dial-up error code that aborts the attempt.
        /// </summary>
        private void OnStateChanged(string strState, int intState)
        {
            if (intState == 0 )
            {
                if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS" ||
                GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP" ||
                GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
                {
                    hideLastMDIClient();
                    drawGPRSConStateChange(strState);
                }
            }
            else
            {
                string strErrorMsg;
                // The OEM LightSpeed edition appends the raw code to a generic dial-up text; other
                // editions show the code and the localized text looked up for it through DUNError.
                if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
                strErrorMsg = GUIContext.ActiveLang.getString(Common.DUNConnectionError) + intState.ToString();
                else
                strErrorMsg = GUIContext.ActiveLang.getString(Common.ErrorWhileCon) + " " + intState.ToString() +
                ": " + GUIContext.ActiveLang.getString(DUNError.getString(intState));

                abortConnection(strErrorMsg);
            }
        }
        #endregion

        #region OnError event of Device Management
        /// <summary>
        /// Error reports stop both connection timers. Unless the form is closing, the button and
        /// menus are re-enabled. Only invalid key and unknown SSID codes from the wireless layer
        /// also show a message; other codes end here without one.
        /// </summary>
        private void OnError(int intErrorCode,string strErrorMsg)
        {
            m_tmrConTimeout.Change(Timeout.Infinite , Timeout.Infinite );
            this.tmrConNoNetwork.Enabled = false;
            if (!m_blnIsClosing)
            {
                if (m_imgButtonLast != null)
                {
                    m_imgButtonLast.Enabled = true;
                    m_imgButtonLast = null;
                }
                drawGPRSConStateChange("");

                enabledisableMenus(true);
                switch (intErrorCode)
                {
                    case (int)WiFiExceptionCode.INVALID_WEP_KEY:
                    case (int)WiFiExceptionCode.INVALID_WPA_KEY:
                    case (int)WiFiExceptionCode.UNABLE_TO_LOCATE_SSID:
                        Device objDevice = GUIFuncLib.getDevWrapper("WLAN");
                        // With a Nokia D211 wireless device active on WLAN, the device is first
                        // told to switch to GPRS before the access-point message is shown.
                        if (objDevice.SelectedHDevIndex != -1 &&
                        objDevice.DetectedDevices[objDevice.SelectedHDevIndex].DeviceDesc.IndexOf("Nokia D211") >= 0 &&
                        GUIContext.AppConManager.ActiveDevice != null &&
                        GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
                        ((ISwitchNetwork)GUIContext.AppConManager.ActiveDevice).
                        SwitchToGPRS();
                        DisplayMessage.Show(
                        GUIContext.ActiveLang.getString(Common.WLAN_AP_Problem), Text, MessageBoxButtons.OK ,MessageBoxIcon.Error);
                        break;
                }
            }
        }
        #endregion

        #region OnSessionTimeUpdate event
        /// <summary>
        /// Timer callback that shows elapsed connection time. TimeSpan.ToString gives e.g.
        /// 00:12:34.5678901, and cutting at the last dot gives 00:12:34; a carriage-return
        /// character is then appended.
        /// </summary>
        private void OnSessionTimeUpdate (object state)
        {
            TimeSpan objTS = new TimeSpan(DateTime.Now.Ticks - m_dtSessionStart.Ticks);
            string strTS = objTS.ToString();
            if(strTS.LastIndexOf(".")>0)
            strTS= strTS.Substring(0, strTS.LastIndexOf("."));
            lblTimeConnectedValue.Text = strTS + Convert.ToChar(13);
        }
        #endregion

        #region OnConTimeOut event
        /// <summary>
        /// Stops the connection-timeout timer before aborting, so the callback cannot fire again
        /// while abortConnection runs.
        /// </summary>
        private void OnConTimeOut ( object state )
        {
            m_tmrConTimeout.Change(Timeout.Infinite , Timeout.Infinite ) ;
            abortConnection(GUIContext.ActiveLang.getString(Common.ConTimeout));
        }
        #endregion

        #region OnActivationDisconnect event
        /// <summary>
        /// Fires once, two minutes after an unactivated connection. It drops the activation
        /// control, waits while an activation attempt is still running, then disconnects if the
        /// copy is still unactivated and connected.
        /// </summary>
        private void OnActivationDisconnect(object state)
        {
            m_tmrActivationDisconnect.Change(Timeout.Infinite, Timeout.Infinite );
            if(objActivationCtrl != null)
            {
                lock(objActivationCtrl)
                {
                    objActivationCtrl = null;
                }
            }
            if(GUIContext.AppConManager.IsNetworkConnected && !GUIContext.IsActivated )
            {
                // Busy-waits while pumping window messages; this returns only after the activation
                // code clears m_blnIsActivating.
                while(m_blnIsActivating)
                Application.DoEvents();
                DisplayMessage.Show(GUIContext.ActiveLang.getString(
                Common.ActivationTimeout).Replace("~N~", 2.ToString()),Text,
                MessageBoxButtons.OK ,MessageBoxIcon.Warning,5000);
                Disconnect();
            }
        }
        #endregion

        #region OnTrialUpdate event
        /// <summary>
        /// Trial tick: while the stored KeyDT value is positive, subtracts a fixed 3000000000 from
        /// it and saves the data file at once, so the reduction lasts across restarts. An empty
        /// value is skipped; a non-numeric value throws.
        /// </summary>
        private void OnTrialUpdate(object state)
        {
            if (AppData.readKey("KeyDT") != string.Empty)
            {
                long lngStarted = Int64.Parse(AppData.readKey("KeyDT"));
                if (lngStarted > 0)
                {
                    lngStarted = (lngStarted - 3000000000);
                    AppData.writeKey("KeyDT", lngStarted.ToString());
                    AppData.saveDataFile();
                }
            }
        }
        #endregion

        #region OnCloseTrialUpdate event
        /// <summary>
        /// At close, takes the time since m_dtStarted and subtracts from the stored KeyDT value the
        /// tick difference between that span and tsHelper, then saves. Nothing is written when the
        /// value is empty or not positive.
        /// </summary>
        private void OnCloseTrialUpdate(object state)
        {
            if (AppData.readKey("KeyDT") != string.Empty)
            {
                long lngLeft;
                TimeSpan tsDur = TimeSpan.FromTicks(DateTime.Now.Ticks - m_dtStarted.Ticks);
                TimeSpan tsHelper = TimeSpan.FromMinutes((tsDur.TotalMinutes / 5) * 5);
                lngLeft = Int64.Parse(AppData.readKey("KeyDT"));
                if (lngLeft > 0)
                {
                    lngLeft = lngLeft - (tsDur.Ticks - tsHelper.Ticks);
                    AppData.writeKey("KeyDT", lngLeft.ToString());
                    AppData.saveDataFile();
                }
            }
        }
        #endregion

        #region Autoconnect event
        /// <summary>
        /// One-shot auto-connect: stops its own timer, then connects the active device's bearer
        /// only if that bearer's button is enabled. LAN and a missing active device do nothing.
        /// </summary>
        private void OnAutoConnect(object state)
        {
            m_tmrAutoConnect.Change(Timeout.Infinite, Timeout.Infinite);
            if (GUIContext.AppConManager.ActiveDevice != null)
            {
                if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS" &&
                imgButtonGPRS.Enabled)
                connectGPRS(null);
                else if (GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP" &&
                imgButtonDialUp.Enabled)
                connectDialUp(null);
                else if (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN" &&
                imgButtonWLAN.Enabled)
                connectWLAN(null);
            }
        }
        #endregion
        #endregion

        #region SMS Management
        /// <summary>
        /// Saves each batch of received messages into the Inbox folder and counts unread messages.
        /// The same count goes to both unread fields, which other code reads.
        /// </summary>
        private void OnSMSReceived(object sender, ZafariEventArgs e)
        {
            try
            {
                if (e.objShortMessages != null)
                {
                    GallaRia.DotNet.Safari.Modules.SMSManager objSMS = new GallaRia.DotNet.Safari.Modules.SMSManager();
                    // The folder is the application's startup path combined with the
                    // FolderMessages app setting; a missing setting throws, and the catch logs it.
                    objSMS.SMSFolderPath = System.IO.Path.Combine(
                    Application.StartupPath, System.Configuration.ConfigurationSettings.AppSettings["FolderMessages"].ToString());
                    objSMS.MessagesFolder = GallaRia.DotNet.Safari.Modules.SMSFolderType.INBOX;
                    GUIContext.AppBugsHandler.Log("Saving message", "saving...");
                    objSMS.SaveMessage(e.objShortMessages);
                    GUIContext.AppBugsHandler.Log("Saving message", "saved");
                    int intUnreadMails = objSMS.GetMessages().GetUnreadMessages();
                    GUIContext.AppBugsHandler.Log("Saving message", "done");
                    m_intUnreadMailsChanged = intUnreadMails;
                    m_intUnreadmails = intUnreadMails;
                    objSMS = null;
                }
            }
            catch(Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex,false);
            }
        }

        /// <summary>
        /// Starts SMSThread only when the GPRS device wrapper exists and its SIM reports ready;
        /// otherwise the send request is dropped without any message.
        /// </summary>
        private void OnSMSSend(object sender, ZafariEventArgs e)
        {
            Device objDev = GUIFuncLib.getDevWrapper("GPRS");
            if(objDev!=null)
            if(((ISIM)objDev).GetSIMStatus()==SIMStatus.SIM_OK)
                SMSThread.Start();
        }
        #endregion

        #region import Export Menus
        private void menuCommandImpFromFile_Click(object sender, System.EventArgs e)
        {
            GUIImportExport.ImportFileData();
        }

        private void menuCommandImpFromSIM_Click(object sender, System.EventArgs e)
        {
            GUIImportExport.ImportSimData();
        }

        private void menuCommandImpFromOutlook_Click(object sender, System.EventArgs e)
        {
            GUIImportExport.ImportOutlookData();
        }

        private void menuCommandImpFromOutlookExpress_Click(object sender, System.EventArgs e)
        {
            GUIImportExport.ImportOutlooExpressData();
        }

        private void menuCommandImpFromLotusNotes_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each export handler sets the static FrmExportContacts.Category before ShowDialog, so the
        /// modal dialog opens with that destination. The last value stays set after the dialog
        /// closes.
        /// </summary>
        private void menuCommandExpToFile_Click(object sender, System.EventArgs e)
        {
            FrmExportContacts objExpCt = new FrmExportContacts();
            objExpCt.StartPosition = FormStartPosition.CenterParent;
            FrmExportContacts.Category=ImportExportContactCategory.FROMFILE;
            objExpCt.ShowDialog();
            objExpCt=null;
        }

        private void menuCommandExpToSIM_Click(object sender, System.EventArgs e)
        {
            FrmExportContacts objExpCt = new FrmExportContacts();
            objExpCt.StartPosition = FormStartPosition.CenterParent;
            FrmExportContacts.Category=ImportExportContactCategory.FROMSIM;
            objExpCt.ShowDialog();
            objExpCt=null;
        }

        private void menuCommandExpToOutlook_Click(object sender, System.EventArgs e)
        {
            FrmExportContacts objExpCt = new FrmExportContacts();
            objExpCt.StartPosition = FormStartPosition.CenterParent;
            FrmExportContacts.Category=ImportExportContactCategory.FROMOUTLOOK;
            objExpCt.ShowDialog();
            objExpCt=null;
        }

        private void menuCommandExpToLotusNotes_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Menu events
        /// <summary>
        /// Closing the form runs its close handling; OnDisconnected then skips most UI work because
        /// of m_blnIsClosing.
        /// </summary>
        private void menuCommandExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void menuCommandCut_Click(object sender, System.EventArgs e)
        {
        }

        private void menuCommandCopy_Click(object sender, System.EventArgs e)
        {
        }

        private void menuCommandPaste_Click(object sender, System.EventArgs e)
        {
        }

        private void menuCommandDelete_Click(object sender, System.EventArgs e)
        {
        }

        private void menuCommandSelect_Click(object sender, System.EventArgs e)
        {
        }

        private void menuCommandUndo_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the usage history dialog modally with this window as owner; the log, diagnostics
        /// and usage dialogs below block this window until they close.
        /// </summary>
        private void menuCommandUsageData_Click(object sender, System.EventArgs e)
        {
            FrmSessionsData objUsageData = new FrmSessionsData();
            objUsageData.ShowDialog(this);
        }

        private void menuCommandLogFiles_Click(object sender, System.EventArgs e)
        {
            FrmLogFiles objLogFiles = new FrmLogFiles();
            objLogFiles.ShowDialog(this);
        }

        private void menuCommandDiagnostics_Click(object sender, System.EventArgs e)
        {
            FrmDiagnostics objFrmDiag = new FrmDiagnostics();
            objFrmDiag.ShowDialog(this);
        }

        #endregion

    }
}
