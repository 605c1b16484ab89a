/*
 * Handles the main window's user actions: menu and indicator clicks that connect or disconnect the
 * mobile data, wireless, wired and dial-up links, radio band selection, the unread-message
 * counter, trial upgrade and the auto-update dialogs. Mobile data start-up runs off the UI thread
 * through delegate BeginInvoke: ProcessGPRS opens or initialises the card and starts the shared
 * status monitor, then the DoneGPRS callback runs MDILoadTasks to enable menus, hook status and
 * SMS events and possibly auto-connect. Screens opened here become the single tracked child window
 * in m_objLastMDIClient, which hideLastMDIClient closes before the next one opens.
 * GUIContext.AppConStatus is the shared monitor; code that changes the card suspends it first and
 * resumes or starts it afterwards.
 */
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using System.Xml;

using System.Configuration;

using System.Resources;

using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Common;
using System.Security.Principal;
using Microsoft.Win32;

namespace GallaRia.DotNet.Safari.GUI
{
    /// <summary>
    /// Summary description for frmMDI.
    /// </summary>
    public partial class FrmMDI : RoundForm
    {
        /// <summary>
        /// Each connection menu item first restores the form state and then starts its link with a
        /// null argument; the wireless, wired and dial-up handlers below follow the same two steps.
        /// </summary>
        private void menuItemGPRS_Click(object sender, EventArgs e)
        {
            restoreFormState();
            connectGPRS(null);
        }
        private void menuItemWLAN_Click(object sender, EventArgs e)
        {
            restoreFormState();
            connectWLAN(null);
        }

        private void menuItemLAN_Click(object sender, EventArgs e)
        {
            restoreFormState();
            connectLan(null);
        }

        private void menuItemDialup_Click(object sender, EventArgs e)
        {
            restoreFormState();
            connectDialUp(null);
        }

        /// <summary>
        /// Clicking the logo hides whichever child screen is currently tracked in
        /// m_objLastMDIClient.
        /// </summary>
        private void pctbxLogo_Click(object sender, EventArgs e)
        {
            hideLastMDIClient();
        }

