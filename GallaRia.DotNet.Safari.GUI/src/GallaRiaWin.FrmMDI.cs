/*
 * Runs the main window's reactions to power, timer, menu, shortcut and network-status events, and
 * routes each to the connection manager, the profile store or the on-screen indicators. Power
 * broadcasts can veto a suspend or disconnect before sleep, and resumes trigger a reconnect.
 * Network-state callbacks arm a one-shot timer whose tick drops a connection whose carrier network
 * was lost. The two location-profile handlers change the same settings for the toolbar menu and
 * the classic menu, and mirror each other through a shared re-entry field. Closing runs a fixed
 * teardown that unhooks events before disconnecting and finally calls StartCards on the wireless
 * and wired devices.
 */
#region USING_DIRECTIVES
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;

#endregion

namespace GallaRia.DotNet.Safari.GUI
{
	public partial class FrmMDI : RoundForm
	{
		protected override void WndProc(ref Message m)
		{
			// The base handler runs first, so any m.Result set below is the value actually
			// returned to the system for this message.
			base.WndProc (ref m);

			if (m.Msg == GUIConstants.WM_POWERBROADCAST)
			{
				switch (m.WParam.ToInt32())
				{
                    // A suspend query can be refused by returning BROADCAST_QUERY_DENY. Prevent
                    // always refuses. Allow tries to disconnect first and refuses if that fails.
                    // Any other setting lets the query through without touching the flag.
                    case GUIConstants.PBT_APMQUERYSUSPEND:
                        GUIContext.AppBugsHandler.Log("FrmMDI WndProc", "Query for suspension...");
                        if (GUIContext.AppPreferences.HibernatePreferences.PowerManagement == PowerMgmtPrefs.PreventHibernateStandby)
                        {
                            // m_blnIsSystemSuspending is true only while a permitted suspend is
                            // pending, and every other power event below clears it again.
                            m_blnIsSystemSuspending = false;
                            GUIContext.AppBugsHandler.Log("FrmMDI WndProc", "Denying suspension request...");
                            m.Result=(IntPtr) GUIConstants.BROADCAST_QUERY_DENY;
                        }
                        else if (GUIContext.AppPreferences.HibernatePreferences.PowerManagement == PowerMgmtPrefs.AllowHibernateStandby)
                        {
                            m_blnIsSystemSuspending = true;
                            if (!HandleSuspendNDisconnect())
                            {
                                m_blnIsSystemSuspending = false;
                                m.Result = (IntPtr)GUIConstants.BROADCAST_QUERY_DENY;
                            }
                            else
                                if (GUIContext.AppConStatus != null) GUIContext.AppConStatus.Suspend();
                        }
                        break;

                    case GUIConstants.PBT_APMSUSPEND:
                        m_blnIsSystemSuspending = false;
                        GUIContext.AppBugsHandler.Log("FrmMDI WndProc", "Suspending system...");
                        break;

                    // All four resume-type events clear the flag and are logged. Only a user
                    // resume or an automatic resume reconnects; critical and OEM events stop after
                    // logging.
                    case GUIConstants.PBT_APMRESUMESUSPEND:
                    case GUIConstants.PBT_APMRESUMECRITICAL:
                    case GUIConstants.PBT_APMRESUMEAUTOMATIC:
                    case GUIConstants.PBT_APMOEMEVENT:
                        m_blnIsSystemSuspending = false;
                        GUIContext.AppBugsHandler.Log("FrmMDI WndProc", "Resuming system code: " + m.WParam.ToString() + "...");
                        if ( m.WParam.ToInt32() == GUIConstants.PBT_APMRESUMESUSPEND ||
                            m.WParam.ToInt32() == GUIConstants.PBT_APMRESUMEAUTOMATIC )
                            HandleResumeNConnect();
                        break;
				}
			}
			else if (m.Msg == GUIConstants.WM_DEVICECHANGE)
			{
			}
		}

