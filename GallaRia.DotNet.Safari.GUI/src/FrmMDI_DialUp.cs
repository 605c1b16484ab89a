/*
 * Starts a dial-up connection from the main window. It first checks the user's consent and that a
 * dial-up profile is configured, then switches the window into its connecting state. It then
 * suspends the status monitor, arms the connection timeout and asks the connection manager to
 * connect. Any exception rolls the window back, restarts or resumes status monitoring and shows a
 * localized dial-up error.
 */
using System;
using System.Windows.Forms;

//Import references
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.GUI;

namespace GallaRia.DotNet.Safari.GUI
{
	public partial class FrmMDI : RoundForm
	{
        /// <summary>
        /// objCaller is only tested for null: a non-null caller means a button started the attempt,
        /// so the connect panel is shown and the dial-up button is locked and recorded in
        /// m_imgButtonLast.
        /// </summary>
        private void connectDialUp(object objCaller)
        {
            try
            {
                m_blnInitializing = false;
                //Check if user has accepted terms, if not return
                if (!askForConnection())
                    return;
                //Profile check
                if (GUIContext.ZafariEdition == ZMEdition.Standard)
                {
                    // Standard edition requires a dial-up profile chosen for the location stored
                    // under KeyLastLocation, while other editions only need a non-empty standard
                    // dial-up profile.
                    if (!ProfilesManager.getProfilesManager().IsProfileSelected("DIALUP", AppData.readKey("KeyLastLocation")))
                    {
                        // Clearing the state text undoes any connecting indicator before the error
                        // box appears, and the return leaves menus and status monitoring
                        // untouched.
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelDialup_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    if (ProfilesManager.getProfilesManager().getStdProfile("DIALUP") == string.Empty)
                    {
                        drawGPRSConStateChange("");
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Please_SelDialup_Profile), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                //Set GUI elements
                GUIContext.AppBugsHandler.Log("FrmMDI DialUpClick", "Setting GUI elements...");
                hideLastMDIClient();
                // Lets pending window messages run so the hidden client form and the new state
                // text are painted before the connect call.
                Application.DoEvents();
                drawGPRSConStateChange("Connecting...");
                //Set the image button to null if we invoked this from startup
                if (objCaller != null)
                {
                    this.imgButtonConnect_Click(this.imgButtonConnect, EventArgs.Empty);
                    m_imgButtonLast = imgButtonDialUp;
                    this.imgButtonDialUp.Enabled = false;
                }
                enabledisableMenus(false);
                //Stop Status
                if (GUIContext.AppConStatus.HasStarted)
                {
                    GUIContext.AppBugsHandler.Log("FrmMDI DialupClick", "Stopping status...");
                    // Monitoring is paused for the attempt; the catch block resumes it, or starts
                    // it if it had never started.
                    GUIContext.AppConStatus.Suspend();
                }
                GUIContext.AppBugsHandler.Log("FrmMDI DialupClick", "Setting connection valid state...");
                setConnectionValidState("DIALUP");

                GUIContext.AppBugsHandler.Log("FrmMDI DialupClick", "Trying to connect...");
                m_blnForcedTimeout = false;
                // The timer takes milliseconds, so a 30-second m_intConTimeout arms it with 30000
                // for both the first tick and every repeat.
                m_tmrConTimeout.Change(m_intConTimeout * 1000, m_intConTimeout * 1000);
                GUIContext.AppConManager.Connect();
            }
            catch (Exception e)
            {
                m_tmrConTimeout.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                drawGPRSConStateChange("");
                enabledisableMenus(true);
                // Drops any link the failed attempt may already have opened before the UI goes
                // back to idle.
                if (GUIContext.AppConManager.IsInternetConnected())
                    GUIContext.AppConManager.Disconnect();
                if (objCaller != null)
                    this.imgButtonDialUp.Enabled = true;
                if (GUIContext.AppConStatus.HasStarted)
                    GUIContext.AppConStatus.Resume();
                else
                    GUIContext.AppConStatus.Start();
                DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Dialup_Error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                GUIContext.AppBugsHandler.Log(e, false);
                return;
            }
        }
    }
}