        /// <summary>
        /// The menu command's ImageIndex is the band number passed to setBand, so entries with a
        /// negative index are ignored. For example, a command with ImageIndex 2 calls setBand(2)
        /// and moves the check mark to that item. Menus are disabled and the status monitor is
        /// suspended for the change. The finally block always reports the card's current status,
        /// enables the mobile data button only if every step succeeded, and resumes the monitor.
        /// </summary>
        private void OnBand_Click(object sender, EventArgs e)
        {
            MenuCommand objSel = (MenuCommand)sender;
            Device devSelected = null;
            bool blnConnectStatus = false;

            if (objSel.ImageIndex >= 0)
            {
                devSelected = GUIFuncLib.getDevWrapper("GPRS");
                if (devSelected != null)
                {
                    try
                    {
                        enabledisableMenus(false);
                        GUIContext.AppConStatus.Suspend();
                        ((IBandSelection)devSelected).setBand(objSel.ImageIndex);
                        // Clears every band item so that only the chosen one ends up checked.
                        foreach (MenuCommand objMnuCmd in menuCommandBandSelection.MenuCommands)
                            objMnuCmd.Checked = false;

                        objSel.Checked = true;
                        // Blocks the UI thread for INT_VPN_AUTO_CONNECT_DELAY between the band
                        // change and the statistics query.
                        Thread.Sleep(INT_VPN_AUTO_CONNECT_DELAY);
                        ((IGPRSNetworkStats)devSelected).getNetworkStats();
                        blnConnectStatus = true;
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Band_Sel_Successfully), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        // Any failure disables mobile data. The check mark moves only after
                        // setBand returns, so a checked item points to a failed statistics query
                        // and an unchecked one to a failed band change. The exception is an item
                        // that was already checked before the click.
                        imgButtonGPRS.Enabled = menuItemGPRS.Enabled = false;

                        if (objSel.Checked)
                            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Band_Sel_NetStatFail), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Band_Sel_Error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Runs on success and failure alike, so the indicators always reflect the
                        // card's status after the attempt.
                        this.OnNetworkStateChanged(((IGPRSNetworkStats)devSelected).GPRSStatus);
                        imgButtonGPRS.Enabled = menuItemGPRS.Enabled = blnConnectStatus;
                        GUIContext.AppConStatus.Resume();
                    }
                }
            }
        }

        /// <summary>
        /// Timer poll that copies the main form's unread count into the SMS indicator; errors are
        /// only logged, and the caption keeps its last value.
        /// </summary>
        private void tmrRecvSMS_Tick(object sender, EventArgs e)
        {
            try
            {
                m_intUnreadMailsChanged = GUIContext.SafariMainForm.UnReadMails;
                indicatorSMS.Caption = m_intUnreadMailsChanged.ToString();
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        #region Functions
        /// <summary>
        /// Routes the disconnect menu through the Connect button's own click handler, so both
        /// follow the same path.
        /// </summary>
        private void menuItemDisconnect_Click(object sender, EventArgs e)
        {
            restoreFormState();
            imgButtonConnect_Click(imgButtonConnect, EventArgs.Empty);
        }
        #endregion Functions

        #region MouseEvents
        private void pctbxLogo_MouseLeave(object sender, EventArgs e)
        {
            setCursor(Cursors.Default);
        }

        /// <summary>
        /// Clickable areas (logo, SMS and VPN indicators, banner) show a hand cursor on enter and
        /// restore the default cursor on leave.
        /// </summary>
        private void pctbxLogo_MouseEnter(object sender, EventArgs e)
        {
            setCursor(Cursors.Hand);
        }

        private void indicatorSMS_MouseEnter(object sender, EventArgs e)
        {
            setCursor(Cursors.Hand);
        }

        /// <summary>
        /// Opening a child screen always follows the same order: return to normal state, close any
        /// sub-toolbar, hide the previous child, then record the new form in m_objLastMDIClient so
        /// it can be hidden later. GetDimensions and Closing are wired before Show, and the panel
        /// container is hidden while the child is shown.
        /// </summary>
        private void indicatorSMS_Click(object sender, EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            hideSubToolbar();
            hideLastMDIClient();
            FrmSMS objFormSMS = new FrmSMS();
            m_objLastMDIClient = objFormSMS;

            objFormSMS.MdiParent = this;
            objFormSMS.GetDimensions += new MDIClientGetDimensionsHandler(OnGetDimensions);
            objFormSMS.Closing += new CancelEventHandler(OnMDIClientClosing);
            objFormSMS.Show();

            flexPanelContainer.Visible = false;
        }

        private void indicatorSMS_MouseLeave(object sender, EventArgs e)
        {
            setCursor(Cursors.Default);
        }

        /// <summary>
        /// Opens the VPN screen after the same normal-state and cleanup steps used for the SMS
        /// screen.
        /// </summary>
        private void indicatorVPN_Click(object sender, EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            hideSubToolbar();
            hideLastMDIClient();
            controlVPN();
        }

        private void indicatorVPN_MouseLeave(object sender, EventArgs e)
        {
            setCursor(Cursors.Default);
        }

        private void indicatorVPN_MouseEnter(object sender, EventArgs e)
        {
            setCursor(Cursors.Hand);
        }

        /// <summary>
        /// Stretches the whole skin image IMAGES_Z5 over the picture box's client rectangle,
        /// whatever its size.
        /// </summary>
        private void pctbxConState_Paint(object sender, PaintEventArgs e)
        {
            Image objImg = GUIContext.ActiveSkin.IMAGES_Z5;
            e.Graphics.DrawImage(objImg, pctbxConState.ClientRectangle, 0, 0, objImg.Width, objImg.Height, GraphicsUnit.Pixel);
        }

        private void flexAnimatorBanner_MouseEnter(object sender, EventArgs e)
        {
            setCursor(Cursors.Hand);
        }

        /// <summary>
        /// Opens the banner address read from the KeyAdvURL setting in IExplore.exe.
        /// </summary>
        private void flexAnimatorBanner_Click(object sender, EventArgs e)
        {
            Process.Start("IExplore.exe", AppData.readKey("KeyAdvURL"));
        }

        private void flexAnimatorBanner_MouseLeave(object sender, EventArgs e)
        {
            setCursor(Cursors.Default);
        }

        /// <summary>
        /// This body is empty, so the label Paint handlers that call it add nothing to the default
        /// drawing.
        /// </summary>
        private void paintLabel(Label lblControl, PaintEventArgs e)
        {
        }

        private void lblProfileValue_Paint(object sender, PaintEventArgs e)
        {
            paintLabel(lblProfileValue, e);
        }

        private void lblReceiveVol_Paint(object sender, PaintEventArgs e)
        {
            paintLabel(lblReceiveVol, e);
        }

        private void lblSendVol_Paint(object sender, PaintEventArgs e)
        {
            paintLabel(lblSendVol, e);
        }

        private void lblTimeConnectedValue_Paint(object sender, PaintEventArgs e)
        {
            StringFormat sfControlText = new StringFormat(StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.FitBlackBox);
            sfControlText.Alignment = StringAlignment.Far;
            sfControlText.Dispose();
        }

        /// <summary>
        /// Enterprise editions refuse ad hoc mode unless the AdHocWiFi preference is set. The early
        /// return still passes through the finally block, so the status monitor is started or
        /// resumed even when the request is refused. Otherwise intAdHoc is 1 only during the
        /// setConnectionValidState("WLAN") call, and the wireless scan screen then opens as the
        /// tracked child.
        /// </summary>
        private void menuCommandAdHoc_Click(object sender, EventArgs e)
        {


            try
            {
                if( GUIContext.ZafariEdition == ZMEdition.Enterprise && !GUIContext.TKitPreferences.AdHocWiFi )
                {
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AdHoc_Error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    intAdHoc = 1;
                    // Processes pending window messages before the wireless state is set.
                    Application.DoEvents();
                    setConnectionValidState("WLAN");
                    intAdHoc = 0;
                }
                hideLastMDIClient();
                
                // Throwing here reaches the catch block, which logs the error and shows the
                // ErrorWhileConWLAN message instead of opening the scan screen.
                if (GUIContext.AppConManager.ActiveDevice == null)
                    throw new Exception(GUIContext.ActiveLang.getString(Common.DevNotInitForWLAN));
                
                frmWLanScan objWlanScan = new frmWLanScan();
                m_objLastMDIClient = objWlanScan;

                objWlanScan.MdiParent = this;
                objWlanScan.GetDimensions += new MDIClientGetDimensionsHandler(OnGetDimensions);
                objWlanScan.Closing += new CancelEventHandler(OnMDIClientClosing);
                objWlanScan.Show();

                flexPanelContainer.Visible = false;


            }
            catch (Exception ex)
            {
                intAdHoc = 0;
                GUIContext.AppBugsHandler.Log(ex, false);
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ErrorWhileConWLAN), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }			
            finally
            {
                // HasStarted chooses between the first Start of the monitor and a Resume after an
                // earlier Suspend.
                if (!GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Start();
                else
                    GUIContext.AppConStatus.Resume();
            }
        }

        /// <summary>
        /// The product key goes to the web service first; the local context is upgraded and the
        /// separator, upgrade and buy items are hidden only if that call returns. Any exception
        /// leaves all three items visible and shows the failure message.
        /// </summary>
        private void menuCommandUpgradeTrial_Click(object sender, EventArgs e)
        {
            try
            {
                Security.ZMWSClient.UpgradeTrial(AppData.readKey("KeyProductKey"));
                GUIContext.UpgradeTrial();
                menuCommandSep.Visible = false;
                menuCommandUpgradeTrial.Visible = false;
                menuCommandBuyOnline.Visible = false;
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.TrialUpgradeSuccess), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch(Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.TrialUpgradeFailure), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void menuCommandBuyOnline_Click(object sender, EventArgs e)
        {
            try
            {
                // The stored user email is appended directly to the buy address; failure to start
                // the browser is only logged.
                Process.Start("Iexplore.exe", AppData.readKey("KeyBuyURL") + AppData.readKey("KeyUserEmail"));
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }
        #endregion MouseEvents

        /// <summary>
        /// When the status monitor reports that SMS is configured, menus turned off by
        /// enabledisableMenus(false) elsewhere in this file are enabled again.
        /// </summary>
        private void AppConStatus_SMSConfigured(object sender, ZafariEventArgs e)
        {
            enabledisableMenus(true);
        }

        /// <summary>
        /// Clicking the collapsed bar changes the form state only when the form is not already
        /// Normal.
        /// </summary>
        private void collapsiblePanelSCBar_Clicked(object sender, EventArgs e)
        {
            if (this.StateOfForm != RoundFormState.Normal)
                this.setFormState(RoundFormState.Normal);
        }

        /// <summary>
        /// Nothing happens unless m_blnCanConnect is set. A link counts as up when the Connect
        /// button's caption equals the localised Disconnect text. In that case the user may be
        /// asked to confirm (skipped while the system is suspending), and any open sub-toolbar of a
        /// non-connection button gets a click before Disconnect. Otherwise the link connects if its
        /// button is enabled; only this handler sets blnShowAnimation first.
        /// </summary>
        private void indicatorGPRS_Click(object sender, EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            hideSubToolbar();

            if (m_blnCanConnect)
            {
                if (imgButtonConnect.Caption == GUIContext.ActiveLang.getString(Common.Disconnect))
                {
                    if (!m_blnIsSystemSuspending && GUIContext.AppPreferences.SafariPreferences.AskBeforeClose)
                    {
                        DialogResult objDialogResult = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DoUDisconnect), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (objDialogResult == DialogResult.No)
                            return;
                    }

                    // The last pressed button gets another click only if it is down and is none of
                    // the four connection buttons.
                    if ( m_imgButtonLast != null  && m_blnDown && (m_imgButtonLast != imgButtonGPRS &&
                                    m_imgButtonLast != imgButtonLAN && m_imgButtonLast != imgButtonWLAN && m_imgButtonLast != imgButtonDialUp))
                        ToolbarButton_Click(m_imgButtonLast, e);

                    Disconnect();
                }
                else if (imgButtonGPRS.Enabled)
                {
                    blnShowAnimation = true;
                    connectGPRS(null);
                }
            }
        }

        /// <summary>
        /// Same flow as indicatorGPRS_Click for the wired link, without setting blnShowAnimation.
        /// </summary>
        private void indicatorLAN_Click(object sender, EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            hideSubToolbar();

            if (m_blnCanConnect)
            {
                if (imgButtonConnect.Caption == GUIContext.ActiveLang.getString(Common.Disconnect))
                {
                    if (!m_blnIsSystemSuspending && GUIContext.AppPreferences.SafariPreferences.AskBeforeClose)
                    {
                        DialogResult objDialogResult = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DoUDisconnect), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (objDialogResult == DialogResult.No)
                            return;
                    }

                    if ( m_imgButtonLast != null  && (m_blnDown && m_imgButtonLast != imgButtonGPRS &&
                                    m_imgButtonLast != imgButtonLAN && m_imgButtonLast != imgButtonWLAN && m_imgButtonLast != imgButtonDialUp))
                        ToolbarButton_Click(m_imgButtonLast, e);

                    Disconnect();
                }
                else if (imgButtonLAN.Enabled)
                    connectLan(null);
            }
        }

        /// <summary>
        /// Same flow as indicatorGPRS_Click for the wireless link, without setting
        /// blnShowAnimation.
        /// </summary>
        private void indicatorWLAN_Click(object sender, EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            hideSubToolbar();

            if (m_blnCanConnect)
            {
                if (imgButtonConnect.Caption == GUIContext.ActiveLang.getString(Common.Disconnect))
                {
                    if (!m_blnIsSystemSuspending && GUIContext.AppPreferences.SafariPreferences.AskBeforeClose)
                    {
                        DialogResult objDialogResult = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DoUDisconnect), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (objDialogResult == DialogResult.No)
                            return;
                    }

                    if ( m_imgButtonLast != null  && (m_blnDown && m_imgButtonLast != imgButtonGPRS &&
                                    m_imgButtonLast != imgButtonLAN && m_imgButtonLast != imgButtonWLAN && m_imgButtonLast != imgButtonDialUp))
                        ToolbarButton_Click(m_imgButtonLast, e);

                    Disconnect();
                }
                else if (imgButtonWLAN.Enabled)
                    connectWLAN(null);
            }
        }
        /// <summary>
        /// Same flow as indicatorGPRS_Click for the dial-up link, without setting blnShowAnimation.
        /// </summary>
        private void indicatorDialup_Click(object sender, EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            hideSubToolbar();

            if (m_blnCanConnect)
            {
                if (imgButtonConnect.Caption == GUIContext.ActiveLang.getString(Common.Disconnect))
                {
                    if (!m_blnIsSystemSuspending && GUIContext.AppPreferences.SafariPreferences.AskBeforeClose)
                    {
                        DialogResult objDialogResult = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DoUDisconnect), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (objDialogResult == DialogResult.No)
                            return;
                    }

                    if ( m_imgButtonLast != null  && (m_blnDown && m_imgButtonLast != imgButtonGPRS &&
                                    m_imgButtonLast != imgButtonLAN && m_imgButtonLast != imgButtonWLAN && m_imgButtonLast != imgButtonDialUp))
                        ToolbarButton_Click(m_imgButtonLast, e);

                    Disconnect();
                }
                else if (imgButtonDialUp.Enabled)
                    connectDialUp(null);
            }
        }


        #region New Dialup Code
        /// <summary>
        /// Clears the down, last-button and moving flags before setPosOfSubToolBars repositions the
        /// last panel, so the panel is placed with the toolbar already marked as up.
        /// </summary>
        private void hideSubToolbar()
        {
            this.m_blnDown = false;
            this.m_imgButtonLast = null;
            this.m_blnMovingSubToolbar = false;
            setPosOfSubToolBars(this.m_flexPanelLast);
        }

        /// <summary>
        /// Adapters that let an event handler and a menu command both reach hideSubToolbar.
        /// </summary>
        private void OnHideSubToolbar(object sender, EventArgs e)
        {
            hideSubToolbar();
        }

        private void OnCmdHideSubToolbar(MenuCommand objCmd)
        {
            hideSubToolbar();
        }
        #endregion New Dialup Code

        private void imgButtonGPRS_Load(object sender, System.EventArgs e)
        {

        }

        private void imgButtonSupport_Load(object sender, System.EventArgs e)
        {

        }


        #region  New Method to OpenPublicWifi

        /// <summary>
        /// Runs SuspendWiFi on a thread-pool thread; EnablePubliWiFiControls is the completion
        /// callback. The returned IAsyncResult is not kept.
        /// </summary>
        private void OpenPublicWiFi()
        {
            ExecutePublicWiFi _ExecutePublicWiFi = new ExecutePublicWiFi(this.SuspendWiFi);
            AsyncCallback _CallBackWiFi = new AsyncCallback(this.EnablePubliWiFiControls);
            IAsyncResult _Iar =  _ExecutePublicWiFi.BeginInvoke(_CallBackWiFi, null);
        }

        private void EnablePubliWiFiControls(IAsyncResult iAResult)
        {
            System.Diagnostics.Debug.WriteLine("Over");
            // Gets the delegate back from AsyncResult.AsyncDelegate because EndInvoke must be
            // called on the instance that began the call; EndInvoke rethrows any exception raised
            // in SuspendWiFi.
            ExecutePublicWiFi _ExecutePublicWiFi = (ExecutePublicWiFi)((System.Runtime.Remoting.Messaging.AsyncResult)iAResult).AsyncDelegate;
            
            _ExecutePublicWiFi.EndInvoke(iAResult);
        }
        private void SuspendWiFi()
        {
            GUIContext.AppConStatus.Suspend();
        }
        /// <summary>
        /// This method call backend delegate...to search for hotspots in thread
        /// </summary>
        private void ImplementWLANExplorer()
        {
            // Starts SearchWLANExplorer on a thread-pool thread with EndSearching as the
            // completion callback, so the window stays responsive during the ten-second wait.
            ExecuteWLANExplorer _ExecuteWLANExplorer = new ExecuteWLANExplorer(this.SearchWLANExplorer);
            AsyncCallback _CallBackWlan = new AsyncCallback(this.EndSearching);
            IAsyncResult iasyrs = _ExecuteWLANExplorer.BeginInvoke(_CallBackWlan,null);
        }

        /// <summary>
        /// Launches OpenWlanExplorer.exe from the application folder through the shell and kills it
        /// 10000 ms (ten seconds) later, blocking this worker thread meanwhile. If the process has
        /// already exited, Kill throws, and EndInvoke in EndSearching rethrows that exception.
        /// </summary>
        private void SearchWLANExplorer()
        {

            using (Process objWLANProcess = new Process())
            {
                objWLANProcess.StartInfo.FileName = Application.StartupPath + "\\OpenWlanExplorer.exe";
                objWLANProcess.StartInfo.UseShellExecute = true;
                objWLANProcess.Start();

                Thread.Sleep(10000);
                objWLANProcess.Kill();
            }
        }
       
        /// <summary>
        /// This does the routine thing...that is clean-up
        /// </summary>
        private void EndSearching(IAsyncResult iAResult)
        {
            ExecuteWLANExplorer _ExecuteWLANExplorer = (ExecuteWLANExplorer)((System.Runtime.Remoting.Messaging.AsyncResult)iAResult).AsyncDelegate;
            try
            {
                _ExecuteWLANExplorer.EndInvoke(iAResult);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        #endregion
        #region GPRS Initialization

        /// <summary>
        /// Receives initialisation progress from the card, subscribed in ProcessGPRS before the
        /// first SIM initialisation. Each stage puts its localised text through
        /// SearchNetwork.GetNetworkName and starts the indicator scrolling only if it is not
        /// scrolling already. Any other status is ignored.
        /// </summary>
        private void OnGPRSDeviceActivityOccurred(GPRSDeviceActivityStatus enStatus)
        {
            switch (enStatus)
            {
                case GPRSDeviceActivityStatus.ConfiguringSIM:
                    indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.ConfigSIM), true);
                    if (!indicatorGPRS.IsScrolling)
                        indicatorGPRS.beginScroll();

                    break;

                case GPRSDeviceActivityStatus.ConfiguringGSM:
                    indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.ConfigGSM), true);
                    if (!indicatorGPRS.IsScrolling)
                        indicatorGPRS.beginScroll();

                    break;

                case GPRSDeviceActivityStatus.AttachingToNetwork:
                    indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.AttachingToNetwork), true);
                    if (!indicatorGPRS.IsScrolling)
                        indicatorGPRS.beginScroll();

                    break;
            }
        }
        /// <summary>
        /// This method initializes GPRS in thread..For first time load GPRS, this is called
        /// </summary>
        private void StartGPRSInitializing()
        {
            // The two timers are enabled before the worker starts, so the GSM-found check can fire
            // while initialisation is still running; DoneGPRS is called when ProcessGPRS finishes.
            tmrLSMsg.Enabled = true;
            tmrGSMFound.Enabled = true;
            InitializeGPRS _InitGPRS = new InitializeGPRS(ProcessGPRS);
            AsyncCallback _CallBack = new AsyncCallback(this.DoneGPRS);
            IAsyncResult iAs = _InitGPRS.BeginInvoke(_CallBack,null);
        }
        /// <summary>
        /// Workings thread-1 for GPRS
        /// </summary>
        private void ProcessGPRS()
        {
            // Runs on a worker thread. Before the card's first initialisation, the progress
            // handler is attached; afterwards it is detached, which matches because delegates with
            // the same target and method compare equal. Menus and device buttons are prepared even
            // without a card, but with no card the method returns before the monitor is touched.
            bool blnGPRSinitialized = false;
            Device objDevice = GUIFuncLib.getDevWrapper("GPRS"); ;
            if (objDevice != null)
            {
                //Subscribe to this event to update UI with the latest network available when GPRS is intializing
                if (!((ISIM)objDevice).OnceInitialized)
                    ((ISIM)objDevice).DeviceActivityOccurred += new DeviceActivityStatEventHandler(OnGPRSDeviceActivityOccurred);
                else
                    ((ISIM)objDevice).DeviceActivityOccurred -= new DeviceActivityStatEventHandler(OnGPRSDeviceActivityOccurred);
            }
            if (!this.m_blnActivated)
                initMenus();
            setLocationProfileMenus();

            DisableDeviceButtons();

            if (objDevice == null)
                return;

            // The first run stays false until InitializeSIM succeeds on a ready SIM; later runs
            // use the result of reopening the active device instead.
            if (!((ISIM)objDevice).OnceInitialized)
                blnGPRSinitialized = false;
            else
                blnGPRSinitialized = GUIContext.AppConManager.ActiveDevice.ReOpenDevice();
            
            // The unread-message count, the monitor's device and the monitor start all depend on
            // the SIM being Ready; a locked or missing SIM leaves the monitor untouched.
            if (((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK)
            {
                if (!((ISIM)objDevice).OnceInitialized)
                    blnGPRSinitialized = objDevice.InitializeSIM();

                if (blnGPRSinitialized && GUIContext.AppConManager.ActiveDevice != null)
                    UnReadMails = this.SaveUnReadMails();


                // The device is attached to the monitor only once, when none is set, and the
                // connection manager is linked to the same monitor at that point.
                if (GUIContext.AppConStatus.DeviceWrapper == null)
                {
                    GUIContext.AppConStatus.DeviceWrapper = GUIContext.AppConManager.ActiveDevice;
                    GUIContext.AppConManager.StatusOfMonitor = GUIContext.AppConStatus;
                }

                if (!GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Start();
                else
                    GUIContext.AppConStatus.Resume();
            }
        }

        /// <summary>
        /// Workings thread-2 after GPRS intialization
        /// </summary>
        private void DoneGPRS(IAsyncResult iAResult)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AsyncCallback(DoneGPRS), iAResult);
                return;
            }

            Device objGPRSDev = null;

            // EndInvoke rethrows any exception from ProcessGPRS; such an exception is logged and
            // the load tasks still run.
            InitializeGPRS _InitializeGPRS = (InitializeGPRS)((System.Runtime.Remoting.Messaging.AsyncResult)iAResult).AsyncDelegate;

            try
            {
                _InitializeGPRS.EndInvoke(iAResult);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            

            try
            {
                objGPRSDev = GUIFuncLib.getDevWrapper("GPRS");
                // When the card reports an empty network name, the indicator falls back to the
                // Common.GPRS label.
                if (objGPRSDev != null && ((IGPRSNetworkStats)objGPRSDev).Network == String.Empty)
                    indicatorGPRS.Caption = SearchNetwork.GetNetworkName(Common.GPRS, true);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            //Carry out other post tasks not dependent on GPRS device intialization
            MDILoadTasks();
            // Set only after MDILoadTasks returns.
            m_blnGPRSDone = true;
        }

        /// <summary>
        /// This method Saves the UnRead Mails and returns total 
        /// UnRead mails count
        /// </summary>
        /// <returns>Total unread mails count</returns>
        private int SaveUnReadMails()
        {
            // Reads unread messages from the card into aMsgsInArray. The LS variant is used for
            // the LightSpeed OEM card or when PDU mode applies, and the plain variant otherwise.
            // The messages are stored in the Inbox under the folder named by the FolderMessages
            // setting, below the application folder. If the stored messages can be read, their
            // unread count replaces the card's count. Any exception returns 0, including a missing
            // FolderMessages setting, whose null value throws on ToString.
            SMSManager smsManager = null;
            int intUnReadMails = 0;
            ShortMessage[] aMsgsInArray = null;
            try
            {

                Device dev = GUIFuncLib.getDevWrapper("GPRS");
                if (dev != null)
                {
                    smsManager = new SMSManager();
                    smsManager.SMSFolderPath = Path.Combine(Application.StartupPath, ConfigurationSettings.AppSettings["FolderMessages"].ToString());
                    smsManager.MessagesFolder = SMSFolderType.INBOX;
                    if ((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed) ||
                                    GUIFuncLib.IsPDUApplicable())
                        ((ISMS)dev).SaveLSUnreadMails(ref intUnReadMails, ref aMsgsInArray);
                    else
                        ((ISMS)dev).SaveUnreadMails(ref intUnReadMails, ref aMsgsInArray);

                    if (aMsgsInArray != null)
                        smsManager.SaveMessage(aMsgsInArray);

                    if (smsManager.GetMessages() != null)
                        intUnReadMails = smsManager.GetMessages().GetUnreadMessages();
                }
            }
            catch (Exception ex)
            {
                intUnReadMails = 0;
                GUIContext.AppBugsHandler.Log(ex, false);
            }

            return intUnReadMails;
        }

        /// <summary>
        /// This method carries out post GPRS initialization tasks
        /// </summary>
        private void MDILoadTasks()
        {
            // Non-enterprise editions just enable menus. Enterprise editions rebuild the menus and
            // set m_blnCanConnect, which the indicator click handlers require before they act.
            if (GUIContext.ZafariEdition != ZMEdition.Enterprise)
                this.enabledisableMenus(true);
            else
            {
                initMenus();
                m_blnCanConnect = true;
            }

            //Enable Informative message for GSM or disable
            if (m_blnGPRSDefaultActivated || (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed))
            {
                Device objGPRSDevice = GUIFuncLib.getDevWrapper("GPRS");

                // The signal display turns on only for a card whose bearer is GPRS and whose SIM
                // is Ready.
                if (objGPRSDevice != null && objGPRSDevice.Bearer == "GPRS" && ((ISIM)objGPRSDevice).GetSIMStatus() == SIMStatus.SIM_OK)
                    SigStrengthOn();
            }

            // Auto-connect needs the flag, no existing network connection, an enabled Connect
            // button and GPRS as the stored last bearer. Each unhook comes before its hook, so
            // repeated calls leave one subscription. If the first three conditions hold, the
            // events are hooked whatever the last bearer is.
            if (m_blnAutoConnect && !GUIContext.AppConManager.IsNetworkConnected && imgButtonConnect.Enabled)
            {
                unhookFromStatusEvents();
                hookToStatusEvents();
                unHookFromSMSEvents();
                hookToSMSEvents();
                if (AppData.readKey("KeyLastBearer") == "GPRS")
                {
                    blnShowAnimation = false;
                    OnAutoConnect(null);
                }
            }
            else
            {
                unhookFromStatusEvents();
                hookToStatusEvents();
                unHookFromSMSEvents();
                hookToSMSEvents();
            }

            // Redraws the connection state with an empty status text once loading is done.
            drawGPRSConStateChange(String.Empty);
        }

        #endregion GPRS Initialization

        #region AutoUpdate
        /// <summary>
        /// This method for the Auto Updates
        /// </summary>
        private void tmAutoUpdate_Tick(object sender, EventArgs e)
        {
            // A check runs only when the form is activated in memory, the stored FlagActivated
            // parses as true and auto-update is enabled. bool.Parse throws on a missing or invalid
            // value, and the catch logs that.
            try
            {
                if (m_blnActivated && bool.Parse(AppData.readKey("FlagActivated")) && GUIContext.TKitPreferences.AutoUpdates.EnableAutoUpdate)
                {
                    // After the first qualifying tick, the interval becomes 300000 ms, so later
                    // checks run every five minutes.
                    if (tmAutoUpdate.Interval != 300000)
                        tmAutoUpdate.Interval = 300000;

                    // Disabled during CheckUpdates so dialogs shown by the check, which pump
                    // messages, cannot start a second tick. The finally block re-enables the timer
                    // on every path, including ticks that checked nothing.
                    tmAutoUpdate.Enabled = false;

                    objAutoUpdate.CheckUpdates();
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log("Auto Update Timer Error", ex.ToString());
            }
            finally
            {
                tmAutoUpdate.Enabled = true;
            }
        }
        #endregion AutoUpdate

        #region GSM Found Timer
        private void tmrGSMFound_Tick(object sender, EventArgs e)
        {
            // Acts as a one-shot check: it disables itself first and runs again only when
            // StartGPRSInitializing re-enables it.
            tmrGSMFound.Enabled = false;

            try
            {
                Device objGPRSDevice = GUIFuncLib.getDevWrapper("GPRS");
                // An index of -1 means no card is selected, so nothing is shown; a locked SIM also
                // returns without a message.
                if (objGPRSDevice != null && objGPRSDevice.SelectedHDevIndex != -1)
                {
                    if (((ISIM)objGPRSDevice).GetSIMStatus() == SIMStatus.SIM_PIN_REQD)
                        return;

                    // The search message appears only when the status is none of GSM_Available,
                    // UMTS_Available, GPRS_Attached or UMTS_Attached.
                    if (((IGPRSNetworkStats)objGPRSDevice).GPRSStatus != GSM_GPRS_Status.GSM_Available && ((IGPRSNetworkStats)objGPRSDevice).GPRSStatus != GSM_GPRS_Status.UMTS_Available
                        && ((IGPRSNetworkStats)objGPRSDevice).GPRSStatus != GSM_GPRS_Status.GPRS_Attached && ((IGPRSNetworkStats)objGPRSDevice).GPRSStatus != GSM_GPRS_Status.UMTS_Attached)
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.GSMNotFoundZMSearching), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, 5000);
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }
        #endregion GSM Found Timer
        /// <summary>
        /// This method will be called on computer restart to display messages about applying 
        /// update which must be applied on restart. This method opens frmRestart form
        /// </summary>
        private void UpdatesDownLoaded()
        {
            // Re-enables the menus that DownloadingUpdate turned off, and does this before it
            // checks whether updates are pending.
            this.enabledisableMenus(true);

            #region Restart Application in case of Updates
            bool blnApplyChanges = false;
            bool blnRestartSystem = false;

            long lngReminderTicks = 0;

            frmAutoUpdate objfrmAutoUpdate = new frmAutoUpdate();
            // The dialog returns the user's choice through out parameters. Apply writes
            // ApplyChanges=True, moves objAutoUpdate into a local and clears the field, shows the
            // restart dialog modally, closes this form and then applies the updates through the
            // local reference. Otherwise a reminder is scheduled with the returned ticks and
            // restart flag.
            if (objAutoUpdate.PendingUpdates)
            {
                objfrmAutoUpdate.ShowForm(this, out blnApplyChanges,
                                             (int)enAutoUpdateUIStatus.UpdateDownLoaded, objAutoUpdate.CriticalUpdate, 
                                             out lngReminderTicks, out blnRestartSystem);
                                             
                if (blnApplyChanges)
                {
                    AppData.writeKey("ApplyChanges", "True");
                    var objUpdateToApply = objAutoUpdate;
                    objAutoUpdate = null;
                    frmRestart objFrmRestart = new frmRestart();
                    objFrmRestart.ShowDialog(this);

                    this.Close(); //J U S T - G O and C L O S E the Zafari form


                    //Now  ApplyChanges() and re-open
                    objUpdateToApply.ApplyChanges();
                }
                else
                    objAutoUpdate.ReminderOfApplyChanges(lngReminderTicks, blnRestartSystem);

                // The timer is re-enabled after either choice.
                tmAutoUpdate.Enabled = true;
            }
            #endregion
        }



        private void DownloadingUpdate()
        {
            // Menus stay disabled during a download until UpdatesDownLoaded enables them again.
            this.enabledisableMenus(false);
        }
        private void ShowUpdates()
        {
        }

        /// <summary>
        /// This method creates a lockfile. Opens frmDownloads from where user 
        /// can decide to apply update on next restart , restart now or download now.
        /// </summary>
        private void OnUpdatesAvailable(XmlNode objUpdatedList, out bool blnDownloadUpdates,
                                     out string strDownLoadUpdateIds, out long lngDownLoadTicks, 
                                     out bool blnCheckDownLoadsonStartup)
        {



            // All out parameters start as no-download defaults. If updates are already pending,
            // the download dialog is skipped and UpdatesDownLoaded runs, so the caller always
            // receives false, an empty id list and zero ticks. Otherwise the download dialog fills
            // in the user's choice.
            frmDownLoads objFormDownload = new frmDownLoads();
            blnDownloadUpdates = false;
            strDownLoadUpdateIds = "";

            blnCheckDownLoadsonStartup = false;
            lngDownLoadTicks = 0;
            if (!objAutoUpdate.PendingUpdates)
            {

                objFormDownload.ShowForm(this, out blnDownloadUpdates, (int)enDownLoadUIStatus.DownLoadUpdates, objUpdatedList,
                                        out strDownLoadUpdateIds, out lngDownLoadTicks, out blnCheckDownLoadsonStartup);
               
            }
            else
            {
                UpdatesDownLoaded();
            }
        }

        private void OnUpdateNotAvailable()
        {
        }

        private void ChangesApplied()
        {
        }

        /// <summary>
        /// Restarts the auto-update timer at the end of an update session.
        /// </summary>
        private void AutoUpdateSessionComplete()
        {
            tmAutoUpdate.Enabled = true;
        }

        private void OnLocalUpdateError(int intErrorCode, string strErrorMsg)
        {
            // Logs only the message text; the error code is not recorded.
            GUIContext.AppBugsHandler.Log("Auto Update Local Error", strErrorMsg);
        }

        private void menuControlMDI_Selected(MenuCommand item)
        {
        }
    }
}
