/*
 * Reacts to VPN state callbacks on the MDI parent form: a state code of zero is only traced, and
 * any other code becomes a localized error message for abortVPNConnection. That method tears down
 * the attempt in a fixed order: it sets the wait cursor, passes an empty state to
 * drawGPRSConStateChange, marks auto-update as disconnected, resets m_intDHCPCheck, stops the
 * timeout timer, logs, optionally shows the message, and then aborts through the VPN manager.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Net.Sockets;
using Microsoft.Win32;

using GallaRia.DotNet.Safari.Language;

using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;

using BraneDor;

using GallaRia.DotNet.Safari.Security;


namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// MDI Parent.
	/// </summary>
	public partial class FrmMDI : RoundForm
	{
        #region VPN State
        private void OnVPNStateChanged(string strState, int intState)
        {
            Trace.WriteLine("vpn state changed " + strState);
            // Zero returns before any message is built or any abort happens.
            if (intState == 0) return;
            string strMsg;
            // For OEM LightSpeed, the code is appended directly after the DUN connection error
            // text. Other editions add the code and its own text, e.g. code 5 gives "... -
            // <ErrorWhileCon> 5: <DUNError text for 5>".
            if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
                strMsg = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.VPN) + " " +
                    GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Error) + " - " +
                        GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.DUNConnectionError) + intState;
            else
                strMsg = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.VPN) + " " +
                    GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Error) + " - " +
                        GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.ErrorWhileCon) + " " +
                            intState + ": " + GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.DUNError.getString(intState));
            abortVPNConnection(strMsg);
        }

        private delegate void ActivationDelegate();
        private void abortVPNConnection(string strMsg)
        {
            try
            {
                setCursor(Cursors.WaitCursor);
                drawGPRSConStateChange("");
                objAutoUpdate.Connected = false;
                
                m_intDHCPCheck = -1;
                // Passing Infinite to both due time and period disables the timer, so the timeout
                // callback cannot fire after this abort.
                m_tmrConTimeout.Change(Timeout.Infinite, Timeout.Infinite);
                GUIContext.AppBugsHandler.Log("FrmMDI VPNabortConnection", strMsg);
                // The message is shown only when it is non-empty and the connection manager
                // reports a connected network.
                if (strMsg != string.Empty && GUIContext.AppConManager.IsNetworkConnected) DisplayMessage.Show(strMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                // A failing AbortConnect is logged here instead of reaching TraceException in the
                // outer catch.
                try 
				{ 
					m_objVPNMgr.AbortConnect(); 
				}					
				catch(Exception ex) 
				{
                    GUIContext.AppBugsHandler.Log(ex, false);
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.TraceException(ex);
            }
            finally
            {
                // Restores the cursor even when an earlier step throws.
                setCursor(Cursors.Default);
            }
        }

        #endregion

        #region Invoke Dlg

        private delegate void ExecuteWLANExplorer	();
		private delegate void ExecutePublicWiFi		();
		private delegate void InitializeGPRS		();

		private delegate void UnsentSessionLogs(GUISessionLog objCurrentSessionLog);

        private delegate void ConnectVPNDelegate(int intTimeout);

        private delegate void ConnectVPNViaProfileDelegate(VPNConnectionType enType);
        #endregion
    }
}
