/*
 * Event handlers for the main window's menus, toolbar buttons and tray menu. Radio switches ask
 * for confirmation, then turn the cellular or wireless device on or off, relabel the menu and tray
 * items, and pause and resume connection-status polling. Other handlers open modal dialogs or
 * launch applications whose targets come from AppData keys. Every sub-button handler first calls
 * its category button handler, and every category handler goes through ToolbarButton_Click.
 * ToolbarButton_Click uses the shared fields m_imgButtonLast, m_blnDown and m_blnMovingSubToolbar
 * to track which sub-bar is expanded and to wait until the slide animation finishes.
 */
using System;
using System.IO;
using System.Threading;
using System.Net.Sockets;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using System.ServiceProcess;

using Crownwood.DotNetMagic.Menus;

using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace GallaRia.DotNet.Safari.GUI
{
    public partial class FrmMDI : RoundForm
    {
        //============================= FrmMDIToolbar =============================//
        //========================= General Functions ========================//

        #region MenuClickEvents

        private void menuCommandSwitchGPRS_Click(System.Object sender, System.EventArgs e)
        {
            // The current menu caption decides whether the user is asking to switch the radio on
            // or off. The confirmation wording depends on the card check and on the device's
            // roaming type.
            DialogResult confirm;
            bool deviceisenabled = false;
            // Set only when the off request is handed to the disconnect handler. The finally block
            // then leaves the menus, switching state and status polling as they are.
            bool waitdeviceerrorfixed = false;
            bool isNovatelIICard;
            string friendlyName = "";

            // Read once and reused in all three wording decisions below, so the card type cannot
            // change partway through one click.
            isNovatelIICard = IsNovatelCard();
            Device objGPRSDevice = GUIFuncLib.getDevWrapper("GPRS");
            // The caption currently offers to switch the radio off, so the radio is on now and
            // this click turns it off. The caption is compared against both the GSM/GPRS and the
            // UMTS "off" strings, because either label may be showing.
            if ((menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_off) || menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_off)))
            {

                // Casting the GPRS device to IGPRSNetworkStats assumes the wrapper returned for
                // "GPRS" implements that interface. A RoamingType of 1 on that card selects the
                // UMTS wording instead of the GPRS wording.
                if (isNovatelIICard && ((IGPRSNetworkStats)objGPRSDevice).RoamingType == 1)
                    confirm = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.RUSure_UMTSRadOff), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);  // YESNO_WARNING
                else
                    confirm = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.RUSure_GPRSRadOff), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);     // YESNO_WARNING
                // deviceisenabled holds the requested state, not the current one: false here means
                // "disable".
                deviceisenabled = false;
            }
            else
            {

                if (isNovatelIICard && ((IGPRSNetworkStats)objGPRSDevice).RoamingType == 1)
                    confirm = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.RUSure_UMTSRadOn), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);      // YESNO_WARNING
                else
                    confirm = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.RUSure_GPRSRadOn), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);         // YESNO_WARNING
                deviceisenabled = true;
            }
            // Any answer other than Yes leaves the device, the menus and the status polling
            // untouched.
            if (confirm == DialogResult.Yes)
            {
                try
                {
                    if (deviceisenabled)
                    {
                        // Menus are disabled, and status polling is suspended, before the enable
                        // call. This stops other commands and status updates from running while
                        // the device changes state. The finally block undoes both.
                        enabledisableMenus(false);
                        m_enSwitchingDev = DeviceSwitchingState.Enabling;
                        GUIContext.AppConStatus.Suspend();
                        if (isNovatelIICard && ((IGPRSNetworkStats)objGPRSDevice).RoamingType == 1)
                        {
                            objGPRSDevice.EnableDevice();
                            // The menu command and the tray item share one caption, so they stay
                            // in step after a successful enable.
                            menuCommandSwitchGPRS.Text = menuItemDisableGPRS.Text = GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_off);
                            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.UMTS_RadioOn_Suc), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            objGPRSDevice.EnableDevice();
                            menuCommandSwitchGPRS.Text = menuItemDisableGPRS.Text = GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_off);
                            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.GPRS_RadioOn_Suc), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // The signal strength display is turned back on only when the device just
                        // enabled is the connection manager's active device.
                        if (objGPRSDevice == GUIContext.AppConManager.ActiveDevice)
                        {
                            SigStrengthOn();
                        }
                    }
                    else
                    {
                        // When the active device is on the GPRS bearer and connected, the radio is
                        // not disabled directly. The connect button's handler runs instead, and
                        // that handler takes its disconnect path because the caption then reads
                        // Disconnect.
                        m_enSwitchingDev = DeviceSwitchingState.Disabling;
                            if (GUIContext.AppConManager.ActiveDevice != null && (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS") && GUIContext.AppConManager.IsNetworkConnected)
                            {
                                // Because this flag is set, the finally block skips its restore.
                                // m_enSwitchingDev stays Disabling, and the menus and polling are
                                // left as they are when this handler returns.
                                waitdeviceerrorfixed = true;
                                imgButtonConnect_Click(imgButtonConnect, EventArgs.Empty);
                            }
                            else
                            {
                                // When not connected over GPRS, the device is disabled here under
                                // the same menu lock and polling suspension as the enable path.
                                enabledisableMenus(false);
                                GUIContext.AppConStatus.Suspend();
                                disableGPRSDevice();
                                SigStrengthOff();
                            }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged without stopping the handler, and the finally block
                    // still restores the UI.
                    GUIContext.AppBugsHandler.Log(ex, false);
                }
                finally
                {
                    if (waitdeviceerrorfixed == false)
                    {
                        enabledisableMenus(true);
                        m_enSwitchingDev = DeviceSwitchingState.None;
                        // Polling was suspended earlier in this method, but it may never have been
                        // started. Start is used the first time and Resume after that.
                        if (GUIContext.AppConStatus.HasStarted == false)
                            GUIContext.AppConStatus.Start();
                        else
                            GUIContext.AppConStatus.Resume();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the GPRS switch, the confirmation text follows the device's IsDeviceEnabled
        /// state, while the action follows the menu caption.
        /// </summary>
        private void menuCommandSwitchWLAN_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                DialogResult confirm;
                Device objWLANDevice = GUIFuncLib.getDevWrapper("WLAN");
                // The default value is only a placeholder, because both branches below assign the
                // real answer.
                confirm = new DialogResult();
                if (objWLANDevice.IsDeviceEnabled)
                    confirm = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.RUSure_WLANRadOff), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);  // YESNO_WARNING
                else
                    confirm = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.RUSure_WLANRadOn), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);     // YESNO_WARNING

                // Returning inside the try still runs the finally block, so
                // enabledisableMenus(true) runs even when the menus were never disabled.
                if (confirm != DialogResult.Yes)
                    return;

                enabledisableMenus(false);
                // Mnemonic ampersands are removed from the caption and the resource string is
                // trimmed before comparing. If the caption matches neither the "on" nor the "off"
                // string, nothing is switched.
                if (menuCommandSwitchWLAN.Text.Replace("&", "") == GUIContext.ActiveLang.getString(Common.Switch_WLAN_802_11_Radio_On).Trim())
                {
                    // This blocks the UI thread for one second before the enable call.
                    Thread.Sleep(1000);
                    objWLANDevice.EnableDevice();
                    menuCommandSwitchWLAN.Text = menuItemDisableWLAN.Text = GUIContext.ActiveLang.getString(Common.Switch_WLAN_802_11_Radio_Off);
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WLan_Device_Enabled), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (menuCommandSwitchWLAN.Text.Replace("&", "") == GUIContext.ActiveLang.getString(Common.Switch_WLAN_802_11_Radio_Off).Trim())
                {
                    // The menu and tray captions are flipped only after DisableDevice returns. An
                    // exception leaves the old caption in place.
                    objWLANDevice.DisableDevice();
                    menuCommandSwitchWLAN.Text = menuItemDisableWLAN.Text = GUIContext.ActiveLang.getString(Common.Switch_WLAN_802_11_Radio_On);
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WLan_Device_Disabled), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
            finally
            {
                enabledisableMenus(true);
            }
        }

        /// <summary>
        /// A minimized window is restored first so the modal dialog has a visible owner. Because
        /// ShowDialog blocks, the wait cursor lasts until the dialog closes.
        /// </summary>
        private void menuCommandSMS_Click(System.Object sender, System.EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            FrmSMSSettings objFrmSMSSettings = new FrmSMSSettings();
            // The wait cursor is set after the dialog object is constructed and before it is
            // shown.
            setCursor(Cursors.WaitCursor);
            objFrmSMSSettings.ShowDialog(this);
            setCursor(Cursors.Default);
        }

        private void menuCommandPassword_Click(System.Object sender, System.EventArgs e)
        {
            FrmChPwd objFrmChPwd = new FrmChPwd();

            objFrmChPwd.ShowDialog(this);
        }

        private void menuCommandEnableSIMPIN_Click(System.Object sender, System.EventArgs e)
        {
            // Common.Enable, Disable and Change select which PIN operation FrmSIMPin performs. The
            // three handlers differ only in this argument.
            FrmSIMPin objFrmSIMPin = new FrmSIMPin(Common.Enable);

            objFrmSIMPin.ShowDialog(this);
        }

        private void menuCommandDisableSIMPIN_Click(System.Object sender, System.EventArgs e)
        {
            FrmSIMPin objFrmSIMPin = new FrmSIMPin(Common.Disable);

            objFrmSIMPin.ShowDialog(this);
        }

        private void menuCommandChangeSIMPIN_Click(System.Object sender, System.EventArgs e)
        {
            FrmSIMPin objFrmSIMPin = new FrmSIMPin(Common.Change);

            objFrmSIMPin.ShowDialog(this);
        }

        private void menuCommandNetworkSelection_Click(Object sender, System.EventArgs e)
        {
            FrmNetworkSel objNetwork = new FrmNetworkSel();

            objNetwork.ShowDialog(this);
        }

        private void menuCommandEditBespoke_Click(System.Object sender, System.EventArgs e)
        {
            FrmEditBespokApp objEditBespoke = new FrmEditBespokApp(false);
            objEditBespoke.ShowDialog(this);
        }

        /// <summary>
        /// The GPRS and UMTS items act as a two-item radio group. Clicking the already-checked item
        /// does nothing, so SwitchToNetwork runs only on a real change.
        /// </summary>
        private void menuCommandSwToGPRS_Click(System.Object sender, System.EventArgs e)
        {
            if (menuCommandSwToGPRS.Checked == false)
            {
                // The other item is cleared before this one is checked, so the two are never both
                // checked when SwitchToNetwork runs.
                menuCommandSwToUMTS.Checked = false;
                menuCommandSwToGPRS.Checked = true;
                SwitchToNetwork(NetworkType.GPRS);
            }
        }

        private void menuCommandSwToUMTS_Click(System.Object sender, System.EventArgs e)
        {
            if (menuCommandSwToUMTS.Checked == false)
            {
                menuCommandSwToUMTS.Checked = true;
                menuCommandSwToGPRS.Checked = false;
                SwitchToNetwork(NetworkType.UMTS);
            }
        }

        private void menuCommandPreferences_Click(System.Object sender, System.EventArgs e)
        {
            FrmPreferences objPref = new FrmPreferences();
            objPref.ShowDialog(this);
        }

        private void menuCommandWLANLocator_Click(System.Object sender, System.EventArgs e)
        {
            // An empty string is passed, so the Wi-Fi search opens without a preset value.
            showWiFiSearch("");
        }

        private void menuCommandAdministrator_Click(System.Object sender, System.EventArgs e)
        {
            // The same command logs out or asks for a login. When an administrator is logged in,
            // clicking it calls enableToolKit(false). Otherwise the admin password dialog opens.
            if (m_blnAdminLoggedIn)
                enableToolKit(false);
            else
            {
                FrmAdminPwd objPassword = new FrmAdminPwd();
                objPassword.ShowDialog(this);
            }
        }

        private void menuCommandVPNMgr_Click(System.Object sender, System.EventArgs e)
        {
            FrmVPNSettings objVPNSettings = new FrmVPNSettings();
            objVPNSettings.ShowDialog(this);
        }

        private void menuCommandConProfMgr_Click(System.Object sender, System.EventArgs e)
        {
            FrmProfiles objFrmProfiles = new FrmProfiles();
            // CenterParent takes effect with ShowDialog(this), because this form is passed as the
            // owner.
            objFrmProfiles.StartPosition = FormStartPosition.CenterParent;
            objFrmProfiles.ShowDialog(this);
            // After the profile dialog closes, the location profile menus are rebuilt for every
            // edition except Laptop_GC.
            if (GUIContext.ZafariEdition != ZMEdition.Laptop_GC)
            {
                setLocationProfileMenus();
            }
        }

        private void menuCommandAppProfMgr_Click(System.Object sender, System.EventArgs e)
        {
            // Four editions get FrmAppProfile: Laptop_GC, Standard, StandardForCloud and the
            // custom edition checked last. Every other edition gets FrmStdAppProfile.
            if (GUIContext.ZafariEdition == ZMEdition.Laptop_GC || GUIContext.ZafariEdition == ZMEdition.Standard || GUIContext.ZafariEdition == ZMEdition.StandardForCloud || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
            {
                FrmAppProfile objFrmAppProfile = new FrmAppProfile();
                objFrmAppProfile.ShowDialog(this);
            }
            else
            {
                FrmStdAppProfile objFrmAppProfile = new FrmStdAppProfile();
                objFrmAppProfile.ShowDialog(this);
            }
        }

        private void menuCommandLocProfMgr_Click(System.Object sender, System.EventArgs e)
        {
            FrmLocProfile objFrmLocProfile = new FrmLocProfile();
            objFrmLocProfile.ShowDialog(this);
        }

        private void menuCommandToolkitPreferences_Click(System.Object sender, System.EventArgs e)
        {
            FrmToolkitPrefs objToolkitPrefs = new FrmToolkitPrefs();
            objToolkitPrefs.ShowDialog(this);
            // The settings menus are re-checked after the toolkit preferences dialog closes, so
            // changes made in it show up in the menus.
            checkSettingsMenus();
        }

        private void menuCommandAdminPassword_Click(System.Object sender, System.EventArgs e)
        {
            FrmChAdminPwd objChangePassword = new FrmChAdminPwd();
            objChangePassword.ShowDialog(this);
        }

        private void menuCommandHelpTopics_Click(System.Object sender, System.EventArgs e)
        {
            // The help path is built as executable folder, then the FolderHelp app setting, then
            // the language key prefixed to the file name. For example, language key "EN" and
            // FolderHelp "Help" give <exe dir>\Help\ENZM_Help.chm.
            GUIFuncLib.openApp(Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), ConfigurationSettings.AppSettings["FolderHelp"]), AppData.readKey("KeyUserLanguage") + "ZM_Help.chm"), ExternalApplications.Custom);
        }

        private void menuCommandUserGuide_Click(object sender, System.EventArgs e)
        {
            showUserGuide();
        }

        private void menuCommandAboutUs_Click(System.Object sender, System.EventArgs e)
        {
            FrmAboutUs objAboutUs = new FrmAboutUs();

            objAboutUs.ShowDialog(this);
        }

        private void menuCommandEdit_PopupStart(Crownwood.DotNetMagic.Menus.MenuCommand objMenu)
        {
        }


        /// <summary>
        /// Each sub-button first calls its category handler with that category's button.
        /// ToolbarButton_Click then sees the same button as m_imgButtonLast, flips m_blnDown and
        /// animates the sub-bar before the application is launched.
        /// </summary>
        private void imgButtonEmail_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonMessaging_Click(imgButtonMessaging, System.EventArgs.Empty);
            logSessionApp("EMAIL");
            // The window is minimized only when openApp returns 1. Any other return code leaves it
            // as it is.
            int intRetCode = GUIFuncLib.openApp(AppData.readKey("KeyStdAppEmail"), ExternalApplications.Email);
            if (intRetCode == 1)
                WindowState = FormWindowState.Minimized;
        }

        private void imgButtonSMS_Click(System.Object sender, System.EventArgs e)
        {
            // The messaging category handler runs first so the sub-bar is toggled and animated
            // before the SMS manager opens.
            imgButtonMessaging_Click(imgButtonMessaging, System.EventArgs.Empty);
            showSMSManager();
        }

        private void imgButtonIM_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonMessaging_Click(imgButtonMessaging, System.EventArgs.Empty);
            logSessionApp("IM");
            GUIFuncLib.openApp(AppData.readKey("KeyStdAppIM"), ExternalApplications.IM);
        }

        /// <summary>
        /// Both this button and imgButtonCustom3 read the Custom3 keys. This one sits under the
        /// messaging category.
        /// </summary>
        private void imgButtonMMS_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonMessaging_Click(imgButtonMessaging, System.EventArgs.Empty);
            // A configured name that starts with ">" marks the target as something to show in the
            // built-in web view. Any other name is opened as an external custom application. The
            // session log records the name with its ">" prefix.
            if (AppData.readKey("KeyStdAppCustomName3").StartsWith(">"))
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName3"));
                showWebInsideZM(AppData.readKey("KeyStdAppCustom3"));
            }
            else
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName3"));
                GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom3"), ExternalApplications.Custom);
            }
        }

        /// <summary>
        /// The web and intranet buttons belong to the applications category, so they toggle that
        /// sub-bar rather than the messaging one.
        /// </summary>
        private void imgButtonWeb_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            logSessionApp("WEB");
            GUIFuncLib.openApp(AppData.readKey("KeyStdAppInternet"), ExternalApplications.Web);
        }

        private void imgButtonIntranet_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            logSessionApp("INTRANET");
            GUIFuncLib.openApp(AppData.readKey("KeyStdAppIntranet"), ExternalApplications.Intranet);
        }

        private void imgButtonVPN_Click(System.Object sender, System.EventArgs e)
        {
            // No session entry is logged here before controlVPN runs, unlike the other launch
            // buttons.
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            controlVPN();
        }

        private void imgButtonCustom1_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            // The checks run in a fixed order. The edition check comes first and always uses the
            // web view. Next, a name equal to Common.SalesForce opens the configured value with
            // "\login.jsp" appended. Only after that does the ">" prefix rule apply.
            if (GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName1"));
                showWebInsideZM(AppData.readKey("KeyStdAppCustom1"));
            }
            else
                if (AppData.readKey("KeyStdAppCustomName1") == Common.SalesForce)
                {
                    logSessionApp("SALESFORCE");
                    // The suffix is added with a backslash, so a configured value of "X" becomes
                    // "X\login.jsp".
                    showWebInsideZM(AppData.readKey("KeyStdAppCustom1") + "\\login.jsp");
                }
                else
                    if (AppData.readKey("KeyStdAppCustomName1").StartsWith(">"))
                    {
                        logSessionApp(AppData.readKey("KeyStdAppCustomName1"));
                        showWebInsideZM(AppData.readKey("KeyStdAppCustom1"));
                    }
                    else
                    {
                        logSessionApp(AppData.readKey("KeyStdAppCustomName1"));
                        GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom1"), ExternalApplications.Custom);
                    }
        }

        private void imgButtonCustom2_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            // A name equal to Common.WebAct always uses the web view and logs "ACTWEB", whether or
            // not it starts with ">".
            if (AppData.readKey("KeyStdAppCustomName2") == Common.WebAct)
            {
                logSessionApp("ACTWEB");
                showWebInsideZM(AppData.readKey("KeyStdAppCustom2"));
            }
            else
                if (AppData.readKey("KeyStdAppCustomName2").StartsWith(">"))
                {
                    logSessionApp(AppData.readKey("KeyStdAppCustomName2"));
                    showWebInsideZM(AppData.readKey("KeyStdAppCustom2"));
                }
                else
                {
                    logSessionApp(AppData.readKey("KeyStdAppCustomName2"));
                    GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom2"), ExternalApplications.Custom);
                }
        }

        private void imgButtonCustom4_Click(System.Object sender, System.EventArgs e)
        {
            // Custom buttons 4 and 5 are grouped under messaging, while buttons 1, 2, 3, 6 and 7
            // are grouped under applications. The grouping decides which sub-bar is toggled.
            imgButtonMessaging_Click(imgButtonMessaging, System.EventArgs.Empty);
            if (AppData.readKey("KeyStdAppCustomName4").StartsWith(">"))
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName4"));
                showWebInsideZM(AppData.readKey("KeyStdAppCustom4"));
            }
            else
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName4"));
                GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom4"), ExternalApplications.Custom);
            }
        }

        private void imgButtonCustom5_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonMessaging_Click(imgButtonMessaging, System.EventArgs.Empty);
            if (AppData.readKey("KeyStdAppCustomName5").StartsWith(">"))
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName5"));
                showWebInsideZM(AppData.readKey("KeyStdAppCustom5"));
            }
            else
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName5"));
                GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom5"), ExternalApplications.Custom);
            }
        }

        private void imgButtonCustom6_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            if (AppData.readKey("KeyStdAppCustomName6").StartsWith(">"))
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName6"));
                showWebInsideZM(AppData.readKey("KeyStdAppCustom6"));
            }
            else
            {
                logSessionApp(AppData.readKey("KeyStdAppCustomName6"));
                GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom6"), ExternalApplications.Custom);
            }
        }

        private void imgButtonCustom7_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            // The same ">" prefix rule as the other custom buttons is applied to the Custom7 keys.
            if (AppData.readKey("KeyStdAppCustomName7").StartsWith(">")) {
                logSessionApp(AppData.readKey("KeyStdAppCustomName7"));
                showWebInsideZM( AppData.readKey("KeyStdAppCustom7")  );
            } else {
                logSessionApp(AppData.readKey("KeyStdAppCustomName7"));
                GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom7"), ExternalApplications.Custom);
            }
        }

        private void imgButtonCustom3_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonApplications_Click(imgButtonApplications, System.EventArgs.Empty);
            // The same ">" prefix rule is applied to the Custom3 keys, the same keys read by the
            // MMS button.
            if (AppData.readKey("KeyStdAppCustomName3").StartsWith(">")) {
                logSessionApp(AppData.readKey("KeyStdAppCustomName3"));
                showWebInsideZM(AppData.readKey("KeyStdAppCustom3"));
            } else {
                logSessionApp(AppData.readKey("KeyStdAppCustomName3"));
                GUIFuncLib.openApp(AppData.readKey("KeyStdAppCustom3"), ExternalApplications.Custom);
            }
        }

        private void imgButtonITSupport_Click(object eventSender, EventArgs eventArgs)
        {
            // Each support sub-button toggles the support sub-bar through imgButtonSupport_Click
            // before opening its target.
            imgButtonSupport_Click(imgButtonSupport, System.EventArgs.Empty);
            showITSupport();
        }

        private void imgButtonOnlineSupport_Click(object eventSender, EventArgs eventArgs)
        {
            imgButtonSupport_Click(imgButtonSupport, System.EventArgs.Empty);
            showOnlineSupport();
        }

        private void imgButtonUserGuide_Click(object eventSender, EventArgs eventArgs)
        {
            imgButtonSupport_Click(imgButtonSupport, System.EventArgs.Empty);
            showUserGuide();
        }

        private void imgButtonGUIHelp_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonSupport_Click(imgButtonSupport, System.EventArgs.Empty);
            // This builds the same help path as the Help Topics menu command: executable folder,
            // FolderHelp setting, then the language prefix plus "ZM_Help.chm".
            GUIFuncLib.openApp(Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), ConfigurationSettings.AppSettings["FolderHelp"]), AppData.readKey("KeyUserLanguage") + "ZM_Help.chm"), ExternalApplications.Custom);
        }

        private void imgButtonWLANLocator_Click(System.Object sender, System.EventArgs e)
        {
            imgButtonSupport_Click(imgButtonSupport, System.EventArgs.Empty);
            showWiFiSearch("");
        }

        /// <summary>
        /// Wired to MDI child Closing events. It shows the container panel again, which
        /// linklblSMSCount_LinkClicked hides while a child form is open.
        /// </summary>
        private void OnMDIClientClosing(System.Object sender, CancelEventArgs e)
        {
            flexPanelContainer.Visible = true;
        }

        private void imgButtonGPRS_Click(System.Object sender, System.EventArgs e)
        {
            // A disabled button does nothing. Otherwise the indicator's scrolling stops for the
            // duration of connectGPRS and restarts afterwards.
            if (imgButtonGPRS.Enabled)
            {
                blnShowAnimation = true;
                indicatorGPRS.endScroll();
                connectGPRS(imgButtonGPRS);
                indicatorGPRS.beginScroll();
            }
        }

        private void FrmMDI_WindowStateChanged(RoundFormState enState)
        {
            // The form is recentered on every state change. When it returns to Normal the tray
            // icon is hidden. When it is minimized, the tray menu states are refreshed.
            CenterToScreen();
            if (WindowState == FormWindowState.Normal)
                notifyIconMDI.Visible = false;
            else if (WindowState == FormWindowState.Minimized)
                setNotifyIconMenusState();
            // Entering the floating state collapses the shortcut bar panel.
            if (enState == RoundFormState.Floating)
                collapsiblePanelSCBar.CollapsePanel();
        }

        private void notifyIconMDI_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the tray icon restores the window, which also triggers the
            // state-change handler above to hide the icon.
            WindowState = FormWindowState.Normal;
        }

        private void linklblSMSCount_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The previous MDI child is hidden before the new one is stored in m_objLastMDIClient,
            // so only one tracked child is visible at a time.
            hideLastMDIClient();
            FrmSMS objFrmSMS = new FrmSMS();
            m_objLastMDIClient = objFrmSMS;
            objFrmSMS.MdiParent = this;
            objFrmSMS.GetDimensions += OnGetDimensions;
            // Closing re-shows flexPanelContainer through OnMDIClientClosing. The container is
            // hidden only after Show, while the SMS form is on screen.
            objFrmSMS.Closing += OnMDIClientClosing;
            objFrmSMS.Show();
            flexPanelContainer.Visible = false;
        }

        private void flexPanelStatusBar_MouseEnter(object sender, EventArgs e)
        {
            // The cursor is reset only when it differs from the default, which avoids a setCursor
            // call on every mouse event.
            if (Cursor != Cursors.Default)
                setCursor(Cursors.Default);
        }

        private void OnMenuDialogClosed(object sender, CancelEventArgs e)
        {
            // The sender must be a MenuCommand, otherwise the cast throws. Clearing Tag drops
            // whatever the submenu held while its dialog was open.
            MenuCommand submenu = (MenuCommand)(sender);
            submenu.Tag = null;
        }

        private void flexPanelContainer_MouseEnter(object sender, EventArgs e)
        {
            if (Cursor != Cursors.Default)
                setCursor(Cursors.Default);
        }

        private void flexPanelContainer_MouseMove(object sender, MouseEventArgs e)
        {
            if (Cursor != Cursors.Default)
                setCursor(Cursors.Default);
        }

        /// <summary>
        /// The sender must be an Indicator. The enter handler sets the hand cursor and the leave
        /// handler restores the default.
        /// </summary>
        private void OnIndicator_MouseEnter(System.Object sender, System.EventArgs e)
        {
            ((Indicator)(sender)).Cursor = Cursors.Hand;
        }

        private void OnIndicator_MouseLeave(System.Object sender, System.EventArgs e)
        {
            ((Indicator)(sender)).Cursor = Cursors.Default;
        }

        //============================= FrmMDIConnectivity =============================//

        private void imgButtonConnect_Click(System.Object sender, System.EventArgs e)
        {
            // The window state is set to Normal first. The caption then decides the action:
            // Disconnect disconnects, Connect expands the connect sub-bar, and any other caption
            // does nothing.
            setFormState(RoundFormState.Normal);
            if ((imgButtonConnect.Caption == GUIContext.ActiveLang.getString(Common.Disconnect)))
            {
                // Confirmation is skipped while the system is suspending or when the
                // AskBeforeClose preference is off.
                if (m_blnIsSystemSuspending == false && GUIContext.AppPreferences.SafariPreferences.AskBeforeClose)
                {
                    DialogResult confirm;
                    confirm = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DoUDisconnect), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);       // YESNO_WARNING
                    if (confirm == DialogResult.No)
                        return;
                }
                if (m_imgButtonLast != null)
                {
                    // When m_blnDown is set and the expanded sub-bar does not belong to one of the
                    // four connection buttons, the same button is passed back to
                    // ToolbarButton_Click. This flips m_blnDown and collapses that sub-bar before
                    // disconnecting.
                    if (m_blnDown && m_imgButtonLast != imgButtonGPRS && m_imgButtonLast != imgButtonLAN && m_imgButtonLast != imgButtonWLAN && m_imgButtonLast != imgButtonDialUp)
                        ToolbarButton_Click(m_imgButtonLast, e);
                }
                Disconnect();
            }
            else if ((imgButtonConnect.Caption == GUIContext.ActiveLang.getString(Common.Connect)))
                ToolbarButton_Click(sender, e);
        }

        //============================= FrmMDISubBars =============================//

        private void imgButtonSupport_Click(System.Object sender, System.EventArgs e)
        {
            // Every category handler sets the window state to Normal before animating, so a
            // sub-bar is never toggled while the window is in another state.
            setFormState(RoundFormState.Normal);
            ToolbarButton_Click(sender, e);
        }

        private void imgButtonApplications_Click(System.Object sender, System.EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            // The ">" web-view marker is removed and the name trimmed before deciding whether the
            // button is usable. A name of ">" alone or only spaces disables it.
            string custStdCaption1 = AppData.readKey("KeyStdAppCustomName1").Trim().Replace(">", "");
            string custStdCaption2 = AppData.readKey("KeyStdAppCustomName2").Trim().Replace(">", "");
            imgButtonCustom1.Enabled = custStdCaption1.Length > 0;
            imgButtonCustom2.Enabled = custStdCaption2.Length > 0;
            // VPN is offered only while connected, and only when no VPN manager exists yet or the
            // existing one has no connect activity in progress.
            imgButtonVPN.Enabled = GUIContext.AppConManager.IsNetworkConnected && ((m_objVPNMgr == null) || (!m_objVPNMgr.ConnectActivityInProgress));
            // Pending window messages are processed so the enabled states repaint before the
            // captions change and the animation starts.
            Application.DoEvents();
            // The special names Common.SalesForce and Common.WebAct are shown through the language
            // table. Other names are shown as stored, with ">" removed but not trimmed.
            if (AppData.readKey("KeyStdAppCustomName1") == Common.SalesForce)
                imgButtonCustom1.Caption = GUIContext.ActiveLang.getString(AppData.readKey("KeyStdAppCustomName1"));
            else
                imgButtonCustom1.Caption = AppData.readKey("KeyStdAppCustomName1").Replace(">", "");
            if (AppData.readKey("KeyStdAppCustomName2") == Common.WebAct)
                imgButtonCustom2.Caption = GUIContext.ActiveLang.getString(AppData.readKey("KeyStdAppCustomName2"));
            else
                imgButtonCustom2.Caption = AppData.readKey("KeyStdAppCustomName2").Replace(">", "");
            ToolbarButton_Click(sender, e);
        }

        private void imgButtonMessaging_Click(System.Object sender, System.EventArgs e)
        {
            setFormState(RoundFormState.Normal);
            // The MMS button takes its caption and enabled state from the Custom3 name with ">"
            // removed. An empty name gives an empty, disabled button.
            string custStdCaption3 = AppData.readKey("KeyStdAppCustomName3").Replace(">", "");
            imgButtonMMS.Enabled = custStdCaption3.Length > 0;
            imgButtonMMS.Caption = custStdCaption3;
            ToolbarButton_Click(sender, e);
        }

        //============================= FrmMDISubBarFunctions =============================//

        private void ToolbarButton_Click(System.Object sender, System.EventArgs e)
        {
            // There are three cases. When nothing is expanded, the sender becomes the expanded
            // button. When the sender is already the expanded button, m_blnDown flips between
            // expand and collapse. When a different button is clicked, the old sub-bar is
            // repositioned and the new one expands.
            if (m_imgButtonLast == null)    //Expand
            {
                // The sender must be an ImgButton, so every caller passes one of the toolbar
                // buttons.
                m_imgButtonLast = (GallaRia.DotNet.Safari.SafariGUILib.ImgButton)sender;
                m_blnDown = true;
                setLastSubToolBar();
            }
            else if (m_imgButtonLast != null)   //if previous was in expanded state and we clicked the same menu category, contract
            {
                if (m_imgButtonLast == ((GallaRia.DotNet.Safari.SafariGUILib.ImgButton)(sender)))
                    m_blnDown = !m_blnDown;
                else //if previous was in expanded state and we clicked another menu category, contract and expand
                {
                    // The sub-toolbar timer is stopped before the previous panel is repositioned,
                    // so an animation still in progress cannot keep moving the old panel while the
                    // new one is set up.
                    m_tmrSubToolbar.Change(Timeout.Infinite, Timeout.Infinite);
                    setPosOfSubToolBars(m_flexPanelLast);
                    m_blnDown = true;
                    m_imgButtonLast = (ImgButton)sender;
                    setLastSubToolBar();
                }
            }
            // The flag is raised before the timer starts. The loop below keeps pumping messages
            // until something clears the flag.
            m_blnMovingSubToolbar = true;
            startTimer();
            // The loop does not return until m_blnMovingSubToolbar is false, so callers continue
            // only after the animation. DoEvents means other clicks can be handled while it waits.
            do
            {
                System.Windows.Forms.Application.DoEvents();
            } while (m_blnMovingSubToolbar);
        }

        private void menuItemShortCutMenu_Click(object sender, EventArgs e)
        {
            // Each tray menu item restores the form state before acting, so its result appears in
            // a visible window.
            restoreFormState();
            collapsiblePanelSCBar.PerformClick();
        }

        private void menuItemSMS_Click(object sender, EventArgs e)
        {
            restoreFormState();
            showSMSManager();
        }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            // Close goes through the form's normal closing sequence rather than ending the process
            // directly.
            Close();
        }

        private void menuItemDisableWLAN_Click(object sender, EventArgs e)
        {
            restoreFormState();
            // The menu command's handler is reused with the menu command as sender. Afterwards the
            // tray item copies its caption, so the two stay in step even if the handler changed
            // only one.
            menuCommandSwitchWLAN_Click(menuCommandSwitchWLAN, EventArgs.Empty);
            menuItemDisableWLAN.Text = menuCommandSwitchWLAN.Text;
        }

        private void menuItemDisableGPRS_Click(object sender, EventArgs e)
        {
            restoreFormState();
            // The GPRS switch handler is reused the same way, and its resulting caption is copied
            // back to the tray item.
            menuCommandSwitchGPRS_Click(menuCommandSwitchGPRS, EventArgs.Empty);
            menuItemDisableGPRS.Text = menuCommandSwitchGPRS.Text;
        }
        #endregion
    }
}