		private void tmrConNoNetwork_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// Disabling first makes this timer one-shot. It is armed by OnNetworkStateChanged
				// when the cellular network is lost during a connection, and the disconnect
				// happens only if the link is still up when it fires.
				tmrConNoNetwork.Enabled = false;
				if (GUIContext.AppConManager.IsNetworkConnected)
					Disconnect();
			}
			catch(Exception exc)
			{
				GUIContext.AppBugsHandler.Log(exc, false);
			}
		}

		private void tmrLSMsg_Tick(object sender, System.EventArgs e)
		{
			// One-shot: the timer disables itself, so the message can appear at most once per
			// arming.
			tmrLSMsg.Enabled = false;
			if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
			{
				Device dev = GUIFuncLib.getDevWrapper("GPRS");
				// The message shows only when a cellular device wrapper exists, one of its
				// hardware devices is selected (index other than -1) and its SIM reports SIM_STATUS_UNKNOWN.
				if (dev!=null && dev.SelectedHDevIndex != -1 && ((ISIM)dev).GetSIMStatus() == SIMStatus.SIM_STATUS_UNKNOWN)
					DisplayMessage.ShowWithoutButtton(GUIContext.ActiveLang.getString(Common.ZMSearchingGSM), this.Text, 
						MessageBoxButtons.OK, MessageBoxIcon.Information, 5000);
			}
		}

		private void tmrLaunchApp_Tick(object sender, System.EventArgs e)
		{
			// One-shot. AppKeyOnStart is both the selector and the AppData key whose value is
			// opened. The two standard keys pick the Email and Web launch types, and any other key
			// is launched as a Custom application.
			tmrLaunchApp.Enabled = false;
			if (GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart == "KeyStdAppEmail")
				GUIFuncLib.openApp(AppData.readKey(GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart), ExternalApplications.Email);
			else if (GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart == "KeyStdAppInternet")
				GUIFuncLib.openApp(AppData.readKey(GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart), ExternalApplications.Web);
			else
				GUIFuncLib.openApp(AppData.readKey(GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart), ExternalApplications.Custom);
		}

		private void FrmMDI_Load(object sender, System.EventArgs e)
		{
			// Visibility is set before GPRS initialisation starts.
			initVisibility();
			StartGPRSInitializing();
		}

		private void FrmMDI_Activated(object sender, System.EventArgs e)
		{
			// Activated fires on every focus change, so m_blnActivated limits this set-up to the
			// first activation.
			if (!m_blnActivated)
			{
				m_blnActivated = true;
				setIndicators();
				flexAnimatorBanner.BeginAnimation();

				if (GUIContext.IsTrial)
				{
					// Timer periods are in milliseconds, so the trial callback first fires after
					// 300000 ms (five minutes) and then repeats at that interval. m_dtStarted
					// records when that count began.
					long dueTime = 300000L;
					m_tmrTrial.Change(dueTime, dueTime);
					m_dtStarted = DateTime.Now;
				}
				
				// Auto-connect is skipped when the last bearer saved by the profile menus is GPRS.
				if (m_blnAutoConnect && AppData.readKey("KeyLastBearer") != "GPRS")
				{
					// Each unhook runs before its hook, so any earlier subscription is removed
					// before the handlers are attached again.
					unhookFromStatusEvents();
					hookToStatusEvents();

					unHookFromSMSEvents();
					hookToSMSEvents();

					blnShowAnimation = false;
					// The auto-connect timer fires after INT_VPN_AUTO_CONNECT_DELAY and repeats at
					// the same period until changed elsewhere.
					m_tmrAutoConnect.Change(INT_VPN_AUTO_CONNECT_DELAY, 
						INT_VPN_AUTO_CONNECT_DELAY);
				}
			}
		}

		private void FrmMDI_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Device d = null;
			// m_blnIsClosing is set before any prompt and reset on every cancel path, so it is
			// true only while a close is really under way.
			this.m_blnIsClosing = true;
			bool blnAskAux = false;
			// A forced close skips both confirmation prompts.
			if (!m_blnForceActivationClose)
			{
				if (GUIContext.AppPreferences.SafariPreferences.AskBeforeExit)
				{
					DialogResult result = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DoUClose), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.No)
					{
						e.Cancel = true;
						this.m_blnIsClosing = false;
						return;
					}
					else
						blnAskAux = true;
				}
				
				if (GUIContext.AppConManager.IsNetworkConnected && !blnAskAux && GUIContext.AppPreferences.SafariPreferences.AskBeforeClose)
				{
					DialogResult result = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DoUClose), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.No)
					{
						e.Cancel = true;
						this.m_blnIsClosing = false;
						return;
					}
				}
			}
			
			// The trial timer is stopped before the final trial update so its callback cannot run
			// during teardown.
			if (GUIContext.IsTrial)
				m_tmrTrial.Change(Timeout.Infinite, Timeout.Infinite);

			if (GUIContext.IsTrial)
				OnCloseTrialUpdate(null);

			// Teardown order: hide the window, stop auto-update, pump pending messages, then
			// unhook status and SMS events. Events therefore stop reaching this form before the
			// connection is suspended and dropped.
			Hide();

			tmAutoUpdate.Stop();

			Application.DoEvents();
			unhookFromStatusEvents();
			unHookFromSMSEvents();

			// Unlike the suspend path in WndProc, this call assumes AppConStatus is non-null.
			if (GUIContext.AppConStatus.HasStarted)
				GUIContext.AppConStatus.Suspend();
			
			// A failed disconnect is logged and swallowed, so the close always continues to the
			// tray-icon and device steps.
			if (GUIContext.AppConManager.IsNetworkConnected)
				try{GUIContext.AppConManager.Disconnect();}
				catch(Exception exc){GUIContext.AppBugsHandler.Log(exc, false);}
			notifyIconMDI.Visible = false;
			flexAnimatorBanner.EndAnimation();

			// StartCards is called on the wireless and wired device wrappers, each only when
			// getDevWrapper returns one.
			d = GUIFuncLib.getDevWrapper("WLAN");
			if (d != null) d.StartCards();
			d = GUIFuncLib.getDevWrapper("LAN");
			if (d != null) d.StartCards();
		}

		private void FrmMDI_SizeChanged(object sender, System.EventArgs e)
		{
			// Minimising moves the app to the tray icon, and restoring or maximising hides the
			// icon and re-centres the window. The container panel is re-laid out on every size
			// change.
			if (this.WindowState == FormWindowState.Minimized)
				this.notifyIconMDI.Visible = true;
			else if (this.WindowState == FormWindowState.Normal ||
				this.WindowState == FormWindowState.Maximized)
			{
				this.notifyIconMDI.Visible = false;
				this.CenterToScreen();
			}
			setContainerPanel();
			Application.DoEvents();
		}

		private void imgButtonDialUp_Click(object sender, System.EventArgs e)
		{
			// The click connects only while the button is enabled.
			if (imgButtonDialUp.Enabled)
				connectDialUp(imgButtonDialUp);
		}

		private void imgButtonWLAN_Click(object sender, System.EventArgs e)
		{
			connectWLAN(imgButtonWLAN);
		}

		private void imgButtonLAN_Click(object sender, System.EventArgs e)
		{
			connectLan(imgButtonLAN);
		}

		private void imgButtonWiFi_Click(object sender, System.EventArgs e)
		{
			// The connect button's handler runs before connectWIFI, in that order.
			imgButtonConnect_Click(imgButtonConnect, EventArgs.Empty);
			connectWIFI();
		}

		private void ToolBarButton_OnMouseEnter(object sender, System.EventArgs e)
		{
			if (this.Cursor != Cursors.Default)
				this.setCursor(Cursors.Default);
		}

		private void ShortCutBar_PanelStateChanged(object sender, System.EventArgs e)
		{
			// The panel's Tag, when set, holds a Label whose visibility follows the panel: hidden
			// while collapsed, shown otherwise.
			if(collapsiblePanelSCBar.PanelState == CollapsiblePanelState.Collapsed)
			{
				if (collapsiblePanelSCBar.Tag != null)
					((Label) collapsiblePanelSCBar.Tag).Visible = false;
			}
			else
				if (collapsiblePanelSCBar.Tag != null)
					((Label) collapsiblePanelSCBar.Tag).Visible = true;
		}

		private void ShortCutBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void ShortCutBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void ShortCutBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void AppShortCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The shortcut bar is collapsed and pending messages are pumped before the target
				// opens, so the panel redraws first.
				collapsiblePanelSCBar.CollapsePanel();
				Application.DoEvents();
				
				// A shortcut's Tag holds its target. A leading ">" marks a page shown inside the
				// app, and every ">" is removed before use, so ">news" becomes "news". Any other
				// Tag is launched as a custom application. A missing Tag throws, and the catch
				// logs it.
				if (((Label)sender).Tag.ToString().StartsWith(">"))
					showWebInsideZM(((Label)sender).Tag.ToString().Replace(">",""));
				else
					GUIFuncLib.openApp(((Label)sender).Tag.ToString(), ExternalApplications.Custom);
			}
			catch (Exception exc)
			{
				GUIContext.AppBugsHandler.Log(exc, false);
			}
		}

		private void AppShortCut_MouseEnter(object sender, System.EventArgs e)
		{
			Label lblSender = (Label) sender;
			// Hover highlight; MouseLeave restores white.
			lblSender.BackColor = Color.FromArgb(49, 138, 206);
		}

		private void AppShortCut_MouseLeave(object sender, System.EventArgs e)
		{
			Label lblSender = (Label) sender;
			lblSender.BackColor = Color.White;
		}

		private void menuCommandLocProfile_Click(object sender, System.EventArgs e)
		{
			MenuCommand menuCommandSender;
			MenuCommand menuCommandLocation;
			int i;
			int in_i=0;

			// The sender is a profile entry under the Home, Office or Roaming submenu. The
			// enclosing submenu is found by membership, not by text.
			menuCommandSender = (MenuCommand)sender;
			menuCommandLocation = null;
			ProfilesManager profMgr = ProfilesManager.getProfilesManager();

			if (menuCommandHome.MenuCommands.Contains(menuCommandSender))
				menuCommandLocation = menuCommandHome;
			else if (menuCommandOffice.MenuCommands.Contains(menuCommandSender))
				menuCommandLocation = menuCommandOffice;
			else if (menuCommandRoaming.MenuCommands.Contains(menuCommandSender))
				menuCommandLocation = menuCommandRoaming;

			// Ampersands are mnemonic markers, so they are stripped before the location name is
			// stored or compared.
			AppData.writeKey("KeyLastLocation", menuCommandLocation.Text.Replace("&", ""));

			selectLocationMenu(menuCommandHome);
			// Entry text must contain "-", because the bearer is the trimmed text before the first
			// hyphen: "GPRS - Work" gives "GPRS". Text without a hyphen makes Substring throw.
			string senderbearer = menuCommandSender.Text.Substring(0, menuCommandSender.Text.IndexOf("-")).Trim();
			// Only one entry per bearer stays checked in a location. The previously checked entry
			// with the sender's bearer is unchecked, and its 1-based position is kept in in_i; 0
			// means there was none.
			for (i = 0; i < menuCommandLocation.MenuCommands.Count; i++)
			{
				string thisbearer = menuCommandLocation.MenuCommands[i].Text.Substring(0, menuCommandLocation.MenuCommands[i].Text.IndexOf("-")).Trim();
				if (menuCommandLocation.MenuCommands[i].Checked && senderbearer == thisbearer)
				{
					in_i = i+1;
					menuCommandLocation.MenuCommands[i].Checked = false;
					break;
				}
			}
			menuCommandSender.Checked = true;
			// Bold marks the single active profile across all three locations, so every entry is
			// cleared before the sender is bolded.
			for (i = 0; i < menuCommandHome.MenuCommands.Count; i++)
				menuCommandHome.MenuCommands[i].IsBold = false;
			for (i = 0; i < menuCommandOffice.MenuCommands.Count; i++)
				menuCommandOffice.MenuCommands[i].IsBold = false;
			for (i= 0; i < menuCommandRoaming.MenuCommands.Count; i++)
				menuCommandRoaming.MenuCommands[i].IsBold = false;
			menuCommandSender.IsBold = true;
            
			// Profile keys are a location letter plus a 1-based position. With Tag "2" under Home
			// the new default is "H3". If the old checked entry was third, in_i is 3, so "H3" is
			// first cleared and then set again.
			if (menuCommandLocation.Text.Replace("&","") == GUIContext.ActiveLang.getString(Common.Home))
			{
				if (in_i > 0)
					profMgr.setDefaultLocationProfile(Locations.Home, "H" + in_i, false);
				profMgr.setDefaultLocationProfile(Locations.Home, "H" + (int.Parse(menuCommandSender.Tag.ToString()) + 1), true);
				AppData.writeKey("KeyLastProfile", ProfilesManager.getProfilesManager().getLocationProfile(Locations.Home, "H" + (int.Parse(menuCommandSender.Tag.ToString()) + 1)));
			}
			else if (menuCommandLocation.Text.Replace("&","") == GUIContext.ActiveLang.getString(Common.Office))
			{
				if (in_i > 0)
					profMgr.setDefaultLocationProfile(Locations.Office, "O" + in_i, false);
				profMgr.setDefaultLocationProfile(Locations.Office, "O" + (int.Parse(menuCommandSender.Tag.ToString()) + 1), true);
				AppData.writeKey("KeyLastProfile", ProfilesManager.getProfilesManager().getLocationProfile(Locations.Office, "O" + (int.Parse(menuCommandSender.Tag.ToString()) + 1)));
			}
			else if (menuCommandLocation.Text.Replace("&","") == GUIContext.ActiveLang.getString(Common.Roaming))
			{
				if (in_i > 0)
					profMgr.setDefaultLocationProfile(Locations.Roaming, "R" + in_i, false);
				profMgr.setDefaultLocationProfile(Locations.Roaming, "R" + (int.Parse(menuCommandSender.Tag.ToString()) + 1), true);
				AppData.writeKey("KeyLastProfile", ProfilesManager.getProfilesManager().getLocationProfile(Locations.Roaming, "R" + (int.Parse(menuCommandSender.Tag.ToString()) + 1)));
			}
			// The last bearer is persisted here and read back on first activation to decide
			// whether to auto-connect. saveDataFile writes all keys set above.
			AppData.writeKey("KeyLastBearer", menuCommandSender.Text.Substring(0, menuCommandSender.Text.IndexOf("-")).Trim());
			AppData.saveDataFile();

			// The toolbar menu and the classic menu mirror each other. The initiator field is
			// non-null only while this handler replays the choice on the other menu, so the
			// mirrored handler skips its own replay and the two never loop.
			if (m_objLocProfUpdateInitiator == null)
			{
				m_objLocProfUpdateInitiator = menuCommandSender;
				try
				{
					if (menuCommandLocation == menuCommandHome)
					{
						foreach (MenuItem mnuItem in this.menuItemHome.MenuItems)
							if (mnuItem.Text == menuCommandSender.Text)
							{
								mnuItem.PerformClick();
								break;
							}
					}
					else if (menuCommandLocation == menuCommandOffice)
					{
						foreach (MenuItem mnuItem in this.menuItemOffice.MenuItems)
							if (mnuItem.Text == menuCommandSender.Text)
							{
								mnuItem.PerformClick();
								break;
							}
					}
					else if (menuCommandLocation == menuCommandRoaming)
					{
						foreach (MenuItem mnuItem in this.menuItemRoaming.MenuItems)
							if (mnuItem.Text == menuCommandSender.Text)
							{
								mnuItem.PerformClick();
								break;
							}
					}
				}
				catch (Exception) {}
				finally
				{
					m_objLocProfUpdateInitiator = null;
				}
			}
		}

		private void menuItemLocProfile_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItemSender;
			MenuItem menuItemLocation;
			int i;
			int in_i = 0;

			// Same selection logic as the toolbar handler, but for classic MenuItem entries. It
			// uses the item's Index in place of Tag and DefaultItem in place of bold, and it
			// mirrors onto the toolbar commands.
			menuItemSender = (MenuItem)sender;
			menuItemLocation = null;
			ProfilesManager profMgr = ProfilesManager.getProfilesManager();

			if (menuItemHome.MenuItems.Contains(menuItemSender))
				menuItemLocation = menuItemHome;
			else if (menuItemOffice.MenuItems.Contains(menuItemSender))
				menuItemLocation = menuItemOffice;
			else if (menuItemRoaming.MenuItems.Contains(menuItemSender))
				menuItemLocation = menuItemRoaming;

			AppData.writeKey("KeyLastLocation", menuItemLocation.Text.Replace("&", ""));
			selectLocationMenu(menuItemHome);
			string senderbearer = menuItemSender.Text.Substring(0, menuItemSender.Text.IndexOf("-")).Trim();
			for (i = 0; i < menuItemLocation.MenuItems.Count; i++)
			{
				string thisbearer = menuItemLocation.MenuItems[i].Text.Substring(0, menuItemLocation.MenuItems[i].Text.IndexOf("-")).Trim();
				if (menuItemLocation.MenuItems[i].Checked && senderbearer == thisbearer)
				{
					in_i = i+1;
					menuItemLocation.MenuItems[i].Checked = false;
					break;
				}
			}
			menuItemSender.Checked = true;
			for (i = 0; i < menuItemHome.MenuItems.Count; i++)
				menuItemHome.MenuItems[i].DefaultItem = false;
			for (i = 0; i < menuItemOffice.MenuItems.Count; i++)
				menuItemOffice.MenuItems[i].DefaultItem = false;
			for (i= 0; i < menuItemRoaming.MenuItems.Count; i++)
				menuItemRoaming.MenuItems[i].DefaultItem = false;
			menuItemSender.DefaultItem = true;
            
			if (menuItemLocation.Text.Replace("&","") == GUIContext.ActiveLang.getString(Common.Home))
			{
				if (in_i > 0)
					profMgr.setDefaultLocationProfile(Locations.Home, "H" + in_i, false);
				// Index is already an int, so parsing its string form gives the same 0-based
				// position: Index 0 under Office maps to "O1".
				profMgr.setDefaultLocationProfile(Locations.Home, "H" + (int.Parse(menuItemSender.Index.ToString()) + 1), true);
				AppData.writeKey("KeyLastProfile", ProfilesManager.getProfilesManager().getLocationProfile(Locations.Home, "H" + (int.Parse(menuItemSender.Index.ToString()) + 1)));
			}
			else if (menuItemLocation.Text.Replace("&","") == GUIContext.ActiveLang.getString(Common.Office))
			{
				if (in_i > 0)
					profMgr.setDefaultLocationProfile(Locations.Office, "O" + in_i, false);
				profMgr.setDefaultLocationProfile(Locations.Office, "O" + (int.Parse(menuItemSender.Index.ToString()) + 1), true);
				AppData.writeKey("KeyLastProfile", ProfilesManager.getProfilesManager().getLocationProfile(Locations.Office, "O" + (int.Parse(menuItemSender.Index.ToString()) + 1)));
			}
			else if (menuItemLocation.Text.Replace("&","") == GUIContext.ActiveLang.getString(Common.Roaming))
			{
				if (in_i > 0)
					profMgr.setDefaultLocationProfile(Locations.Roaming, "R" + in_i, false);
				profMgr.setDefaultLocationProfile(Locations.Roaming, "R" + (int.Parse(menuItemSender.Index.ToString()) + 1), true);
				AppData.writeKey("KeyLastProfile", ProfilesManager.getProfilesManager().getLocationProfile(Locations.Roaming, "R" + (int.Parse(menuItemSender.Index.ToString()) + 1)));
			}
			AppData.writeKey("KeyLastBearer", menuItemSender.Text.Substring(0, menuItemSender.Text.IndexOf("-")).Trim());
			AppData.saveDataFile();

			// Shares the re-entry guard with menuCommandLocProfile_Click, so a click that started
			// on either menu replays on the other exactly once.
			if (m_objLocProfUpdateInitiator == null)
			{
				m_objLocProfUpdateInitiator = menuItemSender;
				try
				{
					if (menuItemLocation == menuItemHome)
					{
						foreach (MenuCommand mnuCommand in this.menuCommandHome.MenuCommands)
							if (mnuCommand.Text == menuItemSender.Text)
							{
								mnuCommand.PerformClick();
								break;
							}
					}
					else if (menuItemLocation == menuItemOffice)
					{
						foreach (MenuCommand mnuCommand in this.menuCommandOffice.MenuCommands)
							if (mnuCommand.Text == menuItemSender.Text)
							{
								mnuCommand.PerformClick();
								break;
							}
					}
					else if (menuItemLocation == menuItemRoaming)
					{
						foreach (MenuCommand mnuCommand in this.menuCommandRoaming.MenuCommands)
							if (mnuCommand.Text == menuItemSender.Text)
							{
								mnuCommand.PerformClick();
								break;
							}
					}
				}
				catch (Exception) {}
				finally
				{
					m_objLocProfUpdateInitiator = null;
				}
			}
		}

		private void OnSpecificSignalStrengthChanged(string strBearer, long lngSignalStrength)
		{
			// The GPRS indicator is updated here only when another bearer is active and the
			// indicator is visible. With no active device nothing changes.
			if (GUIContext.AppConManager.ActiveDevice != null && 
				GUIContext.AppConManager.ActiveDevice.Bearer != "GPRS")
				if (indicatorGPRS.Visible)
				{
					// Zero dots are shown when the wrapper is missing, the device is disabled or
					// no network is active.
					Device GPRSdevice = GUIFuncLib.getDevWrapper("GPRS");
					if (GPRSdevice != null)
						if (GPRSdevice.IsDeviceEnabled)
							if (((INetworkSelection)GPRSdevice).ActiveNetwork != string.Empty)
								indicatorGPRS.Dots = (int)lngSignalStrength;
                            else
                                indicatorGPRS.Dots = 0;
                        else
                            indicatorGPRS.Dots = 0;
                    else
                        indicatorGPRS.Dots = 0;
				}
		}

		private void OnSignalStrengthChanged(object sender, ZafariEventArgs e)
		{
            // Routes the reading to the indicator of the active bearer. With no active device all
            // three indicators are reset to zero.
            if (GUIContext.AppConManager.ActiveDevice != null)
            {
                if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
                    if (GUIContext.AppConManager.ActiveDevice.IsDeviceEnabled)
                        if (((ISIM)GUIContext.AppConManager.ActiveDevice).GetSIMStatus() == SIMStatus.SIM_OK)
                            if (((INetworkSelection)GUIContext.AppConManager.ActiveDevice).ActiveNetwork != string.Empty)
                                indicatorGPRS.Dots = (int)e.SignalStrength;
                            else
                                indicatorGPRS.Dots = 0;
                        else
                            indicatorGPRS.Dots = 0;
                    else
                        indicatorGPRS.Dots = 0;
                else if (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
                    if (GUIContext.AppConManager.IsNetworkConnected)
                    {
                        // For wireless, the full-range strength is kept in m_intSignalStrength
                        // while connected, and both it and the dots are zeroed when not connected.
                        m_intSignalStrength = (int)e.FullSignalStrength;
                        indicatorWLAN.Dots = (int)e.SignalStrength;
                    }
                    else
                    {
                        m_intSignalStrength = 0;
                        indicatorWLAN.Dots = 0;
                    }
                else if (GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP")
                    indicatorDialup.Dots = (int)e.SignalStrength;
            }
            else
                indicatorDialup.Dots = indicatorGPRS.Dots = indicatorWLAN.Dots = 0;
		}

		private void OnNetworkStateChanged(object objNetworkState)
		{
			// A cellular state of network lost (GSM_Not_Available) during a connection arms the
			// one-shot disconnect timer, unless the selected device's description contains
			// "Nokia". Any other case disarms the timer and refreshes menus and indicators, which
			// cancels a pending disconnect when the network returns.
			if (objNetworkState is GSM_GPRS_Status)
				if ((GSM_GPRS_Status)objNetworkState == GSM_GPRS_Status.GSM_Not_Available)
				{
					if (GUIContext.AppConManager.IsNetworkConnected)
					{
						if (GUIContext.AppConManager.ActiveDevice.DetectedDevices[GUIContext.AppConManager.ActiveDevice.SelectedHDevIndex].DeviceDesc.IndexOf("Nokia") == -1)
							tmrConNoNetwork.Enabled = true;
					}
					else
					{
						tmrConNoNetwork.Enabled = false;
						enabledisableMenus(true);
						setGPRSIndicator(GUIFuncLib.getDevWrapper("GPRS"));
						setIndicators();
					}
				}
				else
				{
					tmrConNoNetwork.Enabled = false;
					enabledisableMenus(true);
					setGPRSIndicator(GUIFuncLib.getDevWrapper("GPRS"));
					setIndicators();
				}
			else if (objNetworkState is LAN_Status)
			{
				// A wired status change refreshes menus and the general indicators only while the
				// GPRS indicator is hidden, but always refreshes the LAN indicator.
				if (!indicatorGPRS.Visible) 
					enabledisableMenus(true);
				setLANIndicator(GUIFuncLib.getDevWrapper("LAN"));
				if (!indicatorGPRS.Visible) 
					setIndicators();
				if (GUIContext.AppConManager.IsNetworkConnected)
				{
					// While a connection is up, Disconnect runs when the wired wrapper reports
					// LAN_Status.LAN_Disconnected (cable pulled).
					Device dev = GUIFuncLib.getDevWrapper("LAN");
					if(dev != null && ((ILANStats)dev).LanStatus == LAN_Status.LAN_Disconnected)
						Disconnect();
				}
			}
		}

		private void OnNetworksAutoScanned(string strBearer, int intFoundNetworks)
		{
			try
			{
				// The count is drawn as one character: 0 to 9 become that digit. A count of two or
				// more digits makes Convert.ToChar throw, and the catch logs it and leaves the
				// previous character in place.
				if (strBearer == "WLAN" && indicatorWLAN.Visible)
					this.indicatorWLAN.BackgroundChar = Convert.ToChar(intFoundNetworks.ToString());
			}
			catch(Exception exc)
			{
				GUIContext.AppBugsHandler.Log(exc, false);
			}
		}
	}
}
